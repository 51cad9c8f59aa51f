/*
 * Maps one row of a view-backed entity with an identity key, an int reference and its title, a
 * document number and nullable `NoeSanad` type with its title, and four double amounts. It also
 * holds two date strings, a decimal running total, a document id and a nullable flag. Each setter
 * stores the new value after saving the old one and then notifies, with no comparison or
 * validation. The `Available` properties test each field against its type default, and
 * `Identifier` renders `ID`. Amounts mix numeric types: the opening and in-period figures are
 * double while the running total is decimal.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Mercury.Framework;
namespace Forooshgah
{
    #region Entity MoroorGardeshMaliTarafHesab
    /// <summary>
    /// The entity name and the `View` name are independent literals, so renaming the class does not
    /// change what the framework is given.
    /// </summary>
    [EntityInfo(Name="MoroorGardeshMaliTarafHesab", View="MoroorGardeshMaliTarafHesabView")]
    public class MoroorGardeshMaliTarafHesab : EntityObject
    {
        private int _ID;
        /// <summary>
        /// `Key` and `DatabaseGenerated(Identity)` are Entity Framework annotations, so the
        /// database fills `ID` on insert and new objects carry 0 until saved.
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
                var _oldValue = this._ID;
                this._ID = value;
                // Called after the field is written, with the captured old value. Because nothing
                // checks for equality, repeating the same assignment still raises a notification.
                this.OnPropertyChanged("ID", _oldValue, value);
            }
        }

        private int _TarafHesabID;

        [EntityPropertyInfo(Name = "TarafHesabID")]
        public virtual int TarafHesabID
        {
            get
            {
                return this._TarafHesabID;
            }
            set
            {
                var _oldValue = this._TarafHesabID;
                this._TarafHesabID = value;
                this.OnPropertyChanged("TarafHesabID", _oldValue, value);
            }
        }

        /// <summary>
        /// A title stored next to `TarafHesabID`. Nothing here keeps the two in step, so each is
        /// set independently.
        /// </summary>
        private string _OnvanTarafHesab;

        [EntityPropertyInfo(Name = "OnvanTarafHesab")]
        public virtual string OnvanTarafHesab
        {
            get
            {
                return this._OnvanTarafHesab;
            }
            set
            {
                var _oldValue = this._OnvanTarafHesab;
                this._OnvanTarafHesab = value;
                this.OnPropertyChanged("OnvanTarafHesab", _oldValue, value);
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
        /// Null means no type was given. A defined enum member, even one equal to 0, is a separate
        /// value.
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
        /// The four amount fields are double, so arithmetic on them carries binary rounding. For
        /// example, 0.1 + 0.2 yields 0.30000000000000004.
        /// </summary>
        private double _BedehkariAvalDoreh;

        [EntityPropertyInfo(Name = "BedehkariAvalDoreh")]
        public virtual double BedehkariAvalDoreh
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

        private double _BestankariAvalDoreh;

        [EntityPropertyInfo(Name = "BestankariAvalDoreh")]
        public virtual double BestankariAvalDoreh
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

        private double _BestankariTeyDoreh;

        [EntityPropertyInfo(Name = "BestankariTeyDoreh")]
        public virtual double BestankariTeyDoreh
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

        private double _BedehkariTeyDoreh;

        [EntityPropertyInfo(Name = "BedehkariTeyDoreh")]
        public virtual double BedehkariTeyDoreh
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
        /// Both dates are plain strings with no parsing. The code does not relate `Tarikh` to
        /// `TarikhShamsi`.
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

        /// <summary>
        /// Unlike the amounts above, this total is decimal. Combining it with the double fields
        /// needs an explicit cast in C#, for example `(decimal)BedehkariTeyDoreh`.
        /// </summary>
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
        /// Nullable, so true, false and unset are three separate states.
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

        public virtual bool TarafHesabIDAvailable
        {
            get
            {
                // A reference of 0, which is also the starting value, reads as unavailable.
                return this.TarafHesabID != default(int);
            }
        }

        public virtual bool OnvanTarafHesabAvailable
        {
            get
            {
                return this.OnvanTarafHesab != null;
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
                // Compared with `default(double)`. Both 0.0 and -0.0 give false, while `NaN` gives
                // true, since `NaN != 0.0`.
                return this.BedehkariAvalDoreh != default(double);
            }
        }

        public virtual bool BestankariAvalDorehAvailable
        {
            get
            {
                return this.BestankariAvalDoreh != default(double);
            }
        }

        public virtual bool BestankariTeyDorehAvailable
        {
            get
            {
                return this.BestankariTeyDoreh != default(double);
            }
        }

        public virtual bool BedehkariTeyDorehAvailable
        {
            get
            {
                // Only an exact double zero counts as absent. A tiny leftover such as 1e-15
                // reports available.
                return this.BedehkariTeyDoreh != default(double);
            }
        }

        public virtual bool TarikhAvailable
        {
            get
            {
                // Only null counts as missing. Any assigned text, even text that is not a date,
                // reports true.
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
                // A decimal comparison, so 0m and 0.00m both give false. Negative totals such as
                // -120.50m give true.
                return this.MandehTajamoeiPayanDoreh != default(decimal);
            }
        }

        public virtual bool SanadIDAvailable
        {
            get
            {
                // The zero test means a `SanadID` of 0 reads as no document.
                return this.SanadID != default(int);
            }
        }

        public virtual bool IsDaryaftPardakhtAvailable
        {
            get
            {
                // False is an available value. Only null makes this return false.
                return this.IsDaryaftPardakht != null;
            }
        }

        public override string Identifier
        {
            get
            {
                // Recomputed on every read. It returns "0" until the database assigns a key.
                return this.ID.ToString();
            }
        }
        /// <summary>
        /// Only chains to the base constructor. Numbers start at 0, and strings and nullable fields
        /// start at null.
        /// </summary>
        public MoroorGardeshMaliTarafHesab()
            : base()
        {
        }
    }
    #endregion Entity MoroorGardeshMaliTarafHesab
}
