/*
 * Exercises SanadDaryaftPardakht receipts and payments: their line kinds and totals, the mirrored
 * documents some kinds raise, invoice settlement, cheque events and the SanadMali vouchers they
 * post. ChekRadif fills a cheque line and ReceivedChek confirms a receipt holding one. Raise
 * checks an event's condition, its reasons and its related record type before raising it, and
 * Vagozari and Vosool feed it. Voucher tests take LastSanadMali first, switch SanadMaliAutomatic
 * on inside try and off in finally, then compare Vouchers(last) with sorted "D|C moein markaz
 * amount" strings. Stored state is read back through ResetSession or Shop.Reload.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Forooshgah;
using Mercury.Framework;
using NHibernate.Linq;
using Xunit;

namespace Forooshgah.Tests
{
    /// <summary>Receipts, payments, transfers, settlements, cheque events and their automatic vouchers.</summary>
    [Collection("Database")]
    public class ReceiptPaymentTests
    {
        /// <summary>A cheque row as the user fills it: the cheque's number, amount, bank and account (the document sets direction and place).</summary>
        private static Chek ChekRadif(SanadDaryaftPardakht sanad, decimal mablagh, HesabBanki hesab, TarafHesab saderKonandeh = null)
        {
            // Shop adds the cheque line, and its Chek is reached through DaryaftPardakhtChek. Only
            // the cheque's own fields are filled here.
            var radif = Shop.RadifDaryaftPardakht(sanad, NoeVajh.Chek, mablagh);
            var chek = radif.DaryaftPardakhtChek.Chek;
            chek.Mablagh = mablagh;
            // Shop.Next keeps the cheque number unique across tests.
            chek.ShomarehMadrak = "C" + Shop.Next();
            chek.ShomarehHesabChek = hesab;
            // Bank and branch code are copied from the account's Shobeh, so they agree with
            // ShomarehHesabChek.
            chek.Bank = hesab.Shobeh.Bank;
            chek.CodeShobeh = hesab.Shobeh.CodeShobeh;
            chek.SharhChek = "چک";
            chek.Tarikh = MercuryContext.CurrentDate;
            // The issuer is left null unless one is passed, as ReceivedChek does with the
            // customer.
            chek.SaderKonandehChek = saderKonandeh;
            return chek;
        }

        private static Chek ReceivedChek(Karmand sandooghdar, TarafHesab moshtari, HesabBanki hesab, decimal mablagh)
        {
            // The cashier receives the customer's cheque, and the cheque is reloaded so callers
            // see its stored status and place.
            var daryaft = Shop.DaryaftPardakht<Daryaft>(sandooghdar, moshtari);
            var chek = ChekRadif(daryaft, mablagh, hesab, moshtari);
            daryaft.Confirm();
            return Shop.Reload(chek);
        }

        /// <summary>Raises a cheque event the way the host does: the record of the type the cheque registers for the event (if any) is confirmed, then the cheque is moved and saved.</summary>
        private static Chek Raise(Chek chek, string eventName, EntityObject transaction = null)
        {
            // GetEventsConditions maps an event name to an expression. It is compiled and invoked
            // on the cheque and must give true.
            var condition = ((IEntityWithEvents)chek).GetEventsConditions()[eventName];
            Assert.True((bool)condition.Compile().DynamicInvoke(chek));
            Assert.Empty(chek.GetNonRaisableEventReason(eventName).Items);
            // EventsRelatedEntity gives the record type the event needs. The passed transaction
            // must match it, or both must be null when the event needs none, as with Kharj.
            Assert.Equal(chek.EventsRelatedEntity.GetValueOrDefault(eventName), transaction?.GetType());
            // The related record is confirmed before RaiseEvent moves the cheque.
            transaction?.Confirm();
            chek.RaiseEvent(eventName);
            chek.Save();
            // The saved cheque is reloaded, so the caller reads the stored status and MahalChek.
            return Shop.Reload(chek);
        }

        /// <summary>The cheque deposited into the account (Vagozari), raised as the host does.</summary>
        private static Chek Vagozari(Chek chek, HesabBanki hesab)
        {
            var vagozari = new VagozariTransaction { HesabBanki = hesab, TarikhVagozari = MercuryContext.CurrentDate };
            vagozari.AfterCreation();
            vagozari.Chek = chek;
            return Raise(chek, "Vagozari", vagozari);
        }

        /// <summary>The deposited cheque collected into the account (Vosool), raised as the host does.</summary>
        private static Chek Vosool(Chek chek, HesabBanki hesab)
        {
            var vosool = new VosoolTransaction { HesabBanki = hesab, TarikhVosool = MercuryContext.CurrentDate };
            vosool.AfterCreation();
            vosool.Chek = chek;
            return Raise(chek, "Vosool", vosool);
        }

        private static int LastSanadMali()
            => MercuryContext.CurrentSession.Query<SanadMali>().Select(s => s.ID).ToList().DefaultIfEmpty(0).Max();

        /// <summary>The voucher rows posted after the given voucher, as "D|C moein markaz amount".</summary>
        private static List<string> Vouchers(int after)
        {
            // The reset makes the query run on a new session.
            MercuryContext.ResetSession();
            return MercuryContext.CurrentSession.Query<RadifSanadMali>().Where(r => r.Sanad.ID > after).ToList()
                .Select(r => $"{(r.IsBedehkar == true ? "D" : "C")} {r.Moein?.ID} {r.Markaz?.ID} {r.Mablagh:0}").OrderBy(s => s, StringComparer.Ordinal).ToList();
        }

        private static void SanadMaliAutomatic(bool on)
        {
            var settings = ForooshgahContext.OmoomiSettings;
            // The flag is saved through SaveSettings, so documents confirmed afterwards read it.
            settings.SanadMaliAutomatic = on;
            MercuryContext.CurrentSession.SaveSettings(settings);
            // The posted vouchers' date is forgotten, so other tests may date documents before it.
            var states = ForooshgahContext.MaliStates;
            states.TarikhAkharinSanadMali = null;
            MercuryContext.CurrentSession.SaveStates(states);
        }

        private static NoeDaryaftPardakht Noe(GoroohDaryaftPardakht gorooh)
        {
            // A new group-specific category and kind with unique titles. The group sets the
            // mirror's kind: Daramad gives SanadDaramad and Hazineh gives SanadHazineh in the
            // tests below.
            var dasteh = new DastehDaryaftPardakht { Onvan = "دسته " + Shop.Next(), GoroohDaryaftPardakht = gorooh };
            dasteh.Save();
            var noe = new NoeDaryaftPardakht { Onvan = "نوع " + Shop.Next(), DastehDaryaftPardakht = dasteh };
            noe.Save();
            return noe;
        }

        [Fact]
        public void ReceiptWithEveryLineKindIsTotalledTypedAndPutsChequeAtTheTill()
        {
            var sandooghdar = Shop.LogIn();
            var hesab = Shop.HesabBanki();
            var daryaft = Shop.DaryaftPardakht<Daryaft>(sandooghdar, Shop.ShakhsHaghighi());
            Shop.RadifDaryaftPardakht(daryaft, NoeVajh.Naghdi, 100);
            var chek = ChekRadif(daryaft, 50, hesab);
            // The user clears the line's cheque, edits the cheque and picks it again.
            var chekRadif = daryaft.Radifha.Single(r => r.NoeVajh == NoeVajh.Chek).DaryaftPardakhtChek;
            chekRadif.Chek = null;
            chek.SharhChek = "چک ویرایش شده";
            chekRadif.Chek = chek;
            // The card line's card reader is tied to the bank account.
            Shop.RadifDaryaftPardakht(daryaft, NoeVajh.DaryaftiKartKhan, 30).DaryaftiKartKhan.KartKhan.HesabBanki = hesab;
            Shop.RadifDaryaftPardakht(daryaft, NoeVajh.ElamiehVarizYaBardasht, 20, hesab);
            Shop.RadifDaryaftPardakht(daryaft, NoeVajh.TakhfifNaghdi, 10);
            daryaft.Confirm();
            // Cash 100, card 30, cheque 50, slip 20 and cash discount 10.
            // MablaghVagheeiDaryaftiPardakhti is 200 = 100 + 30 + 50 + 20, without the discount,
            // while Majmoo is 210 with it.
            Assert.Equal(new[] { 100m, 30, 50, 20, 10, 200, 210 }, new[] { daryaft.MablaghNaghd, daryaft.MablaghKart, daryaft.MablaghChek, daryaft.MablaghVariz, daryaft.MablaghTakhfifNaghdi, daryaft.MablaghVagheeiDaryaftiPardakhti, daryaft.Majmoo });
            MercuryContext.ResetSession();
            var saved = ForooshgahContext.Daryaft.First(d => d.ID == daryaft.ID);
            // Each line is stored as its own subtype. The names are sorted ordinally because row
            // order is not fixed.
            Assert.Equal(new[] { "DaryaftPardakhtChek", "DaryaftiKartKhan", "ElamiehVarizYaBardasht", "Naghdi", "TakhfifNaghdi" },
                saved.Radifha.Select(r => r.GetType().Name).OrderBy(n => n, StringComparer.Ordinal));
            chek = Shop.Reload(chek);
            // The received cheque ends NazdSandoogh and IsDaryafti, with the receiving cashier as
            // its place.
            Assert.Equal((VazeyatChek.NazdSandoogh, true, sandooghdar.ID), (chek.AkharinVazeyatChek.Value, chek.IsDaryafti.Value, chek.MahalChek.ID));
        }

        [Fact]
        public void LineKindsOfferedFollowTheDocumentKind()
        {
            Shop.LogIn();
            // Null parties are enough, because only the Available flags are read.
            var daryaft = Shop.DaryaftPardakht<Daryaft>(null, null);
            Assert.True(daryaft.ChekAvailable && daryaft.NaghdiAvailable && daryaft.KartKhanAvailable && daryaft.ElamiehVarizYaBardashtAvailable && daryaft.TakhfifNaghdiAvailable);
            var enteghal = Shop.DaryaftPardakht<Pardakht>(null, null, NoeSanad.HesabBeHesab);
            // A HesabBeHesab transfer offers only cheque and slip lines.
            Assert.False(enteghal.NaghdiAvailable || enteghal.KartKhanAvailable || enteghal.TakhfifNaghdiAvailable);
            Assert.True(enteghal.ChekAvailable && enteghal.ElamiehVarizYaBardashtAvailable);
            var sharj = Shop.DaryaftPardakht<Pardakht>(null, null, NoeSanad.SharjSandoogh);
            Assert.True(sharj.NaghdiAvailable);
            // A SharjSandoogh top-up offers cash but neither cheque nor slip.
            Assert.False(sharj.ChekAvailable || sharj.ElamiehVarizYaBardashtAvailable);
        }

        [Fact]
        public void ReceiptAndPaymentPostTheirAutomaticVouchers()
        {
            var sandooghdar = Shop.LogIn();
            var moshtari = Shop.ShakhsHaghighi();
            var hesab = Shop.HesabBanki();
            // Taken before automatic posting starts, so only this test's vouchers come after it.
            var last = LastSanadMali();
            SanadMaliAutomatic(true);
            try
            {
                var daryaft = Shop.DaryaftPardakht<Daryaft>(sandooghdar, moshtari, NoeSanad.DaryaftAzMoshtari);
                Shop.RadifDaryaftPardakht(daryaft, NoeVajh.Naghdi, 100);
                Shop.RadifDaryaftPardakht(daryaft, NoeVajh.ElamiehVarizYaBardasht, 40, hesab);
                daryaft.Confirm();
                var pardakht = Shop.DaryaftPardakht<Pardakht>(sandooghdar, moshtari, NoeSanad.PardakhtBeTaminKonandeh);
                Shop.RadifDaryaftPardakht(pardakht, NoeVajh.Naghdi, 70);
                Shop.RadifDaryaftPardakht(pardakht, NoeVajh.TakhfifNaghdi, 5);
                pardakht.Confirm();
            }
            finally { SanadMaliAutomatic(false); }
            int s = sandooghdar.ID, m = moshtari.ID, h = hesab.ID;
            // The receipt of 140 (cash 100 to s, slip 40 to h) posts debits matching two credits
            // of 100 and 40 on m. The payment of 75 (cash 70 from s plus discount 5) posts D 10 m
            // 70 and D 10 m 5 against C 2 s 70 and C 13 with no markaz. Each document balances.
            Assert.Equal(new[] { $"C 13  5", $"C 2 {s} 70", $"C 7 {m} 100", $"C 7 {m} 40", $"D 1 {h} 40", $"D 10 {m} 5", $"D 10 {m} 70", $"D 2 {s} 100" }.OrderBy(x => x, StringComparer.Ordinal), Vouchers(last));
        }

        [Fact]
        public void DocumentDatedBeforeThePostedVoucherIsMovedUpToIt()
        {
            var sandooghdar = Shop.LogIn();
            var moshtari = Shop.ShakhsHaghighi();
            SanadMaliAutomatic(true);
            try
            {
                var daryaft = Shop.DaryaftPardakht<Daryaft>(sandooghdar, moshtari);
                Shop.RadifDaryaftPardakht(daryaft, NoeVajh.Naghdi, 100);
                daryaft.Confirm();
                var baadi = Shop.DaryaftPardakht<Daryaft>(sandooghdar, moshtari);
                // With a voucher posted today, a date 30 days back is moved up to today. Only the
                // Date part is compared, since the time may differ.
                baadi.Tarikh = MercuryContext.CurrentDate.Value.AddDays(-30);
                Assert.Equal(MercuryContext.CurrentDate.Value.Date, baadi.Tarikh.Value.Date);
            }
            finally { SanadMaliAutomatic(false); }
        }

        [Fact]
        public void PaymentHandsOverOwnChequeAndSpendsTheTillsCheque()
        {
            var sandooghdar = Shop.LogIn();
            var moshtari = Shop.ShakhsHaghighi();
            var taminKonandeh = Shop.ShakhsHaghighi();
            var hesab = Shop.HesabBanki();
            var daryafti = ReceivedChek(sandooghdar, moshtari, hesab, 300);
            // A new, unconfirmed payment reports DeleteAvailable false.
            Assert.False(Shop.DaryaftPardakht<Pardakht>(sandooghdar, taminKonandeh).DeleteAvailable());
            var pardakht = Shop.DaryaftPardakht<Pardakht>(sandooghdar, taminKonandeh);
            Shop.RadifDaryaftPardakht(pardakht, NoeVajh.Naghdi, 50);
            var khodi = ChekRadif(pardakht, 200, hesab);
            // The line is made with amount 0 and then given the till's 300 cheque with AzSandoogh.
            // Majmoo 550 = 50 + 200 + 300, so the line takes the cheque's amount.
            var radif = Shop.RadifDaryaftPardakht(pardakht, NoeVajh.Chek, 0);
            radif.DaryaftPardakhtChek.Chek = daryafti;
            radif.DaryaftPardakhtChek.AzSandoogh = true;
            pardakht.Confirm();
            Assert.Equal(550, pardakht.Majmoo);
            khodi = Shop.Reload(khodi);
            // The own cheque becomes TahvilShodeh at the supplier.
            Assert.Equal((VazeyatChek.TahvilShodeh, taminKonandeh.ID), (khodi.AkharinVazeyatChek.Value, khodi.MahalChek.ID));
            daryafti = Shop.Reload(daryafti);
            // The till's cheque becomes KharjShodeh at the supplier and can no longer be edited.
            Assert.Equal((VazeyatChek.KharjShodeh, taminKonandeh.ID), (daryafti.AkharinVazeyatChek.Value, daryafti.MahalChek.ID));
            Assert.False(daryafti.VirayeshAvailable());
        }

        [Fact]
        public void TransfersAndTopUpsRaiseTheirMirroredReceipt()
        {
            var sandooghdar = Shop.LogIn();
            var mabda = Shop.HesabBanki();
            var maghsad = Shop.HesabBanki();
            // A cash-box-to-bank payment with a 500 slip to the destination account.
            var enteghal = Shop.DaryaftPardakht<Pardakht>(sandooghdar, maghsad, NoeSanad.SandooghBeBank);
            Shop.RadifDaryaftPardakht(enteghal, NoeVajh.ElamiehVarizYaBardasht, 500, maghsad);
            enteghal.Confirm();
            // A top-up of 80 from the first SandooghMarkazi to the cashier.
            var sharj = Shop.DaryaftPardakht<Pardakht>(ForooshgahContext.SandooghMarkazi.First(), sandooghdar, NoeSanad.SharjSandoogh);
            Shop.RadifDaryaftPardakht(sharj, NoeVajh.Naghdi, 80);
            sharj.Confirm();
            // The account-to-account transfer carries a 150000 slip and a 100000 cheque, both on
            // the source account.
            var hesabBeHesab = Shop.DaryaftPardakht<Pardakht>(mabda, maghsad, NoeSanad.HesabBeHesab);
            Shop.RadifDaryaftPardakht(hesabBeHesab, NoeVajh.ElamiehVarizYaBardasht, 150000, mabda);
            ChekRadif(hesabBeHesab, 100000, mabda);
            hesabBeHesab.Confirm();
            MercuryContext.ResetSession();
            Assert.Equal(new[] { 100000m, 150000 }, ForooshgahContext.Pardakht.First(p => p.ID == hesabBeHesab.ID).Radifha.Select(r => r.Mablagh).OrderBy(m => m));
            var naghdi = ForooshgahContext.Daryaft.First(d => d.DaryaftPardakhtMortabetID == hesabBeHesab.ID).Radifha;
            // The transfer's mirror Daryaft turns both lines into cash, two Naghdi lines totalling
            // 250000.
            Assert.Equal((2, 250000m), (naghdi.OfType<Naghdi>().Count(), naghdi.Sum(r => r.Mablagh)));
            var mirror = ForooshgahContext.Daryaft.First(d => d.DaryaftPardakhtMortabetID == enteghal.ID);
            // The bank payment's mirror is a SanadEnteghali from the destination account to the
            // cashier, holding a single cash line of 500.
            Assert.Equal((NoeSanad.SanadEnteghali, maghsad.ID, sandooghdar.ID, 500m), (mirror.NoeSanad, mirror.TarafAval.ID, mirror.TarafMoghabel.ID, mirror.Majmoo));
            Assert.IsType<Naghdi>(mirror.Radifha.Single());
            var sharjAz = ForooshgahContext.Daryaft.First(d => d.DaryaftPardakhtMortabetID == sharj.ID);
            // The top-up's mirror is a SharjAzSandoogh with the cashier as TarafAval and 3 as
            // TarafMoghabel, for 80.
            Assert.Equal((NoeSanad.SharjAzSandoogh, sandooghdar.ID, 3, 80m), (sharjAz.NoeSanad, sharjAz.TarafAval.ID, sharjAz.TarafMoghabel.ID, sharjAz.Majmoo));
            var yeksan = Shop.DaryaftPardakht<Pardakht>(mabda, mabda, NoeSanad.HesabBeHesab);
            Shop.RadifDaryaftPardakht(yeksan, NoeVajh.ElamiehVarizYaBardasht, 10, mabda);
            // A transfer with the same account on both sides is refused at Confirm.
            Assert.Throws<System.ComponentModel.DataAnnotations.ValidationException>(() => yeksan.Confirm());
        }

        [Fact]
        public void DeletingATopUpDeletesItsMirror()
        {
            var sandooghdar = Shop.LogIn();
            var sharj = Shop.DaryaftPardakht<Pardakht>(ForooshgahContext.SandooghMarkazi.First(), sandooghdar, NoeSanad.SharjSandoogh);
            Shop.RadifDaryaftPardakht(sharj, NoeVajh.Naghdi, 60);
            sharj.Confirm();
            MercuryContext.ResetSession();
            var saved = ForooshgahContext.Pardakht.First(p => p.ID == sharj.ID);
            Assert.True(saved.DeleteAvailable());
            saved.Delete();
            MercuryContext.ResetSession();
            // Deleting the top-up removes it and every SanadDaryaftPardakht whose
            // DaryaftPardakhtMortabetID points at it.
            Assert.False(ForooshgahContext.SanadDaryaftPardakht.Any(d => d.ID == sharj.ID || d.DaryaftPardakhtMortabetID == sharj.ID));
        }

        [Fact]
        public void SettlementReceiptPaysTheChosenInvoices()
        {
            var sandooghdar = Shop.LogIn();
            var moshtari = Shop.ShakhsHaghighi();
            var aval = Shop.FactorForoosh(Shop.Anbar(), moshtari, (Shop.Kala(3000), 1)).Confirmed();
            var dovom = Shop.FactorForoosh(Shop.Anbar(), moshtari, (Shop.Kala(2000), 1)).Confirmed();
            // Settling 3000 + 2000 as a group produces a receipt of 5000 from the customer.
            var tasvieh = FactorForoosh.TasviehGoroohi(new[] { aval, dovom });
            Assert.Equal((true, 5000m, moshtari.ID), (tasvieh.ShouldCreateDaryaft, tasvieh.MablaghDastoorDaryaftPardakht, tasvieh.TarafMoghabel.ID));
            Assert.True(tasvieh.DaryaftAvailable());
            var daryaft = tasvieh.Daryaft();
            daryaft.TarafAval = sandooghdar;
            Shop.RadifDaryaftPardakht(daryaft, NoeVajh.Naghdi, 5000);
            daryaft.Confirm();
            MercuryContext.ResetSession();
            foreach (var id in new[] { aval.ID, dovom.ID })
            {
                var factor = ForooshgahContext.FactorForoosh.First(f => f.ID == id);
                // Each invoice is read back after the reset with no balance left and
                // TasviehShodeh.
                Assert.Equal((0m, VazeyatTasvieh.TasviehShodeh), (factor.Mandeh, factor.VazeyatTasvieh));
            }
            // Settling an already settled invoice again throws the application's own
            // Forooshgah.ValidationException.
            Assert.Throws<Forooshgah.ValidationException>(() => FactorForoosh.TasviehGoroohi(new[] { ForooshgahContext.FactorForoosh.First(f => f.ID == aval.ID) }));
        }

        [Fact]
        public void PartialReceiptAgainstAnInvoiceLeavesItsBalance()
        {
            var sandooghdar = Shop.LogIn();
            var moshtari = Shop.ShakhsHaghighi();
            var factor = Shop.FactorForoosh(Shop.Anbar(), moshtari, (Shop.Kala(1000), 1)).Confirmed();
            var tasvieh = new SanadTasvieh();
            tasvieh.AfterCreation();
            var radif = new RadifSanadTasvieh();
            tasvieh.Radifha.Add(radif);
            radif.Factor = factor;
            // The settlement line asks for 1000, but the receipt carries only 400 in cash.
            radif.MablaghTasviehAinFactor = 1000;
            var daryaft = tasvieh.Daryaft();
            daryaft.TarafAval = sandooghdar;
            Shop.RadifDaryaftPardakht(daryaft, NoeVajh.Naghdi, 400);
            daryaft.Confirm();
            MercuryContext.ResetSession();
            var saved = ForooshgahContext.FactorForoosh.First(f => f.ID == factor.ID);
            // The invoice keeps 600 and records 400 as settled, and it stays TasviehNashodeh.
            Assert.Equal((600m, 400m, VazeyatTasvieh.TasviehNashodeh), (saved.Mandeh, saved.MablaghTasvieh, saved.VazeyatTasvieh));
        }

        [Fact]
        public void DepositedChequeIsCollectedWithVouchers()
        {
            var sandooghdar = Shop.LogIn();
            var moshtari = Shop.ShakhsHaghighi();
            var hesab = Shop.HesabBanki();
            var chek = ReceivedChek(sandooghdar, moshtari, hesab, 700);
            var last = LastSanadMali();
            SanadMaliAutomatic(true);
            try
            {
                // Vagozari places the cheque at the account as VagozarShodeh.
                chek = Vagozari(chek, hesab);
                Assert.Equal((VazeyatChek.VagozarShodeh, hesab.ID), (chek.AkharinVazeyatChek.Value, chek.MahalChek.ID));
                chek = Vosool(chek, hesab);
            }
            finally { SanadMaliAutomatic(false); }
            Assert.Equal((VazeyatChek.VosoolShodeh, hesab.ID), (chek.AkharinVazeyatChek.Value, chek.MahalChek.ID));
            int h = hesab.ID, m = moshtari.ID;
            // Each event posts a balanced 700 pair. The 5 row for h is debited once and credited
            // once, so it nets to zero after collection, leaving C 4 on m and D 1 on h.
            Assert.Equal(new[] { $"C 4 {m} 700", $"C 5 {h} 700", $"D 1 {h} 700", $"D 5 {h} 700" }, Vouchers(last));
        }

        // The bank-account turnover ends where its summary does: an income receipt's card and slip lines count once, a cheque counts once.
        [Fact]
        public void BankTurnoverAgreesWithItsSummary()
        {
            var sandooghdar = Shop.LogIn();
            var sayer = Shop.ShakhsHaghighi();
            var hesab = Shop.HesabBanki();
            var ejareh = Shop.DaryaftPardakht<Daryaft>(sandooghdar, sayer);
            // A Daramad kind makes this an income receipt.
            ejareh.NoeDaryaftPardakht = Noe(GoroohDaryaftPardakht.Daramad);
            // Cash 5000, a card line of 9000 and a slip of 6000, the card and slip going to the
            // account: the account gains 15000.
            Shop.RadifDaryaftPardakht(ejareh, NoeVajh.Naghdi, 5000);
            Shop.RadifDaryaftPardakht(ejareh, NoeVajh.DaryaftiKartKhan, 9000).DaryaftiKartKhan.KartKhan.HesabBanki = hesab;
            Shop.RadifDaryaftPardakht(ejareh, NoeVajh.ElamiehVarizYaBardasht, 6000, hesab);
            ejareh.Confirm();
            // A 30000 cheque drawn on another account is deposited and collected into this one,
            // adding 30000.
            Vosool(Vagozari(ReceivedChek(sandooghdar, sayer, Shop.HesabBanki(), 30000), hesab), hesab);
            // A cheque counts once: when collected, or with the payment of the account itself that issues it.
            Vosool(Vagozari(ReceivedChek(sandooghdar, sayer, hesab, 3000), hesab), hesab);
            // Paid from the till with an own cheque of 7000 on the account, which counts only when
            // collected.
            var azSandoogh = Shop.DaryaftPardakht<Pardakht>(sandooghdar, sayer);
            var khodi = ChekRadif(azSandoogh, 7000, hesab);
            azSandoogh.Confirm();
            // Paid from the account itself with a 2000 cheque on it, which counts with the
            // payment.
            var azHesab = Shop.DaryaftPardakht<Pardakht>(hesab, sayer);
            var sadereh = ChekRadif(azHesab, 2000, hesab);
            azHesab.Confirm();
            // 9000 + 6000 + 30000 + 3000 - 2000 = 46000, in both the detail and the summary.
            Assert.Equal((46000m, 46000m), Mandeh());
            Vosool(Shop.Reload(khodi), hesab);
            Vosool(Shop.Reload(sadereh), hesab);
            // Collecting the 7000 takes off 7000. Collecting the 2000 changes nothing, since it
            // was already counted, which gives 39000.
            Assert.Equal((39000m, 39000m), Mandeh());

            // What the detail's rows add up to (its last running balance) and the summary's balance.
            (decimal, decimal) Mandeh()
            {
                var rows = MercuryContext.CurrentSession.Query<MoroorGardeshMaliHesabBanki>().Where(m => m.HesabBankiID == hesab.ID).ToList();
                var kholaseh = ForooshgahContext.KholasehMoroorGardeshMaliHesabBanki(MercuryContext.CurrentDate.Value.Date, MercuryContext.CurrentDate.Value, 1, hesab.ID).Single();
                // The detail's total is the sum of debit minus credit over its rows. The summary
                // covers today from midnight to now.
                return (rows.Sum(m => m.BedehkariTeyDoreh - m.BestankariTeyDoreh), kholaseh.MandehTajamoeiPayanDoreh);
            }
        }

        [Fact]
        public void BouncedAndReturnedChequesComeBackToTheTill()
        {
            var sandooghdar = Shop.LogIn();
            var moshtari = Shop.ShakhsHaghighi();
            var hesab = Shop.HesabBanki();
            foreach (var (eventName, vazeyat) in new[] { ("Bargasht", VazeyatChek.BargashtShodeh), ("Odat", VazeyatChek.OdatShodeh) })
            {
                var chek = ReceivedChek(sandooghdar, moshtari, hesab, 90);
                // Before the cheque is deposited, both events are refused with reasons.
                Assert.NotEmpty(chek.GetNonRaisableEventReason(eventName).Items);
                chek = Vagozari(chek, hesab);
                EntityObject transaction = eventName == "Bargasht"
                    ? new BargashtTransaction { Chek = chek, TarikhBargasht = MercuryContext.CurrentDate }
                    : new OdatTransaction { Chek = chek, TarikhOdat = MercuryContext.CurrentDate };
                chek = Raise(chek, eventName, transaction);
                // After a deposit, either event brings the cheque back to the cashier with the
                // event's status, and it becomes GhabelEsterdad.
                Assert.Equal((vazeyat, sandooghdar.ID), (chek.AkharinVazeyatChek.Value, chek.MahalChek.ID));
                Assert.True(chek.GhabelEsterdad);
            }
        }

        [Fact]
        public void ChequeCashedAtTheTillTopsUpTheCashierWithVoucher()
        {
            var sandooghdar = Shop.LogIn();
            var moshtari = Shop.ShakhsHaghighi();
            var chek = ReceivedChek(sandooghdar, moshtari, Shop.HesabBanki(), 250);
            var last = LastSanadMali();
            SanadMaliAutomatic(true);
            try
            {
                // VosoolMostaghim cashes the received cheque at the till.
                chek = Raise(chek, "VosoolMostaghim", new VosoolMostaghimTransaction { Chek = chek, TarikhVosoolMostaghim = MercuryContext.CurrentDate });
            }
            finally { SanadMaliAutomatic(false); }
            Assert.Equal(VazeyatChek.NaghdShodeh, chek.AkharinVazeyatChek);
            // Cashing raises one SharjSandoogh payment to the cashier. It is read into memory
            // before Single.
            var sharj = ForooshgahContext.Pardakht.Where(p => p.NoeSanad == NoeSanad.SharjSandoogh && p.TarafMoghabelID == sandooghdar.ID).ToList().Single();
            Assert.Equal((3, 250m), (sharj.TarafAval.ID, sharj.Majmoo));
            // Only two voucher rows: a credit of 250 on account 4 for the customer and a debit on
            // account 2 for the cashier.
            Assert.Equal(new[] { $"C 4 {moshtari.ID} 250", $"D 2 {sandooghdar.ID} 250" }, Vouchers(last));
        }

        [Fact]
        public void ChequesAreReturnedToTheirIssuerOrTakenBack()
        {
            var sandooghdar = Shop.LogIn();
            var moshtari = Shop.ShakhsHaghighi();
            var hesab = Shop.HesabBanki();
            var daryafti = ReceivedChek(sandooghdar, moshtari, hesab, 120);
            var last = LastSanadMali();
            // The received cheque is returned to the customer: MostaradShodeh, placed with the
            // customer, with a single Pardakht to them.
            daryafti = Raise(daryafti, "Esterdad", new EsterdadTransaction { Chek = daryafti, TarafMoghabel = moshtari, TarikhEsterdad = MercuryContext.CurrentDate });
            Assert.Equal((VazeyatChek.MostaradShodeh, moshtari.ID), (daryafti.AkharinVazeyatChek.Value, daryafti.MahalChek.ID));
            Assert.Single(ForooshgahContext.Pardakht.Where(p => p.TarafMoghabelID == moshtari.ID).ToList());

            var taminKonandeh = Shop.ShakhsHaghighi();
            var pardakht = Shop.DaryaftPardakht<Pardakht>(sandooghdar, taminKonandeh);
            var sadereh = ChekRadif(pardakht, 80, hesab);
            pardakht.Confirm();
            sadereh = Shop.Reload(sadereh);
            // An unknown event name has no entry in the conditions dictionary, so the lookup
            // throws KeyNotFoundException.
            Assert.Throws<KeyNotFoundException>(() => ((IEntityWithEvents)sadereh).GetEventsConditions()["Nothing"]);
            // The receipt that takes the own cheque back only reverses the payment, whatever the receipt settings.
            Shop.SanadSettings(s => s.EzafehVariziPardakhtShavad = s.KasrAzTalabAutomatically = true, () =>
                sadereh = Raise(sadereh, "Esterdad", new EsterdadTransaction { Chek = sadereh, TarafMoghabel = taminKonandeh, TarikhEsterdad = MercuryContext.CurrentDate }));
            // The own cheque comes back to the cashier, and a single Daryaft from the supplier
            // records it.
            Assert.Equal((VazeyatChek.MostaradShodeh, sandooghdar.ID), (sadereh.AkharinVazeyatChek.Value, sadereh.MahalChek.ID));
            Assert.Single(ForooshgahContext.Daryaft.Where(d => d.TarafMoghabelID == taminKonandeh.ID).ToList());
            // SanadMaliAutomatic is never turned on in this test, yet these four rows follow last.
            // Three have no markaz.
            Assert.Equal(new[] { "C 10  80", "C 4  120", $"D 1 {hesab.ID} 80", "D 7  120" }, Vouchers(last));
        }

        [Fact]
        public void SpendAndHandOverEventsMoveTheChequeOnly()
        {
            var sandooghdar = Shop.LogIn();
            var chek = ReceivedChek(sandooghdar, Shop.ShakhsHaghighi(), Shop.HesabBanki(), 40);
            // A received cheque at the till cannot be handed over (Tahvil), but can be spent.
            Assert.False((bool)((IEntityWithEvents)chek).GetEventsConditions()["Tahvil"].Compile().DynamicInvoke(chek));
            // Kharj needs no related record, so no transaction is passed.
            chek = Raise(chek, "Kharj");
            Assert.Equal(VazeyatChek.KharjShodeh, chek.AkharinVazeyatChek);
            // Once spent, Tahvil is refused with reasons.
            Assert.NotEmpty(chek.GetNonRaisableEventReason("Tahvil").Items);
        }

        [Fact]
        public void OverpaidInvoiceReceiptRefundsTheSurplusInCash()
        {
            var sandooghdar = Shop.LogIn();
            var moshtari = Shop.ShakhsHaghighi();
            var factor = Shop.FactorForoosh(Shop.Anbar(), moshtari, (Shop.Kala(3000), 1)).Confirmed();
            Shop.SanadSettings(s => s.EzafehVariziPardakhtShavad = true, () =>
            {
                var daryaft = factor.DaryaftGheyrNaghdi();
                // DaryaftGheyrNaghdi is built with the invoice's 3000 as its amount.
                Assert.Equal(3000, daryaft.Mablagh);
                // 3500 in cash against 3000, with EzafehVariziPardakhtShavad on, leaves a 500
                // surplus.
                Shop.RadifDaryaftPardakht(daryaft, NoeVajh.Naghdi, 3500);
                daryaft.Confirm();
            });
            MercuryContext.ResetSession();
            // The projection reads only the two fields, and VazeyatTasvieh is nullable, hence
            // .Value.
            Assert.Equal((0m, VazeyatTasvieh.TasviehShodeh), ForooshgahContext.FactorForoosh.Where(f => f.ID == factor.ID).Select(f => new { f.Mandeh, f.VazeyatTasvieh }).ToList().Select(f => (f.Mandeh, f.VazeyatTasvieh.Value)).Single());
            var bazgasht = ForooshgahContext.Pardakht.Where(p => p.TarafMoghabelID == moshtari.ID).ToList().Single();
            // The surplus comes back as a single 500 payment from the cashier to the customer.
            Assert.Equal((500m, sandooghdar.ID), (bazgasht.Majmoo, bazgasht.TarafAval.ID));
        }

        [Fact]
        public void OverpaidReturnRefundsTheSurplusWithoutOffsettingOtherInvoices()
        {
            var sandooghdar = Shop.LogIn();
            var moshtari = Shop.ShakhsHaghighi();
            var anbar = Shop.Anbar();
            var baz = Shop.FactorForoosh(anbar, moshtari, (Shop.Kala(110000), 1)).Confirmed();
            // The 110000 invoice stays open, while the 45000 one is paid in cash and then returned
            // in full.
            var factor = Shop.FactorForoosh(anbar, moshtari, (Shop.Kala(45000), 1)).Confirmed();
            factor.DaryaftNaghdi().Confirm();
            var bargasht = factor.BargashtAzForoosh();
            bargasht.Radifha[0].Meghdar = 1;
            bargasht.Confirm();
            Shop.SanadSettings(s => s.KasrAzTalabAutomatically = true, () =>
            {
                var pardakht = bargasht.PardakhtGheyrNaghdi();
                // 50000 paid against the 45000 return, with KasrAzTalabAutomatically on, is 5000
                // over.
                Shop.RadifDaryaftPardakht(pardakht, NoeVajh.Naghdi, 50000);
                pardakht.Confirm();
            });
            // The 5000 surplus comes back as a receipt from the customer to the cashier.
            Assert.Equal(sandooghdar.ID, ForooshgahContext.Daryaft.Where(d => d.TarafMoghabelID == moshtari.ID && d.Majmoo == 5000).ToList().Single().TarafAval.ID);
            // The open 110000 invoice is left untouched and not offset.
            Assert.Equal(110000, Shop.Reload(baz).Mandeh);
        }

        [Fact]
        public void PlainReceiptOffsetsOpenInvoiceAsTheSettingsSay()
        {
            var sandooghdar = Shop.LogIn();
            var moshtari = Shop.ShakhsHaghighi();
            var factor = Shop.FactorForoosh(Shop.Anbar(), moshtari, (Shop.Kala(200000), 1)).Confirmed();
            Shop.SanadSettings(s => s.KasrAzTalabAutomatically = true, () =>
            {
                var daryaft = Shop.DaryaftPardakht<Daryaft>(sandooghdar, moshtari);
                Shop.RadifDaryaftPardakht(daryaft, NoeVajh.Naghdi, 50000);
                daryaft.Confirm();
            });
            // With KasrAzTalabAutomatically on, a plain 50000 receipt takes the 200000 invoice
            // down to 150000.
            Assert.Equal(150000, Shop.Reload(factor).Mandeh);
        }

        [Fact]
        public void CustomerReceiptSettlesOpenInvoicesByItself()
        {
            var sandooghdar = Shop.LogIn();
            var moshtari = Shop.ShakhsHaghighi();
            var factor = Shop.FactorForoosh(Shop.Anbar(), moshtari, (Shop.Kala(3000), 1)).Confirmed();
            var daryaft = Shop.DaryaftPardakht<Daryaft>(sandooghdar, moshtari, NoeSanad.DaryaftAzMoshtari);
            Shop.RadifDaryaftPardakht(daryaft, NoeVajh.Naghdi, 2000);
            daryaft.Confirm();
            MercuryContext.ResetSession();
            var saved = ForooshgahContext.FactorForoosh.First(f => f.ID == factor.ID);
            // With no settings changed, a DaryaftAzMoshtari of 2000 settles 2000 of the 3000
            // invoice.
            Assert.Equal((1000m, 2000m), (saved.Mandeh, saved.MablaghTasvieh));
            // The receipt itself has nothing left over.
            Assert.Equal(0, ForooshgahContext.Daryaft.First(d => d.ID == daryaft.ID).Mandeh);
        }

        [Fact]
        public void GroupPaymentOfPurchaseInvoicesStopsWhereTheMoneyEnds()
        {
            var sandooghdar = Shop.LogIn();
            var taminKonandeh = Shop.ShakhsHaghighi();
            // FactorKharid rows take an explicit price as their third item.
            var aval = Shop.FactorKharid(taminKonandeh, Shop.Anbar(), (Shop.Kala(3000), 1, 3000)).Confirmed();
            var dovom = Shop.FactorKharid(taminKonandeh, Shop.Anbar(), (Shop.Kala(2000), 1, 2000)).Confirmed();
            var tasvieh = Forooshgah.FactorKharid.TasviehGoroohi(new[] { aval, dovom });
            // ShouldCreateDaryaft is false, so this group makes a Pardakht of 5000.
            Assert.Equal((false, 5000m), (tasvieh.ShouldCreateDaryaft, tasvieh.MablaghDastoorDaryaftPardakht));
            var pardakht = tasvieh.Pardakht();
            pardakht.TarafAval = sandooghdar;
            Shop.RadifDaryaftPardakht(pardakht, NoeVajh.Naghdi, 4000);
            pardakht.Confirm();
            MercuryContext.ResetSession();
            // 4000 pays the first invoice's 3000 in full and 1000 of the second, in the order
            // given, leaving 1000.
            Assert.Equal(new[] { 0m, 1000m }, new[] { aval.ID, dovom.ID }.Select(id => ForooshgahContext.FactorKharid.First(f => f.ID == id).Mandeh));
        }

        [Fact]
        public void IncomeReceiptsAndExpensePaymentsRaiseTheirMirror()
        {
            var sandooghdar = Shop.LogIn();
            var sayer = Shop.ShakhsHaghighi();
            var daramad = Shop.DaryaftPardakht<Daryaft>(sandooghdar, sayer);
            daramad.NoeDaryaftPardakht = Noe(GoroohDaryaftPardakht.Daramad);
            Shop.RadifDaryaftPardakht(daramad, NoeVajh.Naghdi, 400);
            // The receipt holds 400 in cash and 300 by card, 700 in all.
            Shop.RadifDaryaftPardakht(daramad, NoeVajh.DaryaftiKartKhan, 300).DaryaftiKartKhan.KartKhan.HesabBanki = Shop.HesabBanki();
            daramad.Confirm();
            // An income receipt between two accounts is mirrored with cash lines for its slip and cheque.
            var mabda = Shop.HesabBanki();
            // An income receipt between two accounts carries a slip of 150 and a cheque of 100.
            var enteghal = Shop.DaryaftPardakht<Daryaft>(mabda, Shop.HesabBanki(), NoeSanad.HesabBeHesab);
            enteghal.NoeDaryaftPardakht = daramad.NoeDaryaftPardakht;
            Shop.RadifDaryaftPardakht(enteghal, NoeVajh.ElamiehVarizYaBardasht, 150, mabda);
            ChekRadif(enteghal, 100, mabda);
            enteghal.Confirm();
            var hazineh = Shop.DaryaftPardakht<Pardakht>(sandooghdar, sayer, NoeSanad.PardakhtBeSayer);
            hazineh.NoeDaryaftPardakht = Noe(GoroohDaryaftPardakht.Hazineh);
            Shop.RadifDaryaftPardakht(hazineh, NoeVajh.Naghdi, 300);
            hazineh.Confirm();
            MercuryContext.ResetSession();
            // The receipt keeps its card line; its mirror gets one of its own.
            Assert.Equal(700m, ForooshgahContext.Daryaft.First(d => d.ID == daramad.ID).Radifha.Sum(r => r.Mablagh));
            var sanadDaramad = ForooshgahContext.Pardakht.First(p => p.DaryaftPardakhtMortabetID == daramad.ID);
            // The income receipt's mirror is a SanadDaramad Pardakht for its full 700, including
            // the card line.
            Assert.Equal((NoeSanad.SanadDaramad, sayer.ID, sandooghdar.ID, 700m), (sanadDaramad.NoeSanad, sanadDaramad.TarafAval.ID, sanadDaramad.TarafMoghabel.ID, sanadDaramad.Majmoo));
            var naghdi = ForooshgahContext.Pardakht.First(p => p.DaryaftPardakhtMortabetID == enteghal.ID).Radifha;
            // The mirror turns the slip and the cheque into two cash lines totalling 250.
            Assert.Equal((2, 250m), (naghdi.Count(r => r is Naghdi), naghdi.Sum(r => r.Mablagh)));
            var sanadHazineh = ForooshgahContext.Daryaft.First(d => d.DaryaftPardakhtMortabetID == hazineh.ID);
            // The expense payment's mirror is a SanadHazineh Daryaft for the same 300.
            Assert.Equal((NoeSanad.SanadHazineh, sayer.ID, sandooghdar.ID, 300m), (sanadHazineh.NoeSanad, sanadHazineh.TarafAval.ID, sanadHazineh.TarafMoghabel.ID, sanadHazineh.Majmoo));
        }

        [Fact]
        public void TransfersPostTheirVouchersAndCashOwnCheque()
        {
            var sandooghdar = Shop.LogIn();
            var mabda = Shop.HesabBanki();
            var maghsad = Shop.HesabBanki();
            var last = LastSanadMali();
            Chek chek;
            SanadMaliAutomatic(true);
            try
            {
                var enteghal = Shop.DaryaftPardakht<Pardakht>(mabda, maghsad, NoeSanad.HesabBeHesab);
                Shop.RadifDaryaftPardakht(enteghal, NoeVajh.ElamiehVarizYaBardasht, 500, mabda);
                enteghal.Confirm();
                var sharj = Shop.DaryaftPardakht<Pardakht>(ForooshgahContext.SandooghMarkazi.First(), sandooghdar, NoeSanad.SharjSandoogh);
                Shop.RadifDaryaftPardakht(sharj, NoeVajh.Naghdi, 80);
                sharj.Confirm();
                var bardasht = Shop.DaryaftPardakht<Pardakht>(mabda, sandooghdar, NoeSanad.BankBeSandoogh);
                chek = ChekRadif(bardasht, 60, mabda);
                bardasht.Confirm();
            }
            finally { SanadMaliAutomatic(false); }
            int s = sandooghdar.ID, a = mabda.ID, b = maghsad.ID;
            // The 500 transfer posts C 1 on a and D 1 on b. The 80 top-up posts C 2 3 and D 2 on
            // s. The 60 cheque from account to cashier posts C 1 on a and D 2 on s.
            Assert.Equal(new[] { $"C 1 {a} 500", $"C 1 {a} 60", "C 2 3 80", $"D 1 {b} 500", $"D 2 {s} 60", $"D 2 {s} 80" }.OrderBy(x => x, StringComparer.Ordinal), Vouchers(last));
            chek = Shop.Reload(chek);
            // The own cheque used for the cash withdrawal ends VosoolShodeh at its own account.
            Assert.Equal((VazeyatChek.VosoolShodeh, a), (chek.AkharinVazeyatChek.Value, chek.MahalChek.ID));
        }

        [Fact]
        public void ReturnsAndOrdersAreSettledInGroupInTheirDirection()
        {
            var sandooghdar = Shop.LogIn();
            var moshtari = Shop.ShakhsHaghighi();
            var bargasht = Shop.FactorForoosh(Shop.Anbar(), moshtari, (Shop.Kala(3000), 1)).Confirmed().BargashtAzForoosh();
            bargasht.Radifha.Single().Meghdar = 1;
            bargasht.Confirm();
            var odat = Shop.FactorKharid(Shop.ShakhsHaghighi(), Shop.Anbar(), (Shop.Kala(2000), 1, 2000)).Confirmed().Odat();
            odat.Radifha.Single().Meghdar = 1;
            odat.Confirm();
            var sefaresh = Shop.Sefaresh(Shop.Anbar(), moshtari, Shop.Kala(4000), 1).Confirmed();
            // Each case gives the settlement, whether it makes a receipt, and the amount: a sales
            // return pays 3000, a purchase return receives 2000 and an order receives 4000.
            foreach (var (tasvieh, daryaft, mablagh) in new[] { (BargashtAzForoosh.TasviehGoroohi(new[] { bargasht }), false, 3000m), (OdatKharid.TasviehGoroohi(new[] { odat }), true, 2000m), (Sefaresh.TasviehGoroohi(new[] { sefaresh }), true, 4000m) })
            {
                Assert.Equal((daryaft, mablagh), (tasvieh.ShouldCreateDaryaft, tasvieh.MablaghDastoorDaryaftPardakht));
                SanadDaryaftPardakht sanad = daryaft ? tasvieh.Daryaft() : tasvieh.Pardakht();
                sanad.TarafAval = sandooghdar;
                Shop.RadifDaryaftPardakht(sanad, NoeVajh.Naghdi, mablagh);
                sanad.Confirm();
                // The settled document's ID is read before the reset, then the document is queried
                // afresh.
                var factorId = tasvieh.Radifha.Single().Factor.ID;
                MercuryContext.ResetSession();
                var factor = ForooshgahContext.SanadKala.First(f => f.ID == factorId);
                // Each document ends with no balance, the amount recorded as settled, and
                // TasviehShodeh.
                Assert.Equal((0m, mablagh, VazeyatTasvieh.TasviehShodeh), (factor.Mandeh, factor.MablaghTasvieh, factor.VazeyatTasvieh.Value));
            }
            // The order's settlement also moves the order itself to PishDaryaftShodeh.
            Assert.Equal(VazeyatSefaresh.PishDaryaftShodeh, ForooshgahContext.Sefaresh.First(f => f.ID == sefaresh.ID).AkharinVazeyatSefaresh);
        }
    }
}
