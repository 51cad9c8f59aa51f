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
            var database = new Npgsql.NpgsqlConnectionStringBuilder(Mercury.Framework.MercuryContext.ConnectionString).Database;
            DatabaseMigrator.MigrateToLatest(database, forceMigrate: true);
            Assert.NotNull(ForooshgahContext.DorehMaliFaal.FirstOrDefault());
        }
    }
}
