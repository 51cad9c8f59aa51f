/*
 * Integration tests that post purchase, sale, warehouse, receipt, payment and cheque documents
 * against the shared database session and then read report views back through Q, comparing each
 * row with hand-worked numbers. Most tests log in first, then create their own warehouse, goods
 * and parties, and filter every query by those IDs so rows left by other tests do not match.
 * Documents are assembled by the private helpers, which fill in the header, add the lines and
 * confirm last. Reports are only read after the documents they describe have been confirmed or
 * saved.
 */
using System;
using System.Linq;
using Forooshgah;
using Mercury.Framework;
using Xunit;

namespace Forooshgah.Tests
{
    /// <summary>
    /// xUnit runs the classes that share this collection name one after another rather than in
    /// parallel, so these tests do not overlap on the database.
    /// </summary>
    [Collection("Database")]
    public class ReportTests
    {
        /// <summary>
        /// Reads entities and report views from the current Mercury session, so each query sees
        /// whatever that session has already saved or confirmed.
        /// </summary>
        private static IQueryable<T> Q<T>() => MercuryContext.CurrentSession.Query<T>();

        /// <summary>
        /// Builds a goods document of type T with exactly one line of meghdar units of kala in
        /// anbar, then confirms it. The caller's set callback runs after AfterCreation, so it can
        /// override those defaults. It runs before Anbar is assigned, so any warehouse it sets is
        /// replaced.
        /// </summary>
        private static T Document<T, TRadif>(Anbar anbar, Kala kala, decimal meghdar, Action<T> set = null)
            where T : SanadKala, new() where TRadif : RadifSanadKala, new()
        {
            var sanad = new T();
            sanad.AfterCreation();
            set?.Invoke(sanad);
            // The warehouse is assigned after the callback, so the anbar argument always wins.
            sanad.Anbar = anbar;
            var radif = new TRadif();
            // The line is added before its fields are filled. It is the same object, so the values
            // set below are the ones that get confirmed.
            sanad.Radifha.Add(radif);
            radif.Kala = kala;
            radif.Meghdar = meghdar;
            // Confirm comes last so the header and its single line are complete when the document
            // is posted.
            sanad.Confirm();
            return sanad;
        }

        /// <summary>A receipt (Daryaft) or payment (Pardakht) between TarafAval and TarafMoghabel with one line of the given kind.</summary>
        private static T DaryaftPardakht<T>(TarafHesab tarafAval, TarafHesab tarafMoghabel, NoeVajh noeVajh, decimal mablagh, Action<RadifSanadDaryaftPardakht> set = null)
            where T : SanadDaryaftPardakht, new()
        {
            // The document is built between the two parties, and then one line of the given kind
            // and amount is added.
            var sanad = Shop.DaryaftPardakht<T>(tarafAval, tarafMoghabel);
            var radif = Shop.RadifDaryaftPardakht(sanad, noeVajh, mablagh);
            // The line callback runs before confirmation, so details such as a cheque or a bank
            // account go into the posted document.
            set?.Invoke(radif);
            return sanad.Confirmed();
        }

        /// <summary>
        /// Purchase invoice at unit price fee. With no supplier given, a new person with the
        /// supplier activity is created. For example, 10 units at 1000 post a purchase worth 10000.
        /// </summary>
        private static FactorKharid Kharid(Anbar anbar, Kala kala, decimal meghdar, decimal fee, TarafHesab taminKonandeh = null)
            => Shop.FactorKharid(taminKonandeh ?? Shop.ShakhsHaghighi(NoeFaaliyat.TaminKonandeh), anbar, (kala, meghdar, fee)).Confirmed();

        /// <summary>
        /// Sale with no customer unless set supplies one. The price comes from the goods, so
        /// Kala(1500) sold 4 times gives 6000.
        /// </summary>
        private static FactorForoosh Foroosh(Anbar anbar, Kala kala, decimal meghdar, Action<FactorForoosh> set = null)
            => Document<FactorForoosh, RadifFactorForoosh>(anbar, kala, meghdar, set);

        /// <summary>
        /// Warehouse slip whose type is looked up by Code. First throws if no slip type has that
        /// code. The caller's set runs after the type is chosen, so it can add fields such as the
        /// destination warehouse.
        /// </summary>
        private static SanadAnbar Anbari(Anbar anbar, Kala kala, decimal meghdar, string code, Action<SanadAnbar> set = null)
            => Document<SanadAnbar, RadifSanadAnbar>(anbar, kala, meghdar, s => { s.NoeSanadAnbar = ForooshgahContext.NoeSanadAnbar.First(n => n.Code == code); set?.Invoke(s); });

        /// <summary>
        /// Sale to a given customer, built through Shop and returned already confirmed.
        /// </summary>
        private static FactorForoosh Foroosh(Anbar anbar, Kala kala, decimal meghdar, TarafHesab moshtari)
            => Shop.FactorForoosh(anbar, moshtari, (kala, meghdar)).Confirmed();

