/*
 * A warehouse document row on top of RadifSanadKala, adding a total value and an amount for trust
 * receipts. CalculateProperties first runs the base calculation and then recomputes the total from
 * the unit price and the quantity.
 */
using System;
using System.Linq.Expressions;
using System.ComponentModel.DataAnnotations;
using Mercury.Framework;
using System.ComponentModel.DataAnnotations.Schema;

namespace Forooshgah
{
    #region RadifSanadAnbar

    [EntityInfo(Name = "RadifSanadAnbar")]
    public class RadifSanadAnbar : RadifSanadKala
    {
        public RadifSanadAnbar()
            : base()
        {
        }

        #region Properties

        /// <summary>
        /// Derived in CalculateProperties, though it can also be set directly.
        /// </summary>
        private decimal _BahayeKolAnbar;
        [EntityPropertyInfo(Name = "BahayeKolAnbar")]
        public virtual decimal BahayeKolAnbar
        {
            get { return _BahayeKolAnbar; }
            set
            {
                object oldValue = _BahayeKolAnbar;
                _BahayeKolAnbar = value;
                OnPropertyChanged("BahayeKolAnbar", oldValue, value);
            }
        }

        private decimal _MegdarDarDaryaftAmani;
        [EntityPropertyInfo(Name = "MegdarDarDaryaftAmani")]
        public virtual decimal MegdarDarDaryaftAmani
        {
            get { return _MegdarDarDaryaftAmani; }
            set
            {
                object oldValue = _MegdarDarDaryaftAmani;
                _MegdarDarDaryaftAmani = value;
                OnPropertyChanged("MegdarDarDaryaftAmani", oldValue, value);
            }
        }

        #endregion Properties

        #region Relational Properties

        public virtual Boolean BahayeKolAnbarAvailable
        {
            get
            {
                return (BahayeKolAnbar != 0);
            }
        }

        public virtual Boolean MegdarDarDaryaftAmaniAvailable
        {
            get
            {
                return (MegdarDarDaryaftAmani != 0);
            }
        }

        #endregion Relational Properties

        /// <summary>
        /// Called with the name of the changed property, so only the relevant changes trigger the
        /// recomputation.
        /// </summary>
        protected override void CalculateProperties(string changedPropertyName)
        {
            // The base runs first, so any values it derives are in place before the total is
            // calculated.
            base.CalculateProperties(changedPropertyName);
            // && binds tighter than ||, so the non-null test applies only to a Vahed change.
            // Changes to BahayeVahed or Meghdar always recompute.
            if (changedPropertyName == "Vahed" && Vahed != null || changedPropertyName == "BahayeVahed" || changedPropertyName == "Meghdar")
            {
                // For example, BahayeVahed 4000 times Meghdar 2.5 gives 10000, which is then
                // passed through Round.
                this.BahayeKolAnbar = Round(BahayeVahed * Meghdar);
            }
        }
    }
    #endregion
}
