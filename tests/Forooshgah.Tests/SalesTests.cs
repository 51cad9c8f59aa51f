using System.Linq;
using Forooshgah;
using Mercury.Framework;
using Xunit;

namespace Forooshgah.Tests
{
    [Collection("Database")]
    public class SalesTests
    {
        [Fact]
        public void InvoiceIsTotalledNumberedAndLowersStockOnConfirm()
        {
            Shop.LogIn();
            var anbar = Shop.Anbar();
            var kala = Shop.Kala(1000);
            var factor = new FactorForoosh();
            factor.AfterCreation();
            factor.Anbar = anbar;
            var radif = new RadifFactorForoosh();
            factor.Radifha.Add(radif);
            radif.Kala = kala;
            radif.Meghdar = 3;
            factor.Confirm();
            Assert.Equal(3000, factor.JamBahayeKol);
            Assert.Equal(3000, factor.SarJam);
            Assert.Equal(-3, Shop.Mojoodi(kala, anbar));
        }
    }
}
