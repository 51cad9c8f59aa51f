/*
 * Extends Sanad with a set of stored values, a link to another Sanad and a typed view of the base
 * row list. Each setter stores the new value first and then raises OnPropertyChanged with the old
 * and new values, so listeners already see the new value in place. Create builds a ready instance
 * from an amount, a date and the linked Sanad, while the constructor seeds TarikhShoro from
 * DefaultDate. The ...Available flags report whether each value counts as set, treating zero and
 * null as unset.
 */
namespace Forooshgah
{
    using Commons.Foundation;
    using Commons.Reactive;
    using Mercury.Framework;
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    using System.Linq;
    using System.Linq.Expressions;

    /// <summary>
    /// 
    /// </summary>
    [EntityInfo(Name="DaftarchehAghsat")]
    public class DaftarchehAghsat : Sanad
    {
        /// <summary>
        /// Backing fields for the persisted properties. Nothing in this class validates or derives
        /// them, so any decimal or int, including a negative one, is stored as given.
        /// </summary>
        private decimal _Mablagh;
        private decimal _FaselehAghsat;
        private decimal _MablaghGhest;
        private int _TedadAghsat;
        private DateTime? _TarikhShoro;
        private NoeBahreh? _NoeBahreh;
        private decimal _NerkhBahreh;
        private Sanad _SanadMortabet;
        /// <summary>
        /// Typed view over the base Sanad row list, created lazily on first read; once it exists,
        /// the Radifha setter refuses to replace it.
        /// </summary>
        private EList<RadifGhest> _Radifha;

        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        public static DaftarchehAghsat Create(decimal mablagh, DateTime tarikh, Sanad sanadMortabet)
        {
            // The amount, date and related voucher are copied onto the new booklet.
            var entity = new DaftarchehAghsat();
            // AfterCreation runs before the three assignments, so the caller's values are applied
            // after whatever it sets up, and each assignment raises its own change notification.
            entity.AfterCreation();
            entity.Mablagh = mablagh;
            // Tarikh is the inherited Sanad date, not TarikhShoro, which this method leaves at the
            // value the constructor took from DefaultDate.
            entity.Tarikh = tarikh;
            entity.SanadMortabet = sanadMortabet;
            return entity;
        }

        /// <summary>
        /// 
        /// </summary>
        [EntityPropertyInfo(Name="Mablagh")]
        public virtual decimal Mablagh
        {
            get{ return _Mablagh;}
            set
            {
                var oldValue = _Mablagh;
                _Mablagh = value;
                OnPropertyChanged("Mablagh", oldValue, value);
            }
        }

        /// <summary>
        /// 
        /// </summary>
        [EntityPropertyInfo(Name="FaselehAghsat")]
        public virtual decimal FaselehAghsat
        {
            get{ return _FaselehAghsat;}
            set
            {
                var oldValue = _FaselehAghsat;
                _FaselehAghsat = value;
                OnPropertyChanged("FaselehAghsat", oldValue, value);
            }
        }

        /// <summary>
        /// 
        /// </summary>
        [EntityPropertyInfo(Name="MablaghGhest")]
        public virtual decimal MablaghGhest
        {
            get{ return _MablaghGhest;}
            set
            {
                var oldValue = _MablaghGhest;
                _MablaghGhest = value;
                OnPropertyChanged("MablaghGhest", oldValue, value);
            }
        }

        /// <summary>
        /// 
        /// </summary>
        [EntityPropertyInfo(Name="TedadAghsat")]
        public virtual int TedadAghsat
        {
            get{ return _TedadAghsat;}
            set
            {
                var oldValue = _TedadAghsat;
                _TedadAghsat = value;
                OnPropertyChanged("TedadAghsat", oldValue, value);
            }
        }

        /// <summary>
        /// 
        /// </summary>
        [EntityPropertyInfo(Name="TarikhShoro")]
        public virtual DateTime? TarikhShoro
        {
            get{ return _TarikhShoro;}
            set
            {
                var oldValue = _TarikhShoro;
                _TarikhShoro = value;
                OnPropertyChanged("TarikhShoro", oldValue, value);
            }
        }

