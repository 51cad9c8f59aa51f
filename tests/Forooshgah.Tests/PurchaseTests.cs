/*
 * Exercises FactorKharid from entry to settlement: line totals and unit conversion, stock and
 * price updates on Confirm, serial rows, automatic numbering, foreign-currency pricing, returns
 * through OdatKharid, and payments or receipts through SanadDaryaftPardakht. Each test calls LogIn
 * and then builds its own warehouse, goods and supplier through the Shop helpers. Stock, Mandeh
 * and settlement state are asserted only after Confirm has run. The two private helpers at the end
 * build a return that points at an invoice and pay a document with one cash row.
 */
using System;
using System.Linq;
using Forooshgah;
using Mercury.Framework;
using Xunit;

namespace Forooshgah.Tests
{
    [Collection("Database")]
    public class PurchaseTests
    {
        [Fact]
        public void PurchaseInvoiceIsTotalledRaisesStockAndUpdatesPricesOnConfirm()
        {
            Shop.LogIn();
            var anbar = Shop.Anbar();
            var kala = Shop.Kala(1000, 800);
            var factor = Shop.FactorKharid(Shop.ShakhsHaghighi(NoeFaaliyat.TaminKonandeh), anbar, (kala, 4, 900m));
            // The per-smallest-unit price equals the entered 900 here, and JamBahayeKol is 4 × 900
            // = 3600. In the return test, a conversion factor of 12 turns 12000 into 1000.
            Assert.Equal(900, factor.Radifha[0].BahayeVahedBeVahedJoz);
            Assert.Equal(3600, factor.JamBahayeKol);
            factor.Confirm();
            // The asserted totals fit 4 × 1000 = 4000 for SarJam, with KhordehPool 400 as the gap
            // to the 3600 from line prices. Mandeh stays at the full 4000 because nothing has been
            // paid.
            Assert.Equal(4000, factor.SarJam);
            Assert.Equal(400, factor.KhordehPool);
            Assert.Equal(4000, factor.Mandeh);
            Assert.Equal(4, Shop.Mojoodi(kala, anbar));
            var stored = Shop.Reload(kala);
            // After Confirm the stored goods carry the bought 900 as Gheymat, AkharinGheymatKharid
            // and GheymatMianginKharid, while GheymatForoosh stays at 1000.
            Assert.Equal(900, stored.Gheymat);
            Assert.Equal(1000, stored.GheymatForoosh);
            Assert.Equal(900, stored.AkharinGheymatKharid);
            Assert.Equal(900, stored.GheymatMianginKharid);
        }

        [Fact]
        public void SerialPurchaseSavesTheSerialAndRaisesItsStock()
        {
            Shop.LogIn();
            var anbar = Shop.Anbar();
            var kala = Shop.Kala(1000, 800);
            Shop.SanadSettings(s => s.ForooshSeriali = true, () =>
            {
                var factor = Shop.FactorKharid(Shop.ShakhsHaghighi(NoeFaaliyat.TaminKonandeh), anbar, (kala, 1, 1000m));
                // With ForooshSeriali on, the row carries its own MojoodiAnbar with a serial
                // number. Confirm saves it, which gives it a nonzero ID, and raises stock by the
                // one unit.
                factor.Radifha[0].MojoodiAnbar = new MojoodiAnbar { Kala = kala, Anbar = anbar, ShomarehSerial = "S" + Shop.Next() };
                factor.Confirm();
                Assert.NotEqual(0, factor.Radifha[0].MojoodiAnbar.ID);
                Assert.Equal(1, Shop.Mojoodi(kala, anbar));
            });
        }

