// Stand-in for the framework's persistence (Mercury.Framework: MercuryContext, SessionHandler, SessionExtensions,
// NH, NHQueryableExtensions): one ambient NHibernate session per thread on PostgreSQL (Npgsql), with the mapping
// built from the entities' attributes by EntityMapping. The database is named by the FOROOSHGAH_DB setting.
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;
using System.Reflection;
using NHibernate;
using NHibernate.Cfg;
using NHibernate.Event;
using NHibernate.Tool.hbm2ddl;
using Npgsql;

namespace Mercury.Framework
{
    public class MercuryContext
    {
        /// <summary>The environment variable that holds the database connection string.</summary>
        public const string DatabaseSetting = "FOROOSHGAH_DB";
        public const string DefaultConnectionString = "Host=127.0.0.1;Port=54329;Username=postgres;Database=forooshgah";

        private static readonly object factoryLock = new object();
        private static Configuration configuration;
        private static ISessionFactory factory;

        [ThreadStatic] internal static ISession ambient;
        [ThreadStatic] internal static ITransaction ambientTransaction;
        [ThreadStatic] internal static int ambientDepth;

        /// <summary>The program runs against the database; the in-memory branches of the business layer stay unused.</summary>
        public static bool Persistence { get; } = true;

        /// <summary>Today's working date and time.</summary>
        public static DateTime? CurrentDate => Now;

        internal static DateTime Now => DateTime.Now;

        public static void ShowMessage(string message) => Console.Error.WriteLine(message);

        /// <summary>The connection string from FOROOSHGAH_DB (or the default on 127.0.0.1), searching schema dbo first.</summary>
        public static string ConnectionString
        {
            get
            {
                var builder = new NpgsqlConnectionStringBuilder(System.Environment.GetEnvironmentVariable(DatabaseSetting) ?? DefaultConnectionString);
                builder.SearchPath = "dbo,public";
                return builder.ConnectionString;
            }
        }

        internal static ISessionFactory Factory
        {
            get
            {
                lock (factoryLock)
                {
                    if (factory == null)
                    {
                        configuration = EntityMapping.CreateConfiguration(ConnectionString);
                        factory = configuration.BuildSessionFactory();
                    }
                    return factory;
                }
            }
        }

        /// <summary>Creates schema dbo and the tables and columns of the mapping that are missing.</summary>
        internal static void UpdateSchema()
        {
            using (var connection = new NpgsqlConnection(ConnectionString))
            {
                connection.Open();
                using (var command = connection.CreateCommand())
                {
                    command.CommandText = "CREATE SCHEMA IF NOT EXISTS dbo";
                    command.ExecuteNonQuery();
                }
            }
            var unused = Factory;
            new SchemaUpdate(configuration).Execute(false, true);
        }

        /// <summary>The calling thread's ambient session, opened on first use.</summary>
        public static ISession CurrentSession
        {
            get
            {
                if (ambient == null || !ambient.IsOpen)
                    ambient = OpenSession();
                return ambient;
            }
        }

        internal static ISession OpenSession() => Factory.WithOptions().Interceptor(new EntityInterceptor()).OpenSession();

        /// <summary>Discards the calling thread's ambient session, so the next use reads everything anew.</summary>
        public static void ResetSession()
        {
            ParameterStore.Clear();
            ambientTransaction?.Dispose();
            ambientTransaction = null;
            ambientDepth = 0;
            ambient?.Dispose();
            ambient = null;
        }
    }

    /// <summary>
    /// A unit of work. The parameterless and two-flag handlers join the ambient session; the outermost one commits on
    /// dispose. The one-flag and five-flag handlers open their own short session and commit it on dispose.
    /// </summary>
    public class SessionHandler : IDisposable
    {
        private readonly bool own;
        private readonly ITransaction ownTransaction;
        private bool failed;
        private bool disposed;

        public SessionHandler() : this(false, ownSession: false) { }

        public SessionHandler(bool flag1, bool flag2) : this(false, ownSession: false) { }

