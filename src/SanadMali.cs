namespace Forooshgah
{
    using Commons.Foundation;
    using Commons.Reactive;
    using Mercury.Framework;
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    using System.Collections.Generic;
    using System.Linq;
    using System.Linq.Expressions;

    /// <summary>
    /// 
    /// </summary>
    [EntityInfo(Name="SanadMali")]
    public class SanadMali : Sanad
    {
        /// <summary>
        /// Lazily created typed view over the base voucher's rows.
        /// </summary>
        private EList<RadifSanadMali> _Radifha;
        /// <summary>
        /// 
        /// </summary>
        /// <param name="daryaftPardakhtHa"></param>
        /// <param name="hesabMoeins"></param>
        public virtual void CreateSpecificSanadMali(EList<DaryaftPardakhtForSanadMali> daryaftPardakhtHa, List<HesabMoein> hesabMoeins)
        {
            // A fresh voucher is built, dated and saved here. The instance the method is called on
            // is left unchanged.
            var sanadMali = new SanadMali();
            sanadMali.AfterCreation();
            // The voucher is dated with the framework's current date, not the date of the
            // triggering transaction.
            sanadMali.Tarikh = MercuryContext.CurrentDate;
            daryaftPardakhtHa.ForEach(daryaftPardakht=>
            {
                // Each input line becomes one voucher row with its side, account, cost centre and
                // amount copied unchanged.
                var radifSanadMali = new RadifSanadMali
                {
                    IsBedehkar = daryaftPardakht.IsBedehkar,
                    Moein = daryaftPardakht.Moein,
                    Markaz = daryaftPardakht.Markaz,
                    Mablagh = daryaftPardakht.Mablagh
                };
                sanadMali.Radifha.Add(radifSanadMali);
            });
            // Saving happens inside this method, so callers must not save the voucher again. An
            // empty list (e.g. a generated top-up) saves nothing: a voucher needs at least one row.
            if (sanadMali.Radifha.Count != 0)
            {
                sanadMali.Save();
                // The voucher's date is stored as the last voucher's date (in its own session, as the
                // document counters are), so a later document may not be dated before it.
                var maliStates = ForooshgahContext.MaliStates;
                maliStates.TarikhAkharinSanadMali = sanadMali.Tarikh;
                using (var hSandh = new SessionHandler(false, false, false, false, false))
                    hSandh.Session.SaveStates(maliStates);
            }
        }
        /// <summary>
        /// 
        /// </summary>
        public virtual EList<RadifSanadMali> Radifha
        {
            get{
                if(_Radifha == null)
                    _Radifha = ((Sanad)this).Radifha.Cast<RadifSanadMali>(true);
                return _Radifha;
            }
            set
            {
                // The collection can be set once only, to keep it tied to the base row list.
                if(_Radifha != null) throw new ApplicationException("This property isn't updatable after initialization");
                _Radifha = value;
                ((Sanad)this).Radifha = _Radifha.OfType<RadifSanad>(false);
                OnCollectionChanged("Radifha", Radifha);
            }
        }
    }
}
