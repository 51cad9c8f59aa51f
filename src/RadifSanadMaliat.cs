/*
 * An entity row mapped through the framework's EntityInfo and EntityPropertyInfo attributes,
 * holding a number, an optional date, an amount, NoeSanad with its title, several decimal totals,
 * and two references to Sanad rows. Each settable property stores the new value in its backing
 * field and then reports the old and new values through OnPropertyChanged. The Factor and
 * SanadMaliat references keep their nullable ID columns in step when assigned, unless
 * ForeignKeyInsertUpdate is set. The Available properties report whether a value is present:
 * non-null for references, nullables and strings, non-zero for numbers. The constructor seeds
 * Tarikh from DefaultDate, and Identifier returns the ID as text.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Mercury.Framework;

namespace Forooshgah
{
	[EntityInfo(Name = "RadifSanadMaliat")]
	public class RadifSanadMaliat : EntityObject
	{
        #region Constructor

        /// <summary>
        /// Tarikh is set through its setter, so OnPropertyChanged already fires during construction
        /// with a null old value; when DefaultDate has no value, Tarikh stays null.
        /// </summary>
        public RadifSanadMaliat()
        {
            if (DefaultDate.HasValue)
            {
                Tarikh = DefaultDate;
            }
        }

        #endregion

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
                // The previous value is captured before the field is overwritten, so
                // OnPropertyChanged can receive both values; every setter in this class keeps this
                // order.
                object oldValue = _ID;
                _ID = value;
                OnPropertyChanged("ID", oldValue, value);
            }
		}
		
		private Sanad _Factor;
		/// <summary>
		/// OwnerRelation is set on both Factor and FactorID but not on SanadMaliat, so the
		/// framework treats the two Sanad references differently.
		/// </summary>
		[EntityPropertyInfo(Name = "Factor", ManyToOneColumns = "FactorID", OwnerRelation = true)]
		public virtual Sanad Factor
		{
			get { return _Factor; }
			set 
            {
                object oldValue = _Factor;
                _Factor = value;
                // With ForeignKeyInsertUpdate false, assigning a Sanad whose ID is 7 sets FactorID
                // to 7, and assigning null clears it; with it true, FactorID keeps whatever value
                // it already had. FactorID is updated before the Factor notification, so handlers
                // see both in step.
                if (!ForeignKeyInsertUpdate)
                {
                    if (_Factor != null) FactorID = _Factor.ID;
                    else FactorID = default(int?);
                }
                OnPropertyChanged("Factor", oldValue, value);
            }
		}
		
		/// <summary>
		/// A plain auto-property: setting FactorID directly raises no notification and leaves
		/// Factor unchanged, so the two can disagree until Factor is assigned again.
		/// </summary>
		[EntityPropertyInfo(Name = "FactorID", IsForeignKeyProperty = true, OwnerRelation = true)]
		public virtual Nullable<int> FactorID
		{
			get; set;
		}

		private int _Shomareh;
		[EntityPropertyInfo(Name = "Shomareh")]
		public virtual int Shomareh
		{
			get { return _Shomareh; }
			set 
            {
                object oldValue = _Shomareh;
                _Shomareh = value;
                OnPropertyChanged("Shomareh", oldValue, value);
            }
		}

		private Nullable<DateTime> _Tarikh;
		[EntityPropertyInfo(Name = "Tarikh")]
		public virtual Nullable<DateTime> Tarikh
		{
			get { return _Tarikh; }
			set 
            {
                object oldValue = _Tarikh;
                _Tarikh = value;
                OnPropertyChanged("Tarikh", oldValue, value);
            }
		}

		private decimal _Mablagh;
		[EntityPropertyInfo(Name = "Mablagh")]
		public virtual decimal Mablagh
		{
			get { return _Mablagh; }
			set 
            {
                object oldValue = _Mablagh;
                _Mablagh = value;
                OnPropertyChanged("Mablagh", oldValue, value);
            }
		}

		private Nullable<NoeSanad> _NoeSanad;
		[EntityPropertyInfo(Name = "NoeSanad")]
		public virtual Nullable<NoeSanad> NoeSanad
		{
			get { return _NoeSanad; }
			set 
            {
                object oldValue = _NoeSanad;
                _NoeSanad = value;
                OnPropertyChanged("NoeSanad", oldValue, value);
            }
		}

		private string _OnvanNoeSanad;
		[EntityPropertyInfo(Name = "OnvanNoeSanad")]
		public virtual string OnvanNoeSanad
		{
			get { return _OnvanNoeSanad; }
			set 
            {
                object oldValue = _OnvanNoeSanad;
                _OnvanNoeSanad = value;
                OnPropertyChanged("OnvanNoeSanad", oldValue, value);
            }
		}

		private decimal _SarJamKalahayeMashmoolMaliat;
		[EntityPropertyInfo(Name = "SarJamKalahayeMashmoolMaliat")]
		public virtual decimal SarJamKalahayeMashmoolMaliat
		{
			get { return _SarJamKalahayeMashmoolMaliat; }
			set 
            {
                object oldValue = _SarJamKalahayeMashmoolMaliat;
                _SarJamKalahayeMashmoolMaliat = value;
                OnPropertyChanged("SarJamKalahayeMashmoolMaliat", oldValue, value);
            }
		}

		private decimal _SarJamKalahayeMoafAzMaliat;
		[EntityPropertyInfo(Name = "SarJamKalahayeMoafAzMaliat")]
		public virtual decimal SarJamKalahayeMoafAzMaliat
		{
			get { return _SarJamKalahayeMoafAzMaliat; }
			set 
            {
                object oldValue = _SarJamKalahayeMoafAzMaliat;
                _SarJamKalahayeMoafAzMaliat = value;
                OnPropertyChanged("SarJamKalahayeMoafAzMaliat", oldValue, value);
            }
		}

		private decimal _SarJamKalahayeMashmoolAvarez;
		[EntityPropertyInfo(Name = "SarJamKalahayeMashmoolAvarez")]
		public virtual decimal SarJamKalahayeMashmoolAvarez
		{
			get { return _SarJamKalahayeMashmoolAvarez; }
			set 
            {
                object oldValue = _SarJamKalahayeMashmoolAvarez;
                _SarJamKalahayeMashmoolAvarez = value;
                OnPropertyChanged("SarJamKalahayeMashmoolAvarez", oldValue, value);
            }
		}

		private decimal _SarJamKalahayeMoafAzAvarez;
		[EntityPropertyInfo(Name = "SarJamKalahayeMoafAzAvarez")]
		public virtual decimal SarJamKalahayeMoafAzAvarez
		{
			get { return _SarJamKalahayeMoafAzAvarez; }
			set 
            {
                object oldValue = _SarJamKalahayeMoafAzAvarez;
                _SarJamKalahayeMoafAzAvarez = value;
                OnPropertyChanged("SarJamKalahayeMoafAzAvarez", oldValue, value);
            }
		}

		private decimal _Maliat;
		[EntityPropertyInfo(Name = "Maliat")]
		public virtual decimal Maliat
		{
			get { return _Maliat; }
			set 
            {
                object oldValue = _Maliat;
                _Maliat = value;
                OnPropertyChanged("Maliat", oldValue, value);
            }
		}

		private decimal _Avarez;
		[EntityPropertyInfo(Name = "Avarez")]
		public virtual decimal Avarez
		{
			get { return _Avarez; }
			set 
            {
                object oldValue = _Avarez;
                _Avarez = value;
                OnPropertyChanged("Avarez", oldValue, value);
            }
		}

		private Sanad _SanadMaliat;
		[EntityPropertyInfo(Name = "SanadMaliat", ManyToOneColumns = "SanadMaliatID")]
		public virtual Sanad SanadMaliat
		{
			get { return _SanadMaliat; }
			set 
            {
                object oldValue = _SanadMaliat;
                _SanadMaliat = value;
                // Same rule as for Factor: SanadMaliatID follows the assigned Sanad's ID, or
                // becomes null, only while ForeignKeyInsertUpdate is false.
                if (!ForeignKeyInsertUpdate)
                {
                    if (_SanadMaliat != null) SanadMaliatID = _SanadMaliat.ID;
                    else SanadMaliatID = default(int?);
                }
                OnPropertyChanged("SanadMaliat", oldValue, value);
            }
		}
		
		/// <summary>
		/// Setting SanadMaliatID directly does not update SanadMaliat and raises no notification.
		/// </summary>
		[EntityPropertyInfo(Name = "SanadMaliatID", IsForeignKeyProperty = true)]
		public virtual Nullable<int> SanadMaliatID
		{
			get; set;
		}

		public virtual bool FactorAvailable
		{
			get { return Factor != null; }
		}

		public virtual bool ShomarehAvailable
		{
			// A Shomareh of 0 counts as absent, so a real zero cannot be told apart from an unset
			// value.
			get { return Shomareh != 0; }
		}

		public virtual bool TarikhAvailable
		{
			get { return Tarikh != null; }
		}

		public virtual bool MablaghAvailable
		{
			// The decimal checks compare with 0, so 0 and 0.00 both give false, while any negative
			// amount gives true.
			get { return Mablagh != 0; }
		}

		public virtual bool NoeSanadAvailable
		{
			get { return NoeSanad != null; }
		}

		public virtual bool OnvanNoeSanadAvailable
		{
			// Only null counts as absent here; an empty string still makes OnvanNoeSanadAvailable
			// true.
			get { return OnvanNoeSanad != null; }
		}

		public virtual bool SarJamKalahayeMashmoolMaliatAvailable
		{
			get { return SarJamKalahayeMashmoolMaliat != 0; }
		}

		public virtual bool SarJamKalahayeMoafAzMaliatAvailable
		{
			get { return SarJamKalahayeMoafAzMaliat != 0; }
		}

		public virtual bool SarJamKalahayeMashmoolAvarezAvailable
		{
			get { return SarJamKalahayeMashmoolAvarez != 0; }
		}

		public virtual bool SarJamKalahayeMoafAzAvarezAvailable
		{
			get { return SarJamKalahayeMoafAzAvarez != 0; }
		}

		public virtual bool MaliatAvailable
		{
			get { return Maliat != 0; }
		}

		public virtual bool AvarezAvailable
		{
			get { return Avarez != 0; }
		}

		public virtual bool SanadMaliatAvailable
		{
			get { return SanadMaliat != null; }
		}

        #endregion

        #region Other Methods

        /// <summary>
        /// Returns the ID as plain decimal text, for example "42"; an instance whose ID was never
        /// set gives "0".
        /// </summary>
        public override string Identifier
        {
            get
            {
                return ID.ToString();
            }
        }
        #endregion

	}
}
