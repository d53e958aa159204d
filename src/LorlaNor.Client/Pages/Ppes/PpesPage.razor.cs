/*
 * Code-behind for a Blazor page that shows a Telerik grid filled by PpeService and opens
 * PpeEditModal to add or edit rows. The grid's read handler, ReadItems, passes the search text
 * through DebounceHelper first, then builds a filter from the search text, the grid's request and
 * the inactive flag. Setting SearchText or ShowInactive goes back to page 1 and rebinds the grid,
 * which runs ReadItems again.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using LorlaNor.Client.Helpers;
using LorlaNor.Client.Services.Api.Ppes;
using LorlaNor.Shared.Extensions;
using LorlaNor.Shared.Models.Ppes;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Telerik.Blazor;
using Telerik.Blazor.Components;
namespace LorlaNor.Client.Pages.Ppes;

public partial class PpesPage : ComponentBase
{
    private TelerikGrid<PpeGridModel> _grid = null!;

    [Inject]
    private NavigationManager NavigationManager { get; set; } = null!;

    private PpeGridFilterModel Filter { get; set; } = new PpeGridFilterModel();

    private DebounceHelper DebounceHelper { get; set; } = new DebounceHelper();

    private bool _initialLoad = true;

    [Inject]
    private PpeService PpeService { get; set; } = null!;

    private PpeEditModal PpeEditModal { get; set; } = null!;

    private int CurrentPage { get; set; } = 1;

    protected override async Task OnAfterRenderAsync(bool firstRender)
    {
        await base.OnAfterRenderAsync(firstRender);
    }

    protected override async Task OnParametersSetAsync()
    {
    }

    private async Task ReadItems(GridReadEventArgs args)
    {
        // A true result ends this read without querying the service.
        bool wasDebounced = await DebounceHelper.DebounceAsync(SearchText);
        if (wasDebounced)
        {
            return;
        }

        // A new filter is built on each read so the grid's current paging and sorting request goes
        // with it.
        PpeGridFilterModel filter = new PpeGridFilterModel()
        {
            SearchText = SearchText,
            DataSourceRequest = args.Request,
            ShowInactive = ShowInactive,
        };

        var serviceResult = await PpeService.GetGrid(filter);
        // Copies the service result into args so the grid shows the returned rows.
        serviceResult.ToTelerikDataClientResult(args);

        _initialLoad = false;
    }

    private async Task AddEdit(string? id = null)
    {
        // Does nothing while the modal reference is unset.
        if (PpeEditModal is null)
        {
            return;
        }

        await PpeEditModal.AddEdit(id);
    }

    private string SearchText
    {
        get
        {
            // A null search text reads as an empty string.
            return Filter.SearchText ?? "";
        }
        set
        {
            Filter.SearchText = value;
            OnFilter();
        }
    }

    private bool ShowInactive
    {
        get
        {
            return Filter.ShowInactive;
        }
        set
        {
            Filter.ShowInactive = value;
            OnFilter();
        }
    }

    private void OnFilter()
    {
        // Going back to page 1 keeps a narrower result from leaving the grid on a page that no
        // longer exists; `?.` covers a setter running before the grid reference is set.
        CurrentPage = 1;
        _grid?.Rebind();
    }


    /// <summary>
    /// Clears filter of the grid - includes state of the grid (filtering and paging)
    /// </summary>
    public async Task ClearFilter()
    {
        // Replacing Filter skips the property setters, so OnFilter is called at the end.
        Filter = new PpeGridFilterModel();

        var state = _grid.GetState();
        // An empty descriptor list removes the grid's column filters.
        state.FilterDescriptors = new List<Telerik.DataSource.IFilterDescriptor>();
        await _grid.SetStateAsync(state);

        OnFilter();
    }
}