        [Fact]
        public void DocumentListsShowInvoicesAndWarehouseSlipsWithTheirLines()
        {
            Shop.LogIn();
            var anbar = Shop.Anbar();
            var kala = Shop.Kala(1500);
            var moshtari = Shop.ShakhsHaghighi(NoeFaaliyat.Moshtari);
            // Opening slip of 7 units, followed by a sale of 2 at 1500.
            var slip = Anbari(anbar, kala, 7, "EftetahiyehAnbar");
            var factor = Foroosh(anbar, kala, 2, moshtari);

            var asnad = Q<Asnad>().Single(a => a.SanadID == factor.ID);
            // SarJam is 2 × 1500 = 3000. Mandeh is also 3000 because nothing has been received
            // against the invoice.
            Assert.Equal((NoeSanad.FactorForoosh, 3000m, 3000m, "فاکتور فروش", moshtari.ID), (asnad.NoeSanad.Value, asnad.SarJam, asnad.Mandeh, asnad.OnvanNoeSanad, asnad.TarafMoghabelID));
            Assert.Equal("طرف " + moshtari.NamKhanevadegi, asnad.NamTarafMoghabel);
            // The view shows the date in Persian form, so the expected text is produced by the
            // same utility with the same flags.
            Assert.Equal(Commons.Foundation.PersianDateUtil.GetPersianDate(factor.Tarikh.Value, false, true), asnad.TarikhShamsi);
            Assert.Equal(kala.ID, asnad.GetRadifha<RadifFactorForoosh>().Single().Kala.ID);
            Assert.Equal(3000m, Q<AsnadTax>().Single(a => a.SanadID == factor.ID).SarJam);
            Assert.Equal("فاکتور فروش", Q<KolAsnad>().Single(a => a.ID == factor.ID).NoeSanad);
            Assert.Equal("طرف " + moshtari.NamKhanevadegi, Q<SanadHa>().Single(a => a.ID == factor.ID && a.MoshtariID == moshtari.ID).Moshtari);

            // Single succeeds because the warehouse is new and the sale does not appear in
            // AsnadAnbar, which the last assert also checks.
            var asnadAnbar = Q<AsnadAnbar>().Single(a => a.AnbarID == anbar.ID);
            Assert.Equal((slip.ID, "افتتاحیه انبار"), (asnadAnbar.SanadID, asnadAnbar.OnvanNoeSanad));
            Assert.Equal(7, asnadAnbar.GetRadifha<RadifSanadKala>().Single().Meghdar);
            Assert.Equal(7, Q<AsnadAnbarReport>().Single(r => r.CodeKala == kala.Code).Meghdar);
            Assert.DoesNotContain(Q<AsnadAnbar>().ToList(), a => a.SanadID == factor.ID);
        }

        [Fact]
        public void KardexFollowsStockAndValueLineByLine()
        {
            Shop.LogIn();
            var anbar = Shop.Anbar();
            var kala = Shop.Kala(1500);
            // Opening 2, then buy 10 at 1000, then sell 4, giving three stock movements in this
            // order.
            Anbari(anbar, kala, 2, "EftetahiyehAnbar");
            Kharid(anbar, kala, 10, 1000);
            Foroosh(anbar, kala, 4);

            var tedadi = Q<KardexTedadi>().Where(k => k.KalaID == kala.ID && k.AnbarID == anbar.ID).OrderBy(k => k.ID).ToList();
            // Each row carries the opening, in, out and closing stock: 0+2=2, then 2+10=12, then
            // 12−4=8.
            Assert.Equal(new[] { (0m, 2m, 0m, 2m), (2m, 10m, 0m, 12m), (12m, 0m, 4m, 8m) }, tedadi.Select(k => (k.AvalDoreh, k.Voroodi, k.Khorooji, k.Mojoodi)));
            Assert.Equal(new[] { "SanadAnbar", "FactorKharid", "FactorForoosh" }, tedadi.Select(k => k.Type));
            var riali = Q<KardexTedadiRiali>().Where(k => k.KalaID == kala.ID).OrderBy(k => k.ID).ToList();
            // Stock is valued at 1000 a unit at every step: 2×1000, 12×1000, 8×1000.
            Assert.Equal(new[] { 2000m, 12000m, 8000m }, riali.Select(k => k.RialMojoodi));
            Assert.Equal(new[] { 2000m, 12000m, 8000m }, Q<TafsiliKala>().Where(k => k.KalaID == kala.ID).OrderBy(k => k.ID).ToList().Select(k => k.RialMojoodi));
            var sale = Q<KardexRiali>().Where(k => k.KalaID == kala.ID).OrderBy(k => k.ID).ToList().Last();
            // The sale row is costed at 1000, the purchase price, not at the 1500 sale price:
            // 4×1000 = 4000.
            Assert.Equal((4, 1000, 4000, "فاکتور فروش"), (sale.Tedad, sale.Fee, sale.JamKol, sale.OnvanNoeSanad));

            var kholaseh = Q<KholasehKardexTedadi>().Single(k => k.KalaID == kala.ID);
            // In the summary the opening 2 counts as start-of-period stock, not as an inflow, so
            // Voroodi is just the purchased 10.
            Assert.Equal((2m, 10m, 4m, 8m), (kholaseh.MojoodiAvalDoreh, kholaseh.Voroodi, kholaseh.Khorooji, kholaseh.Mojoodi));
            var riali2 = Q<KholasehKardexTedadiRiali>().Single(k => k.KalaID == kala.ID);
            Assert.Equal((2000m, 10000m, 4000m, 8000m), (riali2.RialAvalDoreh, riali2.RialVoroodi, riali2.RialKhorooji, riali2.RialMojoodi));
            Assert.Equal(8000m, Q<KholasehTafsiliKala>().Single(k => k.KalaID == kala.ID).RialMojoodi);

            var kardex = Q<Kardex>().Single(k => k.KalaID == kala.ID);
            // Purchase and sale totals exclude the opening slip: 10 bought for 10000 and 4 sold
            // for 6000, averaging 1000 and 1500 a unit.
            Assert.Equal((10, 10000, 4, 6000, 1000, 1500), (kardex.MeghdarKharid, kardex.JamRialiKharidariShodeh, kardex.MeghdarForoosh, kardex.JamRialiForooshRafteh, kardex.MianginVazniFeeKharid, kardex.MianginVazniFeeForoosh));
            // Profit is 6000 − 4000 = 2000. The remaining 8 units are worth 8000.
            Assert.Equal((2000, 8, 8000), (kardex.KolSoodHaselAzForoosh, kardex.TedadMojoodiDarAnbar, kardex.ArzeshRialiMojoodi));
        }

