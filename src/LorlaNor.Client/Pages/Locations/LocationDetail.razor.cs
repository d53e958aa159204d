/*
 * Code-behind for a Blazor page that adds or edits one location and manages its contacts, photos,
 * notes and directions. The route Id drives OnParametersSetAsync, which loads the model through
 * LoadData and rebuilds the EditContext that both the form and server-side validation use.
 * OnValidSubmit picks Add or Update based on whether the loaded model has an Id, then reloads by
 * the returned id so the child grids and modals have a saved location to attach to. The contact
 * and photo grids fetch each page from their services in Telerik read handlers. The contact and
 * photo modals, when closed, rebind their grid and reload the model.
 */
using LorlaNor.Client.Components.Generic.Selectors;
using LorlaNor.Client.Helpers;
using LorlaNor.Client.Services.Api.Address;
using LorlaNor.Client.Services.Api.Contacts;
using LorlaNor.Client.Services.Api.Locations;
using LorlaNor.Client.Services.Api.LocationPhotos;
using LorlaNor.Client.Services.Api.Ppes;
using LorlaNor.Shared.Constants.Generic;
using LorlaNor.Shared.Extensions;
using LorlaNor.Shared.Helpers;
using LorlaNor.Shared.Models.Address;
using LorlaNor.Shared.Models.Contacts;
using LorlaNor.Shared.Models.Generic;
using LorlaNor.Shared.Models.Locations;
using LorlaNor.Shared.Models.LocationPhotos;
using LorlaNor.Shared.Models.Photos;
using Havit.Blazor.Components.Web;
using Havit.Blazor.Components.Web.Bootstrap;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using Telerik.Blazor.Components;
using Telerik.DataSource;

namespace LorlaNor.Client.Pages.Locations;

[Authorize]
[Layout(typeof(Layouts.MainLayout))]
[Route("/location/edit/{Id}")]
[Route("/location/edit")]
public partial class LocationDetail
{
    /// <summary>
    /// Null when the page is reached through /location/edit; after a successful add, OnValidSubmit
    /// sets it from the server response.
    /// </summary>
    [Parameter] public string? Id { get; set; }

    [Inject] private NavigationManager NavigationManager { get; set; }

    [Inject] private LocationService LocationService { get; set; }

    [Inject] private PpeService PpeService { get; set; }

    [Inject] protected IHxMessageBoxService MessageBox { get; set; }

    [Inject] private IHxMessengerService MessengerService { get; set; }

    [Inject] private ContactService ContactService { get; set; }

    [Inject] private LocationPhotoService LocationPhotoService { get; set; }

    [Inject] private AddressService AddressService { get; set; }

    [Inject] public IJSRuntime JS { get; set; }

    private string Title => IsNew ? "Add Location" : "Edit Location";

    LocationEditModel LocationEditModel { get; set; } = new LocationEditModel();

    private string DropdownPlaceholder = "Placeholder";

    private List<DropdownItem> PlaceholderDropdownItems { get; set; } = new()
    {
        new DropdownItem
        {
            Name = "Placeholder",
            Value = "Placeholder"
        }
    };

    /// <summary>
    /// Uses the loaded model's Id rather than the route Id, so a location that has just been added
    /// and reloaded switches to edit mode; a null model also counts as new.
    /// </summary>
    private bool IsNew => LocationEditModel?.Id == null;

    private string _persistentTabId = "details";
    private List<string> _additionalErrors = new();

    /// <summary>
    /// UpdateCountry checks the current State against this selector's Data to tell whether it holds
    /// a province value.
    /// </summary>
    private ProvinceSelector ProvinceSelector { get; set; } = new();
    private IEnumerable<DropdownItem> _ppes;

    /// <summary>
    /// PreventSubmit and ShouldISubmit use these two flags together to tell a submit caused by the
    /// Enter key from one caused by a click.
    /// </summary>
    public bool shouldsubmit { get; set; } = false;
    public bool entersubmit { get; set; } = false;

    IEnumerable<LocationPhotoGridModel> SelectedPhotos { get; set; } = Enumerable.Empty<LocationPhotoGridModel>();

    private EditContext? EditContext { get; set; }

    private ContactGridFilterModel FilterContacts { get; set; } = new();

