/*
 * Maps one row of a view-backed entity to a flat set of properties. It holds an identity key, two
 * int references, a document number, a nullable `NoeSanad` enum, decimal opening and in-period
 * amounts, two date strings, a decimal running total and a nullable flag. Every setter uses the
 * same pattern: read the old value, store the new one, then notify. Each `Available` property
 * reports whether its field differs from the type default, and `Identifier` renders `ID` as text.
 * There is no validation and no derived value; every figure is stored exactly as assigned.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Mercury.Framework;
namespace Forooshgah
{
    #region Entity MoroorGardeshMaliHesabBanki
    /// <summary>
    /// The entity name and the `View` name are separate string literals, so renaming the class or a
    /// property does not change what the framework is told.
    /// </summary>
    [EntityInfo(Name="MoroorGardeshMaliHesabBanki", View="MoroorGardeshMaliHesabBankiView")]
    public class MoroorGardeshMaliHesabBanki : EntityObject
    {
        private int _ID;
        /// <summary>
        /// `DatabaseGeneratedOption.Identity` tells Entity Framework that the database assigns this
        /// value on insert, so a new instance keeps 0 until it is saved. `Identifier=true` marks it
        /// for the framework as the identifying property.
        /// </summary>
        [EntityPropertyInfo(Name = "ID", Identifier=true)]
        [Key()]
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        [Required()]
        public override int ID
        {
            get
            {
                return this._ID;
            }
            set
            {
                // The old value is captured before the overwrite so `OnPropertyChanged` receives
                // both values. No equality test is made, so every assignment notifies, even with
                // an unchanged value.
                var _oldValue = this._ID;
                this._ID = value;
                this.OnPropertyChanged("ID", _oldValue, value);
            }
        }

        private int _HesabBankiID;

        [EntityPropertyInfo(Name = "HesabBankiID")]
        public virtual int HesabBankiID
        {
            get
            {
                return this._HesabBankiID;
            }
            set
            {
                var _oldValue = this._HesabBankiID;
                this._HesabBankiID = value;
                this.OnPropertyChanged("HesabBankiID", _oldValue, value);
            }
        }

        private string _OnvanHesabBanki;

        [EntityPropertyInfo(Name = "OnvanHesabBanki")]
        public virtual string OnvanHesabBanki
        {
            get
            {
                return this._OnvanHesabBanki;
            }
            set
            {
                var _oldValue = this._OnvanHesabBanki;
                this._OnvanHesabBanki = value;
                this.OnPropertyChanged("OnvanHesabBanki", _oldValue, value);
            }
        }

        private int _ShomarehSanad;

        [EntityPropertyInfo(Name = "ShomarehSanad")]
        public virtual int ShomarehSanad
        {
            get
            {
                return this._ShomarehSanad;
            }
            set
            {
                var _oldValue = this._ShomarehSanad;
                this._ShomarehSanad = value;
                this.OnPropertyChanged("ShomarehSanad", _oldValue, value);
            }
        }

        /// <summary>
        /// The nullable enum lets "no type" be held as null, which is distinct from any enum
        /// member, including the one whose value is 0.
        /// </summary>
        private NoeSanad? _NoeSanad;

        [EntityPropertyInfo(Name = "NoeSanad")]
        public virtual NoeSanad? NoeSanad
        {
            get
            {
                return this._NoeSanad;
            }
            set
            {
                var _oldValue = this._NoeSanad;
                this._NoeSanad = value;
                this.OnPropertyChanged("NoeSanad", _oldValue, value);
            }
        }

        private string _OnvanNoeSanad;

        [EntityPropertyInfo(Name = "OnvanNoeSanad")]
        public virtual string OnvanNoeSanad
        {
            get
            {
                return this._OnvanNoeSanad;
            }
            set
            {
                var _oldValue = this._OnvanNoeSanad;
                this._OnvanNoeSanad = value;
                this.OnPropertyChanged("OnvanNoeSanad", _oldValue, value);
            }
        }

        /// <summary>
        /// The amounts in this entity are decimal. The `MoroorGardeshMaliSandooghdar` entity
        /// declares the same amount names as double.
        /// </summary>
        private decimal _BedehkariAvalDoreh;

        [EntityPropertyInfo(Name = "BedehkariAvalDoreh")]
        public virtual decimal BedehkariAvalDoreh
        {
            get
            {
                return this._BedehkariAvalDoreh;
            }
            set
            {
                var _oldValue = this._BedehkariAvalDoreh;
                this._BedehkariAvalDoreh = value;
                this.OnPropertyChanged("BedehkariAvalDoreh", _oldValue, value);
            }
        }

        private decimal _BestankariAvalDoreh;

        [EntityPropertyInfo(Name = "BestankariAvalDoreh")]
        public virtual decimal BestankariAvalDoreh
        {
            get
            {
                return this._BestankariAvalDoreh;
            }
            set
            {
                var _oldValue = this._BestankariAvalDoreh;
                this._BestankariAvalDoreh = value;
                this.OnPropertyChanged("BestankariAvalDoreh", _oldValue, value);
            }
        }

        private decimal _BestankariTeyDoreh;

        [EntityPropertyInfo(Name = "BestankariTeyDoreh")]
        public virtual decimal BestankariTeyDoreh
        {
            get
            {
                return this._BestankariTeyDoreh;
            }
            set
            {
                var _oldValue = this._BestankariTeyDoreh;
                this._BestankariTeyDoreh = value;
                this.OnPropertyChanged("BestankariTeyDoreh", _oldValue, value);
            }
        }

        private decimal _BedehkariTeyDoreh;

        [EntityPropertyInfo(Name = "BedehkariTeyDoreh")]
        public virtual decimal BedehkariTeyDoreh
        {
            get
            {
                return this._BedehkariTeyDoreh;
            }
            set
            {
                var _oldValue = this._BedehkariTeyDoreh;
                this._BedehkariTeyDoreh = value;
                this.OnPropertyChanged("BedehkariTeyDoreh", _oldValue, value);
            }
        }

        /// <summary>
        /// Both dates are plain strings with no parsing or format check. Whatever text the loader
        /// or caller assigns is kept exactly as given.
        /// </summary>
        private string _Tarikh;

        [EntityPropertyInfo(Name = "Tarikh")]
        public virtual string Tarikh
        {
            get
            {
                return this._Tarikh;
            }
            set
            {
                var _oldValue = this._Tarikh;
                this._Tarikh = value;
                this.OnPropertyChanged("Tarikh", _oldValue, value);
            }
        }

        private string _TarikhShamsi;

        [EntityPropertyInfo(Name = "TarikhShamsi")]
        public virtual string TarikhShamsi
        {
            get
            {
                return this._TarikhShamsi;
            }
            set
            {
                var _oldValue = this._TarikhShamsi;
                this._TarikhShamsi = value;
                this.OnPropertyChanged("TarikhShamsi", _oldValue, value);
            }
        }

        private decimal _MandehTajamoeiPayanDoreh;

        [EntityPropertyInfo(Name = "MandehTajamoeiPayanDoreh")]
        public virtual decimal MandehTajamoeiPayanDoreh
        {
            get
            {
                return this._MandehTajamoeiPayanDoreh;
            }
            set
            {
                var _oldValue = this._MandehTajamoeiPayanDoreh;
                this._MandehTajamoeiPayanDoreh = value;
                this.OnPropertyChanged("MandehTajamoeiPayanDoreh", _oldValue, value);
            }
        }

        private int _SanadID;

        [EntityPropertyInfo(Name = "SanadID")]
        public virtual int SanadID
        {
            get
            {
                return this._SanadID;
            }
            set
            {
                var _oldValue = this._SanadID;
                this._SanadID = value;
                this.OnPropertyChanged("SanadID", _oldValue, value);
            }
        }

        /// <summary>
        /// Three states are possible: true, false or null. Only null makes
        /// `IsDaryaftPardakhtAvailable` report false.
        /// </summary>
        private bool? _IsDaryaftPardakht;

        [EntityPropertyInfo(Name = "IsDaryaftPardakht")]
        public virtual bool? IsDaryaftPardakht
        {
            get
            {
                return this._IsDaryaftPardakht;
            }
            set
            {
                var _oldValue = this._IsDaryaftPardakht;
                this._IsDaryaftPardakht = value;
                this.OnPropertyChanged("IsDaryaftPardakht", _oldValue, value);
            }
        }

        public virtual bool HesabBankiIDAvailable
        {
            get
            {
                // A reference of 0 reports unavailable. This matches a new instance, whose int
                // fields start at 0 because the constructor sets nothing.
                return this.HesabBankiID != default(int);
            }
        }

        public virtual bool OnvanHesabBankiAvailable
        {
            get
            {
                // Only null counts as missing for the string properties. Any assigned text,
                // however short, reports available.
                return this.OnvanHesabBanki != null;
            }
        }

        public virtual bool ShomarehSanadAvailable
        {
            get
            {
                return this.ShomarehSanad != default(int);
            }
        }

        public virtual bool NoeSanadAvailable
        {
            get
            {
                return this.NoeSanad != null;
            }
        }

        public virtual bool OnvanNoeSanadAvailable
        {
            get
            {
                return this.OnvanNoeSanad != null;
            }
        }

        public virtual bool BedehkariAvalDorehAvailable
        {
            get
            {
                // Decimal equality ignores scale, so 0m and 0.00m both equal `default(decimal)`
                // and both report false. An amount of -5.25m reports true.
                return this.BedehkariAvalDoreh != default(decimal);
            }
        }

        public virtual bool BestankariAvalDorehAvailable
        {
            get
            {
                return this.BestankariAvalDoreh != default(decimal);
            }
        }

        public virtual bool BestankariTeyDorehAvailable
        {
            get
            {
                return this.BestankariTeyDoreh != default(decimal);
            }
        }

        public virtual bool BedehkariTeyDorehAvailable
        {
            get
            {
                return this.BedehkariTeyDoreh != default(decimal);
            }
        }

        public virtual bool TarikhAvailable
        {
            get
            {
                return this.Tarikh != null;
            }
        }

        public virtual bool TarikhShamsiAvailable
        {
            get
            {
                return this.TarikhShamsi != null;
            }
        }

        public virtual bool MandehTajamoeiPayanDorehAvailable
        {
            get
            {
                // A negative running total still counts as available. Only a value exactly equal
                // to zero reads as unavailable.
                return this.MandehTajamoeiPayanDoreh != default(decimal);
            }
        }

        public virtual bool SanadIDAvailable
        {
            get
            {
                // The same zero test as the other int fields applies here, so a `SanadID` of 0
                // cannot be told apart from no document.
                return this.SanadID != default(int);
            }
        }

        public virtual bool IsDaryaftPardakhtAvailable
        {
            get
            {
                // False is a real value here. `IsDaryaftPardakht = false` reports available, and
                // only null reports unavailable.
                return this.IsDaryaftPardakht != null;
            }
        }

        public override string Identifier
        {
            get
            {
                // Built from `ID` on each read. Before the database assigns a key, this returns
                // "0".
                return this.ID.ToString();
            }
        }
        /// <summary>
        /// Only chains to the base constructor. All amounts therefore start at 0 and all strings
        /// and nullable fields start at null, unlike `MaliStates`, which seeds its date.
        /// </summary>
        public MoroorGardeshMaliHesabBanki()
            : base()
        {
        }
    }
    #endregion Entity MoroorGardeshMaliHesabBanki
}
