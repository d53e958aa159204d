/*
 * Shows the user's locations as a Telerik grid and, in map view, as Google Maps markers for the
 * rows inside the visible map bounds. Filter setters, the geolocation callback and map idle events
 * all call OnFilter, which resets paging and rebinds the grid. The grid's read handler fills the
 * filter model with the user's coordinates and, in map view, the map bounds, then fetches up to
 * 200 rows and syncs the markers. Map center and zoom are saved to local storage on every idle
 * event and restored when the page initializes. Readiness flags and a pass counter decide when a
 * marker pass may run or must stop.
 */
using System.Linq;
using LorlaNor.Client.Components.Generic;
using LorlaNor.Client.Helpers;
using LorlaNor.Client.Layouts;
using LorlaNor.Client.Services.Api.Locations;
using LorlaNor.Shared.Extensions;
using LorlaNor.Shared.Models.Locations;
using GoogleMapsComponents;
using GoogleMapsComponents.Maps;
using Havit.Blazor.Components.Web.Bootstrap;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.JSInterop;
using Telerik.Blazor.Components;

namespace LorlaNor.Client.Pages.Locations;

[Authorize]
[Layout(typeof(MainLayout))]
[Route("/locations")]
public partial class LocationsPage : ComponentBase
{
    [Inject] private NavigationManager NavigationManager { get; set; }
    [Inject] private LocationService LocationService { get; set; }
    [Inject] private IGeolocationService GeolocationService { get; set; }
    [Inject] private IJSRuntime JsRuntime { get; set; }
    /// <summary>
    /// Holds the "previousLocation" and "previousZoom" keys: OnIdle writes them, OnInitializedAsync
    /// reads them and ClearFilter removes them.
    /// </summary>
    [Inject] private Blazored.LocalStorage.ILocalStorageService localStorage { get; set; }

    private LocationGridFilterModel Filter { get; set; } = new();
    private DebounceHelper DebounceHelper { get; set; } = new();
    private List<LocationGridModel> CurrentGridData { get; set; } = new();
    private bool _initialLoad = true;

    private int CurrentPage { get; set; } = 1;
    private LocationEditModal LocationEditModal;

    /// <summary>
    /// Markers now on the map, keyed by location Id, so each pass removes only stale markers and
    /// creates only missing ones.
    /// </summary>
    private List<MarkerExtra> _markers = new();

    #region Methods

    protected override async Task OnInitializedAsync()
    {
        // Goes through the SelectedView setter, which calls OnFilter; the grid reference is still
        // null here, so the null-conditional Rebind does nothing.
        SelectedView = "list";
        
        var previousCenter = await localStorage.GetItemAsync<LatLngLiteral>("previousLocation");
        var previousZoom = await localStorage.GetItemAsync<int?>("previousZoom");
        
        // With no saved center the default view is used; a saved center with no saved zoom falls
        // back to zoom 5 through ??.
        if (previousCenter is null)
        {
            mapOptions = new MapOptions()
            {
                Zoom = 5,
                Center = new LatLngLiteral { Lat = 40.1191680, Lng = -101.0254190 },
                MapTypeId = MapTypeId.Roadmap,
            };
        }
        else
        {
            mapOptions = new MapOptions()
            {
                Zoom = previousZoom ?? 5,
                Center = new LatLngLiteral { Lat = previousCenter.Lat, Lng = previousCenter.Lng },
                MapTypeId = MapTypeId.Roadmap,
            };
        }

        
        // When a position arrives it is stored so later reads send Lat/Long, and OnFilter forces a
        // new read that includes it.
        GeolocationService.GetCurrentPosition(result =>
        {
            _ = Task.Run(() =>
            {
                _coords = result.Coords;
                OnFilter();
            });
        });
    }

    protected override async Task OnAfterRenderAsync(bool firstRender)
    {
        await base.OnAfterRenderAsync(firstRender);
    }

    protected override async Task OnParametersSetAsync()
    {
    }
    #endregion

    #region Map

    private GoogleMap _map;
    private GoogleMapsComponents.Maps.MapOptions mapOptions;

    /// <summary>
    /// Runs after the map renders; the idle listener added here drives every later map-driven
    /// rebind, and _isMapReady lets LoadMapMarkers proceed.
    /// </summary>
    private async Task AfterMapRender()
    {
        await _map.InteropObject.AddListener("idle", () => OnIdle());
        _markers.Clear(); // a map shown again is a new map: the markers of the old one are not on it

        _isMapReady = true;
    }