    private TelerikGrid<ContactGridModel>? _gridContacts;

    private bool _saving;

    private DebounceHelper DebounceHelper { get; set; } = new();

    private LocationPhotoGridFilterModel FilterPhotos { get; set; } = new();

    private TelerikGrid<LocationPhotoGridModel>? _gridPhotos;

    private int CurrentPage { get; set; } = 1;

    private HxModal? _importLocationsModal;

    /// <summary>
    /// Each keeps the value last used for the other country, so switching between US and CA
    /// restores it.
    /// </summary>
    private string? OldStateName { get; set; }
    private string? OldProvinceName { get; set; }

    private bool _initialLoad = true;

    private LocationContactEditModal? LocationContactEditModal { get; set; }
    private LocationPhotoEditModal? LocationPhotoEditModal { get; set; }
    private LocationNoteEditModal? LocationNoteEditModal { get; set; }
    private LocationDirectionEditModal? LocationDirectionEditModal { get; set; }

    /// <summary>
    /// Creates an empty model and context so the form can render before the first load; the PPE
    /// dropdown items are fetched once per component instance.
    /// </summary>
    protected override async Task OnInitializedAsync()
    {
        LocationEditModel = new LocationEditModel();
        EditContext = new(LocationEditModel);
        _ppes = await PpeService.GetSelector();
    }

    /// <summary>
    /// Runs on every parameter change, so moving from one location id to another in the same
    /// component clears old errors, reloads, and resets the contact filter to the new Id.
    /// </summary>
    protected override async Task OnParametersSetAsync()
    {
        _additionalErrors.Clear();
        await LoadData(Id);
        EditContext = new(LocationEditModel);
        FilterContacts = new ContactGridFilterModel() { LocationId = Id };
    }

    private async Task OnValidSubmit()
    {
        _saving = true;
        _additionalErrors.Clear();

        // Chooses the call from IsNew, so the same handler serves both the add and edit routes.
        var response = IsNew
            ? await LocationService.Add(LocationEditModel)
            : await LocationService.Update(LocationEditModel);

        // 201 success response, handle validation error response
        if (response.HttpResponseMessage.IsSuccessStatusCode)
        {
            MessengerService.AddInformation(IsNew ? "Location created successfully." : "Location updated successfully.");
            // Set the Id, so additional photos/documents can be added
            Id = response.Data;
            // Reloading by the returned id fills in server-set fields, including Id, which flips
            // IsNew to false.
            await LoadData(response.Data);
        }
        else // 400 validation errors
        {
            // Messages for known fields are attached to the EditContext; anything left over comes
            // back as the list shown separately.
            _additionalErrors = ApiResponseHelper.ProcessServerValidation(EditContext!, response);
        }

        _saving = false;
    }

    private async Task SaveAndClose()
    {
        if (EditContext == null)
        {
            return;
        }

        // Saves only if client validation passes, and navigates away only if neither server list
        // nor EditContext holds errors afterward; a 400 with a field error leaves the user on the
        // page with that message.
        if (EditContext.Validate())
        {
            shouldsubmit = true;
            await this.OnValidSubmit();

            if ((_additionalErrors == null || _additionalErrors.Count == 0) && !EditContext.GetValidationMessages().Any())
            {
                await HandleCloseClick();
            }
        }
    }

    protected async Task LoadData(string? id = null)
    {
        // A null id, or a GetById result of null, both produce an empty model, which puts the page
        // in add mode.
        LocationEditModel = id != null ? await LocationService.GetById(id) ?? new() : new();
        EditContext = new(LocationEditModel);
        StateHasChanged();
    }

    public void PreventSubmit(KeyboardEventArgs ev)
    {
        if (ev.Key == "Enter")
        {
            entersubmit = true;
        }
    }

    /// <summary>
    /// Pressing Enter sets entersubmit, so the next call leaves shouldsubmit false and clears the
    /// flag; a later call without Enter sets shouldsubmit true.
    /// </summary>
    public void ShouldISubmit()
    {
        if (entersubmit)
        {
            shouldsubmit = false;
        }
        else
        {
            shouldsubmit = true;
        }

        entersubmit = false;
    }

