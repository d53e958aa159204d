/*
 * A Blazor page at /toolbox, open to authorized users, that lists toolbox items in a Telerik grid
 * whose data is read on demand. On initialization it checks the user's AccountType claim and loads
 * the full item list only for drivers. The grid's read handler debounces on the search text,
 * builds a filter model from the current search, the inactive toggle and the grid's request, and
 * hands the service result back to the grid. Changing either filter property resets the page and
 * rebinds the grid, which runs the read handler again.
 */
using Havit.Blazor.Components.Web.Bootstrap;
using LorlaNor.Client.Services.Api.ToolboxItems;
using LorlaNor.Shared.Models.ToolboxItems;
using Microsoft.AspNetCore.Authorization;
using Microsoft.JSInterop;
using Telerik.Blazor.Components;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Routing;
using LorlaNor.Client.Layouts;
using Microsoft.AspNetCore.Components.Web;
using LorlaNor.Shared.Extensions;
using LorlaNor.Client.Helpers;

namespace LorlaNor.Client.Pages.ToolboxItems;

[Authorize]
[Layout(typeof(MainLayout))]
[Route("/toolbox")]
public partial class ToolboxItemsPage : ComponentBase
{
    // Services
    [Inject] private NavigationManager NavigationManager { get; set; } = default!;
    [Inject] private ToolboxItemService ToolboxItemService { get; set; } = default!;
    [Inject] private IJSRuntime JsInterop { get; set; } = default!;

    // Parameters
    [CascadingParameter] private Task<AuthenticationState>? AuthState { get; set; }

    // State
    private TelerikGrid<ToolboxItemGridModel> _grid = default!;
    private bool _initialLoad = true;
    private bool _isDriver;
    private ToolboxItemEditModal ToolboxItemEditModal { get; set; } = default!;
    private ToolboxItemGridFilterModel Filter { get; set; } = new ToolboxItemGridFilterModel();
    private int CurrentPage { get; set; } = 1;
    private List<ToolboxItemEditModel>? _toolboxItems { get; set; }

    // Debounce Helper
    DebounceHelper DebounceHelper { get; set; } = new DebounceHelper();


    protected override async Task OnInitializedAsync()
    {
        // Without a cascaded authentication state the driver flag stays false and no items are
        // loaded.
        if (AuthState == null) return;
        var authState = await AuthState;

        _isDriver = authState.User.Claims.HasClaimAnyValue("AccountType", new[] { "Driver" });
        if (_isDriver)
        {
            _toolboxItems = await ToolboxItemService.GetAll();
        }
    }

    protected override Task OnAfterRenderAsync(bool firstRender)
    {
        return base.OnAfterRenderAsync(firstRender);
    }

    protected override async Task OnParametersSetAsync()
    {
    }

    private async Task ReadItems(GridReadEventArgs args)
    {
        // Debounce logic
        var hasCancelled = await DebounceHelper.DebounceAsync(SearchText, 0, 300);
        // When the debounce reports this call as cancelled, the read stops before querying the
        // service.
        if (hasCancelled) return;

        ToolboxItemGridFilterModel filterModel = new ToolboxItemGridFilterModel
        {
            SearchText = SearchText,
            DataSourceRequest = args.Request,
            ShowInactive = ShowInactive,
        };
        var itemServiceResult = await ToolboxItemService.GetGrid(filterModel);
        itemServiceResult.ToTelerikDataClientResult(args);

        // Cleared only after a read gets past the debounce; a cancelled first read leaves it true.
        _initialLoad = false;
    }

    // Table Filters START
    private async Task AddEdit(string? id = null)
    {
        if (ToolboxItemEditModal == null) return;

        await ToolboxItemEditModal.AddEdit(id);
    }

    private string SearchText
    {
        // A null search text reads as an empty string, so the filter model and the debounce key
        // never receive null.
        get { return Filter.SearchText ?? ""; }
        set
        {
            Filter.SearchText = value;
            // Every assignment, including one from input binding, triggers a grid rebind.
            OnFilter();
        }
    }

    private bool ShowInactive
    {
        get { return Filter.ShowInactive; }
        set
        {
            Filter.ShowInactive = value;
            OnFilter();
        }
    }
    private void OnFilter()
    {
        CurrentPage = 1;
        // _grid is null until the first render captures the reference, so filter changes before
        // then only update the model.
        if(_grid != null)
        {
            _grid.Rebind();
        }
    }

    public async Task ClearFilter()
    {
        // Replacing the model resets search and the inactive flag together without going through
        // their setters, so only the single OnFilter call below rebinds.
        Filter = new ToolboxItemGridFilterModel();

        var gridState = _grid.GetState();
        // Column filters are kept in the grid's own state, apart from Filter, so they are emptied
        // here as well.
        gridState.FilterDescriptors = new List<Telerik.DataSource.IFilterDescriptor>();
        await _grid.SetStateAsync(gridState);

        OnFilter();
    }
    // Table Filters END
}
