/*
 * Renders the tenant administration page as a Telerik grid whose rows are fetched on demand from
 * TenantService, with a text search, a show-inactive checkbox and a clear button above it. All
 * filter inputs write into the shared Filter model, and each write goes through OnFilter, which
 * resets the page to 1 and rebinds the grid. The grid's OnRead then calls ReadItems, which sends
 * Filter together with the grid's own paging, sorting and grouping request to the service. Adding
 * or editing a tenant happens in TenantEditModal, reached through a captured component reference,
 * and closing the modal reloads the grid the same way. Only users passing the System Admin policy
 * see the content, and others are redirected to the root.
 */
using System.Linq.Expressions;
using LorlaNor.Client.Components.Generic;
using LorlaNor.Client.Components.Generic.Environment;
using LorlaNor.Client.Helpers;
using LorlaNor.Client.Layouts;
using LorlaNor.Client.Services.Api.Tenants;
using LorlaNor.Shared.Extensions;
using LorlaNor.Shared.Models.Tenants;
using Havit.Blazor.Components.Web;
using Havit.Blazor.Components.Web.Bootstrap;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Telerik.Blazor.Components;

namespace LorlaNor.Client.Pages.Administration.Tenants;

/// <summary>
/// Renders through the nested render-mode attribute below, so the whole page, including its first
/// grid read, runs in the browser.
/// </summary>
[Authorize]
[Layout(typeof(MainLayout))]
[Route("/administration/tenants")]
[TenantGridPage.WebAssemblyWithoutPrerenderingAttribute]
public class TenantGridPage : ComponentBase
{
    /// <summary>
    /// Set by the reference capture when the grid renders; OnFilter and ClearFilter call into it,
    /// so they rely on the grid having rendered at least once.
    /// </summary>
    private TelerikGrid<TenantGridModel> _grid;
    /// <summary>
    /// Two-way bound to the grid's Page parameter, so setting it to 1 moves the grid back to its
    /// first page on the next render; with PageSize 25, page 3 shows rows 51 to 75.
    /// </summary>
    private int CurrentPage { get; set; } = 1;

    [Inject]
    private NavigationManager NavigationManager { get; set; }

    [Inject]
    private TenantService TenantService { get; set; }

    /// <summary>
    /// Single holder of the search text and inactive flag; the properties below read and write it,
    /// and ReadItems sends it to the service.
    /// </summary>
    private TenantGridFilterModel Filter { get; set; } = new TenantGridFilterModel();
    private DebounceHelper DebounceHelper { get; set; } = new DebounceHelper();
    /// <summary>
    /// Captured from the rendered modal, so it is null until the page has rendered once.
    /// </summary>
    private TenantEditModal TenantEditModal { get; set; }

    private async Task ReadItems(GridReadEventArgs args)
    {
        // Passes the current search text to the debounce helper with 0 and 300; when it returns
        // true the read ends here, args is left untouched and _initialLoad keeps its value.
        if (await DebounceHelper.DebounceAsync(SearchText, 0, 300))
            return;

        var filter = Filter ?? new TenantGridFilterModel();
        filter.SearchText = SearchText;
        filter.ShowInactive = ShowInactive;
        // args.Request carries the grid's paging, sorting, grouping and column filter state, so
        // the service receives those alongside the search fields.
        filter.DataSourceRequest = args.Request;

        var result = await TenantService.GetGrid(filter);

        // Writes the service result back into args, which is how the grid receives the data for
        // this read.
        result.ToTelerikDataClientResult(args);

        // Hides the initial loader after the first completed read; because OnRead was created with
        // this page as receiver, the page re-renders once the handler finishes.
        _initialLoad = false;
    }

    /// <summary>
    /// The Add Tenant button passes null; the name cell and the edit icon pass the row's Id.
    /// </summary>
    private async Task AddEditAsync(string tenantId = null)
    {
        // Before the modal reference has been captured the click does nothing.
        if (TenantEditModal == null)
            return;

        await TenantEditModal.AddEditAsync(tenantId);
    }

    private string SearchText
    {
        // A null search text reads as an empty string, which is what the input shows and what
        // ReadItems copies into the filter.
        get => Filter.SearchText ?? "";
        set
        {
            Filter.SearchText = value;

            // Each committed change reloads from the first page, since the old page number may lie
            // past the end of the filtered results.
            OnFilter();
        }
    }

    private bool ShowInactive
    {
        get => Filter.ShowInactive;
        set
        {
            Filter.ShowInactive = value;

            OnFilter();
        }
    }

