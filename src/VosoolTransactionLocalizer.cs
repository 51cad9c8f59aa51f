/*
 * Two types live here: a localizer that maps a few field keys of VosoolTransaction to display
 * text, and KalaList, a property-notifying entity whose attributes map it to database columns. The
 * localizer handles only the "fa" language and a fixed set of keys, and passes everything else to
 * the base Localizer. Every KalaList setter first stores the new value and then reports the
 * property name, old value and new value through OnPropertyChanged. Navigation setters also copy
 * the related object's ID into a matching nullable ID property, unless ForeignKeyInsertUpdate is
 * set. Read-only Available flags report whether each property differs from its default (null or
 * zero).
 */
namespace Forooshgah
{
    using Commons.Foundation;
    using System;
    /// <summary>
    /// The attribute ties this localizer to the VosoolTransaction type, so lookups here cover that
    /// type's own name and its field keys.
    /// </summary>
    [Localizer(typeof(VosoolTransaction))]
    public class VosoolTransactionLocalizer : Localizer
    {
        /// <summary>
        /// Returns the label for the given key. For "fa" with a known key, the result comes from
        /// the switch below. For any other language, an unknown key, or a null language or text,
        /// the base implementation decides. For example, ("fa", "HesabBanki") returns the Persian
        /// label, while ("en", "HesabBanki") goes to base.GetLocal.
        /// </summary>
        public override string GetLocal(string language, string text)
        {

            // This is an exact, case-sensitive string comparison, so "FA" or "fa-IR" does not
            // match and goes straight to the base lookup.
            if (language == "fa")
            {
                // A null text matches no case and falls to default, and from there to the base
                // call, so no exception is raised here for a null key.
                switch (text)
                {
                    // This key returns its own text unchanged. It still ends the lookup here, so
                    // whatever the base class would supply for "fa" is never consulted.
                    case "VosoolTransaction":
                        {
                            return "VosoolTransaction";
                        }
                    // Keys are matched exactly as written, so "tarikhvosool" in a different case
                    // is not found here and goes to the base lookup.
                    case "TarikhVosool":
                        {
                            return "تاریخ وصول";
                        }
                    case "HesabBanki":
                        {
                            return "حساب بانکی";
                        }
                    // Like the type-name key above, this returns the key itself. A change here
                    // takes effect without any change to the base localizer.
                    case "Chek":
                        {
                            return "Chek";
                        }
                    // Unknown keys break out of the switch rather than returning, so the fall-back
                    // base call below handles them.
                    default: break;

                }
            }
            // This single fall-back covers three cases: non-"fa" languages, unmatched keys, and
            // null input. Any key added to the switch above overrides the base result only for
            // "fa".
            return base.GetLocal(language, text);

        }
    }
}
namespace Forooshgah
{
    using Mercury.Framework;
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    /// <summary>
    /// EntityInfo names the entity "KalaList" and associates it with "KalaView". All properties
    /// below carry EntityPropertyInfo, which gives each one the name under which it is mapped.
    /// </summary>
    [EntityInfo(Name = "KalaList",
        View = "KalaView")]
    public class KalaList : EntityObject
    {
        private int _ID;
        /// <summary>
        /// ID is the entity key. DatabaseGeneratedOption.Identity means the database assigns the
        /// value on insert, so code should not expect a meaningful ID before the row is saved.
        /// </summary>
        [EntityPropertyInfo(Name = "ID",
        Identifier = true)]
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        [Required()]
        public override int ID
        {
            get { return _ID; }
            set
            {
                // The old value is captured before the overwrite so that OnPropertyChanged can
                // receive both values. Every setter in this class follows the same capture,
                // assign, notify order.
                int oldValue = _ID;
                _ID = value;
                // No equality check comes first, so listeners are notified even when the same
                // value is assigned again, for example when ID is set to 5 while it already holds
                // 5.
                OnPropertyChanged("ID", oldValue, value);
            }
        }

        /// <summary>
        /// Code is a long, unlike ID, so it can hold values beyond the int range. CodeAvailable
        /// treats 0 as absent.
        /// </summary>
        private long _Code;
        [EntityPropertyInfo(Name = "Code")]
        public virtual long Code
        {
            get { return _Code; }
            set
            {
                long oldValue = _Code;
                _Code = value;
                OnPropertyChanged("Code", oldValue, value);
            }
        }

        private string _Onvan;
        [EntityPropertyInfo(Name = "Onvan")]
        public virtual string Onvan
        {
            get { return _Onvan; }
            set
            {
                string oldValue = _Onvan;
                _Onvan = value;
                OnPropertyChanged("Onvan", oldValue, value);
            }
        }

        private string _CodeTakhasosi;
        [EntityPropertyInfo(Name = "CodeTakhasosi")]
        public virtual string CodeTakhasosi
        {
            get { return _CodeTakhasosi; }
            set
            {
                string oldValue = _CodeTakhasosi;
                _CodeTakhasosi = value;
                OnPropertyChanged("CodeTakhasosi", oldValue, value);
            }
        }

