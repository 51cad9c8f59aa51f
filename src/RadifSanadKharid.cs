using System;
using System.Linq.Expressions;
using System.ComponentModel.DataAnnotations;
using Mercury.Framework;
using System.ComponentModel.DataAnnotations.Schema;

namespace Forooshgah
{
    #region RadifSanadKharid

    /// <summary>
    /// Purchase document row. It also keeps the unit price converted to the smaller unit.
    /// </summary>
    [EntityInfo(Name = "RadifSanadKharid")]
    public class RadifSanadKharid : RadifSanadKala
    {
        public RadifSanadKharid()
            : base()
        {
        }

        #region Properties

        private decimal _BahayeVahedBeVahedJoz;
        [EntityPropertyInfo(Name = "BahayeVahedBeVahedJoz")]
        public virtual decimal BahayeVahedBeVahedJoz
        {
            get { return _BahayeVahedBeVahedJoz; }
            set
            {
                object oldValue = _BahayeVahedBeVahedJoz;
                _BahayeVahedBeVahedJoz = value;
                OnPropertyChanged("BahayeVahedBeVahedJoz", oldValue, value);
            }
        }

        #endregion Properties

        #region Relational Properties

        public virtual Boolean BahayeVahedBeVahedJozAvailable
        {
            get
            {
                return (BahayeVahedBeVahedJoz != 0);
            }
        }

        #endregion Relational Properties

        protected override void CalculateProperties(string changedPropertyName)
        {
            base.CalculateProperties(changedPropertyName);
            // Recomputes when Kala is set to non-null, Vahed is set to non-null, or BahayeVahed
            // changes, as long as Kala is set.
            if (Kala != null && ((changedPropertyName == "Kala") || (changedPropertyName == "Vahed" && Vahed != null) || changedPropertyName == "BahayeVahed"))
            {
                // Divides by the Kala's conversion factor, for example 120000 / 12 = 10000; a factor
                // of 0 counts as 1, as in the stock changes. Unlike the warehouse row total, the
                // result is not passed through Round.
                this.BahayeVahedBeVahedJoz = BahayeVahed / (Kala.ZaribTabdilVahed != 0 ? Kala.ZaribTabdilVahed : 1);
            }
        }
    }
    #endregion
}
