/*
 * Tests warehouse stock movements against the shared database. It covers slips that raise, lower
 * or set stock, transfers with their receipt, opening stock, stock-takes in rounds and adjustments
 * to counted quantities. It also covers the stock, minimum/maximum and serial checks on sales and
 * purchases. Slip builds and confirms a slip in one call; Noe finds a slip kind by its code or
 * creates a new one. Validation and Shop.SanadSettings change settings only around the action they
 * wrap, while DoDafe leaves the round count at two. HostConfirm repeats the shell's checks so that
 * row errors surface as a RefusedException.
 */
using System;
using System.Linq;
using Forooshgah;
using Mercury.Framework;
using Xunit;
using RefusedException = System.ComponentModel.DataAnnotations.ValidationException;

namespace Forooshgah.Tests
{
    [Collection("Database")]
    public class WarehouseTests
    {
        [Fact]
        public void SlipRaisesLowersAndSetsStock()
        {
            Shop.LogIn();
            var anbar = Shop.Anbar();
            // Sale price 1000, price 700. A surplus slip's SarJam counts the 700: 10 × 700 = 7000.
            var kala = Shop.Kala(1000, 700);
            var raised = Slip(anbar, Noe("SarakAnbarGardani"), (kala, 10));
            Assert.Equal(7000, raised.SarJam);
            Assert.Equal(10, Shop.Mojoodi(kala, anbar));
            // A shortage slip of 4 leaves 10 - 4 = 6.
            Slip(anbar, Noe("KasriAnbarGardani"), (kala, 4));
            Assert.Equal(6, Shop.Mojoodi(kala, anbar));
            var bedooneMojoodi = Shop.Kala(1000, 700);
            // A new kind with Voroodi 0 is expected to set stock to the slip's quantity, so 6
            // becomes 25 and the opening quantity becomes 25 too. It creates no stock row for
            // goods that had none.
            Slip(anbar, Noe(0), (kala, 25), (bedooneMojoodi, 3));
            var mojoodi = ForooshgahContext.MojoodiAnbar.Single(m => m.KalaID == kala.ID && m.AnbarID == anbar.ID);
            Assert.Equal(25, mojoodi.Mojoodi);
            Assert.Equal(25, mojoodi.MojoodiAvvalDoreh);
            Assert.False(ForooshgahContext.MojoodiAnbar.Any(m => m.KalaID == bedooneMojoodi.ID));
        }

        [Fact]
        public void TransferMovesStockThroughAConfirmedReceipt()
        {
            Shop.LogIn();
            var az = Shop.Anbar();
            var be = Shop.Anbar();
            var kala = Shop.Kala(1000, 700);
            Slip(az, Noe("SarakAnbarGardani"), (kala, 10));
            // A transfer with no destination warehouse is refused at confirmation.
            var error = Assert.Throws<RefusedException>(() => Slip(az, Noe("HavalehEnteghal"), (kala, 4)));
            Assert.Contains("به انبار نمی تواند خالی باشد", error.Message);
            var havaleh = Slip(az, Noe("HavalehEnteghal"), be, (kala, 4));
            // Confirming the transfer creates one receipt slip in the destination warehouse,
            // linked back by SanadMortabetID. Of the 10, 6 stay in the source and 4 reach the
            // destination.
            var resid = ForooshgahContext.SanadAnbar.Single(sanad => sanad.SanadMortabetID == havaleh.ID);
            Assert.Equal("ResidEnteghal", resid.NoeSanadAnbar.Code);
            Assert.Equal(be.ID, resid.AnbarID);
            Assert.Equal(6, Shop.Mojoodi(kala, az));
            Assert.Equal(4, Shop.Mojoodi(kala, be));

            // Cancelling the transfer, as the host hands a stored slip over, cancels its receipt too.
            havaleh.State = EntityState.Persistent;
            havaleh.Ebtal();
            // Cancelling the transfer restores 10 and 0, and both slips end in state Abtal.
            Assert.Equal(10, Shop.Mojoodi(kala, az));
            Assert.Equal(0, Shop.Mojoodi(kala, be));
            Assert.Equal(2, ForooshgahContext.SanadAnbar.Count(sanad => (sanad.ID == havaleh.ID || sanad.ID == resid.ID) && sanad.State == EntityState.Abtal));
        }