        /// <summary>
        /// Gorooh is the navigation side of the relation. ManyToOneColumns names GoroohID as the
        /// column that stores it, and that property is declared near the end of this class.
        /// </summary>
        private GoroohKala _Gorooh;
        [EntityPropertyInfo(Name = "Gorooh", ManyToOneColumns = "GoroohID")]
        public virtual GoroohKala Gorooh
        {
            get { return _Gorooh; }
            set
            {
                GoroohKala oldValue = _Gorooh;
                _Gorooh = value;
                // When ForeignKeyInsertUpdate is false, assigning the object also rewrites
                // GoroohID, which keeps the column value and the object in step. When it is true,
                // GoroohID is left as it was, so the ID and the object can differ until something
                // else sets the ID.
                if (!ForeignKeyInsertUpdate)
                {
                    // Assigning null clears GoroohID as well, and assigning an object whose ID is
                    // 7 sets GoroohID to 7. Both happen before the change notification below.
                    if (_Gorooh != null)
                        GoroohID = _Gorooh.ID;
                    else
                        GoroohID = null;
                }
                // The notification for Gorooh comes after GoroohID is updated, so a listener
                // reading GoroohID during the event already sees the new ID. Setting GoroohID
                // directly, through its auto-property, raises no notification.
                OnPropertyChanged("Gorooh", oldValue, value);
            }
        }

        /// <summary>
        /// This is a nullable value type, so the property can be null, and MalzoomatAvailable
        /// checks against null rather than zero.
        /// </summary>
        private Malzoomat? _Malzoomat;
        [EntityPropertyInfo(Name = "Malzoomat")]
        public virtual Malzoomat? Malzoomat
        {
            get { return _Malzoomat; }
            set
            {
                Malzoomat? oldValue = _Malzoomat;
                _Malzoomat = value;
                OnPropertyChanged("Malzoomat", oldValue, value);
            }
        }

        private string _TozihatKala;
        [EntityPropertyInfo(Name = "TozihatKala")]
        public virtual string TozihatKala
        {
            get { return _TozihatKala; }
            set
            {
                string oldValue = _TozihatKala;
                _TozihatKala = value;
                OnPropertyChanged("TozihatKala", oldValue, value);
            }
        }

        /// <summary>
        /// Vahed and VahedAnbar below share the type VahedKala but have separate columns, VahedID
        /// and VahedAnbarID, so the same unit object can be assigned to both without conflict.
        /// </summary>
        private VahedKala _Vahed;
        [EntityPropertyInfo(Name = "Vahed", ManyToOneColumns = "VahedID")]
        public virtual VahedKala Vahed
        {
            get { return _Vahed; }
            set
            {
                VahedKala oldValue = _Vahed;
                _Vahed = value;
                // This uses the same guard as Gorooh. With ForeignKeyInsertUpdate false, VahedID
                // follows the assigned object, and null becomes null.
                if (!ForeignKeyInsertUpdate)
                {
                    if (_Vahed != null)
                        VahedID = _Vahed.ID;
                    else
                        VahedID = null;
                }
                OnPropertyChanged("Vahed", oldValue, value);
            }
        }

        /// <summary>
        /// The setter keeps VahedAnbarID in step with VahedAnbar under the same
        /// ForeignKeyInsertUpdate rule as the other navigation properties.
        /// </summary>
        private VahedKala _VahedAnbar;
        [EntityPropertyInfo(Name = "VahedAnbar", ManyToOneColumns = "VahedAnbarID")]
        public virtual VahedKala VahedAnbar
        {
            get { return _VahedAnbar; }
            set
            {
                VahedKala oldValue = _VahedAnbar;
                _VahedAnbar = value;
                // With ForeignKeyInsertUpdate true, only the object field changes here and
                // VahedAnbarID keeps its previous value.
                if (!ForeignKeyInsertUpdate)
                {
                    if (_VahedAnbar != null)
                        VahedAnbarID = _VahedAnbar.ID;
                    else
                        VahedAnbarID = null;
                }
                OnPropertyChanged("VahedAnbar", oldValue, value);
            }
        }

        /// <summary>
        /// This is a plain int with no check on its range, so zero or negative values are stored as
        /// given, and ZaribTabdilVahedAvailable reports false for 0.
        /// </summary>
        private int _ZaribTabdilVahed;
        [EntityPropertyInfo(Name = "ZaribTabdilVahed")]
        public virtual int ZaribTabdilVahed
        {
            get { return _ZaribTabdilVahed; }
            set
            {
                int oldValue = _ZaribTabdilVahed;
                _ZaribTabdilVahed = value;
                OnPropertyChanged("ZaribTabdilVahed", oldValue, value);
            }
        }