        [Fact]
        public void UnconfirmedInvoicesStayOutOfStockAndProfit()
        {
            Shop.LogIn();
            var anbar = Shop.Anbar();
            var kala = Shop.Kala(1500);
            Kharid(anbar, kala, 10, 1000);
            // No customer is given and the invoice is only saved, never confirmed.
            var bazFactor = Shop.FactorForoosh(anbar, null, (kala, 5));
            bazFactor.Save();

            // Only the purchase reaches the kardex, so the unconfirmed sale has moved no stock.
            Assert.Equal(new[] { "FactorKharid" }, Q<KardexTedadi>().Where(k => k.KalaID == kala.ID).Select(k => k.Type).ToList());
            Assert.Equal((0, 10), Q<VoroodiKhoroojiKala>().Where(v => v.KalaID == kala.ID).Select(v => new { v.Khorooji, v.Mojoodi }).ToList().Select(v => (v.Khorooji, v.Mojoodi)).Single());
            Assert.Empty(Q<SoodBeTafkikFactor>().Where(f => f.SanadID == bazFactor.ID).ToList());
            // The document list still shows the saved invoice, totalling 5 × 1500 = 7500.
            Assert.Equal(7500m, Q<Asnad>().Single(a => a.SanadID == bazFactor.ID).JamBahayeKol);
        }

        [Fact]
        public void StockInAndOutFollowsATransferBetweenWarehouses()
        {
            Shop.LogIn();
            var mabda = Shop.Anbar();
            var maghsad = Shop.Anbar();
            var kala = Shop.Kala(1500);
            // Five units are opened in the source warehouse, then three are moved to the
            // destination, which the callback sets on the transfer slip.
            Anbari(mabda, kala, 5, "EftetahiyehAnbar");
            Anbari(mabda, kala, 3, "HavalehEnteghal", s => s.AnbarMaghsad = maghsad);

            // Per-warehouse stock is 5−3 = 2 at the source and 3 at the destination.
            Assert.Equal((2m, 3m), (Shop.Mojoodi(kala, mabda), Shop.Mojoodi(kala, maghsad)));
            // A transfer does not change the overall quantity, so the total stays 5.
            Assert.Equal(5m, ForooshgahContext.Kala.First(k => k.ID == kala.ID).MojoodiKol);
            Assert.Equal(5, Q<KalaList>().Single(k => k.ID == kala.ID).MojoodiKol);
            var voroodiKhorooji = Q<VoroodiKhoroojiKala>().Single(v => v.KalaID == kala.ID);
            // Inflows count both the opening 5 and the 3 arriving, which makes 8. Outflows count
            // the 3 leaving, so 8 − 3 = 5.
            Assert.Equal((8, 3, 5), (voroodiKhorooji.Voroodi, voroodiKhorooji.Khorooji, voroodiKhorooji.Mojoodi));
            var ersal = Q<ErsalKalaBeAnbar>().Single(e => e.KalaID == kala.ID);
            Assert.Equal((8m, 3m), (ersal.MeghdarVoroodi, ersal.MeghdarKhorooji));
            // The opening slip gives one row of 5, and the transfer slip gives two rows of 3.
            Assert.Equal(new[] { 5m, 3m, 3m }, Q<AsnadAnbarReport>().Where(r => r.CodeKala == kala.Code).OrderBy(r => r.ID).Select(r => r.Meghdar).ToList());
            var perAnbar = Q<KholasehKardexTedadi>().Where(k => k.KalaID == kala.ID).ToList();
            Assert.Equal((5m, 0m, 3m, 2m), perAnbar.Where(k => k.AnbarID == mabda.ID).Select(k => (k.MojoodiAvalDoreh, k.Voroodi, k.Khorooji, k.Mojoodi)).Single());
            Assert.Equal((0m, 3m, 0m, 3m), perAnbar.Where(k => k.AnbarID == maghsad.ID).Select(k => (k.MojoodiAvalDoreh, k.Voroodi, k.Khorooji, k.Mojoodi)).Single());
        }

