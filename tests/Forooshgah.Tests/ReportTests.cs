using System;
using System.Collections.Generic;
using System.Linq;
using Forooshgah;
using Mercury.Framework;
using Xunit;

namespace Forooshgah.Tests
{
    [Collection("Database")]
    public class ReportTests
    {
        private static IQueryable<T> Q<T>() => MercuryContext.CurrentSession.Query<T>();

        private static T Document<T, TRadif>(Anbar anbar, Kala kala, decimal meghdar, decimal bahayeVahed, Action<T> set = null)
            where T : SanadKala, new() where TRadif : RadifSanadKala, new()
        {
            var sanad = new T();
            sanad.AfterCreation();
            set?.Invoke(sanad);
            sanad.Anbar = anbar;
            var radif = new TRadif();
            sanad.PersistentRadifha.Add(radif);
            radif.Sanad = sanad;
            radif.Kala = kala;
            radif.Meghdar = meghdar;
            if (bahayeVahed != 0) radif.BahayeVahed = bahayeVahed;
            sanad.Confirm();
            return sanad;
        }

        private static ShakhsHaghighi Party(NoeFaaliyat noe)
        {
            var party = new ShakhsHaghighi();
            party.AfterCreation();
            party.Nam = "طرف";
            party.NamKhanevadegi = "حساب " + Shop.Next();
            party.NoeFaaliyat = noe;
            party.Save();
            return party;
        }

        private static FactorKharid Kharid(Anbar anbar, Kala kala, decimal meghdar, decimal fee, TarafHesab taminKonandeh = null)
            => Document<FactorKharid, RadifFactorKharid>(anbar, kala, meghdar, fee, f => f.TaminKonandeh = taminKonandeh ?? Party(NoeFaaliyat.TaminKonandeh));

        private static FactorForoosh Foroosh(Anbar anbar, Kala kala, decimal meghdar, Action<FactorForoosh> set = null)
            => Document<FactorForoosh, RadifFactorForoosh>(anbar, kala, meghdar, 0, set);

        private static SanadAnbar Anbari(Anbar anbar, Kala kala, decimal meghdar, string code)
            => Document<SanadAnbar, RadifSanadAnbar>(anbar, kala, meghdar, 0, s => s.NoeSanadAnbar = ForooshgahContext.NoeSanadAnbar.First(n => n.Code == code));

        [Fact]
        public void Kardex()
        {
            Shop.LogIn();
            var anbar = Shop.Anbar();
            var kala = Shop.Kala(1500);
            Anbari(anbar, kala, 2, "EftetahiyehAnbar");
            Kharid(anbar, kala, 10, 1000);
            Foroosh(anbar, kala, 4);
            Assert.Equal(8, Shop.Mojoodi(kala, anbar));
        }

        [Fact]
        public void EveryReportEntityReadsItsView()
        {
            var read = new Func<object>[]
            {
                () => Q<Asnad>().FirstOrDefault(), () => Q<AsnadTax>().FirstOrDefault(), () => Q<KolAsnad>().FirstOrDefault(),
                () => Q<SanadHa>().FirstOrDefault(), () => Q<AsnadAnbar>().FirstOrDefault(), () => Q<AsnadDaryaftPardakht>().FirstOrDefault(),
                () => Q<Kardex>().FirstOrDefault(), () => Q<KardexTedadi>().FirstOrDefault(), () => Q<KardexRiali>().FirstOrDefault(),
                () => Q<KardexTedadiRiali>().FirstOrDefault(), () => Q<KholasehKardexTedadi>().FirstOrDefault(),
                () => Q<KholasehKardexTedadiRiali>().FirstOrDefault(), () => Q<TafsiliKala>().FirstOrDefault(), () => Q<KholasehTafsiliKala>().FirstOrDefault(),
                () => Q<VoroodiKhoroojiKala>().FirstOrDefault(), () => Q<ErsalKalaBeAnbar>().FirstOrDefault(), () => Q<AsnadAnbarReport>().FirstOrDefault(),
                () => Q<KholasehAsnadAnbarGardani>().FirstOrDefault(),
                () => Q<SoodZyan>().FirstOrDefault(), () => Q<SoodBeTafkikKala>().FirstOrDefault(), () => Q<KholasehSoodBeTafkikKala>().FirstOrDefault(),
                () => Q<SoodBeTafkikFactor>().FirstOrDefault(), () => Q<SoodBeTafkikTarafHesab>().FirstOrDefault(),
                () => Q<TarafHesabKala>().FirstOrDefault(), () => Q<RaasChek>().FirstOrDefault(), () => Q<Kalaha>().FirstOrDefault(),
                () => Q<KalaList>().FirstOrDefault(), () => Q<KalaKhadamatTarafHesabSearch>().FirstOrDefault(), () => Q<Poorsant>().FirstOrDefault(),
            };
            foreach (var r in read) r();
        }
    }
}
