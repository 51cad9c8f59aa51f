/*
 * Pairs a Vijegi reference with a required string value. Assigning the Vijegi object copies its ID
 * into the nullable VijegiID key, or clears the key on null, unless ForeignKeyInsertUpdate is set.
 * The string is checked with Validate_String each time it is set, and again in Validate before the
 * base checks run.
 */
using System;
using System.Linq.Expressions;
using System.ComponentModel.DataAnnotations;
using Mercury.Framework;
using System.ComponentModel.DataAnnotations.Schema;

namespace Forooshgah
{
    #region MeghdarVijegi

    [EntityInfo(Name = "MeghdarVijegi")]
    public class MeghdarVijegi : EntityObject
    {
        public MeghdarVijegi()
            : base()
        {
        }


        #region Properties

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
                object oldValue = _ID;
                _ID = value;
                OnPropertyChanged("ID", oldValue, value);
            }
        }

        /// <summary>
        /// The object reference and VijegiID are kept in step only through this setter. Setting
        /// VijegiID directly leaves _Vijegi as it was.
        /// </summary>
        private Vijegi _Vijegi;
        [EntityPropertyInfo(Name = "Vijegi", ManyToOneColumns = "VijegiID")]
        public virtual Vijegi Vijegi
        {
            get { return _Vijegi; }
            set
            {
                object oldValue = _Vijegi;
                _Vijegi = value;
                // When ForeignKeyInsertUpdate is true, VijegiID keeps whatever value it already
                // had, whatever object is assigned.
                if (!ForeignKeyInsertUpdate)
                {
                    if (_Vijegi != null)
                        VijegiID = _Vijegi.ID;
                    else
                        VijegiID = null;
                }
                // The notification is raised after the key is synced, so a listener reads the
                // updated VijegiID.
                OnPropertyChanged("Vijegi", oldValue, value);
            }
        }

        private string _Meghdar;
        [EntityPropertyInfo(Name = "Meghdar")]
        [Required]
        public virtual string Meghdar
        {
            get { return _Meghdar; }
            set
            {
                object oldValue = _Meghdar;
                _Meghdar = value;
                // Validation runs on every assignment, including null. It runs before the
                // notification is raised.
                Validate_String("Meghdar", this.Meghdar);
                OnPropertyChanged("Meghdar", oldValue, value);
            }
        }

        /// <summary>
        /// Nullable, so it can hold null when no Vijegi is linked.
        /// </summary>
        [EntityPropertyInfo(Name = "VijegiID", IsForeignKeyProperty = true)]
        public virtual int? VijegiID { get; set; }


        #endregion Properties

        #region Relational Properties

        public virtual Boolean VijegiAvailable
        {
            get
            {
                return (Vijegi != null);
            }
        }

        public virtual Boolean MeghdarAvailable
        {
            get
            {
                return (Meghdar != null);
            }
        }

        #endregion Relational Properties

        #region Fixed Properties

        public override string Identifier
        {
            get
            {
                { return ID.ToString(); }
            }
        }
        #endregion Fixed Properties

        #region Overridden Methods

        /// <summary>
        /// Repeats the Meghdar string check so that a value never assigned through the setter is
        /// still checked, then continues with the base validation.
        /// </summary>
        public override void Validate()
        {
            Validate_String("Meghdar", this.Meghdar);
            base.Validate();
        }
        #endregion Overridden Methods

    }
    #endregion
}