        /// <summary>The one SoodZyan row as the view computes it now: a row already in the session would be served from its cache.</summary>
        private static SoodZyan SoodZyanNow()
        {
            // Loads every SoodZyan row the session holds and evicts it, so that Single below
            // re-reads the view instead of returning a cached instance.
            Q<SoodZyan>().ToList().ForEach(ForooshgahContext.EvictEntity);
            var soodZyan = Q<SoodZyan>().Single();
            // Evicting the returned row detaches it, so a later call gets a fresh instance and
            // this snapshot keeps its old values for comparison.
            ForooshgahContext.EvictEntity(soodZyan);
            return soodZyan;
        }

        [Fact]
        public void StockTakeRoundsAreSummedPerWarehouseAndPeriod()
        {
            Shop.LogIn();
            var anbar = Shop.Anbar();
            Shop.Kala(1000);
            // The warehouse is cleared of the stock-take flag before a round is started on it.
            anbar.DarhaleAnbargardani = false;
            var settings = ForooshgahContext.AnbarGardaniSettings;
            // Allows two counting rounds. The test confirms one, so the summary reports one round
            // with the stock take still in progress.
            settings.TedadDafeAnbarGardani = 2;
            MercuryContext.CurrentSession.SaveSettings(settings);
            SanadAnbarGardani.ShorooAnbarGardani(anbar);
            var sheet = SanadAnbarGardani.Create(anbar);
            sheet.Confirm();

            var kholaseh = Q<KholasehAsnadAnbarGardani>().Single(k => k.AnbarID == anbar.ID);
            Assert.Equal((1, 1, "در حال انبارگردانی", sheet.DorehMaliID.Value), (kholaseh.Doreh, kholaseh.TedadDafeShomaresh, kholaseh.VazeyatAnbarGardani, kholaseh.DorehMaliID));
            Assert.Equal(Commons.Foundation.PersianDateUtil.GetPersianDate(sheet.Tarikh.Value, false, true), kholaseh.TarikhShoroo);
        }

        [Fact]
        public void ProfitIsSalesLessTheAveragePurchaseCost()
        {
            Shop.LogIn();
            var anbar = Shop.Anbar();
            var kala = Shop.Kala(1500);
            var moshtari = Shop.ShakhsHaghighi(NoeFaaliyat.Moshtari);
            // Snapshot taken before any purchase or sale, so only the changes below are compared
            // and other tests' documents cancel out.
            var soodZyan = SoodZyanNow();
            Kharid(anbar, kala, 10, 1000);
            var factor = Foroosh(anbar, kala, 4, moshtari);

            var sood = Q<SoodBeTafkikFactor>().Single(s => s.SanadID == factor.ID);
            // The sale is 4 × 1500 = 6000, less a cost of 4 × 1000 = 4000, which gives a profit of
            // 2000.
            Assert.Equal((6000, 2000), (sood.SarJam, sood.Sood));
            Assert.Equal(2000, Q<SoodBeTafkikTarafHesab>().Single(s => s.TarafHesabID == moshtari.ID).Sood);
            var line = Q<SoodBeTafkikKala>().Single(s => s.SanadID == factor.ID);
            // IsVoroodi is 0 for this outgoing line, and 6 units remain after the sale.
            Assert.Equal((4m, 4000m, 6000m, 2000m, 0, 6m), (line.Meghdar, line.ArzeshRiali, line.MablaghInFactor, line.SoodNakhales, line.IsVoroodi, line.Mojoodi));
            var kholaseh = Q<KholasehSoodBeTafkikKala>().Single(s => s.KalaID == kala.ID);
            Assert.Equal((6m, 6000m, 2000m), (kholaseh.Mojoodi, kholaseh.RialMojoodi, kholaseh.SoodNakhales));
            Foroosh(anbar, kala, 1, moshtari);
            var after = SoodZyanNow();
            // Checked as differences from the earlier snapshot. The purchase adds its 10000 to net
            // purchases.
            Assert.Equal((soodZyan.NakhalesForoosh + 8000, soodZyan.KharidKhales + 10000), (after.NakhalesForoosh, after.KharidKhales));
            // Gross profit must equal net sales less the cost of goods sold.
            Assert.Equal(after.KhalesForoosh - after.BahayeTamamShodehKalayeForooshRafte, after.SoodNakhales);
        }

