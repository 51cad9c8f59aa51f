/*
 * Manages stock-count sheets for a warehouse and the start, finish and cancel steps around them.
 * Progress lives in the warehouse's two-digit SeriAnbarGardani, where the first digit numbers the
 * count period and the second the round within it. ShorooAnbarGardani opens a period, and Create
 * builds the next round's sheet from live stock or from the previous round. Confirming a sheet
 * advances the round, and PayanAnbarGardani books the final differences as surplus and shortage
 * documents. EnserafAzAnbarGardani deletes the period's sheets and rolls the series back.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using Mercury.Framework;
using Commons.Reactive;
using NHibernate;
using NHibernate.Linq;

namespace Forooshgah
{
    [EntityInfo(Name="SanadAnbarGardani")]
    public class SanadAnbarGardani : Sanad
    {
        /// <summary>
        /// Anbar is assigned before AfterCreation and read straight after it, so the warehouse must
        /// already be in a running count (DarhaleAnbargardani true) or a ValidationException is
        /// thrown.
        /// </summary>
        public static SanadAnbarGardani Create(Anbar anbar)
        {
            var newAnbarGardani = new SanadAnbarGardani()
            {
                Anbar=anbar
            };
            newAnbarGardani.AfterCreation();
            if (newAnbarGardani.Anbar.DarhaleAnbargardani != true)
                throw new ValidationException("انبارگردانی شروع نشده است.");
            newAnbarGardani.NoeSanad = Forooshgah.NoeSanad.SanadAnbarGardani;
            // The sheet starts from the warehouse's series and is incremented once. With the
            // warehouse at 30 the sheet becomes 31 (round 1); after that sheet is confirmed the
            // warehouse is at 31, so the next sheet becomes 32. If the warehouse's round digit
            // already equals TedadDafeAnbarGardani, no further sheet is allowed.
            newAnbarGardani.Seri = newAnbarGardani.Anbar.SeriAnbarGardani;
            if (GetDafe(newAnbarGardani.Anbar.SeriAnbarGardani) == ForooshgahContext.AnbarGardaniSettings.TedadDafeAnbarGardani)
                throw new ValidationException("انبارگردانی به طور کامل انجام شده.");
            newAnbarGardani.Seri++;
            // Round 1 lists every kala, or only those with nonzero stock when
            // DafeAvvalFaghatKalahayeMandehDar is set, and takes the current stock as each row's
            // starting quantity.
            if (newAnbarGardani.Dafe == 1)
            {
                var kalaha = ForooshgahContext.Kala.ToList();
                if (ForooshgahContext.AnbarGardaniSettings.DafeAvvalFaghatKalahayeMandehDar == true)
                    kalaha = kalaha.Where(kala => kala.Mojoodi != 0).ToList();
                kalaha.ForEach(kala =>
                {
                    var newRadif = new RadifSanadAnbarGardani
                    {
                        KalaDarAnbarGardani = kala,
                        MojoodiAvalieh = kala.Mojoodi,
                    };
                    newAnbarGardani.Radifha.Add(newRadif);
                });
            }
            if (newAnbarGardani.Dafe > 1)
            {
                // Matches on Seri within this warehouse, so Single throws if none exists.
                var sanadDafeGhabli = ForooshgahContext.SanadAnbarGardani.Single(anbarGardani => anbarGardani.Seri == newAnbarGardani.Seri - 1 && anbarGardani.AnbarID == anbar.ID);
                // Later rounds start from the previous round's counted quantities. With
                // DafeBadFaghatKalahayeMoghayeratdar set, only rows whose count differed from
                // their starting value are carried over. For example, a row counted at 12 against
                // a start of 10 begins the next round at 12.
                var radifhaDafeAghabr = (ForooshgahContext.AnbarGardaniSettings.DafeBadFaghatKalahayeMoghayeratdar == true) ? sanadDafeGhabli.Radifha.Where(radif => radif.MojoodiAvalieh != radif.MojoodiShomareshShodeh).ToList() : sanadDafeGhabli.Radifha.ToList();
                radifhaDafeAghabr.ForEach(radif =>
                {
                    var newRadif = new RadifSanadAnbarGardani
                    {
                        KalaDarAnbarGardani = radif.KalaDarAnbarGardani,
                        MojoodiAvalieh = radif.MojoodiShomareshShodeh
                    };
                    newAnbarGardani.Radifha.Add(newRadif);
                });
            }
            return newAnbarGardani;
        }

        /// <summary>
        /// Reads the second digit of the series, while GetDoreh below reads the first, so for 31
        /// they give 1 and 3. The series must have at least two digits.
        /// </summary>
        private static int GetDafe(int seri)
        {
            return Convert.ToInt32(seri.ToString().Substring(1, 1));
        }

        int GetDoreh(int seri)
        {
            return Convert.ToInt32(seri.ToString().Substring(0, 1));
        }

        [EntityPropertyInfo(Name="Seri")]
        public virtual int Seri
        {
            get
            {
                return _Seri;
            }
            set
            {
                var oldValue = this._Seri;
                _Seri = value;
                this.OnPropertyChanged("Seri", oldValue, value);
            }
        }
        int _Seri;
        int _Doreh;
        /// <summary>
        /// The getter always derives the period from Seri. The setter only stores _Doreh and raises
        /// a change, so assigning it does not alter what is read back. Dafe below works the same
        /// way with the second digit.
        /// </summary>
        public virtual int Doreh
        {
            get
            {
                return Convert.ToInt32(this.Seri.ToString().Substring(0, 1));
            }
            set
            {
                var oldValue = this._Doreh;
                _Doreh = value;
                this.OnPropertyChanged("Doreh", oldValue, value);
            }
        }
        int _Dafe;
        public virtual int Dafe
        {
            get
            {
                return Convert.ToInt32(this.Seri.ToString().Substring(1, 1));
            }
            set
            {
                var oldValue = this._Dafe;
                _Dafe = value;
                this.OnPropertyChanged("Dafe", oldValue, value);
            }
        }

        /// <summary>
        /// Advancing the warehouse series on confirmation is what makes the next Create produce the
        /// following round. Without this step, Create would rebuild the same round number again.
        /// </summary>
        public override void AfterConfirm()
        {
            base.AfterConfirm();
            this.Anbar.SeriAnbarGardani++;
            this.Anbar.Save();
            OnRelatedEntityChanged(this.Anbar);
        }

        /// <summary>
        /// Opens a new period at round 0: the first count ever goes to 10, and otherwise the first
        /// digit moves up by one, so 23 becomes 30. It throws if a count is already running.
        /// </summary>
        public static void ShorooAnbarGardani(Anbar anbar)
        {
            if (anbar.DarhaleAnbargardani == false)
            {
                anbar.DarhaleAnbargardani = true;
                if (anbar.SeriAnbarGardani != 0)
                {
                    var dafe = Convert.ToInt32(anbar.SeriAnbarGardani.ToString().Substring(0, 1));
                    anbar.SeriAnbarGardani = (dafe + 1) * 10;
                }
                else
                    anbar.SeriAnbarGardani = 10;
                anbar.Save();
            }
            else
                throw new ValidationException("انبار در حال انبارگردانی است.");
        }

        public static void PayanAnbarGardani(Anbar anbar)
        {
            // Finishing is allowed only when the round digit equals TedadDafeAnbarGardani, meaning
            // the configured number of rounds has been confirmed.
            if (Convert.ToInt32(anbar.SeriAnbarGardani.ToString().Substring(1, 1)) == ForooshgahContext.AnbarGardaniSettings.TedadDafeAnbarGardani)
            {
                using (var handler = new SessionHandler())
                {
                    // Each control record pairs a kala's book stock with its counted quantity in
                    // this warehouse. Counts above stock become surplus rows, counts below become
                    // shortage rows, and equal ones produce no row and no document.
                    var kalahaBadAzAnbarGardani = handler.Session.Query<ControlMojoodiBadAzAnbarGardani>().Where(mojoodi => mojoodi.AnbarID == anbar.ID).ToList();
                    var kalahaSarak = kalahaBadAzAnbarGardani.Where(mojoodi => mojoodi.MojoodiShomareshShodeh > mojoodi.Mojoodi).ToList();
                    var kalahaKasri = kalahaBadAzAnbarGardani.Where(mojoodi => mojoodi.MojoodiShomareshShodeh < mojoodi.Mojoodi).ToList();
                    //Ferestadeh shodann sanad sarak
                    if (kalahaSarak.Count != 0)
                    {
                        var sarak = new SanadAnbar();
                        sarak.AfterCreation();
                        sarak.Anbar = anbar;
                        sarak.NoeSanadAnbar = handler.Session.Query<NoeSanadAnbar>().First(noeSanadAnbar => noeSanadAnbar.Code == "SarakAnbarGardani");
                        kalahaSarak.ForEach(controlMojoodi =>
                        {
                            // Meghdar is the unsigned gap (stock 10 counted 13 gives 3), so the
                            // direction of the stock change comes from the document type chosen
                            // above, not from the sign of the quantity.
                            var newRadif = new RadifSanadKala
                            {
                                Kala = controlMojoodi.Kala,
                                Meghdar = Math.Abs(controlMojoodi.Mojoodi - controlMojoodi.MojoodiShomareshShodeh)
                            };
                            sarak.Radifha.Add(newRadif);
                        });
                        sarak.Confirm();
                    }
                    //emsal baalaa baraye sanad kasri
                    if (kalahaKasri.Count != 0)
                    {
                        var kasri = new SanadAnbar();
                        kasri.AfterCreation();
                        kasri.Anbar = anbar;
                        kasri.NoeSanadAnbar = handler.Session.Query<NoeSanadAnbar>().First(noeSanadAnbar => noeSanadAnbar.Code == "KasriAnbarGardani");
                        kalahaKasri.ForEach(controlMojoodi =>
                        {
                            var newRadif = new RadifSanadKala
                            {
                                Kala = controlMojoodi.Kala,
                                Meghdar = Math.Abs(controlMojoodi.Mojoodi - controlMojoodi.MojoodiShomareshShodeh)
                            };
                            kasri.Radifha.Add(newRadif);
                        });
                        kasri.Confirm();
                    }

                    // The warehouse is fetched again by Onvan inside this session before its count
                    // flag is cleared. SeriAnbarGardani is left as it is, so the next
                    // ShorooAnbarGardani moves on to the following period.
                    var Anbar = handler.Session.Query<Anbar>().First(a => a.Onvan == anbar.Onvan);
                    Anbar.DarhaleAnbargardani = false;
                    Anbar.Save();
                }
            }
            else
            {
                throw new ValidationException("انبارگردانی به طور کامل انجام نشده. امکان خاتمه انبارگردانی وجود ندارد");
            }
        }

        /// <summary>
        /// Cancels a running count. Sheets whose first series digit matches the current period are
        /// deleted and flushed, then the series drops to the previous period's base so a restart
        /// reuses this period. For example, 32 becomes 20 and a restart gives 30 again; from period
        /// 1 the series falls to 0 and a restart gives 10.
        /// </summary>
        public static void EnserafAzAnbarGardani(Anbar anbar)
        {
            if (anbar.DarhaleAnbargardani == true)
            {
                using (var handler = new SessionHandler())
                {
                    // Sheets are matched by the period digit within this warehouse only.
                    var anbargardaniha = handler.Session.Query<SanadAnbarGardani>().Where(sanad => sanad.AnbarID == anbar.ID && sanad.Seri.ToString().Substring(0, 1) == anbar.SeriAnbarGardani.ToString().Substring(0, 1)).ToList();
                    anbargardaniha.ForEach(sanad => handler.Session.Delete(sanad));
                    handler.Session.Flush();
                }
                anbar.DarhaleAnbargardani = false;
                anbar.SeriAnbarGardani = (Convert.ToInt32(anbar.SeriAnbarGardani.ToString().Substring(0, 1)) - 1) * 10;
                anbar.Save();
            }
            else
                throw new ValidationException("انبار در حال انبارگردانی نیست.");
        }

        /// <summary>
        /// Count sheets draw their numbers from their own counter in SanadStates, separate from the
        /// one used by other document kinds.
        /// </summary>
        public override int GetAkharinShomareh(SanadStates sanadStates)
        {
            return sanadStates.AkharinShomarehSanadAnbarGardani;
        }

        public override void SetAkharinShomareh(SanadStates sanadStates, int value)
        {
            sanadStates.AkharinShomarehSanadAnbarGardani = value;
        }

        [EntityPropertyInfo(Name = "Anbar", ManyToOneColumns = "AnbarID")]
        public virtual Anbar Anbar
        {
            get { return _Anbar; }
            set
            {
                var _oldValue = _Anbar;
                _Anbar = value;
                if (!EntityObject.ForeignKeyInsertUpdate)
                {
                    if (_Anbar != null)
                        AnbarID = _Anbar.ID;
                    else
                        AnbarID = null;
                }
                this.OnPropertyChanged("Anbar", _oldValue, value);
            }
        }
        Anbar _Anbar;

        [EntityPropertyInfo(Name = "AnbarID", IsForeignKeyProperty = true)]
        public virtual int? AnbarID { get; set; }

        /// <summary>
        /// Same lazy typed view as in SanadAnbar, except the base collection receives it as
        /// RadifSanad. Once read, it can no longer be assigned.
        /// </summary>
        public virtual EList<RadifSanadAnbarGardani> Radifha
        {
            get
            {
                if (this._Radifha == null)
                    this._Radifha = base.Radifha.Cast<RadifSanadAnbarGardani>(true);
                return this._Radifha;
            }
            set
            {
                if (this._Radifha != null)
                    throw new ApplicationException("This property isn't updatable after initialization");
                this._Radifha = value;
                base.Radifha = this._Radifha.OfType<RadifSanad>(false);
                OnCollectionChanged("Radifha", Radifha);
            }
        }

        EList<RadifSanadAnbarGardani> _Radifha;

        public SanadAnbarGardani()
        {
        }

        public virtual bool SeriAvailable { get { return this.Seri != 0; } }
        public virtual bool DorehAvailable { get { return this.Doreh != 0; } }
        public virtual bool DafeAvailable { get { return this.Dafe != 0; } }
        public virtual bool AnbarAvailable { get { return this.Anbar != null; } }
    }

    /// <summary>
    /// Plain data holder with four settable properties and no logic of its own.
    /// </summary>
    public class DaryaftPardakhtForSanadMali
    {
        public DaryaftPardakhtForSanadMali()
        {
        }

        public Boolean IsBedehkar { get; set; }
        public HesabMoein Moein { get; set; }
        public TarafHesab Markaz { get; set; }
        public Decimal Mablagh { get; set; }
    }
}
