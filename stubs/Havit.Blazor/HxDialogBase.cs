// Stand-in for Havit.Blazor (not served here): what HxOffcanvas and HxModal share: always in the tree, ShowAsync/HideAsync, OnShown/OnClosed.
using Microsoft.AspNetCore.Components;

namespace Havit.Blazor.Components.Web.Bootstrap;

public abstract class HxDialogBase : ComponentBase
{
    [Parameter] public string Title { get; set; }
    [Parameter] public RenderFragment HeaderTemplate { get; set; }
    [Parameter] public RenderFragment BodyTemplate { get; set; }
    [Parameter] public RenderFragment FooterTemplate { get; set; }
    [Parameter] public bool? ShowCloseButton { get; set; }
    [Parameter] public string CssClass { get; set; }
    /// <summary>Raised after HideAsync or the close button hides a shown dialog.</summary>
    [Parameter] public EventCallback OnClosed { get; set; }
    /// <summary>Raised once the shown dialog has been rendered.</summary>
    [Parameter] public EventCallback OnShown { get; set; }

    protected bool Visible { get; private set; }
    protected bool Covered { get; private set; }
    private bool _shownPending;

    public virtual async Task ShowAsync()
    {
        Visible = true;
        Covered = false;
        _shownPending = true;
        await InvokeAsync(StateHasChanged);
    }

    public async Task HideAsync()
    {
        if (!Visible) return;
        Visible = Covered = false;
        await InvokeAsync(StateHasChanged);
        await OnClosed.InvokeAsync();
    }

    /// <summary>Hides without raising OnClosed (another offcanvas takes the screen); the content stays, so a form in it keeps its state.</summary>
    internal Task CoverAsync()
    {
        Covered = true;
        return InvokeAsync(StateHasChanged);
    }

    protected override async Task OnAfterRenderAsync(bool firstRender)
    {
        if (_shownPending && Visible)
        {
            _shownPending = false;
            await OnShown.InvokeAsync();
        }
    }
}
