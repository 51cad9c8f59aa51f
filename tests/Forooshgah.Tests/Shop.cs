using System;
using System.Linq;
using Forooshgah;
using Mercury.Framework;

namespace Forooshgah.Tests
{
    /// <summary>What the job tests share: master data (units, warehouses, a logged-in cashier, goods, parties, bank accounts), documents, settings and reloading.</summary>
    public static class Shop
    {
        private static int next = 1000;

        public static int Next() => ++next;

        public static VahedKala Vahed()
        {
            var vahed = new VahedKala { Code = Next(), Onvan = "عدد " + next };
            vahed.Save();
            return vahed;
        }

        public static Anbar Anbar()
        {
            var anbar = new Anbar { Code = Next(), Onvan = "انبار " + next };
            anbar.Save();
            return anbar;
        }

        /// <summary>A cashier with a login, logged in, as the host does after sign-in.</summary>
        public static Karmand LogIn()
        {
            ForooshgahContext.LoggedInSandooghdar = ForooshgahContext.Karmand.First(k => k.ID == 4);
            var karmand = new Karmand { Nam = "صندوقدار", NamKhanevadegi = "شماره " + Next(), Sandooghdar = true };
            karmand.AfterCreation();
            karmand.User = new User { Name = "user" + next, Password = "pw" };
            karmand.ConfirmPassword = "pw";
            karmand.SaveUser();
            karmand.Confirm();
            ForooshgahContext.LoggedInSandooghdar = karmand;
            return karmand;
        }

        /// <summary>Goods without a barcode; with zaribTabdilVahed above 1 they are stocked by a second unit (VahedAnbar) that holds that many of Vahed.</summary>
        public static Kala Kala(decimal gheymatForoosh, decimal gheymat = 0, int zaribTabdilVahed = 1)
        {
            var vahed = Vahed();
            var kala = new Kala { Code = Next(), Onvan = "کالا " + next, Vahed = vahed, VahedAnbar = zaribTabdilVahed == 1 ? vahed : Vahed(), ZaribTabdilVahed = zaribTabdilVahed,
                                  GheymatForoosh = gheymatForoosh, Gheymat = gheymat, Barcode = "" };
            kala.AfterCreation();
            kala.Save();
            return kala;
        }

        /// <summary>A person as a party: a customer unless another activity is given; a credit limit other than 0 turns the credit check on.</summary>
        public static ShakhsHaghighi ShakhsHaghighi(NoeFaaliyat noeFaaliyat = NoeFaaliyat.Moshtari, int mizanEtebar = 0)
        {
            var shakhs = new ShakhsHaghighi { Nam = "طرف", NamKhanevadegi = "شماره " + Next() };
            shakhs.AfterCreation();
            shakhs.NoeFaaliyat = noeFaaliyat;
            shakhs.ControlEtebar = mizanEtebar != 0;
            shakhs.MizanEtebar = mizanEtebar;
            shakhs.Save();
            return shakhs;
        }

        public static Bank Bank()
        {
            var bank = new Bank { NamBank = "بانک " + Next(), ShenasehBank = "B" + next };
            bank.AfterCreation();
            bank.Save();
            return bank;
        }

        /// <summary>The shop's account, with a cheque book, at a branch of a new bank.</summary>
        public static HesabBanki HesabBanki()
        {
            var shobeh = new ShobehBank { CodeShobeh = "S" + Next(), NamShobeh = "شعبه", Bank = Bank() };
            shobeh.Save();
            var noe = new NoeHesabBanki { Onvan = "جاری", DastehChekDarad = true };
            noe.Save();
            var hesab = new HesabBanki { ShomarehHesabBanki = "H" + Next(), NoeHesabBanki = noe, Shobeh = shobeh, NamSahbHesab1 = "فروشگاه" };
            hesab.AfterCreation();
            hesab.Save();
            return hesab;
        }

        /// <summary>A sales invoice, not yet confirmed, to the customer (the default one when null) with a row for each goods and quantity.</summary>
        public static FactorForoosh FactorForoosh(Anbar anbar, TarafHesab moshtari, params (Kala kala, decimal meghdar)[] radifha)
            => FactorForoosh(anbar, moshtari, radifha.Select(radif => (radif.kala, radif.meghdar, (MojoodiAnbar)null)).ToArray());

        /// <summary>The same with the stock row (a serial) each row is sold from, chosen before the quantity as on the host's screen.</summary>
        public static FactorForoosh FactorForoosh(Anbar anbar, TarafHesab moshtari, params (Kala kala, decimal meghdar, MojoodiAnbar mojoodiAnbar)[] radifha)
        {
            var factor = new FactorForoosh();
            factor.AfterCreation();
            factor.Anbar = anbar;
            if (moshtari != null)
                factor.Moshtari = moshtari;
            foreach (var (kala, meghdar, mojoodiAnbar) in radifha)
            {
                var radif = new RadifFactorForoosh();
                factor.Radifha.Add(radif);
                radif.Kala = kala;
                radif.MojoodiAnbar = mojoodiAnbar;
                radif.Meghdar = meghdar;
            }
            return factor;
        }

