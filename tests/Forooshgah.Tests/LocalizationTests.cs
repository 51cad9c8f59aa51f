/*
 * Checks that labels come from the localizer that Localizer.For finds for an entity type, that an
 * unknown key or a language other than fa gives back the key, and that a new party's title uses
 * the Persian label of its activity.
 */
using Commons.Foundation;
using Forooshgah;
using Xunit;

namespace Forooshgah.Tests
{
    public class LocalizationTests
    {
        [Fact]
        public void LabelComesFromTheLocalizerBoundToTheEntity()
        {
            Assert.Equal("عنوان", Localizer.For(typeof(Anbar)).GetLocal("fa", "Onvan"));
            Assert.Equal("پیش فاکتور فروش", Localizer.For(typeof(PishFactorForoosh)).GetLocal("fa", "PishFactorForoosh"));
        }

        [Fact]
        public void KeyOrLanguageWithoutLabelFallsBackToTheKey()
        {
            Assert.Equal("NoSuchField", Localizer.For(typeof(Anbar)).GetLocal("fa", "NoSuchField"));
            // The fallback covers language as well as key: "en" has no label, so the key itself is
            // expected.
            Assert.Equal("Onvan", Localizer.For(typeof(Anbar)).GetLocal("en", "Onvan"));
        }

        [Fact]
        public void NewPartyTitleNamesItsActivityInPersian()
        {
            var shakhs = new ShakhsHaghighi { NoeFaaliyat = NoeFaaliyat.TaminKonandeh };
            Assert.Equal("تامین کننده جدید", shakhs.PartialTitle);
        }
    }
}
