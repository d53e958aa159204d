// Stand-in for Telerik UI for Blazor (commercial, not served here): grid columns, aggregates, export settings and toolbar commands.
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace Telerik.Blazor.Components;

/// <summary>What the grid's child components reach through the cascading value.</summary>
internal interface IGridHost
{
    void AddColumn(GridColumn column);
    void RemoveColumn(GridColumn column);
    void AddAggregate(GridAggregate aggregate);
    void SetExcelExport(GridExcelExport export);
    Task ExecuteCommandAsync(string command);
}

/// <summary>Renders nothing itself: the grid draws a header cell and one cell per row from these parameters.</summary>
public class GridColumn : ComponentBase, IDisposable
{
    [CascadingParameter] internal IGridHost Grid { get; set; }
    [Parameter] public string Field { get; set; }
    [Parameter] public string Title { get; set; }
    [Parameter] public string Width { get; set; }
    [Parameter] public ColumnTextAlign? TextAlign { get; set; }
    [Parameter] public bool Locked { get; set; }
    [Parameter] public bool Sortable { get; set; } = true;
    [Parameter] public RenderFragment<object> Template { get; set; }
    [Parameter] public RenderFragment FooterTemplate { get; set; }
    /// <summary>Accepted for the markup; the grid does not group rows, so it is never shown.</summary>
    [Parameter] public RenderFragment<GridGroupTemplateContext> GroupFooterTemplate { get; set; }

    protected override void OnInitialized() => Grid?.AddColumn(this);
    public void Dispose() => Grid?.RemoveColumn(this);
}

/// <summary>The selection column: a checkbox per row, and select-all in the header unless HeaderTemplate replaces it.</summary>
public class GridCheckboxColumn : GridColumn
{
    [Parameter] public string HeaderClass { get; set; }
    [Parameter] public RenderFragment HeaderTemplate { get; set; }
}

public class GridAggregate : ComponentBase
{
    [CascadingParameter] internal IGridHost Grid { get; set; }
    [Parameter] public string Field { get; set; }
    [Parameter] public GridAggregateType Aggregate { get; set; }
    protected override void OnInitialized() => Grid?.AddAggregate(this);
}

public class GridExcelExport : ComponentBase
{
    [CascadingParameter] internal IGridHost Grid { get; set; }
    /// <summary>Name of the downloaded workbook; ".xlsx" is added when missing.</summary>
    [Parameter] public string FileName { get; set; }
    [Parameter] public bool AllPages { get; set; }
    protected override void OnInitialized() => Grid?.SetExcelExport(this);
}

/// <summary>A toolbar button; the command "ExcelExport" downloads the grid's rows as a workbook.</summary>
public class GridCommandButton : ComponentBase
{
    [CascadingParameter] internal IGridHost Grid { get; set; }
    [Parameter] public string Command { get; set; }
    /// <summary>A CSS icon class such as SvgIcon.FileExcel.</summary>
    [Parameter] public object Icon { get; set; }
    [Parameter] public RenderFragment ChildContent { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "button");
        builder.AddAttribute(1, "type", "button");
        builder.AddAttribute(2, "class", "btn btn-sm btn-outline-secondary");
        builder.AddAttribute(3, "onclick", EventCallback.Factory.Create(this, () => Grid?.ExecuteCommandAsync(Command) ?? Task.CompletedTask));
        if (Icon != null)
        {
            builder.OpenElement(4, "i");
            builder.AddAttribute(5, "class", $"{Icon} me-1");
            builder.CloseElement();
        }
        builder.AddContent(6, ChildContent);
        builder.CloseElement();
    }
}
