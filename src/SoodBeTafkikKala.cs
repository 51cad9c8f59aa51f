/*
 * Holds one row of the entity registered as SoodBeTafkikKala and mapped to the view
 * SoodBeTafkikKalaView. The row has numeric, text and date columns and is keyed by an identity ID.
 * Each settable property stores into its private field and then passes the property name, old
 * value and new value to the inherited OnPropertyChanged. No comparison is made first, so even an
 * assignment that repeats the current value reaches that call. Each column has a read-only
 * Available property that treats a zero number or a null reference as absent. The constructor
 * seeds Tarikh before any caller code runs.
 */
using System;
using System.Linq.Expressions;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Mercury.Framework;

namespace Forooshgah
{
    #region class SoodBeTafkikKala
    /// <summary>
    /// Name and View are literal strings, so renaming the class or its properties leaves these
    /// mapping keys unchanged.
    /// </summary>
    [EntityInfo(Name = "SoodBeTafkikKala", View = "SoodBeTafkikKalaView")]
    public class SoodBeTafkikKala : EntityObject
    {
        /// <summary>
        /// Copies the inherited DefaultDate into Tarikh only when it is non-null; otherwise a new
        /// instance keeps Tarikh null and TarikhAvailable false. The copy goes through the setter,
        /// so OnPropertyChanged is called once during construction with an old value of null.
        /// </summary>
        public SoodBeTafkikKala()
        {
            // The null check means no change notification is raised when there is no default to
            // copy.
            if (DefaultDate != null)
            {
                Tarikh = DefaultDate;
            }
        }

        #region public Int32 ID
        /// <summary>
        /// Backing field for ID; it stays 0 until a value is assigned, and Identifier then renders
        /// it as "0".
        /// </summary>
        private Int32 _ID = default(Int32);
        /// <summary>
        /// ID is the key with the Identity option, so the database produces its value on insert
        /// rather than the application setting it. The Identifier flag in EntityPropertyInfo marks
        /// this property as the identifying column.
        /// </summary>
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
		[Required]
        [EntityPropertyInfo(Name = "ID", Identifier = true)]
        public override Int32 ID
        {
            get { return this._ID; }
            // The previous value is captured before the field is overwritten so OnPropertyChanged
            // receives both values; reading old after the assignment would pass the new value
            // twice. Every setter in this class follows the same pattern.
            set
            {
                var old = _ID;
                this._ID = value;
                this.OnPropertyChanged("ID", old, value);
            }
        }
        #endregion

        #region public Int32 KalaID
        private Int32 _KalaID = default(Int32);
        [EntityPropertyInfo(Name = "KalaID")]
        public virtual Int32 KalaID
        {
            get { return this._KalaID; }
            set
            {
                var old = _KalaID;
                this._KalaID = value;
                this.OnPropertyChanged("KalaID", old, value);
            }
        }
        #endregion

        #region public String OnvanKala
        /// <summary>
        /// String columns have no initializer and start as null, which is what the null tests in
        /// the Available properties rely on.
        /// </summary>
        private String _OnvanKala;
        [EntityPropertyInfo(Name = "OnvanKala")]
        public virtual String OnvanKala
        {
            get { return this._OnvanKala; }
            set
            {
                var old = _OnvanKala;
                this._OnvanKala = value;
                this.OnPropertyChanged("OnvanKala", old, value);
            }
        }
        #endregion

        #region public Int32 ShomarehSanad
        private Int32 _ShomarehSanad = default(Int32);
        [EntityPropertyInfo(Name = "ShomarehSanad")]
        public virtual Int32 ShomarehSanad
        {
            get { return this._ShomarehSanad; }
            set
            {
                var old = _ShomarehSanad;
                this._ShomarehSanad = value;
                this.OnPropertyChanged("ShomarehSanad", old, value);
            }
        }
        #endregion

        #region public DateTime? Tarikh
        /// <summary>
        /// Tarikh is the only nullable value-type column here, so TarikhAvailable tests for null
        /// rather than zero.
        /// </summary>
        private DateTime? _Tarikh;
        [EntityPropertyInfo(Name = "Tarikh")]
        public virtual DateTime? Tarikh
        {
            get { return this._Tarikh; }
            set
            {
                var old = _Tarikh;
                this._Tarikh = value;
                this.OnPropertyChanged("Tarikh", old, value);
            }
        }
        #endregion

        #region public String NoeSanad
        private String _NoeSanad;
        [EntityPropertyInfo(Name = "NoeSanad")]
        public virtual String NoeSanad
        {
            get { return this._NoeSanad; }
            set
            {
                var old = _NoeSanad;
                this._NoeSanad = value;
                this.OnPropertyChanged("NoeSanad", old, value);
            }
        }
        #endregion

        #region public String OnvanNoeSanad
        private String _OnvanNoeSanad;
        [EntityPropertyInfo(Name = "OnvanNoeSanad")]
        public virtual String OnvanNoeSanad
        {
            get { return this._OnvanNoeSanad; }
            set
            {
                var old = _OnvanNoeSanad;
                this._OnvanNoeSanad = value;
                this.OnPropertyChanged("OnvanNoeSanad", old, value);
            }
        }
        #endregion