        private string _Barcode;
        [EntityPropertyInfo(Name = "Barcode")]
        public virtual string Barcode
        {
            get { return _Barcode; }
            set
            {
                string oldValue = _Barcode;
                _Barcode = value;
                OnPropertyChanged("Barcode", oldValue, value);
            }
        }

        private string _IranCode;
        [EntityPropertyInfo(Name = "IranCode")]
        public virtual string IranCode
        {
            get { return _IranCode; }
            set
            {
                string oldValue = _IranCode;
                _IranCode = value;
                OnPropertyChanged("IranCode", oldValue, value);
            }
        }

        private string _Tozihat;
        [EntityPropertyInfo(Name = "Tozihat")]
        public virtual string Tozihat
        {
            get { return _Tozihat; }
            set
            {
                string oldValue = _Tozihat;
                _Tozihat = value;
                OnPropertyChanged("Tozihat", oldValue, value);
            }
        }

        /// <summary>
        /// The price properties from here on are all decimal and are stored without rounding or
        /// validation. For each of them, the matching Available flag is false exactly when the
        /// value is 0.
        /// </summary>
        private decimal _GheymatForoosh;
        [EntityPropertyInfo(Name = "GheymatForoosh")]
        public virtual decimal GheymatForoosh
        {
            get { return _GheymatForoosh; }
            set
            {
                decimal oldValue = _GheymatForoosh;
                _GheymatForoosh = value;
                OnPropertyChanged("GheymatForoosh", oldValue, value);
            }
        }

        private decimal _GheymatMianginKharid;
        [EntityPropertyInfo(Name = "GheymatMianginKharid")]
        public virtual decimal GheymatMianginKharid
        {
            get { return _GheymatMianginKharid; }
            set
            {
                decimal oldValue = _GheymatMianginKharid;
                _GheymatMianginKharid = value;
                OnPropertyChanged("GheymatMianginKharid", oldValue, value);
            }
        }

        private decimal _AkharinGheymatKharid;
        [EntityPropertyInfo(Name = "AkharinGheymatKharid")]
        public virtual decimal AkharinGheymatKharid
        {
            get { return _AkharinGheymatKharid; }
            set
            {
                decimal oldValue = _AkharinGheymatKharid;
                _AkharinGheymatKharid = value;
                OnPropertyChanged("AkharinGheymatKharid", oldValue, value);
            }
        }

        private decimal _Gheymat;
        [EntityPropertyInfo(Name = "Gheymat")]
        public virtual decimal Gheymat
        {
            get { return _Gheymat; }
            set
            {
                decimal oldValue = _Gheymat;
                _Gheymat = value;
                OnPropertyChanged("Gheymat", oldValue, value);
            }
        }

        private decimal _GheymatKharidBeVahedJoz;
        [EntityPropertyInfo(Name = "GheymatKharidBeVahedJoz")]
        public virtual decimal GheymatKharidBeVahedJoz
        {
            get { return _GheymatKharidBeVahedJoz; }
            set
            {
                decimal oldValue = _GheymatKharidBeVahedJoz;
                _GheymatKharidBeVahedJoz = value;
                OnPropertyChanged("GheymatKharidBeVahedJoz", oldValue, value);
            }
        }

        private decimal _AkharinGheymatKharidArzi;
        [EntityPropertyInfo(Name = "AkharinGheymatKharidArzi")]
        public virtual decimal AkharinGheymatKharidArzi
        {
            get { return _AkharinGheymatKharidArzi; }
            set
            {
                decimal oldValue = _AkharinGheymatKharidArzi;
                _AkharinGheymatKharidArzi = value;
                OnPropertyChanged("AkharinGheymatKharidArzi", oldValue, value);
            }
        }

        /// <summary>
        /// AkharinArz is the navigation property of type Arz, and its ID lives in AkharinArzID. The
        /// setter follows the same ForeignKeyInsertUpdate rule as the other references.
        /// </summary>
        private Arz _AkharinArz;
        [EntityPropertyInfo(Name = "AkharinArz", ManyToOneColumns = "AkharinArzID")]
        public virtual Arz AkharinArz
        {
            get { return _AkharinArz; }
            set
            {
                Arz oldValue = _AkharinArz;
                _AkharinArz = value;
                // Assigning an Arz with ID 3 while ForeignKeyInsertUpdate is false sets
                // AkharinArzID to 3, and assigning null sets it to null.
                if (!ForeignKeyInsertUpdate)
                {
                    if (_AkharinArz != null)
                        AkharinArzID = _AkharinArz.ID;
                    else
                        AkharinArzID = null;
                }
                OnPropertyChanged("AkharinArz", oldValue, value);
            }
        }

        private decimal _GheymatOmdeh;
        [EntityPropertyInfo(Name = "GheymatOmdeh")]
        public virtual decimal GheymatOmdeh
        {
            get { return _GheymatOmdeh; }
            set
            {
                decimal oldValue = _GheymatOmdeh;
                _GheymatOmdeh = value;
                OnPropertyChanged("GheymatOmdeh", oldValue, value);
            }
        }

