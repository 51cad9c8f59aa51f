/*
 * Represents a sales invoice built on SanadForoosh. It holds the referenced pre-invoice and order
 * numbers, an order settlement amount and a typed view of its rows, and its availability checks
 * gate settlement, credit and suspension actions. CalculateProperties keeps Mandeh and MandehKol
 * in step with SarJam, settlements and JarimehDirkard, while Validate and ValidateForTaligh record
 * property errors on rows, balance and credit limit. On confirmation, AfterConfirm confirms the
 * attached receipt, may offset the customer's open receipts, adjusts stock through SanadKala for
 * each row and updates the referenced order. BargashtAzForoosh builds a return document from the
 * rows and their discounts, then evicts the copied entities from the NHibernate session.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq;

using Commons.Foundation;
using Commons.Reactive;
using Mercury.Framework;
using NHibernate;

namespace Forooshgah
{
    [EntityInfo(Name = "FactorForoosh")]
    public class FactorForoosh : SanadForoosh, IFactor, IEntityObject
    {
        private FactorForoosh factorGhabli;

        #region GeneratedCode

        private int _ShomarehPishFactorMarja;

        private int _ShomarehSefareshMarja;

        private decimal _MablaghTasviehSefaresh;

        /// <summary>
        /// Typed cache of the rows: the Radifha getter fills it on first read, and once it is
        /// non-null the Radifha setter refuses to replace it.
        /// </summary>
        private EList<RadifFactorForoosh> _Radifha;

        [EntityPropertyInfo(Name = "ShomarehPishFactorMarja")]
        public virtual int ShomarehPishFactorMarja
        {
            get
            {
                return this._ShomarehPishFactorMarja;
            }
            set
            {
                int old = this._ShomarehPishFactorMarja;

                this._ShomarehPishFactorMarja = value;
                // Passes both the old and the new value so listeners can see the transition.
                OnPropertyChanged("ShomarehPishFactorMarja", old, value);
            }
        }

        [EntityPropertyInfo(Name = "ShomarehSefareshMarja")]
        public virtual int ShomarehSefareshMarja
        {
            get
            {
                return this._ShomarehSefareshMarja;
            }
            set
            {
                int old = this._ShomarehSefareshMarja;

                this._ShomarehSefareshMarja = value;
                OnPropertyChanged("ShomarehSefareshMarja", old, value);
            }
        }

        /// <summary>
        /// CalculateProperties reacts to this name by subtracting the amount from SarJam when it
        /// derives both Mandeh and MandehKol.
        /// </summary>
        [EntityPropertyInfo(Name = "MablaghTasviehSefaresh")]
        public virtual decimal MablaghTasviehSefaresh
        {
            get
            {
                return this._MablaghTasviehSefaresh;
            }
            set
            {
                decimal old = this._MablaghTasviehSefaresh;

                this._MablaghTasviehSefaresh = value;
                OnPropertyChanged("MablaghTasviehSefaresh", old, value);
            }
        }

        /// <summary>
        /// Shadows the base row list with a view typed as RadifFactorForoosh, so callers of this
        /// class work with invoice rows directly.
        /// </summary>
        public new virtual EList<RadifFactorForoosh> Radifha
        {
            get
            {
                // The first read wraps base.Radifha and caches the result, so later reads return
                // the same list object.
                if (this._Radifha == null)
                    this._Radifha = base.Radifha.Cast<RadifFactorForoosh>(true);
                return this._Radifha;
            }
            set
            {
                // Any earlier read of the getter has already filled the cache, so the setter must
                // run before the property is first read.
                if (this._Radifha != null)
                    throw new ApplicationException("This property isn't updatable after initialization");
                this._Radifha = value;
                // The base list is set from the new list filtered to RadifSanadForoosh, so
                // base-class logic that uses base.Radifha works on the assigned rows.
                base.Radifha = this._Radifha.OfType<RadifSanadForoosh>(false);
                this.OnCollectionChanged("Radifha", this.Radifha);
            }
        }

        /// <summary>
        /// Alias of Moshtari, with NotMapped so the value is not stored a second time.
        /// </summary>
        [NotMapped]
        public virtual TarafHesab TarafMoghabel
        {
            get
            {
                return this.Moshtari;
            }
            set
            {
                this.Moshtari = value;
            }
        }

        /// <summary>
        /// Alias of SanadDaryaftPardakht under the name that the settlement members use.
        /// </summary>
        [NotMapped]
        public virtual SanadDaryaftPardakht Tasvieh
        {
            get
            {
                return this.SanadDaryaftPardakht;
            }
            set
            {
                this.SanadDaryaftPardakht = value;
            }
        }

        /// <summary>
        /// Maps to the pre-invoice reference (ShomarehPishFactorMarja), not to the order reference.
        /// </summary>
        [NotMapped]
        public virtual int ShomarehSanadMarja
        {
            get
            {
                return this.ShomarehPishFactorMarja;
            }
            set
            {
                this.ShomarehPishFactorMarja = value;
            }
        }

        /// <summary>
        /// When true, AfterConfirm treats the rows as edits: it compares them with RadifGhabli and
        /// MeghdarGhabli instead of deducting full quantities.
        /// </summary>
        [NotMapped]
        public virtual bool EditMode { get; set; }

        public virtual bool Biroonbar { get; set; }

        public virtual int ShomarehFactorAsli { get; set; }

        public virtual DateTime? TarikhFactorAsli { get; set; }

        public virtual decimal MablaghPishDaryaft { get; set; }

        public virtual bool? DarEntezarPardakht { get; set; }

        public virtual bool TaxSendStatus { get; set; }

        public virtual bool TaxCancelSendStatus { get; set; }

        #endregion

        /// <summary>
        /// Runs two queries on every read: first the SanadTasviehID of each receipt or payment link
        /// whose FactorID equals ShomarehSefareshMarja, then the settlement documents with those
        /// IDs.
        /// </summary>
        [NotMapped]
        public virtual List<SanadTasvieh> AsnadTasviehSanadMarja
        {
            get
            {
                List<int> sanadTasviehIDs =
                    ForooshgahContext.AsnadDaryaftPardakhtForFactor
                    .Where(asnad => asnad.FactorID == this.ShomarehSefareshMarja)
                    .Select(asnad => asnad.SanadTasviehID)
                    .ToList();
                List<SanadTasvieh> t =
                    ForooshgahContext.SanadTasviehBase(sanadTasviehIDs)
                    .ToList();
                return t;
            }
        }

        public virtual DateTime? TarikhTahvil { get; set; }

        public virtual decimal DarsadJarimehTakhir { get; set; }

        public virtual void TasviehNaghdi()
        {
            this.DaryaftNaghdi();
        }

        /// <summary>
        /// The sign of Mandeh picks the direction. A negative balance produces a payment to
        /// Moshtari, a positive one produces a non-cash receipt, and zero produces a new,
        /// unconfirmed Daryaft.
        /// </summary>
        public virtual SanadDaryaftPardakht TasviehGheyrNaghdi(bool ezafeVariziPardakhtShavad = false, bool beHesabShakhsEzafehShavad = false)
        {
            if (this.Mandeh < 0)
                return this.PardakhtGheyrNaghdiFunc(this.Moshtari);
            else if (this.Mandeh > 0)
                return this.DaryaftGheyrNaghdi();
            else
                return new Daryaft();
        }

        public virtual bool TasviehNaghdiAvailable()
        {
            return this.DaryaftNaghdiAvailable();
        }

        public virtual bool TasviehGheyrNaghdiAvailable()
        {
            return this.DaryaftGheyrNaghdiAvailable();
        }

        public virtual bool TasviehBaChekAvailable
        {
            get
            {
                return this.TasviehBaChekIsAvailable();
            }
        }

        /// <summary>
        /// True only when a customer is set, there is at least one row, no row has a zero unit
        /// price, the customer ID is not 1 and the current fiscal period is the active one.
        /// </summary>
        public virtual bool TasviehBaChekIsAvailable()
        {
            return this.Moshtari != null &&
                this.Radifha.Any() && this.Radifha.Where(radif => radif.BahayeVahed == 0).Count() == 0 &&
                this.Moshtari.ID != 1 &&
                ForooshgahContext.DorehMaliJariIsDorehMaliFaal();
        }

        /// <summary>
        /// Always false, so cheque settlement at the cash desk is never offered.
        /// </summary>
        public virtual bool TasviehBaChekNazdSandooghAvailable
        {
            get
            {
                return false;
            }
        }

        public virtual bool TasviehBaCardAvailable
        {
            get
            {
                return this.TasviehBaKartkhanAvailable();
            }
        }

        /// <summary>
        /// Unlike the cheque check, this one also rejects rows with a zero quantity, but it accepts
        /// customer ID 1.
        /// </summary>
        public virtual bool TasviehBaKartkhanAvailable()
        {
            return this.Moshtari != null &&
                this.Radifha.Any() &&
                this.Radifha.Where(radif => radif.BahayeVahed == 0 || radif.Meghdar == 0).Count() == 0 &&
                ForooshgahContext.DorehMaliJariIsDorehMaliFaal();
        }

        public virtual bool TasviehBaElamiehVarizAvailable
        {
            get
            {
                return this.TasviehBaElamehAvailable();
            }
        }

        /// <summary>
        /// Uses the same conditions as TasviehBaChekIsAvailable.
        /// </summary>
        public virtual bool TasviehBaElamehAvailable()
        {
            return this.Moshtari != null &&
                this.Radifha.Any() &&
                this.Radifha.Where(radif => radif.BahayeVahed == 0).Count() == 0 &&
                this.Moshtari.ID != 1 &&
                ForooshgahContext.DorehMaliJariIsDorehMaliFaal();
        }

        public virtual bool TasviehNaghdAvailable
        {
            get
            {
                return this.DaryaftNaghdiAvailable();
            }
        }

        /// <summary>
        /// Passes straight through to the base flag; NotMapped keeps it out of persistence.
        /// </summary>
        [NotMapped]
        public virtual bool AnyPropertyChanged
        {
            get
            {
                return base.AnyPropertyChanged;
            }
            set
            {
                base.AnyPropertyChanged = value;
            }
        }

        /// <summary>
        /// Credit sale is allowed only if every condition below holds. The final setting is
        /// compared with != false, so a null FactorMandehDarSabtShavad counts as allowed and only
        /// an explicit false blocks it.
        /// </summary>
        public virtual bool NesyehAvailable
        {
            get
            {
                if (
                        // نباید مشتری متفرقه باشد
                        !this.Moshtari.IsMotefaregheh &&
                        // فاکتوری که قبلا تسویه شده باشد
                        this.TarikhTasvieh == null &&
                        this.Radifha.Count != 0 &&
                        // فاکتوری را که کالای آن فاقد مبلغ باشد نمی توان نسیه کرد
                        this.Radifha.Where(
                                         radif => radif.BahayeVahed == 0
                                        ).Count() == 0 &&
                        ForooshgahContext.DorehMaliJariIsDorehMaliFaal()
                   )
                    return ForooshgahContext.SanadSettings.FactorMandehDarSabtShavad != false;
                return false;
            }
        }

        public virtual bool FactorAvailable { get; }

        /// <summary>
        /// True only when the receipt is absent or has no rows, the fiscal period is active, a
        /// customer is set and the invoice has at least one row. A receipt with any row blocks
        /// suspension.
        /// </summary>
        public virtual bool TalighAvailable
        {
            get
            {
                if (
                    !
                    (
                        (
                            this.SanadDaryaftPardakht == null ||
                            this.SanadDaryaftPardakht.Radifha.Count == 0
                        ) &&
                        (
                            ForooshgahContext.DorehMaliJariIsDorehMaliFaal() &&
                            this.Moshtari != null
                        )
                    ) ||
                    !this.Radifha.Any()
                )
                    return false;
                return true;
            }
        }

        /// <summary>The credit flag, kept in the mapped SanadKala.IsEtebari that the credit summary reads.</summary>
        public virtual bool IsEtebari { get { return base.IsEtebari == true; } set { base.IsEtebari = value; } }

        #region ISanad

        /// <summary>
        /// When nothing has been settled, either directly or through the order, and Mandeh is still
        /// zero, Mandeh is set to SarJam before saving. For example, a new invoice with SarJam 500
        /// is persisted with Mandeh 500.
        /// </summary>
        public override void BeforePersist()
        {
            base.BeforePersist();
            if (this.MablaghTasvieh == 0 &&
                this.MablaghTasviehSefaresh == 0 &&
                this.Mandeh == 0
               )
                this.Mandeh = this.SarJam;
        }

        public override void AfterConfirm()
        {
            // Before confirming the attached receipt, the receipt is linked back to this invoice
            // through SanadKala. This happens when its Majmoo is nonzero or reaches SarJam.
            if (this.SanadDaryaftPardakht != null &&
                (this.SanadDaryaftPardakht.Majmoo >= this.SarJam ||
                    this.SanadDaryaftPardakht.Majmoo != 0)
               )
            {
                this.SanadDaryaftPardakht.SanadKala = this;
                this.SanadDaryaftPardakht.Confirm();
            }

            if (this.SanadDaryaftPardakht is Daryaft)
            {
                // Automatic offsetting runs only for a Daryaft with KasrAzTalabAutomatically set
                // whose Majmoo is below SarJam. The customer's other plain Daryaft documents that
                // still have a nonzero Mandeh are then applied against this invoice.
                if (
                        this.SanadDaryaftPardakht != null &&
                        ((Daryaft)this.SanadDaryaftPardakht)
                            .KasrAzTalabAutomatically &&
                        (
                            this.SanadDaryaftPardakht == null ||
                            (
                                this.SanadDaryaftPardakht != null &&
                                this.SanadDaryaftPardakht.Majmoo < this.SarJam
                            )
                        )
                   )
                {
                    // دریافت هایی که باید با این فاکتور تصویه گردند
                    // بایستی قابلیت تفضیه با این فاکتور را داشتند
                    // مثلا دریافتهای فاکتور های برگشتی با فاکتور درجریان تصویه نمی شوند
                    ForooshgahContext
                        .Daryaft
                        .Where(daryaft => daryaft.NoeSanad == Forooshgah.NoeSanad.Daryaft)
                        .Where(daryaft => daryaft.TarafMoghabelID == this.MoshtariID)
                        .Where(daryaft => daryaft.Mandeh != 0)
                        .ToList()
                        .ForEach
                        (
                            (daryaft) =>
                            {
                                // Mandeh is checked again for each receipt, so no settlement
                                // document is created once this invoice's balance reads zero.
                                if (this.Mandeh != 0)
                                {
                                    // Settles the smaller of the two balances. For example, with a
                                    // receipt Mandeh of 200 and an invoice Mandeh of 300, the
                                    // amount is 200.
                                    decimal meghdar = daryaft.Mandeh >= this.Mandeh ? this.Mandeh : daryaft.Mandeh;
                                    SanadTasvieh sanadTasvieh = daryaft
                                        .CreateSanadTasvieh(meghdar, this, this.Sandooghdar, this.Moshtari);
                                    // Marks the settlement as created by the system rather than
                                    // entered by hand.
                                    sanadTasvieh.Generated = true;
                                    sanadTasvieh.Confirm();
                                }
                            }
                        );
                }
            }

            // Will hold each item ID that appears in RadifGhabli but no longer appears in the
            // current rows, listed once.
            EList<int?> removedKalaIDs = new EList<int?>(false);

            if (this.EditMode)
            {
                var kalaIDs = new EList<int?>(false);
                this.Radifha.ForEach(r => kalaIDs.Add(r.KalaID));

                if (this.RadifGhabli != null)
                    this.RadifGhabli.ForEach
                    (
                        r =>
                        {
                            if (!kalaIDs.Contains(r.KalaID) && !removedKalaIDs.Contains(r.KalaID))
                                removedKalaIDs.Add(r.KalaID);
                        }
                    );

                // For each removed item, the quantity of every earlier row with that item goes
                // back into stock in this.Anbar, because the per-row update below only sees rows
                // that still exist.
                if (removedKalaIDs.Count != 0)
                    for (int i = 0; i <= removedKalaIDs.Count - 1; i++)
                    {
                        Kala k = ForooshgahContext.KalaWithoutFetch
                            .SingleOrDefault(
                                             kala => kala.ID == removedKalaIDs[i]
                                            );
                        // The earlier quantities of all RadifGhabli rows for the same item are
                        // returned together.
                        SanadKala
                            .IncreaseMojoodi(
                                              k,
                                              typeof(RadifFactorForoosh),
                                              this.RadifGhabli
                                                .Where
                                                (
                                                    r => r.Kala.ID ==
                                                        removedKalaIDs[i]
                                                )
                                                .Sum(r => r.Meghdar),
                                              this.Anbar,
                                              false
                                             );
                    }
            }

            // The callback receives an item and a row. It applies the stock change for that row
            // and then writes the row's unit price onto the item.
            this.UpdateMaster
            (
                this,
                (kala, radifSanad) =>
                {
                    if (MercuryContext.Persistence)
                    {
                        // بدلیل وجود موجودی در سطح کالا نیاز به تلخالی کردن داریم که نسخه خوانده شده از کالا 
                        // با کالایی که توسط تغییر موجودی ایجاد گردیده است هماهنگ گردد
                        SessionHandler.Run(delegate (ISession s) { s.Evict(kala); });
                        // Listeners are told the item was evicted before it is reloaded, so they
                        // do not keep using the stale instance.
                        this.OnRelatedEntityEvicted(kala);
                        kala = ForooshgahContext.Kala.First(k => k.ID == kala.ID);
                    }

                    if (this.EditMode)
                    {
                        // Only rows whose quantity changed are touched. The old quantity is
                        // returned and the new one deducted; for example, MeghdarGhabli 5 and
                        // Meghdar 3 give +5 then −3, a net +2, and the serial call below receives
                        // 3 − 5 = −2.
                        if (radifSanad.Meghdar != radifSanad.MeghdarGhabli)
                        {
                            SanadKala.IncreaseMojoodi(
                                            kala,
                                            radifSanad.Sanad.GetType(),
                                            radifSanad.MeghdarGhabli,
                                            this.Anbar,
                                            false
                                            );
                            SanadKala.DecreaseMojoodi(
                                            kala,
                                            radifSanad.Sanad.GetType(),
                                            radifSanad.Meghdar,
                                            this.Anbar
                                            );
                            // Serial stock takes only the change of quantity, and only when serial
                            // selling is enabled and the row has a MojoodiAnbar.
                            if (ForooshgahContext.SanadSettings.ForooshSeriali == true &&
                                radifSanad.MojoodiAnbar != null)
                                SanadKala.DecreaseMojoodiInSerial(
                                            kala,
                                            radifSanad.Sanad.GetType(),
                                            radifSanad.Meghdar - radifSanad.MeghdarGhabli,
                                            radifSanad.MojoodiAnbar.ID,
                                            this.Anbar,
                                            false
                                            );
                        }
                    }
                    else
                    {
                        // A new invoice deducts each row's full quantity from the warehouse stock,
                        // and from the serial stock when serial selling applies.
                        SanadKala.DecreaseMojoodi(
                                            kala,
                                            radifSanad.Sanad.GetType(),
                                            radifSanad.Meghdar,
                                            this.Anbar
                                            );
                        if (ForooshgahContext.SanadSettings.ForooshSeriali == true &&
                            radifSanad.MojoodiAnbar != null)
                            SanadKala.DecreaseMojoodiInSerial(
                                            kala,
                                            radifSanad.Sanad.GetType(),
                                            radifSanad.Meghdar,
                                            radifSanad.MojoodiAnbar.ID,
                                            this.Anbar,
                                            false
                                            );
                    }

                    // NoeForooshID 1, 2 and 3 copy the row's unit price into GheymatForoosh,
                    // GheymatOmdeh and GheymatHamkar respectively. Any other value leaves the
                    // item's prices unchanged.
                    if (this.NoeForooshID == 1)
                        kala.GheymatForoosh = radifSanad.BahayeVahed;
                    else if (this.NoeForooshID == 2)
                        kala.GheymatOmdeh = radifSanad.BahayeVahed;
                    else if (this.NoeForooshID == 3)
                        kala.GheymatHamkar = radifSanad.BahayeVahed;

                    this.OnRelatedEntityChanged(kala);
                }
            );

            // The order and settlement status are updated only with persistence on and when no
            // receipt amount was attached.
            if (MercuryContext.Persistence)
            {
                if (this.SanadDaryaftPardakht == null ||
                    this.SanadDaryaftPardakht.Majmoo == 0
                   )
                {
                    if (this.ShomarehSefareshMarja != 0)
                    {
                        Sefaresh sefaresh = ForooshgahContext.Sefaresh
                            .SingleOrDefault(s => s.ID == this.ShomarehSefareshMarja);
                        if (sefaresh != null)
                        {
                            // The order becomes TasviehShodeh when the invoice has no balance left,
                            // otherwise FactorShodeh; in both cases its own balance is cleared.
                            sefaresh.AkharinVazeyatSefaresh = this.Mandeh == 0 ?
                                VazeyatSefaresh.TasviehShodeh : VazeyatSefaresh.FactorShodeh;
                            sefaresh.Mandeh = 0;
                            sefaresh.Save();
                        }
                    }
                    // A zero balance marks the invoice as settled, and the invoice is saved again
                    // to store that status.
                    if (this.Mandeh == 0)
                    {
                        this.VazeyatTasvieh = Forooshgah.VazeyatTasvieh.TasviehShodeh;
                        this.Save();
                    }
                }
            }
        }

        /// <summary>
        /// Every new invoice starts with the FactorForoosh document type and the default person
        /// from ForooshgahContext as its customer.
        /// </summary>
        public override void AfterCreation()
        {
            base.AfterCreation();

            this.NoeSanad = Forooshgah.NoeSanad.FactorForoosh;

            ShakhsHaghighi moshtari = ForooshgahContext.DefaultShakhsHaghighi.GetResult();
            this.Moshtari = moshtari;
        }

        /// <summary>
        /// Returns the last number used for sales invoices. When numbering restarts each day, the
        /// counter is reset first if no FactorForoosh exists for this invoice's date; this requires
        /// Tarikh to have a value.
        /// </summary>
        public override int GetAkharinShomareh(SanadStates sanadStates)
        {
            // اگر تنظیم شده باشد که شمارش سند باشروع هر روز تازه شروع گردد ،
            // این بخش اجرا می گردد
            if (ForooshgahContext.SanadSettings.ResetShomarehSanad == true)
            {
                System.DateTime? tarikhSanadAkhar = ForooshgahContext.Sanad
                    .Where
                    (
                        sanad =>
                            sanad.Type == "FactorForoosh" &&
                            sanad.Tarikh.Value.Date == this.Tarikh.Value.Date
                    )
                    .Max
                    (
                        foroosh => foroosh.Tarikh
                    );
                if (tarikhSanadAkhar == null ||
                    tarikhSanadAkhar.Value.Date != this.Tarikh.Value.Date)
                {
                    // The reset value is AzShomarehSanad when ManualRange is true, otherwise 0.
                    // For example, with ManualRange true and AzShomarehSanad 1000, the first
                    // invoice of a new day gets 1000 back from this method.
                    this.SetAkharinShomareh
                    (
                        sanadStates,
                        ForooshgahContext.ShomarehSanadSettings.ManualRange == true ?
                            ForooshgahContext.ShomarehSanadSettings
                                .AzShomarehSanad : 0
                    );
                }
            }
            return sanadStates.AkharinShomarehFactorForoosh;
        }

        /// <summary>
        /// Writes the counter that GetAkharinShomareh returns, on the shared SanadStates.
        /// </summary>
        public override void SetAkharinShomareh(SanadStates sanadStates, int value)
        {
            sanadStates.AkharinShomarehFactorForoosh = value;
        }

        #endregion

        /// <summary>
        /// Builds a return document from this invoice. With persistence on, it works from a fresh
        /// copy loaded without discounts and then filled with them; without persistence, it uses
        /// this instance.
        /// </summary>
        [Command]
        public virtual BargashtAzForoosh BargashtAzForoosh()
        {
            FactorForoosh factor = Mercury.Framework.MercuryContext.Persistence ? 
                ForooshgahContext.FactorForooshWithoutTakhfifha
                .SingleOrDefault(foroosh => foroosh.ID == this.ID) : this;

            if (factor != null)
                ForooshgahContext.FillTakhfifha(factor);
            // Discount rows are loaded by this invoice's ID and later matched to each source row
            // by RadifSanadForooshID.
            List<RadifTakhfif> radifTakhfif = ForooshgahContext.RadifTakhfif(this.ID);

            BargashtAzForoosh bargashtAzForoosh = new BargashtAzForoosh();
            bargashtAzForoosh.AfterCreation();
            this.Copy
            (
                bargashtAzForoosh,
                factor,
                (RadifFactorForoosh source, RadifBargashtAzForoosh dest) =>
                {
                    // The return row records the sold quantity and discount, which are the
                    // reference values the return is checked against.
                    dest.MeghdarDarFactorForoosh = source.Meghdar;
                    dest.TakhfifDarFactorForoosh = source.Takhfif;
                    this.CopyTakhfifha(dest,
                        radifTakhfif.Where(radif => radif.RadifSanadForooshID == source.ID).ToList()
                    );
                }
            );

            // Links the return back to this invoice by ID.
            bargashtAzForoosh.ShomarehFactorForooshMarja = this.ID;

            if (Mercury.Framework.MercuryContext.Persistence)
            {
                // پاک کردن این کالاها از کش برای حل مشکل موجودی در سطح کالا
                using (SessionHandler sessionHandler = new SessionHandler(false, false))
                {
                    // Evicts each row's item, each row and finally the invoice, so later loads
                    // read current stock instead of cached copies.
                    foreach (RadifFactorForoosh radif in factor.Radifha)
                    {
                        sessionHandler.Session.Evict(radif.Kala);
                        sessionHandler.Session.Evict(radif);
                    }
                    sessionHandler.Session.Evict(factor);
                }
            }

            return bargashtAzForoosh;
        }

        /// <summary>
        /// Copies each discount's TakhfifKala and MablaghTakhfif into new RadifTakhfif rows on the
        /// target. Only an invoice whose exact type is FactorForoosh copies with normal
        /// notifications.
        /// </summary>
        protected virtual void CopyTakhfifha(RadifBargashtAzForoosh target, List<RadifTakhfif> radifTakhfif)
        {
            if (this.GetType() == typeof(FactorForoosh))
            {
                radifTakhfif.ForEach
                (
                    radifSource =>
                    {
                        RadifTakhfif radifDest = new RadifTakhfif();
                        radifDest.Initialize();
                        radifDest.TakhfifKala = radifSource.TakhfifKala;
                        radifDest.MablaghTakhfif = radifSource.MablaghTakhfif;
                        target.Takhfifha.Add(radifDest);
                    }
                );
            }
            else
            {
                // For derived types, recalculation on the target and on each new discount, and
                // property-change events, are suppressed during the copy. Both flags are turned
                // back on afterwards.
                target.DisableCalculateProperties = true;

                DisablePropertyChanged.Run(() =>
                    radifTakhfif.OfType<RadifTakhfif>().ToList().ForEach
                    (
                        radifSource =>
                        {
                            RadifTakhfif radifDest = new RadifTakhfif();
                            radifDest.DisableCalculateProperties = true;
                            radifDest.Initialize();
                            radifDest.TakhfifKala = radifSource.TakhfifKala;
                            radifDest.MablaghTakhfif = radifSource.MablaghTakhfif;
                            target.Takhfifha.Add(radifDest);
                            radifDest.DisableCalculateProperties = false;
                        }
                    )
                );

                target.DisableCalculateProperties = false;
            }
        }

        /// <summary>
        /// The attribute requests ConfirmAndSave as the pre-action and asks for the returned
        /// document to be saved and confirmed. The result is cast to Daryaft.
        /// </summary>
        [Command(PreAction = CommandPreAction.ConfirmAndSave, ReactiveEnabled = true, SaveReturnValue = true, ConfirmReturnValue = true)]
        public virtual Daryaft DaryaftNaghdi()
        {
            return (Daryaft)this.DaryaftNaghdiFunc(this.Moshtari);
        }

        [Command(PreAction = CommandPreAction.ConfirmAndSave, ReactiveEnabled = true)]
        public virtual Daryaft DaryaftGheyrNaghdi()
        {
            return this.DaryaftGheyrNaghdiFunc(this.Moshtari);
        }

        /// <summary>
        /// Static group settlement over several documents, delegated to
        /// SanadKala.TasviehGoroohiFunc.
        /// </summary>
        [Command]
        public static SanadTasvieh TasviehGoroohi(IEnumerable sanads)
        {
            return SanadKala.TasviehGoroohiFunc(sanads);
        }

        #region ISanad

        public virtual bool DaryaftNaghdiAvailable()
        {
            return this.DaryaftAllowed();
        }

        public virtual bool DaryaftGheyrNaghdiAvailable()
        {
            return this.DaryaftGheyrNaghdiAllowed();
        }

        /// <summary>
        /// Cash receipt does not need a customer. It needs at least one row, no row with a zero
        /// unit price or zero quantity, and the active fiscal period.
        /// </summary>
        private bool DaryaftAllowed()
        {
            if (
                    !this.Radifha.Any() ||
                    this.Radifha
                        .Where
                        (
                            radif => radif.BahayeVahed == 0 ||
                            radif.Meghdar == 0
                        )
                        .Count() != 0 ||
                    !ForooshgahContext.DorehMaliJariIsDorehMaliFaal()
               )
                return false;
            return true;
        }

        /// <summary>
        /// Same conditions as DaryaftAllowed, plus a required customer.
        /// </summary>
        private bool DaryaftGheyrNaghdiAllowed()
        {
            if (
                    this.Moshtari == null ||
                    !this.Radifha.Any() ||
                    this.Radifha
                        .Where
                        (
                            radif => radif.BahayeVahed == 0 ||
                            radif.Meghdar == 0
                        )
                        .Count() != 0 ||
                    !ForooshgahContext.DorehMaliJariIsDorehMaliFaal()
               )
                return false;
            return true;
        }

        #endregion

        /// <summary>
        /// Only an invoice that has never been confirmed, with ConfirmDate still null, can be
        /// deleted.
        /// </summary>
        public virtual bool IsDeletable()
        {
            return this.ConfirmDate == null;
        }

        /// <summary>
        /// Re-prices every row from NoeForoosh and the row's item, then recalculates the row as if
        /// NoeForoosh had changed. Returns this so calls can be chained.
        /// </summary>
        public virtual FactorForoosh SetBahayeVahed()
        {
            this.Radifha.ForEach
            (
                radifSanad =>
                {
                    radifSanad.BahayeVahed = this.SetBahayeVahedBaseOnNoeForoosh(this.NoeForoosh, radifSanad.Kala);
                    radifSanad.CallCalculateProperties(new string[] { "NoeForoosh" });
                }
            );
            return this;
        }

        #region Validation Methods

        public override void Validate()
        {
            base.Validate();

            // Each row validates itself first, and the collection-changed event lets bound views
            // pick up the rows' errors.
            if (this.Radifha.Count != 0)
            {
                this.Radifha.ForEach
                (
                    radifFactorForoosh => radifFactorForoosh.Validate()
                );
                this.OnCollectionChanged("Radifha", this.Radifha);
            }

            if (ForooshgahContext.SanadSettings.ForooshSeriali == true)
            {
                // Duplicates are rows that share both MojoodiAnbar and KalaID. Rows without a
                // MojoodiAnbar are left out of the check.
                IEnumerable<IGrouping<dynamic, RadifFactorForoosh>> result =
                    this.Radifha.Where(radif => radif.MojoodiAnbar != null).ToList()
                    .GroupBy(radif => new { radif.MojoodiAnbar, radif.KalaID })
                    .Where(grouping => grouping.Count() > 1);

                if (result.Count() != 0)
                    this.SetPropertyError("Radifha", "سریال نمی تواند تکراری باشد");
                else if (
                    this.Radifha.Count(
                        radif => radif.Kala.Seriali == true &&
                            radif.MojoodiAnbar?.ShomarehSerial == null) != 0)
                    this.SetPropertyError("Radifha", "شماره سریال برای کالاهای سریال پذیر نمی تواند خالی باشد.");
                else if (
                    this.propertyErrors.Count != 0 &&
                    this.propertyErrors.ContainsKey("Radifha") &&
                    (
                        this.propertyErrors["Radifha"].Contains("سریال نمی تواند تکراری باشد") ||
                        this.propertyErrors["Radifha"].Contains("شماره سریال برای کالاهای سریال پذیر نمی تواند خالی باشد.")
                    )
                   )
                    this.SetPropertyError("Radifha", null);
            }

            // For a customer with IsMotefaregheh set, the receipt must cover the whole Mandeh. For
            // example, Mandeh 1000 with Majmoo 800 is an error. Other customers hit the same limit
            // only when FactorMandehDarSabtShavad is false.
            if (this.SanadDaryaftPardakht != null && this.Moshtari != null &&
                this.Moshtari.IsMotefaregheh &&
                this.SanadDaryaftPardakht.Majmoo < this.Mandeh
               )
                this.SetPropertyError
                (
                    "Mandeh",
                    "مبلغ دریافتی از مشتری متفرقه نمی تواند از مانده فاکتور کمتر باشد"
                );
            else if (
                        this.SanadDaryaftPardakht != null && this.Moshtari != null &&
                        !this.Moshtari.IsMotefaregheh &&
                        ForooshgahContext.SanadSettings.FactorMandehDarSabtShavad == false &&
                        this.SanadDaryaftPardakht.Majmoo < this.Mandeh
                    )
                this.SetPropertyError(
                        "Mandeh",
                        "فاکتور نمی تواند مانده دار ثبت شود");
            else if (this.MandehKol < 0)
                this.SetPropertyError("Mandeh", "مانده فاکتور نمی تواند منفی باشد.");
            else
                this.SetPropertyError("Mandeh", null);

            // The late penalty is capped by the amount still owed after the order settlement. For
            // example, SarJam 1000 with 300 settled through the order gives 700, so a
            // JarimehDirkard of 800 is an error.
            decimal mablaghSefaresh = this.SarJam - this.MablaghTasviehSefaresh;
            if (JarimehDirkard > 0 && JarimehDirkard > mablaghSefaresh)
                this.SetPropertyError("JarimehDirkard", "جریمه دیرکرد نمی تواند از سرجمع فاکتور بیشتر باشد.");
            else
                this.SetPropertyError("JarimehDirkard", null);

            // For credit invoices, the limit is checked only when the customer has a
            // TarafHesabBirooni record with ControlEtebar. When IsEtebari is false, any Moshtari
            // error is left as it was.
            if (this.IsEtebari)
            {
                TarafHesabBirooni t = ForooshgahContext.TarafHesabBirooni
                    .SingleOrDefault(t => t.ID == this.Moshtari.ID);
                if (t != null && t.ControlEtebar == true)
                {
                    decimal mablaghDaryafti = 0;
                    if (this.SanadDaryaftPardakht != null)
                        mablaghDaryafti = this.SanadDaryaftPardakht.Majmoo;

                    if (mablaghDaryafti < this.Mandeh)
                    {
                        // The new debt counts the unpaid part of this invoice. For example,
                        // BedehiEtebari 4000 plus Mandeh 1500 minus 500 received gives 5000, which
                        // exceeds a MizanEtebar of 4500.
                        if (this.Moshtari.BedehiEtebari + this.Mandeh -
                            mablaghDaryafti >
                            t.MizanEtebar)
                            this.SetPropertyError("Moshtari", "بدهکاری مشتری نمیتواند از سقف اعتبار مشتری بیشتر باشد.");
                        else
                            this.SetPropertyError("Moshtari", null);
                    }
                    else
                        this.SetPropertyError("Moshtari", null);
                }
                else
                    this.SetPropertyError("Moshtari", null);
            }
        }

        /// <summary>
        /// Checks run before suspending the invoice. Unlike Validate, rows with the same
        /// MojoodiAnbar count as duplicates regardless of item, and the Radifha error is cleared
        /// whenever neither serial problem is found.
        /// </summary>
        public virtual void ValidateForTaligh()
        {
            base.Validate();

            if (this.Radifha.Count != 0)
            {
                this.Radifha.ForEach
                (
                    radifFactorForoosh => radifFactorForoosh.Validate()
                );
                this.OnCollectionChanged("Radifha", this.Radifha);
            }

            if (ForooshgahContext.SanadSettings.ForooshSeriali == true)
            {
                IEnumerable<IGrouping<dynamic, RadifFactorForoosh>> result =
                    this.Radifha.Where(radif => radif.MojoodiAnbar != null).ToList()
                    .GroupBy(radif => radif.MojoodiAnbar)
                    .Where(grouping => grouping.Count() > 1);

                if (result.Count() != 0)
                    this.SetPropertyError("Radifha", "سریال نمی تواند تکراری باشد");
                else if (
                    this.Radifha.Count(
                        radif => radif.Kala.Seriali == true &&
                            radif.MojoodiAnbar?.ShomarehSerial == null) != 0)
                    this.SetPropertyError("Radifha", "شماره سریال برای کالاهای سریال پذیر نمی تواند خالی باشد.");
                else
                    this.SetPropertyError("Radifha", null);
            }

            // A suspended invoice must not carry any receipt rows.
            if (this.SanadDaryaftPardakht != null && ((SanadDaryaftPardakht)this.SanadDaryaftPardakht).Radifha.Count != 0)
                this.SetPropertyError("Mandeh", "برای تعلیق هیچ پرداختی نباید وجود داشته باشد");
            else
                this.SetPropertyError("Mandeh", null);
        }

        #endregion Validation Methods

        /// <summary>
        /// Returns are offered only for an invoice with a state that is neither New nor Cancelled,
        /// and without a SanadMaliatID.
        /// </summary>
        public virtual bool BargashtAvailable
        {
            get
            {
                if (this.State == null ||
                    this.State == EntityState.New ||
                    this.State == EntityState.Cancelled ||
                    this.SanadMaliatID != null
                   )
                    return false;
                return true;
            }
        }

        /// <summary>
        /// Base values are computed first, and only the listed property names trigger
        /// recalculation. Mandeh subtracts direct settlement, order settlement and penalty from
        /// SarJam, while MandehKol leaves out direct settlement; for example, SarJam 1000,
        /// MablaghTasvieh 200, order 300 and penalty 50 give Mandeh 450 and MandehKol 650.
        /// </summary>
        protected override void CalculateProperties(string changedPropertyName)
        {
            if (this.DisableCalculateProperties)
                return;
            base.CalculateProperties(changedPropertyName);

            if (changedPropertyName == "SarJam" ||
                changedPropertyName == "MablaghTasvieh" ||
                changedPropertyName == "MablaghTasviehSefaresh" ||
                changedPropertyName == "Radifha" ||
                changedPropertyName == "JarimehDirkard"
               )
                this.Mandeh = this.SarJam -
                    this.MablaghTasvieh -
                    this.MablaghTasviehSefaresh -
                    JarimehDirkard;

            if (changedPropertyName == "SarJam" ||
                changedPropertyName == "MablaghTasviehSefaresh" ||
                changedPropertyName == "Radifha" ||
                changedPropertyName == "JarimehDirkard"
               )
                this.MandehKol = this.SarJam -
                    this.MablaghTasviehSefaresh -
                    JarimehDirkard;
        }

        /// <summary>
        /// Throws instead of recording a property error. A fixed discount may not exceed SarJam
        /// minus the order settlement and, when limits are on, may not exceed MaxTakhfif percent of
        /// MandehKol; a percentage discount is compared directly with MaxTakhfif.
        /// </summary>
        public virtual void ValidateTakhfif(bool isDarsadi, decimal takhfif)
        {
            base.ValidateTakhfif(isDarsadi, takhfif);
            if (!isDarsadi)
            {
                if (takhfif >
                    this.SarJam -
                    this.MablaghTasviehSefaresh)
                    throw new ApplicationException("تخفیف نمی تواند از سرجمع فاکتور بیشتر باشد.");
                if (ForooshgahContext.TakhfifUserSettings.ControlMaxTakhfif == true)
                {
                    // For example, MaxTakhfif 10 with MandehKol 650 allows at most 65, so a fixed
                    // discount of 70 throws.
                    decimal mablaghTakhfif = ((decimal)ForooshgahContext.TakhfifUserSettings.MaxTakhfif *
                        this.MandehKol) / 100;
                    if (takhfif > mablaghTakhfif)
                        throw new ApplicationException("مقدار تخفیف برای این کاربر مجاز نیست");
                }
            }
            else if (ForooshgahContext.TakhfifUserSettings.ControlMaxTakhfif == true)
            {
                if (takhfif > ForooshgahContext.TakhfifUserSettings.MaxTakhfif)
                    throw new ApplicationException("مقدار تخفیف برای این کاربر مجاز نیست");
            }
        }

        /// <summary>
        /// Each of these three flags is true only when its reference or amount is nonzero.
        /// </summary>
        public virtual bool ShomarehPishFactorMarjaAvailable
        {
            get
            {
                return this.ShomarehPishFactorMarja != 0;
            }
        }

        public virtual bool ShomarehSefareshMarjaAvailable
        {
            get
            {
                return this.ShomarehSefareshMarja != 0;
            }
        }

        public virtual bool MablaghTasviehSefareshAvailable
        {
            get
            {
                return this.MablaghTasviehSefaresh != 0;
            }
        }

        /// <summary>
        /// Association paths to load together with an invoice: the persisted rows with their item
        /// and unit, the customer and NoeForoosh.
        /// </summary>
        [FetchPath]
        public static List<string> GetFetchPath()
        {
            return new List<string>()
            {
                "PersistentRadifha",
                "Moshtari",
                "NoeForoosh",
                "PersistentRadifha.Kala",
                "PersistentRadifha.Vahed",
                "TarafMoghabel"
            };
        }
    }
}
