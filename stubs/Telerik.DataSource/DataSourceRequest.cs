// Stand-in for Telerik.DataSource (commercial, not served here): the grid request the client sends to the server.
namespace Telerik.DataSource;

public class DataSourceRequest
{
    /// <summary>1-based page number.</summary>
    public int Page { get; set; }
    /// <summary>Rows per page; 0 means every row.</summary>
    public int PageSize { get; set; }
    public List<SortDescriptor> Sorts { get; set; } = new();
    public IList<IFilterDescriptor> Filters { get; set; } = new List<IFilterDescriptor>();
    public IList<AggregateDescriptor> Aggregates { get; set; } = new List<AggregateDescriptor>();
}

public enum ListSortDirection { Ascending, Descending }

public class SortDescriptor
{
    public string Member { get; set; }
    public ListSortDirection SortDirection { get; set; }
}

public interface IFilterDescriptor { }

/// <summary>An aggregate to compute over all the rows; Function is "Sum" (the only one the app uses).</summary>
public class AggregateDescriptor
{
    public string Member { get; set; }
    public string Function { get; set; } = "Sum";
}

public class AggregateResult
{
    public string Member { get; set; }
    public string Function { get; set; }
    public object Value { get; set; }
}

public class DataSourceResult
{
    public System.Collections.IEnumerable Data { get; set; }
    public int Total { get; set; }
    public IEnumerable<AggregateResult> AggregateResults { get; set; }
}
