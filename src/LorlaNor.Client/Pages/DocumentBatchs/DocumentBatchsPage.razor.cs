/*
 * Shows document batches in a Telerik grid, with a search box and modals to add, edit and view
 * photos. Setting the search text resets the page and rebinds the grid. The rebind makes the grid
 * call ReadItems, which sends the search text and the grid's request to DocumentBatchService.
 * ClearFilter empties both the page filter and the grid's own column filters before rebinding.
 */
using Havit.Blazor.Components.Web.Bootstrap;
using Microsoft.AspNetCore.Authorization;
using LorlaNor.Client.Helpers;
using LorlaNor.Client.Layouts;
using LorlaNor.Client.Services.Api.DocumentBatchs;
using LorlaNor.Shared.Extensions;
using LorlaNor.Shared.Models.DocumentBatchs;
using Microsoft.AspNetCore.Components;
using Telerik.Blazor.Components;
using Telerik.DataSource;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Web.Virtualization;
using LorlaNor.Shared.Models;

namespace LorlaNor.Client.Pages.DocumentBatchs
{
    [Authorize]
    [Layout(typeof(MainLayout))]
    [Route("/documentbatches")]
    public partial class DocumentBatchsPage
    {
        #region Dependency Injections
        [Inject] private NavigationManager NavigationManager { get; set; } = default!;
        [Inject] private DocumentBatchService DocumentBatchService { get; set; }

        #endregion

        #region Properties
        private TelerikGrid<DocumentBatchGridModel> _grid = null!;
        private DocumentBatchEditModal DocumentBatchEditModal { get; set; }
        private BatchPhotosModal BatchPhotosModal { get; set; }
        private DocumentBatchGridFilterModel Filter { get; set; } = new();
        private DebounceHelper DebounceHelper { get; set; } = new();
        private bool _initialLoad = true;
        private int CurrentPage { get; set; } = 1;

        #endregion

        #region OnAfterRender
        protected override Task OnAfterRenderAsync(bool firstRender)
        {
            return base.OnAfterRenderAsync(firstRender);
        }
        #endregion

        #region Load Data / Reset

        protected override async Task OnParametersSetAsync()
        {
        }

        #endregion

        #region Read Items
        /// <summary>
        /// Runs when the grid asks for data. The service result goes to the grid only through args,
        /// because the extension's return value is discarded.
        /// </summary>
        private async Task ReadItems(GridReadEventArgs args)
        {
            // When the debounce helper returns true, this read stops and the grid gets no new data
            // from this call.
            if (await DebounceHelper.DebounceAsync(SearchText, 0, 300))
            {
                return;
            }

            // A new filter carries the current search text and the grid's request, so the grid's
            // paging, sorting and column filters travel with the search.
            DocumentBatchGridFilterModel filter = new DocumentBatchGridFilterModel
            {
                SearchText = SearchText,
                DataSourceRequest = args.Request
            };
            (await DocumentBatchService.GetGrid(filter)).ToTelerikDataClientResult(args);
            _initialLoad = false;
        }
        #endregion

        #region Add / Edit
        private async Task AddEdit(string? id = null)
        {
            // If the modal reference is not yet assigned, the call does nothing.
            if (DocumentBatchEditModal == null) return;

            await DocumentBatchEditModal.AddEdit(id);
        }
        #endregion

        #region View Batch Photos
        private async Task ViewDocuments(string id)
        {
            if (BatchPhotosModal == null) return;
            await BatchPhotosModal.Show(id);
        }
        #endregion

        #region Search
        private string SearchText
        {
            // A null search text reads as an empty string.
            get => Filter.SearchText ?? "";
            set
            {
                Filter.SearchText = value;
                // Each change of the text resets to page 1 and rebinds the grid.
                OnFilter();
            }
        }
        #endregion

        #region OnFilter
        private void OnFilter()
        {
            CurrentPage = 1;
            _grid?.Rebind();
        }
        #endregion

        #region Clear Filters
        /// <summary>
        /// Clear all previous filters and filters
        /// </summary>
        public async Task ClearFilter()
        {
            // A new filter model drops the stored search text.
            Filter = new();

            var gridState = _grid.GetState();
            // The grid keeps its column filters in its own state, so they are cleared there as
            // well.
            gridState.FilterDescriptors = [];
            await _grid.SetStateAsync(gridState);

            OnFilter();
        }
        #endregion
    }
}
