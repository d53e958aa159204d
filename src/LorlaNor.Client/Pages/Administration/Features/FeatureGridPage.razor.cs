/*
 * Backs the authorized features administration grid. The Telerik grid calls ReadItems for each
 * data request, which copies the search text and grid request into the filter model and queries
 * FeatureService. Changing the search text or clearing filters resets to page 1 and rebinds the
 * grid, which leads to another read.
 */
using LorlaNor.Client.Components.Generic;
using LorlaNor.Client.Components.Generic.Environment;
using LorlaNor.Client.Helpers;
using LorlaNor.Client.Layouts;
using LorlaNor.Client.Services.Api.Features;
using LorlaNor.Shared.Extensions;
using LorlaNor.Shared.Models.Features;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Telerik.Blazor;
using Telerik.Blazor.Components;

namespace LorlaNor.Client.Pages.Administration.Features;

[Route("/administration/features")]
[Authorize]
[Layout(typeof(MainLayout))]
public partial class FeatureGridPage
{
    [Inject] private NavigationManager NavigationManager { get; set; }
    
    [Inject] private FeatureService FeatureService { get; set; }

    private FeatureEditModal FeatureEditModal { get; set; }

    private TelerikGrid<FeatureGridModel> _grid;

    private FeatureGridFilterModel Filter { get; set; } = new FeatureGridFilterModel();
    
    private DebounceHelper DebounceHelper { get; set; } = new DebounceHelper();

    private bool _initialLoad = true;

    private int CurrentPage { get; set; } = 1;

    private async Task ReadItems(GridReadEventArgs args)
    {
        // A true result from the debounce helper ends this read without querying the service.
        if (await DebounceHelper.DebounceAsync(SearchText))
        {
            return;
        }
        var filter = Filter ?? new FeatureGridFilterModel();
        filter.SearchText = SearchText;
        filter.DataSourceRequest = args.Request;
        var results = await FeatureService.GetGrid(filter);
        // Writes the service results into the grid's read arguments.
        results.ToTelerikDataClientResult(args);
        _initialLoad = false;
    }
    
    private async Task AddEditAsync(string id = null)
    {
        // Does nothing when no modal reference has been set.
        if (FeatureEditModal == null)
        {
            return;    
        }
        await FeatureEditModal.AddEditAsync(id);
    }
    
    private string SearchText
    {
        // A null search text is read as an empty string.
        get => Filter.SearchText ?? "";
        set
        {
            Filter.SearchText = value;
            OnFilter();
        }
    }
    
    void OnFilter()
    {
        CurrentPage = 1;
        _grid.Rebind();
        
    }
    
    public async Task ClearFilter()
    {
        Filter = new FeatureGridFilterModel();
        var state = _grid.GetState();
        // Clears the grid's own column filters as well, since replacing Filter only resets the
        // page's filter model.
        state.FilterDescriptors = new List<Telerik.DataSource.IFilterDescriptor>();
        await _grid.SetStateAsync(state);
        OnFilter();
    }
}
