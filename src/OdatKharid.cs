/*
 * Represents a document that takes goods back out of stock and can refer to an earlier purchase
 * invoice by number. Its rows are a typed view over the base document's rows, and most properties
 * are availability checks that decide which settlement actions are offered. These checks look at
 * the document's state, its rows' prices and quantities, the supplier and whether the current
 * fiscal period is the active one. AfterCreation sets the document type and precomputes cash and
 * card flags from the referenced invoice, which the later checks reuse. On confirmation any
 * attached payment document is confirmed and stock is decreased row by row. Validation covers
 * serial numbers, all-zero quantities and payments to suppliers flagged IsMotefaregheh.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel.DataAnnotations.Schema;
using Mercury.Framework;
using Commons.Reactive;
using Commons.Foundation;

namespace Forooshgah
{
    [EntityInfo(Name = "OdatKharid")]
    public class OdatKharid : SanadKharid, IFactor, IEntityObject
    {
        /// <summary>
        /// Backing store for ShomarehFactorKharidMarja; ShomarehSanadMarja reads and writes through
        /// the same value.
        /// </summary>
        private int _ShomarehFactorKharidMarja;
        /// <summary>
        /// Filled lazily by the Radifha getter or once by its setter; after that the setter refuses
        /// to replace it.
        /// </summary>
        private EList<RadifOdatKharid> _Radifha;
        /// <summary>
        /// Starts true so nothing is blocked until TotalyDaryaftNaghdiAvailable runs in
        /// AfterCreation; DaryaftNaghdiAvailable returns it as its last check.
        /// </summary>
        private bool daryaftNaghdiAvailable = true;
        /// <summary>
        /// Starts true and is recomputed by TotalyDaryaftBaCardAvailable during AfterCreation.
        /// </summary>
        private bool daryaftBaCardAvailable = true;

        public OdatKharid()
        {
        }

        /// <summary>
        /// Alias for TaminKonandeh, excluded from mapping so no separate column is stored.
        /// </summary>
        [NotMapped]
        public virtual TarafHesab TarafMoghabel
        {
            get { return TaminKonandeh; }
            set { TaminKonandeh = value; }
        }

        /// <summary>
        /// Alias for SanadDaryaftPardakht, also unmapped, so both names point to the same payment
        /// document.
        /// </summary>
        [NotMapped]
        public virtual SanadDaryaftPardakht Tasvieh
        {
            get { return SanadDaryaftPardakht; }
            set { SanadDaryaftPardakht = value; }
        }

        /// <summary>
        /// Alias for ShomarehFactorKharidMarja; a value of 0 means no referenced invoice throughout
        /// this class.
        /// </summary>
        [NotMapped]
        public virtual int ShomarehSanadMarja
        {
            get { return ShomarehFactorKharidMarja; }
            set { ShomarehFactorKharidMarja = value; }
        }

        public virtual int ShomarehSefareshMarja { get; set; }
        public virtual int ShomarehFactorAsli { get; set; }
        public virtual DateTime? TarikhFactorAsli { get; set; }
        public virtual decimal MablaghPishDaryaft { get; set; }
        public virtual bool? DarEntezarPardakht { get; set; }
        public virtual bool TaxSendStatus { get; set; }
        public virtual bool TaxCancelSendStatus { get; set; }
        public virtual bool EditMode { get; set; }
        public virtual bool Biroonbar { get; set; }

        /// <summary>
        /// Runs DaryaftNaghdi and discards the Daryaft it returns.
        /// </summary>
        public virtual void TasviehNaghdi()
        {
            DaryaftNaghdi();
        }

        /// <summary>
        /// Hands back the Daryaft from DaryaftGheyrNaghdi typed as its SanadDaryaftPardakht base.
        /// </summary>
        public virtual SanadDaryaftPardakht TasviehGheyrNaghdi(bool ezafehVariziPardakhtShavad = false, bool beHesabShakhsEzafehShavad = false)
        {
            return DaryaftGheyrNaghdi();
        }

        public virtual bool TasviehNaghdiAvailable()
        {
            return DaryaftNaghdiAvailable();
        }

        public virtual bool TasviehGheyrNaghdiAvailable()
        {
            return DaryaftGheyrNaghdiAvailable();
        }

        public virtual bool TasviehBaChekAvailable
        {
            get
            {
                // True only when the document is unsettled, has a supplier and at least one row,
                // no row has unit price 0, the supplier ID is not 2 and the current fiscal period
                // is the active one; for example one row priced 0 makes it false.
                if (!(TarikhTasvieh == null && TaminKonandeh != null && Radifha.Count > 0 && !Radifha.Any(radif => radif.BahayeVahed == 0) && TaminKonandehID != 2 && ForooshgahContext.DorehMaliJariIsDorehMaliFaal()))
                    return false;
                return true;
            }
        }

        public virtual bool TasviehBaChekNazdSandooghAvailable
        {
            get { return false; }
        }

        public virtual bool TasviehBaCardAvailable
        {
            get
            {
                // The fiscal period check runs first, so the row and supplier checks are skipped
                // when the period is not active.
                if (!ForooshgahContext.DorehMaliJariIsDorehMaliFaal())
                    return false;
                    
                // Same conditions as the cheque check except that the supplier ID is not compared
                // with 2.
                if (!(TarikhTasvieh == null && TaminKonandeh != null && Radifha.Count > 0) || Radifha.Any(radif => radif.BahayeVahed == 0))
                    return false;

                return true;
            }
        }

        public virtual bool TasviehBaElamiehVarizAvailable {
            get {
                return DaryaftGheyrNaghdiAvailable();
            }
        }

        public virtual bool TasviehNaghdAvailable {
            get {
                return DaryaftNaghdiAvailable();
            }
        }

        /// <summary>
        /// Beyond the usual unsettled, priced-rows and active-period rules, this refuses suppliers
        /// flagged IsMotefaregheh and needs at least one row with nonzero quantity.
        /// </summary>
        public virtual bool NesyehAvailable
        {
            get
            {
                if (TaminKonandeh == null)
                    return false;
                if (TaminKonandeh.IsMotefaregheh)
                    return false;
                if (TarikhTasvieh != null || Radifha.Count == 0)
                    return false;
                if (Radifha.Count(radif => radif.BahayeVahed == 0) != 0)
                    return false;
                if (!ForooshgahContext.DorehMaliJariIsDorehMaliFaal())
                    return false;
                if (TaminKonandeh == null)
                    return false;
                if (Radifha.All(radif => radif.Meghdar == 0))
                    return false;
                return true;
            }
        }
        public virtual bool FactorAvailable {
            get;
        }
        /// <summary>
        /// Offered only while no payment rows exist, the period is active, a supplier is set and at
        /// least one row has nonzero quantity; settlement date and unit prices are not checked
        /// here.
        /// </summary>
        public virtual bool TalighAvailable {
            get {
                if ((SanadDaryaftPardakht == null || SanadDaryaftPardakht.Radifha.Count == 0) && ForooshgahContext.DorehMaliJariIsDorehMaliFaal() && TaminKonandeh != null && Radifha.Count != 0)
                    if (!Radifha.All(radif => radif.Meghdar == 0))
                        return true;
                return false;
            }
        }

        /// <summary>
        /// Unmapped pass-through to the base change flag.
        /// </summary>
        [NotMapped]
        public virtual bool AnyPropertyChanged
        {
            get { return base.AnyPropertyChanged; }
            set { base.AnyPropertyChanged = value; }
        }

        public virtual decimal MablaghTasviehSefaresh => 0;
        public virtual List<SanadTasvieh> AsnadTasviehSanadMarja { get; }
        public virtual DateTime? TarikhTahvil { get; set; }

        public virtual decimal DarsadJarimehTakhir { get; set; }
        public virtual decimal JarimehDirkard { get; set; }

        /// <summary>
        /// For every row, copies the item's AkharinGheymatKharidArzi when ArzID is not 1, otherwise
        /// sets 0, then recalculates dependent values; SingleOrDefault expects at most one item per
        /// KalaID. Returns this so calls can be chained.
        /// </summary>
        public virtual OdatKharid SetBahayeVahedArzi()
        {
            Radifha.ForEach(radifSanad =>
            {
                radifSanad.BahayeVahedArzi = ArzID != 1 ? ForooshgahContext.Kala.SingleOrDefault(kala => kala.ID == radifSanad.KalaID).AkharinGheymatKharidArzi : 0;
                // "Arz" is recalculated before "BahayeVahedArzi", matching the order in which the
                // values were set.
                radifSanad.CallCalculateProperties("Arz");
                radifSanad.CallCalculateProperties("BahayeVahedArzi");
            });
            return this;
        }

        public virtual string ShomarehMaliati { get; set; }
        public virtual string CodeZedeJal { get; set; }
        public virtual long SerialSanadForShomarehMaliati { get; set; }
        public virtual bool IsEtebari { get; set; }

        [EntityPropertyInfo(Name = "ShomarehFactorKharidMarja")]
        public virtual int ShomarehFactorKharidMarja
        {
            get { return _ShomarehFactorKharidMarja; }
            set
            {
                // The previous value is captured before assignment so the change notification
                // carries both old and new values.
                object oldValue = _ShomarehFactorKharidMarja;
                _ShomarehFactorKharidMarja = value;
                OnPropertyChanged("ShomarehFactorKharidMarja", oldValue, value);
            }
        }

        public virtual EList<RadifOdatKharid> Radifha
        {
            // Reading this before the setter has run fills _Radifha, after which any assignment
            // throws.
            get
            {
                if (_Radifha == null)
                    _Radifha = base.Radifha.Cast<RadifOdatKharid>(true);
                return _Radifha;
            }
            set
            {
                // Assignment is allowed only once; the base row list is then replaced by a view of
                // the same rows and a collection change is raised.
                if (_Radifha != null)
                    throw new ApplicationException("This property isn't updatable after initialization");
                _Radifha = value;
                base.Radifha = _Radifha.OfType<RadifSanadKala>(false);
                OnCollectionChanged("Radifha", Radifha);
            }
        }

        public virtual bool ShomarehFactorKharidMarjaAvailable
        {
            // True whenever a purchase invoice number is referenced.
            get { return ShomarehFactorKharidMarja != 0; }
        }

        /// <summary>
        /// Related paths loaded together with the entity: rows with their item and unit, the store
        /// and the supplier.
        /// </summary>
        [FetchPath]
        public static List<string> GetFetchPath()
        {
            return new List<string> { "PersistentRadifha", "Anbar", "TaminKonandeh", "PersistentRadifha.Kala", "PersistentRadifha.Vahed" };
        }

        public override void AfterCreation()
        {
            // The base runs first, then the type is set, then the cash and card flags are computed
            // from ShomarehSanadMarja as it stands at creation; changing the reference later does
            // not refresh them.
            base.AfterCreation();
            NoeSanad = Forooshgah.NoeSanad.OdatKharid;
            TotalyDaryaftNaghdiAvailable();
            TotalyDaryaftBaCardAvailable();
        }

        public override void AfterConfirm()
        {
            // The payment document is linked back to this one and confirmed only when it exists
            // and its total is nonzero.
            if (SanadDaryaftPardakht != null && SanadDaryaftPardakht.Majmoo != 0)
            {
                SanadDaryaftPardakht.SanadKala = this;
                SanadDaryaftPardakht.Confirm();
            }

            UpdateMaster(this, (kala, radifSanad) =>
            {
                // With persistence on, the cached item is evicted and read again so the stock
                // decrease starts from current values.
                if (MercuryContext.Persistence)
                {
                    SessionHandler.Run(s => s.Evict(kala));
                    OnRelatedEntityEvicted(kala);
                    kala = ForooshgahContext.Kala.First(k => k.ID == kala.ID);
                }

                DecreaseMojoodi(kala, radifSanad.Sanad.GetType(), radifSanad.Meghdar, Anbar, true);
                // Serial stock is decreased only when serial selling is enabled and the row
                // carries a stock record.
                if (ForooshgahContext.SanadSettings.ForooshSeriali == true && radifSanad.MojoodiAnbar != null)
                    DecreaseMojoodiInSerial(kala, radifSanad.Sanad.GetType(), radifSanad.Meghdar, radifSanad.MojoodiAnbar.ID, Anbar, false);
                OnRelatedEntityChanged(kala);
            });
        }

        public override void ValidateSemantics()
        {
            base.ValidateSemantics();
            // Applies only with a referenced invoice: a row returning 6 where the invoice held 5
            // sets the error.
            if (ShomarehFactorKharidMarja != 0)
                base.SetPropertyError("Radifha", () => Radifha.Any(radif => radif.Meghdar > radif.MeghdarDarFactorKharid), "مقدار نمی تواند از مقدار در مرجع بیشتر باشد.");
        }

        public override void Validate()
        {
            base.Validate();
            if (ForooshgahContext.SanadSettings.ForooshSeriali == true)
            {
                // Rows with a stock record are grouped by stock record and item; any group of two
                // or more counts as a repeated serial.
                var tekrari = Radifha.Where(radif => radif.MojoodiAnbar != null).ToList()
                    .GroupBy(radif => new { radif.MojoodiAnbar, radif.KalaID })
                    .Where(grouping => grouping.Count() > 1);
                if (tekrari.Count() != 0)
                    SetPropertyError("Radifha", "سریال نمی تواند تکراری باشد");
                else if (Radifha.Count(radif => radif.Kala.Seriali == true && radif.MojoodiAnbar?.ShomarehSerial == null) != 0)
                    SetPropertyError("Radifha", "شماره سریال برای کالاهای سریال پذیر نمی تواند خالی باشد.");
                else
                    SetPropertyError("Radifha", (string)null);
            }

            // When Radifha already has an error, only the all-zero message is re-evaluated, so a
            // serial error set above is kept.
            if (propertyErrors.Count(pair => pair.Key == "Radifha") != 0)
            {
                if (propertyErrors.Any(pair => pair.Key == "Radifha" && pair.Value == "مقدار نمی تواند در همه ردیف ها صفر باشد."))
                    SetPropertyError("Radifha", Radifha.Count(radif => radif.Meghdar != 0) == 0 ? "مقدار نمی تواند در همه ردیف ها صفر باشد." : null);
            }
            else
                SetPropertyError("Radifha", Radifha.Count(radif => radif.Meghdar != 0) == 0 ? "مقدار نمی تواند در همه ردیف ها صفر باشد." : null);

            // For a supplier flagged IsMotefaregheh the payment must cover Mandeh: with Mandeh
            // 1000 and Majmoo 800, or no payment rows, the error is set.
            if (SanadDaryaftPardakht != null && TaminKonandeh != null && TaminKonandeh.IsMotefaregheh && (SanadDaryaftPardakht.Radifha.Count == 0 || SanadDaryaftPardakht.Majmoo < Mandeh))
                SetPropertyError("Mandeh", "مبلغ دریافتی به تامین کننده متفرقه نمی تواند از مانده فاکتور کمتر باشد");
            else
                SetPropertyError("Mandeh", (string)null);
        }

        /// <summary>
        /// Calls the base Validate directly, not this class's override, then requires that no
        /// payment rows exist.
        /// </summary>
        public virtual void ValidateForTaligh()
        {
            base.Validate();
            if (SanadDaryaftPardakht != null && SanadDaryaftPardakht.Radifha.Count != 0)
                SetPropertyError("Mandeh", "برای تعلیق هیچ پرداختی نباید وجود داشته باشد");
            else
                SetPropertyError("Mandeh", (string)null);
        }

        #region Command Methods
        [Command(CommandContext.Business, ReactiveEnabled = true, PreAction = CommandPreAction.ValidateName)]
        public virtual Daryaft DaryaftNaghdi()
        {
            // Cast to Daryaft because DaryaftNaghdiFunc returns a broader type.
            return (Daryaft)DaryaftNaghdiFunc(TaminKonandeh);
        }

        [Command(CommandContext.Business, ReactiveEnabled = true, PreAction = CommandPreAction.ValidateName)]
        public virtual Daryaft DaryaftGheyrNaghdi()
        {
            return DaryaftGheyrNaghdiFunc(TaminKonandeh);
        }

        protected virtual bool TotalyDaryaftNaghdiAvailable()
        {
            // Reset to true on each call; only a referenced invoice can turn it off.
            daryaftNaghdiAvailable = true;
            if (ShomarehSanadMarja != 0)
            {
                // Blocks cash when exactly one settlement document has a row pointing at the
                // referenced invoice.
                if (ForooshgahContext.SanadTasvieh.Count(tasvieh => tasvieh.PersistentRadifha.OfType<RadifSanadTasvieh>().Any(radif => radif.FactorID == ShomarehSanadMarja)) == 1)
                {
                    daryaftNaghdiAvailable = false;
                    return daryaftNaghdiAvailable;
                }
                var factorKharid = ForooshgahContext.FactorKharid.SingleOrDefault(factor => factor.ID == ShomarehSanadMarja);
                // Also blocks cash while the referenced invoice still has a nonzero Mandeh.
                if (factorKharid != null && factorKharid.Mandeh != 0)
                {
                    daryaftNaghdiAvailable = false;
                    return daryaftNaghdiAvailable;
                }
            }
            return daryaftNaghdiAvailable;
        }

        protected virtual bool TotalyDaryaftBaCardAvailable()
        {
            daryaftBaCardAvailable = true;

            if (ShomarehSanadMarja != 0)
            {
                if (ForooshgahContext.SanadTasvieh.Count(tasvieh => tasvieh.PersistentRadifha.OfType<RadifSanadTasvieh>().Any(radif => radif.FactorID == ShomarehSanadMarja)) == 1)
                {
                    daryaftBaCardAvailable = false;
                    return daryaftBaCardAvailable;
                }
                var factorKharid = ForooshgahContext.FactorKharid.FirstOrDefault(factor => factor.ID == ShomarehSanadMarja);
                if (factorKharid != null && factorKharid.Mandeh != 0)
                {
                    daryaftBaCardAvailable = false;
                    return daryaftBaCardAvailable;
                }
                if (factorKharid != null)
                { 
                    // Finds the first settlement document referring to the invoice and rejects
                    // card when its payment has a row of type ElamiehVarizYaBardasht or Chek.
                    var result = ForooshgahContext.SanadTasvieh.First(tasvieh => tasvieh.PersistentRadifha.OfType<RadifSanadTasvieh>().Any(radif => radif.FactorID == ShomarehSanadMarja)).SanadPardakht.Radifha.Exists(radif => radif.NoeVajh == NoeVajh.ElamiehVarizYaBardasht || radif.NoeVajh == NoeVajh.Chek);
                    if (result)
                    {
                        return false;
                    }
                }
            }
            return daryaftBaCardAvailable;
        }

        /// <summary>
        /// Local checks run first; the flag cached at creation decides last. No supplier is
        /// required here.
        /// </summary>
        public virtual bool DaryaftNaghdiAvailable()
        {
            if (TarikhTasvieh != null || Radifha.Count == 0)
                return false;
            if (Radifha.Count(radif => radif.BahayeVahed == 0) != 0)
                return false;
            if (!ForooshgahContext.DorehMaliJariIsDorehMaliFaal())
                return false;
            if (Radifha.All(radifha => radifha.Meghdar == 0))
                return false;
            return daryaftNaghdiAvailable;
        }

        public virtual bool DaryaftGheyrNaghdiAvailable()
        {
            // Requires a supplier but, unlike the cash check, neither looks at quantities nor uses
            // a flag cached at creation.
            if (TarikhTasvieh != null || TaminKonandeh == null || Radifha.Count == 0 || Radifha.Count(radif => radif.BahayeVahed == 0) != 0 || !ForooshgahContext.DorehMaliJariIsDorehMaliFaal())
                return false;
            return true;
        }

        [Command(CommandContext.Foundation)]
        public static SanadTasvieh TasviehGoroohi(System.Collections.IEnumerable sanads)
        {
            return TasviehGoroohiFunc(sanads);
        }

        /// <summary>
        /// With daily reset enabled, looks for same-type documents dated on this document's
        /// calendar day; when none exist, the counter is first reset to AzShomarehSanad under a
        /// manual range or to 0 otherwise, then returned.
        /// </summary>
        public override int GetAkharinShomareh(SanadStates sanadStates)
        {
            if (ForooshgahContext.SanadSettings.ResetShomarehSanad == true)
            {
                var maxTarikh = ForooshgahContext.Sanad.Where(sanad => sanad.Type == nameof(OdatKharid) && sanad.Tarikh.Value.Date == Tarikh.Value.Date).Max(odatKharid => (DateTime?)odatKharid.Tarikh);
                if (maxTarikh == null || maxTarikh.Value.Date != Tarikh.Value.Date)
                {
                    var azShomareh = ForooshgahContext.ShomarehSanadSettings.ManualRange == true ? ForooshgahContext.ShomarehSanadSettings.AzShomarehSanad : 0;
                    SetAkharinShomareh(sanadStates, azShomareh);
                }
            }
            return sanadStates.AkharinShomarehOdatKharid;
        }

        public override void SetAkharinShomareh(SanadStates sanadStates, int value)
        {
            // Stores the counter in the field kept for this document type.
            sanadStates.AkharinShomarehOdatKharid = value;
        }

        /// <summary>
        /// Always false for this document type.
        /// </summary>
        public virtual bool BargashtAvailable => false;
        #endregion Command Methods
    }
}
