// Stand-in for Mercury.Framework's entity base (EntityObject, IEntityObject, IEntityWithEvents, Parameters,
// User, UserSetting, the event helpers and DisablePropertyChanged): change notification and recalculation,
// the error store and validation, and the save/confirm/delete pipeline with the entity's hooks.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;

namespace Mercury.Framework
{
    public interface IEntityObject
    {
        int ID { get; set; }
        string Title { get; }
        string Identifier { get; }
        void Validate();
    }

    public interface IEntityWithEvents
    {
        Dictionary<string, LambdaExpression> GetEventsConditions();
    }

    public class NonRaisableEventItem
    {
        public NonRaisableEventItem(string targetState, string propertyName, string[] requiredValues)
        {
            TargetState = targetState;
            PropertyName = propertyName;
            RequiredValues = requiredValues;
        }
        public string TargetState { get; }
        public string PropertyName { get; }
        public string[] RequiredValues { get; }
    }

    public class NonRaisableEvent
    {
        public NonRaisableEvent(string joinOperator) { JoinOperator = joinOperator; }
        public string JoinOperator { get; }
        public List<NonRaisableEventItem> Items { get; } = new List<NonRaisableEventItem>();
        public void AddItem(NonRaisableEventItem item) => Items.Add(item);
    }

    /// <summary>Runs an action with the property-change pipeline (events, hooks, recalculation) switched off on this thread.</summary>
    public static class DisablePropertyChanged
    {
        [ThreadStatic] internal static int Depth;

        public static void Run(Action action)
        {
            Depth++;
            try { action(); }
            finally { Depth--; }
        }
    }

    public abstract class EntityObject : IEntityObject, INotifyPropertyChanged
    {
        public const string RequiredError = "اجباری است";

        /// <summary>When true, reference setters leave the XxxID key as it is.</summary>
        public static bool ForeignKeyInsertUpdate { get; set; }

        /// <summary>Working date that seeds new documents' dates when set.</summary>
        public static DateTime? DefaultDate { get; set; }

        protected Dictionary<string, string> propertyErrors = new Dictionary<string, string>();

        /// <summary>Set by the persistence layer while NHibernate fills the entity, so loading triggers no recalculation.</summary>
        internal bool Loading;

        public event PropertyChangedEventHandler PropertyChanged;

        public virtual int ID { get; set; }
        /// <summary>
        /// The object's state. In memory a saved or loaded entity is Unchanged; the State column records how its row
        /// was written (New when inserted), unless a state such as Abtal or Update is set explicitly.
        /// </summary>
        public virtual EntityState? State { get; set; }

        /// <summary>The State column's value as last read or written.</summary>
        internal EntityState? StoredState;

        internal static bool IsTracking(EntityState? state)
            => state == null || state == EntityState.New || state == EntityState.Unchanged || state == EntityState.Modified;
        public virtual DateTime? ConfirmDate { get; set; }
        public virtual bool AnyPropertyChanged { get; set; }
        public virtual bool DisableCalculateProperties { get; set; }
        public virtual EntityObject SisterEntity { get; set; }

        public virtual string Identifier => ID.ToString();
        public virtual string Title => ValueOf(epi => epi.IsTitleProperty)?.ToString() ?? Identifier;
        public virtual string PartialTitle => Title;
        public virtual string CodeValue => ValueOf(epi => epi.IsCodeProperty)?.ToString();
        public virtual string ConfirmDateString => ConfirmDate?.ToString("yyyy/MM/dd HH:mm:ss");
        public virtual string CloseDateString => null;
        public virtual bool IsValid => propertyErrors.Count == 0;
        public virtual IDictionary<string, string> PropertyErrors => propertyErrors;
        public virtual string AllErrors => string.Join(Environment.NewLine, propertyErrors.Select(pair => pair.Key + ": " + pair.Value));

        protected NHibernate.ISession Session => MercuryContext.CurrentSession;

        private object ValueOf(Func<EntityPropertyInfoAttribute, bool> marker)
        {
            var property = GetType().GetProperties().FirstOrDefault(p => p.GetIndexParameters().Length == 0
                && p.GetCustomAttributes<EntityPropertyInfoAttribute>().Any(marker));
            return property?.GetValue(this);
        }

        #region change notification and recalculation

        /// <summary>
        /// Called by every mapped setter: raises PropertyChanged, marks the entity changed, runs the
        /// OnPropertyChanged(name) hook and the recalculation. Returns false when nothing changed.
        /// </summary>
        protected virtual bool OnPropertyChanged(string name, object oldValue, object value)
        {
            if (Loading || DisablePropertyChanged.Depth > 0 || Equals(oldValue, value))
                return false;
            AnyPropertyChanged = true;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
            OnPropertyChanged(name);
            if (!DisableCalculateProperties)
                CallCalculateProperties(name);
            return true;
        }