        /// <summary>
        /// 
        /// </summary>
        [EntityPropertyInfo(Name="NoeBahreh")]
        public virtual NoeBahreh? NoeBahreh
        {
            get{ return _NoeBahreh;}
            set
            {
                var oldValue = _NoeBahreh;
                _NoeBahreh = value;
                OnPropertyChanged("NoeBahreh", oldValue, value);
            }
        }

        /// <summary>
        /// 
        /// </summary>
        [EntityPropertyInfo(Name="NerkhBahreh")]
        public virtual decimal NerkhBahreh
        {
            get{ return _NerkhBahreh;}
            set
            {
                var oldValue = _NerkhBahreh;
                _NerkhBahreh = value;
                OnPropertyChanged("NerkhBahreh", oldValue, value);
            }
        }

        /// <summary>
        /// 
        /// </summary>
        [EntityPropertyInfo(Name="SanadMortabet", ManyToOneColumns="SanadMortabetID")]
        public virtual Sanad SanadMortabet
        {
            get{ return _SanadMortabet;}
            set
            {
                var oldValue = _SanadMortabet;
                _SanadMortabet = value;
                // When EntityObject.ForeignKeyInsertUpdate is false, the ID column follows the
                // reference: assigning a Sanad with ID 42 sets SanadMortabetID to 42, and null
                // clears it. When it is true, SanadMortabetID keeps its value.
                if(!EntityObject.ForeignKeyInsertUpdate)
                {
                    if(_SanadMortabet != null) SanadMortabetID = _SanadMortabet.ID;
                    else SanadMortabetID = null;
                }
                OnPropertyChanged("SanadMortabet", oldValue, value);
            }
        }

        /// <summary>
        /// 
        /// </summary>
        [EntityPropertyInfo(Name="SanadMortabetID", IsForeignKeyProperty=true)]
        public virtual int? SanadMortabetID{get; set;}

        /// <summary>
        /// 
        /// </summary>
        public virtual EList<RadifGhest> Radifha
        {
            get{
                // The first read wraps the base list. The setter throws once this field is set, so
                // reading Radifha before assigning it makes any later assignment fail.
                if(_Radifha == null)
                    _Radifha = ((Sanad)this).Radifha.Cast<RadifGhest>(true);
                return _Radifha;
            }
            set
            {
                if(_Radifha != null) throw new ApplicationException("This property isn't updatable after initialization");
                _Radifha = value;
                ((Sanad)this).Radifha = _Radifha.OfType<RadifSanad>(false);
                OnCollectionChanged("Radifha", Radifha);
            }
        }
        /// <summary>
        /// 
        /// </summary>
        public virtual bool MablaghAvailable
        {
            // Zero counts as unset here and in the other decimal and int flags, so a value that is
            // genuinely 0 reports false.
            get{ return Mablagh != Decimal.Zero;}
        }

        /// <summary>
        /// 
        /// </summary>
        public virtual bool FaselehAghsatAvailable
        {
            get{ return FaselehAghsat != Decimal.Zero;}
        }

        /// <summary>
        /// 
        /// </summary>
        public virtual bool MablaghGhestAvailable
        {
            get{ return MablaghGhest != Decimal.Zero;}
        }

        /// <summary>
        /// 
        /// </summary>
        public virtual bool TedadAghsatAvailable
        {
            get{ return TedadAghsat != 0;}
        }

        /// <summary>
        /// 
        /// </summary>
        public virtual bool TarikhShoroAvailable
        {
            // Nullable values report availability through HasValue instead, so any date that has
            // been assigned counts as set.
            get{ return TarikhShoro.HasValue;}
        }

        /// <summary>
        /// 
        /// </summary>
        public virtual bool NoeBahrehAvailable
        {
            get{ return NoeBahreh.HasValue;}
        }

        /// <summary>
        /// 
        /// </summary>
        public virtual bool NerkhBahrehAvailable
        {
            get{ return NerkhBahreh != Decimal.Zero;}
        }

        /// <summary>
        /// 
        /// </summary>
        public virtual bool SanadMortabetAvailable
        {
            get{ return SanadMortabet != null;}
        }

        /// <summary>
        /// 
        /// </summary>
        public DaftarchehAghsat()
        {
            // DefaultDate comes from the base class. When it is null, TarikhShoro stays null and
            // TarikhShoroAvailable is false until something assigns it.
            if (DefaultDate != null)
            {
                TarikhShoro = DefaultDate;
            }

        }
    }
}
