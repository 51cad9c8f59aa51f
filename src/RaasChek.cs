/*
 * Stores an amount, a required date and an Int64 term under the entity name RaasChek and the view
 * RaasChekView. The constructor seeds Tarikh from DefaultDate through the setter, so the date
 * check and the change notification already run during construction. Mablagh and Tarikh are
 * checked on each set, and again in Validate before the base checks.
 */
using System;
using System.Linq.Expressions;
using System.ComponentModel.DataAnnotations;
using Mercury.Framework;
using System.ComponentModel.DataAnnotations.Schema;

namespace Forooshgah
{
    #region RaasChek

    [EntityInfo(Name = "RaasChek", View = "RaasChekView")]
    public class RaasChek : EntityObject
    {
        public RaasChek()
            : base()
        {
            // Only a non-null DefaultDate is copied. Otherwise Tarikh stays null and fails its
            // Required rule until it is set.
            if (DefaultDate != null)
            {
                Tarikh = DefaultDate;
            }
        }


        #region Properties

        private int _ID;
        [EntityPropertyInfo(Name = "ID", Identifier = true)]
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        [Required]
        public override int ID
        {
            get { return _ID; }
            set
            {
                object oldValue = _ID;
                _ID = value;
                OnPropertyChanged("ID", oldValue, value);
            }
        }

        private decimal _Mablagh;
        [EntityPropertyInfo(Name = "Mablagh")]
        [Required]
        public virtual decimal Mablagh
        {
            get { return _Mablagh; }
            set
            {
                object oldValue = _Mablagh;
                _Mablagh = value;
                // The check runs before the notification, on every assignment, including 0.
                Validate_Decimal("Mablagh", this.Mablagh);
                OnPropertyChanged("Mablagh", oldValue, value);
            }
        }

        private DateTime? _Tarikh;
        [EntityPropertyInfo(Name = "Tarikh")]
        [Required]
        public virtual DateTime? Tarikh
        {
            get { return _Tarikh; }
            set
            {
                object oldValue = _Tarikh;
                _Tarikh = value;
                // Validate_DateTime receives the nullable value, including null.
                Validate_DateTime("Tarikh", this.Tarikh);
                OnPropertyChanged("Tarikh", oldValue, value);
            }
        }

        /// <summary>
        /// A 64-bit term value with no validation. 0 reads as unavailable.
        /// </summary>
        private Int64 _ModateChek;
        [EntityPropertyInfo(Name = "ModateChek")]
        public virtual Int64 ModateChek
        {
            get { return _ModateChek; }
            set
            {
                object oldValue = _ModateChek;
                _ModateChek = value;
                OnPropertyChanged("ModateChek", oldValue, value);
            }
        }


        #endregion Properties

        #region Relational Properties

        public virtual Boolean MablaghAvailable
        {
            get
            {
                // A required amount of 0 still reports as unavailable here.
                return (Mablagh != 0);
            }
        }

        public virtual Boolean TarikhAvailable
        {
            get
            {
                return (Tarikh != null);
            }
        }

        public virtual Boolean ModateChekAvailable
        {
            get
            {
                return (ModateChek != 0);
            }
        }

        #endregion Relational Properties

        #region Fixed Properties

        public override string Identifier
        {
            get
            {
                { return ID.ToString(); }
            }
        }
        #endregion Fixed Properties

        #region Overridden Methods

        /// <summary>
        /// Re-checks both required values so that fields never assigned through their setters are
        /// still validated, then defers to the base class.
        /// </summary>
        public override void Validate()
        {
            Validate_Decimal("Mablagh", this.Mablagh);
            Validate_DateTime("Tarikh", this.Tarikh);
            base.Validate();
        }
        #endregion Overridden Methods

    }
    #endregion
}
