using System;
using Refused = System.ComponentModel.DataAnnotations.ValidationException;
using System.Linq;
using Forooshgah;
using Mercury.Framework;
using Xunit;

namespace Forooshgah.Tests
{
    [Collection("Database")]
    public class MasterDataTests
    {
        private static ShakhsHaghighi Shakhs()
        {
            var shakhs = new ShakhsHaghighi();
            shakhs.AfterCreation();
            shakhs.Nam = "علی";
            shakhs.NamKhanevadegi = "مشتری " + Shop.Next();
            shakhs.Save();
            return shakhs;
        }

        private static FactorForoosh Foroosh(TarafHesab moshtari, decimal gheymat, decimal meghdar)
        {
            var factor = new FactorForoosh();
            factor.AfterCreation();
            factor.Anbar = Shop.Anbar();
            factor.Moshtari = moshtari;
            var radif = new RadifFactorForoosh();
            factor.Radifha.Add(radif);
            radif.Kala = Shop.Kala(gheymat);
            radif.Meghdar = meghdar;
            factor.Confirm();
            return factor;
        }

        private static string Error(EntityObject entity, Action save, string property)
        {
            Assert.Throws<Refused>(save);
            return entity.PropertyErrors.TryGetValue(property, out var error) ? error : null;
        }

        private static T Reloaded<T>(int id) where T : EntityObject
        {
            MercuryContext.ResetSession();
            return MercuryContext.CurrentSession.Get<T>(id);
        }

        [Fact]
        public void ProductKeepsUnitsPricesGroupAndStock()
        {
            Shop.LogIn();
            var gorooh = new GoroohKala { Code = Shop.Next(), Onvan = "گروه " + Shop.Next() };
            gorooh.Save();
            var vahed = Shop.Vahed();
            var kala = new Kala();
            kala.AfterCreation();
            kala.Code = Shop.Next();
            kala.Onvan = "کالا " + kala.Code;
            kala.VahedAnbar = vahed;
            kala.ZaribTabdilVahed = 12;
            kala.Gheymat = 120000;
            kala.GheymatForoosh = 15000;
            kala.Gorooh = gorooh;
            kala.Save();
            Assert.Same(vahed, kala.Vahed);
            Assert.Equal(10000, kala.GheymatKharidBeVahedJoz);
            kala.GheymatForoosh = 16000;
            kala.Save();
            var khandeh = Reloaded<Kala>(kala.ID);
            Assert.Equal((16000m, 10000m, vahed.ID, gorooh.ID), (khandeh.GheymatForoosh, khandeh.GheymatKharidBeVahedJoz, khandeh.Vahed.ID, khandeh.Gorooh.ID));
            Assert.Equal(new[] { kala.ID }, Reloaded<GoroohKala>(gorooh.ID).Kalaha.Select(k => k.ID));
            Shop.LogIn();
            foreach (var meghdar in new[] { 2m, 3m })
            {
                var factor = new FactorForoosh();
                factor.AfterCreation();
                factor.Anbar = Shop.Anbar();
                var radif = new RadifFactorForoosh();
                factor.Radifha.Add(radif);
                radif.Kala = ForooshgahContext.Kala.First(k => k.ID == kala.ID);
                radif.Meghdar = meghdar;
                factor.Confirm();
            }
            Assert.Equal(-5, ForooshgahContext.Kala.First(k => k.ID == kala.ID).MojoodiKol);
            var bikar = Shop.Kala(100);
            bikar.Delete();
            Assert.False(ForooshgahContext.Kala.Any(k => k.ID == bikar.ID));
        }

