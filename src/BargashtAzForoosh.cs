/*
 * Models a sales-return document whose rows of returned goods may be tied to a referenced sale
 * invoice, with a linked settlement document used to pay the customer. Validation checks row
 * quantities against the reference and the settlement total against Mandeh. A family of Available
 * members decides which settlement, suspension and credit actions may run, based on the unsettled
 * state, row prices and quantities. The cached pardakhtNaghdiAvailable flag is computed in
 * AfterCreation from the reference invoice and then gates cash payment. On confirmation the
 * settlement is confirmed first and stock is put back per row through UpdateMaster.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq;
using Commons.Foundation;
using Commons.Reactive;
using Mercury.Framework;

namespace Forooshgah
{
    /// <summary>
    /// Implements IFactor by mapping its generic members TarafMoghabel, Tasvieh and
    /// ShomarehSanadMarja onto this document's Moshtari, SanadDaryaftPardakht and
    /// ShomarehFactorForooshMarja.
    /// </summary>
    [EntityInfo(Name = "BargashtAzForoosh")]
    public class BargashtAzForoosh : SanadForoosh, IFactor
    {
        private int _ShomarehFactorForooshMarja;
        private EList<RadifBargashtAzForoosh> _Radifha;
        /// <summary>
        /// Cash-payment permission cached by TotalyPardakhtNaghdiAvailable; PardakhtNaghdiAvailable
        /// returns it only after its own row checks pass.
        /// </summary>
        private bool pardakhtNaghdiAvailable = true;

        public BargashtAzForoosh()
        {
        }

        [FetchPath]
        public static List<string> GetFetchPath()
        {
            // Navigation paths loaded with the document; the dotted entries reach through each row
            // to its Kala and Vahed.
            return new List<string>
            {
                "PersistentRadifha",
                "Anbar",
                "Moshtari",
                "PersistentRadifha.Kala",
                "PersistentRadifha.Vahed",
                "NoeForoosh"
            };
        }

        public override void ValidateSemantics()
        {
            base.ValidateSemantics();
            // The quantity-versus-reference check applies only when a reference invoice number is
            // set. For example, a row with Meghdar 5 against 3 in the invoice flags Radifha.
            if (ShomarehFactorForooshMarja != 0)
                SetPropertyError("Radifha",
                    () => Radifha.Any(radif => radif.Meghdar > radif.MeghdarDarFactorForoosh),
                    "مقدار نمی تواند از مقدار در مرجع بیشتر باشد.");
        }

        public override void Validate()
        {
            base.Validate();
            // If Radifha already has an error, the all-zero check is rerun only when that existing
            // error is the all-zero message, so a quantity-above-reference error from
            // ValidateSemantics is not replaced.
            if (propertyErrors.Count(pair => pair.Key == "Radifha") != 0)
            {
                if (propertyErrors.Any(pair =>
                    pair.Key == "Radifha" && pair.Value == "مقدار نمی تواند در همه ردیف ها صفر باشد."))
                    SetPropertyError("Radifha",
                        Radifha.Count(radif => radif.Meghdar != 0) == 0 ? "مقدار نمی تواند در همه ردیف ها صفر باشد." : null);
            }
            else
            {
                // The message is set when no row has a nonzero Meghdar, which includes an empty
                // Radifha; otherwise null is passed.
                SetPropertyError("Radifha",
                    Radifha.Count(radif => radif.Meghdar != 0) == 0 ? "مقدار نمی تواند در همه ردیف ها صفر باشد." : null);
            }

            // Only for a Motefaregheh customer: a settlement with no rows, or with Majmoo below
            // Mandeh, is rejected. For example, Mandeh 500 with Majmoo 300 gives the error, while
            // Majmoo 500 clears it.
            if (SanadDaryaftPardakht != null && Moshtari != null && Moshtari.IsMotefaregheh &&
                (SanadDaryaftPardakht.Radifha.Count == 0 || SanadDaryaftPardakht.Majmoo < Mandeh))
                SetPropertyError("Mandeh", "مبلغ پرداختی به مشتری متفرقه نمی تواند از مانده فاکتور کمتر باشد");
            else
                SetPropertyError("Mandeh", null);
        }

        public virtual void ValidateForTaligh()
        {
            // Calls the base Validate, not this class's override, so the all-zero row check and
            // the Mandeh coverage check are replaced by the rule that suspension needs no payment
            // rows.
            base.Validate();
            if (SanadDaryaftPardakht != null && SanadDaryaftPardakht.Radifha.Count != 0)
                SetPropertyError("Mandeh", "برای تعلیق هیچ پرداختی نباید وجود داشته باشد");
            else
                SetPropertyError("Mandeh", null);
        }

        [NotMapped]
        public virtual TarafHesab TarafMoghabel
        {
            get => Moshtari;
            set => Moshtari = value;
        }

        [NotMapped]
        public virtual SanadDaryaftPardakht Tasvieh
        {
            get => SanadDaryaftPardakht;
            set => SanadDaryaftPardakht = value;
        }

        [NotMapped]
        public virtual int ShomarehSanadMarja
        {
            get => ShomarehFactorForooshMarja;
            set => ShomarehFactorForooshMarja = value;
        }

        public virtual int ShomarehSefareshMarja { get; set; }

        public virtual int ShomarehFactorAsli { get; set; }

        public virtual DateTime? TarikhFactorAsli { get; set; }

        public virtual decimal MablaghPishDaryaft { get; set; }

        public virtual bool? DarEntezarPardakht { get; set; }

        public virtual bool EditMode { get; set; }

        public virtual bool Biroonbar { get; set; }

        public virtual bool TaxSendStatus { get; set; }
        public virtual bool TaxCancelSendStatus { get; set; }

        public virtual void TasviehNaghdi()
        {
            PardakhtNaghdi();
        }

        public virtual SanadDaryaftPardakht TasviehGheyrNaghdi(bool ezafehVariziPardakhtShavad = false,
            bool beHesabShakhsEzafehShavad = false)
        {
            return PardakhtGheyrNaghdi();
        }

        public virtual bool TasviehNaghdiAvailable()
        {
            return PardakhtNaghdiAvailable();
        }

        public virtual bool TasviehGheyrNaghdiAvailable()
        {
            return PardakhtGheyrNaghdiAvailable();
        }

        public virtual bool TasviehBaChekAvailable
        {
            get
            {
                // True only while unsettled (no TarikhTasvieh), with a customer, at least one row,
                // no row priced at zero, and MoshtariID other than 1.
                if (!TarikhTasvieh.HasValue && Moshtari != null && Radifha.Count != 0)
                    if (!Radifha.Any(radif => radif.BahayeVahed == 0) && MoshtariID != 1)
                        return true;
                return false;
            }
        }

        public virtual bool TasviehBaChekNazdSandooghAvailable
        {
            get
            {
                // Same conditions as TasviehBaChekAvailable.
                if (!TarikhTasvieh.HasValue && Moshtari != null && Radifha.Count != 0)
                    if (!Radifha.Any(radif => radif.BahayeVahed == 0) && MoshtariID != 1)
                        return true;
                return false;
            }
        }

        public virtual bool TasviehBaCardAvailable => false;

        public virtual bool TasviehBaElamiehVarizAvailable
        {
            get
            {
                // Like the cheque checks but without the MoshtariID test: false when settled, when
                // the customer is missing, when there are no rows, or when any row has BahayeVahed
                // 0.
                if (!(!TarikhTasvieh.HasValue && Moshtari != null && Radifha.Count != 0) ||
                    Radifha.Any(radif => radif.BahayeVahed == 0))
                    return false;
                return true;
            }
        }

        public virtual bool TasviehNaghdAvailable => PardakhtNaghdiAvailable();

        public virtual bool BargashtAvailable => false;

        public virtual bool FactorAvailable { get; }

        public virtual bool TalighAvailable
        {
            get
            {
                // Suspension needs no payment rows, the current fiscal period to be the active
                // one, a customer, and at least one row with nonzero Meghdar; unit prices are not
                // checked.
                if ((SanadDaryaftPardakht == null || SanadDaryaftPardakht.Radifha.Count == 0) &&
                    ForooshgahContext.DorehMaliJariIsDorehMaliFaal() && Moshtari != null && Radifha.Count != 0)
                    if (!Radifha.All(radif => radif.Meghdar == 0))
                        return true;
                return false;
            }
        }


        [NotMapped]
        public virtual bool AnyPropertyChanged
        {
            get => base.AnyPropertyChanged;
            set => base.AnyPropertyChanged = value;
        }

        public virtual decimal MablaghTasviehSefaresh => 0;

        public virtual List<SanadTasvieh> AsnadTasviehSanadMarja { get; }

        public virtual DateTime? TarikhTahvil { get; set; }

        public virtual decimal DarsadJarimehTakhir { get; set; }

        public override void BeforeSave()
        {
            base.BeforeSave();
            // ForooshSeriali is nullable, so null counts as off; ID == 0 limits serial saving to
            // the first save of a new document.
            if (ForooshgahContext.SanadSettings.ForooshSeriali == true && ID == 0) SaveSerial();
        }

        private void SaveSerial()
        {
            // Rows without a MojoodiAnbar are skipped by the null-conditional call.
            Radifha.ForEach(radif => radif.MojoodiAnbar?.Save());
        }

        public virtual bool IsEtebari { get; set; }

        public override void AfterConfirm()
        {
            // The settlement is confirmed before any stock change, and only when its Majmoo is
            // nonzero; SanadKala is pointed back to this return first.
            if (SanadDaryaftPardakht != null && SanadDaryaftPardakht.Majmoo != 0)
            {
                SanadDaryaftPardakht.SanadKala = this;
                SanadDaryaftPardakht.Confirm();
            }

            UpdateMaster(this, (kala, radifSanad) =>
            {
                // With persistence on, the cached Kala is evicted and read again, so stock is
                // raised on the current instance; OnRelatedEntityEvicted reports the dropped one.
                if (MercuryContext.Persistence)
                {
                    SessionHandler.Run(s => s.Evict(kala));
                    OnRelatedEntityEvicted(kala);
                    kala = ForooshgahContext.Kala.First(k => k.ID == kala.ID);
                }

                // Each row's Meghdar is added back to this document's Anbar. Serial stock is
                // adjusted too, but only when serial sales are on and the row has a MojoodiAnbar.
                SanadKala.IncreaseMojoodi(kala, radifSanad.Sanad.GetType(), radifSanad.Meghdar, Anbar, false);
                if (ForooshgahContext.SanadSettings.ForooshSeriali == true && radifSanad.MojoodiAnbar != null)
                    SanadKala.IncreaseMojoodiInSerial(kala, radifSanad.Sanad.GetType(), radifSanad.Meghdar,
                        radifSanad.MojoodiAnbar.ID, Anbar,
                        false);
                OnRelatedEntityChanged(kala);
            });
        }

        public override void AfterCreation()
        {
            base.AfterCreation();
            NoeSanad = Forooshgah.NoeSanad.BargashtAzForoosh;
            // Computes the cached cash-payment flag at creation; within this class, later changes
            // to the reference number do not recompute it.
            TotalyPardakhtNaghdiAvailable();
        }

        [Command(CommandContext.ServerSide, PreAction = CommandPreAction.Save, ReactiveEnabled = true,
            SaveReturnValue = true, ConfirmReturnValue = true)]
        public virtual Pardakht PardakhtNaghdi()
        {
            // The result of PardakhtNaghdiFunc is cast to Pardakht, so any other returned type
            // throws InvalidCastException.
            return (Pardakht)PardakhtNaghdiFunc(Moshtari);
        }

        [Command(CommandContext.ServerSide, PreAction = CommandPreAction.Save, ReactiveEnabled = true)]
        public virtual Pardakht PardakhtGheyrNaghdi()
        {
            return PardakhtGheyrNaghdiFunc(Moshtari);
        }

        protected virtual bool TotalyPardakhtNaghdiAvailable()
        {
            pardakhtNaghdiAvailable = true;
            if (ShomarehSanadMarja != 0)
            {
                // A count of exactly one settlement document with a row whose FactorID equals the
                // reference number blocks cash payment.
                if (ForooshgahContext.SanadTasvieh.Count(tasvieh =>
                        tasvieh.Radifha.Exists(radif => radif.FactorID == ShomarehSanadMarja)) == 1)
                {
                    pardakhtNaghdiAvailable = false;
                    return pardakhtNaghdiAvailable;
                }

                // SingleOrDefault throws if more than one FactorForoosh shares the ID. A found
                // invoice with nonzero Mandeh also blocks cash payment: Mandeh 200 gives false,
                // Mandeh 0 keeps true.
                var factor =
                    ForooshgahContext.FactorForoosh.SingleOrDefault(factorsanad => factorsanad.ID == ShomarehSanadMarja);
                if (factor != null && factor.Mandeh != 0)
                {
                    pardakhtNaghdiAvailable = false;
                    return pardakhtNaghdiAvailable;
                }
            }

            return pardakhtNaghdiAvailable;
        }

        public virtual bool PardakhtNaghdiAvailable()
        {
            // The row checks come first: unsettled, rows present, none with BahayeVahed 0, and not
            // all Meghdar 0. Only then is the cached flag returned. Unlike the non-cash check, no
            // customer is required.
            if (!TarikhTasvieh.HasValue && Radifha.Count != 0 && Radifha.Count(radifha => radifha.BahayeVahed == 0) == 0 &&
                !Radifha.All(radifha => radifha.Meghdar == 0))
                return pardakhtNaghdiAvailable;
            return false;
        }

        public virtual bool PardakhtGheyrNaghdiAvailable()
        {
            // Looser than the cash check: it needs a customer but only requires that not every row
            // is priced at zero, so rows priced 0 and 10 pass here yet fail
            // PardakhtNaghdiAvailable.
            if (!TarikhTasvieh.HasValue && Moshtari != null && Radifha.Count != 0 &&
                !Radifha.All(radif => radif.BahayeVahed == 0)) return true;

            return false;
        }

        [Command(CommandContext.ClientSide)]
        public static SanadTasvieh TasviehGoroohi(IEnumerable sanads)
        {
            return SanadKala.TasviehGoroohiFunc(sanads);
        }

        public override int GetAkharinShomareh(SanadStates sanadStates)
        {
            if (ForooshgahContext.SanadSettings.ResetShomarehSanad == true)
            {
                // When numbering resets, this finds the latest stored BargashtAzForoosh dated the
                // same day as this document; Tarikh must have a value or .Value throws.
                var sanadTarikh = ForooshgahContext.Sanad
                    .Where(sanad => sanad.Type == "BargashtAzForoosh" && sanad.Tarikh.Value.Date == Tarikh.Value.Date)
                    .Max(bargasht => bargasht.Tarikh);
                // Max over no matches yields null, so the first return of a day restarts the
                // counter at AzShomarehSanad under a manual range, or else at 0. For example,
                // AzShomarehSanad 100 makes the stored counter 100.
                if (sanadTarikh == null || sanadTarikh.Value.Date != Tarikh.Value.Date)
                    SetAkharinShomareh(sanadStates,
                        ForooshgahContext.ShomarehSanadSettings.ManualRange == true
                            ? ForooshgahContext.ShomarehSanadSettings.AzShomarehSanad
                            : 0);
            }

            return sanadStates.AkharinShomarehBargashtAzForoosh;
        }

        public override void SetAkharinShomareh(SanadStates sanadStates, int value)
        {
            sanadStates.AkharinShomarehBargashtAzForoosh = value;
        }

        public virtual bool NesyehAvailable
        {
            get
            {
                // Requires a customer that is not Motefaregheh, the unsettled state, rows with no
                // zero price, the active fiscal period, and at least one nonzero Meghdar.
                if (Moshtari != null && !Moshtari.IsMotefaregheh && !TarikhTasvieh.HasValue && Radifha.Count != 0 &&
                    !Radifha.Any(radif => radif.BahayeVahed == 0) &&
                    ForooshgahContext.DorehMaliJariIsDorehMaliFaal())
                    if (!Radifha.All(radif => radif.Meghdar == 0))
                        return true;
                return false;
            }
        }

        /// <summary>
        ///   شماره فاکتور فروش مرجع
        /// </summary>
        [EntityPropertyInfo(Name = "ShomarehFactorForooshMarja")]
        public virtual int ShomarehFactorForooshMarja
        {
            get => _ShomarehFactorForooshMarja;
            set
            {
                // The old value is captured before assignment so the change notification carries
                // both values.
                object oldValue = _ShomarehFactorForooshMarja;
                _ShomarehFactorForooshMarja = value;
                OnPropertyChanged("ShomarehFactorForooshMarja", oldValue, value);
            }
        }

        public virtual EList<RadifBargashtAzForoosh> Radifha
        {
            get
            {
                // Lazily wraps base.Radifha as the typed list on first read; from then on the
                // setter refuses changes.
                if (_Radifha == null) _Radifha = base.Radifha.Cast<RadifBargashtAzForoosh>();
                return _Radifha;
            }
            set
            {
                // Assignment is allowed once and only before any read, since the getter also fills
                // _Radifha; any later set throws ApplicationException.
                if (_Radifha != null) throw new ApplicationException("This property isn't updatable after initialization");
                _Radifha = value;
                // The base collection receives the same rows filtered to RadifSanadForoosh, so
                // base-class code sees the new rows.
                base.Radifha = _Radifha.OfType<RadifSanadForoosh>();
                OnCollectionChanged("Radifha", Radifha);
            }
        }

        /// <summary>
        ///   فعال بودن فاکتور فروش مرجع
        /// </summary>
        public virtual bool ShomarehFactorForooshMarjaAvailable => ShomarehFactorForooshMarja != 0;
    }
}
