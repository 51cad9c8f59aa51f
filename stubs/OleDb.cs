// Stand-in for System.Data.OleDb (the Jet provider cannot run here): the same types, forwarding to SQLite
// (Microsoft.Data.Sqlite) on the file that the connection string's Data Source names. Positional "?" parameters
// are bound in order.
using System.Text;
using System.Text.RegularExpressions;
using Microsoft.Data.Sqlite;

namespace System.Data.OleDb
{
    public sealed class OleDbConnection : IDisposable
    {
        internal SqliteConnection Inner { get; }

        public OleDbConnection(string connectionString)
        {
            var source = Regex.Match(connectionString, @"Data Source\s*=\s*([^;]+)", RegexOptions.IgnoreCase).Groups[1].Value.Trim();
            Inner = new SqliteConnection(new SqliteConnectionStringBuilder { DataSource = source, Mode = SqliteOpenMode.ReadWrite }.ToString());
        }

        public void Open() => Inner.Open();
        public void Close() => Inner.Close();
        public void Dispose() => Inner.Dispose();
    }

    public sealed class OleDbParameterCollection
    {
        internal readonly System.Collections.Generic.List<object> Values = new System.Collections.Generic.List<object>();

        /// <summary>
        /// AddWithValue returns nothing in this stub and keeps only the value, unlike
        /// System.Data.OleDb, which returns the added OleDbParameter.
        /// </summary>
        public void AddWithValue(string name, object value) => Values.Add(value);
    }

    public sealed class OleDbCommand : IDisposable
    {
        private readonly string text;
        private readonly OleDbConnection connection;

        public OleDbCommand(string text, OleDbConnection connection)
        {
            this.text = text;
            this.connection = connection;
        }

        public OleDbParameterCollection Parameters { get; } = new OleDbParameterCollection();

        public int ExecuteNonQuery()
        {
            using (var command = connection.Inner.CreateCommand())
            {
                var sql = new StringBuilder();
                int index = 0;
                foreach (char c in text)
                    sql.Append(c == '?' ? "@p" + ++index : c.ToString());
                command.CommandText = sql.ToString();
                for (int i = 0; i < Parameters.Values.Count; i++)
                {
                    var value = Parameters.Values[i];
                    if (value is ulong number) value = (long)number;
                    else if (value is Enum) value = Convert.ToInt64(value);
                    command.Parameters.AddWithValue("@p" + (i + 1), value ?? DBNull.Value);
                }
                return command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Disposing the command does nothing in this stub, unlike System.Data.OleDb, where it
        /// releases the command.
        /// </summary>
        public void Dispose() { }
    }
}
