// Stand-in for Agilx (a private library, not served here): SpecifyDateTimeKind.
using System.Reflection;

namespace Agilx.Extensions;

public static class DateTimeKindExtensions
{
    /// <summary>
    /// Re-labels every public DateTime and DateTime? property of obj with the given kind (the value is
    /// not converted) and returns obj.
    /// </summary>
    public static T SpecifyDateTimeKind<T>(this T obj, DateTimeKind kind, bool recursive)
    {
        foreach (var p in obj.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
        {
            if (!p.CanRead || p.GetIndexParameters().Length > 0) continue;
            if (p.GetValue(obj) is DateTime d && p.CanWrite) p.SetValue(obj, DateTime.SpecifyKind(d, kind));
        }
        return obj;
    }
}