        private decimal _GheymatHamkar;
        [EntityPropertyInfo(Name = "GheymatHamkar")]
        public virtual decimal GheymatHamkar
        {
            get { return _GheymatHamkar; }
            set
            {
                decimal oldValue = _GheymatHamkar;
                _GheymatHamkar = value;
                OnPropertyChanged("GheymatHamkar", oldValue, value);
            }
        }

        private decimal _Gheymat4;
        [EntityPropertyInfo(Name = "Gheymat4")]
        public virtual decimal Gheymat4
        {
            get { return _Gheymat4; }
            set
            {
                decimal oldValue = _Gheymat4;
                _Gheymat4 = value;
                OnPropertyChanged("Gheymat4", oldValue, value);
            }
        }

        /// <summary>
        /// The bool? flags here and below have three states. A null value means unset and makes the
        /// matching Available flag false, while false counts as available.
        /// </summary>
        private bool? _MashmoolMaliat;
        [EntityPropertyInfo(Name = "MashmoolMaliat")]
        public virtual bool? MashmoolMaliat
        {
            get { return _MashmoolMaliat; }
            set
            {
                bool? oldValue = _MashmoolMaliat;
                _MashmoolMaliat = value;
                OnPropertyChanged("MashmoolMaliat", oldValue, value);
            }
        }

        private bool? _MashmoolAvarez;
        [EntityPropertyInfo(Name = "MashmoolAvarez")]
        public virtual bool? MashmoolAvarez
        {
            get { return _MashmoolAvarez; }
            set
            {
                bool? oldValue = _MashmoolAvarez;
                _MashmoolAvarez = value;
                OnPropertyChanged("MashmoolAvarez", oldValue, value);
            }
        }

        /// <summary>
        /// Both stock limits are plain ints. No check ties them together, so a minimum above the
        /// maximum is stored as given.
        /// </summary>
        private int _HadeaghalMeghdarKalaDarAnbar;
        [EntityPropertyInfo(Name = "HadeaghalMeghdarKalaDarAnbar")]
        public virtual int HadeaghalMeghdarKalaDarAnbar
        {
            get { return _HadeaghalMeghdarKalaDarAnbar; }
            set
            {
                int oldValue = _HadeaghalMeghdarKalaDarAnbar;
                _HadeaghalMeghdarKalaDarAnbar = value;
                OnPropertyChanged("HadeaghalMeghdarKalaDarAnbar", oldValue, value);
            }
        }

        private int _HadeaksarMeghdarKalaDarAnbar;
        [EntityPropertyInfo(Name = "HadeaksarMeghdarKalaDarAnbar")]
        public virtual int HadeaksarMeghdarKalaDarAnbar
        {
            get { return _HadeaksarMeghdarKalaDarAnbar; }
            set
            {
                int oldValue = _HadeaksarMeghdarKalaDarAnbar;
                _HadeaksarMeghdarKalaDarAnbar = value;
                OnPropertyChanged("HadeaksarMeghdarKalaDarAnbar", oldValue, value);
            }
        }

        /// <summary>
        /// The value is stored as raw bytes, while the attribute declares System.Drawing.Image as
        /// its Type for the entity metadata. The setter stores the array reference it receives, so
        /// later changes to that same array are not reported by OnPropertyChanged.
        /// </summary>
        private byte[] _Tasvir;
        [EntityPropertyInfo(Name = "Tasvir",
        Type = typeof(System.Drawing.Image))]
        public virtual byte[] Tasvir
        {
            get { return _Tasvir; }
            set
            {
                byte[] oldValue = _Tasvir;
                _Tasvir = value;
                OnPropertyChanged("Tasvir", oldValue, value);
            }
        }

        private bool? _Khedmat;
        [EntityPropertyInfo(Name = "Khedmat")]
        public virtual bool? Khedmat
        {
            get { return _Khedmat; }
            set
            {
                bool? oldValue = _Khedmat;
                _Khedmat = value;
                OnPropertyChanged("Khedmat", oldValue, value);
            }
        }

        private bool? _DastresiSari;
        [EntityPropertyInfo(Name = "DastresiSari")]
        public virtual bool? DastresiSari
        {
            get { return _DastresiSari; }
            set
            {
                bool? oldValue = _DastresiSari;
                _DastresiSari = value;
                OnPropertyChanged("DastresiSari", oldValue, value);
            }
        }

        /// <summary>
        /// This is decimal, unlike MojoodiKol, which is an int, so fractional quantities are kept
        /// here.
        /// </summary>
        private decimal _MojoodiAvvalDoreh;
        [EntityPropertyInfo(Name = "MojoodiAvvalDoreh")]
        public virtual decimal MojoodiAvvalDoreh
        {
            get { return _MojoodiAvvalDoreh; }
            set
            {
                decimal oldValue = _MojoodiAvvalDoreh;
                _MojoodiAvvalDoreh = value;
                OnPropertyChanged("MojoodiAvvalDoreh", oldValue, value);
            }
        }

