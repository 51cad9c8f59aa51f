/*
 * Drives the shop's sales documents end to end against the shared database: invoices, edits,
 * credit, settlement receipts, returns, quotes, orders, suspension, cancellation and discounts.
 * Each test logs a cashier in through Shop, builds goods, warehouses, people and documents with
 * its helpers, and reads stored state back through Shop.Reload, Shop.Mojoodi or ForooshgahContext
 * queries. Setting changes are scoped to a Shop.SanadSettings callback, or, in one test, saved and
 * restored in try/finally. This matters because the Database collection keeps these tests off
 * parallel runs on one store. Every asserted amount follows from the prices and quantities the
 * test itself sets.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Forooshgah;
using Mercury.Framework;
using Xunit;

namespace Forooshgah.Tests
{
    using ValidationException = System.ComponentModel.DataAnnotations.ValidationException;

    /// <summary>Sales, tax and discount jobs, run the way the host shell runs them.</summary>
    [Collection("Database")]
    public class SalesTests
    {
        // Line and header totals, tax, rounding to 10^3, number, stock and last sale price.
        [Fact]
        public void InvoiceIsTotalledTaxedRoundedNumberedAndLowersStockOnConfirm()
        {
            Shop.LogIn();
            var anbar = Shop.Anbar();
            var kala = Shop.Kala(1000);
            kala.MashmoolMaliat = true;
            kala.Save();
            // The goods row is taxable and the service row is not, so only the goods line attracts
            // tax.
            var khedmat = Shop.Kala(500);
            khedmat.Khedmat = true;
            khedmat.MashmoolMaliat = false;
            khedmat.Save();
            // The 9% rate and automatic numbering hold only for the callback's body, so building
            // and confirming the invoice must happen inside it.
            Shop.SanadSettings(s => { s.DarsadMaliat = 0.09m; s.ShomarehSanadAutomatic = true; }, () =>
            {
                var factor = Shop.FactorForoosh(anbar, null, (kala, 3), (khedmat, 1));
                // Overriding the unit price recomputes the row at once, before any Confirm: 3 ×
                // 1200 = 3600, and tax is 3600 × 0.09 = 324.
                factor.Radifha[0].BahayeVahed = 1200;
                Assert.Equal(3600, factor.Radifha[0].BahayeKol);
                Assert.Equal(324, factor.Radifha[0].Maliat);
                Assert.Equal(0, factor.Radifha[1].Maliat);
                // The counter is read before Confirm; with automatic numbering, the confirmed
                // invoice takes the next number.
                int akharin = ForooshgahContext.SanadStates.AkharinShomarehFactorForoosh;
                factor.Confirm();
                // Header sums keep goods and services apart: JamBahayeKol holds only the 3600
                // goods line, and the 500 service line goes to JamBahayeKolKhadamat.
                Assert.Equal(3600, factor.JamBahayeKol);
                Assert.Equal(500, factor.JamBahayeKolKhadamat);
                Assert.Equal(324, factor.JamMaliat);
                Assert.Equal(3600, factor.SarJamKalahayeMashmoolMaliat);
                // The computed total is 3600 + 500 + 324 = 4424. SarJam rounds it down to a
                // multiple of 1000, giving 4000, and KhordehPool keeps the difference 4000 − 4424
                // = −424.
                Assert.Equal(4424, factor.SarJamMohasebehShodeh);
                Assert.Equal(4000, factor.SarJam);
                Assert.Equal(-424, factor.KhordehPool);
                // Nothing has been paid, so the whole rounded total stays open as the balance.
                Assert.Equal(4000, factor.Mandeh);
                Assert.Equal(akharin + 1, factor.ShomarehSanad);
            });
            // Stock starts at zero and may go negative, so selling 3 leaves −3.
            Assert.Equal(-3, Shop.Mojoodi(kala, anbar));
            // The goods' stored sale price becomes the overridden unit price of 1200.
            Assert.Equal(1200, Shop.Reload(kala).GheymatForoosh);
        }

        [Fact]
        public void TaxIsLeftOutWhenTheInvoiceDoesNotCountIt()
        {
            Shop.LogIn();
            var kala = Shop.Kala(10000);
            kala.MashmoolMaliat = true;
            kala.Save();
            // At 10%, the taxable 10000 line gives 11000 while tax is counted.
            Shop.SanadSettings(s => s.DarsadMaliat = 0.1m, () =>
            {
                var factor = Shop.FactorForoosh(Shop.Anbar(), null, (kala, 1));
                Assert.Equal(11000, factor.SarJam);
                // Turning tax off keeps the computed 1000 in JamMaliatMohasebehShodeh but drops it
                // from JamMaliat and SarJam. These are re-derived on read, with no further
                // Confirm.
                factor.EhtesabMaliat = false;
                Assert.Equal(1000, factor.JamMaliatMohasebehShodeh);
                Assert.Equal(0, factor.JamMaliat);
                Assert.Equal(10000, factor.SarJam);
            });
        }

        // The caller keeps the previous rows and quantities; removed rows go back, changed rows are re-posted.
        [Fact]
        public void EditedInvoiceRepostsItsStock()
        {
            Shop.LogIn();
            var anbar = Shop.Anbar();
            Kala kala1 = Shop.Kala(1000), kala2 = Shop.Kala(2000);
            // kala2 is sold on two separate rows (2 and 1), so the removal below gives back more
            // than one row of the same goods.
            var factor = Shop.FactorForoosh(anbar, null, (kala1, 5), (kala2, 2), (kala2, 1));
            factor.Confirm();
            // The edit works on a freshly reloaded copy, not on the confirmed in-memory object.
            factor = Shop.Reload(factor);
            factor.EditMode = true;
            // Both snapshots must be taken before anything changes. RadifGhabli keeps the
            // soon-removed rows reachable, and MeghdarGhabli keeps each row's old quantity for the
            // repost.
            factor.RadifGhabli = factor.Radifha.Cast<RadifSanadKala>().ToList();
            factor.Radifha.ForEach(radif => radif.MeghdarGhabli = radif.Meghdar);
            factor.Radifha.Single(radif => radif.KalaID == kala1.ID).Meghdar = 3;
            factor.Radifha.Where(radif => radif.KalaID == kala2.ID).ToList().ForEach(radif => factor.Radifha.Remove(radif));
            factor.Confirm();
            // kala1 goes from −5 back to −3 after the repost; kala2's −3 from both rows is
            // returned, giving 0; the new total is 3 × 1000.
            Assert.Equal(-3, Shop.Mojoodi(kala1, anbar));
            Assert.Equal(0, Shop.Mojoodi(kala2, anbar));
            Assert.Equal(3000, Shop.Reload(factor).SarJam);

            // Under serial selling, the edited quantity is reposted on the row's serial too
            // (that serial is the goods' one stock row, so each sale takes its quantity off twice).
            var kala3 = Shop.Kala(1000);
            // A saleable serial record holding 10 units is the goods' only stock row in this
            // warehouse.
            var serial = new MojoodiAnbar { Kala = kala3, Anbar = anbar, ShomarehSerial = "SN" + Shop.Next(), Mojoodi = 10, GhabelForoosh = true };
            serial.Save();
            Shop.SanadSettings(s => s.ForooshSeriali = true, () =>
            {
                factor = Shop.FactorForoosh(anbar, null, (kala3, 5m, serial));
                factor.Confirm();
                // Selling 5 takes 5 off twice from 10, which leaves 0.
                Assert.Equal(0, Shop.Mojoodi(kala3, anbar));
                factor = Shop.Reload(factor);
                factor.EditMode = true;
                factor.RadifGhabli = factor.Radifha.Cast<RadifSanadKala>().ToList();
                var radif = factor.Radifha.Single();
                radif.MeghdarGhabli = radif.Meghdar;
                // The row is pointed at the serial record as now stored, whose count already
                // reflects the confirmed sale.
                radif.MojoodiAnbar = ForooshgahContext.MojoodiAnbar.Single(m => m.ID == serial.ID);
                radif.Meghdar = 2;
                factor.Confirm();
            });
            // Reposting returns the old 5 twice (back to 10) and then takes the new 2 twice: 10 −
            // 2 − 2 = 6.
            Assert.Equal(6, Shop.Mojoodi(kala3, anbar));
        }

        // A credit invoice may not take the customer's unsettled credit past the limit.
        [Fact]
        public void CreditSaleIsCheckedAgainstTheCreditLimit()
        {
            Shop.LogIn();
            var moshtari = Shop.ShakhsHaghighi(mizanEtebar: 10000);
            var anbar = Shop.Anbar();
            var kala = Shop.Kala(1000);
            // 6 × 1000 = 6000 sold on credit is within the 10000 limit and becomes the customer's
            // credit debt.
            var aval = Shop.FactorForoosh(anbar, null, (kala, 6));
            aval.Moshtari = moshtari;
            aval.IsEtebari = true;
            aval.Confirm();
            Assert.Equal(6000, Shop.Reload(moshtari).BedehiEtebari);

            var dovom = Shop.FactorForoosh(anbar, null, (kala, 5));
            dovom.Moshtari = moshtari;
            dovom.IsEtebari = true;
            // A further 5 × 1000 would make 11000, past the limit, so Confirm throws a
            // ValidationException with the expected text.
            var error = Assert.Throws<ValidationException>(() => dovom.Confirm());
            Assert.Contains("سقف اعتبار", error.Message);
            // With 4 units the debt lands on exactly 10000, which is accepted, so reaching the
            // limit itself is allowed.
            dovom.Radifha[0].Meghdar = 4;
            dovom.Confirm();
            Assert.Equal(10000, Shop.Reload(moshtari).BedehiEtebari);

            // Without IsEtebari the sale is not on credit, and the credit debt stays at 10000.
            var naghdi = Shop.FactorForoosh(anbar, null, (kala, 5));
            naghdi.Moshtari = moshtari;
            naghdi.Confirm();
            Assert.Equal(10000, Shop.Reload(moshtari).BedehiEtebari);
        }

        // Rows are repriced from the sale type; the price of that type is updated on confirm.
        [Fact]
        public void RowsArePricedFromTheSaleType()
        {
            Shop.LogIn();
            var kala = Shop.Kala(3000);
            kala.GheymatOmdeh = 2000;
            kala.Save();
            // The default sale type prices the row at GheymatForoosh: 2 × 3000 = 6000.
            var factor = Shop.FactorForoosh(Shop.Anbar(), null, (kala, 2));
            Assert.Equal(6000, factor.Radifha[0].BahayeKol);
            // Under sale type 2 the row is repriced to GheymatOmdeh. SetBahayeVahed overwrites the
            // typed 2500 with 2000, so the line becomes 2 × 2000 = 4000.
            factor.NoeForoosh = ForooshgahContext.DefaultNoeForoosh.Single(noe => noe.ID == 2);
            factor.Radifha[0].BahayeVahed = 2500;
            factor.SetBahayeVahed();
            Assert.Equal(2000, factor.Radifha[0].BahayeVahed);
            Assert.Equal(4000, factor.Radifha[0].BahayeKol);
            // A unit price typed after repricing is kept and, on Confirm, stored as the goods'
            // price for that sale type. GheymatForoosh is read from the in-memory object and stays
            // 3000.
            factor.Radifha[0].BahayeVahed = 2500;
            factor.Confirm();
            Assert.Equal(2500, Shop.Reload(kala).GheymatOmdeh);
            Assert.Equal(3000, kala.GheymatForoosh);
        }

        // ConfirmAndSave, then the returned receipt is saved and confirmed; it is listed on the invoice.
        [Fact]
        public void CashSettlementLinksReceiptToInvoice()
        {
            Shop.LogIn();
            var factor = Shop.FactorForoosh(Shop.Anbar(), null, (Shop.Kala(5000), 2));
            factor.Confirm();
            // Once confirmed, the open 2 × 5000 = 10000 invoice offers a cash receipt.
            Assert.True(factor.DaryaftNaghdiAvailable());
            // The receipt comes back unsaved; it is saved, then confirmed, and the confirmation
            // settles the invoice's 10000.
            var daryaft = factor.DaryaftNaghdi();
            daryaft.Save();
            daryaft.Confirm();
            var stored = Shop.Reload(factor);
            Assert.Equal(0, stored.Mandeh);
            Assert.Equal(10000, stored.MablaghTasvieh);
            Assert.Equal(new[] { 10000 }, stored.DaryaftPardakhts.Select(d => d.Majmoo));
            // The invoice's payment entry points at a settlement record whose receipt ID is the
            // receipt just confirmed.
            Assert.Equal(daryaft.ID, ForooshgahContext.SanadTasvieh.Single(t => t.ID == stored.DaryaftPardakhts[0].SanadTasviehID).SanadDaryaftID);
        }

        // The empty receipt is linked to the invoice; the user fills a deposit-slip row and saves it.
        [Fact]
        public void NonCashSettlementLinksTheFilledReceipt()
        {
            Shop.LogIn();
            var moshtari = Shop.ShakhsHaghighi();
            var factor = Shop.FactorForoosh(Shop.Anbar(), null, (Shop.Kala(4000), 2));
            factor.Moshtari = moshtari;
            factor.Confirm();
            // With a named customer, settlement by deposit slip is offered.
            Assert.True(factor.TasviehBaElamiehVarizAvailable);
            // The returned document is a Daryaft with no rows, already tied to this invoice object
            // and this customer object.
            var daryaft = (Daryaft)factor.TasviehGheyrNaghdi();
            Assert.Same(factor, daryaft.Factor);
            Assert.Same(moshtari, daryaft.TarafMoghabel);
            var radif = new RadifSanadDaryaftPardakht();
            daryaft.Radifha.Add(radif);
            // A deposit-slip row needs the shop's bank account; it pays 3000 of the 8000 invoice.
            radif.NoeVajh = NoeVajh.ElamiehVarizYaBardasht;
            radif.Mablagh = 3000;
            radif.ShomarehHesabMa = Shop.HesabBanki();
            daryaft.Confirm();
            var stored = Shop.Reload(factor);
            // 8000 − 3000 leaves 5000 open, and the one linked document is a receipt of 3000.
            Assert.Equal(5000, stored.Mandeh);
            Assert.Equal(new[] { 3000 }, stored.DaryaftPardakhts.Select(d => d.Majmoo));
            Assert.Equal(NoeSanad.Daryaft, stored.DaryaftPardakhts[0].NoeSanad);
        }

        // A sale with an attached receipt set to offset automatically: the customer's open receipt settles the invoice.
        [Fact]
        public void CustomersOpenReceiptIsOffsetAgainstTheNewInvoice()
        {
            var sandooghdar = Shop.LogIn();
            var moshtari = Shop.ShakhsHaghighi();
            // This cash receipt of 3000 from the customer is tied to no invoice, so the whole 3000
            // stays open on it.
            var pishDaryaft = Shop.DaryaftPardakht<Daryaft>(sandooghdar, moshtari);
            Shop.RadifDaryaftPardakht(pishDaryaft, NoeVajh.Naghdi, 3000);
            pishDaryaft.Confirm();
            var factor = Shop.FactorForoosh(Shop.Anbar(), null, (Shop.Kala(5000), 1));
            factor.Moshtari = moshtari;
            var daryaft = factor.DaryaftGheyrNaghdi();
            // With automatic offsetting, the attached receipt draws on the customer's open
            // receipts when the invoice is confirmed.
            daryaft.KasrAzTalabAutomatically = true;
            factor.SanadDaryaftPardakht = daryaft;
            factor.Confirm();
            // 5000 − 3000 leaves 2000 on the invoice. The earlier receipt is used up, and its
            // settlement record is marked Generated.
            Assert.Equal(2000, Shop.Reload(factor).Mandeh);
            Assert.Equal(0, ForooshgahContext.Daryaft.Single(d => d.ID == pishDaryaft.ID).Mandeh);
            Assert.True(ForooshgahContext.SanadTasvieh.Single(t => t.SanadDaryaftID == pishDaryaft.ID).Generated);
        }

        [Fact]
        public void WalkInCustomerMustPayTheWholeInvoice()
        {
            Shop.LogIn();
            var factor = Shop.FactorForoosh(Shop.Anbar(), null, (Shop.Kala(4000), 1));
            // With no customer, cheque and credit settlement are not offered.
            Assert.False(factor.TasviehBaChekAvailable);
            Assert.False(factor.NesyehAvailable);
            var daryaft = factor.DaryaftGheyrNaghdi();
            factor.SanadDaryaftPardakht = daryaft;
            var radif = new RadifSanadDaryaftPardakht();
            daryaft.Radifha.Add(radif);
            radif.NoeVajh = NoeVajh.Naghdi;
            // For a walk-in customer, paying 3000 of a 4000 invoice makes Confirm throw a
            // ValidationException with the expected text.
            radif.Mablagh = 3000;
            var error = Assert.Throws<ValidationException>(() => factor.Confirm());
            Assert.Contains("مشتری متفرقه", error.Message);
        }

        // A return from an invoice raises stock back and is refunded in cash.
        [Fact]
        public void ReturnRaisesStockAndIsRefunded()
        {
            Shop.LogIn();
            var anbar = Shop.Anbar();
            var kala = Shop.Kala(5000);
            var moshtari = Shop.ShakhsHaghighi();
            // 4 × 5000 = 20000 is sold and paid in full in cash before the return is made.
            var factor = Shop.FactorForoosh(anbar, null, (kala, 4));
            factor.Moshtari = moshtari;
            factor.Confirm();
            factor.DaryaftNaghdi().Confirm();
            Assert.True(factor.BargashtAvailable);
            var bargasht = factor.BargashtAzForoosh();
            // The return points at its invoice, and each row carries the quantity sold on that
            // invoice.
            Assert.Equal(factor.ID, bargasht.ShomarehFactorForooshMarja);
            Assert.Equal(4, bargasht.Radifha[0].MeghdarDarFactorForoosh);
            // Returning 5 of the 4 sold is refused as early as Save.
            bargasht.Radifha[0].Meghdar = 5;
            var error = Assert.Throws<ValidationException>(() => bargasht.Save());
            Assert.Contains("مقدار در مرجع", error.Message);
            bargasht.Radifha[0].Meghdar = 1;
            bargasht.Confirm();
            Assert.True(bargasht.PardakhtNaghdiAvailable());
            bargasht.Save();
            var pardakht = bargasht.PardakhtNaghdi();
            pardakht.Save();
            pardakht.Confirm();
            // −4 sold plus 1 returned gives −3. The return totals 1 × 5000, and a single payment
            // document of that amount settles it.
            Assert.Equal(-3, Shop.Mojoodi(kala, anbar));
            var stored = Shop.Reload(bargasht);
            Assert.Equal(5000, stored.SarJam);
            Assert.Equal(0, stored.Mandeh);
            Assert.Equal(new[] { 5000 }, stored.DaryaftPardakhts.Select(d => d.Majmoo));
            Assert.Equal(NoeSanad.Pardakht, stored.DaryaftPardakhts[0].NoeSanad);
        }

        // Under serial selling, the return saves the serial record its row names before the row is stored
        // (the invoice is only saved, so the serial record stays the goods' one stock row in that warehouse).
        [Fact]
        public void ReturnUnderSerialSellingSavesTheReturnedSerial()
        {
            Shop.LogIn();
            var anbar = Shop.Anbar();
            var kala = Shop.Kala(1000);
            var factor = Shop.FactorForoosh(anbar, null, (kala, 1));
            factor.Moshtari = Shop.ShakhsHaghighi();
            factor.Save();
            var bargasht = factor.BargashtAzForoosh();
            bargasht.Radifha[0].Meghdar = 1;
            // The serial record is new and unsaved, so its ID is still 0.
            var serial = new MojoodiAnbar { Kala = kala, Anbar = anbar, ShomarehSerial = "SN" + Shop.Next() };
            bargasht.Radifha[0].MojoodiAnbar = serial;
            Shop.SanadSettings(s => s.ForooshSeriali = true, () => bargasht.Save());
            // Saving the return under serial selling stores the serial record: it now has an ID,
            // and its serial number is in the store.
            Assert.NotEqual(0, serial.ID);
            Assert.Equal(serial.ShomarehSerial, ForooshgahContext.MojoodiAnbar.Single(m => m.ID == serial.ID).ShomarehSerial);
        }

        // The quote's rows and number go to a new invoice; the user enters the quantities sold.
        [Fact]
        public void QuoteBecomesInvoice()
        {
            Shop.LogIn();
            var anbar = Shop.Anbar();
            var kala = Shop.Kala(7000);
            Shop.SanadSettings(s => s.ShomarehSanadAutomatic = true, () =>
            {
                // AfterCreation is called on a document built with new before any field is set;
                // the discount rules below follow the same order.
                var pish = new PishFactorForoosh();
                pish.AfterCreation();
                pish.Anbar = anbar;
                pish.Moshtari = ForooshgahContext.DefaultShakhsHaghighi.First();
                var radif = new RadifPishFactorForoosh();
                pish.Radifha.Add(radif);
                radif.Kala = kala;
                radif.Meghdar = 2;
                pish.Save();
                // Saving a quote moves no stock.
                Assert.Equal(0, Shop.Mojoodi(kala, anbar));
                var factor = pish.Factor();
                // The invoice copies the quote's quantity into MeghdarDarPishFactor and leaves
                // Meghdar for the user to enter.
                Assert.Equal(2, factor.Radifha[0].MeghdarDarPishFactor);
                factor.Radifha[0].Meghdar = 2;
                factor.Confirm();
                // Automatic numbering gave the quote a number, and the invoice keeps it as its
                // reference; the total is 2 × 7000 = 14000.
                Assert.NotEqual(0, pish.ShomarehSanad);
                Assert.Equal(pish.ShomarehSanad, factor.ShomarehPishFactorMarja);
                Assert.Equal(14000, factor.SarJam);
            });
            // Only the confirmed invoice lowers stock.
            Assert.Equal(-2, Shop.Mojoodi(kala, anbar));
        }

        // The prepaid order's settlement is carried to its invoice and the order is closed (it can't be invoiced again).
        [Fact]
        public void OrderIsPrepaidAndInvoiced()
        {
            Shop.LogIn();
            var anbar = Shop.Anbar();
            var kala = Shop.Kala(3000);
            // This order is 2 × 3000 = 6000 for table 7, with no customer.
            var sefaresh = Shop.Sefaresh(anbar, null, kala, 2);
            sefaresh.ShomarehMiz = 7;
            sefaresh.Confirm();
            Assert.True(sefaresh.FactorAvailable);
            // A cash receipt for the whole order marks it as prepaid.
            var daryaft = sefaresh.DaryaftNaghdi();
            daryaft.Save();
            daryaft.Confirm();
            Assert.Equal(VazeyatSefaresh.PishDaryaftShodeh, Shop.Reload(sefaresh).AkharinVazeyatSefaresh);
            // The invoice is built from the order as reloaded from the context, and it carries the
            // order's table number.
            var factor = ForooshgahContext.Sefaresh.Single(s => s.ID == sefaresh.ID).Factor();
            Assert.Equal(7, factor.ShomarehMiz);
            factor.Confirm();
            // The 6000 settled on the order is carried to the invoice, so its balance is 0 right
            // after Confirm.
            Assert.Equal(6000, factor.MablaghTasviehSefaresh);
            Assert.Equal(0, factor.Mandeh);
            Assert.Equal(-2, Shop.Mojoodi(kala, anbar));
            sefaresh = Shop.Reload(sefaresh);
            // After invoicing, the order is settled and no longer offers an invoice.
            Assert.Equal((VazeyatSefaresh.TasviehShodeh, false), (sefaresh.AkharinVazeyatSefaresh.Value, sefaresh.FactorAvailable));
        }

        // With part of the order prepaid, the order's settled amount stays off the invoice's balance when the rest is paid.
        [Fact]
        public void PartPrepaidOrdersInvoiceIsSettledByTheRest()
        {
            Shop.LogIn();
            // Confirmed() confirms the order and returns it, so the order can be used in the same
            // expression.
            var sefaresh = Shop.Sefaresh(Shop.Anbar(), Shop.ShakhsHaghighi(), Shop.Kala(3000), 2).Confirmed();
            var pishDaryaft = sefaresh.DaryaftGheyrNaghdi();
            // A cash row on a receipt drawn from the order prepays 4000 of the 6000.
            Shop.RadifDaryaftPardakht(pishDaryaft, NoeVajh.Naghdi, 4000);
            pishDaryaft.Confirm();
            var factor = ForooshgahContext.Sefaresh.Single(s => s.ID == sefaresh.ID).Factor();
            factor.Confirm();
            // 4000 reaches the invoice from the order, so 6000 − 4000 = 2000 remains.
            Assert.Equal((4000m, 2000m), (factor.MablaghTasviehSefaresh, factor.Mandeh));
            // A cash receipt for the remaining 2000 settles the invoice.
            factor.DaryaftNaghdi().Confirm();
            factor = Shop.Reload(factor);
            Assert.Equal((0m, VazeyatTasvieh.TasviehShodeh), (factor.Mandeh, factor.VazeyatTasvieh.Value));
        }

        // An invoice with payment rows may not be suspended.
        [Fact]
        public void InvoiceWithPaymentRowsCannotBeSuspended()
        {
            Shop.LogIn();
            var factor = Shop.FactorForoosh(Shop.Anbar(), null, (Shop.Kala(2000), 1));
            // With no payment at all, the invoice may be suspended and passes the suspension
            // checks.
            Assert.True(factor.TalighAvailable);
            factor.ValidateForTaligh();
            Assert.True(factor.IsValid);
            var daryaft = factor.DaryaftGheyrNaghdi();
            factor.SanadDaryaftPardakht = daryaft;
            var radif = new RadifSanadDaryaftPardakht();
            daryaft.Radifha.Add(radif);
            radif.NoeVajh = NoeVajh.Naghdi;
            radif.Mablagh = 2000;
            // One 2000 cash row on the attached receipt is enough to withdraw suspension, and the
            // error is filed under Mandeh.
            Assert.False(factor.TalighAvailable);
            factor.ValidateForTaligh();
            Assert.Equal("برای تعلیق هیچ پرداختی نباید وجود داشته باشد", factor.PropertyErrors["Mandeh"]);
        }

        // A stored document reaches the cancel action as Persistent (the stand-in keeps it Unchanged in memory).
        [Fact]
        public void PaidWalkInInvoiceIsCancelledRefundedAndItsStockReturned()
        {
            Shop.LogIn();
            var anbar = Shop.Anbar();
            var kala = Shop.Kala(3000);
            var factor = Shop.FactorForoosh(anbar, null, (kala, 2));
            factor.Confirm();
            factor.DaryaftNaghdi().Confirm();
            factor = Shop.Reload(factor);
            // The reloaded invoice is Unchanged, and in that state cancelling is not offered;
            // setting Persistent makes it available.
            Assert.Equal(EntityState.Unchanged, factor.State);
            Assert.False(factor.EbtalAvailable());
            factor.State = EntityState.Persistent;
            Assert.True(factor.EbtalAvailable());
            factor.Ebtal();
            // Cancelling returns the 2 units (−2 + 2 = 0), zeroes the total while keeping the old
            // 6000 in SarJamGhabli, and stamps the cancel date.
            Assert.Equal(0, Shop.Mojoodi(kala, anbar));
            var stored = Shop.Reload(factor);
            Assert.Equal(EntityState.Abtal, stored.State);
            Assert.Equal(0, stored.SarJam);
            Assert.Equal(6000, stored.SarJamGhabli);
            Assert.NotNull(stored.TarikhEbtal);
            // The cash already received comes back as a 6000 payment, found as the newest payment
            // for that counterparty ID.
            var pardakht = ForooshgahContext.Pardakht.Where(p => p.TarafMoghabelID == 1).OrderByDescending(p => p.ID).First();
            Assert.Equal(6000, pardakht.Majmoo);
        }

        [Fact]
        public void CancellingIsRefusedForAnotherCashiersDocumentAndForAShortReturn()
        {
            Shop.LogIn();
            var anbar = Shop.Anbar();
            var kala = Shop.Kala(3000);
            var moshtari = Shop.ShakhsHaghighi();
            var factor = Shop.FactorForoosh(anbar, null, (kala, 2));
            factor.Moshtari = moshtari;
            factor.Confirm();
            // Both units sold are returned, which brings stock back to 0.
            var bargasht = factor.BargashtAzForoosh();
            bargasht.Radifha[0].Meghdar = 2;
            bargasht.Confirm();
            Assert.Equal(0, Shop.Mojoodi(kala, anbar));
            // A fresh login puts another cashier in charge, and the invoice is then not
            // cancellable even as Persistent.
            Shop.LogIn();
            factor = Shop.Reload(factor);
            factor.State = EntityState.Persistent;
            Assert.False(factor.EbtalAvailable());
            var stored = Shop.Reload(bargasht);
            // The return is tried as Detached, under the cashier with ID 4 and with the
            // stock-control setting at 3.
            stored.State = EntityState.Detached;
            ForooshgahContext.LoggedInSandooghdar = ForooshgahContext.Karmand.Single(k => k.ID == 4);
            var validation = ForooshgahContext.ValidationSettings;
            int controlMojoodi = validation.ControlMojoodi;
            validation.ControlMojoodi = 3;
            // The setting is saved through the session, so finally restores the old value for the
            // other tests that share the database.
            MercuryContext.CurrentSession.SaveSettings(validation);
            try
            {
                // Cancelling the return would take its 2 units out of a stock of 0. The stock
                // control refuses it three ways: not offered, an error text listed, and Ebtal
                // throwing.
                Assert.False(stored.EbtalAvailable());
                Assert.Contains("کافی نیست", stored.EbtalErrors);
                Assert.Throws<ApplicationException>(() => stored.Ebtal());
            }
            finally
            {
                validation.ControlMojoodi = controlMojoodi;
                MercuryContext.CurrentSession.SaveSettings(validation);
            }
        }

        // Cancelling for a named customer: the balance is cleared, nothing is paid out.
        [Fact]
        public void UnpaidCreditInvoiceIsCancelledAndSettled()
        {
            Shop.LogIn();
            var anbar = Shop.Anbar();
            var kala = Shop.Kala(1000);
            var moshtari = Shop.ShakhsHaghighi();
            // 3 × 1000 = 3000 is confirmed for a named customer and left unpaid.
            var factor = Shop.FactorForoosh(anbar, null, (kala, 3));
            factor.Moshtari = moshtari;
            factor.Confirm();
            factor.State = EntityState.Persistent;
            // Cancelling moves the 3000 balance into MandehGhabli, marks the invoice settled, and
            // returns the 3 units.
            factor.Ebtal();
            var stored = Shop.Reload(factor);
            Assert.Equal(EntityState.Abtal, stored.State);
            Assert.Equal(VazeyatTasvieh.TasviehShodeh, stored.VazeyatTasvieh);
            Assert.Equal(3000, stored.MandehGhabli);
            Assert.Equal(0, stored.Mandeh);
            Assert.Equal(0, Shop.Mojoodi(kala, anbar));
        }

        // A dated per-product discount for the sale type is applied to the line; a manual percent wins.
        [Fact]
        public void DatedProductDiscountIsAppliedToSalesLines()
        {
            Shop.LogIn();
            var kala = Shop.Kala(2000);
            var noeForoosh = ForooshgahContext.DefaultNoeForoosh.Single(noe => noe.ID == 1);
            // The rule is percent-based at 10%, runs from today for five days, and applies to sale
            // type 1.
            var takhfif = new Takhfif { Onvan = "جشنواره " + Shop.Next(), Darsadi = true, Meghdar = 10, AzTarikh = MercuryContext.CurrentDate, TaTarikh = MercuryContext.CurrentDate.Value.AddDays(5) };
            takhfif.AfterCreation();
            takhfif.NoeForooshha.Add(noeForoosh);
            takhfif.Save();
            var takhfifKala = new TakhfifKala { Kala = kala, Takhfif = takhfif, Onvan = takhfif.Onvan, Darsadi = true, Meghdar = 10, AzTarikh = takhfif.AzTarikh, TaTarikh = takhfif.TaTarikh };
            takhfifKala.AfterCreation();
            takhfifKala.NoeForooshha.Add(noeForoosh);
            takhfifKala.Save();
            // This fixed 100 entry applies only to sale type 2, so it must not show up on the
            // invoice below.
            var baTaKhfif = new TakhfifKala { Kala = kala, Takhfif = takhfif, Onvan = "مبلغی", Darsadi = false, Meghdar = 100, AzTarikh = takhfif.AzTarikh, TaTarikh = takhfif.TaTarikh };
            baTaKhfif.AfterCreation();
            baTaKhfif.NoeForooshha.Add(ForooshgahContext.DefaultNoeForoosh.Single(noe => noe.ID == 2));
            baTaKhfif.Save();

            // 10% of 3 × 2000 = 6000 gives 600 as the only discount entry, and BahayeKol is net of
            // it: 5400.
            var factor = Shop.FactorForoosh(Shop.Anbar(), null, (kala, 3));
            var radif = factor.Radifha[0];
            Assert.Equal(600, radif.Takhfif);
            Assert.Equal(new[] { 600m }, radif.Takhfifha.Select(t => t.MablaghTakhfif));
            Assert.Equal(5400, radif.BahayeKol);
            factor.Confirm();
            // On Confirm, the discount row is stored against the invoice.
            Assert.Equal(600, ForooshgahContext.RadifTakhfif(factor.ID).Single().MablaghTakhfif);
            // A manual 5% replaces the rule, so the discount becomes 6000 × 5% = 300.
            radif.TakhfifDarsadi = 5;
            Assert.Equal(300, radif.Takhfif);
        }

        [Fact]
        public void DiscountRuleNeedsAmountSaleTypeAndOrderedFutureDates()
        {
            // One Save reports all three faults together: a percent over 100, no sale type, and a
            // from-date after the to-date.
            var takhfif = new Takhfif { Onvan = "نادرست", Darsadi = true, Meghdar = 150, AzTarikh = MercuryContext.CurrentDate.Value.AddDays(3), TaTarikh = MercuryContext.CurrentDate };
            takhfif.AfterCreation();
            var error = Assert.Throws<ValidationException>(() => takhfif.Save());
            Assert.Contains("درصد نمی تواند بیشتر از 100 باشد.", error.Message);
            Assert.Contains("حداقل یکی از انواع فروش باید انتخاب شود", error.Message);
            Assert.Contains("از تاریخ نمی تواند از تا تاریخ بزرگتر باشد", error.Message);
        }

        // A manual line discount is capped by the user's MaxTakhfif, as percent or as amount.
        [Fact]
        public void ManualLineDiscountIsCappedForTheUser()
        {
            var karmand = Shop.LogIn();
            // The cap is saved per user for the logged-in employee: 10%, with control on.
            var settings = ForooshgahContext.TakhfifUserSettings;
            settings.ControlMaxTakhfif = true;
            settings.MaxTakhfif = 10;
            MercuryContext.CurrentSession.SaveUserSettings(settings, karmand.User);
            var factor = Shop.FactorForoosh(Shop.Anbar(), null, (Shop.Kala(2000), 3));
            var radif = factor.Radifha[0];
            radif.NoeTakhfif = NoeTakhfif.Darsadi;
            // 20% of 3 × 2000 = 6000 is 1200, over the cap, so Validate files the error on
            // TakhfifDarsadi.
            radif.TakhfifDarsadi = 20;
            Assert.Equal(1200, radif.Takhfif);
            factor.Validate();
            Assert.Equal("مقدار تخفیف برای این کاربر مجاز نیست", radif.PropertyErrors["TakhfifDarsadi"]);
            radif.TakhfifDarsadi = 10;
            factor.Validate();
            Assert.Empty(radif.PropertyErrors);
            // At 10% the 600 discount passes; the header then shows 600 and 6000 − 600 = 5400.
            factor.Confirm();
            Assert.Equal(600, factor.MablaghTakhfif);
            Assert.Equal(5400, factor.JamBahayeKol);

            var mablaghi = Shop.FactorForoosh(Shop.Anbar(), null, (Shop.Kala(2000), 3));
            // As an amount, the cap works out to 10% of 6000 = 600, so 700 is filed on Takhfif and
            // 600 passes.
            mablaghi.Radifha[0].Takhfif = 700;
            mablaghi.Validate();
            Assert.Equal("مقدار تخفیف برای این کاربر مجاز نیست", mablaghi.Radifha[0].PropertyErrors["Takhfif"]);
            mablaghi.Radifha[0].Takhfif = 600;
            mablaghi.Validate();
            Assert.Empty(mablaghi.Radifha[0].PropertyErrors);
        }

        // The settings screen saves a user's discount cap through its own Save: it stays that user's.
        [Fact]
        public void DiscountCapSavedThroughItsOwnSaveStaysTheUsers()
        {
            var karmand = Shop.LogIn();
            var settings = ForooshgahContext.TakhfifUserSettings;
            settings.ControlMaxTakhfif = true;
            settings.MaxTakhfif = 5;
            // Save on the settings object stores it for the logged-in employee.
            settings.Save();
            // Under a different login, a different cap is read.
            Shop.LogIn();
            Assert.NotEqual(5, ForooshgahContext.TakhfifUserSettings.MaxTakhfif);
            // After a session reset, logging the first employee back in reads control on and a cap
            // of 5.
            MercuryContext.ResetSession();
            ForooshgahContext.LoggedInSandooghdar = karmand;
            Assert.Equal((true, 5), (ForooshgahContext.TakhfifUserSettings.ControlMaxTakhfif, ForooshgahContext.TakhfifUserSettings.MaxTakhfif));
        }

        // A whole-invoice discount by percent or amount is spread over the rows; it can be removed; it is capped.
        [Fact]
        public void WholeInvoiceDiscountIsSpreadCappedAndRemoved()
        {
            Shop.LogIn();
            // The rows are 2 × 1000 = 2000 and 4 × 2000 = 8000, for a total of 10000.
            var factor = Shop.FactorForoosh(Shop.Anbar(), null, (Shop.Kala(1000), 2), (Shop.Kala(2000), 4));
            Assert.Equal(10000, factor.SarJam);
            // The first argument picks percent (true) or amount (false), and 10% passes.
            factor.ValidateTakhfif(true, 10);
            // 10% is spread by line, 200 and 800, leaving a total of 9000.
            factor.TakhfifDarsadi(10);
            Assert.Equal(new[] { 200m, 800m }, factor.Radifha.Select(r => r.Takhfif));
            Assert.Equal(9000, factor.SarJam);
            // The amount discount combines with the 10% already on the rows instead of replacing
            // it. Each row ends at the same 18.1% of its gross line: 362 of 2000 and 1448 of 8000.
            factor.TakhfifMablaghi(900);
            Assert.Equal(new[] { 362m, 1448m }, factor.Radifha.Select(r => r.Takhfif));
            // HazfTakhfif clears every row's discount, and the total returns to 10000.
            factor.HazfTakhfif();
            Assert.Equal(new[] { 0m, 0m }, factor.Radifha.Select(r => r.Takhfif));
            Assert.Equal(10000, factor.SarJam);
            // An amount above the 10000 total, or a percent above 100, is refused with an
            // ApplicationException.
            Assert.Throws<ApplicationException>(() => factor.ValidateTakhfif(false, 10001));
            Assert.Throws<ApplicationException>(() => factor.ValidateTakhfif(true, 101));
        }
    }
}
