/*
 * Checks how documents and entities are stored: the defaults a new FactorForoosh takes, automatic
 * numbering from the stored counter, reading a saved document and its rows back, and refusing an
 * entity that fails validation. MercuryContext.ResetSession is called before a read-back, so the
 * asserted values come through a new session.
 */
using System;
using System.Linq;
using Forooshgah;
using Mercury.Framework;
using Xunit;

namespace Forooshgah.Tests
{
    [Collection("Database")]
    public class PersistenceTests
    {
        [Fact]
        public void NewDocumentTakesTheActivePeriodCashierBranchCurrencyAndDate()
        {
            var cashier = Shop.LogIn();
            var factor = new FactorForoosh();
            // AfterCreation fills the defaults asserted below: the first active DorehMali, the
            // cashier returned by LogIn, today's date, and ID 1 for Shobeh, Arz, Moshtari and
            // NoeForoosh.
            factor.AfterCreation();
            Assert.Equal(ForooshgahContext.DorehMaliFaal.First().ID, factor.DorehMali.ID);
            Assert.Equal(cashier.ID, factor.Sandooghdar.ID);
            Assert.Equal(1, factor.Shobeh.ID);
            Assert.Equal(1, factor.Arz.ID);
            Assert.Equal(DateTime.Today, factor.Tarikh.Value.Date);
            Assert.Equal(1, factor.Moshtari.ID);
            Assert.Equal(1, factor.NoeForoosh.ID);
        }

        [Fact]
        public void AutomaticNumberingTakesTheStoredCounterPlusOneAndStoresIt()
        {
            Shop.LogIn();
            Shop.SanadSettings(s => s.ShomarehSanadAutomatic = true, () =>
            {
                var states = ForooshgahContext.SanadStates;
                // The stored counter is set to 41, so the next confirmed invoice must take number
                // 42 and write 42 back. The read after ResetSession checks that write.
                states.AkharinShomarehFactorForoosh = 41;
                MercuryContext.CurrentSession.SaveStates(states);

                var factor = Shop.FactorForoosh(Shop.Anbar(), null, (Shop.Kala(500), 1));
                factor.Confirm();

                Assert.Equal(42, factor.ShomarehSanad);
                MercuryContext.ResetSession();
                Assert.Equal(42, ForooshgahContext.SanadStates.AkharinShomarehFactorForoosh);
            });
        }

        [Fact]
        public void DocumentWithRowsIsReadBackInANewSession()
        {
            Shop.LogIn();
            var anbar = Shop.Anbar();
            var kala = Shop.Kala(250);
            var factor = Shop.FactorForoosh(anbar, null, (kala, 4));
            factor.Tozihat = "خواندن دوباره";
            factor.Save();

            MercuryContext.ResetSession();
            var sanad = ForooshgahContext.Sanad.Single(s => s.ID == factor.ID);
            var loaded = Assert.IsType<FactorForoosh>(sanad);
            Assert.Equal("FactorForoosh", loaded.Type);
            Assert.Equal("خواندن دوباره", loaded.Tozihat);
            Assert.Equal(anbar.ID, loaded.Anbar.ID);
            // SarJam is the single row's 4 × 250 = 1000.
            Assert.Equal(1000, loaded.SarJam);
            var radif = Assert.Single(loaded.Radifha);
            Assert.Equal(kala.ID, radif.Kala.ID);
            Assert.Equal(4, radif.Meghdar);
            // The row's Sanad points at the instance that was loaded, not at a second copy of it.
            Assert.Same(loaded, radif.Sanad);
            Assert.Equal(1, ForooshgahContext.Sanad.Count(s => s.ID == factor.ID && s.State == EntityState.New));
        }

        [Fact]
        public void EntityWithAValidationErrorIsRefused()
        {
            var vahed = Shop.Vahed();
            var kala = new Kala { Code = Shop.Next(), Vahed = vahed, VahedAnbar = vahed, ZaribTabdilVahed = 1, GheymatForoosh = 10 };
            var error = Assert.Throws<System.ComponentModel.DataAnnotations.ValidationException>(() => kala.Save());
            Assert.Contains("Onvan", error.Message);
            // A refused save leaves ID at 0, so the database check below searches by Code instead.
            Assert.Equal(0, kala.ID);
            Assert.False(ForooshgahContext.Kala.Any(k => k.Code == kala.Code));
        }
    }
}
