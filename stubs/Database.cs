// Stand-in for Commons.Database (DatabaseUtils, FileUtil, IDbConnectionExtensions) and Commons.Foundation.PathUtil:
// the database administration helpers run on PostgreSQL, and Windows paths with backslashes work here.
using System;
using System.Data;
using System.IO;
using System.Linq;
using Mercury.Framework;
using Npgsql;

namespace Commons.Database
{
    /// <summary>Runs scripts on the database that the FOROOSHGAH_DB setting names; server "." is that setting's host.</summary>
    public class DatabaseUtils
    {
        private readonly string server;
        private readonly string database;

        public DatabaseUtils(string server, string database, string third)
        {
            this.server = server;
            this.database = database;
        }

        public string User { get; set; }
        public string Password { get; set; }

        private string ConnectionString
        {
            get
            {
                var builder = new NpgsqlConnectionStringBuilder(MercuryContext.ConnectionString);
                if (!string.IsNullOrEmpty(server) && server != ".") builder.Host = server;
                if (!string.IsNullOrEmpty(database)) builder.Database = database;
                if (User != null) { builder.Username = User; builder.Password = Password; }
                return builder.ConnectionString;
            }
        }

        /// <summary>Brings the tables up to the mapping, then runs the whole script as one batch.</summary>
        public void RunScript(string script)
        {
            MercuryContext.UpdateSchema();
            using (var connection = new NpgsqlConnection(ConnectionString))
            {
                connection.Open();
                using (var command = new NpgsqlCommand(script, connection))
                    command.ExecuteNonQuery();
            }
            MercuryContext.ResetSession();
        }
    }

    public static class FileUtil
    {
        /// <summary>Where the platform keeps no archive bit (not Windows), every file counts as changed since its last backup.</summary>
        public static bool HasArchiveAttribute(string path) => !OperatingSystem.IsWindows() || File.GetAttributes(path).HasFlag(FileAttributes.Archive);
    }

    public static class IDbConnectionExtensions
    {
        public static IDataReader ExecuteReader(this IDbConnection connection, string sql)
        {
            var command = connection.CreateCommand();
            command.CommandText = sql;
            return command.ExecuteReader();
        }

        public static void ExecuteReaderOnEachRow(this IDbConnection connection, string sql, Action<IDataReader> onRow)
        {
            using (var reader = connection.ExecuteReader(sql))
                while (reader.Read())
                    onRow(reader);
        }
    }
}

namespace Commons.Foundation
{
    public static class PathUtil
    {
        /// <summary>The parts joined below the application's base directory, with backslashes read as separators.</summary>
        public static string GetPathFromBaseDirectory(params string[] parts)
            => Path.GetFullPath(Path.Combine(new[] { AppContext.BaseDirectory }.Concat(parts.Select(p => p.Replace('\\', Path.DirectorySeparatorChar))).ToArray()));
    }
}