        public SessionHandler(bool flag1) : this(false, ownSession: true) { }

        public SessionHandler(bool flag1, bool flag2, bool flag3, bool flag4, bool flag5) : this(false, ownSession: true) { }

        private SessionHandler(bool unused, bool ownSession, object marker = null)
        {
            own = ownSession;
            if (own)
            {
                Session = MercuryContext.OpenSession();
                ownTransaction = Session.BeginTransaction();
            }
            else
            {
                Session = MercuryContext.CurrentSession;
                if (MercuryContext.ambientDepth++ == 0)
                    MercuryContext.ambientTransaction = Session.BeginTransaction();
            }
        }

        public ISession Session { get; }

        public static void Run(Action<ISession> action)
        {
            using (var handler = new SessionHandler())
                handler.Run(() => action(handler.Session));
        }

        /// <summary>Runs the action; when it throws, the unit of work is rolled back on dispose.</summary>
        public void Run(Action action)
        {
            try { action(); }
            catch { failed = true; throw; }
        }

        public void Dispose()
        {
            if (disposed) return;
            disposed = true;
            if (own)
            {
                try
                {
                    if (failed) ownTransaction.Rollback();
                    else { Session.Flush(); ownTransaction.Commit(); }
                }
                finally { Session.Dispose(); }
                return;
            }
            // A unit of work that an inner handler has already rolled back leaves nothing to commit.
            if (Session != MercuryContext.ambient)
                return;
            if (!failed && --MercuryContext.ambientDepth > 0)
                return;
            var transaction = MercuryContext.ambientTransaction;
            MercuryContext.ambientTransaction = null;
            MercuryContext.ambientDepth = 0;
            if (failed)
            {
                try { transaction?.Rollback(); } catch (Exception) { }
                MercuryContext.ResetSession();
                return;
            }
            try
            {
                Session.Flush();
                transaction?.Commit();
            }
            catch
            {
                try { transaction?.Rollback(); } catch (Exception) { }
                MercuryContext.ResetSession();
                throw;
            }
        }
    }

    public static class SessionExtensions
    {
        /// <summary>Runs raw SQL on the session's connection, in its transaction.</summary>
        public static void Execute(this ISession session, string sql) => session.CreateSQLQuery(sql).ExecuteUpdate();

        public static void SaveSettings(this ISession session, Parameters settings) => ParameterStore.Write(settings, 0);

        public static void SaveStates(this ISession session, Parameters states) => ParameterStore.Write(states, 0);

        public static void SaveUserSettings(this ISession session, Parameters settings, User user) => ParameterStore.Write(settings, user.ID);

        /// <summary>The stored settings or states of type T (the user's own when a user is given), or a new T when none are stored.</summary>
        public static T GetSettings<T>(this ISession session, User user = null) where T : Parameters, new()
            => ParameterStore.Read<T>(user?.ID ?? 0);
    }

    public static class NH
    {
        public static IQueryable<T> Linq<T>() => MercuryContext.CurrentSession.Query<T>();
    }

    public static class NHQueryableExtensions
    {
        /// <summary>The ambient session stays open, so a deferred query can run whenever it is enumerated.</summary>
        public static IQueryable<T> WithSessionHandler<T>(this IQueryable<T> query) => query;
    }

    /// <summary>Creates entities for NHibernate with loading marked, so filling them runs no change pipeline.</summary>
    internal sealed class EntityInterceptor : EmptyInterceptor
    {
        private ISession session;

        public override void SetSession(ISession session) => this.session = session;

        public override object Instantiate(string clazz, object id)
        {
            var type = EntityMapping.TypeOf(clazz);
            if (type == null || !typeof(EntityObject).IsAssignableFrom(type))
                return base.Instantiate(clazz, id);
            var entity = (EntityObject)Activator.CreateInstance(type, true);
            entity.Loading = true;
            entity.ID = (int)id;
            return entity;
        }
    }