        [Fact]
        public void PartyStatementRunsTheBalanceOverInvoices()
        {
            Shop.LogIn();
            var anbar = Shop.Anbar();
            var kala = Shop.Kala(1500);
            var party = Shop.ShakhsHaghighi(NoeFaaliyat.Moshtari);
            // One person acts as both supplier and customer, so purchases and sales land on the
            // same statement.
            var kharid = Kharid(anbar, kala, 10, 1000, party);
            var foroosh = Foroosh(anbar, kala, 4, party);
            var daryaft = DaryaftPardakht<Daryaft>(ForooshgahContext.LoggedInSandooghdar, party, NoeVajh.Naghdi, 2000);

            var moroor = Q<MoroorGardeshMaliTarafHesab>().Where(m => m.TarafHesabID == party.ID).OrderBy(m => m.ID).ToList();
            // The running balance starts with the purchase credit at −10000, the sale debit of
            // 6000 brings it to −4000, and the 2000 cash receipt is a credit that takes it to
            // −6000. Only the receipt row is flagged as a receipt or payment.
            Assert.Equal(new[] { (kharid.ID, 0d, 10000d, -10000m, false), (foroosh.ID, 6000d, 0d, -4000m, false), (daryaft.ID, 0d, 2000d, -6000m, true) },
                moroor.Select(m => (m.SanadID, m.BedehkariTeyDoreh, m.BestankariTeyDoreh, m.MandehTajamoeiPayanDoreh, m.IsDaryaftPardakht.Value)));
            var asnad = Q<AsnadTarafHesab>().Single(a => a.TarafHesabID == party.ID);
            Assert.Equal((6000, 10000, 2000, -6000), (asnad.JamForoosh, asnad.JamKharid, asnad.JamDaryaft, asnad.Mandeh));
            var perSanad = Q<TarafHesabBedehkarBestankarSanad>().Where(t => t.TarafHesabID == party.ID).OrderBy(t => t.ID).ToList();
            Assert.Equal(new[] { (NoeSanad.FactorKharid, 0, 10000), (NoeSanad.FactorForoosh, 6000, 0), (NoeSanad.Daryaft, 0, 2000) }, perSanad.Select(t => (t.NoeSanad.Value, t.Bedehkar, t.Bestankar)));
            Assert.Equal(6000, Q<KholasehTarafHesabSanad>().Single(t => t.TarafHesabID == party.ID && t.NoeSanad == NoeSanad.FactorForoosh).Bedehkar);
            var taraz = Q<TarazMaliTarafHesab>().Where(t => t.sanadID == foroosh.ID).ToList().Single();
            // On the sale's trial-balance row, 4 units are charged 6000 and the running balance
            // after it is −4000.
            Assert.Equal((kala.Onvan, 4m, 6000m, -4000m), (taraz.SharhSanad, taraz.Meghdar, taraz.Bedehkar, taraz.MandehTajamoei));
            var radif = Q<RadifSanadKalaDarMoroorGardeshMaliTarafHesab>().Single(r => r.SanadID == foroosh.ID);
            // Invoice line detail: 4 units × 1500 = 6000.
            Assert.Equal((kala.Onvan, 4d, 1500d, 6000d), (radif.Kala, radif.Meghdar, radif.BahayeVahed, radif.BahayeKol));
        }

        [Fact]
        public void BankAccountTurnoverRunsItsBalance()
        {
            Shop.LogIn();
            var party = Shop.ShakhsHaghighi(NoeFaaliyat.Moshtari);
            var noe = new NoeHesabBanki { Onvan = "جاری", DastehChekDarad = false };
            noe.Save();
            var shobeh = new ShobehBank { Bank = Shop.Bank(), CodeShobeh = "1", NamShobeh = "مرکزی" };
            shobeh.Save();
            // Account number made unique with Shop.Next so the filter by HesabBankiID finds only
            // this account.
            var hesab = new HesabBanki { Nam = "حساب", NamKhanevadegi = "بانکی", ShomarehHesabBanki = "H" + Shop.Next(), NoeHesabBanki = noe, Shobeh = shobeh, NamSahbHesab1 = "فروشگاه" };
            hesab.AfterCreation();
            hesab.Save();
            DaryaftPardakht<Daryaft>(hesab, party, NoeVajh.Naghdi, 3000);
            DaryaftPardakht<Pardakht>(hesab, party, NoeVajh.Naghdi, 1000);

            var rows = Q<MoroorGardeshMaliHesabBanki>().Where(m => m.HesabBankiID == hesab.ID).OrderBy(m => m.ID).ToList();
            // A receipt into the account is a debit and a payment out is a credit: 3000, then 3000
            // − 1000 = 2000.
            Assert.Equal(new[] { (3000m, 0m, 3000m), (0m, 1000m, 2000m) }, rows.Select(m => (m.BedehkariTeyDoreh, m.BestankariTeyDoreh, m.MandehTajamoeiPayanDoreh)));
            Assert.Equal(hesab.ShomarehHesabBanki, rows[0].OnvanHesabBanki);
        }

