/*
 * Shows the signed-in user's awards in a Telerik grid, filtered by search text and an inactive
 * toggle held in one shared filter model. Each grid read waits out typing, fetches the filtered
 * list from the award service, lets Telerik page, sort and aggregate it locally, and totals points
 * across the whole list. Changing either filter returns to page one and forces a rebind. Adding
 * and editing go through a child modal reference.
 */
using System.Linq;
using Havit.Blazor.Components.Web.Bootstrap;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using LorlaNor.Client.Extensions;
using LorlaNor.Client.Helpers;
using LorlaNor.Client.Layouts;
using Telerik.Blazor.Components;
using Telerik.DataSource;
using LorlaNor.Shared.Extensions;
using LorlaNor.Shared.Models.UserAwards;
using LorlaNor.Client.Services.Api.UserAwards;
using LorlaNor.Client.Services.Api.Users;
using LorlaNor.Shared.Models.Users;
using System.Linq.Expressions;
using Telerik.DataSource.Extensions;

namespace LorlaNor.Client.Pages.UserAwards
{
    [Authorize]
    [Layout(typeof(MainLayout))]
    [Route("/userawards")]
    public partial class UserAwardsPage : ComponentBase
    {
        [Inject] NavigationManager NavigationManager { get; set; }
        [Inject] UserAwardService UserAwardService { get; set; }
        [Inject] ProfileService ProfileService { get; set; }

        /// <summary>
        /// Shared filter state: the SearchText and ShowInactive setters write into it, and
        /// ReadItems sends it to the service on each read.
        /// </summary>
        UserAwardGridFilterModel Filter { get; set; } = new UserAwardGridFilterModel();
        private DebounceHelper DebounceHelper { get; set; } = new(); // for SearchText debouncing

        private int CurrentPage { get; set; } = 1;
        private TelerikGrid<UserAwardGridModel> _grid;
        private bool _initialLoad = true;
        private decimal _totalPoints;

        protected override async Task OnInitializedAsync()
        {
            _profile = await ProfileService.Get();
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
            // call out to see if the user is still inputting text, and delay if they are
            if (await DebounceHelper.DebounceAsync(SearchText, 0, 300))
            {
                // they are typing, so don't load the grid
                return;
            }

            // The service returns every row matching Filter, and ToDataSourceResultAsync then
            // applies the grid's own paging, sorting and filters from args.Request.
            var currentGridData = await UserAwardService.GetGrid(Filter);

            var result = await currentGridData.ToDataSourceResultAsync(args.Request);

            args.Data = result.Data.Cast<object>().ToList();
            args.Total = result.Total;
            args.AggregateResults = result.AggregateResults;

            // Points are summed over all fetched rows, not just the visible page; rows of 5, 10
            // and 2.5 give 17.5 whatever the page size. A null or empty list gives 0.
            if (currentGridData != null && currentGridData.Count > 0)
            {
                _totalPoints = currentGridData.Sum(x => x.Points);
            }
            else
            {
                _totalPoints = 0;
            }

            // Cleared only after a read completes, so a read that returns early during typing
            // leaves it true.
            _initialLoad = false;
        }

        UserAwardEditModal UserAwardEditModal { get; set; }
        private UserEditModel _profile { get; set; }
        private async Task AddEdit(string id = null)
        {
            // The modal reference is only set once the page has rendered it; before that, the call
            // does nothing.
            if (UserAwardEditModal is null)
            {
                return;
            }

            await UserAwardEditModal.AddEdit(id);

        }

        private string SearchText
        {
            // Gives an empty string instead of null, so bindings and the debounce helper never
            // receive null.
            get { return Filter.SearchText ?? ""; }
            set
            {
                Filter.SearchText = value;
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

            // rebind manually, due to Telerik bug where if grid Page property is changed to 1, it won't refresh the data.
            _grid?.Rebind();
        }

        public async Task ClearFilter()
        {
            // Replacing the model resets both filters without running their setters, so OnFilter
            // is called explicitly once the grid's own filter descriptors are cleared.
            Filter = new UserAwardGridFilterModel();
            var state = _grid.GetState();
            state.FilterDescriptors = new List<IFilterDescriptor>(); // clear grid filters
            await _grid.SetStateAsync(state);
            OnFilter();
        }
    }
}
