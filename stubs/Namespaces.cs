// Stand-in: framework namespaces that the business layer names only in `using` lines.
namespace Mercury { public static class NamespaceMarker { } }
namespace Mercury.Database { public static class NamespaceMarker { } }
namespace Mercury.Modeling { public static class NamespaceMarker { } }
namespace Mercury.Operational { public static class NamespaceMarker { } }
namespace Mercury.Json.Serialization { public static class NamespaceMarker { } }
namespace Mercury.Framework.UI { public static class NamespaceMarker { } }
namespace Mercury.Framework.OPath { public static class NamespaceMarker { } }
namespace Mercury.Framework.OPath.Operators { public static class NamespaceMarker { } }
namespace Mercury.Framework.OPath.Operands { public static class NamespaceMarker { } }
namespace Mercury.Framework.OPath.Objects { public static class NamespaceMarker { } }
namespace Mercury.Framework.NHibernateIntegration { public static class NamespaceMarker { } }
namespace Mercury.Framework.NHibernateIntegration.Linq { public static class NamespaceMarker { } }
namespace Mercury.Framework.Json { public static class NamespaceMarker { } }
namespace Mercury.Framework.DBO { public static class NamespaceMarker { } }
namespace Mercury.Framework.Server { public static class NamespaceMarker { } }
namespace Mercury.Framework.Interfaces { public static class NamespaceMarker { } }
namespace Mercury.Framework.Expressions { public static class NamespaceMarker { } }
namespace Commons.Utils { public static class NamespaceMarker { } }
namespace Commons.Collections { public static class NamespaceMarker { } }
namespace Commons.Workflow { public static class NamespaceMarker { } }
namespace Commons.Tree { public static class NamespaceMarker { } }
namespace Commons.General.Models { public static class NamespaceMarker { } }
namespace Commons.DomainNotification { public static class NamespaceMarker { } }
namespace Commons.Database.Query { public static class NamespaceMarker { } }
namespace Commons.Foundation.SMS { public static class NamespaceMarker { } }
namespace Commons.Reactive.ObserverProviders { public static class NamespaceMarker { } }

namespace Mercury.Json
{
    /// <summary>Stand-in: the business layer only declares a field of this type.</summary>
    public class SerializationUtil { }

    /// <summary>Stand-in: target of a `using static`; no member is used.</summary>
    public static class SimpleJsonUtil { }
}
