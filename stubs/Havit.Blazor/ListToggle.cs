// Stand-in for Havit.Blazor (not served here): how the multi-value inputs change their List value.
namespace Havit.Blazor.Components.Web.Bootstrap;

internal static class ListToggle
{
    /// <summary>A copy of the list with the value added or removed; values the caller's list holds for others are kept.</summary>
    public static List<T> Toggle<T>(List<T> list, T value, bool on)
    {
        var result = list is null ? new List<T>() : new List<T>(list);
        result.RemoveAll(v => EqualityComparer<T>.Default.Equals(v, value));
        if (on) result.Add(value);
        return result;
    }
}