        /// <summary>An order, not yet confirmed, to the customer (the default one when null) with one row of the goods and quantity.</summary>
        public static Sefaresh Sefaresh(Anbar anbar, TarafHesab moshtari, Kala kala, decimal meghdar)
        {
            var sefaresh = new Sefaresh();
            sefaresh.AfterCreation();
            sefaresh.Anbar = anbar;
            if (moshtari != null)
                sefaresh.Moshtari = moshtari;
            var radif = new RadifSefaresh();
            sefaresh.Radifha.Add(radif);
            radif.Kala = kala;
            radif.Meghdar = meghdar;
            return sefaresh;
        }

        /// <summary>A purchase invoice, not yet confirmed, from the supplier with a row for each goods, quantity and unit price.</summary>
        public static FactorKharid FactorKharid(TarafHesab taminKonandeh, Anbar anbar, params (Kala kala, decimal meghdar, decimal bahayeVahed)[] radifha)
        {
            var factor = new FactorKharid();
            factor.AfterCreation();
            factor.TaminKonandeh = taminKonandeh;
            factor.Anbar = anbar;
            foreach (var (kala, meghdar, bahayeVahed) in radifha)
            {
                var radif = new RadifFactorKharid();
                factor.Radifha.Add(radif);
                radif.Kala = kala;
                radif.Meghdar = meghdar;
                radif.BahayeVahed = bahayeVahed;
            }
            return factor;
        }

        /// <summary>A receipt (Daryaft) or payment (Pardakht), not yet confirmed, from TarafAval to TarafMoghabel, of the given kind (NoeSanad) if any.</summary>
        public static T DaryaftPardakht<T>(TarafHesab tarafAval, TarafHesab tarafMoghabel, NoeSanad? noeSanad = null) where T : SanadDaryaftPardakht, new()
        {
            var sanad = new T();
            sanad.AfterCreation();
            if (noeSanad != null) sanad.NoeSanad = noeSanad.Value;
            sanad.TarafAval = tarafAval;
            sanad.TarafMoghabel = tarafMoghabel;
            return sanad;
        }

        /// <summary>Adds a line of the kind and amount to the receipt or payment (with the shop's bank account, if given).</summary>
        public static RadifSanadDaryaftPardakht RadifDaryaftPardakht(SanadDaryaftPardakht sanad, NoeVajh noeVajh, decimal mablagh, HesabBanki hesab = null)
        {
            var radif = new RadifSanadDaryaftPardakht();
            sanad.Radifha.Add(radif);
            radif.NoeVajh = noeVajh;
            radif.Mablagh = mablagh;
            radif.ShomarehHesabMa = hesab;
            return radif;
        }

        /// <summary>Confirms the document (as the host's Confirm command) and hands it on.</summary>
        public static T Confirmed<T>(this T sanad) where T : EntityObject
        {
            sanad.Confirm();
            return sanad;
        }

        /// <summary>Runs the test with the document settings changed, then puts back what it changed.</summary>
        public static void SanadSettings(Action<SanadSettings> change, Action test)
        {
            var settings = ForooshgahContext.SanadSettings;
            var saved = (settings.DarsadMaliat, settings.ShomarehSanadAutomatic, settings.ResetShomarehSanad, settings.ForooshSeriali, settings.KasrAzTalabAutomatically, settings.EzafehVariziPardakhtShavad);
            change(settings);
            MercuryContext.CurrentSession.SaveSettings(settings);
            try
            {
                test();
            }
            finally
            {
                settings = ForooshgahContext.SanadSettings;
                (settings.DarsadMaliat, settings.ShomarehSanadAutomatic, settings.ResetShomarehSanad, settings.ForooshSeriali, settings.KasrAzTalabAutomatically, settings.EzafehVariziPardakhtShavad) = saved;
                MercuryContext.CurrentSession.SaveSettings(settings);
            }
        }

        /// <summary>The entity read again in a new session, as the host does when it opens a stored record.</summary>
        public static T Reload<T>(T entity) where T : EntityObject
        {
            MercuryContext.ResetSession();
            return MercuryContext.CurrentSession.Get<T>(entity.ID);
        }

        public static decimal Mojoodi(Kala kala, Anbar anbar)
            => ForooshgahContext.MojoodiAnbar.Where(m => m.KalaID == kala.ID && m.AnbarID == anbar.ID).Select(m => m.Mojoodi).ToList().Sum();
    }
}
