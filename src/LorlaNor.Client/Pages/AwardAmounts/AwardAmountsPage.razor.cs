/*
 * Supplies a Telerik grid of award amounts and reloads it when the filters change. The grid's read
 * callback builds a request from the current search text, the inactive flag and the grid's own
 * paging and sorting request, then gets the rows from the award amount service. Setting either
 * filter property resets the page and rebinds the grid, which runs that callback again.
 * ClearFilter replaces the filter model and empties the grid's column filters before rebinding.
 */
using LorlaNor.Client.Helpers;
using LorlaNor.Client.Services.Api.AwardAmounts;
using LorlaNor.Shared.Models.AwardAmounts;
using Microsoft.AspNetCore.Components;
using Telerik.Blazor.Components;
using Telerik.DataSource;

namespace LorlaNor.Client.Pages.AwardAmounts;

public partial class AwardAmountsPage
{
    [Inject] private NavigationManager NavigationManager { get; set; }
    [Inject] private AwardAmountService AwardAmountService { get; set; }

    private AwardAmountEditModal AwardAmountEditModal { get; set; }

    private AwardAmountGridFilterModel Filter { get; set; } = new AwardAmountGridFilterModel();
    private DebounceHelper DebounceHelper { get; set; } = new DebounceHelper();

    private TelerikGrid<AwardAmountGridModel> _grid;
    private bool _initialLoad = true;

    private int CurrentPage { get; set; } = 1;

    protected override Task OnAfterRenderAsync(bool firstRender)
    {
        return base.OnAfterRenderAsync(firstRender);
    }

    protected override async Task OnParametersSetAsync()
    {
    }

    private async Task ReadItems(GridReadEventArgs args)
    {
        // When the helper reports true, the read returns without supplying any data.
        var debounced = await DebounceHelper.DebounceAsync(SearchText, 0, 300);
        if (debounced)
        {
            // Skip request if triggered by debounce and within delay
            return;
        }
        
        var request = new AwardAmountGridFilterModel()
        {
            SearchText = SearchText,
            DataSourceRequest = args.Request,
            ShowInactive = ShowInactive
        };

        var result = await AwardAmountService.GetGrid(request);
        // The grid takes its rows from args, so the service result is handed on through it.
        result.ToTelerikDataClientResult(args);

        _initialLoad = false;
    }

    private async Task AddEdit(string id = null)
    {
        // The modal reference is only assigned once the page has rendered, so an earlier call does
        // nothing.
        if (AwardAmountEditModal == null)
        {
            return;
        }

        await AwardAmountEditModal.AddEdit(id);
    }

    private string SearchText
    {
        // A null search text is returned as "", so requests built from this property never carry
        // null.
        get => Filter.SearchText ?? "";
        set
        {
            Filter.SearchText = value;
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
        // The page goes back to 1 so that filtered results start at the first page.
        CurrentPage = 1;

        // The grid reference is null until first render; Rebind makes the grid call ReadItems
        // again.
        if (_grid != null)
        {
            _grid.Rebind();
        }
    }

    public async Task ClearFilter()
    {
        Filter = new AwardAmountGridFilterModel();
        
        GridState<AwardAmountGridModel> state = _grid.GetState();
        // An empty list removes filters set in the grid's columns, which are held apart from
        // Filter.
        state.FilterDescriptors = new List<IFilterDescriptor>();
        await _grid.SetStateAsync(state);
        
        OnFilter();
    }
}
