/*
 * Carries one KholasehKardexTedadi row as a set of int, long, decimal and string fields; its
 * EntityInfo attribute also names the KholasehKardexTedadiView view. Each setter stores the value
 * and passes the old and new value to OnPropertyChanged, and every field except ID has a read-only
 * ...Available flag. There are no references, no foreign-key syncing, no validation and no
 * cross-field checks, so values such as Mojoodi are kept exactly as assigned.
 */
using Mercury.Framework;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Forooshgah
{
    [EntityInfo(Name = "KholasehKardexTedadi", View = "KholasehKardexTedadiView")]
    public class KholasehKardexTedadi : EntityObject
    {
        #region EntityProperties

        private int _ID;
        [EntityPropertyInfo(Name = "ID", Identifier = true)]
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        [Required]
        public override int ID
        {
            get { return _ID; }
            set { var oldValue = this._ID; this._ID = value; OnPropertyChanged("ID", oldValue, value); }
        }

        /// <summary>
        /// KalaID is a plain int with no navigation property or key syncing attached to it.
        /// </summary>
        private int _KalaID;
        [EntityPropertyInfo(Name = "KalaID")]
        public virtual int KalaID
        {
            get { return _KalaID; }
            set { var oldValue = this._KalaID; this._KalaID = value; OnPropertyChanged("KalaID", oldValue, value); }
        }
        /// <summary>
        /// Numeric flags compare with the type default, so a KalaID of 0 is reported as
        /// unavailable, just as if it were never set.
        /// </summary>
        public virtual bool KalaIDAvailable
        {
            get
            {
                return this.KalaID != default(int);
            }
        }

        private string _OnvanKala;
        [EntityPropertyInfo(Name = "OnvanKala")]
        public virtual string OnvanKala
        {
            get { return _OnvanKala; }
            set { var oldValue = this._OnvanKala; this._OnvanKala = value; OnPropertyChanged("OnvanKala", oldValue, value); }
        }
        public virtual bool OnvanKalaAvailable
        {
            get
            {
                return this.OnvanKala != null;
            }
        }

        private string _Barcode;
        [EntityPropertyInfo(Name = "Barcode")]
        public virtual string Barcode
        {
            get { return _Barcode; }
            set { var oldValue = this._Barcode; this._Barcode = value; OnPropertyChanged("Barcode", oldValue, value); }
        }
        /// <summary>
        /// String flags test for null only, so an empty Barcode or OnvanKala is still reported as
        /// available.
        /// </summary>
        public virtual bool BarcodeAvailable
        {
            get
            {
                return this.Barcode != null;
            }
        }

        /// <summary>
        /// MojoodiAvalDoreh, Voroodi, Khorooji and Mojoodi are independent decimal fields; nothing
        /// in this class derives one from the others or keeps them consistent.
        /// </summary>
        private decimal _MojoodiAvalDoreh;
        [EntityPropertyInfo(Name = "MojoodiAvalDoreh")]
        public virtual decimal MojoodiAvalDoreh
        {
            get { return _MojoodiAvalDoreh; }
            set { var oldValue = this._MojoodiAvalDoreh; this._MojoodiAvalDoreh = value; OnPropertyChanged("MojoodiAvalDoreh", oldValue, value); }
        }
        /// <summary>
        /// Under the default(decimal) test, a MojoodiAvalDoreh of 0 or 0.00 gives false and one of
        /// 5.5 gives true, so the flag cannot tell a stored zero from an unset field.
        /// </summary>
        public virtual bool MojoodiAvalDorehAvailable
        {
            get
            {
                return this.MojoodiAvalDoreh != default(decimal);
            }
        }

        private decimal _Voroodi;
        [EntityPropertyInfo(Name = "Voroodi")]
        public virtual decimal Voroodi
        {
            get { return _Voroodi; }
            set { var oldValue = this._Voroodi; this._Voroodi = value; OnPropertyChanged("Voroodi", oldValue, value); }
        }
        public virtual bool VoroodiAvailable
        {
            get
            {
                return this.Voroodi != default(decimal);
            }
        }

        private decimal _Khorooji;
        [EntityPropertyInfo(Name = "Khorooji")]
        public virtual decimal Khorooji
        {
            get { return _Khorooji; }
            set { var oldValue = this._Khorooji; this._Khorooji = value; OnPropertyChanged("Khorooji", oldValue, value); }
        }
        public virtual bool KhoroojiAvailable
        {
            get
            {
                return this.Khorooji != default(decimal);
            }
        }

        private decimal _Mojoodi;
        [EntityPropertyInfo(Name = "Mojoodi")]
        public virtual decimal Mojoodi
        {
            get { return _Mojoodi; }
            set { var oldValue = this._Mojoodi; this._Mojoodi = value; OnPropertyChanged("Mojoodi", oldValue, value); }
        }
        /// <summary>
        /// A negative Mojoodi still counts as available; only exactly zero does not.
        /// </summary>
        public virtual bool MojoodiAvailable
        {
            get
            {
                return this.Mojoodi != default(decimal);
            }
        }

        /// <summary>
        /// HadeAghalMeghdarKalaDarAnbar and HadeAksarMeghdarKalaDarAnbar are ints, unlike the
        /// decimal fields above. No check in this class relates them to each other or to Mojoodi.
        /// </summary>
        private int _HadeAghalMeghdarKalaDarAnbar;
        [EntityPropertyInfo(Name = "HadeAghalMeghdarKalaDarAnbar")]
        public virtual int HadeAghalMeghdarKalaDarAnbar
        {
            get { return _HadeAghalMeghdarKalaDarAnbar; }
            set { var oldValue = this._HadeAghalMeghdarKalaDarAnbar; this._HadeAghalMeghdarKalaDarAnbar = value; OnPropertyChanged("HadeAghalMeghdarKalaDarAnbar", oldValue, value); }
        }
        public virtual bool HadeAghalMeghdarKalaDarAnbarAvailable
        {
            get
            {
                return this.HadeAghalMeghdarKalaDarAnbar != default(int);
            }
        }

        private int _HadeAksarMeghdarKalaDarAnbar;
        [EntityPropertyInfo(Name = "HadeAksarMeghdarKalaDarAnbar")]
        public virtual int HadeAksarMeghdarKalaDarAnbar
        {
            get { return _HadeAksarMeghdarKalaDarAnbar; }
            set { var oldValue = this._HadeAksarMeghdarKalaDarAnbar; this._HadeAksarMeghdarKalaDarAnbar = value; OnPropertyChanged("HadeAksarMeghdarKalaDarAnbar", oldValue, value); }
        }
        public virtual bool HadeAksarMeghdarKalaDarAnbarAvailable
        {
            get
            {
                return this.HadeAksarMeghdarKalaDarAnbar != default(int);
            }
        }

        /// <summary>
        /// KalaCode is a long and its flag compares with default(long), so 0 is unavailable while
        /// any other value, negative included, is available.
        /// </summary>
        private long _KalaCode;
        [EntityPropertyInfo(Name = "KalaCode")]
        public virtual long KalaCode
        {
            get { return _KalaCode; }
            set { var oldValue = this._KalaCode; this._KalaCode = value; OnPropertyChanged("KalaCode", oldValue, value); }
        }
        public virtual bool KalaCodeAvailable
        {
            get
            {
                return this.KalaCode != default(long);
            }
        }

        /// <summary>
        /// AnbarID is a plain int with no navigation property or key syncing.
        /// </summary>
        private int _AnbarID;
        [EntityPropertyInfo(Name = "AnbarID")]
        public virtual int AnbarID
        {
            get { return _AnbarID; }
            set { var oldValue = this._AnbarID; this._AnbarID = value; OnPropertyChanged("AnbarID", oldValue, value); }
        }

        public virtual bool AnbarIDAvailable
        {
            get
            {
                return this.AnbarID != default(int);
            }
        }

        #endregion



        #region Constructors

        /// <summary>
        /// Default constructor
        /// </summary>
        public KholasehKardexTedadi()
            : base()
        {
        }

        #endregion

        #region PublicProperties

        /// <summary>
        /// Returns ID as text, so a new instance whose ID is still 0 yields "0".
        /// </summary>
        public override string Identifier
        {
            get { return this.ID.ToString(); }
        }

        #endregion

    }//end of KholasehKardexTedadi
}//end of Forooshgah