        /// <summary>
        /// This is the only DateTime property in the class, and the constructor may seed it from
        /// DefaultDate. Null here means no date and makes TarikhEnghezaAvailable false.
        /// </summary>
        private DateTime? _TarikhEngheza;
        [EntityPropertyInfo(Name = "TarikhEngheza")]
        public virtual DateTime? TarikhEngheza
        {
            get { return _TarikhEngheza; }
            set
            {
                DateTime? oldValue = _TarikhEngheza;
                _TarikhEngheza = value;
                OnPropertyChanged("TarikhEngheza", oldValue, value);
            }
        }

        private bool? _Seriali;
        [EntityPropertyInfo(Name = "Seriali")]
        public virtual bool? Seriali
        {
            get { return _Seriali; }
            set
            {
                bool? oldValue = _Seriali;
                _Seriali = value;
                OnPropertyChanged("Seriali", oldValue, value);
            }
        }

        private string _KeshvarSazandeh;
        [EntityPropertyInfo(Name = "KeshvarSazandeh")]
        public virtual string KeshvarSazandeh
        {
            get { return _KeshvarSazandeh; }
            set
            {
                string oldValue = _KeshvarSazandeh;
                _KeshvarSazandeh = value;
                OnPropertyChanged("KeshvarSazandeh", oldValue, value);
            }
        }

        /// <summary>
        /// These int properties, down to TedadMehvar, all use 0 as their absent value in the
        /// Available flags. A real count of zero therefore reads as unavailable.
        /// </summary>
        private int _TedadSilandr;
        [EntityPropertyInfo(Name = "TedadSilandr")]
        public virtual int TedadSilandr
        {
            get { return _TedadSilandr; }
            set
            {
                int oldValue = _TedadSilandr;
                _TedadSilandr = value;
                OnPropertyChanged("TedadSilandr", oldValue, value);
            }
        }

        private int _Zarfiyat;
        [EntityPropertyInfo(Name = "Zarfiyat")]
        public virtual int Zarfiyat
        {
            get { return _Zarfiyat; }
            set
            {
                int oldValue = _Zarfiyat;
                _Zarfiyat = value;
                OnPropertyChanged("Zarfiyat", oldValue, value);
            }
        }

        private string _NoeSookht;
        [EntityPropertyInfo(Name = "NoeSookht")]
        public virtual string NoeSookht
        {
            get { return _NoeSookht; }
            set
            {
                string oldValue = _NoeSookht;
                _NoeSookht = value;
                OnPropertyChanged("NoeSookht", oldValue, value);
            }
        }

        private int _HajmMotor;
        [EntityPropertyInfo(Name = "HajmMotor")]
        public virtual int HajmMotor
        {
            get { return _HajmMotor; }
            set
            {
                int oldValue = _HajmMotor;
                _HajmMotor = value;
                OnPropertyChanged("HajmMotor", oldValue, value);
            }
        }

        private int _TedadCharkh;
        [EntityPropertyInfo(Name = "TedadCharkh")]
        public virtual int TedadCharkh
        {
            get { return _TedadCharkh; }
            set
            {
                int oldValue = _TedadCharkh;
                _TedadCharkh = value;
                OnPropertyChanged("TedadCharkh", oldValue, value);
            }
        }

        private int _TedadMehvar;
        [EntityPropertyInfo(Name = "TedadMehvar")]
        public virtual int TedadMehvar
        {
            get { return _TedadMehvar; }
            set
            {
                int oldValue = _TedadMehvar;
                _TedadMehvar = value;
                OnPropertyChanged("TedadMehvar", oldValue, value);
            }
        }

        private string _NoeKarbari;
        [EntityPropertyInfo(Name = "NoeKarbari")]
        public virtual string NoeKarbari
        {
            get { return _NoeKarbari; }
            set
            {
                string oldValue = _NoeKarbari;
                _NoeKarbari = value;
                OnPropertyChanged("NoeKarbari", oldValue, value);
            }
        }

        private string _TipKhodro;
        [EntityPropertyInfo(Name = "TipKhodro")]
        public virtual string TipKhodro
        {
            get { return _TipKhodro; }
            set
            {
                string oldValue = _TipKhodro;
                _TipKhodro = value;
                OnPropertyChanged("TipKhodro", oldValue, value);
            }
        }

        private bool? _GhabelSefaresh;
        [EntityPropertyInfo(Name = "GhabelSefaresh")]
        public virtual bool? GhabelSefaresh
        {
            get { return _GhabelSefaresh; }
            set
            {
                bool? oldValue = _GhabelSefaresh;
                _GhabelSefaresh = value;
                OnPropertyChanged("GhabelSefaresh", oldValue, value);
            }
        }