    internal sealed class LoadListener : IPostLoadEventListener
    {
        public void OnPostLoad(PostLoadEvent @event)
        {
            if (@event.Entity is EntityObject entity)
            {
                entity.Loading = false;
                entity.RunAfterLoad();
            }
        }
    }

    /// <summary>Settings and states stored as JSON in UserSetting rows (UserID 0 for the shared ones), on their own autocommitted connection.</summary>
    internal static class ParameterStore
    {
        /// <summary>One object per settings type and user, as the framework's singletons are; emptied when the session is reset.</summary>
        private static readonly System.Collections.Concurrent.ConcurrentDictionary<(Type, int), Parameters> cache = new System.Collections.Concurrent.ConcurrentDictionary<(Type, int), Parameters>();

        public static void Clear() => cache.Clear();

        private static IEnumerable<PropertyInfo> StoredProperties(Type type) => type.GetProperties()
            .Where(p => p.CanWrite && p.GetSetMethod() != null && p.GetIndexParameters().Length == 0 && p.IsDefined(typeof(EntityPropertyInfoAttribute), true));

        public static void Write(Parameters settings, int userId)
        {
            settings.UserID ??= userId;
            // Cached only under its own user: another user's object is read again from its row.
            if (settings.UserID == userId) cache[(settings.GetType(), userId)] = settings;
            else cache.TryRemove((settings.GetType(), userId), out _);
            var values = StoredProperties(settings.GetType()).ToDictionary(p => p.Name, p => p.GetValue(settings));
            string json = System.Text.Json.JsonSerializer.Serialize(values);
            using (var connection = new NpgsqlConnection(MercuryContext.ConnectionString))
            {
                connection.Open();
                using (var update = new NpgsqlCommand("UPDATE dbo.UserSetting SET Value = @value WHERE UserID = @user AND Name = @name", connection))
                {
                    update.Parameters.AddWithValue("value", json);
                    update.Parameters.AddWithValue("user", userId);
                    update.Parameters.AddWithValue("name", settings.GetType().Name);
                    if (update.ExecuteNonQuery() > 0) return;
                }
                using (var insert = new NpgsqlCommand("INSERT INTO dbo.UserSetting (UserID, Name, Value) VALUES (@user, @name, @value)", connection))
                {
                    insert.Parameters.AddWithValue("value", json);
                    insert.Parameters.AddWithValue("user", userId);
                    insert.Parameters.AddWithValue("name", settings.GetType().Name);
                    insert.ExecuteNonQuery();
                }
            }
        }

        public static T Read<T>(int userId) where T : Parameters, new()
            => (T)cache.GetOrAdd((typeof(T), userId), key => { var settings = Load<T>(userId); settings.UserID = userId; return settings; });

        /// <summary>The stored object; a user without their own falls back to the shared one (user 0).</summary>
        private static T Load<T>(int userId) where T : Parameters, new()
        {
            var settings = new T();
            string json;
            using (var connection = new NpgsqlConnection(MercuryContext.ConnectionString))
            {
                connection.Open();
                using (var select = new NpgsqlCommand("SELECT Value FROM dbo.UserSetting WHERE UserID = @user AND Name = @name", connection))
                {
                    select.Parameters.AddWithValue("user", userId);
                    select.Parameters.AddWithValue("name", typeof(T).Name);
                    json = select.ExecuteScalar() as string;
                }
            }
            if (json == null)
                return userId != 0 ? Load<T>(0) : settings;
            var values = System.Text.Json.JsonSerializer.Deserialize<Dictionary<string, System.Text.Json.JsonElement>>(json);
            settings.Loading = true;
            foreach (var property in StoredProperties(typeof(T)))
                if (values.TryGetValue(property.Name, out var value))
                    property.SetValue(settings, System.Text.Json.JsonSerializer.Deserialize(value.GetRawText(), property.PropertyType));
            settings.Loading = false;
            settings.AnyPropertyChanged = false;
            return settings;
        }
    }
}