        [Fact]
        public void OpeningStockRaisesOpeningQuantityAndKeepsOpeningEntryOpen()
        {
            Shop.LogIn();
            var anbar = Shop.Anbar();
            var kala = Shop.Kala(1000, 700);
            var omoomi = ForooshgahContext.OmoomiSettings;
            // Opening slips are accepted only while this setting is on. It is saved so that
            // confirmation reads it.
            omoomi.SodoorAvvalDorehAvailable = true;
            MercuryContext.CurrentSession.SaveSettings(omoomi);
            var eftetahiyeh = Slip(anbar, Noe("EftetahiyehAnbar"), (kala, 8));
            // The opening slip's SarJam counts the sale price, 8 × 1000 = 8000, unlike the 700 per
            // unit a surplus slip counts.
            Assert.Equal(8000, eftetahiyeh.SarJam);
            var mojoodi = ForooshgahContext.MojoodiAnbar.Single(m => m.KalaID == kala.ID && m.AnbarID == anbar.ID);
            Assert.Equal(8, mojoodi.Mojoodi);
            Assert.Equal(8, mojoodi.MojoodiAvvalDoreh);
            // Issuing opening stock stays available after the opening slip and stops once an
            // ordinary slip follows.
            Assert.True(ForooshgahContext.SodoorAvvalDorehAvailable);
            Slip(anbar, Noe("SarakAnbarGardani"), (kala, 1));
            Assert.False(ForooshgahContext.SodoorAvvalDorehAvailable);
            // Stock is now 8 + 1 + 2 = 11, the quantity passed next. The opening entry made for
            // the active fiscal period is expected to take the goods' price, 700.
            Kharid(anbar, kala, 2).Confirm();
            var doreh = ForooshgahContext.DorehMaliFaal.First();
            AvvalDorehKala.CreatingAvvalDorehKala(doreh, doreh, ForooshgahContext.Kala.Single(k => k.ID == kala.ID), 11);
            var avvalDoreh = ForooshgahContext.AvvalDorehKala.Single(a => a.Kala.ID == kala.ID);
            Assert.Equal((11m, 700m, doreh.ID), (avvalDoreh.Meghdar, avvalDoreh.Gheymat, avvalDoreh.DorehMali.ID));
        }

        [Fact]
        public void StockTakeInTwoRoundsAdjustsStockToTheLastCount()
        {
            Shop.LogIn();
            var anbar = Shop.Anbar();
            var kasri = Shop.Kala(1000, 700);
            var sarak = Shop.Kala(1000, 700);
            var barabar = Shop.Kala(1000, 700);
            var manfi = Shop.Kala(1000, 700);
            // Starting stock is 10, 5 and 3. A shortage slip on goods with no stock then puts the
            // fourth at -2.
            Slip(anbar, Noe("SarakAnbarGardani"), (kasri, 10), (sarak, 5), (barabar, 3));
            Slip(anbar, Noe("KasriAnbarGardani"), (manfi, 2));
            var digari = Shop.Anbar();
            // A second warehouse holds 5 of the first goods, so counts in one warehouse can be
            // told apart from the other.
            Slip(digari, Noe("SarakAnbarGardani"), (kasri, 5));
            DoDafe(() =>
            {
                // Another warehouse counts at the same time.
                SanadAnbarGardani.ShorooAnbarGardani(digari);
                // A single count of 1 that is never ended. It is abandoned after the block.
                Count(SanadAnbarGardani.Create(digari), (kasri, 1));
                SanadAnbarGardani.ShorooAnbarGardani(anbar);
                // Starting sets this fresh warehouse's series to 10 (the next test moves it from
                // 52 to 60). Each round's sheet then takes the next number, 11 and 12.
                Assert.Equal(10, anbar.SeriAnbarGardani);
                var dafe1 = SanadAnbarGardani.Create(anbar);
                Assert.Equal(11, dafe1.Seri);
                Count(dafe1, (kasri, 8), (sarak, 6), (barabar, 3), (manfi, 3));
                var dafe2 = SanadAnbarGardani.Create(anbar);
                Assert.Equal(12, dafe2.Seri);
                // The second sheet opens with the first round's count, 8, as its starting
                // quantity, not the stock of 10.
                Assert.Equal(8, dafe2.Radifha.Single(r => r.KalaDarAnbarGardaniID == kasri.ID).MojoodiAvalieh);
                Count(dafe2, (kasri, 7), (sarak, 6), (barabar, 3), (manfi, 3));
                // A third sheet is refused because only two rounds are set.
                Assert.Throws<ValidationException>(() => SanadAnbarGardani.Create(anbar));
                // Ending applies the last round's counts: 10 becomes 7, 5 becomes 6, 3 stays, and
                // -2 becomes 3.
                SanadAnbarGardani.PayanAnbarGardani(anbar);
            });
            Assert.Equal(7, Shop.Mojoodi(kasri, anbar));
            Assert.Equal(6, Shop.Mojoodi(sarak, anbar));
            Assert.Equal(3, Shop.Mojoodi(barabar, anbar));
            Assert.Equal(3, Shop.Mojoodi(manfi, anbar));
            // The warehouse is no longer marked as counting.
            Assert.False(ForooshgahContext.Anbar.Single(a => a.ID == anbar.ID).DarhaleAnbargardani);
            // The other warehouse's unfinished count has not touched its stock.
            Assert.Equal(5, Shop.Mojoodi(kasri, digari));
            SanadAnbarGardani.EnserafAzAnbarGardani(ForooshgahContext.Anbar.Single(a => a.ID == digari.ID));
            // Both round sheets stay stored after the stock-take ends.
            Assert.Equal(2, ForooshgahContext.SanadAnbarGardani.Count(sanad => sanad.AnbarID == anbar.ID));
        }

