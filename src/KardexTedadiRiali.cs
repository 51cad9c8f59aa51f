/*
 * Holds one row of per-item movements with paired quantity and Rial figures, declared as entity
 * KardexTedadiRiali over the view KardexTedadiRialiView. It has the same shape as KardexTedadi,
 * plus RialVoroodi, RialKhorooji, RialAvalDoreh, RialMojoodi, ArzMojoodi, SanadID and
 * SandooghdarID. Every setter writes its backing field and then calls OnPropertyChanged with the
 * name, the old value and the new value, with no equality check. Every property except ID has an
 * Available flag that tests against null or its type's default. None of these entity classes
 * refers to another; they share column names such as KalaID only by name.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Mercury.Framework;


namespace Forooshgah
{
    /// <summary>
    /// Name and View are fixed literals inside the attribute and are separate from the class name.
    /// </summary>
    [EntityInfo(Name = "KardexTedadiRiali", View = "KardexTedadiRialiView")]
    public class KardexTedadiRiali : EntityObject
    {
        #region Fields

        private int _ID;
        private int _KalaID;
        private string _Tarikh;
        private int _ShomarehSanad;
        private string _Type;
        /// <summary>
        /// TeieDoreh is an int in this class but a decimal in KardexTedadi. Values moved between
        /// the two types need a conversion, and fractions are lost going into this one.
        /// </summary>
        private int _TeieDoreh;
        private decimal _Voroodi;
        /// <summary>
        /// Each Rial figure is stored next to its quantity as an independent decimal. Nothing here
        /// computes RialVoroodi from Voroodi or keeps the two consistent.
        /// </summary>
        private decimal _RialVoroodi;
        private decimal _Khorooji;
        private decimal _RialKhorooji;
        private decimal _AvalDoreh;
        private decimal _RialAvalDoreh;
        private decimal _Mojoodi;
        private decimal _RialMojoodi;
        private decimal _ArzMojoodi;
        private string _NoeSanad;
        private long _KalaCode;
        private string _TarafHesabName;
        private int _AnbarID;
        /// <summary>
        /// SanadID and SandooghdarID are plain int values with no relationship attributes. Zero in
        /// either one is treated as absent by its flag.
        /// </summary>
        private int _SanadID;
        private int _SandooghdarID;

        #endregion


        /// <summary>
        /// The primary key is generated by the database on insert, according to the DataAnnotations
        /// attributes. Until it is assigned, it reads 0.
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
                // The old value is captured first so the notification carries both the previous ID
                // and the new ID.
                var old = _ID;
                _ID = value;

                // OnPropertyChanged runs after the write, so handlers that read ID see the updated
                // value.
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
        /// Inside this class the name Type resolves to this property, not to System.Type.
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

        /// <summary>
        /// Because this property is an int, assigning a decimal such as 3.5m requires an explicit
        /// cast by the caller. A cast to int drops the fraction, so 3.5m becomes 3.
        /// </summary>
        [EntityPropertyInfo(Name = "TeieDoreh")]
        public virtual int TeieDoreh
        {
            get { return _TeieDoreh; }
            set
            {
                var old = _TeieDoreh;
                _TeieDoreh = value;

                OnPropertyChanged("TeieDoreh", old, value);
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

        [EntityPropertyInfo(Name = "RialVoroodi")]
        public virtual decimal RialVoroodi
        {
            get { return _RialVoroodi; }
            set
            {
                var old = _RialVoroodi;
                _RialVoroodi = value;

                OnPropertyChanged("RialVoroodi", old, value);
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

        [EntityPropertyInfo(Name = "RialKhorooji")]
        public virtual decimal RialKhorooji
        {
            get { return _RialKhorooji; }
            set
            {
                var old = _RialKhorooji;
                _RialKhorooji = value;

                OnPropertyChanged("RialKhorooji", old, value);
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

        [EntityPropertyInfo(Name = "RialAvalDoreh")]
        public virtual decimal RialAvalDoreh
        {
            get { return _RialAvalDoreh; }
            set
            {
                var old = _RialAvalDoreh;
                _RialAvalDoreh = value;

                OnPropertyChanged("RialAvalDoreh", old, value);
            }
        }

        /// <summary>
        /// Mojoodi and RialMojoodi are set separately, and ArzMojoodi is another independent
        /// decimal.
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

        [EntityPropertyInfo(Name = "RialMojoodi")]
        public virtual decimal RialMojoodi
        {
            get { return _RialMojoodi; }
            set
            {
                var old = _RialMojoodi;
                _RialMojoodi = value;

                OnPropertyChanged("RialMojoodi", old, value);
            }
        }

        [EntityPropertyInfo(Name = "ArzMojoodi")]
        public virtual decimal ArzMojoodi
        {
            get { return _ArzMojoodi; }
            set
            {
                var old = _ArzMojoodi;
                _ArzMojoodi = value;

                OnPropertyChanged("ArzMojoodi", old, value);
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

        [EntityPropertyInfo(Name = "SanadID")]
        public virtual int SanadID
        {
            get { return _SanadID; }
            set
            {
                var old = _SanadID;
                _SanadID = value;

                OnPropertyChanged("SanadID", old, value);
            }
        }

        [EntityPropertyInfo(Name = "SandooghdarID")]
        public virtual int SandooghdarID
        {
            get { return _SandooghdarID; }
            set
            {
                var old = _SandooghdarID;
                _SandooghdarID = value;

                OnPropertyChanged("SandooghdarID", old, value);
            }
        }

        #region Availability

        /// <summary>
        /// A zero int means unavailable: KalaID 0 gives false, and KalaID 12 gives true.
        /// </summary>
        public virtual bool KalaIDAvailable
        {
            get { return KalaID != default(int); }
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
            get { return Type != null; }
        }

        /// <summary>
        /// TeieDoreh is compared with default(int), not default(decimal), because of its int type
        /// in this class. The result is the same for zero.
        /// </summary>
        public virtual bool TeieDorehAvailable
        {
            get { return TeieDoreh != default(int); }
        }

        /// <summary>
        /// Decimal comparison ignores trailing zeros, so Voroodi 0.000m reads as unavailable, while
        /// 0.5m reads as available.
        /// </summary>
        public virtual bool VoroodiAvailable
        {
            get { return Voroodi != default(decimal); }
        }

        public virtual bool RialVoroodiAvailable
        {
            get { return RialVoroodi != default(decimal); }
        }

        public virtual bool KhoroojiAvailable
        {
            get { return Khorooji != default(decimal); }
        }

        public virtual bool RialKhoroojiAvailable
        {
            get { return RialKhorooji != default(decimal); }
        }

        public virtual bool AvalDorehAvailable
        {
            get { return AvalDoreh != default(decimal); }
        }

        public virtual bool RialAvalDorehAvailable
        {
            get { return RialAvalDoreh != default(decimal); }
        }

        public virtual bool MojoodiAvailable
        {
            get { return Mojoodi != default(decimal); }
        }

        public virtual bool RialMojoodiAvailable
        {
            get { return RialMojoodi != default(decimal); }
        }

        /// <summary>
        /// ArzMojoodiAvailable is false whenever ArzMojoodi is 0. A real zero value cannot be told
        /// apart from an unset one.
        /// </summary>
        public virtual bool ArzMojoodiAvailable
        {
            get { return ArzMojoodi != default(decimal); }
        }

        public virtual bool NoeSanadAvailable
        {
            // Only null makes a string flag false. Every other value counts as available.
            get { return NoeSanad != null; }
        }

        public virtual bool KalaCodeAvailable
        {
            // KalaCode is compared with 0L as a long.
            get { return KalaCode != default(long); }
        }

        public virtual bool TarafHesabNameAvailable
        {
            get { return TarafHesabName != null; }
        }

        public virtual bool AnbarIDAvailable
        {
            get { return AnbarID != default(int); }
        }

        public virtual bool SanadIDAvailable
        {
            get { return SanadID != default(int); }
        }

        /// <summary>
        /// These flags are read-only and are recalculated from the virtual getters on every access.
        /// A subclass override of SandooghdarID also changes the result of this flag.
        /// </summary>
        public virtual bool SandooghdarIDAvailable
        {
            get { return SandooghdarID != default(int); }
        }

        #endregion


        #region Identifier

        /// <summary>
        /// Identifier is ID as text. It is "0" until an ID is assigned, for example by the database
        /// on insert.
        /// </summary>
        public override string Identifier
        {
            get { return ID.ToString(); }
        }

        #endregion
    }
}
