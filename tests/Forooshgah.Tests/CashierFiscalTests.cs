/*
 * Exercises the SanadHesabSandooghdar close-out, the closing and reopening of DorehMali periods,
 * party opening balances, an installment booklet and the turnover summaries. Each test logs in
 * through Shop, builds and confirms documents, then reads the results back, usually after
 * MercuryContext.ResetSession. The private helpers at the end reproduce the host's call orders:
 * Create, then Confirm, then Close for a close-out, and ClosingAvailable, then ClosingDorehMali
 * for a period. Tests that close a period first call DatabaseFixture.Recreate. All but one of them
 * reopen the closed period at the end, most of them in a finally block.
 */
using System;
using System.Linq;
using Forooshgah;
using Mercury.Framework;
using Xunit;

namespace Forooshgah.Tests
{
    /// <summary>
    /// Being in the "Database" xunit collection keeps these tests from running in parallel with
    /// other classes of that collection. They still share rows such as the active period, so tests
    /// that close a period put it back afterwards.
    /// </summary>
    [Collection("Database")]
    public class CashierFiscalTests
    {
        /// <summary>
        /// Two cashiers each have a cash receipt, and both close-outs are built before either is
        /// confirmed. Confirming the first must take only its own 3000, and the second must still
        /// find its own receipt later.
        /// </summary>
        [Fact]
        public void CashierCloseOutHandsCashToCentralCashBox()
        {
            // The second LogIn below changes the logged-in cashier, so this Karmand is assigned
            // back to LoggedInSandooghdar before the close-outs are built.
            var sandooghdar = Shop.LogIn();
            // 3 units at 1000 make a 3000 cash receipt, which is the amount the first close-out
            // must find on hand and hand over.
            var factor = Shop.FactorForoosh(Shop.Anbar(), null, (Shop.Kala(1000), 3)).Confirmed();
            var daryaft = factor.DaryaftNaghdi();
            daryaft.Save();
            daryaft.Confirm();
            var digari = Shop.LogIn();
            // The other cashier's 1 × 1000 receipt must stay outside the first close-out and keep
            // a null link until its own close-out is confirmed.
            var daryaftDigari = Shop.FactorForoosh(Shop.Anbar(), null, (Shop.Kala(1000), 1)).Confirmed().DaryaftNaghdi();
            daryaftDigari.Save();
            daryaftDigari.Confirm();
            ForooshgahContext.LoggedInSandooghdar = sandooghdar;

            // Another desk opens the other cashier's close-out before this one is confirmed.
            MercuryContext.ResetSession();
            // Create takes the range from the start of today to now for each cashier. Building
            // both here means the first Confirm runs while the second close-out already exists
            // unconfirmed.
            var hesab = Create(sandooghdar);
            var hesabDigari = Create(digari);
            hesab.Confirm();
            hesab.Close();

            // The tuple checks both links in one assertion: the first receipt carries the new
            // close-out's ID and the other cashier's receipt is still null.
            Assert.Equal((hesab.ID, null), (Closer(daryaft), Closer(daryaftDigari)));
            // The test never sets MablaghDaryaftiAzSandooghdar, yet it equals the 3000 cash on
            // hand after confirming.
            Assert.Equal(3000, hesab.JamKolMojoodiNaghdNazdSandoogh);
            Assert.Equal(3000, hesab.MablaghDaryaftiAzSandooghdar);
            // The summary row titled with the sale-invoice kind counts the one invoice and its
            // 3000 in cash.
            var kholaseh = hesab.Kholase.Single(k => k.OnvanNoeSanad == "فاکتور فروش");
            Assert.Equal(1, kholaseh.Tedad);
            Assert.Equal(3000, kholaseh.MablaghNaghd);
            // Closing produces exactly one Pardakht linked back to the close-out. Single throws if
            // there is none or more than one.
            var tahvil = ForooshgahContext.Pardakht.Single(p => p.SanadHesabSandooghdarID == hesab.ID);
            Assert.Equal(NoeSanad.SandooghBeSandooghMarkazi, tahvil.NoeSanad);
            Assert.Equal(3000, tahvil.MablaghNaghd);
            // The sale invoice itself, and not only its receipt, carries the close-out's ID.
            Assert.Equal(hesab.ID, Closer(factor));

            // The other close-out is stored and confirmed after a restart, with no Create run since.
            hesabDigari.Save();
            // The static idSanadha is cleared before reloading, so the second close-out's Confirm
            // cannot lean on anything a Create call left in it. The receipt must still end up
            // linked to this close-out.
            SanadHesabSandooghdar.idSanadha = null;
            hesabDigari = Shop.Reload(hesabDigari);
            hesabDigari.Confirm();
            Assert.Equal(hesabDigari.ID, Closer(daryaftDigari));
        }

