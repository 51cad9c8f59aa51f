// Stand-in for the framework's NHibernate integration: the mapping of every entity, built by mapping-by-code
// (ModelMapper) from the [EntityInfo] and [EntityPropertyInfo] attributes.
// Rules: a root with subclasses is one table (per hierarchy) with the class name in discriminator column Type;
// a reference X is written through column XID and a scalar on the same column is read-only; IList<T> collections
// with KeyColumns are inverse one-to-many bags (cascading when ParentChildRelation or named by GetCollections), with
// RelationTable many-to-many bags; view entities are read-only on their view; State and ConfirmDate are columns of
// every table; Sanad.IsClosed is a formula.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq;
using System.Reflection;
using NHibernate.Cfg;
using NHibernate.Dialect;
using NHibernate.Driver;
using ISessionImplementor = NHibernate.Engine.ISessionImplementor;
using NHibernate.Mapping.ByCode;
using NHibernate.Properties;

namespace Mercury.Framework
{
    internal static class EntityMapping
    {
        private static Dictionary<string, Type> typesByName = new Dictionary<string, Type>();

        public static Type TypeOf(string entityName) => typesByName.TryGetValue(entityName, out var type) ? type : null;

        public static Configuration CreateConfiguration(string connectionString)
        {
            var types = EntityTypes();
            typesByName = types.ToDictionary(t => t.FullName);
            var mapper = new ModelMapper();
            var roots = types.Where(t => !types.Contains(t.BaseType)).ToList();
            foreach (var root in roots)
            {
                bool hierarchy = types.Any(t => t != root && root.IsAssignableFrom(t));
                Generic(nameof(MapRoot), root).Invoke(null, new object[] { mapper, hierarchy, Columns(root, types) });
            }
            foreach (var type in types.Where(t => !roots.Contains(t)))
            {
                var root = roots.First(r => r.IsAssignableFrom(type));
                Generic(nameof(MapSubclass), type).Invoke(null, new object[] { mapper, Columns(root, types) });
            }
            var configuration = new Configuration();
            configuration.DataBaseIntegration(db =>
            {
                db.Dialect<PostgreSQL83Dialect>();
                db.Driver<NpgsqlDriver>();
                db.ConnectionString = connectionString;
                db.KeywordsAutoImport = Hbm2DDLKeyWords.None;
            });
            configuration.SetProperty(NHibernate.Cfg.Environment.DefaultSchema, "dbo");
            configuration.SetProperty(NHibernate.Cfg.Environment.MaxFetchDepth, "0");
            configuration.AddMapping(mapper.CompileMappingForAllExplicitlyAddedEntities());
            configuration.AppendListeners(NHibernate.Event.ListenerType.PostLoad, new NHibernate.Event.IPostLoadEventListener[] { new LoadListener() });
            return configuration;
        }

        /// <summary>Every class with its own [EntityInfo] that derives from EntityObject and has a key.</summary>
        private static List<Type> EntityTypes()
        {
            return AppDomain.CurrentDomain.GetAssemblies().Where(a => !a.IsDynamic)
                .SelectMany(a => { try { return a.GetTypes(); } catch (ReflectionTypeLoadException e) { return e.Types.Where(t => t != null).ToArray(); } })
                .Where(t => t.IsClass && typeof(EntityObject).IsAssignableFrom(t) && !typeof(Parameters).IsAssignableFrom(t)
                    && t.GetCustomAttribute<EntityInfoAttribute>(false) is EntityInfoAttribute info && info.HasKey)
                .Distinct().ToList();
        }

        private static MethodInfo Generic(string name, params Type[] types)
            => typeof(EntityMapping).GetMethod(name, BindingFlags.NonPublic | BindingFlags.Static).MakeGenericMethod(types);

        private static EntityInfoAttribute Info(Type type) => type.GetCustomAttribute<EntityInfoAttribute>(false);

        private static bool IsView(Type root) => Info(root).View != null;

        /// <summary>The columns that references of the hierarchy write; scalars on them are read-only.</summary>
        private static HashSet<string> Columns(Type root, List<Type> types)
        {
            var columns = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            foreach (var type in types.Where(root.IsAssignableFrom))
                foreach (var property in MappedProperties(type))
                    if (IsEntity(property.PropertyType))
                        columns.Add(ReferenceColumn(property));
            return columns;
        }