        [Fact]
        public void SecondPurchaseAveragesThePriceAndTakesTheNextNumber()
        {
            Shop.LogIn();
            var anbar = Shop.Anbar();
            var kala = Shop.Kala(1000, 800);
            // ResetShomarehSanad is switched on together with automatic numbering, and the second
            // invoice must still take the first one's number plus one.
            Shop.SanadSettings(s => { s.ShomarehSanadAutomatic = true; s.ResetShomarehSanad = true; }, () =>
            {
                var aval = Shop.FactorKharid(Shop.ShakhsHaghighi(NoeFaaliyat.TaminKonandeh), anbar, (kala, 1, 1000m));
                aval.Confirm();
                var dovom = Shop.FactorKharid(Shop.ShakhsHaghighi(NoeFaaliyat.TaminKonandeh), anbar, (kala, 1, 2000m));
                dovom.Confirm();
                Assert.Equal(aval.ShomarehSanad + 1, dovom.ShomarehSanad);
                Assert.Equal(dovom.ShomarehSanad, ForooshgahContext.SanadStates.AkharinShomarehFactorKharid);
                // One unit bought at 1000 and one at 2000 average to (1000 + 2000) / 2 = 1500.
                Assert.Equal(1500, Shop.Reload(kala).GheymatMianginKharid);
                Assert.Equal(2, Shop.Mojoodi(kala, anbar));
            });
        }

        [Fact]
        public void WalkInSupplierMustBePaidInFullAndNoMoreCanBeReturnedThanBought()
        {
            Shop.LogIn();
            // The TarafHesab with ID 2 is the supplier here. Paying it 500 against 2 × 1000 = 2000
            // is refused with the asserted message, while paying 2000 is accepted and brings
            // Mandeh to 0.
            var factor = Shop.FactorKharid(ForooshgahContext.TarafHesab.First(motefaregheh => motefaregheh.ID == 2), Shop.Anbar(), (Shop.Kala(1000, 1000), 2, 1000m));
            factor.Validate();
            var pardakht = factor.PardakhtNaghdi();
            pardakht.Radifha[0].Mablagh = 500;
            Assert.Contains("مبلغ پرداختی به تامین کننده متفرقه نمی تواند از مانده فاکتور کمتر باشد", Assert.Throws<System.ComponentModel.DataAnnotations.ValidationException>(() => factor.Confirm()).Message);
            pardakht.Radifha[0].Mablagh = 2000;
            factor.Confirm();
            Assert.Equal(0, factor.Mandeh);

            var odat = factor.Odat();
            // Only 2 were bought, so the return's Confirm refuses a quantity of 3.
            odat.Radifha[0].Meghdar = 3;
            Assert.Contains("مقدار نمی تواند از مقدار در مرجع بیشتر باشد.", Assert.Throws<System.ComponentModel.DataAnnotations.ValidationException>(() => odat.Confirm()).Message);
        }

        [Fact]
        public void ForeignCurrencyLinesArePricedAtTheRateAndTheLastForeignPriceIsKept()
        {
            Shop.LogIn();
            var arz = new Arz { Onvan = "دلار " + Shop.Next(), Nerkh = 50000, Tarikh = DateTime.Today };
            arz.Save();
            var anbar = Shop.Anbar();
            var factor = Shop.FactorKharid(Shop.ShakhsHaghighi(NoeFaaliyat.TaminKonandeh), anbar);
            // Setting Arz brings its Nerkh of 50000 into NerkhArz, which is the rate the line
            // price below is based on.
            factor.Arz = arz;
            Assert.Equal(50000, factor.NerkhArz);
            var radif = new RadifFactorKharid();
            factor.Radifha.Add(radif);
            radif.Kala = Shop.Kala(1000, 1000);
            radif.Meghdar = 3;
            // Two foreign units at the rate 50000 give BahayeVahed 2 × 50000 = 100000. Three rows'
            // worth makes SarJam 300000 and SarJamArzi 3 × 2 = 6.
            radif.BahayeVahedArzi = 2;
            Assert.Equal(100000, radif.BahayeVahed);
            factor.Confirm();
            Assert.Equal(300000, factor.SarJam);
            Assert.Equal(6, factor.SarJamArzi);
            var kala = Shop.Reload(radif.Kala);
            Assert.Equal(2, kala.AkharinGheymatKharidArzi);
            Assert.Equal(arz.ID, kala.AkharinArz.ID);
            Assert.Equal(100000, kala.Gheymat);

            var dovom = Shop.FactorKharid(Shop.ShakhsHaghighi(NoeFaaliyat.TaminKonandeh), anbar, (kala, 1, 7000m));
            dovom.Arz = arz;
            // SetBahayeVahedArzi replaces the entered 7000 with the goods' last foreign price of
            // 2, so BahayeVahed is again 2 × 50000 = 100000. With the Arz of ID 1, whose Nerkh is
            // 1 in the seed data, the foreign price becomes 0.
            dovom.SetBahayeVahedArzi();
            Assert.Equal(2, dovom.Radifha[0].BahayeVahedArzi);
            Assert.Equal(100000, dovom.Radifha[0].BahayeVahed);
            dovom.Arz = ForooshgahContext.Arz.First(rial => rial.ID == 1);
            dovom.SetBahayeVahedArzi();
            Assert.Equal(0, dovom.Radifha[0].BahayeVahedArzi);
        }

