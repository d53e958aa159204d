/*
 * Blazor page for authorized users that shows one location's details inside the main layout.
 * Whenever parameters are set, it fetches the location's edit model by the route Id through
 * LocationService. Handler methods forward the page Id and a clicked item to child edit modals.
 * Items that have no Id but carry a PendingChangeId go to EditPendingChange; all other items go to
 * AddEdit.
 */
using System.Threading.Tasks;
using LorlaNor.Client.Components;
using LorlaNor.Client.Components.Generic;
using LorlaNor.Client.Layouts;
using LorlaNor.Client.Services.Api.Locations;
using LorlaNor.Shared.Models;
using LorlaNor.Shared.Models.Contacts;
using LorlaNor.Shared.Models.LocationPhotos;
using LorlaNor.Shared.Models.Locations;
using Havit.Blazor.Components.Web.Bootstrap;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.JSInterop;

namespace LorlaNor.Client.Pages.Locations;

[Layout(typeof(MainLayout))]
[Authorize]
public partial class LocationDetailView : ComponentBase
{
    /// <summary>
    /// Each handler below returns without effect while its matching modal field is still null.
    /// </summary>
    private LocationNoteEditModal LocationNoteEditModal;
    private LocationDirectionEditModal LocationDirectionEditModal;
    private LocationContactEditModal LocationContactEditModal;
    private LocationPhotoEditModal LocationPhotoEditModal;
    private LocationEditModal LocationEditModal;
    private LocationPpeEditModal LocationPpeEditModal;

    [Inject]
    private NavigationManager NavigationManager { get; set; }

    [Inject]
    private LocationService LocationService { get; set; }

    [Inject]
    protected IHxMessageBoxService MessageBox { get; set; }

    [Inject]
    private IJSRuntime JsInterop { get; set; }

    [Parameter]
    public string Id { get; set; }

    private LocationEditModel LocationEditModel { get; set; }

    /// <summary>
    /// Runs on every parameter change, so switching to another location Id reloads the model.
    /// </summary>
    protected override async Task OnParametersSetAsync()
    {
        await LoadData(Id);
    }

    protected async Task LoadData(string id = null)
    {
        // A null id, or a null result from GetById, leaves an empty LocationEditModel, so the
        // model is not null after a completed load.
        LocationEditModel = id != null
            ? await LocationService.GetById(id, null) ?? new LocationEditModel()
            : new LocationEditModel();
        // Asks for a re-render once the model has been replaced.
        StateHasChanged();
    }

    private async Task AddEditLocationNote(LocationNoteEditModel item = null)
    {
        if (LocationNoteEditModal == null)
        {
            return;
        }

        // Example: with item null, both null-conditionals give null and AddEdit gets a null item
        // Id, which is the add case. With Id null and PendingChangeId set, the item goes to the
        // pending-change editor.
        if (item?.Id == null && item?.PendingChangeId != null)
        {
            await LocationNoteEditModal.EditPendingChange(Id, item);
        }
        else
        {
            // An item that has an Id is edited by that Id even if it also has a PendingChangeId.
            await LocationNoteEditModal.AddEdit(Id, item?.Id, null);
        }
    }

    private async Task AddEditLocationDirection(LocationDirectionEditModel item = null)
    {
        if (LocationDirectionEditModal == null)
        {
            return;
        }

        if (item?.Id == null && item?.PendingChangeId != null)
        {
            await LocationDirectionEditModal.EditPendingChange(Id, item);
        }
        else
        {
            await LocationDirectionEditModal.AddEdit(Id, item?.Id, null);
        }
    }

    private async Task AddEditLocationContact(ContactEditModel item = null)
    {
        if (LocationContactEditModal == null)
        {
            return;
        }

        if (item?.Id == null && item?.PendingChangeId != null)
        {
            await LocationContactEditModal.EditPendingChange(Id, item);
        }
        else
        {
            await LocationContactEditModal.AddEdit(Id, item?.Id, null);
        }
    }

    private async Task AddEditLocationPhoto(LocationPhotoEditModel item = null)
    {
        if (LocationPhotoEditModal == null)
        {
            return;
        }

        if (item?.Id == null && item?.PendingChangeId != null)
        {
            await LocationPhotoEditModal.EditPendingChange(Id, item);
        }
        else
        {
            await LocationPhotoEditModal.AddEdit(Id, item?.Id, null);
        }
    }

    /// <summary>
    /// The location itself has no pending-change branch, so only the page Id is passed on.
    /// </summary>
    private async Task EditLocation()
    {
        if (LocationEditModal == null)
        {
            return;
        }

        await LocationEditModal.AddEdit(Id, null);
    }

    private async Task EditLocationPpe()
    {
        if (LocationPpeEditModal == null)
        {
            return;
        }

        // Like EditLocation, this opens the modal for the page Id only.
        await LocationPpeEditModal.AddEdit(Id, null);
    }
}