    private async Task Delete()
    {
        _additionalErrors.Clear();

        // Declining the prompt does nothing further, although earlier errors have already been
        // cleared.
        var confirmed = await MessageBox.ConfirmAsync("Delete Location", $"Are you sure you want to delete location {LocationEditModel.Name}?");

        if (confirmed)
        {
            var response = await LocationService.Delete(LocationEditModel.Id);

            if (response.HttpResponseMessage.IsSuccessStatusCode)
            {
                await HandleCloseClick();
            }
            else
            {
                // On failure, shows the server's extra error messages instead of navigating.
                _additionalErrors = response.AdditionalErrors;
            }
        }
    }

    private async Task HandleCloseClick()
    {
        NavigationManager.NavigateTo("/locations");
    }

    /// <summary>
    /// The two blocks run one after another on the updated State. Example: State holds a province P
    /// found in ProvinceSelector.Data and the user picks US; the first block stores P in
    /// OldProvinceName and restores OldStateName. The second block is skipped because the country
    /// is not CA. Switching back to CA stores the US state and restores P.
    /// </summary>
    private async Task UpdateCountry(Country? country)
    {
        LocationEditModel.Country = country;
        if (ProvinceSelector.Data.Any(m => m.Value == LocationEditModel.State) ||
            LocationEditModel.State == null)
        {
            if (LocationEditModel.Country == Country.US)
            {
                OldProvinceName = LocationEditModel.State;
                LocationEditModel.State = OldStateName;
            }
        }

        if (!ProvinceSelector.Data.Any(m => m.Value == LocationEditModel.State) ||
            LocationEditModel.State == null)
        {
            if (LocationEditModel.Country == Country.CA)
            {
                OldStateName = LocationEditModel.State;
                LocationEditModel.State = OldProvinceName;
            }
        }

        StateHasChanged();
    }

    private async Task ReadItemsContacts(GridReadEventArgs args)
    {
        // Returns true when a newer call has superseded this one, so only the last of a burst of
        // rebinds fetches data.
        var debounce = await DebounceHelper.DebounceAsync(SearchText);

        if (debounce)
        {
            return; // Debounced, a new call is initiated
        }

        // Building the request model
        var request = new ContactGridFilterModel()
        {
            LocationId = Id,
            SearchText = FilterContacts.SearchText,
            ShowInactive = FilterContacts.ShowInactive,
            DataSourceRequest = args.Request
        };

        // The request combines the current search and inactive filters with the grid's own paging,
        // sorting and filtering from args.Request.
        var response = await ContactService.GetGrid(request);

        // This extension method takes an ODataResult, but if you need to set up your own IEnumerable result you can still use the GridReadEventArgs.SetDataClientResult overloads 
        response.ToTelerikDataClientResult(args);

        _initialLoad = false;
    }

    private async Task AddEditContacts(string? id = null)
    {
        if (LocationContactEditModal == null)
        {
            return;
        }

        // Passes the model's Id rather than the route Id, so a location that has not been saved
        // gives the modal a null location id.
        await LocationContactEditModal.AddEdit(LocationEditModel?.Id, id);
    }

    /// <summary>
    /// Setting the text triggers a rebind on every change; the debounce in ReadItemsContacts keeps
    /// fast typing from sending one request per keystroke.
    /// </summary>
    private string SearchText
    {
        get => FilterContacts.SearchText ?? "";
        set
        {
            FilterContacts.SearchText = value;
            OnFilterContacts();
        }
    }

    private bool ShowInactive
    {
        get => FilterContacts.ShowInactive;
        set
        {
            FilterContacts.ShowInactive = value;
            OnFilterContacts();
        }
    }

    private void OnFilterContacts()
    {
        // Resets to page one so a narrower filter does not leave the grid on a page past its end;
        // the null check covers the grid before first render.
        CurrentPage = 1;
        _gridContacts?.Rebind();
    }

    /// <summary>
    /// Keeps LocationId in the new filter, clears the grid's column filters through its state, then
    /// rebinds.
    /// </summary>
    public async Task ClearFilter()
    {
        FilterContacts = new ContactGridFilterModel() { LocationId = Id };
        GridState<ContactGridModel> state = _gridContacts.GetState();
        state.FilterDescriptors = new List<IFilterDescriptor>();
        await _gridContacts.SetStateAsync(state);

        OnFilterContacts();
    }

