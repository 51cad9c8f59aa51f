/*
 * Holds one per-item row as a change-tracked entity. Each value lives in a private field, and each
 * setter passes the property name, old value and new value to OnPropertyChanged in the
 * EntityObject base. Read-only Available flags report which values are set by testing them against
 * the type's default. Identifier turns the database key into a string.
 */
using Mercury.Framework;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
namespace Forooshgah
{
    /// <summary>
    /// Name and View are literal strings fixed here, so renaming the class leaves them unchanged
    /// and they must be kept in step by hand.
    /// </summary>
    [EntityInfo(Name = "TasviehBeTafkikKala", View = "TasviehBeTafkikKalaView")]
    public class TasviehBeTafkikKala : EntityObject
    {
        /// <summary>
        /// Identity generation means the database supplies the key, so a new instance keeps ID at 0
        /// until a stored row sets it; Identifier=true flags this property as the entity's
        /// identifier.
        /// </summary>
        private int _ID;
        [EntityPropertyInfo( Name="ID", Identifier=true)]
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        [Required]
        public override int ID { get { return _ID; } set { var oldValue = _ID; _ID = value; OnPropertyChanged("ID",oldValue, value); } }

        /// <summary>
        /// Like every setter here, this one does no equality test: assigning the same value still
        /// calls OnPropertyChanged with equal old and new values. The property name is a string
        /// literal, so renaming the property without editing the literal would report the old name.
        /// </summary>
        private int _KalaID;
        [EntityPropertyInfo( Name="KalaID")]
        public virtual int KalaID { get { return _KalaID; } set { var oldValue = _KalaID; _KalaID = value; OnPropertyChanged("KalaID",oldValue, value); } }
        
        private int _Code;
        [EntityPropertyInfo( Name="Code")]
        public virtual int Code { get { return _Code; } set { var oldValue = _Code; _Code = value; OnPropertyChanged("Code",oldValue, value); } }
        
        private string _Onvan;
        [EntityPropertyInfo( Name="Onvan")]
        public virtual string Onvan { get { return _Onvan; } set { var oldValue = _Onvan; _Onvan = value; OnPropertyChanged("Onvan",oldValue, value); } }
        
        /// <summary>
        /// Amounts are decimal, so the comparisons against 0M in the Available flags are exact; for
        /// example, 0.1M + 0.2M equals 0.3M.
        /// </summary>
        private decimal _JamMeghdar;
        [EntityPropertyInfo( Name="JamMeghdar")]
        public virtual decimal JamMeghdar { get { return _JamMeghdar; } set { var oldValue = _JamMeghdar; _JamMeghdar = value; OnPropertyChanged("JamMeghdar",oldValue, value); } }
        
        private decimal _JamKol;
        [EntityPropertyInfo( Name="JamKol")]
        public virtual decimal JamKol { get { return _JamKol; } set { var oldValue = _JamKol; _JamKol = value; OnPropertyChanged("JamKol",oldValue, value); } }
        
        /// <summary>
        /// The Mablagh and Meghdar values come as parallel sets (Etebari, Naghdi, Kartkhan,
        /// BedehiEtebari). Each is stored on its own, and nothing in this class derives one from
        /// another or totals them into JamKol or JamMeghdar.
        /// </summary>
        private decimal _MablaghTasviehEtebari;
        [EntityPropertyInfo( Name="MablaghTasviehEtebari")]
        public virtual decimal MablaghTasviehEtebari { get { return _MablaghTasviehEtebari; } set { var oldValue = _MablaghTasviehEtebari; _MablaghTasviehEtebari = value; OnPropertyChanged("MablaghTasviehEtebari",oldValue, value); } }
        
        private decimal _MablaghTasviehNaghdi;
        [EntityPropertyInfo( Name="MablaghTasviehNaghdi")]
        public virtual decimal MablaghTasviehNaghdi { get { return _MablaghTasviehNaghdi; } set { var oldValue = _MablaghTasviehNaghdi; _MablaghTasviehNaghdi = value; OnPropertyChanged("MablaghTasviehNaghdi",oldValue, value); } }
        
        private decimal _MablaghBedehiEtebari;
        [EntityPropertyInfo( Name="MablaghBedehiEtebari")]
        public virtual decimal MablaghBedehiEtebari { get { return _MablaghBedehiEtebari; } set { var oldValue = _MablaghBedehiEtebari; _MablaghBedehiEtebari = value; OnPropertyChanged("MablaghBedehiEtebari",oldValue, value); } }
        
