/*
 * Runs Scripts\MigrateDatabase.sql against the given database only when that file exists and
 * either carries the archive attribute or forceMigrate is true. Otherwise it does nothing, so a
 * missing script is skipped without error.
 */
using System.IO;
using Commons.Database;
using Commons.Foundation;
namespace Forooshgah
{
    /// <summary>
    /// 
    /// </summary>
    public static class DatabaseMigrator
    {
        /// <summary>
        /// 
        /// </summary>
        /// <param name="database"></param>
        /// <param name="server"></param>
        /// <param name="user"></param>
        /// <param name="password"></param>
        /// <param name="forceMigrate"></param>
        public static void MigrateToLatest(string database, string server = @".", string user = null, string password = null, bool forceMigrate = false)
        {
            var migrationScriptPath = PathUtil.GetPathFromBaseDirectory(@"Scripts\MigrateDatabase.sql");
            if(File.Exists(migrationScriptPath) && (FileUtil.HasArchiveAttribute(migrationScriptPath) || forceMigrate))
            {
                var db = new DatabaseUtils(server, database, "");
                // User and password are applied together, and only when user is non-null; a
                // password passed without a user is ignored.
                if(user != null)
                {
                    db.User = user;
                    db.Password = password;
                }
                db.RunScript(File.ReadAllText(migrationScriptPath));
            }
        }
    }
}
