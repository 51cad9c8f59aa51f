/*
 * Models a sales order: it wraps the shared sales-document base with order status, reference
 * numbers and typed rows, and decides when payment, settlement, suspension and invoicing may run.
 * AfterCreation sets the type, an issued status and a default customer; BeforePersist seeds the
 * balance from the total; AfterConfirm confirms the attached receipt and can apply the customer's
 * open receipts to the balance. The many Available members combine the same tests (a customer, at
 * least one row, no zero unit price, an active fiscal period) in different mixes. Factor builds a
 * sales invoice from the stored copy of the order and then detaches that copy from the session.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using Forooshgah.SharedTypes;
using Mercury.Framework;
using System.ComponentModel.DataAnnotations;
using Mercury.Framework.NHibernateIntegration;
using NHibernate;
using NHibernate.Linq;
using Commons.Foundation;
using Commons.Reactive;
using Forooshgah.SharedRules;
using Mercury.Framework.NHibernateIntegration.Linq;
using System.Linq;

namespace Forooshgah
{
    [EntityInfo(Name = "Sefaresh")]
    public class Sefaresh : SanadForoosh, IFactor
    {
        private int _ShomarehPishFactorMarja;
        private VazeyatSefaresh? _AkharinVazeyatSefaresh;
        private decimal _DarsadJarimehTakhir;
        private decimal _MablaghPishDaryaft;
        /// <summary>
        /// Typed view of the base rows, built lazily by Radifha and fixed once set.
        /// </summary>
        private EList<RadifSefaresh> _Radifha;

        /// <summary>
        /// Alias of Moshtari; reads and writes go straight through, so both names always agree.
        /// </summary>
        [NotMapped]
        public virtual TarafHesab TarafMoghabel
        {
            get { return Moshtari; }
            set { Moshtari = value; }
        }

        [NotMapped]
        public virtual SanadDaryaftPardakht Tasvieh
        {
           get { return SanadDaryaftPardakht;}
            set
            {
                SanadDaryaftPardakht = value;
            }
        }

        [NotMapped]
        public virtual int ShomarehSanadMarja
        {
            get { return ShomarehPishFactorMarja; }
            set { ShomarehPishFactorMarja = value; }
        }

        public virtual int ShomarehFactorAsli { get; set; }

        public virtual DateTime? TarikhFactorAsli { get; set; }

        public virtual bool TaxSendStatus { get; set; }

        public virtual bool TaxCancelSendStatus { get; set; }

        public virtual bool EditMode { get; set; }

        public virtual bool Biroonbar { get; set; }

        /// <summary>
        /// این دستور برای تسویه ی نقدی استفاده می شود
        /// </summary>
        public virtual void TasviehNaghdi()
        {
            // The Daryaft returned by DaryaftNaghdi is dropped here; callers that need it must
            // call DaryaftNaghdi directly.
            DaryaftNaghdi();
        }

        /// <summary>
        /// این دستور برای دریافت غیرنقدی است
        /// </summary>
        public virtual SanadDaryaftPardakht TasviehGheyrNaghdi(bool ezafehVariziPardakhtShavad = false, bool beHesabShakhsEzafehShavad = false)
        {
            // Delegates to DaryaftGheyrNaghdi and returns its Daryaft as the base receipt type.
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

        /// <summary>
        /// Runs base validation, then validates every row and raises a Radifha collection change so
        /// row errors are refreshed; suspension is refused through a Mandeh error as soon as the
        /// attached receipt holds even one row, and the one-argument call in the other branch
        /// clears that error.
        /// </summary>
        public virtual void ValidateForTaligh()
        {
            base.Validate();
            if (Radifha.Count > 0)
            {
                Radifha.ForEach(radifFactorForoosh => radifFactorForoosh.Validate());
                OnCollectionChanged("Radifha", Radifha);
            }

            if (SanadDaryaftPardakht != null && SanadDaryaftPardakht.Radifha.Count != 0)
            {
                SetPropertyError("Mandeh", "برای تعلیق هیچ پرداختی نباید وجود داشته باشد");
            }
            else
            {
                SetPropertyError("Mandeh");
            }
        }

        public virtual bool TasviehBaChekAvailable
        {
            get
            {
                // Needs a customer other than the one with ID 1, at least one row, no row priced
                // zero and an active current fiscal period; for example, two rows priced 100 and 0
                // give false.
                return      !(Moshtari == null)
                        &&  Radifha.Count != 0 
                        &&  Radifha.Where(radif => radif.BahayeVahed == decimal.Zero).Count() == 0
                        &&  Moshtari.ID != 1
                        &&  ForooshgahContext.DorehMaliJariIsDorehMaliFaal();
            }
        }



        public virtual bool TasviehBaChekNazdSandooghAvailable
        {
            get
            {
                // Always false in this class.
                return false;
            }
        }

        public virtual bool TasviehBaCardAvailable
        {
            get
            {
                // Same tests as the cheque case, except that the customer with ID 1 is allowed
                // here.
                return !(Moshtari == null) && Radifha.Count != 0 && Radifha.Where(radif => radif.BahayeVahed == decimal.Zero).Count() == 0 && ForooshgahContext.DorehMaliJariIsDorehMaliFaal();
            }
        }

        public virtual bool TasviehBaElamiehVarizAvailable
        {
            get
            {
                // Same tests as the cheque case, including the exclusion of customer ID 1.
                return !(Moshtari == null) && Radifha.Count != 0 && Radifha.Where(radif => radif.BahayeVahed == decimal.Zero).Count() == 0 && Moshtari.ID != 1 && ForooshgahContext.DorehMaliJariIsDorehMaliFaal();
            }
        }

        public virtual bool TasviehNaghdAvailable
        {
            get { return DaryaftNaghdiAvailable(); }
        }

        [NotMapped]
        public virtual new bool AnyPropertyChanged
        {
            get { return base.AnyPropertyChanged; }
            set { base.AnyPropertyChanged = value; }
        }

        /// <summary>
        /// Zero in this class, so the matching term in BeforePersist always holds unless a subclass
        /// overrides it.
        /// </summary>
        public virtual decimal MablaghTasviehSefaresh => decimal.Zero;


        public virtual List<SanadTasvieh> AsnadTasviehSanadMarja { get;  }

        public virtual bool NesyehAvailable
        {
            get
            {
                // Credit sale is offered only while nothing is settled and no settlement date is
                // set, the customer is absent or not IsMotefaregheh, there is at least one row, no
                // row is priced zero and the current fiscal period is active.
                if (!(MablaghTasvieh == decimal.Zero
                    && (Moshtari == null || !Moshtari.IsMotefaregheh) && !TarikhTasvieh.HasValue && Radifha.Count != 0 &&
                    Radifha.Count(radif => radif.BahayeVahed == decimal.Zero) == 0 &&
                    ForooshgahContext.DorehMaliJariIsDorehMaliFaal()))
                    return false;
                return true;
            }
        }

        public virtual bool TalighAvailable
        {
            get
            {
                // The row-count test sits outside the negation, so an order with no rows is never
                // suspendable; otherwise it needs a zero settled amount, no receipt or an empty
                // one, an active fiscal period and a customer.
                if (!(MablaghTasvieh == decimal.Zero && (SanadDaryaftPardakht == null || SanadDaryaftPardakht.Radifha.Count == 0) && ForooshgahContext.DorehMaliJariIsDorehMaliFaal() && Moshtari != null) || Radifha.Count == 0)
                    return false;
                return true;
            }
           
        }

        public virtual bool IsEtebari { get; set; }

        public override void BeforePersist()
        {
            base.BeforePersist();

            // Seeds the balance from the total while an unsettled order still has zero Mandeh:
            // SarJam 500, MablaghTasvieh 0 and Mandeh 0 give Mandeh 500. A nonzero Mandeh or
            // FactorShodeh status leaves it untouched.
            if (MablaghTasvieh == decimal.Zero && MablaghTasviehSefaresh == decimal.Zero && Mandeh == decimal.Zero &&
                AkharinVazeyatSefaresh != VazeyatSefaresh.FactorShodeh)
                Mandeh = SarJam;
        }

        ///<summary>تمهیدات پس از تایید سفارش</summary>
        public override void AfterConfirm()
        {
            // The receipt is confirmed when its total is nonzero, or when it is at least SarJam,
            // which also admits a zero total on a zero order; SanadKala is pointed at this order
            // before Confirm runs.
            if ((SanadDaryaftPardakht != null) && (SanadDaryaftPardakht.Majmoo >= SarJam || SanadDaryaftPardakht.Majmoo != decimal.Zero))
            {
                SanadDaryaftPardakht.SanadKala = this;
                SanadDaryaftPardakht.Confirm();
            }

            // The automatic offset runs only when a receipt is attached, its
            // KasrAzTalabAutomatically flag is set and its total is below SarJam.
            if ((SanadDaryaftPardakht != null) && ((Daryaft) SanadDaryaftPardakht).KasrAzTalabAutomatically &&
                ((SanadDaryaftPardakht == null) || ((SanadDaryaftPardakht != null) && (SanadDaryaftPardakht.Majmoo < SarJam))))
            {
                // Collects every receipt of type Daryaft for this customer that still has an
                // unused balance, materialised into a list before any settlement is created.
                var daryafts = ForooshgahContext.Daryaft
                    .Where(daryaft => daryaft.NoeSanad == Forooshgah.NoeSanad.Daryaft)
                    .Where(daryaft => daryaft.TarafMoghabelID == MoshtariID)
                    .Where(daryaft => daryaft.Mandeh != 0).ToList();
                daryafts.ForEach(daryaft =>
                    {
                        // Mandeh is read again on each pass, so if confirmed settlements lower it
                        // to zero, the remaining receipts are skipped.
                        if (Mandeh != decimal.Zero)
                        {
                            // Settles the smaller of the two balances: an order Mandeh of 300 with
                            // a receipt balance of 200 settles 200, and with a receipt balance of
                            // 500 it settles 300.
                            var maghdarees = daryaft.Mandeh >= Mandeh ? Mandeh : daryaft.Mandeh;

                            var tasvieh = daryaft.CreateSanadTasvieh(maghdarees, this, Sandooghdar, Moshtari);
                            // Each settlement is marked Generated and confirmed at once, using
                            // this order's Sandooghdar and Moshtari.
                            tasvieh.Generated = true;
                            tasvieh.Confirm();
                        }
                    });
            }
        }

        /// <summary>
        /// تمهیدات لازم پس از ایجاد سند به صورت پیش فرض
        /// </summary>
        public override void AfterCreation()
        {
            // Base defaults run first, then the order type, issued status and default
            // natural-person customer are set.
            base.AfterCreation();
            NoeSanad = Forooshgah.NoeSanad.Sefaresh;
            AkharinVazeyatSefaresh = VazeyatSefaresh.SaderShodeh;

            Moshtari = ForooshgahContext.DefaultShakhsHaghighi.GetResult();
        }


        /// <summary>
        /// گرفتن آخرین شماره برای سند
        /// </summary>
        public override int GetAkharinShomareh(SanadStates sanadStates)
        {
            // With daily reset on, the query only looks at Sefaresh documents dated on this
            // order's day, so in effect the counter is reset when none exists yet for that day: to
            // AzShomarehSanad (say 1000) when a manual range is set, otherwise to 0. Tarikh must
            // have a value here.
            if (ForooshgahContext.SanadSettings.ResetShomarehSanad == true)
            {
                //در صورتی که سند جدید از روز تغییر نکرده باشد باید شماره را ادامه دهیم
                var lastDayOfSefaresh = ForooshgahContext.Sanad.Where(sanad =>  sanad.Type == "Sefaresh" && sanad.Tarikh.Value.Date == Tarikh.Value.Date).Max(foroosh => foroosh.Tarikh);
                if ((lastDayOfSefaresh == null) || ((lastDayOfSefaresh != null) && (lastDayOfSefaresh.Value.Date != Tarikh.Value.Date)))
                {
                    SetAkharinShomareh(sanadStates,
                        ForooshgahContext.ShomarehSanadSettings.ManualRange == true
                            ? ForooshgahContext.ShomarehSanadSettings.AzShomarehSanad
                            : 0);
                }
            }
            // Returns the order counter from sanadStates, after any reset above.
            return sanadStates.AkharinShomarehSefaresh;
        }

        /// <summary>مشخص کردن آخرین شماره برای سند</summary>
        public override void SetAkharinShomareh(SanadStates sanadStates, int value)
        {
            sanadStates.AkharinShomarehSefaresh = value;
        }

        /// <summary>کپی تخفیف های فاکتور به فاکتور فروش</summary>
        protected virtual void CopyTakhfifha(RadifFactorForoosh target, RadifSefaresh source)
        {
            // Loads the discounts recorded for the source row and adds a fresh, initialised
            // RadifTakhfif to the target row for each, copying only the discount type and amount,
            // so the invoice row gets its own discount records.
            List<RadifTakhfif> Takhfifha = ForooshgahContext.RadifTakhfif(ID).Where(radifTakhfif => radifTakhfif.RadifSanadForooshID == source.ID).ToList();

            Takhfifha.ForEach(radifSource =>
            {
                RadifTakhfif newTakhfif = new RadifTakhfif();
                newTakhfif.Initialize();
                newTakhfif.TakhfifKala = radifSource.TakhfifKala;
                newTakhfif.MablaghTakhfif = radifSource.MablaghTakhfif;
                target.Takhfifha.Add(newTakhfif);
            });
        }
       
        /// <summary>
        /// این دستور برای دریافت نقدی است
        /// </summary>
        [Command(CommandContext.Form, PreAction = CommandPreAction.Confirm ,ReactiveEnabled = true, SaveReturnValue = true, ConfirmReturnValue = true)]
        public virtual Daryaft DaryaftNaghdi()
        {
            // Passes the order's customer to DaryaftNaghdiFunc and casts the result to Daryaft.
            return (Daryaft)DaryaftNaghdiFunc(this.Moshtari);
        }
        
        /// <summary>
        /// این دستور برای دریافت غیرنقدی است
        /// </summary>
        [Command(CommandContext.Form, PreAction = CommandPreAction.Confirm ,ReactiveEnabled=true)]
        public virtual Daryaft DaryaftGheyrNaghdi()
        {
            return DaryaftGheyrNaghdiFunc(this.Moshtari);
        }

        /// <summary>
        /// این دستور برای تسویه گروهی است
        /// </summary>
        [Command]
        public static SanadTasvieh TasviehGoroohi(IEnumerable sanads)
        {
            // Static, so it works on any collection of documents passed in, and delegates straight
            // to SanadKala.TasviehGoroohiFunc.
            return SanadKala.TasviehGoroohiFunc(sanads);
        }

        /// <summary>
        /// این دستور برای دریافت نقدی است
        /// </summary>
        public virtual bool DaryaftNaghdiAvailable()
        {
            return DaryaftAllowed();
        }
        
        /// <summary>
        /// این دستور برای دریافت غیرنقدی است
        /// </summary>
        public virtual bool DaryaftGheyrNaghdiAvailable()
        {
            return DaryaftGheyrNaghdiAllowed();
        }

        /// <summary>دریافت نقد در صورتی مجاز است که تعداد ردیف ها بزرگتر صفر باشند همچنین
        /// بهای واحد هیچ یک از ردیف ها صفر نباشد
        /// همچنین می بایست 
        /// دوره مالی جاری فعال باشد
        /// </summary>
        private bool DaryaftAllowed()
        {
            // Unlike DaryaftGheyrNaghdiAllowed, a cash receipt does not require a customer; it
            // needs at least one row, no row priced zero and an active fiscal period.
            if (!(Radifha.Count != 0 && Radifha.Where(radif => radif.BahayeVahed == decimal.Zero).Count() == 0 && ForooshgahContext.DorehMaliJariIsDorehMaliFaal()))
                return false;
            return true;
        }

        private bool DaryaftGheyrNaghdiAllowed()
        {
            if (!(Moshtari != null && Radifha.Count != 0 && Radifha.Where(radif => radif.BahayeVahed == decimal.Zero).Count() == 0 && ForooshgahContext.DorehMaliJariIsDorehMaliFaal()))
                return false;
            return true;
        }

         public virtual bool IsDeletable()
        {
            // Only an unconfirmed order, with no ConfirmDate, may be deleted.
            if (ConfirmDate == null)
                return true;
            return false;
        }

        public virtual Sefaresh SetBahayeVahed()
        {
            // Reprices every row from the order's NoeForoosh and the row's Kala, then has the row
            // recalculate its NoeForoosh-dependent properties; returns this for chaining.
            Radifha.ForEach(radifSanad =>
            {
                radifSanad.BahayeVahed = SetBahayeVahedBaseOnNoeForoosh(NoeForoosh, radifSanad.Kala);
                radifSanad.CallCalculateProperties("NoeForoosh");
            });
            return this;
        }
        
        public override void Validate()
        {
            base.Validate();

            // Rows are revalidated only when the receipt covers the total and the
            // automatic-invoice setting is on; for example, a Majmoo of 1000 against a SarJam of
            // 1000 qualifies, while 900 does not.
            if (Radifha.Count > 0 && (SanadDaryaftPardakht != null && SanadDaryaftPardakht.Majmoo >= SarJam) && ForooshgahContext.SanadSettings.AutomaticFactorWhenSefareshIsTasviehShodeh == true)
            {
                Radifha.ForEach(radifSefaresh => radifSefaresh.Validate());
                OnCollectionChanged("Radifha", Radifha);
            }


            // Moshtari is checked only when a receipt exists and a customer is set. A walk-in
            // customer must pay at least the remaining balance, and an empty receipt counts as
            // paying nothing.
            if ((SanadDaryaftPardakht != null && Moshtari != null && Moshtari.IsMotefaregheh) && (SanadDaryaftPardakht.Radifha.Count == 0 || (SanadDaryaftPardakht.Majmoo < Mandeh)))
                SetPropertyError("Mandeh", "مبلغ دریافتی از مشتری متفرقه نمی تواند از مانده فاکتور کمتر باشد");
            else
                SetPropertyError("Mandeh");
        }

        public virtual bool FactorAvailable
        {
            get
            {
                // Invoicing is blocked for a missing, unspecified or removed state, when a
                // SanadMaliatID is set, or once the order is FactorShodeh or TasviehShodeh.
                return !(State == null ||
                    State == EntityState.Unspecified ||
                    State == EntityState.Removed ||
                    SanadMaliatID != null ||
                    AkharinVazeyatSefaresh == VazeyatSefaresh.FactorShodeh ||
                    AkharinVazeyatSefaresh == VazeyatSefaresh.TasviehShodeh);
            }
        }

        [Command]
        public virtual FactorForoosh Factor()
        {
            // Reloads the stored order by ID; that copy is handed to Copy and evicted afterwards.
            var SefareshDB = ForooshgahContext.Sefaresh.SingleOrDefault(sefaresh => sefaresh.ID == ID);
            FactorForoosh forooshEntity = new FactorForoosh();
            // The new invoice gets its creation defaults before the order's reference, table
            // number and rows are written onto it.
            forooshEntity.AfterCreation();
            forooshEntity.ShomarehSefareshMarja = ID;
            forooshEntity.ShomarehMiz = ShomarehMiz;
            this.Copy<RadifSefaresh, RadifFactorForoosh>(forooshEntity, SefareshDB, delegate(RadifSefaresh source, RadifFactorForoosh dest)
            {
                // Each invoice row keeps the ordered quantity twice, as MeghdarDarSefaresh and as
                // Meghdar, plus the unit price and copies of the row discounts.
                dest.MeghdarDarSefaresh = source.Meghdar;
                dest.Meghdar = source.Meghdar;
                dest.BahayeVahed = source.BahayeVahed;
                CopyTakhfifha(dest, source);
            });
            // Carries the amount already settled on the order into the invoice.
            forooshEntity.MablaghTasviehSefaresh = MablaghTasvieh;

            // Evicts the reloaded order, its rows and their Kala from the handler's session, so
            // NHibernate no longer tracks changes to them there.
            if (MercuryContext.Persistence)
            {
                using (SessionHandler sessionHandler = new SessionHandler())
                {
                    foreach (RadifSefaresh item in SefareshDB.Radifha)
                    {
                        sessionHandler.Session.Evict(item.Kala);
                        sessionHandler.Session.Evict(item);
                    }
                    sessionHandler.Session.Evict(SefareshDB);
                }
            }

            return forooshEntity;
        }

        public virtual int ShomarehSefareshMarja { get; set; }

        [EntityPropertyInfo(Name = "ShomarehPishFactorMarja")]
        public virtual int ShomarehPishFactorMarja
        {
            	get { return this._ShomarehPishFactorMarja; }
            	set
            	{
                    object oldValue = _ShomarehPishFactorMarja;
                    this._ShomarehPishFactorMarja = value;
                    OnPropertyChanged("ShomarehPishFactorMarja", oldValue, value);
            		}
        }

        [EntityPropertyInfo(Name = "AkharinVazeyatSefaresh")]
        public virtual VazeyatSefaresh? AkharinVazeyatSefaresh
        {
            	get { return this._AkharinVazeyatSefaresh; }
            	set
            	{
                    object oldValue = _AkharinVazeyatSefaresh;
                    this._AkharinVazeyatSefaresh = value;
                    OnPropertyChanged("AkharinVazeyatSefaresh", oldValue, value);
            		}
        }

        [EntityPropertyInfo(Name = "DarsadJarimehTakhir")]
        public virtual decimal DarsadJarimehTakhir
        {
            	get { return this._DarsadJarimehTakhir; }
            	set
            	{
                    object oldValue = _DarsadJarimehTakhir;
                    this._DarsadJarimehTakhir = value;
                    OnPropertyChanged("DarsadJarimehTakhir", oldValue, value);
            		}
        }

        [EntityPropertyInfo(Name = "MablaghPishDaryaft")]
        public virtual decimal MablaghPishDaryaft
        {
            	get { return this._MablaghPishDaryaft; }
            	set
            	{
                    object oldValue = _MablaghPishDaryaft;
                    this._MablaghPishDaryaft = value;
                    OnPropertyChanged("MablaghPishDaryaft", oldValue, value);
            		}
        }
        
        public virtual EList<RadifSefaresh> Radifha {
        	get {
        		// Built on first read as a typed cast of base.Radifha, then cached.
        		if (_Radifha == null)
        			_Radifha = base.Radifha.Cast<RadifSefaresh>(true);
        		return _Radifha;
        	}
        	set {
        		// Assignment works only while nothing is cached, so it fails after the first read
        		// as well as after an earlier set.
        		if (_Radifha != null)
        			throw new System.ApplicationException("This property isn't updatable after initialization");
        		_Radifha = value;
        		// Pushes the same list to the base as RadifSanadForoosh so that base-class code
        		// sees these rows.
        		base.Radifha = _Radifha.OfType<RadifSanadForoosh>(false);
                OnCollectionChanged("Radifha", Radifha);
        	}
        }

        public virtual bool BargashtAvailable
        {
            get;
        }

        /// <summary>
        /// As elsewhere, zero or null means unset, so a 0 percent penalty reads as unavailable.
        /// </summary>
        public virtual bool ShomarehPishFactorMarjaAvailable { get { return  (ShomarehPishFactorMarja) != 0; } }
        public virtual bool AkharinVazeyatSefareshAvailable { get { return  AkharinVazeyatSefaresh.HasValue; } }
        public virtual bool DarsadJarimehTakhirAvailable { get { return  (DarsadJarimehTakhir) != (0); } }
        public virtual bool MablaghPishDaryaftAvailable { get { return  (MablaghPishDaryaft) != (0); } }
    }
}
