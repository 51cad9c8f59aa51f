// Stand-in for the framework's label localizers (Commons.Foundation.Localizer, Mercury.Framework's
// LocalizationExtensions) and its Jalali date helper (PersianDateUtil).
using System;
using System.Collections.Concurrent;
using System.Globalization;
using System.Linq;

namespace Commons.Foundation
{
    /// <summary>Base of the per-entity label localizers; an unknown key or language gets the key itself.</summary>
    public class Localizer
    {
        public const string DefaultLanguage = "fa";

        public virtual string GetLocal(string language, string text) => text;

        private static readonly ConcurrentDictionary<Type, Localizer> byType = new ConcurrentDictionary<Type, Localizer>();

        /// <summary>The localizer bound to a type with [Localizer(typeof(type))], searched in the type's assembly; null when none is.</summary>
        public static Localizer For(Type type)
        {
            return byType.GetOrAdd(type, t =>
            {
                var localizerType = t.Assembly.GetTypes().FirstOrDefault(c => typeof(Localizer).IsAssignableFrom(c)
                    && c.GetCustomAttributes(typeof(LocalizerAttribute), false).Cast<LocalizerAttribute>().Any(a => a.Type == t));
                return localizerType == null ? null : (Localizer)Activator.CreateInstance(localizerType);
            });
        }
    }

    public static class PersianDateUtil
    {
        private static readonly PersianCalendar calendar = new PersianCalendar();

        /// <summary>"1402/01/01" (or 1402/1/1) to the Gregorian date.</summary>
        public static DateTime GetDate(string persianDate)
        {
            var parts = persianDate.Trim().Split('/', '-');
            return calendar.ToDateTime(int.Parse(parts[0]), int.Parse(parts[1]), int.Parse(parts[2]), 0, 0, 0, 0);
        }

        /// <summary>The Jalali date as yyyy/MM/dd, with the time of day after it when withTime is set.</summary>
        public static string GetPersianDate(DateTime date, bool withTime, bool padded)
        {
            string format = padded ? "{0:0000}/{1:00}/{2:00}" : "{0}/{1}/{2}";
            string text = string.Format(format, calendar.GetYear(date), calendar.GetMonth(date), calendar.GetDayOfMonth(date));
            return withTime ? text + " " + date.ToString("HH:mm:ss", CultureInfo.InvariantCulture) : text;
        }
    }
}

namespace Mercury.Framework
{
    using Commons.Foundation;

    public static class LocalizationExtensions
    {
        /// <summary>
        /// The label of a key through the localizer of the type that localizerName names ("NoeFaaliyatLocalization"
        /// is the localizer of NoeFaaliyat); language null is the current language.
        /// </summary>
        public static string LocalizeForType(string localizerName, string text, string language)
        {
            string typeName = localizerName.EndsWith("Localization") ? localizerName.Substring(0, localizerName.Length - "Localization".Length) : localizerName;
            var type = AppDomain.CurrentDomain.GetAssemblies().Where(a => !a.IsDynamic)
                .SelectMany(a => { try { return a.GetTypes(); } catch (System.Reflection.ReflectionTypeLoadException e) { return e.Types.Where(t => t != null).ToArray(); } })
                .FirstOrDefault(t => t.Name == typeName && Localizer.For(t) != null);
            var localizer = type == null ? new Localizer() : Localizer.For(type);
            return localizer.GetLocal(language ?? Localizer.DefaultLanguage, text);
        }
    }
}