        [Fact]
        public void PartyBalanceProfitAndBankTurnoverAgreeWithTheirSummaries()
        {
            var sandooghdar = Shop.LogIn();
            var anbar = Shop.Anbar();
            var (asal, daftar) = (Shop.Kala(25000), Shop.Kala(8000));
            (asal.MashmoolMaliat, daftar.MashmoolMaliat) = (true, false);
            asal.Save();
            daftar.Save();
            var (a, b, hesab) = (Shop.ShakhsHaghighi(), Shop.ShakhsHaghighi(), Shop.HesabBanki());
            // The 9% tax rate is in force only for the documents posted inside this callback.
            Shop.SanadSettings(s => s.DarsadMaliat = 0.09m, () =>
            {
                Shop.FactorKharid(Shop.ShakhsHaghighi(NoeFaaliyat.TaminKonandeh), anbar, (asal, 20, 18000), (daftar, 50, 5000)).Confirm();
                var foroosh = Shop.FactorForoosh(anbar, a, (asal, 3), (daftar, 4)).Confirmed();
                var bargasht = foroosh.BargashtAzForoosh();
                // The return keeps only the first line, the taxable item, and takes back just 1
                // unit.
                bargasht.Radifha.RemoveAt(1);
                bargasht.Radifha[0].Meghdar = 1;
                bargasht.Confirm();
                var etebari = Shop.FactorForoosh(anbar, b, (asal, 2), (daftar, 5));
                // A 2000 discount on the second line of the credit sale to b.
                etebari.Radifha[1].Takhfif = 2000;
                etebari.Confirm();
                // A receipt from b by bank deposit notice, booked to our account hesab.
                var daryaft = DaryaftPardakht<Daryaft>(sandooghdar, b, NoeVajh.ElamiehVarizYaBardasht, 10000, r => r.ShomarehHesabMa = hesab);
                // Moves 60000 from the cash box into the account. Net of the 10000 receipt and the
                // 50000 supplier payment, the account ends at 10000 + 60000 − 50000 = 20000.
                var variz = Shop.DaryaftPardakht<Pardakht>(sandooghdar, hesab, NoeSanad.SandooghBeBank);
                Shop.RadifDaryaftPardakht(variz, NoeVajh.ElamiehVarizYaBardasht, 60000, hesab);
                variz.Confirm();
                DaryaftPardakht<Pardakht>(hesab, Shop.ShakhsHaghighi(NoeFaaliyat.TaminKonandeh), NoeVajh.Naghdi, 50000);

                // Returns the running balance on the latest row among the given documents,
                // ordering in memory by date, then document ID, then row ID.
                decimal Taraz(params int[] asnad) => Q<TarazMaliTarafHesab>().Where(t => asnad.Contains(t.sanadID)).ToList().OrderBy(t => (t.Tarikh, t.sanadID, t.ID)).Last().MandehTajamoei;
                Assert.Equal((87000m, 82000m), (Taraz(foroosh.ID, bargasht.ID), Taraz(etebari.ID, daryaft.ID)));
                var bank = Q<MoroorGardeshMaliHesabBanki>().Where(m => m.HesabBankiID == hesab.ID).ToList().OrderBy(m => (m.SanadID, m.ID)).Last();
                var kholaseh = ForooshgahContext.KholasehMoroorGardeshMaliHesabBanki(MercuryContext.CurrentDate.Value.Date, MercuryContext.CurrentDate.Value, 1, hesab.ID).Single();
                // The last turnover row and the summary for today up to now must agree on the
                // closing balance.
                Assert.Equal((20000m, 20000m), (bank.MandehTajamoeiPayanDoreh, kholaseh.MandehTajamoeiPayanDoreh));
                // Profit on the credit sale excludes tax. The first item gives 2×25000 − 2×18000 =
                // 14000, and the second gives 5×8000 − 2000 − 5×5000 = 13000, for a total of
                // 27000.
                Assert.Equal(27000, Q<SoodBeTafkikFactor>().Single(s => s.SanadID == etebari.ID).Sood);
                // For a, after the return, the first item gives 2 units × 7000 = 14000 and the
                // second gives 4 × 3000 = 12000, for a total of 26000.
                Assert.Equal((26000, 27000), (Q<SoodBeTafkikTarafHesab>().Single(s => s.TarafHesabID == a.ID).Sood, Q<SoodBeTafkikTarafHesab>().Single(s => s.TarafHesabID == b.ID).Sood));
            });
        }