        private bool? _GhabelForoosh;
        [EntityPropertyInfo(Name = "GhabelForoosh")]
        public virtual bool? GhabelForoosh
        {
            get { return _GhabelForoosh; }
            set
            {
                bool? oldValue = _GhabelForoosh;
                _GhabelForoosh = value;
                OnPropertyChanged("GhabelForoosh", oldValue, value);
            }
        }

        private bool? _ErsalBeAnbar;
        [EntityPropertyInfo(Name = "ErsalBeAnbar")]
        public virtual bool? ErsalBeAnbar
        {
            get { return _ErsalBeAnbar; }
            set
            {
                bool? oldValue = _ErsalBeAnbar;
                _ErsalBeAnbar = value;
                OnPropertyChanged("ErsalBeAnbar", oldValue, value);
            }
        }

        /// <summary>
        /// This is another decimal price with the same zero-means-absent rule in its Available
        /// flag.
        /// </summary>
        private decimal _GheymatKharidArzBeRialLahzeei;
        [EntityPropertyInfo(Name = "GheymatKharidArzBeRialLahzeei")]
        public virtual decimal GheymatKharidArzBeRialLahzeei
        {
            get { return _GheymatKharidArzBeRialLahzeei; }
            set
            {
                decimal oldValue = _GheymatKharidArzBeRialLahzeei;
                _GheymatKharidArzBeRialLahzeei = value;
                OnPropertyChanged("GheymatKharidArzBeRialLahzeei", oldValue, value);
            }
        }

        private string _ShomarehFani;
        [EntityPropertyInfo(Name = "ShomarehFani")]
        public virtual string ShomarehFani
        {
            get { return _ShomarehFani; }
            set
            {
                string oldValue = _ShomarehFani;
                _ShomarehFani = value;
                OnPropertyChanged("ShomarehFani", oldValue, value);
            }
        }

        /// <summary>
        /// OnvanVahed, OnvanVahedAnbar and OnvanGoroohKala are independent strings. Setting Vahed,
        /// VahedAnbar or Gorooh does not update them, and setting them does not update those
        /// objects.
        /// </summary>
        private string _OnvanVahed;
        [EntityPropertyInfo(Name = "OnvanVahed")]
        public virtual string OnvanVahed
        {
            get { return _OnvanVahed; }
            set
            {
                string oldValue = _OnvanVahed;
                _OnvanVahed = value;
                OnPropertyChanged("OnvanVahed", oldValue, value);
            }
        }

        private string _OnvanVahedAnbar;
        [EntityPropertyInfo(Name = "OnvanVahedAnbar")]
        public virtual string OnvanVahedAnbar
        {
            get { return _OnvanVahedAnbar; }
            set
            {
                string oldValue = _OnvanVahedAnbar;
                _OnvanVahedAnbar = value;
                OnPropertyChanged("OnvanVahedAnbar", oldValue, value);
            }
        }

        private string _OnvanGoroohKala;
        [EntityPropertyInfo(Name = "OnvanGoroohKala")]
        public virtual string OnvanGoroohKala
        {
            get { return _OnvanGoroohKala; }
            set
            {
                string oldValue = _OnvanGoroohKala;
                _OnvanGoroohKala = value;
                OnPropertyChanged("OnvanGoroohKala", oldValue, value);
            }
        }

        /// <summary>
        /// MojoodiKol is an int held directly in this entity. Nothing in this class recomputes it
        /// from other properties.
        /// </summary>
        private int _MojoodiKol;
        [EntityPropertyInfo(Name = "MojoodiKol")]
        public virtual int MojoodiKol
        {
            get { return _MojoodiKol; }
            set
            {
                int oldValue = _MojoodiKol;
                _MojoodiKol = value;
                OnPropertyChanged("MojoodiKol", oldValue, value);
            }
        }

        /// <summary>
        /// Faal is nullable like the other flags, so null, true and false are three distinct
        /// states, and only null makes FaalAvailable false.
        /// </summary>
        private bool? _Faal;
        [EntityPropertyInfo(Name = "Faal")]
        public virtual bool? Faal
        {
            get { return _Faal; }
            set
            {
                bool? oldValue = _Faal;
                _Faal = value;
                OnPropertyChanged("Faal", oldValue, value);
            }
        }

        /// <summary>
        /// The parent reference is typed Kala, not KalaList, and its ID is stored in KalayePedarID.
        /// </summary>
        private Kala _KalayePedar;
        [EntityPropertyInfo(Name = "KalayePedar", ManyToOneColumns = "KalayePedarID")]
        public virtual Kala KalayePedar
        {
            get { return _KalayePedar; }
            set
            {
                Kala oldValue = _KalayePedar;
                _KalayePedar = value;
                // Under the usual ForeignKeyInsertUpdate rule, assigning the parent copies its ID
                // into KalayePedarID, and clearing the parent clears the ID.
                if (!ForeignKeyInsertUpdate)
                {
                    if (_KalayePedar != null)
                        KalayePedarID = _KalayePedar.ID;
                    else
                        KalayePedarID = null;
                }
                OnPropertyChanged("KalayePedar", oldValue, value);
            }
        }