        /// <summary>
        /// There are two refusals here: a close-out with no documents in range, and a collected
        /// amount above the cash on hand. The failed Confirm must leave the receipt unstamped.
        /// </summary>
        [Fact]
        public void CloseOutRefusesEmptyRangeAndCollectingMoreThanCashOnHand()
        {
            var sandooghdar = Shop.LogIn();
            // The fresh cashier has no documents today, so the helper's Create/Confirm sequence
            // throws a DataAnnotations ValidationException carrying the empty-range message.
            var error = Assert.Throws<System.ComponentModel.DataAnnotations.ValidationException>(() => Close(sandooghdar));
            Assert.Contains("در این بازه تاریخی سندی برای تسویه وجود ندارد", error.Message);

            var daryaft = Shop.FactorForoosh(Shop.Anbar(), null, (Shop.Kala(1000), 2)).Confirmed().DaryaftNaghdi();
            daryaft.Save();
            daryaft.Confirm();
            MercuryContext.ResetSession();
            // 2 × 1000 gives 2000 on hand. Setting the collected amount to 2100 exceeds it by 100,
            // so Confirm must throw.
            var hesab = Create(sandooghdar);
            Assert.Equal(2000, hesab.JamKolMojoodiNaghdNazdSandoogh);
            hesab.MablaghDaryaftiAzSandooghdar = 2100;
            error = Assert.Throws<System.ComponentModel.DataAnnotations.ValidationException>(() => hesab.Confirm());
            Assert.Contains("مبلغ تسویه نمی تواند از جمع کل موجودی نقد نزد صندوق بیشتر باشد", error.Message);
            // After the refused Confirm, the receipt still has no close-out link.
            Assert.Null(Closer(daryaft));
        }

        /// <summary>
        /// The close-out counts the cheque that is at the till. It can be cancelled while the
        /// cheque stays NazdSandoogh, but not after the cheque's status moves on.
        /// </summary>
        [Fact]
        public void CloseOutHandsChequesOverAndCannotBeCancelledOnceTheyLeave()
        {
            var sandooghdar = Shop.LogIn();
            // A cash payment of the range is stamped with the close-out too, before its hand-over payment.
            Shop.RadifDaryaftPardakht(Shop.DaryaftPardakht<Pardakht>(sandooghdar, Shop.ShakhsHaghighi(NoeFaaliyat.TaminKonandeh)), NoeVajh.Naghdi, 500).Sanad.Confirm();
            // The helper's cheque of 2000 is the only cheque this cashier has on hand.
            var chek = DaryaftChek(sandooghdar);

            var hesab = Close(sandooghdar);
            // One cheque for 2000m appears in both the count and the total fields of the
            // close-out.
            Assert.Equal((1, 2000m), (hesab.TedadKolChekHayeNazdSandoogh, hesab.JamKolMabaleghChekHayeNazdSandoogh));
            // Rows stored in ID order, as after CLUSTER: a scan meets the cash payment before the hand-over payment.
            using (var handler = new SessionHandler()) handler.Session.Execute("CLUSTER dbo.Sanad USING sanad_pkey");
            MercuryContext.ResetSession();
            // The cheque is queried again rather than read from the object DaryaftChek returned,
            // so the stored place and status are the ones checked.
            chek = ForooshgahContext.Chek.Single(c => c.ID == chek.ID);
            // After closing, the cheque's MahalChekID is 3 and its status is still NazdSandoogh.
            Assert.Equal((3, VazeyatChek.NazdSandoogh), (chek.MahalChekID, chek.AkharinVazeyatChek));
            hesab = ForooshgahContext.SanadHesabSandooghdarForList.Single(s => s.ID == hesab.ID);
            // The close-out is loaded through SanadHesabSandooghdarForList, the set the cancel
            // check is asked on.
            Assert.True(hesab.DeleteAvailable());
            // Only the cheque's status changes and is saved. The same loaded close-out then
            // reports DeleteAvailable false, so the check reads the cheque's current state.
            chek.AkharinVazeyatChek = VazeyatChek.VagozarShodeh;
            chek.Save();
            Assert.False(hesab.DeleteAvailable());
        }