        #region public Decimal Meghdar
        /// <summary>
        /// Decimal columns default to 0, which the matching Available property treats as absent, so
        /// a real quantity of 0 reads the same as an unset one.
        /// </summary>
        private Decimal _Meghdar = default(Decimal);
        [EntityPropertyInfo(Name = "Meghdar")]
        public virtual Decimal Meghdar
        {
            get { return this._Meghdar; }
            set
            {
                var old = _Meghdar;
                this._Meghdar = value;
                this.OnPropertyChanged("Meghdar", old, value);
            }
        }
        #endregion

        #region public Decimal ArzeshRiali
        /// <summary>
        /// default(Decimal) is 0m, so ArzeshRialiAvailable is false on a fresh instance until a
        /// nonzero value is assigned.
        /// </summary>
        private Decimal _ArzeshRiali = default(Decimal);
        [EntityPropertyInfo(Name = "ArzeshRiali")]
        public virtual Decimal ArzeshRiali
        {
            get { return this._ArzeshRiali; }
            set
            {
                var old = _ArzeshRiali;
                this._ArzeshRiali = value;
                this.OnPropertyChanged("ArzeshRiali", old, value);
            }
        }
        #endregion

        #region public Decimal Mojoodi
        private Decimal _Mojoodi = default(Decimal);
        [EntityPropertyInfo(Name = "Mojoodi")]
        public virtual Decimal Mojoodi
        {
            get { return this._Mojoodi; }
            set
            {
                var old = _Mojoodi;
                this._Mojoodi = value;
                this.OnPropertyChanged("Mojoodi", old, value);
            }
        }
        #endregion

        #region public Decimal RialMojoodi
        private Decimal _RialMojoodi = default(Decimal);
        [EntityPropertyInfo(Name = "RialMojoodi")]
        public virtual Decimal RialMojoodi
        {
            get { return this._RialMojoodi; }
            set
            {
                var old = _RialMojoodi;
                this._RialMojoodi = value;
                this.OnPropertyChanged("RialMojoodi", old, value);
            }
        }
        #endregion

        #region public Decimal FeeMojoodi
        private Decimal _FeeMojoodi = default(Decimal);
        [EntityPropertyInfo(Name = "FeeMojoodi")]
        public virtual Decimal FeeMojoodi
        {
            get { return this._FeeMojoodi; }
            set
            {
                var old = _FeeMojoodi;
                this._FeeMojoodi = value;
                this.OnPropertyChanged("FeeMojoodi", old, value);
            }
        }
        #endregion

        #region public Decimal MablaghInFactor
        private Decimal _MablaghInFactor = default(Decimal);
        [EntityPropertyInfo(Name = "MablaghInFactor")]
        public virtual Decimal MablaghInFactor
        {
            get { return this._MablaghInFactor; }
            set
            {
                var old = _MablaghInFactor;
                this._MablaghInFactor = value;
                this.OnPropertyChanged("MablaghInFactor", old, value);
            }
        }
        #endregion

        #region public Decimal SoodNakhales
        /// <summary>
        /// Any nonzero value, including a negative one, counts as available: -5 and 5 both make
        /// SoodNakhalesAvailable true, and only exactly 0 makes it false.
        /// </summary>
        private Decimal _SoodNakhales = default(Decimal);
        [EntityPropertyInfo(Name = "SoodNakhales")]
        public virtual Decimal SoodNakhales
        {
            get { return this._SoodNakhales; }
            set
            {
                var old = _SoodNakhales;
                this._SoodNakhales = value;
                this.OnPropertyChanged("SoodNakhales", old, value);
            }
        }
        #endregion

        #region public Int32 IsVoroodi
        /// <summary>
        /// Stored as an Int32 rather than a Boolean, so IsVoroodiAvailable is false for 0 and true
        /// for any other integer, including values other than 1.
        /// </summary>
        private Int32 _IsVoroodi = default(Int32);
        [EntityPropertyInfo(Name = "IsVoroodi")]
        public virtual Int32 IsVoroodi
        {
            get { return this._IsVoroodi; }
            set
            {
                var old = _IsVoroodi;
                this._IsVoroodi = value;
                this.OnPropertyChanged("IsVoroodi", old, value);
            }
        }
        #endregion

        #region public Int32 TarafHesabId
        /// <summary>
        /// The string passed to EntityPropertyInfo and OnPropertyChanged must match the property
        /// name letter for letter; here it is TarafHesabId with a lowercase d, unlike TarafHesabID
        /// in SoodBeTafkikTarafHesab.
        /// </summary>
        private Int32 _TarafHesabId = default(Int32);
        [EntityPropertyInfo(Name = "TarafHesabId")]
        public virtual Int32 TarafHesabId
        {
            get { return this._TarafHesabId; }
            set
            {
                var old = _TarafHesabId;
                this._TarafHesabId = value;
                this.OnPropertyChanged("TarafHesabId", old, value);
            }
        }
        #endregion