        [Fact]
        public void CashierTurnoverCountsCashAndChequesStayAtTheTill()
        {
            var sandooghdar = Shop.LogIn();
            var party = Shop.ShakhsHaghighi(NoeFaaliyat.Moshtari);
            DaryaftPardakht<Daryaft>(sandooghdar, party, NoeVajh.Naghdi, 2000);
            DaryaftPardakht<Pardakht>(sandooghdar, party, NoeVajh.Naghdi, 500);
            var bank = Shop.Bank();
            // The cheque's details are filled in inside the line callback, so they are in place
            // when the receipt is confirmed. It is due 30 days ahead.
            var daryaft = DaryaftPardakht<Daryaft>(sandooghdar, party, NoeVajh.Chek, 5000, radif =>
            {
                var chek = radif.DaryaftPardakhtChek.Chek;
                (chek.NoeChek, chek.Bank, chek.CodeShobeh, chek.SharhChek, chek.ShomarehMadrak, chek.Tarikh, chek.Mablagh) = (NoeChek.Aadi, bank, "1", "چک", "C" + Shop.Next(), DateTime.Today.AddDays(30), 5000);
            });

            var rows = Q<MoroorGardeshMaliSandooghdar>().Where(m => m.SandooghdarID == sandooghdar.ID).OrderBy(m => m.ID).ToList();
            // Only the two cash movements appear: 2000 in, then 500 out, leaving 1500. The cheque
            // receipt adds no turnover row.
            Assert.Equal(new[] { (2000d, 0d, 2000d), (0d, 500d, 1500d) }, rows.Select(m => (m.BedehkariTeyDoreh, m.BestankariTeyDoreh, m.MandehTajamoeiPayanDoreh)));
            var chekha = Q<ChekHayeNazdSandoogh>().Where(c => c.SandooghdarID == sandooghdar.ID).ToList();
            // The cheque is listed as held at the cashier's till instead.
            Assert.Equal(5000m, chekha.Single().Chek.Mablagh);
        }

        [Fact]
        public void SettlementSplitsInvoicesIntoCashCreditAndOnAccountDebt()
        {
            Shop.LogIn();
            var anbar = Shop.Anbar();
            var kala = Shop.Kala(1000);
            var moshtari = Shop.ShakhsHaghighi(NoeFaaliyat.Moshtari);
            // An on-account sale of 2 × 1000 = 2000.
            var naseyeh = Foroosh(anbar, kala, 2, moshtari);
            // FactorForoosh.IsEtebari hides the mapped SanadKala.IsEtebari; the mapped one is what is stored.
            var etebari = Foroosh(anbar, kala, 3, f => { f.Moshtari = moshtari; ((SanadKala)f).IsEtebari = true; });

            var naghd = Foroosh(anbar, kala, 4, moshtari);
            // A cash receipt generated from the invoice, which must be saved and then confirmed
            // before it settles the 4000 sale.
            var daryaft = naghd.DaryaftNaghdi();
            daryaft.Save();
            daryaft.Confirm();

            var detail = Q<TasviehFactorTarafHesabDetail>().Where(d => d.TarafHesabID == moshtari.ID).OrderBy(d => d.SanadID).ToList();
            // Each invoice's total falls into exactly one column: on-account 2000, credit 3000 or
            // paid in cash 4000.
            Assert.Equal(new[] { (naseyeh.ID, 2000m, 2000m, 0m, 0m), (etebari.ID, 3000m, 0m, 3000m, 0m), (naghd.ID, 4000m, 0m, 0m, 4000m) },
                detail.Select(d => (d.SanadID, d.Sarjam, d.BedehiNesiyeh, d.BedehiEtebari, d.MablaghNaghdi)));
            var list = Q<ListTasviehFactorTarafHesab>().Single(l => l.TarafHesabID == moshtari.ID);
            // List totals: 2000 + 3000 + 4000 = 9000.
            Assert.Equal((9000m, 2000m, 3000m, 4000m), (list.Sarjam, list.JamBedehiNesiyeh, list.JamBedehiEtebari, list.JamNaghdi));
            var perKala = Q<TasviehBeTafkikKala>().Single(t => t.KalaID == kala.ID);
            // Per goods item: 9 units worth 9000, of which 3 units (3000) are on credit and 4
            // units (4000) are settled in cash.
            Assert.Equal((9m, 9000m, 3000m, 3m, 4000m, 4m), (perKala.JamMeghdar, perKala.JamKol, perKala.MablaghBedehiEtebari, perKala.MeghdarBedehiEtebari, perKala.MablaghTasviehNaghdi, perKala.MeghdarTasviehNaghdi));
            var perLine = Q<TasviehBetafkikKalaDetail>().Where(t => t.KalaID == kala.ID).ToList();
            Assert.Equal((3000m, 4000m), (perLine.Sum(t => t.MablaghBedehiEtebari), perLine.Sum(t => t.MablaghTasviehNaghdi)));
            var tasvieh = Q<AsnadDaryaftPardakht>().Single(a => a.ID == daryaft.ID);
            // The receipt's view row points back to the settlement document it created.
            Assert.Equal((NoeSanad.Daryaft, 4000, daryaft.SanadTasvieh.ID), (tasvieh.NoeSanad.Value, tasvieh.SarJam, tasvieh.SanadTasviehID));
        }