        [Fact]
        public void ProductRulesRejectDuplicatesBlankTitleAndBadStockLimits()
        {
            var aval = Shop.Kala(100);
            aval.Barcode = "B" + aval.Code;
            aval.ShomarehHafezehTarazo = Shop.Next();
            aval.Save();
            Kala Copy(Action<Kala> change)
            {
                var kala = new Kala { Code = Shop.Next(), Onvan = "کالا " + Shop.Next(), Vahed = aval.Vahed, VahedAnbar = aval.Vahed, ZaribTabdilVahed = 1, GheymatForoosh = 10 };
                kala.AfterCreation();
                change(kala);
                return kala;
            }
            var kopi = Copy(k => k.Code = aval.Code);
            Assert.Equal("کد نمی تواند تکراری باشد", Error(kopi, kopi.Save, "Code"));
            kopi = Copy(k => k.Onvan = aval.Onvan);
            Assert.Equal("عنوان کالا نمی تواند تکراری باشد.", Error(kopi, kopi.Save, "Onvan"));
            kopi = Copy(k => k.Onvan = "  ");
            Assert.NotNull(Error(kopi, kopi.Save, "Onvan"));
            kopi = Copy(k => k.ShomarehHafezehTarazo = aval.ShomarehHafezehTarazo);
            Assert.Equal("شماره حافظه ترازو نمی تواند تکراری باشد", Error(kopi, kopi.Save, "ShomarehHafezehTarazo"));
            kopi = Copy(k => { k.HadeaghalMeghdarKalaDarAnbar = 50; k.HadeaksarMeghdarKalaDarAnbar = 20; });
            Assert.Equal("حداقل موجودی مجاز در انبار نمی تواند از حداکثر بیشتر باشد.", Error(kopi, kopi.Save, "HadeaghalMeghdarKalaDarAnbar"));
            kopi.HadeaksarMeghdarKalaDarAnbar = 0;
            kopi.Save();
            aval.checkDuplicateCodeExternal = true;
            Assert.Equal("کد نمی تواند تکراری باشد", Error(aval, aval.Save, "Code"));
            aval.checkDuplicateCodeExternal = false;

            var settings = ForooshgahContext.ValidationSettings;
            var control = settings.ControlBarcodeTekrari;
            try
            {
                settings.ControlBarcodeTekrari = false;
                kopi = Copy(k => k.Barcode = aval.Barcode);
                Assert.Equal("بارکد نمی تواند تکراری باشد.", Error(kopi, kopi.Save, "Barcode"));
                settings.ControlBarcodeTekrari = true;
                Copy(k => k.Barcode = aval.Barcode).Save();
                Assert.Equal(2, ForooshgahContext.Kala.Count(k => k.Barcode == aval.Barcode));
            }
            finally { settings.ControlBarcodeTekrari = control; }
        }

        [Fact]
        public void ProductGroupTreeKeepsCodesAndSiblingTitlesUnique()
        {
            var rishe = new GoroohKala { Code = 5000 + Shop.Next(), Onvan = "ریشه " + Shop.Next() };
            rishe.Save();
            var farzand = new GoroohKala { Code = 5000 + Shop.Next(), Onvan = "فرزند", GoroohPedar = rishe };
            farzand.Save();
            var hamsatr = new GoroohKala { Code = 5000 + Shop.Next(), Onvan = "فرزند", GoroohPedar = rishe };
            Assert.Equal("عنوان نمی تواند تکراری باشد", Error(hamsatr, hamsatr.Save, "Onvan"));
            hamsatr.GoroohPedar = farzand;
            hamsatr.Save();
            Assert.Equal(new[] { farzand.ID }, Reloaded<GoroohKala>(rishe.ID).ZeirGorohha.Select(g => g.ID));
            var kochak = new GoroohKala { Code = 40 + Shop.Next() % 50, Onvan = "کوچک " + Shop.Next() };
            kochak.Save();
            var tekrari = new GoroohKala { Code = kochak.Code, Onvan = "کوچک " + Shop.Next() };
            Assert.Equal("کد گروه نمی تواند تکراری باشد.", Error(tekrari, tekrari.Save, "Code"));
            var bozorg = new GoroohKala { Code = rishe.Code, Onvan = "بزرگ " + Shop.Next() };
            bozorg.Save();
        }