    /// <summary>
    /// Unlike contacts, photos have no debounce or search text; only the location id and the grid
    /// request are sent.
    /// </summary>
    private async Task ReadItemsPhotos(GridReadEventArgs args)
    {
        // Building the request model
        var request = new LocationPhotoGridFilterModel()
        {
            LocationId = Id,
            DataSourceRequest = args.Request
        };

        var response = await LocationPhotoService.GetGrid(request);

        // This extension method takes an ODataResult, but if you need to set up your own IEnumerable result you can still use the GridReadEventArgs.SetDataClientResult overloads 
        response.ToTelerikDataClientResult(args);

        _initialLoad = false;
    }

    private async Task AddEditPhotos(string? id = null)
    {
        if (LocationPhotoEditModal == null)
        {
            return;
        }

        await LocationPhotoEditModal.AddEdit(Id, id);
    }

    private void OnSelect(IEnumerable<LocationPhotoGridModel> selectionList)
    {
        SelectedPhotos = selectionList;
    }

    private async Task DownloadAsync(string id)
    {
        var photo = await LocationPhotoService.GetById(id);

        await JS.InvokeAsync<object>(
            "DownloadFile",
            photo.OriginalFileName,
            photo.Url
        );
    }

    /// <summary>
    /// Sends the ids of the selected photos so the zip can be delivered by email; the message box
    /// appears once the call returns.
    /// </summary>
    private async Task DownloadSelectedPhotosAsync()
    {
        await LocationPhotoService.EmailZip(new PhotoZipModel()
        {
            PhotoIds = SelectedPhotos.Select(m => m.Id).ToList()
        });

        await MessageBox.ShowAsync("Request Sent", "You should receive an email shortly with a download link.");
    }

    private async Task SelectAllPhotosAsync()
    {
        // Grid Data holds only the rows currently loaded, so this selects the visible page rather
        // than every photo of the location.
        SelectedPhotos = _gridPhotos.Data;
        _gridPhotos.SelectedItems = _gridPhotos.Data;
        StateHasChanged();
    }

    /// <summary>
    /// Rebinds the photo grid to show changes from the modal, then reloads the location model.
    /// </summary>
    private async Task PhotoModalClosed()
    {
        OnFilterPhotos();
        await LoadData(Id);
    }

    private async Task ContactsModalClosed()
    {
        OnFilterContacts();
        await LoadData(Id);
    }

    private void OnFilterPhotos()
    {
        // Clears the selection before rebinding so ids of rows that are no longer shown are not
        // later sent in a zip request.
        SelectedPhotos = new List<LocationPhotoGridModel>();
        CurrentPage = 1;
        _gridPhotos?.Rebind();
    }

    public async Task ClearFilterPhotos()
    {
        FilterPhotos = new LocationPhotoGridFilterModel();
        GridState<LocationPhotoGridModel> state = _gridPhotos.GetState();
        state.FilterDescriptors = new List<IFilterDescriptor>();
        await _gridPhotos.SetStateAsync(state);

        OnFilterPhotos();
    }

    private async Task AddEditNotes(string? id = null)
    {
        if (LocationNoteEditModal == null)
        {
            return;
        }

        await LocationNoteEditModal.AddEdit(Id, id);
    }

    private async Task AddEditDirections(string? id = null)
    {
        if (LocationDirectionEditModal == null)
        {
            return;
        }

        await LocationDirectionEditModal.AddEdit(Id, id);
    }

    private async Task GeoCodeAddress()
    {
        // Builds one query string from address, city, state and zip, then uses only the first
        // match.
        var locations = await AddressService.SearchAddress($"{LocationEditModel.Address} {LocationEditModel.City} {LocationEditModel.State}, {LocationEditModel.Zip}");

        if (locations != null && locations.Any())
        {
            var location = locations.First();
            // The cast converts the result coordinates to the decimal fields on the model.
            LocationEditModel.Latitude = (decimal)location.Latitude;
            LocationEditModel.Longitude = (decimal)location.Longitude;
            StateHasChanged();
            MessengerService.AddInformation("Location lat/long was found");
        }
        else
        {
            MessengerService.AddError("Location not found");
        }
    }
}
