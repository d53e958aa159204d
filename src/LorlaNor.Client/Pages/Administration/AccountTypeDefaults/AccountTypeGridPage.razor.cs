using LorlaNor.Client.Helpers;
using LorlaNor.Client.Layouts;
using LorlaNor.Client.Services.Api.AccountTypes;
using LorlaNor.Shared.Models.AccountTypes;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Telerik.Blazor.Components;

namespace LorlaNor.Client.Pages.Administration.AccountTypeDefaults;

/// <summary>
/// The account types, each opening a panel that sets the permissions the type allows and gives by default.
/// </summary>
[Route("/administration/accounttypes")]
[Authorize]
[Layout(typeof(MainLayout))]
public partial class AccountTypeGridPage
{
    [Inject] private AccountTypeService AccountTypeService { get; set; }

    private AccountTypeEditModal AccountTypeEditModal { get; set; }
    private TelerikGrid<AccountTypeGridViewModel> _grid;
    private AccountTypeGridFilterModel Filter { get; set; } = new();
    private DebounceHelper DebounceHelper { get; } = new();
    private bool _initialLoad = true;
    private int CurrentPage { get; set; } = 1;

    private async Task ReadItems(GridReadEventArgs args)
    {
        // A true result means a newer call has taken over, so this read is skipped.
        if (await DebounceHelper.DebounceAsync(SearchText)) return;
        Filter.DataSourceRequest = args.Request;
        (await AccountTypeService.GetGrid(Filter)).ToTelerikDataClientResult(args);
        _initialLoad = false;
    }

    private async Task EditAsync(string id)
    {
        if (AccountTypeEditModal != null) await AccountTypeEditModal.EditAsync(id);
    }

    private string SearchText
    {
        get => Filter.SearchText ?? "";
        // Every change to the search text refilters the grid.
        set { Filter.SearchText = value; OnFilter(); }
    }

    private void OnFilter()
    {
        // Back to page 1, because a narrower result may have fewer pages than the current page
        // number.
        CurrentPage = 1;
        _grid?.Rebind();
    }

    /// <summary>
    /// Goes through the setter, so clearing also rebinds the grid.
    /// </summary>
    private void ClearFilter() => SearchText = "";
}