        [Fact]
        public void PartyProductTotalsSplitSalesAndPurchases()
        {
            Shop.LogIn();
            var anbar = Shop.Anbar();
            var kala = Shop.Kala(1500);
            var party = Shop.ShakhsHaghighi(NoeFaaliyat.Moshtari);
            Kharid(anbar, kala, 10, 1000, party);
            Foroosh(anbar, kala, 4, party);
            Foroosh(anbar, kala, 1, party);

            var row = Q<TarafHesabKala>().Where(t => t.TarafHesabID == party.ID && t.KalaID == kala.ID).ToList();
            // Totals are summed over every matching row, so the check holds however the view
            // splits them. Sales are 4+1 = 5 units worth 7500, and the purchase is 10 units worth
            // 10000.
            Assert.Equal((5, 10, 7500, 10000), (row.Sum(r => r.JamMeghdarForoosh), row.Sum(r => r.JamMeghdarKharid), row.Sum(r => r.JamForoosh), row.Sum(r => r.JamKharid)));
        }

        [Fact]
        public void ChequeDueDatesCountDaysAhead()
        {
            var bank = Shop.Bank();
            var chek = new Chek();
            chek.AfterCreation();
            chek.NoeChek = NoeChek.Aadi;
            chek.Bank = bank;
            chek.CodeShobeh = "1";
            chek.SharhChek = "چک";
            chek.ShomarehMadrak = Shop.Next().ToString();
            chek.Mablagh = 5000;
            // Due 10 days from today, so the days-until-due column reads 10.
            chek.Tarikh = DateTime.Today.AddDays(10);
            chek.Save();

            var raas = Q<RaasChek>().Single(r => r.ID == chek.ID);
            Assert.Equal((5000m, 10L), (raas.Mablagh, raas.ModateChek));
        }

        [Fact]
        public void LookUpListsGoodsServicesAndParties()
        {
            var kala = Shop.Kala(1500);
            var khedmat = Shop.Kala(800);
            // Marking the second item as a service makes it appear under type 2 in the search
            // view.
            khedmat.Khedmat = true;
            khedmat.Save();
            var party = Shop.ShakhsHaghighi(NoeFaaliyat.Moshtari);

            var kalaha = Q<Kalaha>().Single(k => k.Code == kala.Code);
            Assert.Equal((kala.Vahed.Onvan, 1500d), (kalaha.OnvanVahed, kalaha.GheymatForoosh));
            // Restricted to this test's goods, service and party. The types are 1 for goods, 2 for
            // services and 3 for parties.
            var search = Q<KalaKhadamatTarafHesabSearch>().Where(r => (r.ResultId == kala.ID || r.ResultId == khedmat.ID) && r.Type < 3 || r.ResultId == party.ID && r.Type == 3).ToList();
            Assert.Equal(new[] { (kala.Onvan, 1), (khedmat.Onvan, 2), ("طرف " + party.NamKhanevadegi, 3) }, search.OrderBy(r => r.Type).Select(r => (r.Onvan, r.Type)));
        }

        [Fact]
        public void CommissionIsAPercentOfTheSalespersonsSales()
        {
            Shop.LogIn();
            var anbar = Shop.Anbar();
            var kala = Shop.Kala(1500);
            // A salesperson earning 10 percent commission.
            var forooshandeh = new Karmand { Nam = "فروشنده", NamKhanevadegi = "شماره " + Shop.Next(), Forooshandeh = true, DarsadPoorsant = 10 };
            forooshandeh.AfterCreation();
            forooshandeh.Save();
            Foroosh(anbar, kala, 4, f => f.Forooshandeh = forooshandeh);
            // This sale names no salesperson, so it adds nothing to the commission.
            Foroosh(anbar, kala, 2);

            var poorsant = Q<Poorsant>().Single(p => p.ForooshandehID == forooshandeh.ID);
            // Only the first sale counts: 4 × 1500 = 6000, and 10% of it is 600.
            Assert.Equal((6000, 10, 600), (poorsant.JamForoosh, poorsant.DarsadPoorsant, poorsant.Meghdar));
        }
    }
}