        [Fact]
        public void StockTakeRefusesOutOfOrderStepsAndCanBeAbandoned()
        {
            Shop.LogIn();
            var anbar = Shop.Anbar();
            var kala = Shop.Kala(1000, 700);
            Slip(anbar, Noe("SarakAnbarGardani"), (kala, 4));
            // A series that is not a multiple of ten shows how starting and abandoning move it.
            anbar.SeriAnbarGardani = 52;
            anbar.Save();
            DoDafe(() =>
            {
                // No sheet can be made and nothing can be abandoned before the stock-take has
                // started.
                Assert.Throws<ValidationException>(() => SanadAnbarGardani.Create(anbar));
                Assert.Throws<ValidationException>(() => SanadAnbarGardani.EnserafAzAnbarGardani(anbar));
                SanadAnbarGardani.ShorooAnbarGardani(anbar);
                Assert.Equal(60, anbar.SeriAnbarGardani);
                // A second start while counting is refused.
                Assert.Throws<ValidationException>(() => SanadAnbarGardani.ShorooAnbarGardani(anbar));
                Count(SanadAnbarGardani.Create(anbar), (kala, 1));
                // Ending after one of the two rounds is refused.
                Assert.Throws<ValidationException>(() => SanadAnbarGardani.PayanAnbarGardani(anbar));
                SanadAnbarGardani.EnserafAzAnbarGardani(anbar);
            });
            // Abandoning sets the series to 50, removes the warehouse's sheets and leaves stock at
            // 4.
            Assert.Equal(50, ForooshgahContext.Anbar.Single(a => a.ID == anbar.ID).SeriAnbarGardani);
            Assert.False(ForooshgahContext.SanadAnbarGardani.Any(sanad => sanad.AnbarID == anbar.ID));
            Assert.Equal(4, Shop.Mojoodi(kala, anbar));
        }

        [Fact]
        public void AdjustmentToACountedListIssuesShortageAndSurplusSlips()
        {
            Shop.LogIn();
            var anbar = Shop.Anbar();
            var kasri = Shop.Kala(1000, 700);
            var sarak = Shop.Kala(1000, 500);
            var barabar = Shop.Kala(1000, 700);
            Slip(anbar, Noe("SarakAnbarGardani"), (kasri, 10), (sarak, 10), (barabar, 4));
            // Counts of 7, 12 and 4 against stock of 10, 10 and 4 issue a shortage slip of 3 × 700
            // = 2100 and a surplus slip of 2 × 500 = 1000. The unchanged goods get no slip. The
            // first slip in the list is the one that stocked them.
            TadilMojoodiKala.Tadil(new[] { Tadil(kasri, 7), Tadil(sarak, 12), Tadil(barabar, 4) }.ToList(), anbar);
            Assert.Equal(7, Shop.Mojoodi(kasri, anbar));
            Assert.Equal(12, Shop.Mojoodi(sarak, anbar));
            Assert.Equal(4, Shop.Mojoodi(barabar, anbar));
            var asnad = ForooshgahContext.SanadAnbar.Where(sanad => sanad.AnbarID == anbar.ID).OrderBy(sanad => sanad.ID).ToList();
            Assert.Equal(new[] { "SarakAnbarGardani", "KasriAnbarGardani", "SarakAnbarGardani" }, asnad.Select(sanad => sanad.NoeSanadAnbar.Code));
            Assert.Equal(2100, asnad[1].SarJam);
            Assert.Equal(1000, asnad[2].SarJam);
            var bedooneSanad = Shop.Kala(1000, 700);
            // Goods with no stock in the warehouse are refused, and the message names them.
            var error = Assert.Throws<ValidationException>(() => TadilMojoodiKala.Tadil(new[] { Tadil(bedooneSanad, 1) }.ToList(), anbar));
            Assert.Contains(bedooneSanad.Onvan, error.Message);
            // A new cashier whose user has its current fiscal period set to -1 is refused, and
            // stock stays at 7.
            var karmand = Shop.LogIn();
            var dorehMali = ForooshgahContext.DorehMaliUserSettings;
            dorehMali.DorehMaliJari = -1;
            MercuryContext.CurrentSession.SaveUserSettings(dorehMali, karmand.User);
            Assert.Throws<ValidationException>(() => TadilMojoodiKala.Tadil(new[] { Tadil(kasri, 1) }.ToList(), anbar));
            Assert.Equal(7, Shop.Mojoodi(kasri, anbar));
        }