        #region public String TarafHesabName
        private String _TarafHesabName;
        [EntityPropertyInfo(Name = "TarafHesabName")]
        public virtual String TarafHesabName
        {
            get { return this._TarafHesabName; }
            set
            {
                var old = _TarafHesabName;
                this._TarafHesabName = value;
                this.OnPropertyChanged("TarafHesabName", old, value);
            }
        }
        #endregion

        #region public Int32 AnbarID
        private Int32 _AnbarID = default(Int32);
        [EntityPropertyInfo(Name = "AnbarID")]
        public virtual Int32 AnbarID
        {
            get { return this._AnbarID; }
            set
            {
                var old = _AnbarID;
                this._AnbarID = value;
                this.OnPropertyChanged("AnbarID", old, value);
            }
        }
        #endregion
        
        #region public Int32 SanadID
        private Int32 _SanadID = default(Int32);
        [EntityPropertyInfo(Name = "SanadID")]
        public virtual Int32 SanadID
        {
            get { return this._SanadID; }
            set
            {
                var old = _SanadID;
                this._SanadID = value;
                this.OnPropertyChanged("SanadID", old, value);
            }
        }
        #endregion

        #region public virtual Boolean KalaIDAvailable
        /// <summary>
        /// Computed from KalaID on each read and not stored, so it has no setter and makes no
        /// OnPropertyChanged call of its own; a KalaID of 0 reports false.
        /// </summary>
        public virtual Boolean KalaIDAvailable
        {
            get { return KalaID != 0; }
        }
        #endregion

        #region public virtual Boolean OnvanKalaAvailable
        public virtual Boolean OnvanKalaAvailable
        {
            // Only null counts as absent; an empty string reports true.
            get { return OnvanKala != null; }
        }
        #endregion

        #region public virtual Boolean ShomarehSanadAvailable
        public virtual Boolean ShomarehSanadAvailable
        {
            get { return ShomarehSanad != 0; }
        }
        #endregion

        #region public virtual Boolean TarikhAvailable
        public virtual Boolean TarikhAvailable
        {
            get { return Tarikh != null; }
        }
        #endregion

        #region public virtual Boolean NoeSanadAvailable
        public virtual Boolean NoeSanadAvailable
        {
            get { return NoeSanad != null; }
        }
        #endregion

        #region public virtual Boolean OnvanNoeSanadAvailable
        public virtual Boolean OnvanNoeSanadAvailable
        {
            get { return OnvanNoeSanad != null; }
        }
        #endregion

        #region public virtual Boolean MeghdarAvailable
        public virtual Boolean MeghdarAvailable
        {
            get { return Meghdar != 0; }
        }
        #endregion

        #region public virtual Boolean ArzeshRialiAvailable
        public virtual Boolean ArzeshRialiAvailable
        {
            get { return ArzeshRiali != 0; }
        }
        #endregion

        #region public virtual Boolean MojoodiAvailable
        public virtual Boolean MojoodiAvailable
        {
            get { return Mojoodi != 0; }
        }
        #endregion

        #region public virtual Boolean RialMojoodiAvailable
        public virtual Boolean RialMojoodiAvailable
        {
            get { return RialMojoodi != 0; }
        }
        #endregion

        #region public virtual Boolean FeeMojoodiAvailable
        public virtual Boolean FeeMojoodiAvailable
        {
            get { return FeeMojoodi != 0; }
        }
        #endregion

        #region public virtual Boolean MablaghInFactorAvailable
        public virtual Boolean MablaghInFactorAvailable
        {
            get { return MablaghInFactor != 0; }
        }
        #endregion

        #region public virtual Boolean SoodNakhalesAvailable
        public virtual Boolean SoodNakhalesAvailable
        {
            get { return SoodNakhales != 0; }
        }
        #endregion

        #region public virtual Boolean IsVoroodiAvailable
        public virtual Boolean IsVoroodiAvailable
        {
            get { return IsVoroodi != 0; }
        }
        #endregion

        #region public virtual Boolean TarafHesabIdAvailable
        public virtual Boolean TarafHesabIdAvailable
        {
            get { return TarafHesabId != 0; }
        }
        #endregion

        #region public virtual Boolean TarafHesabNameAvailable
        public virtual Boolean TarafHesabNameAvailable
        {
            get { return TarafHesabName != null; }
        }
        #endregion

        #region public virtual Boolean AnbarIDAvailable
        public virtual Boolean AnbarIDAvailable
        {
            get { return AnbarID != 0; }
        }
        #endregion

        #region public virtual Boolean SanadIDAvailable
        public virtual Boolean SanadIDAvailable
        {
            get { return SanadID != 0; }
        }
        #endregion

        #region public override String Identifier
        /// <summary>
        /// Builds the text from ID on every read, so it follows later changes to ID; an ID of 27
        /// gives "27".
        /// </summary>
        public override String Identifier
        {
            get { return this.ID.ToString(); }
        }
        #endregion
    }
    #endregion
}