        /// <summary>
        /// IsForeignKeyProperty marks this as the raw column behind Gorooh. As an auto-property, it
        /// raises no change notification and does not reload or clear Gorooh when set directly.
        /// </summary>
        [EntityPropertyInfo(Name = "GoroohID", IsForeignKeyProperty = true)]
        public virtual int? GoroohID { get; set; }

        /// <summary>
        /// This is the column behind Vahed. It is written by the Vahed setter when
        /// ForeignKeyInsertUpdate is false, and otherwise only by direct assignment.
        /// </summary>
        [EntityPropertyInfo(Name = "VahedID", IsForeignKeyProperty = true)]
        public virtual int? VahedID { get; set; }

        /// <summary>
        /// This is the column behind VahedAnbar, kept in step by that setter under the same rule.
        /// </summary>
        [EntityPropertyInfo(Name = "VahedAnbarID", IsForeignKeyProperty = true)]
        public virtual int? VahedAnbarID { get; set; }

        /// <summary>
        /// This is the column behind AkharinArz. Null means no currency reference is stored.
        /// </summary>
        [EntityPropertyInfo(Name = "AkharinArzID", IsForeignKeyProperty = true)]
        public virtual int? AkharinArzID { get; set; }

        /// <summary>
        /// This is the column behind KalayePedar. Null means no parent is recorded.
        /// </summary>
        [EntityPropertyInfo(Name = "KalayePedarID", IsForeignKeyProperty = true)]
        public virtual int? KalayePedarID { get; set; }

        #region Properties for Restriction
        /// <summary>
        /// Each flag in this region is computed on read from the current property value and stores
        /// nothing. Reference and nullable properties test for null, and numeric ones test for
        /// zero.
        /// </summary>
        public virtual bool CodeAvailable
        {
            // Because Code is a long with no null state, 0 is the only value treated as absent. A
            // Code of 0 gives false, and 15 gives true.
            get { return Code != 0; }
        }

        public virtual bool OnvanAvailable
        {
            // Only null counts as absent for strings, so any non-null Onvan makes this true.
            get { return Onvan != null; }
        }

        public virtual bool CodeTakhasosiAvailable
        {
            get { return CodeTakhasosi != null; }
        }

        /// <summary>
        /// This tests the navigation object, not GoroohID. With ForeignKeyInsertUpdate true,
        /// GoroohID can be set while this still reports false.
        /// </summary>
        public virtual bool GoroohAvailable
        {
            get { return Gorooh != null; }
        }

        /// <summary>
        /// Malzoomat is nullable, so this flag depends only on whether a value is present, not on
        /// which value it is.
        /// </summary>
        public virtual bool MalzoomatAvailable
        {
            get { return Malzoomat != null; }
        }

        public virtual bool TozihatKalaAvailable
        {
            get { return TozihatKala != null; }
        }

        public virtual bool VahedAvailable
        {
            get { return Vahed != null; }
        }

        public virtual bool VahedAnbarAvailable
        {
            get { return VahedAnbar != null; }
        }

        /// <summary>
        /// The zero check means a conversion factor of 0 is reported as not available.
        /// </summary>
        public virtual bool ZaribTabdilVahedAvailable
        {
            // A negative factor such as -1 is non-zero, so it still counts as available.
            get { return ZaribTabdilVahed != 0; }
        }

        public virtual bool BarcodeAvailable
        {
            get { return Barcode != null; }
        }

        public virtual bool IranCodeAvailable
        {
            get { return IranCode != null; }
        }

        public virtual bool TozihatAvailable
        {
            get { return Tozihat != null; }
        }

        public virtual bool GheymatForooshAvailable
        {
            get { return GheymatForoosh != 0; }
        }

        public virtual bool GheymatMianginKharidAvailable
        {
            get { return GheymatMianginKharid != 0; }
        }

        public virtual bool AkharinGheymatKharidAvailable
        {
            get { return AkharinGheymatKharid != 0; }
        }

        public virtual bool GheymatAvailable
        {
            get { return Gheymat != 0; }
        }

        public virtual bool GheymatKharidBeVahedJozAvailable
        {
            get { return GheymatKharidBeVahedJoz != 0; }
        }

        public virtual bool AkharinGheymatKharidArziAvailable
        {
            get { return AkharinGheymatKharidArzi != 0; }
        }

        public virtual bool AkharinArzAvailable
        {
            get { return AkharinArz != null; }
        }

        public virtual bool GheymatOmdehAvailable
        {
            get { return GheymatOmdeh != 0; }
        }

        public virtual bool GheymatHamkarAvailable
        {
            get { return GheymatHamkar != 0; }
        }

        public virtual bool Gheymat4Available
        {
            get { return Gheymat4 != 0; }
        }