        [Fact]
        public void SaleLineStockCheckIsOffWarnsOrRefusesBySetting()
        {
            Shop.LogIn();
            var anbar = Shop.Anbar();
            var kala = Shop.Kala(1000, 700);
            Slip(anbar, Noe("SarakAnbarGardani"), (kala, 5));
            // Stock 5. With the stock check at error level, selling 8 is refused through the shell
            // and the stock is left as it was.
            Validation(3, 0, () =>
            {
                var error = Assert.Throws<RefusedException>(() => HostConfirm(Shop.FactorForoosh(anbar, null, (kala, 8))));
                Assert.Contains("موجودی " + kala.Onvan + " کافی نیست", error.Message);
                Assert.Equal(5, Shop.Mojoodi(kala, anbar));
                // Selling exactly the 5 in stock passes and leaves 0.
                Shop.FactorForoosh(anbar, null, (kala, 5)).Confirm();
            });
            Validation(2, 0, () =>
            {
                var factor = Shop.FactorForoosh(anbar, null, (kala, 2));
                factor.Confirm();
                // At warning level, selling 2 more than the stock confirms the sale and leaves the
                // message on Meghdar.
                Assert.Equal("موجودی " + kala.Onvan + " کافی نیست", factor.Radifha[0].PropertyWarnings["Meghdar"]);
            });
            Validation(1, 0, () =>
            {
                var factor = Shop.FactorForoosh(anbar, null, (kala, 2));
                factor.Confirm();
                // With the check off, the sale gives no warning.
                Assert.Empty(factor.Radifha[0].PropertyWarnings);
            });
            // 5 - 5 - 2 - 2 = -4.
            Assert.Equal(-4, Shop.Mojoodi(kala, anbar));
        }

        [Fact]
        public void MinimumAndMaximumStockLevelsWarnOrRefuse()
        {
            Shop.LogIn();
            var anbar = Shop.Anbar();
            var kala = Shop.Kala(1000, 700);
            // Minimum 4 and maximum 12 against stock of 10.
            kala.HadeaghalMeghdarKalaDarAnbar = 4;
            kala.HadeaksarMeghdarKalaDarAnbar = 12;
            kala.Save();
            Slip(anbar, Noe("SarakAnbarGardani"), (kala, 10));
            Validation(2, 3, () =>
            {
                // With the minimum/maximum check at error level, selling 7 would leave 3, below 4,
                // and is refused.
                var error = Assert.Throws<RefusedException>(() => HostConfirm(Shop.FactorForoosh(anbar, null, (kala, 7))));
                Assert.Contains("کمتر از حداقل موجودی", error.Message);
                // Buying 3 would reach 13, above 12, and is refused.
                error = Assert.Throws<RefusedException>(() => HostConfirm(Kharid(anbar, kala, 3)));
                Assert.Contains("بیشتر از حداکثر موجودی", error.Message);
                // Buying 2 reaches exactly 12 and passes.
                Kharid(anbar, kala, 2).Confirm();
            });
            Validation(2, 2, () =>
            {
                // At warning level, selling 9 leaves 3 and buying 20 reaches 23. Both pass with a
                // warning on Meghdar.
                var foroosh = Shop.FactorForoosh(anbar, null, (kala, 9));
                foroosh.Confirm();
                Assert.Contains("کمتر از حداقل موجودی", foroosh.Radifha[0].PropertyWarnings["Meghdar"]);
                var kharid = Kharid(anbar, kala, 20);
                kharid.Confirm();
                Assert.Contains("بیشتر از حداکثر موجودی", kharid.Radifha[0].PropertyWarnings["Meghdar"]);
            });
            // 10 + 2 - 9 + 20 = 23.
            Assert.Equal(23, Shop.Mojoodi(kala, anbar));
        }

