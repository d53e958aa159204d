// Stand-in for Telerik UI for Blazor (commercial, not served here): the grid layout's rows, columns and items.
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace Telerik.Blazor.Components;

public class GridLayoutRow : ComponentBase, IDisposable
{
    [CascadingParameter] TelerikGridLayout Layout { get; set; }
    [Parameter] public string Height { get; set; }
    protected override void OnInitialized() => Layout?.Add(this);
    public void Dispose() => Layout?.Remove(this);
}

public class GridLayoutColumn : ComponentBase, IDisposable
{
    [CascadingParameter] TelerikGridLayout Layout { get; set; }
    [Parameter] public string Width { get; set; }
    protected override void OnInitialized() => Layout?.Add(this);
    public void Dispose() => Layout?.Remove(this);
}

/// <summary>One cell; items fill the layout's cells in order.</summary>
public class GridLayoutItem : ComponentBase
{
    [Parameter] public RenderFragment ChildContent { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddContent(1, ChildContent);
        builder.CloseElement();
    }
}
