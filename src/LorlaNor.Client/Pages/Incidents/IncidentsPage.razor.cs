/*
 * Code-behind for an incidents list page that requires authorization. The Telerik grid calls
 * ReadItems for its data. ReadItems builds a filter model from the search text and the inactive
 * toggle, lets the debounce helper decide whether to go on, calls IncidentService and passes the
 * result back to the grid. Setting either filter property resets the page to 1 and rebinds the
 * grid so it reads again. ClearFilter resets both the page filter and the grid's column filters.
 */
using LorlaNor.Client.Components.Generic.Environment;
using LorlaNor.Client.Helpers;
using LorlaNor.Client.Layouts;
using LorlaNor.Client.Services.Api.Incidents;
using LorlaNor.Shared.Extensions;
using LorlaNor.Shared.Models.Incidents;
using Havit.Blazor.Components.Web.Bootstrap;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Telerik.Blazor.Components;

namespace LorlaNor.Client.Pages.Incidents
{
    [Authorize]
    [Route( "/incidents" )]
    [Layout( typeof( MainLayout ) )]
    public partial class IncidentsPage
    {
        private IncidentGridFilterModel Filter { get; set; } = new();

        private DebounceHelper DebounceHelper { get; set; } = new();

        private TelerikGrid<IncidentGridModel> _grid;
        private bool _initialLoad = true;

        [Inject]
        private NavigationManager NavigationManager { get; set; }

        private int CurrentPage
        {
            get;
            set;
        } = 1;

        [Inject]
        private IncidentService IncidentService { get; set; }

        protected override async Task OnAfterRenderAsync( bool firstRender )
        {
            await base.OnAfterRenderAsync( firstRender );
        }

        protected override async Task OnParametersSetAsync()
        {
        }

        #region Grid and Actions

        private async Task ReadItems( GridReadEventArgs args )
        {
            // When the debounce helper returns true, this read ends without calling the service.
            if ( await DebounceHelper.DebounceAsync( SearchText, 0, 300 ) ) return;

            // A fresh model is built from the current property values, and the grid's paging and
            // sorting request is attached to it.
            var gridFilterModel = new IncidentGridFilterModel()
            {
                SearchText = SearchText,
                DataSourceRequest = args.Request,
                ShowInactive = ShowInactive
            };

            var gridResult = await IncidentService.GetGrid( gridFilterModel );
            gridResult.ToTelerikDataClientResult( args );
            _initialLoad = false;
        }

        private async Task AddEdit( string id = null )
        {
            if( id == null )
                NavigationManager.NavigateTo( "/incident/edit", false );
            else
                NavigationManager.NavigateTo( $"/incident/edit/{id}", false );
        }

        /// <summary>
        /// Input Text Model
        /// </summary>
        private string SearchText
        {
            get
            {
                // Null search text is reported as an empty string, so the debounce helper and the
                // service never see null.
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
            CurrentPage = 1;

            // The grid reference is null until the component has been rendered; until then only
            // the page number is reset.
            if ( _grid != null )
            {
                _grid.Rebind();
            }
        }

        public async Task ClearFilter()
        {
            // Replacing the whole model skips the property setters, so OnFilter is called
            // explicitly at the end.
            Filter = new IncidentGridFilterModel();

            var gridState = _grid.GetState();
            // Column filters live in the grid's own state rather than in Filter, so they are
            // cleared by writing an empty list back through SetStateAsync.
            gridState.FilterDescriptors = new List<Telerik.DataSource.IFilterDescriptor>();

            await _grid.SetStateAsync( gridState );

            OnFilter();
        }

        #endregion
    }
}
