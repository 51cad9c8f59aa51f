/*
 * Holds one detail row tied to an item through KalaID, using the same change-tracked pattern. Each
 * setter passes the property name, old value and new value to OnPropertyChanged, and read-only
 * Available flags report which values differ from their default. Identifier exposes the
 * database-generated key as a string.
 */
using Mercury.Framework;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
namespace Forooshgah
{
    /// <summary>
    /// The entity name and view name are literal strings, so renaming this class leaves them
    /// unchanged.
    /// </summary>
    [EntityInfo(Name = "TasviehBetafkikKalaDetail", View = "TasviehBetafkikKalaDetailView")]
    public class TasviehBetafkikKalaDetail : EntityObject
    {
        /// <summary>
        /// Identity generation means ID stays 0 on a new instance until the database assigns it.
        /// </summary>
        private int _ID;
        [EntityPropertyInfo( Name="ID", Identifier=true)]
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        [Required]
        public override int ID { get { return _ID; } set { var oldValue = _ID; _ID = value; OnPropertyChanged("ID",oldValue, value); } }

        private int _KalaID;
        [EntityPropertyInfo( Name="KalaID")]
        public virtual int KalaID { get { return _KalaID; } set { var oldValue = _KalaID; _KalaID = value; OnPropertyChanged("KalaID",oldValue, value); } }
        
        private string _Onvan;
        [EntityPropertyInfo( Name="Onvan")]
        public virtual string Onvan { get { return _Onvan; } set { var oldValue = _Onvan; _Onvan = value; OnPropertyChanged("Onvan",oldValue, value); } }
        
        /// <summary>
        /// Setters do no equality test, so assigning an unchanged amount still raises
        /// OnPropertyChanged with equal old and new values.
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
        
        /// <summary>
        /// JamKartkhan is stored as assigned; nothing here sums it from the other amounts.
        /// </summary>
        private decimal _JamKartkhan;
        [EntityPropertyInfo( Name="JamKartkhan")]
        public virtual decimal JamKartkhan { get { return _JamKartkhan; } set { var oldValue = _JamKartkhan; _JamKartkhan = value; OnPropertyChanged("JamKartkhan",oldValue, value); } }
        
 
        /// <summary>
        /// Zero counts as absent, so a KalaID of 0 gives false and 7 gives true; a real zero looks
        /// the same as an unset value.
        /// </summary>
        public virtual bool KalaIDAvailable { get { return this.KalaID != 0; } }
        /// <summary>
        /// Only null reads as absent for Onvan.
        /// </summary>
        public virtual bool OnvanAvailable { get { return this.Onvan != null; } }
        public virtual bool MablaghTasviehEtebariAvailable { get { return this.MablaghTasviehEtebari != 0M; } }
        public virtual bool MablaghTasviehNaghdiAvailable { get { return this.MablaghTasviehNaghdi != 0M; } }
        public virtual bool MablaghBedehiEtebariAvailable { get { return this.MablaghBedehiEtebari != 0M; } }
        public virtual bool JamKartkhanAvailable { get { return this.JamKartkhan != 0M; } }

        /// <summary>
        /// Returns ID as text; for example, 42 gives "42".
        /// </summary>
        public override string Identifier
        {
            get
            {
                return ID.ToString();
            }
        }
    }
}