        private static bool IsEntity(Type type) => typeof(EntityObject).IsAssignableFrom(type);

        private static bool IsSimple(Type type)
        {
            type = Nullable.GetUnderlyingType(type) ?? type;
            return type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(decimal) || type == typeof(DateTime) || type == typeof(byte[]) || type == typeof(Guid);
        }

        private static Type ElementType(Type type)
            => type.IsGenericType && type.GetGenericTypeDefinition() == typeof(IList<>) && IsEntity(type.GetGenericArguments()[0]) ? type.GetGenericArguments()[0] : null;

        /// <summary>The properties a class itself declares that are mapped: [EntityPropertyInfo] (or [Column]) with a public setter, not [NotMapped], not derived.</summary>
        private static IEnumerable<PropertyInfo> MappedProperties(Type type)
        {
            foreach (var property in type.GetProperties(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
            {
                var epi = property.GetCustomAttribute<EntityPropertyInfoAttribute>();
                if (epi == null && property.GetCustomAttribute<ColumnAttribute>() == null) continue;
                if (property.GetSetMethod() == null || property.GetIndexParameters().Length > 0) continue;
                if (property.IsDefined(typeof(NotMappedAttribute)) || property.IsDefined(typeof(ManyToOnePropertyAttribute))) continue;
                if (property.Name.EndsWith("Available") || epi?.Identifier == true) continue;
                if (IsSimple(property.PropertyType) || IsEntity(property.PropertyType) || ElementType(property.PropertyType) != null)
                    yield return property;
            }
        }

        private static string Quote(string column) => column == "User" ? "`User`" : column;

        private static string Column(PropertyInfo property)
        {
            var epi = property.GetCustomAttribute<EntityPropertyInfoAttribute>();
            return Quote(property.GetCustomAttribute<ColumnAttribute>()?.Name ?? epi?.Column ?? epi?.Name ?? property.Name);
        }

        private static string ReferenceColumn(PropertyInfo property)
            => Quote(property.GetCustomAttribute<EntityPropertyInfoAttribute>()?.ManyToOneColumns ?? property.Name + "ID");

        private static void MapRoot<T>(ModelMapper mapper, bool hierarchy, HashSet<string> referenceColumns) where T : class
        {
            var type = typeof(T);
            var info = Info(type);
            bool view = IsView(type);
            var id = type.GetProperties().First(p => p.GetCustomAttribute<EntityPropertyInfoAttribute>()?.Identifier == true);
            mapper.Class<T>(c =>
            {
                c.Table(view ? info.View : type.GetCustomAttribute<TableAttribute>()?.Name ?? info.Name);
                c.Lazy(false);
                c.DynamicUpdate(true);
                c.Id(id.Name, m =>
                {
                    m.Column(Column(id));
                    m.Access(typeof(EntityPropertyAccessor));
                    m.Generator(view ? Generators.Assigned : Generators.Identity);
                });
                if (view)
                {
                    c.Mutable(false);
                    c.SchemaAction(NHibernate.Mapping.ByCode.SchemaAction.None);
                }
                if (hierarchy)
                {
                    c.Discriminator(d => { d.Column("Type"); d.Length(100); });
                    c.DiscriminatorValue(type.Name);
                    if (type.GetProperty("Type")?.GetSetMethod() != null && !MappedProperties(type).Any(p => p.Name == "Type"))
                        c.Property("Type", m => { m.Column("Type"); m.Insert(false); m.Update(false); m.Access(typeof(EntityPropertyAccessor)); });
                }
                if (!view)
                {
                    c.Property("State", m => m.Access(typeof(StateAccessor)));
                    c.Property("ConfirmDate", m => m.Access(typeof(EntityPropertyAccessor)));
                }
                if (type.GetProperty("IsClosed") != null && type.GetProperty("SanadHesabSandooghdarID") != null)
                    c.Property("IsClosed", m =>
                    {
                        m.Formula("(SanadHesabSandooghdarID is not null)");
                        m.Access(typeof(EntityPropertyAccessor));
                    });
                MapMembers(c, type, hierarchy, referenceColumns);
            });
        }

        private static void MapSubclass<T>(ModelMapper mapper, HashSet<string> referenceColumns) where T : class
        {
            mapper.Subclass<T>(s =>
            {
                s.DiscriminatorValue(typeof(T).Name);
                s.Lazy(false);
                MapMembers(s, typeof(T), true, referenceColumns);
            });
        }

        private static void MapMembers<T>(IPropertyContainerMapper<T> container, Type type, bool hierarchy, HashSet<string> referenceColumns) where T : class
        {
            bool view = IsView(RootOf(type));
            foreach (var property in MappedProperties(type))
            {
                var epi = property.GetCustomAttribute<EntityPropertyInfoAttribute>();
                if (property.Name == "Type" && hierarchy)
                {
                    container.Property(property.Name, m => { m.Column("Type"); m.Insert(false); m.Update(false); m.Access(typeof(EntityPropertyAccessor)); });
                }
                else if (IsEntity(property.PropertyType))
                {
                    Generic(nameof(MapReference), typeof(T), property.PropertyType).Invoke(null, new object[] { container, property });
                }
                else if (ElementType(property.PropertyType) is Type element)
                {
                    if (epi?.ManyToMany == true || epi?.RelationTable != null)
                        Generic(nameof(MapManyToMany), typeof(T), element).Invoke(null, new object[] { container, property, epi });
                    else if (epi?.KeyColumns != null)
                        Generic(nameof(MapOneToMany), typeof(T), element).Invoke(null, new object[] { container, property, epi, IsView(RootOf(element)) });
                }
                else
                {
                    string column = Column(property);
                    bool readOnly = referenceColumns.Contains(column) || view;
                    var simple = Nullable.GetUnderlyingType(property.PropertyType) ?? property.PropertyType;
                    container.Property(property.Name, m =>
                    {
                        m.Column(column);
                        m.Access(typeof(EntityPropertyAccessor));
                        if (simple == typeof(decimal)) { m.Precision(19); m.Scale(5); }
                        if (simple == typeof(string)) m.Length(4000);
                        if (simple == typeof(byte[])) m.Type(NHibernate.NHibernateUtil.BinaryBlob);
                        if (readOnly) { m.Insert(false); m.Update(false); }
                    });
                }
            }
        }

        private static Type RootOf(Type type)
        {
            while (type.BaseType != null && Info(type.BaseType) != null && typeof(EntityObject).IsAssignableFrom(type.BaseType))
                type = type.BaseType;
            return type;
        }

        private static void MapReference<T, TProperty>(IPropertyContainerMapper<T> container, PropertyInfo property) where T : class where TProperty : class
        {
            var epi = property.GetCustomAttribute<EntityPropertyInfoAttribute>();
            container.ManyToOne<TProperty>(property.Name, m =>
            {
                m.Column(ReferenceColumn(property));
                m.Access(typeof(EntityPropertyAccessor));
                m.Lazy(LazyRelation.NoLazy);
                m.Fetch(FetchKind.Select);
                m.NotFound(NotFoundMode.Ignore);
                if (epi?.OwnerRelation == true) m.Cascade(Cascade.Persist);
                if (IsView(RootOf(property.DeclaringType))) { m.Insert(false); m.Update(false); }
            });
        }

        private static void MapOneToMany<T, TElement>(IPropertyContainerMapper<T> container, PropertyInfo property, EntityPropertyInfoAttribute epi, bool toView) where T : class
        {
            container.Bag<TElement>(property.Name, m =>
            {
                m.Key(k => k.Column(epi.KeyColumns));
                m.Inverse(true);
                m.Access(typeof(EntityPropertyAccessor));
                m.Lazy(toView ? CollectionLazy.Lazy : CollectionLazy.NoLazy);
                m.Fetch(CollectionFetchMode.Select);
                if ((epi.ParentChildRelation || NamedByGetCollections(typeof(T), property)) && !toView) m.Cascade(Cascade.All | Cascade.DeleteOrphans);
                if (toView) m.Mutable(false);
            }, r => r.OneToMany());
        }

        /// <summary>Whether a new entity's GetCollections names the collection: the framework saves those with the entity.</summary>
        private static bool NamedByGetCollections(Type type, PropertyInfo property)
        {
            if (type.IsAbstract || type.GetMethod(nameof(EntityObject.GetCollections)).DeclaringType == typeof(EntityObject)) return false;
            var entity = (EntityObject)Activator.CreateInstance(type);
            var named = entity.GetCollections();
            var collection = property.GetValue(entity);
            return collection != null && named.Any(c => ReferenceEquals(c, collection));
        }

        private static void MapManyToMany<T, TElement>(IPropertyContainerMapper<T> container, PropertyInfo property, EntityPropertyInfoAttribute epi) where T : class
        {
            container.Bag<TElement>(property.Name, m =>
            {
                m.Table(epi.RelationTable);
                m.Key(k => k.Column(epi.KeyColumns));
                m.Access(typeof(EntityPropertyAccessor));
                m.Lazy(CollectionLazy.NoLazy);
                m.Fetch(CollectionFetchMode.Select);
            }, r => r.ManyToMany(mm => mm.Column(epi.ManyToManyColumns)));
        }
    }

    /// <summary>
    /// Reads and writes a mapped property through the declaration that carries its mapping attributes, so a property
    /// that a subclass re-declares without override does not take its place; a property without a setter (a formula) ignores writes.
    /// </summary>
    public sealed class EntityPropertyAccessor : IPropertyAccessor
    {
        public bool CanAccessThroughReflectionOptimizer => false;

        private static PropertyInfo Find(Type type, string name)
        {
            PropertyInfo last = null;
            for (var t = type; t != null; t = t.BaseType)
            {
                var declared = t.GetProperty(name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly);
                if (declared == null) continue;
                if (declared.IsDefined(typeof(EntityPropertyInfoAttribute)) || declared.IsDefined(typeof(ColumnAttribute)))
                    return declared;
                last = declared;
            }
            return last ?? throw new NHibernate.PropertyNotFoundException(type, name);
        }

        public IGetter GetGetter(Type theClass, string propertyName) => new Accessor(Find(theClass, propertyName));

        public ISetter GetSetter(Type theClass, string propertyName) => new Accessor(Find(theClass, propertyName));

        private sealed class Accessor : IGetter, ISetter
        {
            private readonly PropertyInfo property;
            public Accessor(PropertyInfo property) { this.property = property; }
            public Type ReturnType => property.PropertyType;
            public string PropertyName => property.Name;
            public MethodInfo Method => property.GetGetMethod(true);
            public object Get(object target) => property.GetValue(target);
            public object GetForInsert(object owner, IDictionary mergeMap, ISessionImplementor session) => Get(owner);
            public void Set(object target, object value)
            {
                if (property.CanWrite)
                    property.SetValue(target, value);
            }
        }
    }

    /// <summary>
    /// The State column: a row is inserted as New and keeps its stored value while the entity is only Unchanged or
    /// Modified in memory; an explicit state (Abtal, Update, ...) is written as it is. Read back, New and Modified
    /// become Unchanged in memory.
    /// </summary>
    public sealed class StateAccessor : IPropertyAccessor, IGetter, ISetter
    {
        public bool CanAccessThroughReflectionOptimizer => false;
        public IGetter GetGetter(Type theClass, string propertyName) => this;
        public ISetter GetSetter(Type theClass, string propertyName) => this;
        public Type ReturnType => typeof(EntityState?);
        public string PropertyName => "State";
        public MethodInfo Method => null;

        public object Get(object target)
        {
            var entity = (EntityObject)target;
            return EntityObject.IsTracking(entity.State) ? entity.StoredState ?? EntityState.New : entity.State;
        }

        public object GetForInsert(object owner, IDictionary mergeMap, ISessionImplementor session)
        {
            var entity = (EntityObject)owner;
            return EntityObject.IsTracking(entity.State) ? EntityState.New : entity.State;
        }

        public void Set(object target, object value)
        {
            var entity = (EntityObject)target;
            var state = (EntityState?)value;
            entity.StoredState = state;
            entity.State = EntityObject.IsTracking(state) ? EntityState.Unchanged : state;
        }
    }
}