        [Fact]
        public void SerialStockRowsListSellableSerialsAndRefuseDuplicates()
        {
            Shop.LogIn();
            var anbar = Shop.Anbar();
            var kala = Shop.Kala(1000, 700);
            kala.Seriali = true;
            // Serial sales are on only inside this block.
            Shop.SanadSettings(s => s.ForooshSeriali = true, () =>
            {
                kala.MojoodiAnbarHa.Add(Serial(kala, anbar, "S1", 1));
                kala.MojoodiAnbarHa.Add(Serial(kala, anbar, "S2", 1));
                kala.MojoodiAnbarHa.Add(Serial(kala, anbar, "S3", 0));
                var ghabelForooshNist = Serial(kala, anbar, "S4", 1);
                ghabelForooshNist.GhabelForoosh = false;
                kala.MojoodiAnbarHa.Add(ghabelForooshNist);
                kala.Save();
                // Only serials with stock above zero that are marked sellable are listed. S3 has
                // no stock and S4 is not sellable.
                Assert.Equal(new[] { "S1", "S2" }, kala.SerialHayeMojood.Select(m => m.ShomarehSerial).OrderBy(s => s));
                // The warehouse total still counts S4: 1 + 1 + 0 + 1 = 3.
                Assert.Equal(3, Shop.Mojoodi(kala, anbar));
                // While serial sales are on, a serial already stored for the goods is refused.
                var error = Assert.Throws<RefusedException>(() => Serial(kala, anbar, "S1", 1).Save());
                Assert.Contains("شماره سریال قبلاً ثبت شده است", error.Message);
                var s1 = kala.SerialHayeMojood.Single(m => m.ShomarehSerial == "S1");
                // The same serial on two rows of one invoice is refused.
                error = Assert.Throws<RefusedException>(() => HostConfirm(Shop.FactorForoosh(anbar, null, (kala, 1, s1), (kala, 1, s1))));
                Assert.Contains("سریال نمی تواند تکراری باشد", error.Message);
                // A serial goods row without its stock row is refused.
                error = Assert.Throws<RefusedException>(() => HostConfirm(Shop.FactorForoosh(anbar, null, (kala, 1, null))));
                Assert.Contains("شماره سریال برای کالاهای سریال پذیر نمی تواند خالی باشد.", error.Message);
                var anbar2 = Shop.Anbar();
                var s5 = Serial(kala, anbar2, "S5", 1);
                s5.Save();
                Validation(2, 0, () =>
                {
                    // Even with the stock check only at warning level, a quantity above the serial
                    // row's stock of 1 is refused.
                    error = Assert.Throws<RefusedException>(() => HostConfirm(Shop.FactorForoosh(anbar2, null, (kala, 2, s5))));
                    Assert.Contains("نمی تواند از 1 بیشتر باشد", error.Message);
                });
            });
            // With the settings put back, a second S1 row for the same goods and warehouse is
            // accepted.
            Serial(kala, anbar, "S1", 0).Save();
            Assert.Equal(2, ForooshgahContext.MojoodiAnbar.Count(m => m.KalaID == kala.ID && m.ShomarehSerial == "S1"));
        }

        /// <summary>The host shell confirms a document only while neither it nor a row on its screen shows an error.</summary>
        private static void HostConfirm(SanadKala sanad)
        {
            // Document checks run first. Every invalid row's errors are then joined, one per line,
            // into a single RefusedException, and the document is confirmed only when no row error
            // remains.
            sanad.Validate();
            sanad.CustomValidate();
            var rowErrors = sanad.Radifha.Where(radif => !radif.IsValid).Select(radif => radif.AllErrors).ToList();
            if (rowErrors.Count != 0)
                throw new RefusedException(string.Join(System.Environment.NewLine, rowErrors));
            sanad.Confirm();
        }

