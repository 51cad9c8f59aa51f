/*
 * Runs the database migration and checks the seed data it leaves, both over the database the
 * shared connection string names and over a freshly recreated one. Both test classes here sit in
 * the xUnit collection named Database, so their tests run one at a time rather than in parallel
 * with each other.
 */
using System.Linq;
using Forooshgah;
using Xunit;

namespace Forooshgah.Tests
{
    [Collection("Database")]
    public class MigrationTests
    {
        [Fact]
        public void MigrationCreatesTablesAndSeedsAndCanRunAgain()
        {
            // Only the database name is taken from the shared connection string, because
            // MigrateToLatest is given a name and not a full connection string.
            var database = new Npgsql.NpgsqlConnectionStringBuilder(Mercury.Framework.MercuryContext.ConnectionString).Database;
            DatabaseMigrator.MigrateToLatest(database, forceMigrate: true);

            Assert.NotNull(ForooshgahContext.DorehMaliFaal.FirstOrDefault());
            Assert.True(ForooshgahContext.TarafHesab.Single(t => t.ID == 1).IsMotefaregheh);
            Assert.True(ForooshgahContext.SandooghMarkazi.Single().IsSandooghMarkazi);
            Assert.True(ForooshgahContext.Karmand.Single(k => k.ID == 4).IsSarparast);
            Assert.Equal(1, ForooshgahContext.Arz.Single(a => a.ID == 1).Nerkh);
            // Limiting the check to IDs up to 3 keeps rows added later from changing the expected
            // array.
            Assert.Equal(new[] { 1, 2, 3 }, ForooshgahContext.DefaultNoeForoosh.Where(n => n.ID <= 3).Select(n => n.ID).OrderBy(id => id).ToArray());
            Assert.Equal(new[] { "EftetahiyehAnbar", "HavalehEnteghal", "KasriAnbarGardani", "ResidEnteghal", "SarakAnbarGardani" },
                ForooshgahContext.NoeSanadAnbar.Where(n => n.Systemi == true).Select(n => n.Code).OrderBy(c => c).ToArray());
            Assert.Equal(13, ForooshgahContext.HesabMoein.Count(m => m.ID <= 13));
            Assert.Equal(1, ForooshgahContext.ShobehUserSettings.ShobehJari);
        }

        [Fact]
        public void MigrationWithoutForceMigratesAFreshDatabase()
        {
            try
            {
                DatabaseFixture.Recreate(forceMigrate: false);
                Assert.True(ForooshgahContext.SandooghMarkazi.Single().IsSandooghMarkazi);
            }
            finally
            {
                // This runs in finally, so a failed assert still leaves the database rebuilt with
                // Recreate's default arguments for the tests that follow.
                DatabaseFixture.Recreate();
            }
        }
    }
}
