// Stand-in for Agilx (a private library, not served here): SpecifyDateTimeKind.
using System.Collections;
using System.Reflection;

namespace Agilx.Extensions;

public static class DateTimeKindExtensions
{
    /// <summary>
    /// Re-labels every public DateTime and DateTime? property of obj with the given kind (the value is
    /// not converted) and returns obj. A collection has its items done;
    /// when recursive, nested objects are done too.
    /// </summary>
    public static T SpecifyDateTimeKind<T>(this T obj, DateTimeKind kind, bool recursive)
    {
        Specify(obj, kind, recursive, new HashSet<object>(ReferenceEqualityComparer.Instance));
        return obj;
    }

    private static void Specify(object obj, DateTimeKind kind, bool recursive, HashSet<object> seen)
    {
        if (obj is null || obj is string || obj.GetType().IsValueType || !seen.Add(obj)) return;
        if (obj is IEnumerable items)
        {
            foreach (var item in items) Specify(item, kind, recursive, seen);
            return;
        }
        foreach (var p in obj.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
        {
            if (!p.CanRead || p.GetIndexParameters().Length > 0) continue;
            var value = p.GetValue(obj);
            if (value is DateTime d)
            {
                if (p.CanWrite) p.SetValue(obj, DateTime.SpecifyKind(d, kind));
            }
            else if (recursive)
            {
                Specify(value, kind, true, seen);
            }
        }
    }
}
