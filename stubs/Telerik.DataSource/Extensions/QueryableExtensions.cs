// Stand-in for Telerik.DataSource (commercial, not served here): sorting, paging and sums in memory.
using System.Globalization;
using System.Reflection;

namespace Telerik.DataSource.Extensions;

public static class QueryableExtensions
{
    /// <summary>
    /// This ignores request.Filters and any grouping, so every row is sorted, counted and summed;
    /// Telerik's ToDataSourceResult applies filters before paging, totals and aggregates.
    /// </summary>
    public static DataSourceResult ToDataSourceResult<T>(this IEnumerable<T> source, DataSourceRequest request)
    {
        request ??= new DataSourceRequest();
        var rows = (source ?? []).ToList();

        IOrderedEnumerable<T> ordered = null;
        foreach (var sort in request.Sorts ?? [])
        {
            Func<T, object> key = x => Read(x, sort.Member);
            var desc = sort.SortDirection == ListSortDirection.Descending;
            ordered = ordered == null
                ? (desc ? rows.OrderByDescending(key, Comparer<object>.Default) : rows.OrderBy(key, Comparer<object>.Default))
                : (desc ? ordered.ThenByDescending(key, Comparer<object>.Default) : ordered.ThenBy(key, Comparer<object>.Default));
        }
        // With any checkbox column present, a row click never changes the selection, as if
        // CheckBoxOnlySelection were set; in Telerik that parameter defaults to false, so clicking
        // a row selects it there too.
        IEnumerable<T> page = ordered ?? (IEnumerable<T>)rows;
        if (request.PageSize > 0)
            page = page.Skip((Math.Max(request.Page, 1) - 1) * request.PageSize).Take(request.PageSize);

        // Each aggregate is a sum whatever its Function, unlike Telerik.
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

    public static Task<DataSourceResult> ToDataSourceResultAsync<T>(this IEnumerable<T> source, DataSourceRequest request)
        => Task.FromResult(source.ToDataSourceResult(request));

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
