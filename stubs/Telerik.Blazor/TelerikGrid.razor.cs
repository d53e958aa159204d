// Stand-in for Telerik UI for Blazor (commercial, not served here): the grid's reading, paging, sorting, selection and Excel export.
using Microsoft.AspNetCore.Components;
using Microsoft.JSInterop;
using MiniExcelLibs;
using Telerik.DataSource;
using Telerik.DataSource.Extensions;

namespace Telerik.Blazor.Components;

public partial class TelerikGrid<TItem>
{
    [Parameter] public string Class { get; set; }
    [Parameter] public bool Sortable { get; set; }
    [Parameter] public bool Pageable { get; set; }
    /// <summary>Accepted; rows are never grouped.</summary>
    [Parameter] public bool Groupable { get; set; }
    /// <summary>Shows a loading overlay while OnRead runs.</summary>
    [Parameter] public bool EnableLoaderContainer { get; set; }
    [Parameter] public int PageSize { get; set; } = 10;
    [Parameter] public int Page { get; set; }
    [Parameter] public EventCallback<int> PageChanged { get; set; }
    [Parameter] public EventCallback<GridReadEventArgs> OnRead { get; set; }
    [Parameter] public Action<GridRowRenderEventArgs> OnRowRender { get; set; }
    [Parameter] public GridSelectionMode SelectionMode { get; set; }
    [Parameter] public IEnumerable<TItem> SelectedItems { get; set; }
    [Parameter] public EventCallback<IEnumerable<TItem>> SelectedItemsChanged { get; set; }
    /// <summary>Accepted; filters come only from GridState.FilterDescriptors (there is no filter menu).</summary>
    [Parameter] public GridFilterMode FilterMode { get; set; }
    [Parameter] public EventCallback<GridStateEventArgs<TItem>> OnStateInit { get; set; }
    [Parameter] public RenderFragment GridColumns { get; set; }
    [Parameter] public RenderFragment<TItem> DetailTemplate { get; set; }
    [Parameter] public RenderFragment GridToolBarTemplate { get; set; }
    [Parameter] public RenderFragment GridExport { get; set; }
    [Parameter] public RenderFragment GridAggregates { get; set; }

    readonly List<GridColumn> _columns = new();
    readonly List<GridAggregate> _aggregates = new();
    readonly HashSet<TItem> _expanded = new();
    List<SortDescriptor> _sorts = new();
    List<IFilterDescriptor> _filters = new();
    GridExcelExport _excelExport;
    List<TItem> _data = new();
    int _total, _page = 1, _lastPageParameter, _readVersion;
    bool _loading;

    /// <summary>The rows of the last read.</summary>
    public IEnumerable<TItem> Data => _data;

    /// <summary>Setting it takes effect on the next read (Rebind).</summary>
    public int CurrentPage { get => _page; set => _page = Math.Max(1, value); }

    int PageCount => PageSize > 0 ? Math.Max(1, (_total + PageSize - 1) / PageSize) : 1;

    protected override void OnParametersSet()
    {
        // A new value from the parent (usually @bind-Page) moves the grid; an unchanged one leaves it.
        if (Page != _lastPageParameter)
        {
            _lastPageParameter = Page;
            if (Page > 0) _page = Page;
        }
    }

    protected override async Task OnAfterRenderAsync(bool firstRender)
    {
        if (!firstRender) return;
        var init = new GridStateEventArgs<TItem> { GridState = GetState() };
        await OnStateInit.InvokeAsync(init);
        Apply(init.GridState);
        await ReadAsync();
    }

    /// <summary>Reads again through OnRead. It waits for the caller's own render first, so a Page it just changed is used.</summary>
    public void Rebind() => _ = InvokeAsync(async () =>
    {
        await Task.Yield();
        try { await ReadAsync(); }
        catch (Exception e) { await DispatchExceptionAsync(e); }
    });

    /// <summary>
    /// The state holds only sorts and filters; Telerik's GridState also carries the page, grouping,
    /// column and selection state, none of which this returns or Apply restores.
    /// </summary>
    public GridState<TItem> GetState() => new()
    {
        SortDescriptors = _sorts.Select(s => new SortDescriptor { Member = s.Member, SortDirection = s.SortDirection }).ToList(),
        FilterDescriptors = _filters.ToList()
    };

    public async Task SetStateAsync(GridState<TItem> state)
    {
        Apply(state);
        await ReadAsync();
    }

    void Apply(GridState<TItem> state)
    {
        if (state == null) return;
        _sorts = state.SortDescriptors?.ToList() ?? new();
        _filters = state.FilterDescriptors?.ToList() ?? new();
    }

    DataSourceRequest BuildRequest(bool allRows) => new()
    {
        Page = allRows ? 1 : _page,
        PageSize = allRows || !Pageable ? 0 : PageSize,
        Sorts = _sorts.Select(s => new SortDescriptor { Member = s.Member, SortDirection = s.SortDirection }).ToList(),
        Filters = _filters.ToList(),
        Aggregates = _aggregates.Select(a => new AggregateDescriptor { Member = a.Field, Function = a.Aggregate.ToString() }).ToList()
    };