        [Fact]
        public void CashPaymentSettlesThePurchaseInvoiceOnConfirm()
        {
            Shop.LogIn();
            var taminKonandeh = Shop.ShakhsHaghighi(NoeFaaliyat.TaminKonandeh);
            var factor = Shop.FactorKharid(taminKonandeh, Shop.Anbar(), (Shop.Kala(1000, 500), 3, 2000m));
            // Validate comes before the availability check and PardakhtNaghdi. The cash payment
            // created then is confirmed together with the invoice, as its ConfirmDate and its
            // settlement row of 3 × 2000 = 6000 show.
            factor.Validate();
            Assert.True(factor.PardakhtNaghdiAvailable());
            var pardakht = factor.PardakhtNaghdi();
            factor.Confirm();
            Assert.Same(pardakht, factor.SanadDaryaftPardakht);
            Assert.Equal(6000, pardakht.Majmoo);
            Assert.Equal(NoeVajh.Naghdi, pardakht.Radifha.Single().NoeVajh);
            Assert.Equal(taminKonandeh.ID, pardakht.TarafMoghabel.ID);
            Assert.NotNull(pardakht.ConfirmDate);
            Assert.Equal(6000, pardakht.SanadTasvieh.Radifha.Single().MablaghTasviehAinFactor);
            // After the reload the stored invoice is settled in full, so no further cash payment
            // is offered.
            MercuryContext.ResetSession();
            var stored = ForooshgahContext.FactorKharid.Single(f => f.ID == factor.ID);
            Assert.Equal(0, stored.Mandeh);
            Assert.Equal(6000, stored.MablaghTasvieh);
            Assert.Equal(VazeyatTasvieh.TasviehShodeh, stored.VazeyatTasvieh);
            Assert.False(stored.PardakhtNaghdiAvailable());
        }

        [Fact]
        public void NonCashPaymentIsLinkedToTheInvoiceAndSettlesWhatItPays()
        {
            Shop.LogIn();
            var taminKonandeh = Shop.ShakhsHaghighi(NoeFaaliyat.TaminKonandeh);
            var factor = Shop.FactorKharid(taminKonandeh, Shop.Anbar(), (Shop.Kala(1000, 500), 2, 1000m));
            // The invoice is confirmed with nothing paid, and a non-cash payment is then created
            // for it. That payment starts with no rows and is filled by Pay.
            factor.Confirm();
            factor.Validate();
            Assert.True(factor.PardakhtGheyrNaghdiAvailable());
            var pardakht = factor.PardakhtGheyrNaghdi();
            Assert.Same(factor, pardakht.Factor);
            Assert.Equal(taminKonandeh.ID, pardakht.TarafMoghabel.ID);
            Assert.Empty(pardakht.Radifha);
            // Paying 1500 of 2 × 1000 = 2000 leaves Mandeh at 500 and the invoice still
            // TasviehNashodeh.
            Pay(pardakht, 1500);
            Assert.Equal(1500, pardakht.SanadTasvieh.Radifha.Single().MablaghTasviehAinFactor);
            Assert.Equal(1500, factor.MablaghTasvieh);
            Assert.Equal(500, factor.Mandeh);
            Assert.Equal(VazeyatTasvieh.TasviehNashodeh, factor.VazeyatTasvieh);
        }

