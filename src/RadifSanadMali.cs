/*
 * Defines an accounting row that extends RadifSanad and holds a debit flag, a HesabMoein, a
 * TarafHesab centre and an amount. Each setter stores the new value and then raises
 * OnPropertyChanged with the old and new values. For the two references, the setter also updates
 * the matching ID column unless EntityObject.ForeignKeyInsertUpdate is set, and it validates the
 * new value. Validate re-runs the Moein, Markaz and Mablagh checks before handing off to
 * base.Validate.
 */
using System.ComponentModel.DataAnnotations;
using Commons.Foundation;
using Mercury.Framework;
using Mercury.Json;

using Forooshgah;

namespace Forooshgah
{
    [EntityInfo(Name = "RadifSanadMali")]
    public class RadifSanadMali : RadifSanad
    {
        #region CTOR

        // CTOR
        public RadifSanadMali()
        {

        }

        #endregion

        #region PROPERTIES

        /// <summary>
        /// Its setter calls no Validate_ helper; IsBedehkarAvailable reports whether a value has
        /// been assigned.
        /// </summary>
        private bool? _IsBedehkar;
        /// <summary>
        /// نوع
        /// </summary>
        [EntityPropertyInfo(Name = "IsBedehkar")]
        [Required]
        public virtual bool? IsBedehkar
        {
            get { return _IsBedehkar; }
            set
            {
                var old = _IsBedehkar;
                _IsBedehkar = value;
                OnPropertyChanged("IsBedehkar", old, value);
            }
        }

        private HesabMoein _Moein;
        /// <summary>
        /// معین
        /// </summary>
        [EntityPropertyInfo(Name = "Moein", ManyToOneColumns = "MoeinID")]
        [Required]
        public virtual HesabMoein Moein
        {
            get { return _Moein; }
            set
            {
                var old = _Moein;
                _Moein = value;
                // While the static flag is set, MoeinID is left unchanged. Otherwise, assigning a
                // Moein whose ID is 5 sets MoeinID to 5, and assigning null clears it.
                if (!EntityObject.ForeignKeyInsertUpdate)
                {
                    if (_Moein != null)
                        MoeinID = _Moein.ID;
                    else
                        MoeinID = null;
                }
                // Validation runs on the new value before the change notification fires.
                Validate_Entity("Moein", Moein);
                OnPropertyChanged("Moein", old, value);
            }
        }

        /// <summary>
        /// شناسه معین
        /// </summary>
        [EntityPropertyInfo(Name = "MoeinID", IsForeignKeyProperty = true)]
        public virtual int? MoeinID { get; set; }

        private TarafHesab _Markaz;
        /// <summary>
        /// مرکز
        /// </summary>
        [EntityPropertyInfo(Name = "Markaz", ManyToOneColumns = "MarkazID")]
        [Required]
        public virtual TarafHesab Markaz
        {
            get { return _Markaz; }
            set
            {
                var old = _Markaz;
                _Markaz = value;
                // Follows the same rule as Moein: with the flag clear, MarkazID follows Markaz.ID,
                // or becomes null when Markaz is null.
                if (!EntityObject.ForeignKeyInsertUpdate)
                {
                    if (_Markaz != null)
                        MarkazID = _Markaz.ID;
                    else
                        MarkazID = null;
                }
                Validate_Entity("Markaz", Markaz);
                OnPropertyChanged("Markaz", old, value);
            }
        }

        /// <summary>
        /// شناسه مرکز
        /// </summary>
        [EntityPropertyInfo(Name = "MarkazID", IsForeignKeyProperty = true)]
        public virtual int? MarkazID { get; set; }

        /// <summary>
        /// Casts the base Sanad directly: a null Sanad yields null, while a Sanad of another type
        /// throws InvalidCastException.
        /// </summary>
        public virtual SanadMali SanadMali
        {
            get { return (SanadMali)Sanad; }
        }

        private decimal _Mablagh;
        /// <summary>
        /// مبلغ
        /// </summary>
        [EntityPropertyInfo(Name = "Mablagh")]
        [Required]
        public virtual decimal Mablagh
        {
            get { return _Mablagh; }
            set
            {
                var old = _Mablagh;
                _Mablagh = value;
                Validate_Decimal("Mablagh", Mablagh);
                OnPropertyChanged("Mablagh", old, value);
            }
        }

        #endregion

        #region PROPERTIES AVAILABLE
        public virtual bool IsBedehkarAvailable
        {
            get
            {
                return IsBedehkar.HasValue;
            }
        }

        public virtual bool MoeinAvailable
        {
            get { return Moein != null; }
        }

        public virtual bool MarkazAvailable
        {
            get { return Markaz != null; }
        }

        /// <summary>
        /// Zero counts as unset, so a row with Mablagh 0 reports false, while 0.01 or -5 reports
        /// true.
        /// </summary>
        public virtual bool MablaghAvailable
        {
            get { return Mablagh != 0; }
        }

        #endregion

        #region INTERFACE IMPLEMENTATION: IEntityObject

        /// <summary>
        /// Re-checks the values even if they were assigned without going through the setters, and
        /// then lets the base class validate its own members.
        /// </summary>
        public override void Validate()
        {
            Validate_Entity("Moein", Moein);
            Validate_Entity("Markaz", Markaz);
            Validate_Decimal("Mablagh", Mablagh);

            base.Validate();
        }

        #endregion
    }
}