        /// <summary>
        /// A stored close-out keeps its summary and cheque rows across a reload.
        /// DeleteSanadHesabSandooghdar then removes both kinds of rows by SanadID.
        /// </summary>
        [Fact]
        public void StoredCloseOutKeepsItsSummaryAndChequeRowsUntilCancelled()
        {
            var sandooghdar = Shop.LogIn();
            var daryaft = Shop.FactorForoosh(Shop.Anbar(), null, (Shop.Kala(1000), 2)).Confirmed().DaryaftNaghdi();
            daryaft.Save();
            daryaft.Confirm();
            DaryaftChek(sandooghdar);
            var hesab = Close(sandooghdar);
            // The summary row count is taken from the in-memory close-out, then compared with the
            // reloaded one.
            int kholaseh = hesab.Kholase.Count;

            hesab = Shop.Reload(hesab);
            // The reloaded close-out must have the same number of summary rows and exactly one
            // cheque row, the helper's 2000 cheque.
            Assert.Equal((kholaseh, 1), (hesab.Kholase.Count, hesab.ChekHa.Count));
            hesab.DeleteSanadHesabSandooghdar();
            // The rows are queried directly from the session, so any left behind would show even
            // if the close-out's own collections were emptied.
            Assert.False(MercuryContext.CurrentSession.Query<KholasehHesabSandooghdar>().Any(k => k.SanadID == hesab.ID));
            Assert.False(MercuryContext.CurrentSession.Query<ChekSanadHesabSandooghdar>().Any(c => c.SanadID == hesab.ID));
        }

        /// <summary>
        /// Cancelling a close-out clears the link on its invoice and receipt and removes the
        /// close-out with the documents pointing at it. Only the cashier's latest close-out may be
        /// cancelled.
        /// </summary>
        [Fact]
        public void CancelledCloseOutFreesItsDocuments()
        {
            var sandooghdar = Shop.LogIn();
            // 2 × 500 makes a 1000 receipt, which the first close-out takes.
            var factor = Shop.FactorForoosh(Shop.Anbar(), null, (Shop.Kala(500), 2)).Confirmed();
            var daryaft = factor.DaryaftNaghdi();
            daryaft.Save();
            daryaft.Confirm();
            var hesab = Close(sandooghdar);
            Assert.Equal(hesab.ID, Closer(daryaft));
            // The new cheque gives a second close-out something to settle, which makes the first
            // one no longer the last.
            DaryaftChek(sandooghdar);
            var badi = Close(sandooghdar);

            // Only the cashier's last close-out may be cancelled.
            MercuryContext.ResetSession();
            hesab = ForooshgahContext.SanadHesabSandooghdarForList.Single(s => s.ID == hesab.ID);
            Assert.False(hesab.DeleteAvailable());
            ForooshgahContext.SanadHesabSandooghdarForList.Single(s => s.ID == badi.ID).DeleteSanadHesabSandooghdar();
            // The close-out object is not reloaded after the later one is deleted, yet its answer
            // turns to true.
            Assert.True(hesab.DeleteAvailable());
            hesab.DeleteSanadHesabSandooghdar();

            Assert.Null(Closer(factor));
            Assert.Null(Closer(daryaft));
            // No Sanad is left with the close-out's ID or linked to it, which covers its hand-over
            // payment.
            Assert.False(ForooshgahContext.Sanad.Any(s => s.ID == hesab.ID || s.SanadHesabSandooghdarID == hesab.ID));
            // The freed 1000 in cash is collected again by a fresh close-out.
            Assert.Equal(1000, Close(sandooghdar).MablaghDaryaftiAzSandooghdar);
        }

