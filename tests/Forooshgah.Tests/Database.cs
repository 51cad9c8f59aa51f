using System;
using Forooshgah;
using Mercury.Framework;
using Npgsql;
using Xunit;

namespace Forooshgah.Tests
{
    /// <summary>
    /// A fresh database for the tests: schema dbo dropped and migrated again through the program's own migration job.
    /// Tests in the collection share it and make their own parties, goods and documents.
    /// </summary>
    public class DatabaseFixture
    {
        public DatabaseFixture()
        {
            Recreate();
        }

        public static void Recreate(bool forceMigrate = true)
        {
            MercuryContext.ResetSession();
            using (var connection = new NpgsqlConnection(MercuryContext.ConnectionString))
            {
                connection.Open();
                using (var command = new NpgsqlCommand("DROP SCHEMA IF EXISTS dbo CASCADE", connection))
                    command.ExecuteNonQuery();
            }
            var database = new NpgsqlConnectionStringBuilder(MercuryContext.ConnectionString).Database;
            DatabaseMigrator.MigrateToLatest(database, forceMigrate: forceMigrate);
            ForooshgahContext.LoggedInSandooghdar = null;
        }
    }

    [CollectionDefinition("Database")]
    public class DatabaseCollection : ICollectionFixture<DatabaseFixture> { }
}
