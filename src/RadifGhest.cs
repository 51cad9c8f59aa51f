/*
 * An instalment row built on RadifSanad, holding an amount and a due date. The constructor seeds
 * the due date from DefaultDate when that is not null. DaftarchehAghsat exposes the inherited
 * Sanad cast to that type.
 */
using System;
using System.Linq.Expressions;
using System.ComponentModel.DataAnnotations;
using Mercury.Framework;
using System.ComponentModel.DataAnnotations.Schema;

namespace Forooshgah
{
    #region RadifGhest

    [EntityInfo(Name = "RadifGhest")]
    public class RadifGhest : RadifSanad
    {
        public RadifGhest()
            : base()
        {
            // Assigning through the property also raises the change notification during
            // construction.
            if (DefaultDate != null)
            {
                TarikhSarresid = DefaultDate;
            }
        }

        #region Properties

        private decimal _Mablagh;
        [EntityPropertyInfo(Name = "Mablagh")]
        public virtual decimal Mablagh
        {
            get { return _Mablagh; }
            set
            {
                object oldValue = _Mablagh;
                _Mablagh = value;
                OnPropertyChanged("Mablagh", oldValue, value);
            }
        }

        private DateTime? _TarikhSarresid;
        [EntityPropertyInfo(Name = "TarikhSarresid")]
        public virtual DateTime? TarikhSarresid
        {
            get { return _TarikhSarresid; }
            set
            {
                object oldValue = _TarikhSarresid;
                _TarikhSarresid = value;
                OnPropertyChanged("TarikhSarresid", oldValue, value);
            }
        }


        #endregion Properties

        #region Relational Properties

        /// <summary>
        /// Gives a typed view of the parent document, with no separate field behind it.
        /// </summary>
        public virtual DaftarchehAghsat DaftarchehAghsat
        {
            get
            {
                // An explicit cast: a null Sanad gives null, and a Sanad of another type throws
                // InvalidCastException.
                return (DaftarchehAghsat)Sanad;
            }
        }

        public virtual Boolean MablaghAvailable
        {
            get
            {
                return (Mablagh != 0);
            }
        }

        public virtual Boolean TarikhSarresidAvailable
        {
            get
            {
                // A null due date reports as unavailable, which happens when no DefaultDate was
                // set.
                return (TarikhSarresid != null);
            }
        }

        #endregion Relational Properties
    }
    #endregion
}
