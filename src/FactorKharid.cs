/*
 * Models a purchase invoice (FactorKharid) that extends SanadKharid: its rows, its payment
 * document, the availability flags the UI reads and the commands it runs. On confirmation it
 * confirms any non-zero payment document and then updates each row's Kala: purchase price,
 * currency, stock and average and last purchase price. Stock is counted either per quantity or per
 * serial, depending on ForooshGahContext.SanadSettings.ForooshSeriali. That setting also drives
 * the serial checks in Validate and ValidateForTaligh, and the saving of serial records in
 * BeforeSave for new invoices. Document numbering can restart on the first invoice of each day,
 * and Odat builds a return document (OdatKharid) from this invoice.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Commons.Database;
using Mercury.Framework;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Commons.Foundation;
using Commons.Reactive;

namespace Forooshgah
{
    [EntityInfo(Name = "FactorKharid")]
    public class FactorKharid : SanadKharid, IFactor
    {
        /// <summary>
        /// Backing store for ShomarehFactorAsli; the property setter raises a change notification
        /// with the old and new value.
        /// </summary>
        private int _ShomarehFactorAsli;
        /// <summary>
        /// Typed cache over base.Radifha, built on first read of Radifha; once it is non-null, the
        /// Radifha setter throws.
        /// </summary>
        private EList<RadifFactorKharid> _Radifha;

        #region Unmapped-Properties

        /// <summary>
        /// Exposes TaminKonandeh under this name; reads and writes go straight through to it.
        /// </summary>
        [NotMapped]
        public virtual TarafHesab TarafMoghabel
        {
            get { return TaminKonandeh; }
            set { TaminKonandeh = value; }
        }

        /// <summary>
        /// Exposes SanadDaryaftPardakht under this name; reads and writes go straight through to
        /// it.
        /// </summary>
        [NotMapped]
        public virtual SanadDaryaftPardakht Tasvieh
        {
            get { return this.SanadDaryaftPardakht; }
            set { this.SanadDaryaftPardakht = value; }
        }

        /// <summary>
        /// Always reads Int32.MinValue and throws NotSupportedException on write.
        /// </summary>
        [NotMapped]
        public virtual int ShomarehSanadMarja
        {
            get { return Int32.MinValue; }
            set { throw new NotSupportedException(); }
        }

        /// <summary>
        /// Hides the base member only to add NotMapped; the value itself lives in the base class.
        /// </summary>
        [NotMapped]
        public new virtual bool AnyPropertyChanged
        {
            get { return base.AnyPropertyChanged; }
            set { base.AnyPropertyChanged = value; }
        }

        #endregion

        #region Values

        public virtual decimal MablaghPishDaryaft { get; set; }

        public virtual int ShomarehSefareshMarja { get; set; }

        public virtual bool TaxSendStatus { get; set; }

        public virtual bool TaxCancelSendStatus { get; set; }

        /// <summary>
        /// Always 0 for a purchase invoice.
        /// </summary>
        public virtual decimal MablaghTasviehSefaresh
        {
            get { return 0; }
        }

        public virtual DateTime? TarikhTahvil { get; set; }

        public virtual decimal DarsadJarimehTakhir { get; set; }

        public virtual decimal JarimehDirkard { get; set; }

        public virtual List<SanadTasvieh> AsnadTasviehSanadMarja { get; }

        public virtual string ShomarehMaliati { get; set; }

        public virtual string CodeZedeJal { get; set; }

        public virtual long SerialSanadForShomarehMaliati { get; set; }

        public virtual bool EditMode { get; set; }

        public virtual bool? DarEntezarPardakht { get; set; }

        public virtual bool Biroonbar { get; set; }

        public virtual bool IsEtebari { get; set; }

        public new virtual EList<RadifFactorKharid> Radifha
        {
            // The first read wraps base.Radifha as RadifFactorKharid and caches the wrapper, so
            // later reads return the same object.
            get
            {
                if (_Radifha == null)
                    _Radifha = base.Radifha.Cast<RadifFactorKharid>(true);
                return _Radifha;
            }
            set
            {
                // Assignment is allowed only while the cache is null; any earlier read of Radifha
                // fills the cache, and an assignment after that throws.
                if (_Radifha != null)
                    throw new ApplicationException("This property isn't updatable after initialization");
                _Radifha = value;
                // Keeps the base collection in step by giving it a RadifSanadKala view of the new
                // list, then notifies listeners of the collection change.
                base.Radifha = _Radifha.OfType<RadifSanadKala>(false);
                OnCollectionChanged(nameof(Radifha), Radifha);
            }
        }

        #endregion

        #region Readonlies

        public virtual void TasviehNaghdi()
        {
            PardakhtNaghdi();
        }

        /// <summary>
        /// Delegates to PardakhtGheyrNaghdi and returns its Pardakht.
        /// </summary>
        public virtual SanadDaryaftPardakht TasviehGheyrNaghdi(bool ezafehVariziPardakhtShavad = false, bool beHesabShakhsEzafehShavad = false)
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

        /// <summary>
        /// True only with a supplier that is not IsMotefaregheh, no TarikhTasvieh, at least one
        /// row, and no row with a zero BahayeVahed or Meghdar.
        /// </summary>
        public virtual bool NesyehAvailable => TaminKonandeh != null && !TaminKonandeh.IsMotefaregheh && !TarikhTasvieh.HasValue
                                               && Radifha.Count != 0 && Radifha.Where(radifha => radifha.BahayeVahed == 0).Count() == 0
                                               && Radifha.Where(radifha => radifha.Meghdar == 0).Count() == 0;

        /// <summary>
        /// True only when State is set and is neither Added nor Unchanged, and no SanadMaliatID is
        /// set.
        /// </summary>
        public virtual bool BargashtAvailable => State.HasValue && State != EntityState.Added && State != EntityState.Unchanged && !SanadMaliatID.HasValue;

        public virtual bool FactorAvailable { get; }

        [EntityPropertyInfo(Name = "ShomarehFactorAsli")]
        public virtual int ShomarehFactorAsli
        {
            get { return _ShomarehFactorAsli; }
            set
            {
                object oldValue = _ShomarehFactorAsli;
                _ShomarehFactorAsli = value;
                OnPropertyChanged(nameof(ShomarehFactorAsli), oldValue, value);
            }
        }

        public virtual bool ShomarehFactorAsliAvailable
        {
            get { return ShomarehFactorAsli != 0; }
        }

        /// <summary>
        /// Needs an unsettled invoice (no TarikhTasvieh), a supplier, and at least one row, with no
        /// row at a zero unit price; it is also false for the supplier whose ID is 2.
        /// </summary>
        public virtual bool TasviehBaChekAvailable => !TarikhTasvieh.HasValue
                                                      && TaminKonandeh != null && Radifha.Count != 0
                                                      && Radifha.Where(radif => radif.BahayeVahed == 0).Count() == 0 && TaminKonandeh.ID != 2;

        /// <summary>
        /// Same conditions as TasviehBaChekAvailable.
        /// </summary>
        public virtual bool TasviehBaChekNazdSandooghAvailable => !TarikhTasvieh.HasValue
                                                                  && TaminKonandeh != null && Radifha.Count != 0
                                                                  && Radifha.Where(radif => radif.BahayeVahed == 0).Count() == 0 && TaminKonandeh.ID != 2;

        public virtual bool TasviehBaCardAvailable
        {
            get { return false; }
        }

        /// <summary>
        /// Same as TasviehBaChekAvailable without the supplier ID check.
        /// </summary>
        public virtual bool TasviehBaElamiehVarizAvailable => !TarikhTasvieh.HasValue
                                                              && TaminKonandeh != null && Radifha.Count != 0
                                                              && Radifha.Where(radif => radif.BahayeVahed == 0).Count() == 0;

        public virtual bool TasviehNaghdAvailable => PardakhtNaghdiAvailable();

        /// <summary>
        /// Suspension needs a payment document that is absent or has no rows, the current fiscal
        /// period being the active one, a supplier, and at least one row.
        /// </summary>
        public virtual bool TalighAvailable => (SanadDaryaftPardakht == null || SanadDaryaftPardakht.Radifha.Count == 0)
                                               && ForooshgahContext.DorehMaliJariIsDorehMaliFaal()
                                               && TaminKonandeh != null && Radifha.Count != 0;

        #endregion

        #region Overrides

        public override void AfterCreation()
        {
            base.AfterCreation();
            // Set after the base initialization so that the invoice's NoeSanad is the last value
            // written.
            this.NoeSanad = Forooshgah.NoeSanad.FactorKharid;
        }

        public override void AfterConfirm()
        {
            // A payment document with a zero total is skipped. Otherwise it is linked back to this
            // invoice before its own Confirm runs.
            if (this.SanadDaryaftPardakht != null && this.SanadDaryaftPardakht.Majmoo != 0)
            {
                this.SanadDaryaftPardakht.SanadKala = this;
                SanadDaryaftPardakht.Confirm();
            }

            UpdateMaster(this, (kala, radifSanad) =>
            {
                // The sale price is read from the in-memory Kala before any reload and written
                // back onto the reloaded copy, so it survives the eviction below.
                decimal gheymatForoosh = kala.GheymatForoosh;
                if (MercuryContext.Persistence)
                {
                    // With persistence on, the session's copy is evicted and a fresh Kala is
                    // loaded by ID, and every later update in this callback goes to that fresh
                    // copy.
                    SessionHandler.Run(s => s.Evict(kala));
                    OnRelatedEntityEvicted(kala);
                    kala = ForooshgahContext.Kala.First(k => k.ID == kala.ID);
                }
                // The row's unit price becomes the item's current price, and the invoice currency
                // becomes its last currency.
                kala.Gheymat = radifSanad.BahayeVahed;
                kala.GheymatForoosh = gheymatForoosh;
                kala.AkharinArz = Arz;
                // ForooshSeriali is a nullable flag. False adds plain stock and true adds serial
                // stock, the latter only for rows with a MojoodiAnbar. Null runs neither branch.
                bool serialiBudan = ForooshgahContext.SanadSettings.ForooshSeriali == false;
                if (serialiBudan)
                    SanadKala.IncreaseMojoodi(kala, radifSanad.Sanad.GetType(), radifSanad.Meghdar, Anbar);
                if (ForooshgahContext.SanadSettings.ForooshSeriali == true && radifSanad.MojoodiAnbar != null)
                    SanadKala.IncreaseMojoodiInSerial(kala, radifSanad.Sanad.GetType(), radifSanad.Meghdar, radifSanad.MojoodiAnbar.ID, Anbar);
                // Average and last purchase price are updated after the stock change, and the
                // change event is raised last.
                SanadKala.MianginGheymatKharid(kala, radifSanad);
                AkharinGheymatKharid(kala, radifSanad);
                OnRelatedEntityChanged(kala);
            });
        }
        private void SaveSerial()
        {
            Radifha.ForEach(radif =>
            {
                var mojoodiAnbar = radif.MojoodiAnbar;
                if (mojoodiAnbar == null) return;
                mojoodiAnbar.Save();
            });
        }

        #endregion

        #region Commands

        [Command(CommandContext.Management)]
        public virtual OdatKharid Odat()
        {
            // With persistence on, the invoice is reloaded from the store by ID; otherwise this
            // instance is used as the source.
            FactorKharid factorKharid = MercuryContext.Persistence
                                      ? ForooshgahContext.FactorKharid.SingleOrDefault(factor => factor.ID == ID)
                                      : this;

            OdatKharid odat = new OdatKharid();
            odat.AfterCreation();
            // Each invoice row becomes a return row, and its Meghdar is kept as
            // MeghdarDarFactorKharid; the new document references this invoice through
            // ShomarehFactorKharidMarja.
            this.Copy<RadifFactorKharid, RadifOdatKharid>(odat, factorKharid, (source, target) => target.MeghdarDarFactorKharid = source.Meghdar);
            odat.ShomarehFactorKharidMarja = this.ID;

            if (MercuryContext.Persistence)
            {
                using (SessionHandler sess = new SessionHandler())
                {
                    // Evicts each row's Kala, each row and then the invoice, so the copies loaded
                    // for the return are no longer tracked by the session.
                    foreach (var radif in factorKharid.Radifha)
                    {
                        sess.Session.Evict(radif.Kala);
                        sess.Session.Evict(radif);
                    }
                    sess.Session.Evict(factorKharid);
                }
            }

            return odat;
        }

        [Command(CommandContext.Sanad, PreAction = CommandPreAction.Validate, ReactiveEnabled = true)]
        public virtual Pardakht PardakhtNaghdi()
        {
            return (Pardakht)PardakhtNaghdiFunc(TaminKonandeh);
        }

        [Command(CommandContext.Sanad, PreAction = CommandPreAction.Validate, ReactiveEnabled = true)]
        public virtual Pardakht PardakhtGheyrNaghdi()
        {
            return PardakhtGheyrNaghdiFunc(TaminKonandeh);
        }

        [Command(CommandContext.Management)]
        public static SanadTasvieh TasviehGoroohi(System.Collections.IEnumerable sanads)
        {
            return TasviehGoroohiFunc(sanads);
        }

        #endregion

        #region Methods

        public virtual bool PardakhtNaghdiAvailable()
        {
            // The conditional operator binds after every ||, so this is false if any test holds: a
            // settlement date is set, there are no rows, any row has a zero price or quantity, or
            // the active fiscal period is not current. Example: rows with Meghdar 3 and 0 give
            // false.
            return TarikhTasvieh.HasValue || Radifha.Count == 0 || Radifha.Where(radifha => radifha.BahayeVahed == 0 || radifha.Meghdar == 0).Count() != 0
                   || !ForooshgahContext.DorehMaliJariIsDorehMaliFaal() ? false : true;
        }

        public virtual bool PardakhtGheyrNaghdiAvailable()
        {
            // Same as PardakhtNaghdiAvailable, with the extra requirement that a supplier is set.
            return TarikhTasvieh.HasValue || TaminKonandeh == null || Radifha.Count == 0 || Radifha.Where(radifha => radifha.BahayeVahed == 0 || radifha.Meghdar == 0).Count() != 0
                   || !ForooshgahContext.DorehMaliJariIsDorehMaliFaal() ? false : true;
        }

        public override TList<string, System.Collections.IEnumerable> GetPreviewLists()
        {
            var list = new TList<string, System.Collections.IEnumerable>();
            // The single preview list holds DaryaftPardakhts under the given label.
            list.Add("اسناد دریافت / پرداخت", DaryaftPardakhts);
            return list;
        }

        [Command(CommandContext.Sanad, ReactiveEnabled = true, PostAction = CommandPostAction.ExecuteChildNode, ChildNodeName = "دریافت پرداخت")]
        public virtual void AsnadDaryaftPardakht() { }

        #endregion

        #region Counter

        public override int GetAkharinShomareh(SanadStates sanadStates)
        {
            // With daily reset on, the counter restarts only when no stored FactorKharid shares
            // this invoice's date. In that case Max over an empty set is null, and null differs
            // from the date. The counter then restarts at AzShomarehSanad under ManualRange,
            // otherwise at 0.
            if (ForooshgahContext.SanadSettings.ResetShomarehSanad == true)
            {
                if (ForooshgahContext.Sanad.Where(sanad => sanad.Type == "FactorKharid" && sanad.Tarikh.Value.Date == Tarikh.Value.Date).Max(kharid => kharid.Tarikh)?.Date != Tarikh.Value.Date)
                {
                    SetAkharinShomareh(sanadStates, ForooshgahContext.ShomarehSanadSettings.ManualRange == true ? ForooshgahContext.ShomarehSanadSettings.AzShomarehSanad : 0);
                }

            }
            // Returns the stored counter, which is the reset value if the branch above just ran.
            return sanadStates.AkharinShomarehFactorKharid;
        }

        public override void SetAkharinShomareh(SanadStates sanadStates, int value)
        {
            sanadStates.AkharinShomarehFactorKharid = value;
        }

        #endregion

        #region Validatinos

        public override void Validate()
        {
            base.Validate();

            // Each row validates itself first; the collection-changed event then lets bound views
            // pick up the row errors.
            if (Radifha.Count != 0)
            {
                Radifha.ForEach(radifFactorKharid => radifFactorKharid.Validate());
                OnCollectionChanged(nameof(Radifha), Radifha);
            }

            if (ForooshgahContext.SanadSettings.ForooshSeriali == true)
            {
                // Rows with a serial record are grouped by (serial number, KalaID). Any group of
                // two or more counts as a duplicate, for example two rows of the same Kala with
                // the same serial.
                var tekrariha =
                    Radifha.Where(radif => radif.MojoodiAnbar != null)
                        .ToList()
                        .GroupBy(radif => new
                        {
                            radif.MojoodiAnbar.ShomarehSerial,
                            radif.KalaID
                        }).Where(grouping => grouping.Count() > 1);
                // Only the first failing serial check sets the Radifha error: duplicates within
                // the invoice, then serials already in stored MojoodiAnbar for that Kala, then
                // serial items with no serial. The error is cleared only when all three pass.
                if (tekrariha.Count() != 0)
                    SetPropertyError(nameof(Radifha), "سریال نمی تواند تکراری باشد");

                else if (Radifha.Where(radif => radif.MojoodiAnbar != null).Count(radif => ForooshgahContext.MojoodiAnbar
                                                                                                        .Count(serial => serial.Kala.ID == radif.KalaID && serial.ShomarehSerial == radif.MojoodiAnbar.ShomarehSerial) != 0) != 0)
                    SetPropertyError(nameof(Radifha), "شماره سریال قبلاً ثبت شده است");

                else if (Radifha.Count(radif => radif.Kala.Seriali == true && radif.MojoodiAnbar?.ShomarehSerial == null) != 0)
                    SetPropertyError(nameof(Radifha), "شماره سریال برای کالاهای سریال پذیر نمی تواند خالی باشد.");

                else
                    SetPropertyError(nameof(Radifha), null);
            }

            // A miscellaneous supplier must be paid in full. An empty payment document, or one
            // whose total is below the remaining amount, is rejected. With no supplier set, this
            // rule does not apply.
            if (SanadDaryaftPardakht != null && TaminKonandeh != null && TaminKonandeh.IsMotefaregheh && (SanadDaryaftPardakht.Radifha.Count == 0 || SanadDaryaftPardakht.Majmoo < Mandeh))
                SetPropertyError(nameof(Mandeh), "مبلغ پرداختی به تامین کننده متفرقه نمی تواند از مانده فاکتور کمتر باشد");
            else SetPropertyError(nameof(Mandeh), null);
        }

        /// <summary>
        /// Repeats the checks in Validate, but replaces the full-payment rule with a check that no
        /// payment rows exist.
        /// </summary>
        public virtual void ValidateForTaligh()
        {
            base.Validate();

            if (Radifha.Count != 0)
            {
                Radifha.ForEach(radifFactorKharid => radifFactorKharid.Validate());
                OnCollectionChanged(nameof(Radifha), Radifha);
            }

            if (ForooshgahContext.SanadSettings.ForooshSeriali == true)
            {
                var tekrariha =
                    Radifha.Where(radif => radif.MojoodiAnbar != null)
                        .ToList()
                        .GroupBy(radif => new
                        {
                            radif.MojoodiAnbar.ShomarehSerial,
                            radif.KalaID
                        }).Where(grouping => grouping.Count() > 1);
                if (tekrariha.Count() != 0)
                    SetPropertyError(nameof(Radifha), "سریال نمی تواند تکراری باشد");

                else if (Radifha.Where(radif => radif.MojoodiAnbar != null).Count(radif => ForooshgahContext.MojoodiAnbar
                                                                                                        .Count(mojoodiAnbar => mojoodiAnbar.Kala.ID == radif.KalaID && mojoodiAnbar.ShomarehSerial == radif.MojoodiAnbar.ShomarehSerial) != 0) != 0)
                    SetPropertyError(nameof(Radifha), "شماره سریال قبلاً ثبت شده است");

                else if (Radifha.Count(radif => radif.Kala.Seriali == true && radif.MojoodiAnbar?.ShomarehSerial == null) != 0)
                    SetPropertyError(nameof(Radifha), "شماره سریال برای کالاهای سریال پذیر نمی تواند خالی باشد.");

                else
                    SetPropertyError(nameof(Radifha), null);
            }

            // Suspension is refused while the payment document holds any row, whatever its total.
            if (SanadDaryaftPardakht != null && SanadDaryaftPardakht.Radifha.Count != 0)
                SetPropertyError(nameof(Mandeh), "برای تعلیق هیچ پرداختی نباید وجود داشته باشد");
            else SetPropertyError(nameof(Mandeh), null);
        }

        #endregion

        #region BeforeSave Method

        public override void BeforeSave()
        {
            base.BeforeSave();
            // Serial records are saved only for an invoice that has not been stored yet (ID 0) and
            // only in serial mode; rows without a MojoodiAnbar are skipped.
            if (ForooshgahContext.SanadSettings.ForooshSeriali == true && ID == 0)
                SaveSerial();
        }

        #endregion

        #region Fetch-Paths

        [FetchPath]
        public static List<string> GetFetchPath()
        {
            // Navigation paths loaded with the invoice: its rows with each row's Kala and Vahed,
            // the warehouse, the supplier and the payment documents.
            return
                new List<string>()
                    {
                        "PersistentRadifha",
                        "Anbar",
                        "TaminKonandeh",
                        "PersistentRadifha.Kala",
                        "PersistentRadifha.Vahed",
                        "PersistentDaryaftPardakhts",
                    };
        }

        #endregion

        #region SetBarAsasBahayeVahedArzi

        /// <summary>
        /// Runs over every row and returns this invoice, so calls can be chained.
        /// </summary>
        public virtual FactorKharid SetBahayeVahedArzi()
        {
            Radifha.ForEach(radifSanad =>
            {
                // For any currency other than ID 1, the row takes the item's
                // AkharinGheymatKharidArzi, looked up by KalaID once per row; for currency 1 it is
                // set to 0.
                if (ArzID != 1)
                    radifSanad.BahayeVahedArzi = ForooshgahContext.Kala.SingleOrDefault(kala => kala.ID == radifSanad.KalaID).AkharinGheymatKharidArzi;
                else
                    radifSanad.BahayeVahedArzi = 0;
                // The dependent row values are recalculated for both the foreign unit price and
                // the currency after the value is set.
                radifSanad.CallCalculateProperties(nameof(RadifSanadKala.BahayeVahedArzi));
                radifSanad.CallCalculateProperties("Arz");
            });
            return this;
        }
        #endregion  
    }
}
