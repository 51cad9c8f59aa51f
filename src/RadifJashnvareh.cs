/*
 * Maps a RadifJashnvareh row that has an identity key and a many-to-one link to Jashnvareh.
 * Setting the link also keeps the JashnvarehID foreign-key property in step. Every setter passes
 * the old and new value to OnPropertyChanged.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

using Mercury.Framework;
using Mercury.Framework.OPath;
using Mercury.Framework.OPath.Objects;
using Mercury.Framework.OPath.Operands;
using Mercury.Framework.OPath.Operators;

namespace Forooshgah
{
	[EntityInfo(Name = "RadifJashnvareh")]
	public class RadifJashnvareh : EntityObject
	{

        #region ID
        private int _ID;
		[EntityPropertyInfo(Name = "ID", Identifier = true)]
		[Key]
		[DatabaseGenerated(DatabaseGeneratedOption.Identity)]
		[Required]
		public override int ID
		{
			get { return _ID; }
			set
			{
				var old = _ID;
				_ID = value;
				OnPropertyChanged("ID", old, value);
			}
		}
        #endregion ID
        #region Jashnvareh
        private Jashnvareh _Jashnvareh;
        [EntityPropertyInfo(Name = "Jashnvareh", ManyToOneColumns = "JashnvarehID")]
        public virtual Jashnvareh Jashnvareh
        {
            get { return _Jashnvareh; }
            set
            {
                var old = _Jashnvareh;
                _Jashnvareh = value;
                // When ForeignKeyInsertUpdate is true, JashnvarehID is left as it was, so it can
                // differ from Jashnvareh.ID. Otherwise it follows the link, and a null link sets
                // it to null.
                if (!ForeignKeyInsertUpdate)
                {
                    if (_Jashnvareh != null)
                        JashnvarehID = _Jashnvareh.ID;
                    else
                        JashnvarehID = null;
                }
                OnPropertyChanged("Jashnvareh", old, value);
            }
        }
        [EntityPropertyInfo(Name = "JashnvarehID", IsForeignKeyProperty = true)]
        public virtual int? JashnvarehID { get; set; }
        /// <summary>
        /// Tests the linked object, not JashnvarehID, so it is false when only the ID is set.
        /// </summary>
        public virtual bool JashnvarehAvailable { get { return Jashnvareh != null; } }
        #endregion Jashnvareh

        public override string Identifier { get { return ID.ToString(); } }
	}
}