        /// <summary>Per-entity reaction hook after a change.</summary>
        public virtual void OnPropertyChanged(string name) { }

        protected virtual void OnCollectionChanged(string name, IEnumerable collection)
        {
            if (Loading || DisablePropertyChanged.Depth > 0)
                return;
            AnyPropertyChanged = true;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
            if (!DisableCalculateProperties)
                CallCalculateProperties(name);
        }

        protected virtual void CalculateProperties(string changedPropertyName) { }

        protected virtual void CalculatePropertiesPartial(string changedPropertyName) { }

        public virtual void CallCalculateProperties(params string[] propertyNames)
        {
            foreach (var name in propertyNames)
            {
                CalculateProperties(name);
                CalculatePropertiesPartial(name);
            }
        }

        protected static decimal Round(decimal value) => Math.Round(value);

        protected void UpdateCollectionReferenceToParent<T>(IList<T> collection, int index, string parentPropertyName)
        {
            object item = collection[index];
            var property = item.GetType().GetProperties()
                .Where(p => p.Name == parentPropertyName && p.CanWrite && p.PropertyType.IsInstanceOfType(this))
                .OrderByDescending(p => Depth(p.DeclaringType)).FirstOrDefault();
            property?.SetValue(item, this);
        }

        private static int Depth(Type type)
        {
            int depth = 0;
            for (; type != null; type = type.BaseType) depth++;
            return depth;
        }

        protected virtual void OnRelatedEntityChanged(EntityObject entity)
        {
            if (entity != null && MercuryContext.Persistence)
                SessionHandler.Run(s => s.SaveOrUpdate(entity));
        }

        protected virtual void OnRelatedEntityEvicted(EntityObject entity) { }

        public virtual void Initialize() { }

        public virtual void AfterCreation() { }

        #endregion

        #region errors and validation

        public virtual void SetPropertyError(string propertyName, string error)
        {
            if (error == null)
                propertyErrors.Remove(propertyName);
            else
                propertyErrors[propertyName] = error;
        }

        /// <summary>Clears the property's error.</summary>
        public virtual void SetPropertyError(string propertyName) => SetPropertyError(propertyName, (string)null);

        /// <summary>A rule: sets its error when it holds, and otherwise clears the property's error only if it is this one.</summary>
        public virtual void SetPropertyError(string propertyName, Func<bool> hasError, string error)
        {
            if (hasError())
                SetPropertyError(propertyName, error);
            else if (propertyErrors.TryGetValue(propertyName, out var current) && current == error)
                SetPropertyError(propertyName, (string)null);
        }

        /// <summary>A missing value is an error; a value present clears any earlier error on the property.</summary>
        private void SetRequired(string propertyName, bool missing) => SetPropertyError(propertyName, missing ? RequiredError : null);

        protected void Validate_String(string propertyName, string value) => SetRequired(propertyName, string.IsNullOrWhiteSpace(value));
        protected void Validate_DateTime(string propertyName, DateTime? value) => SetRequired(propertyName, value == null);
        protected void Validate_Decimal(string propertyName, decimal? value) => SetRequired(propertyName, value == null || value == 0);
        protected void Validate_Entity(string propertyName, object value) => SetRequired(propertyName, value == null);
        protected void Validate_Enum(string propertyName, object value) => SetRequired(propertyName, value == null);
        protected void Validate_Integer(string propertyName, int? value) => SetRequired(propertyName, value == null || value == 0);

        /// <summary>The [Required] properties other than the key must have a value.</summary>
        public virtual void Validate()
        {
            foreach (var property in GetType().GetProperties())
                if (property.GetIndexParameters().Length == 0 && property.IsDefined(typeof(RequiredAttribute), true)
                    && property.GetCustomAttribute<EntityPropertyInfoAttribute>() is EntityPropertyInfoAttribute epi && !epi.Identifier)
                {
                    var value = property.GetValue(this);
                    if (value == null || value is string text && text.Trim() == "")
                        SetRequired(epi.Name ?? property.Name, true);
                }
        }

        public virtual void Validate(string property) => Validate();