        /// <summary>
        /// For this bool? flag, false makes the property available and only null makes it
        /// unavailable.
        /// </summary>
        public virtual bool MashmoolMaliatAvailable
        {
            get { return MashmoolMaliat != null; }
        }

        public virtual bool MashmoolAvarezAvailable
        {
            get { return MashmoolAvarez != null; }
        }

        public virtual bool HadeaghalMeghdarKalaDarAnbarAvailable
        {
            get { return HadeaghalMeghdarKalaDarAnbar != 0; }
        }

        public virtual bool HadeaksarMeghdarKalaDarAnbarAvailable
        {
            get { return HadeaksarMeghdarKalaDarAnbar != 0; }
        }

        /// <summary>
        /// Any non-null array counts here, including one with zero length.
        /// </summary>
        public virtual bool TasvirAvailable
        {
            get { return Tasvir != null; }
        }

        public virtual bool KhedmatAvailable
        {
            get { return Khedmat != null; }
        }

        public virtual bool DastresiSariAvailable
        {
            get { return DastresiSari != null; }
        }

        public virtual bool MojoodiAvvalDorehAvailable
        {
            get { return MojoodiAvvalDoreh != 0; }
        }

        /// <summary>
        /// This tests only whether the date is set. The constructor can make it true from the start
        /// when DefaultDate is non-null.
        /// </summary>
        public virtual bool TarikhEnghezaAvailable
        {
            get { return TarikhEngheza != null; }
        }

        public virtual bool SerialiAvailable
        {
            get { return Seriali != null; }
        }

        public virtual bool KeshvarSazandehAvailable
        {
            get { return KeshvarSazandeh != null; }
        }

        public virtual bool TedadSilandrAvailable
        {
            get { return TedadSilandr != 0; }
        }

        public virtual bool ZarfiyatAvailable
        {
            get { return Zarfiyat != 0; }
        }

        public virtual bool NoeSookhtAvailable
        {
            get { return NoeSookht != null; }
        }

        public virtual bool HajmMotorAvailable
        {
            get { return HajmMotor != 0; }
        }

        public virtual bool TedadCharkhAvailable
        {
            get { return TedadCharkh != 0; }
        }

        public virtual bool TedadMehvarAvailable
        {
            get { return TedadMehvar != 0; }
        }

        public virtual bool NoeKarbariAvailable
        {
            get { return NoeKarbari != null; }
        }

        public virtual bool TipKhodroAvailable
        {
            get { return TipKhodro != null; }
        }

        public virtual bool GhabelSefareshAvailable
        {
            get { return GhabelSefaresh != null; }
        }

        public virtual bool GhabelForooshAvailable
        {
            get { return GhabelForoosh != null; }
        }

        public virtual bool ErsalBeAnbarAvailable
        {
            get { return ErsalBeAnbar != null; }
        }

        public virtual bool GheymatKharidArzBeRialLahzeeiAvailable
        {
            get { return GheymatKharidArzBeRialLahzeei != 0; }
        }

        public virtual bool ShomarehFaniAvailable
        {
            get { return ShomarehFani != null; }
        }

        public virtual bool OnvanVahedAvailable
        {
            get { return OnvanVahed != null; }
        }

        public virtual bool OnvanVahedAnbarAvailable
        {
            get { return OnvanVahedAnbar != null; }
        }

        public virtual bool OnvanGoroohKalaAvailable
        {
            get { return OnvanGoroohKala != null; }
        }

        /// <summary>
        /// The stock total is an int tested against zero, so a negative total still counts as
        /// available.
        /// </summary>
        public virtual bool MojoodiKolAvailable
        {
            get { return MojoodiKol != 0; }
        }

        public virtual bool FaalAvailable
        {
            get { return Faal != null; }
        }

        /// <summary>
        /// This tests the navigation object only, so it can read false while KalayePedarID holds a
        /// value that was assigned directly.
        /// </summary>
        public virtual bool KalayePedarAvailable
        {
            get { return KalayePedar != null; }
        }

        #endregion

        /// <summary>
        /// Identifier is the text form of the key. It is built from ID on each read.
        /// </summary>
        public override string Identifier
        {
            // An ID of 42 gives "42". Before the database assigns an ID, this returns the text of
            // whatever ID currently holds, which is 0 for a new instance unless it was set.
            get { return ID.ToString(); }
        }

        /// <summary>
        /// The constructor runs before any property is loaded or assigned by other code.
        /// TarikhEngheza is the only property it touches.
        /// </summary>
        public KalaList()
        {
            // DefaultDate is not declared in this class, and its value decides whether the expiry
            // date is pre-filled.
            if (DefaultDate != null)
            {
                // This goes through the property setter, not the field, so OnPropertyChanged fires
                // for TarikhEngheza with null as the old value while the instance is still being
                // constructed.
                TarikhEngheza = DefaultDate;
            }
        }
    }
}
