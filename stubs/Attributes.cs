// Stand-in for the framework's metadata attributes and enums (Mercury.Framework, Commons.Foundation,
// Jetbrains.Annotations): only the members that the business layer applies or reads.
using System;

namespace Mercury.Framework
{
    public enum InheritanceModel { TPH, Subclass, TablePerSubclass, JoinedSubclass }

    /// <summary>Entity lifecycle state; stored as an int column, so the numbers are fixed.</summary>
    public enum EntityState
    {
        Unspecified = 0, New = 1, Added = 2, Unchanged = 3, Modified = 4, Update = 5, Saved = 6, Persistent = 7,
        PersistentUpdated = 8, Confirmed = 9, Deleted = 10, Removed = 11, Detached = 12, Abtal = 13, Cancelled = 14
    }

    public enum CommandContext { Default, Business, ClientSide, Form, Foundation, Management, ModuleRecords, Persistence, Sanad, ServerSide }
    public enum CommandPreAction { None, Save, Validate, ValidateName, Confirm, ConfirmAndSave }
    public enum CommandPostAction { None, ExecuteChildNode }

    [AttributeUsage(AttributeTargets.Class, Inherited = false)]
    public class EntityInfoAttribute : Attribute
    {
        public string Name { get; set; }
        public string View { get; set; }
        public string System { get; set; }
        public bool HasKey { get; set; } = true;
        public InheritanceModel InheritanceModel { get; set; }
    }

    [AttributeUsage(AttributeTargets.Property)]
    public class EntityPropertyInfoAttribute : Attribute
    {
        public string Name { get; set; }
        public string Column { get; set; }
        public bool Identifier { get; set; }
        public bool IsCodeProperty { get; set; }
        public bool IsEventTarget { get; set; }
        public bool IsForeignKeyProperty { get; set; }
        public bool IsTitleProperty { get; set; }
        public string KeyColumns { get; set; }
        public bool ManyToMany { get; set; }
        public string ManyToManyColumns { get; set; }
        public string ManyToOneColumns { get; set; }
        public bool OwnerRelation { get; set; }
        public bool ParentChildRelation { get; set; }
        public string RelationTable { get; set; }
        public Type Type { get; set; }
    }

    [AttributeUsage(AttributeTargets.Property)]
    public class ManyToOnePropertyAttribute : Attribute
    {
        public ManyToOnePropertyAttribute(string relationProperty, string targetProperty)
        {
            RelationProperty = relationProperty;
            TargetProperty = targetProperty;
        }
        public string RelationProperty { get; }
        public string TargetProperty { get; }
    }

    [AttributeUsage(AttributeTargets.Method)]
    public class FetchPathAttribute : Attribute { }

    [AttributeUsage(AttributeTargets.Method)]
    public class CommandAttribute : Attribute
    {
        public CommandAttribute() { }
        public CommandAttribute(CommandContext context) { Context = context; }
        public CommandContext Context { get; }
        public string ChildNodeName { get; set; }
        public bool ConfirmReturnValue { get; set; }
        public CommandPostAction PostAction { get; set; }
        public CommandPreAction PreAction { get; set; }
        public bool ReactiveEnabled { get; set; }
        public bool ReplaceSave { get; set; }
        public bool SaveReturnValue { get; set; }
    }
}

namespace Commons.Foundation
{
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Enum | AttributeTargets.Class | AttributeTargets.Property)]
    public class NamedAttribute : Attribute
    {
        public NamedAttribute(string name) { Name = name; }
        public string Name { get; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class LocalizerAttribute : Attribute
    {
        public LocalizerAttribute(Type type) { Type = type; }
        public Type Type { get; }
    }
}

namespace Jetbrains.Annotations
{
    /// <summary>
    /// Here the attribute is allowed on constructors and methods only. JetBrains.Annotations also
    /// allows it on properties and delegates.
    /// </summary>
    [AttributeUsage(AttributeTargets.Constructor | AttributeTargets.Method)]
    public sealed class StringFormatMethodAttribute : Attribute
    {
        public StringFormatMethodAttribute(string formatParameterName) { FormatParameterName = formatParameterName; }
        public string FormatParameterName { get; }
    }
}