        /// <summary>
        /// Closing a period carries the customer balance, the bank balance, the SandooghID 3
        /// balance and the warehouse stock into the new period's opening records.
        /// </summary>
        [Fact]
        public void ClosingFiscalPeriodCarriesBalancesIntoTheNext()
        {
            // Closing a period carries every warehouse and party of the database: start from a fresh one.
            DatabaseFixture.Recreate();
            var sandooghdar = Shop.LogIn();
            var anbar = Shop.Anbar();
            var kala = Shop.Kala(1000);
            var moshtari = Shop.ShakhsHaghighi();
            var doreh = ForooshgahContext.DorehMaliFaal.First();
            // This is read before the test's documents. The new period's opening for SandooghID 3
            // must equal it plus the 1000 the close-out hands over.
            decimal markazi = MandehMarkazi(doreh);
            // The sale is 3 × 1000 = 3000, with the cash receipt cut to 1000, so the customer
            // still owes 2000. That 2000 is the carried balance checked below.
            var factor = Shop.FactorForoosh(anbar, moshtari, (kala, 3)).Confirmed();
            var daryaft = factor.DaryaftNaghdi();
            daryaft.Radifha.First().Mablagh = 1000;
            daryaft.Save();
            daryaft.Confirm();
            Close(sandooghdar);
            var bank = Shop.HesabBanki();
            // The 400 paid into the new bank account becomes that account's opening balance in the
            // new period.
            Variz(sandooghdar, bank, 400);
            try
            {
                var jadid = CloseDoreh(doreh);

                // The new period is the only active one, in both DorehMaliFaal and MaliStates.
                Assert.Equal(jadid.ID, ForooshgahContext.DorehMaliFaal.Single().ID);
                Assert.Equal(jadid.ID, ForooshgahContext.MaliStates.DorehMaliFaal);
                Assert.Equal(2000, ForooshgahContext.AvvalDorehTarafHesab.Single(a => a.TarafHesabID == moshtari.ID && a.DorehMaliID == jadid.ID).Mablagh);
                Assert.Equal(400, ForooshgahContext.AvvalDorehHesabBanki.Single(a => a.HesabBankiID == bank.ID && a.DorehMaliID == jadid.ID).Mablagh);
                Assert.Equal(markazi + 1000, ForooshgahContext.AvvalDorehSandoogh.Single(a => a.SandooghID == 3 && a.DorehMaliID == jadid.ID).Mablagh);
                // The warehouse's opening document in the new period holds the -3 left by the
                // sale. Stock still reads -3, so the sale is not counted a second time.
                var eftetahiyeh = ForooshgahContext.SanadAnbar.Single(s => s.AnbarID == anbar.ID && s.DorehMaliID == jadid.ID);
                Assert.Equal(-3, eftetahiyeh.Radifha.Single().Meghdar);
                Assert.Equal(-3, Shop.Mojoodi(kala, anbar));
                // Once closed, the old period refuses ClosingAvailable with an
                // ApplicationException.
                Assert.Throws<ApplicationException>(() => ForooshgahContext.DorehMali.First(d => d.ID == doreh.ID).ClosingAvailable());
            }
            finally
            {
                // Leaves the shared database with its period open again (see the next test).
                Reopen(doreh);
            }
        }

        // The turnover details run each period's balance from that period's opening, as the summaries do; a party's balance is its last period's.
        [Fact]
        public void TurnoverDetailsRunEachPeriodFromItsOpening()
        {
            // Closing a period carries every warehouse and party of the database: start from a fresh one.
            DatabaseFixture.Recreate();
            Shop.LogIn();
            var moshtari = Shop.ShakhsHaghighi();
            var bank = Shop.HesabBanki();
            var doreh = ForooshgahContext.DorehMaliFaal.First();
            // Both documents are dated yesterday, inside the old period and before the new one
            // that CloseDoreh starts today. Sale 3000, receipt 1000, balance 2000.
            var dirooz = MercuryContext.CurrentDate.Value.Date.AddDays(-1);
            var factor = Shop.FactorForoosh(Shop.Anbar(), moshtari, (Shop.Kala(3000), 1));
            factor.Tarikh = dirooz;
            factor.Confirm();
            // The receipt has the bank account as TarafAval and the customer as the other side,
            // and carries 1000 in cash.
            var daryaft = Shop.DaryaftPardakht<Daryaft>(bank, moshtari);
            daryaft.Tarikh = dirooz;
            Shop.RadifDaryaftPardakht(daryaft, NoeVajh.Naghdi, 1000);
            daryaft.Confirm();
            try
            {
                CloseDoreh(doreh);
                // A 5000 sale in the new period, on top of the carried 2000 opening, brings the
                // balance to 7000.
                Shop.FactorForoosh(Shop.Anbar(), moshtari, (Shop.Kala(5000), 1)).Confirm();
                var session = MercuryContext.CurrentSession;
                var taraf = session.Query<MoroorGardeshMaliTarafHesab>().Where(m => m.TarafHesabID == moshtari.ID).Select(m => m.MandehTajamoeiPayanDoreh).ToList();
                // The values match the old period's 3000 then 2000 and the new period's opening
                // 2000 then 7000. They are sorted because the query gives no order.
                Assert.Equal(new[] { 2000m, 2000m, 3000m, 7000m }, taraf.OrderBy(m => m));
                // The party's balance is the last period's 7000, not a sum across periods.
                Assert.Equal(7000, session.Query<AsnadTarafHesab>().Single(a => a.TarafHesabID == moshtari.ID).Mandeh);
                // The bank account shows 1000 in each period: the old period's receipt and the new
                // period's carried opening.
                Assert.Equal(new[] { 1000m, 1000m }, session.Query<MoroorGardeshMaliHesabBanki>().Where(m => m.HesabBankiID == bank.ID).Select(m => m.MandehTajamoeiPayanDoreh).ToList());
            }
            finally
            {
                Reopen(doreh);
            }
        }