    private async Task OnIdle()
    {
        // Bounds are stored before OnFilter because ReadItems copies _bounds into the filter in
        // map view.
        _bounds = await _map.InteropObject.GetBounds();
        await localStorage.SetItemAsync("previousLocation", await _map.InteropObject.GetCenter());
        await localStorage.SetItemAsync("previousZoom", await _map.InteropObject.GetZoom());

        OnFilter();
        
        StateHasChanged();
    }

    private GeolocationCoordinates _coords;
    private LatLngBoundsLiteral _bounds;
    private bool _isMapReady;
    private bool _isGridReady;
    /// <summary>
    /// Set when a marker pass starts and cleared only in OnFilter, so further loads are refused
    /// until the next filter change.
    /// </summary>
    private bool _isMarkersLoading;
    /// <summary>
    /// Incremented at the start of each marker pass; a running pass compares its captured value to
    /// learn that a newer pass has started.
    /// </summary>
    private int _markerPass;
    private string _selectedView;

    #endregion

    #region Grid

    /// <summary>
    /// Grid read handler, reached through Rebind; when DebounceAsync returns true the read ends
    /// without fetching.
    /// </summary>
    private async Task ReadItems(GridReadEventArgs args)
    {
        var debounce = await DebounceHelper.DebounceAsync(SearchText);

        if (debounce) { return; }

        Filter.DataSourceRequest = args.Request;
        Filter.Lat = _coords?.Latitude;
        Filter.Long = _coords?.Longitude;

        if (SelectedView == "map")
        {
            Filter.North = _bounds.North;
            Filter.East = _bounds.East;
            Filter.West = _bounds.West;
            Filter.South = _bounds.South;
        }
        else
        {
            Filter.North = null;
            Filter.East = null;
            Filter.West = null;
            Filter.South = null;
        }
        
        // Paging from the grid request is overridden: every read asks for page 1 with 200 rows, so
        // grid and map show at most the first 200 matches.
        Filter.DataSourceRequest.PageSize = 200;
        Filter.DataSourceRequest.Page = 1;

        (await LocationService.GetGrid(Filter)).ToTelerikDataClientResult(args);

        // Kept so marker creation and marker click handlers work from the latest result.
        CurrentGridData = args.Data.Cast<LocationGridModel>().ToList();

        _isGridReady = true;

        // Returns at once unless both the map and the grid have reported ready.
        await LoadMapMarkers();

        _initialLoad = false;
    }
    /// <summary>
    /// A null id opens the create route; any other id opens the edit route for that location.
    /// </summary>
    private async Task AddEdit(string id = null)
    {
        if (id == null)
        {
            NavigationManager.NavigateTo("/location/edit");
        }
        else
        {
            NavigationManager.NavigateTo($"/location/edit/{id}");
        }
    }
    private async Task AddAsDriver()
    {
        // The modal reference is set only once the component has rendered.
        if (LocationEditModal != null)
        {
            await LocationEditModal.AddEdit();
        }
    }
    private async Task View(string id = null)
    {
        NavigationManager.NavigateTo($"/location/view/{id}");
    }
    private async Task ImportLocations()
    {
        if (LocationImportModal == null) return;

        await LocationImportModal.Show();
    }

    #endregion
    