        [Fact]
        public void ReturnToTheSupplierLowersStockInWarehouseUnitsAndIsRefundedInCash()
        {
            Shop.LogIn();
            var anbar = Shop.Anbar();
            // With zaribTabdilVahed 12, each bought unit counts as 12 smaller units. So 5 units
            // make stock 60, and 12000 per unit is 12000 / 12 = 1000 per smaller unit.
            var kala = Shop.Kala(1000, 500, zaribTabdilVahed: 12);
            var factor = Shop.FactorKharid(Shop.ShakhsHaghighi(NoeFaaliyat.TaminKonandeh), anbar, (kala, 5, 12000m));
            factor.Confirm();
            Assert.Equal(1000, factor.Radifha[0].BahayeVahedBeVahedJoz);
            Assert.Equal(60, Shop.Mojoodi(kala, anbar));
            // Odat builds a return that carries the invoice's ID, its supplier, and one row with
            // the bought quantity and unit price.
            var odat = factor.Odat();
            Assert.Equal(factor.ID, odat.ShomarehFactorKharidMarja);
            Assert.Equal(factor.TaminKonandeh.ID, odat.TaminKonandeh.ID);
            var radif = odat.Radifha.Single();
            Assert.Equal(5, radif.MeghdarDarFactorKharid);
            Assert.Equal(12000, radif.BahayeVahed);
            // Returning 2 units gives SarJam 2 × 12000 = 24000 and lowers stock by 2 × 12 = 24, to
            // 36. The cash receipt created before Confirm covers all of it, so Mandeh is 0.
            radif.Meghdar = 2;
            odat.Validate();
            Assert.True(odat.DaryaftNaghdiAvailable());
            var daryaft = odat.DaryaftNaghdi();
            odat.Confirm();
            Assert.Equal(24000, odat.SarJam);
            Assert.Equal(36, Shop.Mojoodi(kala, anbar));
            Assert.Equal(24000, daryaft.Majmoo);
            Assert.NotNull(daryaft.ConfirmDate);
            Assert.Equal(0, odat.Mandeh);
            Assert.Equal(VazeyatTasvieh.TasviehShodeh, odat.VazeyatTasvieh);
        }

        [Fact]
        public void ConfirmedReturnIsRefundedLaterByAReceiptLinkedToIt()
        {
            Shop.LogIn();
            var taminKonandeh = Shop.ShakhsHaghighi(NoeFaaliyat.TaminKonandeh);
            var factor = Shop.FactorKharid(taminKonandeh, Shop.Anbar(), (Shop.Kala(1000, 1000), 3, 1000m));
            factor.Confirm();
            var odat = factor.Odat();
            // Returning 1 of 3 units at 1000 leaves a Mandeh of 1000 until the receipt linked to
            // the return pays it.
            odat.Radifha[0].Meghdar = 1;
            odat.Confirm();
            Assert.Equal(1000, odat.Mandeh);
            odat.Validate();
            Assert.True(odat.DaryaftGheyrNaghdiAvailable());
            var daryaft = odat.DaryaftGheyrNaghdi();
            Assert.Same(odat, daryaft.Factor);
            Assert.Equal(taminKonandeh.ID, daryaft.TarafMoghabel.ID);
            Pay(daryaft, 1000);
            Assert.Equal(0, odat.Mandeh);
            Assert.Equal(VazeyatTasvieh.TasviehShodeh, odat.VazeyatTasvieh);
        }