        [Fact]
        public void ReopeningLastClosedPeriodRemovesTheNextOne()
        {
            // Closing a period carries every warehouse and party of the database: start from a fresh one.
            DatabaseFixture.Recreate();
            Shop.LogIn();
            var anbar = Shop.Anbar();
            var kala = Shop.Kala(700);
            // 2 units at 700 leave the stock at -2, which must survive the close and the reopen.
            Shop.FactorForoosh(anbar, null, (kala, 2)).Confirm();
            var doreh = ForooshgahContext.DorehMaliFaal.First();
            // The active period refuses OpeningAvailable with an ApplicationException.
            Assert.Throws<ApplicationException>(() => doreh.OpeningAvailable());
            var jadid = CloseDoreh(doreh);
            MercuryContext.ResetSession();
            doreh = ForooshgahContext.DorehMali.First(d => d.ID == doreh.ID);

            // No assertion is needed: the call must simply not throw now that this period is
            // closed and the next one is the last.
            doreh.OpeningAvailable();
            doreh.OpeningDorehMali();

            Assert.Equal(doreh.ID, ForooshgahContext.DorehMaliFaal.Single().ID);
            Assert.Equal(doreh.ID, ForooshgahContext.DorehMaliUserSettings.DorehMaliJari);
            Assert.Equal(doreh.ID, ForooshgahContext.MaliStates.DorehMaliFaal);
            // Reopening removes the next period together with its documents and opening records.
            // The current and active period return to the old one in every place checked.
            Assert.False(ForooshgahContext.DorehMali.Any(d => d.ID == jadid.ID));
            Assert.False(ForooshgahContext.Sanad.Any(s => s.DorehMaliID == jadid.ID));
            Assert.False(ForooshgahContext.AvvalDorehTarafHesab.Any(a => a.DorehMaliID == jadid.ID));
            Assert.False(ForooshgahContext.AvvalDorehSandoogh.Any(a => a.DorehMaliID == jadid.ID));
            // Stock reads -2 again, so the removed period's opening document left no trace.
            Assert.Equal(-2, Shop.Mojoodi(kala, anbar));
        }

        [Fact]
        public void SupervisorsDeskMovesToTheNewPeriodWithTheOtherUsers()
        {
            // Closing a period carries every warehouse and party of the database: start from a fresh one.
            DatabaseFixture.Recreate();
            var sandooghdar = Shop.LogIn();
            // The period is closed while the Sandooghdar with ID 4 is logged in.
            ForooshgahContext.LoggedInSandooghdar = ForooshgahContext.Sandooghdar.First(k => k.ID == 4);
            var doreh = ForooshgahContext.DorehMaliFaal.First();
            CloseDoreh(doreh);
            try
            {
                // A cashier who goes back to the closed period in the same process changes their own row only.
                ForooshgahContext.LoggedInSandooghdar = sandooghdar;
                // The first cashier points their own DorehMaliJari back at the closed period and
                // saves it.
                var settings = ForooshgahContext.DorehMaliUserSettings;
                settings.DorehMaliJari = doreh.ID;
                settings.Save();
                MercuryContext.ResetSession();
                ForooshgahContext.LoggedInSandooghdar = ForooshgahContext.Sandooghdar.First(k => k.ID == sandooghdar.ID);
                // After a reset, that cashier's current period is not the active one, while ID 4's
                // still is. Saving one user's settings left the other's row unchanged.
                Assert.False(ForooshgahContext.DorehMaliJariIsDorehMaliFaal());
                ForooshgahContext.LoggedInSandooghdar = ForooshgahContext.Sandooghdar.First(k => k.ID == 4);
                Assert.True(ForooshgahContext.DorehMaliJariIsDorehMaliFaal());
            }
            finally
            {
                // The period is known to be closed here, so it is reopened directly without the
                // Vaziyat check that Reopen makes.
                ForooshgahContext.DorehMali.First(d => d.ID == doreh.ID).OpeningDorehMali();
            }
        }