    async Task ReadAsync()
    {
        var version = ++_readVersion;
        var args = new GridReadEventArgs { Request = BuildRequest(false) };
        _loading = true;
        StateHasChanged();
        try
        {
            await OnRead.InvokeAsync(args);
        }
        finally
        {
            if (version == _readVersion) _loading = false;
        }
        // A handler that set nothing (a debounced read) or a read overtaken by a newer one leaves the rows as they are.
        if (version == _readVersion && args.Data != null)
        {
            _data = args.Data.OfType<TItem>().ToList();
            _total = args.Total;
        }
        StateHasChanged();
    }

    async Task GoToPageAsync(int page)
    {
        if (page < 1 || page > PageCount || page == _page) return;
        _page = page;
        await PageChanged.InvokeAsync(page);
        await ReadAsync();
    }

    bool CanSort(GridColumn column) => Sortable && column.Sortable && !string.IsNullOrEmpty(column.Field);

    /// <summary>Cycles the column through ascending, descending and unsorted.</summary>
    async Task SortAsync(string field)
    {
        var current = _sorts.FirstOrDefault(s => s.Member == field);
        // Sorting one column drops the sort on any other column, as Telerik's single sort mode
        // does; this stub has no SortMode parameter for sorting by several columns.
        _sorts = current == null ? [new SortDescriptor { Member = field, SortDirection = ListSortDirection.Ascending }]
            : current.SortDirection == ListSortDirection.Ascending ? [new SortDescriptor { Member = field, SortDirection = ListSortDirection.Descending }]
            : [];
        await ReadAsync();
    }

    string SortMark(string field) => _sorts.FirstOrDefault(s => s.Member == field)?.SortDirection switch
    {
        ListSortDirection.Ascending => "▲",
        ListSortDirection.Descending => "▼",
        _ => null
    };

    static string Align(GridColumn column) => column.TextAlign == ColumnTextAlign.Center ? "text-center" : null;
    static string Width(GridColumn column) => string.IsNullOrEmpty(column.Width) ? null : $"width: {column.Width}";

    bool IsSelected(TItem item) => SelectedItems?.Contains(item) ?? false;

    Task RowClickAsync(TItem item) =>
        SelectionMode == GridSelectionMode.None || _columns.Any(c => c is GridCheckboxColumn) ? Task.CompletedTask : ToggleSelectionAsync(item);

    Task ToggleSelectionAsync(TItem item)
    {
        var selected = IsSelected(item);
        var items = SelectionMode == GridSelectionMode.Single ? new List<TItem>() : (SelectedItems ?? []).Where(x => !Equals(x, item)).ToList();
        if (!selected) items.Add(item);
        return SelectAsync(items);
    }

    Task SelectPageAsync(bool on) =>
        SelectAsync(on ? (SelectedItems ?? []).Union(_data).ToList() : (SelectedItems ?? []).Except(_data).ToList());

    async Task SelectAsync(List<TItem> items)
    {
        SelectedItems = items;
        await SelectedItemsChanged.InvokeAsync(items);
    }

    void ToggleDetail(TItem item)
    {
        if (!_expanded.Remove(item)) _expanded.Add(item);
    }

    void IGridHost.AddColumn(GridColumn column)
    {
        _columns.Add(column);
        StateHasChanged();
    }

    void IGridHost.RemoveColumn(GridColumn column)
    {
        if (_columns.Remove(column)) StateHasChanged();
    }

    void IGridHost.AddAggregate(GridAggregate aggregate) => _aggregates.Add(aggregate);

    void IGridHost.SetExcelExport(GridExcelExport export) => _excelExport = export;

    Task IGridHost.ExecuteCommandAsync(string command) => command == "ExcelExport" ? ExportExcelAsync() : Task.CompletedTask;

    /// <summary>
    /// Writes the columns that have a Field (title as header) for the current rows, or for every row when
    /// AllPages is set (one extra OnRead with PageSize 0), and hands the workbook to the browser through the
    /// global JS function DownloadFileFromStream(fileName, streamReference).
    /// </summary>
    async Task ExportExcelAsync()
    {
        IEnumerable<TItem> rows = _data;
        if (_excelExport?.AllPages == true && Pageable)
        {
            var args = new GridReadEventArgs { Request = BuildRequest(true) };
            await OnRead.InvokeAsync(args);
            if (args.Data != null) rows = args.Data.OfType<TItem>().ToList();
        }
        var columns = _columns.Where(c => c is not GridCheckboxColumn && !string.IsNullOrEmpty(c.Field)).ToList();
        var sheet = rows.Select(row =>
        {
            var cells = new Dictionary<string, object>();
            foreach (var column in columns)
            {
                var value = QueryableExtensions.Read(row, column.Field);
                cells[column.Title ?? column.Field] = value is Enum or Guid ? value.ToString() : value;
            }
            return cells;
        }).ToList();

        var stream = new MemoryStream();
        stream.SaveAs(sheet);
        stream.Position = 0;
        var fileName = _excelExport?.FileName ?? "Export";
        if (!fileName.EndsWith(".xlsx", StringComparison.OrdinalIgnoreCase)) fileName += ".xlsx";
        using var reference = new DotNetStreamReference(stream);
        await JS.InvokeVoidAsync("DownloadFileFromStream", fileName, reference);
    }
}
