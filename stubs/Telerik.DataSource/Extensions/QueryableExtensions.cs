// Stand-in for Telerik.DataSource (commercial, not served here): filtering, sorting, paging and sums in memory.
using System.Globalization;
using System.Reflection;
using System.Text.Json;

namespace Telerik.DataSource.Extensions;

public static class QueryableExtensions
{
    public static DataSourceResult ToDataSourceResult<T>(this IEnumerable<T> source, DataSourceRequest request)
    {
        request ??= new DataSourceRequest();
        var rows = (source ?? []).Where(x => request.Filters?.All(f => Matches(x, f)) ?? true).ToList();

        IOrderedEnumerable<T> ordered = null;
        foreach (var sort in request.Sorts ?? [])
        {
            Func<T, object> key = x => Read(x, sort.Member);
            var desc = sort.SortDirection == ListSortDirection.Descending;
            ordered = ordered == null
                ? (desc ? rows.OrderByDescending(key, Comparer<object>.Default) : rows.OrderBy(key, Comparer<object>.Default))
                : (desc ? ordered.ThenByDescending(key, Comparer<object>.Default) : ordered.ThenBy(key, Comparer<object>.Default));
        }
        IEnumerable<T> page = ordered ?? (IEnumerable<T>)rows;
        if (request.PageSize > 0)
            page = page.Skip((Math.Max(request.Page, 1) - 1) * request.PageSize).Take(request.PageSize);

        return new DataSourceResult
        {
            Data = page.ToList(),
            Total = rows.Count,
            AggregateResults = (request.Aggregates ?? []).Select(a => new AggregateResult
            {
                Member = a.Member,
                Function = a.Function,
                Value = rows.Select(x => Read(x, a.Member)).Where(v => v != null).Sum(v => Convert.ToDecimal(v, CultureInfo.InvariantCulture))
            }).ToList()
        };
    }

    public static DataSourceResult ToDataSourceResult<T>(this IQueryable<T> source, DataSourceRequest request)
        => ((IEnumerable<T>)source).ToDataSourceResult(request);

    public static Task<DataSourceResult> ToDataSourceResultAsync<T>(this IEnumerable<T> source, DataSourceRequest request)
        => Task.FromResult(source.ToDataSourceResult(request));

    public static Task<DataSourceResult> ToDataSourceResultAsync<T>(this IQueryable<T> source, DataSourceRequest request)
        => Task.FromResult(source.ToDataSourceResult(request));

    static bool Matches(object item, IFilterDescriptor filter) => filter switch
    {
        CompositeFilterDescriptor c when c.LogicalOperator == FilterCompositionLogicalOperator.Or
            => c.FilterDescriptors.Count == 0 || c.FilterDescriptors.Any(f => Matches(item, f)),
        CompositeFilterDescriptor c => c.FilterDescriptors.All(f => Matches(item, f)),
        FilterDescriptor f => f.Operator switch
        {
            FilterOperator.Contains => Read(item, f.Member)?.ToString()?.Contains(Text(f.Value) ?? "", StringComparison.OrdinalIgnoreCase) ?? false,
            FilterOperator.IsNotEqualTo => !Same(Read(item, f.Member), f.Value),
            _ => Same(Read(item, f.Member), f.Value),
        },
        _ => true
    };

    static bool Same(object actual, object wanted)
    {
        var text = Text(wanted);
        if (actual == null || text == null) return actual == null && text == null;
        if (actual is string s) return string.Equals(s, text, StringComparison.OrdinalIgnoreCase);
        var type = actual.GetType();
        object parsed;
        try
        {
            parsed = type.IsEnum ? Enum.Parse(type, text, true)
                : type == typeof(Guid) ? Guid.Parse(text)
                : type == typeof(DateTime) ? DateTime.Parse(text, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind)
                : Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
        }
        catch (Exception e) when (e is FormatException or InvalidCastException or OverflowException or ArgumentException)
        {
            return false;
        }
        return actual.Equals(parsed);
    }

    /// <summary>A filter value as text; values read back from JSON arrive as JsonElement.</summary>
    static string Text(object value) => value switch
    {
        null => null,
        JsonElement { ValueKind: JsonValueKind.Null or JsonValueKind.Undefined } => null,
        JsonElement { ValueKind: JsonValueKind.String } e => e.GetString(),
        JsonElement e => e.GetRawText(),
        IFormattable f => f.ToString(null, CultureInfo.InvariantCulture),
        _ => value.ToString()
    };

    /// <summary>Reads a (possibly dotted) property path by name, ignoring case.</summary>
    internal static object Read(object item, string member)
    {
        foreach (var name in (member ?? "").Split('.', StringSplitOptions.RemoveEmptyEntries))
        {
            if (item == null) return null;
            var prop = item.GetType().GetProperty(name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
            item = prop?.GetValue(item);
        }
        return item;
    }
}