        /// <summary>Validates each child and shows the children's errors under the collection's name.</summary>
        protected virtual void Validate(string propertyName, IEnumerable children)
        {
            var errors = new List<string>();
            if (children != null)
                foreach (var child in children.OfType<EntityObject>())
                {
                    child.Validate();
                    child.CustomValidate();
                    if (!child.IsValid)
                        errors.Add(child.AllErrors);
                }
            SetPropertyError(propertyName, errors.Count == 0 ? null : string.Join(Environment.NewLine, errors));
        }

        public virtual void CustomValidate() { }

        public virtual void ValidateSemantics() { }

        #endregion

        #region lifecycle

        public virtual void BeforePersist() { }
        public virtual void BeforeInsert() { }
        public virtual void BeforeSave() { }
        public virtual void AfterSave() { }
        public virtual void BeforeConfirm() { }
        public virtual void AfterConfirm() { }
        public virtual void BeforeDelete() { }
        protected virtual void AfterLoad() { }

        internal void RunAfterLoad() => AfterLoad();

        /// <summary>Saves the entity in one unit of work; an entity with errors is refused with a ValidationException.</summary>
        public virtual void Save() => Persist(confirm: false);

        /// <summary>Validates and saves the entity as confirmed, with BeforeConfirm before it and AfterConfirm after it.</summary>
        public virtual void Confirm() => Persist(confirm: true);

        private void Persist(bool confirm)
        {
            Validate();
            CustomValidate();
            ValidateSemantics();
            if (!IsValid)
                throw new ValidationException(AllErrors);
            if (this is Parameters settings)
            {
                BeforePersist();
                BeforeSave();
                ParameterStore.Write(settings, settings.UserID ?? 0);
                AfterSave();
                return;
            }
            using (var handler = new SessionHandler())
            {
                handler.Run(() =>
                {
                    BeforePersist();
                    BeforeSave();
                    if (confirm)
                    {
                        BeforeConfirm();
                        ConfirmDate = MercuryContext.Now;
                    }
                    if (ID == 0)
                        BeforeInsert();
                    if (MercuryContext.Persistence)
                        handler.Session.SaveOrUpdate(this);
                    if (IsTracking(State))
                    {
                        StoredState = StoredState ?? EntityState.New;
                        State = EntityState.Unchanged;
                    }
                    AnyPropertyChanged = false;
                    AfterSave();
                    if (confirm)
                        AfterConfirm();
                });
            }
        }

        public virtual void Delete()
        {
            using (var handler = new SessionHandler())
                handler.Run(() =>
                {
                    BeforeDelete();
                    if (MercuryContext.Persistence)
                        handler.Session.Delete(this);
                });
        }

        #endregion

        #region events and collections

        public virtual IList GetAllEvents() => new ArrayList();
        public virtual Dictionary<string, Type> EventsRelatedEntity => new Dictionary<string, Type>();
        public virtual NonRaisableEvent GetNonRaisableEventReason(string eventName) => null;
        public virtual void RaiseEvent(string eventName) => CallEventBusiness(eventName);
        public virtual void CallEventBusiness(string eventName) { }
        public virtual List<IEnumerable> GetCollections() => new List<IEnumerable>();
        public virtual Commons.Foundation.TList<string, IEnumerable> GetPreviewLists() => new Commons.Foundation.TList<string, IEnumerable>();

        #endregion
    }

    /// <summary>Base of the keyless settings and states singletons; stored by SessionExtensions.SaveSettings/SaveStates/SaveUserSettings.</summary>
    public abstract class Parameters : EntityObject
    {
        /// <summary>The user the object was read for, or else first stored for; Save() stores it there (0: shared).</summary>
        internal int? UserID;
    }

    /// <summary>The framework's login user.</summary>
    [EntityInfo(Name = "Users")]
    public class User : EntityObject
    {
        [EntityPropertyInfo(Name = "ID", Identifier = true)]
        public override int ID { get; set; }

        [EntityPropertyInfo(Name = "Name", IsTitleProperty = true)]
        [Required]
        public virtual string Name { get; set; }

        [EntityPropertyInfo(Name = "Password")]
        public virtual string Password { get; set; }
    }

    /// <summary>A stored settings set: per user when UserID is set. Value holds the settings as JSON.</summary>
    [EntityInfo(Name = "UserSetting")]
    public class UserSetting : EntityObject
    {
        [EntityPropertyInfo(Name = "ID", Identifier = true)]
        public override int ID { get; set; }

        [EntityPropertyInfo(Name = "UserID")]
        public virtual int UserID { get; set; }

        [EntityPropertyInfo(Name = "Name")]
        public virtual string Name { get; set; }

        [EntityPropertyInfo(Name = "Value")]
        public virtual string Value { get; set; }
    }
}