        [Fact]
        public void AttributesUnitsQuickAccessAndSalespeopleAreStored()
        {
            var kala = Shop.Kala(100);
            var vijegi = new Vijegi { Onvan = "رنگ " + Shop.Next() };
            vijegi.Save();
            var meghdar = new MeghdarVijegi { Vijegi = vijegi, Meghdar = "قرمز" };
            meghdar.Save();
            var vijegiKala = new MeghdarVijegiKala { MeghdarVijegi = meghdar, Kala = kala };
            vijegiKala.Save();
            var bikala = new MeghdarVijegiKala { MeghdarVijegi = meghdar };
            Assert.NotNull(Error(bikala, bikala.Save, "Kala"));
            Assert.Equal("قرمز", Reloaded<MeghdarVijegiKala>(vijegiKala.ID).MeghdarVijegi.Meghdar);

            var vahed = Shop.Vahed();
            var vahedTekrari = new VahedKala { Code = vahed.Code, Onvan = vahed.Onvan };
            Assert.Throws<Refused>(vahedTekrari.Save);
            Assert.Equal("کد نمی تواند تکراری باشد", vahedTekrari.PropertyErrors["Code"]);
            Assert.Equal("عنوان نمی تواند تکراری باشد", vahedTekrari.PropertyErrors["Onvan"]);

            var dastresi = new DastresiSariKala { Kala = kala, Shakhes = 3 };
            dastresi.Save();
            Assert.Equal(kala.ID, Reloaded<DastresiSariKala>(dastresi.ID).Kala.ID);

            var forooshandeh = new Forooshandeh { Code = Shop.Next(), Onvan = "فروشنده" };
            forooshandeh.Save();
            forooshandeh.Delete();
            var binam = new Forooshandeh { Code = Shop.Next() };
            Assert.NotNull(Error(binam, binam.Save, "Onvan"));
        }

        [Fact]
        public void PartyBalanceSumsConfirmedDocumentsOfThePartyInTheBranch()
        {
            var sandooghdar = Shop.LogIn();
            var shakhs = Shakhs();
            Assert.Equal(0, shakhs.Mandeh);
            Foroosh(shakhs, 1000, 3);
            Assert.Equal(3000, shakhs.Mandeh);
            var daryaft = new Daryaft();
            daryaft.AfterCreation();
            daryaft.TarafAval = sandooghdar;
            daryaft.TarafMoghabel = shakhs;
            var radif = new RadifSanadDaryaftPardakht();
            daryaft.Radifha.Add(radif);
            radif.NoeVajh = NoeVajh.Naghdi;
            radif.Mablagh = 1200;
            daryaft.Confirm();
            Assert.Equal(1800, shakhs.Mandeh);
            var doreh = ForooshgahContext.DorehMaliFaal.First();
            var kholaseh = ForooshgahContext.KholasehMoroorGardeshMaliTarafHesabEntekhabShodeh(doreh.TarikhShoro.Value, MercuryContext.CurrentDate.Value, shakhs.ID, 1);
            Assert.Equal((3000m, 1200m, 0m, 0m), (kholaseh.BedehkariTeyDoreh, kholaseh.BestankariTeyDoreh, kholaseh.BedehkariAvalDoreh, kholaseh.BestankariAvalDoreh));
            Assert.Equal(shakhs.ID, kholaseh.TarafHesabID);
            Assert.Equal(shakhs.Nam + " " + shakhs.NamKhanevadegi, kholaseh.OnvanTarafHesab);
            kholaseh = ForooshgahContext.KholasehMoroorGardeshMaliTarafHesabEntekhabShodeh(MercuryContext.CurrentDate.Value.AddDays(1), MercuryContext.CurrentDate.Value.AddDays(2), shakhs.ID, 1);
            Assert.Equal((0m, 0m, 3000m, 1200m, 1800m), (kholaseh.BedehkariTeyDoreh, kholaseh.BestankariTeyDoreh, kholaseh.BedehkariAvalDoreh, kholaseh.BestankariAvalDoreh, kholaseh.MandehTajamoeiPayanDoreh));
            Assert.Equal(0, ForooshgahContext.KholasehMoroorGardeshMaliTarafHesabEntekhabShodeh(doreh.TarikhShoro.Value, MercuryContext.CurrentDate.Value, shakhs.ID, 2).MandehTajamoeiPayanDoreh);
            Assert.Null(ForooshgahContext.KholasehMoroorGardeshMaliTarafHesabEntekhabShodeh(doreh.TarikhShoro.Value, MercuryContext.CurrentDate.Value, -1, 1));
        }

    }
}