    private async Task LoadMapMarkers()
    {
        // Both the map and at least one grid read are needed before markers can be placed.
        if (!_isGridReady || !_isMapReady) return;

        if (_isMarkersLoading) return;
        
        _isMarkersLoading = true;
        var pass = ++_markerPass;
        
        // Rows with no coordinate, or with a latitude or longitude of exactly 0, get no marker.
        var gridData = CurrentGridData.Where(m => m.Latitude.HasValue && m.Longitude.HasValue)
            .Where(m => m.Latitude != 0 && m.Longitude != 0).ToList();

        // A marker whose Id is absent from the new rows is detached with SetMap(null) and dropped
        // from the list.
        var markersToDel = _markers.Where(m => gridData.All(g => g.Id != m.Id)).ToList();

        foreach (var marker in markersToDel)
        {
            await marker.Marker.SetMap(null);
            _markers.Remove(marker);
        }

        // Rows that already have a marker are skipped, so a location still in view after a pan
        // keeps its marker.
        gridData = gridData.Where(m => _markers.All(g => g.Id != m.Id)).ToList();
        
        foreach (var item in gridData)
        {
            try
            {
                var option = new GoogleMarkerOptions()
                {
                    Position = new LatLngLiteral { Lat = (double)item.Latitude.Value, Lng = (double)item.Longitude.Value },
                    Map = _map.InteropObject,
                    Title = item.Name ?? "",
                };

                var marker = await Marker.CreateAsync(_map.JsRuntime, option);

                // The name and the id are HTML-encoded, and the id is also URL-escaped, before
                // they are placed in the info window markup.
                var html =
                    $"<div style='font-weight:bold;'>{System.Net.WebUtility.HtmlEncode(item.Name)}</div>" +
                    $"<a style='float: right;' href='/location/view/{System.Net.WebUtility.HtmlEncode(Uri.EscapeDataString(item.Id ?? ""))}'>View Location</a>" +
                    $"<a class='me-3' href='https://www.google.com/maps/search/?api=1&query={(double)item.Latitude.Value},{item.Longitude.Value}'>View on Google Maps</a>";

                var infoWindow = await InfoWindow.CreateAsync(_map.JsRuntime, new InfoWindowOptions
                {
                    Content = html,
                    Position = new LatLngLiteral
                    {
                        Lat = (double)item.Latitude.Value, Lng = (double)item.Longitude.Value,
                    }
                });
                // A click stops the event and opens this marker's own info window at the marker.
                await marker.AddListener<MouseEvent>("click", async (MouseEvent e) =>
                {
                    var model = CurrentGridData.FirstOrDefault(m =>
                        (double?)m.Latitude == e.LatLng.Lat && (double?)m.Longitude == e.LatLng.Lng);

                    await e.Stop();

                    await marker.GetTitle();

                    await infoWindow.Open(_map.InteropObject, marker);

                    StateHasChanged();
                });
                // A pass that a newer one (after a pan or filter) has overtaken drops its marker
                // and stops, as the newer pass makes the markers still missing.
                if (pass != _markerPass)
                {
                    await marker.SetMap(null);
                    break;
                }
                // Recorded only after the pass check, so the list holds only markers still on the
                // map.
                _markers.Add(new MarkerExtra
                {
                    Id = item.Id,
                    Marker = marker
                });
            }
            catch (Exception)
            {
            }
        }
    }

    #region Filter

    /// <summary>
    /// Choosing "list" rebinds at once; choosing "map" does not, and the map's idle handler later
    /// stores bounds and rebinds.
    /// </summary>
    private string SelectedView
    {
        get => _selectedView;
        set
        {
            _selectedView = value;
            
            if (value == "list")
            {
                OnFilter();
            }
        }
    }
    
    
    
    private string SearchText
    {
        // A null search text is shown as empty; each change rebinds, and ReadItems debounces the
        // typing.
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

    /// <summary>
    /// Clearing _isMarkersLoading lets the marker pass after the coming read start, and
    /// ++_markerPass in that pass stops any older pass.
    /// </summary>
    private void OnFilter()
    {
        CurrentPage = 1;
        _isMarkersLoading = false;
        _grid?.Rebind();
    }

    /// <summary>
    /// Replaces the whole filter model, clears the grid's filter descriptors, forgets the saved
    /// view and recenters the map on the default at zoom 5 before rebinding.
    /// </summary>
    public async Task ClearFilter()
    {
        Filter = new LocationGridFilterModel();
        var state = _grid.GetState();
        state.FilterDescriptors = new List<Telerik.DataSource.IFilterDescriptor>();
        await _grid.SetStateAsync(state);
        await localStorage.RemoveItemAsync("previousLocation");
        await localStorage.RemoveItemAsync("previousZoom");

        if (_map != null) await _map.InteropObject.SetCenter(new LatLngLiteral() { Lat = 40.1191680, Lng = -101.0254190 });
        if (_map != null) await _map.InteropObject.SetZoom(5);
        
        OnFilter();
    }
    #endregion

    //Grid
    private TelerikGrid<LocationGridModel> _grid;
    /// <summary>
    /// Null until rendered, which ImportLocations checks before showing it.
    /// </summary>
    private LocationImportModal LocationImportModal { get; set; }
    
}