        private decimal _MablaghTasviehKartkhan;
        [EntityPropertyInfo( Name="MablaghTasviehKartkhan")]
        public virtual decimal MablaghTasviehKartkhan { get { return _MablaghTasviehKartkhan; } set { var oldValue = _MablaghTasviehKartkhan; _MablaghTasviehKartkhan = value; OnPropertyChanged("MablaghTasviehKartkhan",oldValue, value); } }
        
        private decimal _MeghdarTasviehEtebari;
        [EntityPropertyInfo( Name="MeghdarTasviehEtebari")]
        public virtual decimal MeghdarTasviehEtebari { get { return _MeghdarTasviehEtebari; } set { var oldValue = _MeghdarTasviehEtebari; _MeghdarTasviehEtebari = value; OnPropertyChanged("MeghdarTasviehEtebari",oldValue, value); } }
        
        private decimal _MeghdarTasviehNaghdi;
        [EntityPropertyInfo( Name="MeghdarTasviehNaghdi")]
        public virtual decimal MeghdarTasviehNaghdi { get { return _MeghdarTasviehNaghdi; } set { var oldValue = _MeghdarTasviehNaghdi; _MeghdarTasviehNaghdi = value; OnPropertyChanged("MeghdarTasviehNaghdi",oldValue, value); } }
        
        private decimal _MeghdarBedehiEtebari;
        [EntityPropertyInfo( Name="MeghdarBedehiEtebari")]
        public virtual decimal MeghdarBedehiEtebari { get { return _MeghdarBedehiEtebari; } set { var oldValue = _MeghdarBedehiEtebari; _MeghdarBedehiEtebari = value; OnPropertyChanged("MeghdarBedehiEtebari",oldValue, value); } }
        
        private decimal _MeghdarTasviehKartKhan;
        [EntityPropertyInfo( Name="MeghdarTasviehKartKhan")]
        public virtual decimal MeghdarTasviehKartKhan { get { return _MeghdarTasviehKartKhan; } set { var oldValue = _MeghdarTasviehKartKhan; _MeghdarTasviehKartKhan = value; OnPropertyChanged("MeghdarTasviehKartKhan",oldValue, value); } }
        
 
        /// <summary>
        /// Each flag treats the type's default as not set, so a KalaID of 0 reads as missing while
        /// 15 reads as present. A value that is really zero cannot be told apart from one that was
        /// never assigned.
        /// </summary>
        public virtual bool KalaIDAvailable { get { return this.KalaID != 0; } }
        public virtual bool CodeAvailable { get { return this.Code != 0; } }
        /// <summary>
        /// Onvan is the only reference-typed value, so its flag tests for null instead of zero.
        /// </summary>
        public virtual bool OnvanAvailable { get { return this.Onvan != null; } }
        /// <summary>
        /// Decimal equality ignores scale, so 0.00M also gives false, while 0.01M gives true.
        /// </summary>
        public virtual bool JamMeghdarAvailable { get { return this.JamMeghdar != 0M; } }
        public virtual bool JamKolAvailable { get { return this.JamKol != 0M; } }
        public virtual bool MablaghTasviehEtebariAvailable { get { return this.MablaghTasviehEtebari != 0M; } }
        public virtual bool MablaghTasviehNaghdiAvailable { get { return this.MablaghTasviehNaghdi != 0M; } }
        public virtual bool MablaghBedehiEtebariAvailable { get { return this.MablaghBedehiEtebari != 0M; } }
        public virtual bool MablaghTasviehKartkhanAvailable { get { return this.MablaghTasviehKartkhan != 0M; } }
        public virtual bool MeghdarTasviehEtebariAvailable { get { return this.MeghdarTasviehEtebari != 0M; } }
        public virtual bool MeghdarTasviehNaghdiAvailable { get { return this.MeghdarTasviehNaghdi != 0M; } }
        public virtual bool MeghdarBedehiEtebariAvailable { get { return this.MeghdarBedehiEtebari != 0M; } }
        public virtual bool MeghdarTasviehKartKhanAvailable { get { return this.MeghdarTasviehKartKhan != 0M; } }

        public override string Identifier
        {
            get
            {
                // Returns the key as text: ID 42 gives "42", and an unsaved instance whose ID is
                // still 0 gives "0".
                return ID.ToString();
            }
        }
    }
}