        [Fact]
        public void DocumentDatesStayInsideTheActivePeriod()
        {
            Shop.LogIn();
            var doreh = ForooshgahContext.DorehMaliFaal.First();
            var emrooz = MercuryContext.CurrentDate.Value.Date;
            var factor = Shop.FactorForoosh(Shop.Anbar(), Shop.ShakhsHaghighi(), (Shop.Kala(100), 1));

            // A date 10 days past TarikhPayan is not refused: reading it back gives TarikhPayan
            // itself.
            factor.Tarikh = doreh.TarikhPayan.Value.AddDays(10);
            Assert.Equal(doreh.TarikhPayan, factor.Tarikh);
            // A date one day before TarikhShoro is kept by the setter but refused at Confirm.
            factor.Tarikh = doreh.TarikhShoro.Value.AddDays(-1);
            var error = Assert.Throws<System.ComponentModel.DataAnnotations.ValidationException>(() => factor.Confirm());
            Assert.Contains("تاریخ سند قبل از تاریخ شروع سال مالی است", error.Message);

            factor.Tarikh = MercuryContext.CurrentDate;
            // With today's date and the active period current, TasviehBaKartkhanAvailable is true.
            Assert.True(factor.TasviehBaKartkhanAvailable());
            var settings = ForooshgahContext.DorehMaliUserSettings;
            // doreh.ID + 1000 is used as a period ID other than the active one. The settings are
            // changed in memory only, and never saved.
            settings.DorehMaliJari = doreh.ID + 1000;
            try
            {
                Assert.False(ForooshgahContext.DorehMaliJariIsDorehMaliFaal());
                // The same invoice loses TasviehBaKartkhanAvailable once the user's current period
                // is not the active one.
                Assert.False(factor.TasviehBaKartkhanAvailable());
            }
            finally
            {
                settings.DorehMaliJari = doreh.ID;
            }

            // A period whose end is the day before its start fails Save, with a message naming
            // TarikhPayan.
            var vaarooneh = new DorehMali { Onvan = "وارونه", TarikhShoro = emrooz, TarikhPayan = emrooz.AddDays(-1) };
            vaarooneh.AfterCreation();
            error = Assert.Throws<System.ComponentModel.DataAnnotations.ValidationException>(() => vaarooneh.Save());
            Assert.Contains("TarikhPayan", error.Message);
        }

        [Fact]
        public void OpeningBalancesOfPartiesDuringInitialSetup()
        {
            // Initial setup means no document exists yet: start from a freshly migrated database.
            DatabaseFixture.Recreate();
            Shop.LogIn();
            // On the fresh database Rahandazi is true, and party opening balances are written only
            // while it holds.
            Assert.True(ForooshgahContext.Rahandazi);
            var doreh = ForooshgahContext.DorehMaliFaal.First();
            var moshtari = new ShakhsHaghighi();
            moshtari.AfterCreation();
            moshtari.Nam = "بدهکار";
            moshtari.NamKhanevadegi = "h9-" + Shop.Next();
            moshtari.MandehAvvalDoreh = 500;
            moshtari.Confirm();
            // 500 without IsBedehkarAvvalDoreh is stored as -500, so the side sets the sign.
            Assert.Equal(-500, AvvalDoreh(moshtari));

            moshtari.MandehAvvalDoreh = 800;
            moshtari.IsBedehkarAvvalDoreh = true;
            moshtari.Confirm();
            // 800 on the debtor side is stored as +800.
            Assert.Equal(800, AvvalDoreh(moshtari));
            var kholaseh = ForooshgahContext.KholasehMoroorGardeshMaliTarafHesab(doreh.TarikhShoro.Value, doreh.TarikhPayan.Value, 1).Single(k => k.TarafHesabID == moshtari.ID);
            // The summary reports the 800 as opening debit and carries it unchanged to the
            // period-end balance, since no document touched the party.
            Assert.Equal(800, kholaseh.BedehkariAvalDoreh);
            Assert.Equal(800, kholaseh.MandehTajamoeiPayanDoreh);
            // Changing only the side rewrites the record too.
            moshtari.IsBedehkarAvvalDoreh = false;
            moshtari.Confirm();
            Assert.Equal(-800, AvvalDoreh(moshtari));
            moshtari.IsBedehkarAvvalDoreh = true;
            // The side is set back to debtor before the sale, so the record holds 800 when setup
            // ends.
            moshtari.Confirm();

            Shop.FactorForoosh(Shop.Anbar(), moshtari, (Shop.Kala(100), 1)).Confirm();
            // The first confirmed document ends Rahandazi.
            Assert.False(ForooshgahContext.Rahandazi);
            moshtari.MandehAvvalDoreh = 900;
            moshtari.Confirm();
            // After setup, a changed MandehAvvalDoreh of 900 is confirmed but not written. The
            // record keeps 800.
            Assert.Equal(800, AvvalDoreh(moshtari));
        }

