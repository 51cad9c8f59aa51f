/*
 * Maps one row of a view-backed entity with an identity key, an int reference, a nullable
 * `NoeSanad` enum, a document number, two date strings, five double amounts and a type title
 * string. Every setter follows one pattern: capture the old value, store the new one, call
 * `OnPropertyChanged` with the name and both values. The `Available` properties compare each field
 * with its type default, and `Identifier` turns `ID` into a string. Nothing is computed or
 * validated here, so amounts and dates are only as consistent as whatever fills them.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Mercury.Framework;
namespace Forooshgah
{
    #region Entity MoroorGardeshMaliSandooghdar
    /// <summary>
    /// The `View` name is a literal distinct from the entity name, so both must be kept in step by
    /// hand with whatever the framework resolves.
    /// </summary>
    [EntityInfo(Name="MoroorGardeshMaliSandooghdar", View="MoroorGardeshMaliSandooghdarView")]
    public class MoroorGardeshMaliSandooghdar : EntityObject
    {
        private int _ID;
        /// <summary>
        /// Entity Framework's `Identity` option means the database assigns the key on insert, so
        /// new instances hold 0 until they are saved.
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
                // Reading the old value first is what lets the notification report the change.
                // Assigning the same value still notifies, because nothing compares the two.
                var _oldValue = this._ID;
                this._ID = value;
                this.OnPropertyChanged("ID", _oldValue, value);
            }
        }

        private int _SandooghdarID;

        [EntityPropertyInfo(Name = "SandooghdarID")]
        public virtual int SandooghdarID
        {
            get
            {
                return this._SandooghdarID;
            }
            set
            {
                var _oldValue = this._SandooghdarID;
                this._SandooghdarID = value;
                this.OnPropertyChanged("SandooghdarID", _oldValue, value);
            }
        }

        /// <summary>
        /// A nullable enum separates "no type" (null) from every defined member, including one that
        /// might have the value 0.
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
        /// Both dates are stored as free text. No conversion between them is done here, so they can
        /// disagree if set separately.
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
        /// All five amounts here are double, not decimal. Binary rounding applies, so a sum such as
        /// 0.1 + 0.2 is stored as 0.30000000000000004.
        /// </summary>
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

        private double _MandehTajamoeiPayanDoreh;

        [EntityPropertyInfo(Name = "MandehTajamoeiPayanDoreh")]
        public virtual double MandehTajamoeiPayanDoreh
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

        public virtual bool SandooghdarIDAvailable
        {
            get
            {
                return this.SandooghdarID != default(int);
            }
        }

        public virtual bool NoeSanadAvailable
        {
            get
            {
                return this.NoeSanad != null;
            }
        }

        public virtual bool ShomarehSanadAvailable
        {
            get
            {
                return this.ShomarehSanad != default(int);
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

        public virtual bool BestankariTeyDorehAvailable
        {
            get
            {
                // Both 0.0 and -0.0 equal `default(double)` and report false. `NaN` compares
                // unequal to zero, so a `NaN` amount reports available.
                return this.BestankariTeyDoreh != default(double);
            }
        }

        public virtual bool BedehkariTeyDorehAvailable
        {
            get
            {
                return this.BedehkariTeyDoreh != default(double);
            }
        }

        public virtual bool BedehkariAvalDorehAvailable
        {
            get
            {
                // Any nonzero opening amount, positive or negative, reports true. A value such as
                // 1e-12 left over from rounding also counts as present.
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

        public virtual bool MandehTajamoeiPayanDorehAvailable
        {
            get
            {
                // The running total follows the same double rules. A total that nets to exactly
                // 0.0 reads as unavailable, just as a never-set total does.
                return this.MandehTajamoeiPayanDoreh != default(double);
            }
        }

        public virtual bool OnvanNoeSanadAvailable
        {
            get
            {
                // Only null counts as missing. Any assigned title text reports available.
                return this.OnvanNoeSanad != null;
            }
        }

        public override string Identifier
        {
            get
            {
                // Computed from `ID` each time it is read, so it changes as soon as the
                // database-assigned key is set.
                return this.ID.ToString();
            }
        }
        /// <summary>
        /// Adds nothing to the base constructor. Numeric fields start at 0, and strings and the
        /// enum start at null.
        /// </summary>
        public MoroorGardeshMaliSandooghdar()
            : base()
        {
        }
    }
    #endregion Entity MoroorGardeshMaliSandooghdar
}
