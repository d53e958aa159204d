// Stand-in for Agilx (a private library, not served here): Enum<TEnum>.ToFriendlyListUsingDisplay.
using System.ComponentModel.DataAnnotations;
using System.Reflection;

namespace Agilx.Extensions;

/// <summary>One enum member: its numeric value and its display name.</summary>
public class EnumDisplayItem
{
    public int Value { get; set; }
    public string Name { get; set; }
}

public static class Enum<TEnum> where TEnum : struct, System.Enum
{
    /// <summary>Every member in value order, named by its [Display(Name)] or else by the member name.</summary>
    public static IEnumerable<EnumDisplayItem> ToFriendlyListUsingDisplay =>
        System.Enum.GetValues<TEnum>().Select(v => new EnumDisplayItem
        {
            Value = Convert.ToInt32(v),
            Name = typeof(TEnum).GetField(v.ToString())?.GetCustomAttribute<DisplayAttribute>()?.GetName() ?? v.ToString(),
        }).ToList();
}
