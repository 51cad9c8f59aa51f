using System;
using System.ComponentModel.DataAnnotations;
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
