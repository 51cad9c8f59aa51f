/*
 * An entity row that links a RadifSanadForoosh row to a TakhfifKala and stores the amount
 * MablaghTakhfif for that pairing. Setters store the value and then raise OnPropertyChanged with
 * the old and new value. Both references copy their ID into a nullable foreign-key property when
 * assigned, unless ForeignKeyInsertUpdate is set. The Available flags treat null references and a
 * zero amount as absent, and Identifier returns the ID as text.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Mercury.Framework;

namespace Forooshgah
{
	[EntityInfo(Name = "RadifTakhfif")]
	public class RadifTakhfif : EntityObject
	{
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
		
		private RadifSanadForoosh _RadifSanadForoosh;
		/// <summary>
		/// ParentChildRelation is set on both this reference and its ID column, so the framework
		/// sees this row as a child of RadifSanadForoosh.
		/// </summary>
		[EntityPropertyInfo(Name = "RadifSanadForoosh", ManyToOneColumns = "RadifSanadForooshID", ParentChildRelation = true)]
		public virtual RadifSanadForoosh RadifSanadForoosh
		{
			get { return _RadifSanadForoosh; }
			set 
            {
                object oldValue = _RadifSanadForoosh;
                _RadifSanadForoosh = value;
                // Skipped while the framework writes foreign keys, so the loaded RadifSanadForooshID
                // is kept.
                if (!ForeignKeyInsertUpdate)
                {
                    if (_RadifSanadForoosh != null) RadifSanadForooshID = _RadifSanadForoosh.ID;
                    else RadifSanadForooshID = default(int?);
                }
                OnPropertyChanged("RadifSanadForoosh", oldValue, value);
            }
		}
		
		/// <summary>
		/// Setting RadifSanadForooshID directly neither raises a notification nor changes
		/// RadifSanadForoosh.
		/// </summary>
		[EntityPropertyInfo(Name = "RadifSanadForooshID", IsForeignKeyProperty = true, ParentChildRelation = true)]
		public virtual Nullable<int> RadifSanadForooshID
		{
			get; set;
		}
		
		private TakhfifKala _TakhfifKala;
		[EntityPropertyInfo(Name = "TakhfifKala", ManyToOneColumns = "TakhfifKalaID")]
		public virtual TakhfifKala TakhfifKala
		{
			get { return _TakhfifKala; }
			set 
            {
                object oldValue = _TakhfifKala;
                _TakhfifKala = value;
                // Assigning a TakhfifKala with ID 5 sets TakhfifKalaID to 5, and null clears it,
                // but only while ForeignKeyInsertUpdate is false.
                if (!ForeignKeyInsertUpdate)
                {
                    if (_TakhfifKala != null) TakhfifKalaID = _TakhfifKala.ID;
                    else TakhfifKalaID = default(int?);
                }
                OnPropertyChanged("TakhfifKala", oldValue, value);
            }
		}
		
		[EntityPropertyInfo(Name = "TakhfifKalaID", IsForeignKeyProperty = true)]
		public virtual Nullable<int> TakhfifKalaID
		{
			get; set;
		}

		private decimal _MablaghTakhfif;
		[EntityPropertyInfo(Name = "MablaghTakhfif")]
		public virtual decimal MablaghTakhfif
		{
			get { return _MablaghTakhfif; }
			set 
            {
                object oldValue = _MablaghTakhfif;
                _MablaghTakhfif = value;
                OnPropertyChanged("MablaghTakhfif", oldValue, value);
            }
		}

		public virtual bool RadifSanadForooshAvailable
		{
			get { return RadifSanadForoosh != null; }
		}

		public virtual bool TakhfifKalaAvailable
		{
			get { return TakhfifKala != null; }
		}

		public virtual bool MablaghTakhfifAvailable
		{
			// A MablaghTakhfif of exactly 0 reads as absent; negative amounts still count as
			// available.
			get { return MablaghTakhfif != 0; }
		}

        #endregion

        #region Other Methods

        public override string Identifier
        {
            get
            {
                // Returns the ID as decimal text, "0" when it was never set.
                return ID.ToString();
            }
        }
        #endregion

	}
}