        /// <summary>
        /// A stock row for one serial, not yet saved, marked sellable unless the caller changes it.
        /// </summary>
        private static MojoodiAnbar Serial(Kala kala, Anbar anbar, string shomarehSerial, decimal mojoodi)
            => new MojoodiAnbar { Kala = kala, Anbar = anbar, ShomarehSerial = shomarehSerial, Mojoodi = mojoodi, GhabelForoosh = true };

        private static FactorKharid Kharid(Anbar anbar, Kala kala, decimal meghdar)
        {
            var factor = new FactorKharid();
            factor.AfterCreation();
            factor.Anbar = anbar;
            // Supplier with ID 2 in the stored parties.
            factor.TaminKonandeh = ForooshgahContext.TarafHesab.Single(t => t.ID == 2);
            var radif = new RadifFactorKharid();
            factor.Radifha.Add(radif);
            radif.Kala = kala;
            // Single throws unless the goods have exactly one stock row in this warehouse, so
            // stock must be entered before this purchase is built.
            radif.MojoodiAnbar = ForooshgahContext.MojoodiAnbar.Single(m => m.KalaID == kala.ID && m.AnbarID == anbar.ID);
            radif.Meghdar = meghdar;
            return factor;
        }

        /// <summary>Runs the action with the stock check and the minimum/maximum check at the given levels (1 off, 2 warning, 3 error).</summary>
        private static void Validation(int controlMojoodi, int hadeAghalHadeAksar, Action action)
        {
            // The levels are saved so that confirmation reads them. Afterwards they go back to 1
            // and 0, not to the values found before.
            var settings = ForooshgahContext.ValidationSettings;
            settings.ControlMojoodi = controlMojoodi;
            settings.ContorlHadeAghalHadeAksarMojoodi = hadeAghalHadeAksar;
            MercuryContext.CurrentSession.SaveSettings(settings);
            try
            {
                action();
            }
            finally
            {
                settings.ControlMojoodi = 1;
                settings.ContorlHadeAghalHadeAksarMojoodi = 0;
                MercuryContext.CurrentSession.SaveSettings(settings);
            }
        }

        private static TadilMojoodiKala Tadil(Kala kala, decimal meghdarJadid) => new TadilMojoodiKala { Kala = kala, MeghdarJadid = meghdarJadid };

        /// <summary>Runs the action with two counting rounds set for stock-takes.</summary>
        private static void DoDafe(Action action)
        {
            var anbarGardaniSettings = ForooshgahContext.AnbarGardaniSettings;
            // The round count stays at two after the action.
            anbarGardaniSettings.TedadDafeAnbarGardani = 2;
            MercuryContext.CurrentSession.SaveSettings(anbarGardaniSettings);
            action();
        }

        /// <summary>Enters the counted quantities on the round's sheet and confirms it.</summary>
        private static void Count(SanadAnbarGardani sanad, params (Kala kala, decimal meghdar)[] counts)
        {
            foreach (var (kala, meghdar) in counts)
                sanad.Radifha.Single(r => r.KalaDarAnbarGardaniID == kala.ID).MojoodiShomareshShodeh = meghdar;
            sanad.Confirm();
        }

        private static NoeSanadAnbar Noe(string code) => ForooshgahContext.NoeSanadAnbar.Single(noe => noe.Code == code);

        private static NoeSanadAnbar Noe(int voroodi)
        {
            // A unique code keeps the new kind apart from the stored kinds.
            var noe = new NoeSanadAnbar { Code = "T" + Shop.Next(), Onvan = "نوع", Voroodi = voroodi };
            noe.Save();
            return noe;
        }

        private static SanadAnbar Slip(Anbar anbar, NoeSanadAnbar noe, params (Kala kala, decimal meghdar)[] rows)
            => Slip(anbar, noe, null, rows);

        private static SanadAnbar Slip(Anbar anbar, NoeSanadAnbar noe, Anbar maghsad, params (Kala kala, decimal meghdar)[] rows)
        {
            var sanad = new SanadAnbar();
            sanad.AfterCreation();
            sanad.NoeSanadAnbar = noe;
            sanad.Anbar = anbar;
            sanad.AnbarMaghsad = maghsad;
            foreach (var (kala, meghdar) in rows)
            {
                var radif = new RadifSanadAnbar();
                sanad.Radifha.Add(radif);
                radif.Kala = kala;
                radif.Meghdar = meghdar;
            }
            // Confirming here moves stock before the slip is returned. With a null destination,
            // transfers are refused at this point.
            sanad.Confirm();
            return sanad;
        }
    }
}