        [Fact]
        public void InstallmentBookletKeepsItsRows()
        {
            Shop.LogIn();
            var factor = Shop.FactorForoosh(Shop.Anbar(), null, (Shop.Kala(1500), 2)).Confirmed();
            var emrooz = MercuryContext.CurrentDate.Value.Date;
            // Create takes the total and date and links the booklet to the invoice through
            // SanadMortabetID.
            var daftarcheh = DaftarchehAghsat.Create(3000, emrooz, factor);
            Assert.Equal(emrooz, daftarcheh.Tarikh);
            daftarcheh.TedadAghsat = 2;
            daftarcheh.MablaghGhest = 1500;
            // Two rows of 1500 fall due one and two months from today and add up to the 3000
            // total. Each row is added to Radifha before its fields are set.
            for (int i = 1; i <= 2; i++)
            {
                var ghest = new RadifGhest();
                daftarcheh.Radifha.Add(ghest);
                ghest.Mablagh = 1500;
                ghest.TarikhSarresid = emrooz.AddMonths(i);
            }
            daftarcheh.Save();

            MercuryContext.ResetSession();
            // The booklet is read back by ID from Sanad filtered to DaftarchehAghsat, after the
            // reset.
            var saved = ForooshgahContext.Sanad.OfType<DaftarchehAghsat>().Single(d => d.ID == daftarcheh.ID);
            Assert.Equal(factor.ID, saved.SanadMortabetID);
            Assert.Equal(3000, saved.Mablagh);
            // Rows are ordered by due date because the stored order is not fixed.
            Assert.Equal(new[] { emrooz.AddMonths(1), emrooz.AddMonths(2) }, saved.Radifha.OrderBy(r => r.TarikhSarresid).Select(r => r.TarikhSarresid.Value));
            Assert.Equal(3000, saved.Radifha.Sum(r => r.Mablagh));
        }

        [Fact]
        public void SummariesSplitOpeningFromPeriodTurnover()
        {
            var sandooghdar = Shop.LogIn();
            var moshtari = Shop.ShakhsHaghighi();
            // A 3000 sale with a 1000 receipt leaves the customer owing 2000.
            var factor = Shop.FactorForoosh(Shop.Anbar(), moshtari, (Shop.Kala(1000), 3)).Confirmed();
            var daryaft = factor.DaryaftNaghdi();
            daryaft.Radifha.First().Mablagh = 1000;
            daryaft.Save();
            daryaft.Confirm();
            var bank = Shop.HesabBanki();
            Variz(sandooghdar, bank, 400);
            // The range runs from the start of today to now, so it takes in every document made
            // above.
            var az = MercuryContext.CurrentDate.Value.Date;
            var ta = MercuryContext.CurrentDate.Value;

            var taraf = ForooshgahContext.KholasehMoroorGardeshMaliTarafHesab(az, ta, 1).Single(k => k.TarafHesabID == moshtari.ID);
            // Within the range the movements are period turnover (3000 debit, 1000 credit) with no
            // opening. Both ending balances are 2000.
            Assert.Equal((3000m, 1000m, 0m, 0m, 2000m, 2000m), (taraf.BedehkariTeyDoreh, taraf.BestankariTeyDoreh, taraf.BedehkariAvalDoreh, taraf.BestankariAvalDoreh, taraf.MandehTajamoeiPayanDoreh, taraf.MandehTajamoeiKolDoreh));
            // Starting the range one second after now turns the same movements into opening
            // figures. MandehTajamoeiPayanDoreh stays 2000, while MandehTajamoeiKolDoreh drops to
            // 0, because it tracks only the range's own turnover.
            taraf = ForooshgahContext.KholasehMoroorGardeshMaliTarafHesab(ta.AddSeconds(1), ta.AddDays(1), 1).Single(k => k.TarafHesabID == moshtari.ID);
            Assert.Equal((0m, 0m, 3000m, 1000m, 2000m, 0m), (taraf.BedehkariTeyDoreh, taraf.BestankariTeyDoreh, taraf.BedehkariAvalDoreh, taraf.BestankariAvalDoreh, taraf.MandehTajamoeiPayanDoreh, taraf.MandehTajamoeiKolDoreh));
            var sandoogh = ForooshgahContext.KholasehMoroorGardeshMaliSandooghdar(az, ta, 1).Single(k => k.SandooghdarID == sandooghdar.ID);
            // The cashier took in 1000 and paid 400 into the bank, leaving 600.
            Assert.Equal((1000m, 400m, 600m), (sandoogh.BedehkariTeyDoreh, sandoogh.BestankariTeyDoreh, sandoogh.MandehTajamoeiPayanDoreh));
            var hesabBanki = ForooshgahContext.KholasehMoroorGardeshMaliHesabBanki(az, ta, 1, bank.ID).Single();
            // The bank account shows the 400 as debit during the range.
            Assert.Equal((bank.ID, 400m, 0m, 400m), (hesabBanki.HesabBankiID, hesabBanki.BedehkariTeyDoreh, hesabBanki.BestankariTeyDoreh, hesabBanki.MandehTajamoeiPayanDoreh));
        }

