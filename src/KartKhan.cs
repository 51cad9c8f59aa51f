/*
 * Holds one KartKhan record as a change-notifying entity: each setter stores the new value in its
 * backing field and passes the old and new value to OnPropertyChanged, and most properties have a
 * read-only ...Available flag beside them. HesabBanki is the only property with extra logic.
 * Unless ForeignKeyInsertUpdate is set, assigning it also rewrites HesabBankiID. It is passed to
 * Validate_Entity both when it is set and again in Validate, before the base checks run.
 * Identifier exposes ID as text.
 */
using System;
using Mercury.Framework;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Forooshgah
{
    [EntityInfo(Name = "KartKhan")]
    public class KartKhan : EntityObject
    {
        #region EntityProperties

        /// <summary>
        /// Marked as database-generated, so a new instance holds 0 until a value is assigned. The
        /// setter never compares the old and new value, so OnPropertyChanged fires even when the
        /// same ID is set again.
        /// </summary>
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
        /// Backing field for the HesabBanki reference. HesabBankiID follows it only when the
        /// reference is assigned through the setter below.
        /// </summary>
        private HesabBanki _HesabBanki;
        [EntityPropertyInfo(Name = "HesabBanki", ManyToOneColumns = "HesabBankiID")]
        [System.ComponentModel.DataAnnotations.Required]
        public virtual HesabBanki HesabBanki
        {
            get { return _HesabBanki; }
            set
            {
                // The previous reference is captured before the field is overwritten, so
                // OnPropertyChanged receives both the old and the new object.
                var oldValue = this._HesabBanki;
                this._HesabBanki = value;

                // When ForeignKeyInsertUpdate is true the key is left as it is, so HesabBankiID
                // and HesabBanki can disagree. Otherwise a null reference clears the key to null
                // and a non-null one copies its ID; for example, assigning an object whose ID is 7
                // sets HesabBankiID to 7.
                if (!ForeignKeyInsertUpdate)
                {
                    if (this._HesabBanki != null)
                        this.HesabBankiID = this._HesabBanki.ID;
                    else
                        this.HesabBankiID = default(Nullable<int>);
                }

                // Runs after the field is assigned, so Validate_Entity sees the new reference, and
                // before the change notification is raised.
                Validate_Entity("HesabBanki", this.HesabBanki);

                OnPropertyChanged("HesabBanki", oldValue, value);
            }
        }

        /// <summary>
        /// Plain auto-property: setting it directly raises no notification and does not change
        /// HesabBanki.
        /// </summary>
        [EntityPropertyInfo(Name = "HesabBankiID", IsForeignKeyProperty = true)]
        public virtual Nullable<int> HesabBankiID { get; set; }
        /// <summary>
        /// Tests the reference, not the key, so it is false when only HesabBankiID holds a value.
        /// </summary>
        public virtual bool HesabBankiAvailable
        {
            get
            {
                return this.HesabBanki != null;
            }
        }

        private string _ShomarehTerminal;
        [EntityPropertyInfo(Name = "ShomarehTerminal")]
        public virtual string ShomarehTerminal
        {
            get { return _ShomarehTerminal; }
            set { var oldValue = this._ShomarehTerminal; this._ShomarehTerminal = value; OnPropertyChanged("ShomarehTerminal", oldValue, value); }
        }
        /// <summary>
        /// String flags test only for null, so an empty or whitespace value still counts as
        /// available. The other string flags in this class follow the same rule.
        /// </summary>
        public virtual bool ShomarehTerminalAvailable
        {
            get
            {
                return this.ShomarehTerminal != null;
            }
        }

        private string _SerialDastgah;
        [EntityPropertyInfo(Name = "SerialDastgah")]
        public virtual string SerialDastgah
        {
            get { return _SerialDastgah; }
            set { var oldValue = this._SerialDastgah; this._SerialDastgah = value; OnPropertyChanged("SerialDastgah", oldValue, value); }
        }
        public virtual bool SerialDastgahAvailable
        {
            get
            {
                return this.SerialDastgah != null;
            }
        }

        private string _ShomarehPort;
        [EntityPropertyInfo(Name = "ShomarehPort")]
        public virtual string ShomarehPort
        {
            get { return _ShomarehPort; }
            set { var oldValue = this._ShomarehPort; this._ShomarehPort = value; OnPropertyChanged("ShomarehPort", oldValue, value); }
        }
        public virtual bool ShomarehPortAvailable
        {
            get
            {
                return this.ShomarehPort != null;
            }
        }

        private string _Onvan;
        [EntityPropertyInfo(Name = "Onvan")]
        public virtual string Onvan
        {
            get { return _Onvan; }
            set { var oldValue = this._Onvan; this._Onvan = value; OnPropertyChanged("Onvan", oldValue, value); }
        }
        public virtual bool OnvanAvailable
        {
            get
            {
                return this.Onvan != null;
            }
        }

        private string _IP;
        [EntityPropertyInfo(Name = "IP")]
        public virtual string IP
        {
            get { return _IP; }
            set { var oldValue = this._IP; this._IP = value; OnPropertyChanged("IP", oldValue, value); }
        }
        public virtual bool IPAvailable
        {
            get
            {
                return this.IP != null;
            }
        }

        private Nullable<NoeErtebatKartKhan> _NoeErtebatKartKhan;
        [EntityPropertyInfo(Name = "NoeErtebatKartKhan")]
        public virtual Nullable<NoeErtebatKartKhan> NoeErtebatKartKhan
        {
            get { return _NoeErtebatKartKhan; }
            set { var oldValue = this._NoeErtebatKartKhan; this._NoeErtebatKartKhan = value; OnPropertyChanged("NoeErtebatKartKhan", oldValue, value); }
        }
        /// <summary>
        /// Uses HasValue, which for a nullable enum is the same test as the null comparisons the
        /// other flags use.
        /// </summary>
        public virtual bool NoeErtebatKartKhanAvailable
        {
            get
            {
                return this.NoeErtebatKartKhan.HasValue;
            }
        }

        private Nullable<bool> _PishFarz;
        [EntityPropertyInfo(Name = "PishFarz")]
        public virtual Nullable<bool> PishFarz
        {
            get { return _PishFarz; }
            set { var oldValue = this._PishFarz; this._PishFarz = value; OnPropertyChanged("PishFarz", oldValue, value); }
        }
        /// <summary>
        /// Returns true when PishFarz holds either true or false; only an unset value gives false.
        /// </summary>
        public virtual bool PishFarzAvailable
        {
            get
            {
                return this.PishFarz != null;
            }
        }

        private Nullable<NoeKart> _NoeKart;
        [EntityPropertyInfo(Name = "NoeKart")]
        public virtual Nullable<NoeKart> NoeKart
        {
            get { return _NoeKart; }
            set { var oldValue = this._NoeKart; this._NoeKart = value; OnPropertyChanged("NoeKart", oldValue, value); }
        }
        public virtual bool NoeKartAvailable
        {
            get
            {
                return this.NoeKart.HasValue;
            }
        }

        private string _ShomarehPazirandeh;
        [EntityPropertyInfo(Name = "ShomarehPazirandeh")]
        public virtual string ShomarehPazirandeh
        {
            get { return _ShomarehPazirandeh; }
            set { var oldValue = this._ShomarehPazirandeh; this._ShomarehPazirandeh = value; OnPropertyChanged("ShomarehPazirandeh", oldValue, value); }
        }
        public virtual bool ShomarehPazirandehAvailable
        {
            get
            {
                return this.ShomarehPazirandeh != null;
            }
        }

        /// <summary>
        /// No Available flag is defined for UserID, so UserID.HasValue is the direct test.
        /// </summary>
        private Nullable<int> _UserID;
        [EntityPropertyInfo(Name = "UserID")]
        public virtual Nullable<int> UserID
        {
            get { return _UserID; }
            set { var oldValue = this._UserID; this._UserID = value; OnPropertyChanged("UserID", oldValue, value); }
        }

        #endregion



        #region Constructors

        /// <summary>
        /// Default constructor
        /// </summary>
        public KartKhan()
            : base()
        {
        }

        #endregion



        #region PublicProperties

        /// <summary>
        /// Returns the key as text, so an instance whose ID is still 0 yields "0".
        /// </summary>
        public override string Identifier
        {
            get { return this.ID.ToString(); }
        }

        #endregion


        #region Public methods

        /// <summary>
        /// Repeats the HesabBanki check done in the setter. This also covers an instance whose
        /// reference was never assigned and is still null. The check runs first, and base
        /// validation follows it.
        /// </summary>
        public override void Validate()
        {
            Validate_Entity("HesabBanki", this.HesabBanki);

            base.Validate();
        }

        #endregion



    }//end of KartKhan
}//end of Forooshgah