        [Fact]
        public void CashRefundIsOffWhenTheReturnedInvoiceIsOwedOrSettledOnce()
        {
            Shop.LogIn();
            var taminKonandeh = Shop.ShakhsHaghighi(NoeFaaliyat.TaminKonandeh);
            var anbar = Shop.Anbar();
            var kala = Shop.Kala(1000, 1000);
            // The three invoices for the same goods differ only in payment: one paid in cash
            // before Confirm, one not paid at all, and one cleared by two non-cash payments of
            // 1000 each against its 2000 total.
            var naghdi = Shop.FactorKharid(taminKonandeh, anbar, (kala, 1, 1000m));
            naghdi.Validate();
            naghdi.PardakhtNaghdi();
            naghdi.Confirm();
            var nesyeh = Shop.FactorKharid(taminKonandeh, anbar, (kala, 1, 1000m));
            nesyeh.Confirm();
            var doBar = Shop.FactorKharid(taminKonandeh, anbar, (kala, 2, 1000m));
            doBar.Confirm();
            Pay(doBar.PardakhtGheyrNaghdi(), 1000);
            Pay(doBar.PardakhtGheyrNaghdi(), 1000);
            Assert.Equal(0, doBar.Mandeh);
            // Only the return against the invoice cleared by the two later payments offers a cash
            // refund. The returns against the invoice paid in cash up front and the unpaid one do
            // not.
            Assert.False(OdatOf(naghdi, kala).DaryaftNaghdiAvailable());
            Assert.False(OdatOf(nesyeh, kala).DaryaftNaghdiAvailable());
            Assert.True(OdatOf(doBar, kala).DaryaftNaghdiAvailable());
        }

        [Fact]
        public void InvoicePreviewListsItsPaymentsAndSettlements()
        {
            Shop.LogIn();
            var factor = Shop.FactorKharid(Shop.ShakhsHaghighi(NoeFaaliyat.TaminKonandeh), Shop.Anbar(), (Shop.Kala(1000, 1000), 2, 1000m));
            factor.Confirm();
            var aval = factor.PardakhtGheyrNaghdi();
            Pay(aval, 500);
            var dovom = factor.PardakhtGheyrNaghdi();
            Pay(dovom, 1500);
            MercuryContext.ResetSession();
            var stored = ForooshgahContext.FactorKharid.Single(f => f.ID == factor.ID);
            // AsnadDaryaftPardakht is called on the reloaded invoice before GetPreviewLists, and
            // the single preview list then holds both payments.
            stored.AsnadDaryaftPardakht();
            var preview = stored.GetPreviewLists().Single();
            Assert.Equal("اسناد دریافت / پرداخت", preview.Item1);
            // Sorting by Majmoo fixes the order as 500 then 1500, so the SanadTasvieh IDs can be
            // compared in the order the payments were made.
            var asnad = preview.Item2.Cast<AsnadDaryaftPardakhtForFactor>().OrderBy(sanad => sanad.Majmoo).ToList();
            Assert.Equal(new[] { 500, 1500 }, asnad.Select(sanad => sanad.Majmoo));
            Assert.All(asnad, sanad => Assert.Equal(NoeSanad.Pardakht, sanad.NoeSanad));
            Assert.Equal(new[] { aval.SanadTasvieh.ID, dovom.SanadTasvieh.ID }, asnad.Select(sanad => sanad.SanadTasviehID));
            Assert.Equal(2, stored.AsnadTasviehSanad.Count);
        }

        /// <summary>A return that names the invoice from its creation on, with one row of the goods.</summary>
        private static OdatKharid OdatOf(FactorKharid factor, Kala kala)
        {
            // ShomarehFactorKharidMarja is set in the initializer, so it is already in place when
            // AfterCreation runs. Meghdar is always 1.
            var odat = new OdatKharid { ShomarehFactorKharidMarja = factor.ID };
            odat.AfterCreation();
            var radif = new RadifOdatKharid();
            odat.Radifha.Add(radif);
            radif.Kala = kala;
            radif.Meghdar = 1;
            return odat;
        }

        /// <summary>Fills the payment with one cash row and confirms it.</summary>
        private static void Pay(SanadDaryaftPardakht pardakht, decimal mablagh)
        {
            // Adds the single cash row of the given amount. The settlement amounts the callers
            // assert after Confirm equal this amount.
            Shop.RadifDaryaftPardakht(pardakht, NoeVajh.Naghdi, mablagh);
            pardakht.Confirm();
        }
    }
}