        /// <summary>The cashier receives a customer's cheque of 2,000.</summary>
        private static Chek DaryaftChek(Karmand sandooghdar)
        {
            var daryaft = new Daryaft();
            daryaft.AfterCreation();
            // TarafAval is the cashier, so the close-out tests count this cheque on that cashier's
            // hand.
            daryaft.NoeSanad = NoeSanad.DaryaftAzMoshtari;
            daryaft.TarafAval = sandooghdar;
            daryaft.TarafMoghabel = Shop.ShakhsHaghighi();
            var chek = new Chek();
            chek.AfterCreation();
            chek.Mablagh = 2000;
            // Shop.Next makes each cheque number unique across tests.
            chek.ShomarehMadrak = "h9-" + Shop.Next();
            chek.Tarikh = MercuryContext.CurrentDate;
            chek.Bank = Shop.Bank();
            chek.CodeShobeh = "1";
            chek.SharhChek = "چک مشتری";
            var radif = new DaryaftPardakhtChek();
            daryaft.Radifha.Add(radif);
            radif.NoeVajh = NoeVajh.Chek;
            radif.Chek = chek;
            // Confirm stores the receipt. Callers that check stored state query the returned Chek
            // again.
            daryaft.Confirm();
            return chek;
        }

        /// <summary>The cashier pays cash into the bank account.</summary>
        private static void Variz(Karmand sandooghdar, HesabBanki bank, decimal mablagh)
        {
            var variz = new Pardakht();
            variz.AfterCreation();
            // SandooghBeBank with the bank account as the other side; one cash line carries the
            // whole amount.
            variz.NoeSanad = NoeSanad.SandooghBeBank;
            variz.TarafAval = sandooghdar;
            variz.TarafMoghabel = bank;
            var naghdi = new Naghdi();
            variz.Radifha.Add(naghdi);
            naghdi.NoeVajh = NoeVajh.Naghdi;
            naghdi.Mablagh = mablagh;
            variz.Confirm();
        }

        /// <summary>
        /// Single throws unless the party has exactly one opening record, so overwriting is checked
        /// along with the value.
        /// </summary>
        private static decimal AvvalDoreh(TarafHesab tarafHesab)
            => ForooshgahContext.AvvalDorehTarafHesab.Where(a => a.TarafHesabID == tarafHesab.ID).Select(a => a.Mablagh).Single();

        /// <summary>Closes the period into a new one that starts today (so that the opening documents, dated today, fall inside it).</summary>
        private static DorehMali CloseDoreh(DorehMali doreh)
        {
            // The new period starts today and ends one year after the old one's end, with Vaziyat
            // true.
            var jadid = new DorehMali { Onvan = "دوره بعد", TarikhShoro = MercuryContext.CurrentDate.Value.Date, TarikhPayan = doreh.TarikhPayan.Value.AddYears(1), Vaziyat = true };
            jadid.AfterCreation();
            // ClosingAvailable runs first, as the host does. It throws an ApplicationException for
            // a period that cannot be closed.
            doreh.ClosingAvailable();
            DorehMali.ClosingDorehMali(doreh, jadid);
            return jadid;
        }

        /// <summary>Opens the period again if a test closed it.</summary>
        private static void Reopen(DorehMali doreh)
        {
            doreh = ForooshgahContext.DorehMali.First(d => d.ID == doreh.ID);
            // Reopens only when Vaziyat is false, so the call does nothing if the close never took
            // place.
            if (doreh.Vaziyat == false)
                doreh.OpeningDorehMali();
        }

        /// <summary>
        /// Sums every summary row for SandooghdarID 3 over the whole period. The rows are brought
        /// to memory before Sum, and the result is 0 when there are none.
        /// </summary>
        private static decimal MandehMarkazi(DorehMali doreh)
            => ForooshgahContext.KholasehMoroorGardeshMaliSandooghdar(doreh.TarikhShoro.Value, doreh.TarikhPayan.Value, 1)
                .Where(k => k.SandooghdarID == 3).Select(k => k.MandehTajamoeiPayanDoreh).ToList().Sum();

        /// <summary>The close-out a document is linked to, read from the database.</summary>
        private static int? Closer(Sanad sanad)
            => ForooshgahContext.Sanad.Where(s => s.ID == sanad.ID).Select(s => s.SanadHesabSandooghdarID).Single();

        /// <summary>The cashier's close-out from today's start to now, as the close-out screen builds it.</summary>
        private static SanadHesabSandooghdar Create(Karmand sandooghdar)
            => SanadHesabSandooghdar.Create(sandooghdar, MercuryContext.CurrentDate.Value.Date, MercuryContext.CurrentDate.Value, out _, out _, out _, out _, out _, out _, out _);

        /// <summary>In a new session (the close-out screen is opened later), closes the cashier's account from today's start to now as the host does: Create, then the Close command after Confirm.</summary>
        private static SanadHesabSandooghdar Close(Karmand sandooghdar)
        {
            MercuryContext.ResetSession();
            var hesab = Create(sandooghdar);
            // Confirm comes before Close.
            hesab.Confirm();
            hesab.Close();
            return hesab;
        }
    }
}