    private void OnFilter()
    {
        // Resets the bound page so the grid returns to page 1; Rebind then makes the grid raise
        // OnRead again.
        CurrentPage = 1;
        _grid.Rebind();
    }

    public async Task ClearFilter()
    {
        // Replacing the model clears the search text and returns the inactive flag to the model's
        // default.
        Filter = new TenantGridFilterModel();
        var gridState = _grid.GetState();
        //NOTE: Additional properties need to be added here
        gridState.FilterDescriptors = [];
        // Column filter menus keep their own state inside the grid, separate from Filter, so they
        // are cleared through the grid state before OnFilter reloads from page 1.
        await _grid.SetStateAsync(gridState);
        OnFilter();
    }

    /// <summary>
    /// Outer shell: a TelerikLayout wrapping an AuthorizeView that picks between the page content
    /// and a redirect by the System Admin policy.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<TelerikLayout>(0);
        builder.AddAttribute(1, "ChildContent", (RenderFragment)(layout =>
        {
            layout.OpenComponent<AuthorizeView>(0);
            layout.AddComponentParameter(1, "Policy", "System Admin");
            // The authentication state argument is ignored; both branches render fixed fragments.
            layout.AddAttribute(2, "Authorized", (RenderFragment<AuthenticationState>)(_ => RenderAuthorized));
            layout.AddAttribute(3, "NotAuthorized", (RenderFragment<AuthenticationState>)(_ => RenderNotAuthorized));
            layout.CloseComponent();
        }));
        builder.CloseComponent();
    }

    private void RenderAuthorized(RenderTreeBuilder builder)
    {
        // The title is built from two text pieces, giving "Manage Tenants - LorlaNor".
        builder.OpenComponent<EnvironmentPageTitle>(0);
        builder.AddAttribute(1, "ChildContent", (RenderFragment)(title =>
        {
            title.AddContent(0, "Manage Tenants - ");
            title.AddContent(1, "LorlaNor");
        }));
        builder.CloseComponent();

        builder.OpenElement(2, "div");
        builder.AddAttribute(3, "class", "row");
        builder.OpenElement(4, "div");
        builder.AddAttribute(5, "class", "col-md");
        builder.OpenComponent<HxCard>(6);
        builder.AddAttribute(7, "HeaderTemplate", (RenderFragment)RenderCardHeader);
        builder.AddAttribute(8, "BodyTemplate", (RenderFragment)RenderCardBody);
        builder.CloseComponent();
        builder.CloseElement();
        builder.CloseElement();
    }

    private void RenderNotAuthorized(RenderTreeBuilder builder)
    {
        // Users failing the policy are sent to the site root instead of seeing an error.
        builder.OpenComponent<RedirectTo>(0);
        builder.AddComponentParameter(1, "Url", "/");
        builder.CloseComponent();
    }

    private void RenderCardHeader(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "d-flex w-100 justify-content-between");
        builder.AddMarkupContent(2, "<h5 class=\"mb-0\">Tenant Management</h5>");
        builder.OpenComponent<HxButton>(3);
        builder.AddComponentParameter(4, "Size", ButtonSize.Small);
        builder.AddComponentParameter(5, "Color", ThemeColor.Primary);
        // Passing null asks the modal to create a new tenant rather than edit one.
        builder.AddComponentParameter(6, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => AddEditAsync(null)));
        builder.AddComponentParameter(7, "Text", "Add Tenant");
        builder.CloseComponent();
        builder.CloseElement();
    }

    private void RenderCardBody(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "row gy-2");

        builder.OpenElement(2, "div");
        builder.AddAttribute(3, "class", "col-lg-8 col-md-12");
        builder.OpenComponent<HxInputText>(4);
        // OnChange commits the value only when the input's change event fires, not on each
        // keystroke, so each committed search causes one rebind.
        builder.AddComponentParameter(5, "BindEvent", BindEvent.OnChange);
        builder.AddComponentParameter(6, "Placeholder", "Search Tenant Name");
        builder.AddComponentParameter(7, "Value", SearchText);
        // Writing through the SearchText setter is what resets paging and reloads the grid.
        builder.AddComponentParameter(8, "ValueChanged", EventCallback.Factory.Create<string>(this, value => SearchText = value));
        builder.AddComponentParameter(9, "ValueExpression", (Expression<Func<string>>)(() => SearchText));
        builder.CloseComponent();
        builder.CloseElement();

        builder.OpenElement(10, "div");
        builder.AddAttribute(11, "class", "col-lg-4 col-md-12");
        builder.OpenElement(12, "div");
        builder.AddAttribute(13, "class", "d-inline-flex align-items-center");
        builder.OpenComponent<HxCheckbox>(14);
        builder.AddComponentParameter(15, "CssClass", "me-4");
        builder.AddComponentParameter(16, "Text", "Show Inactive");
        builder.AddComponentParameter(17, "Value", ShowInactive);
        builder.AddComponentParameter(18, "ValueChanged", EventCallback.Factory.Create<bool>(this, value => ShowInactive = value));
        builder.AddComponentParameter(19, "ValueExpression", (Expression<Func<bool>>)(() => ShowInactive));
        builder.CloseComponent();
        builder.OpenComponent<HxButton>(20);
        builder.AddComponentParameter(21, "Text", "Clear");
        builder.AddComponentParameter(22, "Color", ThemeColor.Secondary);
        builder.AddComponentParameter(23, "Outline", true);
        builder.AddComponentParameter(24, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, ClearFilter));
        builder.CloseComponent();
        builder.CloseElement();
        builder.CloseElement();

        builder.CloseElement();

        builder.OpenElement(25, "div");
        builder.AddAttribute(26, "class", "mt-3");
        builder.OpenElement(27, "div");
        builder.AddAttribute(28, "class", "position-relative");
        builder.OpenComponent<TelerikLoaderContainer>(29);
        // Visible only until the first ReadItems completes; later reloads use the grid's own
        // loader enabled by EnableLoaderContainer.
        builder.AddComponentParameter(30, "Visible", _initialLoad);
        builder.AddComponentParameter(31, "Text", "Please wait...");
        builder.CloseComponent();
        builder.OpenComponent<TelerikGrid<TenantGridModel>>(32);
        builder.AddComponentParameter(33, "Class", "defaultgridheight");
        builder.AddComponentParameter(34, "Sortable", true);
        builder.AddComponentParameter(35, "Pageable", true);
        builder.AddComponentParameter(36, "Groupable", true);
        builder.AddComponentParameter(37, "PageSize", 25);
        builder.AddComponentParameter(38, "OnRead", EventCallback.Factory.Create<GridReadEventArgs>(this, ReadItems));
        builder.AddComponentParameter(39, "OnRowRender", (Action<GridRowRenderEventArgs>)(row => row.Class = "row-hover"));
        builder.AddComponentParameter(40, "SelectionMode", Telerik.Blazor.GridSelectionMode.None);
        builder.AddComponentParameter(41, "EnableLoaderContainer", true);
        builder.AddComponentParameter(42, "FilterMode", Telerik.Blazor.GridFilterMode.FilterMenu);
        builder.AddComponentParameter(43, "Page", CurrentPage);
        // Keeps CurrentPage in step when the user pages, so the reset in OnFilter has an effect.
        builder.AddComponentParameter(44, "PageChanged", EventCallback.Factory.Create<int>(this, value => CurrentPage = value));
        builder.AddAttribute(45, "GridColumns", (RenderFragment)RenderGridColumns);
        builder.AddComponentReferenceCapture(46, grid => _grid = (TelerikGrid<TenantGridModel>)grid);
        builder.CloseComponent();
        builder.CloseElement();
        builder.CloseElement();

        builder.OpenComponent<TenantEditModal>(47);
        // Closing the modal reloads the grid from page 1, so added or edited tenants appear.
        builder.AddComponentParameter(48, "OffCanvasClosed", EventCallback.Factory.Create(this, OnFilter));
        builder.AddComponentReferenceCapture(49, modal => TenantEditModal = (TenantEditModal)modal);
        builder.CloseComponent();
    }

    private void RenderGridColumns(RenderTreeBuilder builder)
    {
        builder.OpenComponent<GridColumn>(0);
        builder.AddComponentParameter(1, "Field", "Name");
        builder.AddComponentParameter(2, "Title", "Name");
        builder.AddComponentParameter(3, "Width", "200px");
        // The name cell doubles as an edit link; the type check renders nothing when the row
        // context is not a TenantGridModel.
        builder.AddAttribute(4, "Template", (RenderFragment<object>)(context => cell =>
        {
            if (context is TenantGridModel model)
            {
                cell.OpenElement(0, "div");
                cell.AddAttribute(1, "class", "custom-ellipsis hover-link");
                cell.AddAttribute(2, "style", "cursor: pointer;");
                cell.AddAttribute(3, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => AddEditAsync(model.Id)));
                cell.AddContent(4, model.Name);
                cell.CloseElement();
            }
        }));
        builder.CloseComponent();

        builder.OpenComponent<GridColumn>(5);
        builder.AddComponentParameter(6, "Field", "NumActiveAccounts");
        builder.AddComponentParameter(7, "Title", "Active Accounts");
        builder.AddComponentParameter(8, "Width", "140px");
        builder.CloseComponent();

        builder.OpenComponent<GridColumn>(9);
        builder.AddComponentParameter(10, "Field", "DateCreatedUtc");
        builder.AddComponentParameter(11, "Title", "Creation Date");
        builder.AddComponentParameter(12, "Width", "140px");
        builder.AddAttribute(13, "Template", (RenderFragment<object>)(context => cell =>
        {
            var model = (TenantGridModel)context;
            cell.OpenElement(0, "span");
            // Converted to local time before formatting; in a custom format string the slash is
            // replaced by the current culture's date separator.
            cell.AddContent(1, model.DateCreatedUtc.ToLocalTime().ToString("MM/dd/yyyy"));
            cell.CloseElement();
        }));
        builder.CloseComponent();

        builder.OpenComponent<GridColumn>(14);
        builder.AddComponentParameter(15, "Field", "IsActive");
        builder.AddComponentParameter(16, "Title", "Active");
        builder.AddComponentParameter(17, "TextAlign", Telerik.Blazor.ColumnTextAlign.Center);
        builder.AddComponentParameter(18, "Width", "140px");
        builder.AddAttribute(19, "Template", (RenderFragment<object>)(context => cell =>
        {
            var isActive = ((TenantGridModel)context).IsActive;
            cell.OpenComponent<HxBadge>(0);
            cell.AddComponentParameter(1, "Type", BadgeType.RoundedPill);
            cell.AddComponentParameter(2, "CssClass", "w-100");
            // Green "Active" or red "Inactive" pill filling the column width.
            cell.AddComponentParameter(3, "Color", isActive ? ThemeColor.Success : ThemeColor.Danger);
            cell.AddAttribute(4, "ChildContent", (RenderFragment)(badge => badge.AddContent(0, isActive ? "Active" : "Inactive")));
            cell.CloseComponent();
        }));
        builder.CloseComponent();

        builder.OpenComponent<GridColumn>(20);
        builder.AddComponentParameter(21, "Title", "Actions");
        builder.AddComponentParameter(22, "Width", "100px");
        // Locked keeps the actions column in view when the grid scrolls horizontally.
        builder.AddComponentParameter(23, "Locked", true);
        builder.AddAttribute(24, "Template", (RenderFragment<object>)(context => cell =>
        {
            if (context is TenantGridModel model)
            {
                cell.OpenElement(0, "div");
                cell.AddAttribute(1, "class", "hover-target");

                cell.OpenComponent<HxTooltip>(2);
                cell.AddComponentParameter(3, "Text", "Edit Tenant");
                cell.AddAttribute(4, "ChildContent", (RenderFragment)(tooltip =>
                {
                    tooltip.OpenComponent<HxIcon>(0);
                    tooltip.AddComponentParameter(1, "Icon", BootstrapIcon.PencilFill);
                    tooltip.AddAttribute(2, "style", "cursor: pointer; margin-left: 10px;");
                    tooltip.AddAttribute(3, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => AddEditAsync(model.Id)));
                    tooltip.CloseComponent();
                }));
                cell.CloseComponent();

                cell.OpenComponent<HxTooltip>(5);
                cell.AddComponentParameter(6, "Text", "Edit Accounts");
                cell.AddAttribute(7, "ChildContent", (RenderFragment)(tooltip =>
                {
                    tooltip.OpenComponent<HxIcon>(0);
                    tooltip.AddComponentParameter(1, "Icon", BootstrapIcon.People);
                    tooltip.AddAttribute(2, "style", "cursor: pointer; margin-left: 10px;");
                    // Leaves this page for the tenant's users page, whose path is built from the
                    // row's Id.
                    tooltip.AddAttribute(3, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => NavigationManager.NavigateTo("/administration/tenant/" + model.Id + "/users")));
                    tooltip.CloseComponent();
                }));
                cell.CloseComponent();

                cell.CloseElement();
            }
        }));
        builder.CloseComponent();
    }

    private bool _initialLoad = true;

    /// <summary>
    /// Used as the page's render mode: interactive WebAssembly with prerendering turned off, so no
    /// server-side render happens before the browser takes over.
    /// </summary>
    private sealed class WebAssemblyWithoutPrerenderingAttribute : RenderModeAttribute
    {
        public override IComponentRenderMode Mode => new InteractiveWebAssemblyRenderMode(false);
    }
}
