/*
 * Holds one row of per-item movement figures as an EntityObject subclass, declared as entity
 * KardexTedadi over the view KardexTedadiView. Quantities are decimal, KalaCode is long, and the
 * IDs and ShomarehSanad are int. Each setter writes its backing field and then calls the inherited
 * OnPropertyChanged with the property name, the old value and the new value. A read-only Available
 * flag for each property except ID tests the value against null or its type's default. Identifier
 * is ID as text. No property is derived from another in this class.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Mercury.Framework;


namespace Forooshgah
{
    /// <summary>
    /// The entity and view names are string literals that the Mercury.Framework attribute receives.
    /// They do not follow renames of the class.
    /// </summary>
    [EntityInfo(Name = "KardexTedadi", View = "KardexTedadiView")]
    public class KardexTedadi : EntityObject
    {
        #region Fields

        private int _ID;
        private int _KalaID;
        /// <summary>
        /// These quantities are decimal, so fractional amounts such as 2.5 are stored exactly,
        /// unlike the int amounts in Kardex and KardexRiali.
        /// </summary>
        private decimal _HadeAghalMeghdarKalaDarAnbar;
        private decimal _HadeAksarMeghdarKalaDarAnbar;
        private string _Tarikh;
        private int _ShomarehSanad;
        private string _Type;
        private decimal _TeieDoreh;
        private decimal _AvalDoreh;
        private decimal _Voroodi;
        private decimal _Khorooji;
        private decimal _Mojoodi;
        private string _NoeSanad;
        /// <summary>
        /// KalaCode is a long and is separate from the int KalaID. Values larger than 2,147,483,647
        /// fit here.
        /// </summary>
        private long _KalaCode;
        private string _TarafHesabName;
        private int _AnbarID;

        #endregion


        /// <summary>
        /// ID is the database-generated primary key, as marked by the DataAnnotations attributes.
        /// It holds 0 until it is assigned.
        /// </summary>
        [EntityPropertyInfo(Name = "ID", Identifier = true)]
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        [Required]
        public override int ID
        {
            get { return _ID; }
            set
            {
                // The old value is kept so OnPropertyChanged receives the pair. Setting ID to its
                // current value still raises the notification.
                var old = _ID;
                _ID = value;

                OnPropertyChanged("ID", old, value);
            }
        }

        [EntityPropertyInfo(Name = "KalaID")]
        public virtual int KalaID
        {
            get { return _KalaID; }
            set
            {
                var old = _KalaID;
                _KalaID = value;

                OnPropertyChanged("KalaID", old, value);
            }
        }

        [EntityPropertyInfo(Name = "HadeAghalMeghdarKalaDarAnbar")]
        public virtual decimal HadeAghalMeghdarKalaDarAnbar
        {
            get { return _HadeAghalMeghdarKalaDarAnbar; }
            set
            {
                var old = _HadeAghalMeghdarKalaDarAnbar;
                _HadeAghalMeghdarKalaDarAnbar = value;

                OnPropertyChanged("HadeAghalMeghdarKalaDarAnbar", old, value);
            }
        }

        [EntityPropertyInfo(Name = "HadeAksarMeghdarKalaDarAnbar")]
        public virtual decimal HadeAksarMeghdarKalaDarAnbar
        {
            get { return _HadeAksarMeghdarKalaDarAnbar; }
            set
            {
                var old = _HadeAksarMeghdarKalaDarAnbar;
                _HadeAksarMeghdarKalaDarAnbar = value;

                OnPropertyChanged("HadeAksarMeghdarKalaDarAnbar", old, value);
            }
        }

        /// <summary>
        /// Tarikh is stored as free text without any date parsing.
        /// </summary>
        [EntityPropertyInfo(Name = "Tarikh")]
        public virtual string Tarikh
        {
            get { return _Tarikh; }
            set
            {
                var old = _Tarikh;
                _Tarikh = value;

                OnPropertyChanged("Tarikh", old, value);
            }
        }

        [EntityPropertyInfo(Name = "ShomarehSanad")]
        public virtual int ShomarehSanad
        {
            get { return _ShomarehSanad; }
            set
            {
                var old = _ShomarehSanad;
                _ShomarehSanad = value;

                OnPropertyChanged("ShomarehSanad", old, value);
            }
        }

        /// <summary>
        /// Inside this class the simple name Type refers to this string property. Code added here
        /// that needs System.Type must write it out in full.
        /// </summary>
        [EntityPropertyInfo(Name = "Type")]
        public virtual string Type
        {
            get { return _Type; }
            set
            {
                var old = _Type;
                _Type = value;

                OnPropertyChanged("Type", old, value);
            }
        }

        [EntityPropertyInfo(Name = "TeieDoreh")]
        public virtual decimal TeieDoreh
        {
            get { return _TeieDoreh; }
            set
            {
                var old = _TeieDoreh;
                _TeieDoreh = value;

                OnPropertyChanged("TeieDoreh", old, value);
            }
        }

        [EntityPropertyInfo(Name = "AvalDoreh")]
        public virtual decimal AvalDoreh
        {
            get { return _AvalDoreh; }
            set
            {
                var old = _AvalDoreh;
                _AvalDoreh = value;

                OnPropertyChanged("AvalDoreh", old, value);
            }
        }

        [EntityPropertyInfo(Name = "Voroodi")]
        public virtual decimal Voroodi
        {
            get { return _Voroodi; }
            set
            {
                var old = _Voroodi;
                _Voroodi = value;

                OnPropertyChanged("Voroodi", old, value);
            }
        }

        [EntityPropertyInfo(Name = "Khorooji")]
        public virtual decimal Khorooji
        {
            get { return _Khorooji; }
            set
            {
                var old = _Khorooji;
                _Khorooji = value;

                OnPropertyChanged("Khorooji", old, value);
            }
        }

        /// <summary>
        /// Mojoodi is stored as given. Nothing here checks it against AvalDoreh, Voroodi and
        /// Khorooji.
        /// </summary>
        [EntityPropertyInfo(Name = "Mojoodi")]
        public virtual decimal Mojoodi
        {
            get { return _Mojoodi; }
            set
            {
                var old = _Mojoodi;
                _Mojoodi = value;

                OnPropertyChanged("Mojoodi", old, value);
            }
        }

        [EntityPropertyInfo(Name = "NoeSanad")]
        public virtual string NoeSanad
        {
            get { return _NoeSanad; }
            set
            {
                var old = _NoeSanad;
                _NoeSanad = value;

                OnPropertyChanged("NoeSanad", old, value);
            }
        }

        [EntityPropertyInfo(Name = "KalaCode")]
        public virtual long KalaCode
        {
            get { return _KalaCode; }
            set
            {
                var old = _KalaCode;
                _KalaCode = value;

                OnPropertyChanged("KalaCode", old, value);
            }
        }

        [EntityPropertyInfo(Name = "TarafHesabName")]
        public virtual string TarafHesabName
        {
            get { return _TarafHesabName; }
            set
            {
                var old = _TarafHesabName;
                _TarafHesabName = value;

                OnPropertyChanged("TarafHesabName", old, value);
            }
        }

        [EntityPropertyInfo(Name = "AnbarID")]
        public virtual int AnbarID
        {
            get { return _AnbarID; }
            set
            {
                var old = _AnbarID;
                _AnbarID = value;

                OnPropertyChanged("AnbarID", old, value);
            }
        }

        #region Availability

        public virtual bool KalaIDAvailable
        {
            get { return KalaID != default(int); }
        }

        /// <summary>
        /// Decimal equality ignores scale, so 0.00m equals default(decimal). A minimum of 0.00m
        /// therefore reads as unavailable, the same as one never set, while 0.01m reads as
        /// available.
        /// </summary>
        public virtual bool HadeAghalMeghdarKalaDarAnbarAvailable
        {
            get { return HadeAghalMeghdarKalaDarAnbar != default(decimal); }
        }

        public virtual bool HadeAksarMeghdarKalaDarAnbarAvailable
        {
            get { return HadeAksarMeghdarKalaDarAnbar != default(decimal); }
        }

        public virtual bool TarikhAvailable
        {
            get { return Tarikh != null; }
        }

        public virtual bool ShomarehSanadAvailable
        {
            get { return ShomarehSanad != default(int); }
        }

        public virtual bool TypeAvailable
        {
            // Type counts as available for any non-null string. Only a null value makes the flag
            // false.
            get { return Type != null; }
        }

        public virtual bool TeieDorehAvailable
        {
            get { return TeieDoreh != default(decimal); }
        }

        public virtual bool AvalDorehAvailable
        {
            get { return AvalDoreh != default(decimal); }
        }

        public virtual bool VoroodiAvailable
        {
            get { return Voroodi != default(decimal); }
        }

        public virtual bool KhoroojiAvailable
        {
            get { return Khorooji != default(decimal); }
        }

        public virtual bool MojoodiAvailable
        {
            get { return Mojoodi != default(decimal); }
        }

        public virtual bool NoeSanadAvailable
        {
            get { return NoeSanad != null; }
        }

        public virtual bool KalaCodeAvailable
        {
            // The long default is 0L, so KalaCode 0 gives false and any other value gives true.
            get { return KalaCode != default(long); }
        }

        public virtual bool TarafHesabNameAvailable
        {
            get { return TarafHesabName != null; }
        }

        public virtual bool AnbarIDAvailable
        {
            // AnbarID 0 reads as unavailable, like the other int IDs in this class.
            get { return AnbarID != default(int); }
        }

        #endregion


        #region Identifier

        /// <summary>
        /// Identifier turns ID into decimal text, so ID 7 yields "7".
        /// </summary>
        public override string Identifier
        {
            get { return ID.ToString(); }
        }

        #endregion
    }
}
