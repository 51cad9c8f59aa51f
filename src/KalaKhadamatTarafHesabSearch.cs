/*
 * Holds one row read through the view KalaKhadamatTarafHesabSearchView and exposes its columns as
 * flat properties, with no relations, child collections or validation. Every setter stores the
 * value and then raises a change notification with the old and new values. Each column has an
 * Availability flag that reports whether it holds a non-null or non-default value, and Identifier
 * turns the ID into text.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Mercury.Framework;
using Commons.Database;
using Commons.Reactive;
using Commons.Foundation;
using System.Drawing;

namespace Forooshgah
{
    /// <summary>
    /// Mapped to a view rather than a table. Unlike GoroohKala, it names no System and declares no
    /// validators, collections or foreign keys.
    /// </summary>
    [EntityInfo(Name = "KalaKhadamatTarafHesabSearch", View = "KalaKhadamatTarafHesabSearchView")] 
    public class KalaKhadamatTarafHesabSearch : EntityObject
    {
        #region Fields
        private int _ID;
        /// <summary>
        /// A column separate from ID, with its own notification; Identifier does not use it.
        /// </summary>
        private int _ResultId;
        private String _Onvan;
        /// <summary>
        /// Stored as Int64, so CodeAvailable compares against default(Int64) rather than an int
        /// zero.
        /// </summary>
        private Int64 _Code;
        private String _VahedForoosh;
        private String _VahedKharid;
        /// <summary>
        /// A plain int, so a factor of 0 reads as unavailable through ZaribTabdilVahedAvailable.
        /// </summary>
        private int _ZaribTabdilVahed;
        private String _Barcode;
        /// <summary>
        /// Mojoodi, GheymatForoosh and GheymatKharid are decimals whose flags report unavailable
        /// only at exactly zero. A stored 0 cannot be told apart from an unset value through those
        /// flags, while 0.01 counts as available.
        /// </summary>
        private Decimal _Mojoodi;
        private String _Telephone;
        private int _NoeFaaliyat;
        private int _Type;
        private String _IranCode;
        /// <summary>
        /// These are nullable booleans: only null counts as unavailable, so an explicit false still
        /// reports available.
        /// </summary>
        private Boolean? _GhabelSefaresh;
        private Boolean? _GhabelForoosh;
        private Decimal _GheymatForoosh;
        private Decimal _GheymatKharid;
        private String _ShomarehFani;
        private String _CodeEshterak;
        /// <summary>
        /// Both group columns are kept as text here, so their flags test for null rather than zero.
        /// </summary>
        private String _GoroohKalaCode;
        private String _GoroohKalaOnvan;
        private Boolean? _Faal;
        private String _Tozihat;
        private int _KalayePedar;
        /// <summary>
        /// Raw image bytes; the Tasvir property tags them with the System.Drawing Image type for
        /// the framework.
        /// </summary>
        private byte[] _Tasvir;
 


        #endregion
        [EntityPropertyInfo(Name = "ID", Identifier = true)]
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        [Required]
        public override int ID
        {
            get
            { return _ID; }
            // Every setter in this class follows the same pattern: box the old value, assign, then
            // notify. The setter itself makes no equality check and does no validation, so any
            // value, including a negative Mojoodi, is stored as given.
            set
            {
                Object oldValue = _ID;
                _ID = value;
                OnPropertyChanged("ID", oldValue, value);
            }
        }
        [EntityPropertyInfo(Name = "ResultId")]
        public virtual int ResultId
        {
            get
            { return _ResultId; }
            set
            {
                Object oldValue = _ResultId;
                _ResultId = value;
                OnPropertyChanged("ResultId", oldValue, value);
            }
        }
        [EntityPropertyInfo(Name = "Onvan")]
        public virtual String Onvan
        {
            get
            { return _Onvan; }
            set
            {
                Object oldValue = _Onvan;
                _Onvan = value;
                OnPropertyChanged("Onvan", oldValue, value);
            }
        }
        [EntityPropertyInfo(Name = "Code")]
        public virtual Int64 Code
        {
            get
            { return _Code; }
            set
            {
                Object oldValue = _Code;
                _Code = value;
                OnPropertyChanged("Code", oldValue, value);
            }
        }
        [EntityPropertyInfo(Name = "VahedForoosh")]
        public virtual String VahedForoosh
        {
            get
            { return _VahedForoosh; }
            set
            {
                Object oldValue = _VahedForoosh;
                _VahedForoosh = value;
                OnPropertyChanged("VahedForoosh", oldValue, value);
            }
        }
        [EntityPropertyInfo(Name = "VahedKharid")]
        public virtual String VahedKharid
        {
            get
            { return _VahedKharid; }
            set
            {
                Object oldValue = _VahedKharid;
                _VahedKharid = value;
                OnPropertyChanged("VahedKharid", oldValue, value);
            }
        }
        [EntityPropertyInfo(Name = "ZaribTabdilVahed")]
        public virtual int ZaribTabdilVahed
        {
            get
            { return _ZaribTabdilVahed; }
            set
            {
                Object oldValue = _ZaribTabdilVahed;
                _ZaribTabdilVahed = value;
                OnPropertyChanged("ZaribTabdilVahed", oldValue, value);
            }
        }
        [EntityPropertyInfo(Name = "Barcode")]
        public virtual String Barcode
        {
            get
            { return _Barcode; }
            set
            {
                Object oldValue = _Barcode;
                _Barcode = value;
                OnPropertyChanged("Barcode", oldValue, value);
            }
        }
        [EntityPropertyInfo(Name = "Mojoodi")]
        public virtual Decimal Mojoodi
        {
            get
            { return _Mojoodi; }
            set
            {
                Object oldValue = _Mojoodi;
                _Mojoodi = value;
                OnPropertyChanged("Mojoodi", oldValue, value);
            }
        }
        [EntityPropertyInfo(Name = "Telephone")]
        public virtual String Telephone
        {
            get
            { return _Telephone; }
            set
            {
                Object oldValue = _Telephone;
                _Telephone = value;
                OnPropertyChanged("Telephone", oldValue, value);
            }
        }
        [EntityPropertyInfo(Name = "NoeFaaliyat")]
        public virtual int NoeFaaliyat
        {
            get
            { return _NoeFaaliyat; }
            set
            {
                Object oldValue = _NoeFaaliyat;
                _NoeFaaliyat = value;
                OnPropertyChanged("NoeFaaliyat", oldValue, value);
            }
        }
        [EntityPropertyInfo(Name = "Type")]
        public virtual int Type
        {
            get
            { return _Type; }
            set
            {
                // Inside this class the bare name Type refers to this int property, so code added
                // here that needs System.Type must qualify it. typeof(Image) in the attributes is
                // unaffected.
                Object oldValue = _Type;
                _Type = value;
                OnPropertyChanged("Type", oldValue, value);
            }
        }
        [EntityPropertyInfo(Name = "IranCode")]
        public virtual String IranCode
        {
            get
            { return _IranCode; }
            set
            {
                Object oldValue = _IranCode;
                _IranCode = value;
                OnPropertyChanged("IranCode", oldValue, value);
            }
        }
        [EntityPropertyInfo(Name = "GhabelSefaresh")]
        public virtual Boolean? GhabelSefaresh
        {
            get
            { return _GhabelSefaresh; }
            set
            {
                Object oldValue = _GhabelSefaresh;
                _GhabelSefaresh = value;
                OnPropertyChanged("GhabelSefaresh", oldValue, value);
            }
        }
        [EntityPropertyInfo(Name = "GhabelForoosh")]
        public virtual Boolean? GhabelForoosh
        {
            get
            { return _GhabelForoosh; }
            set
            {
                Object oldValue = _GhabelForoosh;
                _GhabelForoosh = value;
                OnPropertyChanged("GhabelForoosh", oldValue, value);
            }
        }
        [EntityPropertyInfo(Name = "GheymatForoosh")]
        public virtual Decimal GheymatForoosh
        {
            get
            { return _GheymatForoosh; }
            set
            {
                Object oldValue = _GheymatForoosh;
                _GheymatForoosh = value;
                OnPropertyChanged("GheymatForoosh", oldValue, value);
            }
        }
        [EntityPropertyInfo(Name = "GheymatKharid")]
        public virtual Decimal GheymatKharid
        {
            get
            { return _GheymatKharid; }
            set
            {
                Object oldValue = _GheymatKharid;
                _GheymatKharid = value;
                OnPropertyChanged("GheymatKharid", oldValue, value);
            }
        }
        [EntityPropertyInfo(Name = "ShomarehFani")]
        public virtual String ShomarehFani
        {
            get
            { return _ShomarehFani; }
            set
            {
                Object oldValue = _ShomarehFani;
                _ShomarehFani = value;
                OnPropertyChanged("ShomarehFani", oldValue, value);
            }
        }
        [EntityPropertyInfo(Name = "CodeEshterak")]
        public virtual String CodeEshterak
        {
            get
            { return _CodeEshterak; }
            set
            {
                Object oldValue = _CodeEshterak;
                _CodeEshterak = value;
                OnPropertyChanged("CodeEshterak", oldValue, value);
            }
        }
        [EntityPropertyInfo(Name = "GoroohKalaCode")]
        public virtual String GoroohKalaCode
        {
            get
            { return _GoroohKalaCode; }
            set
            {
                Object oldValue = _GoroohKalaCode;
                _GoroohKalaCode = value;
                OnPropertyChanged("GoroohKalaCode", oldValue, value);
            }
        }
        [EntityPropertyInfo(Name = "GoroohKalaOnvan")]
        public virtual String GoroohKalaOnvan
        {
            get
            { return _GoroohKalaOnvan; }
            set
            {
                Object oldValue = _GoroohKalaOnvan;
                _GoroohKalaOnvan = value;
                OnPropertyChanged("GoroohKalaOnvan", oldValue, value);
            }
        }
        [EntityPropertyInfo(Name = "Faal")]
        public virtual Boolean? Faal
        {
            get
            { return _Faal; }
            set
            {
                Object oldValue = _Faal;
                _Faal = value;
                OnPropertyChanged("Faal", oldValue, value);
            }
        }
        [EntityPropertyInfo(Name = "Tozihat")]
        public virtual String Tozihat
        {
            get
            { return _Tozihat; }
            set
            {
                Object oldValue = _Tozihat;
                _Tozihat = value;
                OnPropertyChanged("Tozihat", oldValue, value);
            }
        }
        [EntityPropertyInfo(Name = "KalayePedar")]
        public virtual int KalayePedar
        {
            get
            { return _KalayePedar; }
            set
            {
                Object oldValue = _KalayePedar;
                _KalayePedar = value;
                OnPropertyChanged("KalayePedar", oldValue, value);
            }
        }
        /// <summary>
        /// The Type setting tells the framework to treat the bytes as an image. The property
        /// returns the same array reference it was given, so changes made through that array are
        /// not notified.
        /// </summary>
        [EntityPropertyInfo(Name = "Tasvir", Type = typeof(Image))]
        public virtual byte[] Tasvir
        {
            get
            { return _Tasvir; }
            set
            {
                Object oldValue = _Tasvir;
                _Tasvir = value;
                OnPropertyChanged("Tasvir", oldValue, value);
            }
        }
  


        #region Availability Properties
        /// <summary>
        /// Every flag below follows one rule: strings, nullable booleans and the byte array are
        /// available when not null, and numeric columns are available when not equal to their
        /// default. For example, ResultId 0 gives false and ResultId 5 gives true.
        /// </summary>
        public virtual Boolean ResultIdAvailable
        {
            get { return ResultId != default(int); }
        }
        public virtual Boolean OnvanAvailable
        {
            get { return Onvan != null; }
        }
        public virtual Boolean CodeAvailable
        {
            get { return Code != default(Int64); }
        }
        public virtual Boolean VahedForooshAvailable
        {
            get { return VahedForoosh != null; }
        }
        public virtual Boolean VahedKharidAvailable
        {
            get { return VahedKharid != null; }
        }
        public virtual Boolean ZaribTabdilVahedAvailable
        {
            get { return ZaribTabdilVahed != default(int); }
        }
        public virtual Boolean BarcodeAvailable
        {
            get { return Barcode != null; }
        }
        public virtual Boolean MojoodiAvailable
        {
            get { return Mojoodi != default(Decimal); }
        }
        public virtual Boolean TelephoneAvailable
        {
            get { return Telephone != null; }
        }
        public virtual Boolean NoeFaaliyatAvailable
        {
            get { return NoeFaaliyat != default(int); }
        }
        /// <summary>
        /// A Type value of 0 reads as unavailable, so any meaning given to 0 in this column is
        /// hidden by this flag.
        /// </summary>
        public virtual Boolean TypeAvailable
        {
            get { return Type != default(int); }
        }
        public virtual Boolean IranCodeAvailable
        {
            get { return IranCode != null; }
        }
        public virtual Boolean GhabelSefareshAvailable
        {
            get { return GhabelSefaresh != null; }
        }
        public virtual Boolean GhabelForooshAvailable
        {
            get { return GhabelForoosh != null; }
        }
        public virtual Boolean GheymatForooshAvailable
        {
            get { return GheymatForoosh != default(Decimal); }
        }
        public virtual Boolean GheymatKharidAvailable
        {
            get { return GheymatKharid != default(Decimal); }
        }
        public virtual Boolean ShomarehFaniAvailable
        {
            get { return ShomarehFani != null; }
        }
        public virtual Boolean CodeEshterakAvailable
        {
            get { return CodeEshterak != null; }
        }
        public virtual Boolean GoroohKalaCodeAvailable
        {
            get { return GoroohKalaCode != null; }
        }
        public virtual Boolean GoroohKalaOnvanAvailable
        {
            get { return GoroohKalaOnvan != null; }
        }
        public virtual Boolean FaalAvailable
        {
            get { return Faal != null; }
        }
        public virtual Boolean TozihatAvailable
        {
            get { return Tozihat != null; }
        }
        /// <summary>
        /// KalayePedar is a plain int, so 0 reads as unavailable while any other value, negative
        /// included, counts as available.
        /// </summary>
        public virtual Boolean KalayePedarAvailable
        {
            get { return KalayePedar != default(int); }
        }
        /// <summary>
        /// Checks only the reference, not the length, so a zero-length array still counts as
        /// available.
        /// </summary>
        public virtual Boolean TasvirAvailable
        {
            get { return Tasvir != null; }
        }
        #endregion


        /// <summary>
        /// Calls the base constructor and sets nothing more, so every field starts at its default
        /// and every Availability flag starts false.
        /// </summary>
        public KalaKhadamatTarafHesabSearch():base(){}
 

        /// <summary>
        /// Returns the decimal text of ID, for example "17" for ID 17; ResultId plays no part in
        /// it.
        /// </summary>
        public override string Identifier{
            get { return ID.ToString();}
        }
     }
}
