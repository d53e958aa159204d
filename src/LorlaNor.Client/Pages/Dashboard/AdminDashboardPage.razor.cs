/*
 * Serves the authorized admin page at /admin/dashboard, which lists drivers' pending location
 * changes for review. On initialization it waits for the cascaded authentication state, fetches
 * every pending change with an empty filter and builds the driver, location and date dropdown
 * options from that one result. Each dropdown handler writes one field of Filter and re-queries
 * with all three fields, replacing the list. Reject asks for confirmation, calls the service and
 * re-queries. Approval and the edit actions pass the chosen item's ids to modal components held in
 * fields.
 */
using LorlaNor.Client.Helpers;
using LorlaNor.Client.Layouts;
using LorlaNor.Client.Services.Api.PendingChanges;
using LorlaNor.Shared.Entities;
using LorlaNor.Shared.Models.Dashboard;
using LorlaNor.Shared.Models.Generic;
using LorlaNor.Shared.Models.LocationPhotos;
using LorlaNor.Shared.Models.Locations;
using GoogleMapsComponents.Maps;
using Havit.Blazor.Components.Web;
using Havit.Blazor.Components.Web.Bootstrap;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.JSInterop;
using System.Collections.Generic;
using System.Threading.Tasks;
using System;
using Microsoft.AspNetCore.Components.Web;
using LorlaNor.Shared.Models.NoteCategories;
using LorlaNor.Shared.Models.Contacts;
using LorlaNor.Shared.Models.Ppes;
using LorlaNor.Shared.Models.PendingChanges;
using Newtonsoft.Json.Linq;
using System.Linq;
using Telerik.Blazor.Components;
using LorlaNor.Client.Pages.Locations;
using Telerik.SvgIcons;
using Agilx.Extensions;

namespace LorlaNor.Client.Pages.Dashboard
{
    [Authorize]
    [Layout(typeof(MainLayout))]
    [Route("/admin/dashboard")]
    public partial class AdminDashboardPage : ComponentBase
    {

        [CascadingParameter] private Task<AuthenticationState>? AuthState { get; set; }
        [Inject] private IHxMessengerService MessengerService { get; set; }
        [Inject] private NavigationManager NavigationManager { get; set; }
        [Inject] private PendingChangesService PendingChangesService { get; set; }
        [Inject] protected IHxMessageBoxService MessageBox { get; set; }
        [Inject] IJSRuntime JsInterop { get; set; }

        /// <summary>
        /// Holds the current dropdown selections; OnFilter sends all three at once, so choosing a
        /// driver and then a date narrows the list by both.
        /// </summary>
        private AdminDashboardFilterModel Filter { get; set; } = new AdminDashboardFilterModel();
        /// <summary>
        /// Null until LoadData returns; OnFilter replaces it with each filtered result.
        /// </summary>
        private List<PendingChangesEditModel> _pendingChanges;

        private List<DropdownItem> _drivers = new();
        private List<DropdownItemDate> _dates = new();
        private List<DropdownItem> _locations = new();

        private ApproveChangeModal ApproveChangeModal { get; set; } // Referenced to be able to show the modal modal
        private LocationNoteEditModal LocationNoteEditModal;
        private LocationDirectionEditModal LocationDirectionEditModal;
        private LocationContactEditModal LocationContactEditModal;
        private LocationPhotoEditModal LocationPhotoEditModal;
        private LocationEditModal LocationEditModal;
        private LocationPpeEditModal LocationPpeEditModal;

        protected override async Task OnInitializedAsync()
        {
            // Without a cascaded authentication state, initialization stops before loading, so
            // _pendingChanges stays null and the dropdown lists stay empty.
            if (this.AuthState == null)
            {
                return;
            }

            // The awaited state is not read; awaiting it only delays loading until authentication
            // has resolved.
            await this.AuthState;
            await LoadData();
        }

        private async Task LoadData()
        {
            // Uses an empty filter model, so the options below come from the unfiltered set;
            // OnFilter never rebuilds them, so they stay as first loaded even after a reject.
            _pendingChanges = (await PendingChangesService.Get(new PendingChangesFilterModel())).Data;

            // Distinct relies on DropdownItem's default equality, and ordering by Name puts any
            // null names first.
            _drivers = _pendingChanges.Select(x => new DropdownItem
            {
                Value = x.DriverId,
                Name = x.DriverName
            })
            .Distinct()
            .OrderBy(x => x.Name)
            .ToList();

            // A change without ExistingLocationData yields an entry whose Value and Name are both
            // null.
            _locations = _pendingChanges.Select(x => new DropdownItem
            {
                Value = x.ExistingLocationData?.Id,
                Name = x.ExistingLocationData?.Name
            })
            .Distinct()
            .OrderBy(x => x.Name)
            .ToList();

            // Ordered by the date value rather than the formatted name, so days sort
            // chronologically.
            _dates = _pendingChanges.Select(x => new DropdownItemDate
            {
                Value = x.DateCreatedUtc.Date,
                // Named by the UTC date it filters on, so two changes of one UTC day share one entry.
                Name = x.DateCreatedUtc.Date.ToString("d"),
            })
            .Distinct()
            .OrderBy(x => x.Value)
            .ToList();
        }

        private async Task OnFilter()
        {
            // Driver and location ids go through as chosen, but the date goes through
            // ToUniversalTime, which treats an Unspecified value as local: midnight picked in a
            // UTC+2 zone becomes 22:00 of the previous UTC day. The filter model then passes
            // through SpecifyDateTimeKind with Utc before the request.
            _pendingChanges = (await PendingChangesService.Get(new PendingChangesFilterModel
            {
                DriverId = Filter.DriverId,
                LocationId = Filter.LocationId,
                CreateDateOnlyUtc = Filter.DateCreatedUtc?.ToUniversalTime()
            }.SpecifyDateTimeKind(DateTimeKind.Utc, false))).Data;

            // Requests a render so the list shows the new result.
            StateHasChanged();
        }

        private bool _showWelcome { get; set; } = true;

        private async Task Edit(string locationId)
        {
            // Calls the browser's window.open with _blank, so the location edit page opens in a
            // new tab and the dashboard keeps its filters.
            await JsInterop.InvokeVoidAsync("open", "/location/edit/" + locationId, "_blank");
        }

        private async Task Reject(PendingChangesEditModel item)
        {
            // Nothing is sent unless the user confirms.
            if (await MessageBox.ConfirmAsync("Reject Change", "Are you sure you want to reject this change?"))
            {
                var response = await PendingChangesService.Reject(item.Id);
                if (response.HttpResponseMessage.IsSuccessStatusCode)
                {
                    // Re-runs the current filter rather than dropping the item locally, so the
                    // list matches the server; on failure the list is left as it was.
                    await OnFilter();
                    MessengerService.AddInformation("Update Successful");
                }
                else
                {
                    MessengerService.AddError("Error Rejecting Pending Change");
                }
            }
        }

        private async Task Approve(PendingChangesEditModel item)
        {
            // Approval itself happens in the modal, which gets only the change id; nothing here
            // refreshes the list. If the modal reference is not yet set, the click does nothing.
            if (ApproveChangeModal is not null)
                await ApproveChangeModal.Show(item.Id);
        }

        /// <summary>
        /// Each filter handler sets one field and re-queries at once, keeping the other two
        /// selections.
        /// </summary>
        private async Task DriverFilterChanged(string arg)
        {
            Filter.DriverId = arg;
            await OnFilter();
        }

        private async Task LocationFilterChanged(string arg)
        {
            Filter.LocationId = arg;
            await OnFilter();
        }

        private async Task DateFilterChanged(DateTime? arg)
        {
            Filter.DateCreatedUtc = arg;
            await OnFilter();
        }

        // Edit Location Note Modal
        private async Task AddEditLocationNote(string locationId, string entityId, LocationNoteEditModel item, string pendingChangeId)
        {
            // Returns silently while the modal reference is unset.
            if (LocationNoteEditModal is null)
                return;

            // The pending change id is set on the item before branching, so an item passed to
            // EditPendingChange carries it.
            item.PendingChangeId = pendingChangeId;

            // An item without an Id is handed to the modal as it is; an item with an Id is opened
            // through AddEdit by locationId, entityId and pendingChangeId.
            if (item?.Id == null)
                await LocationNoteEditModal.EditPendingChange(locationId, item);
            else
                await LocationNoteEditModal.AddEdit(locationId, entityId, pendingChangeId);
        }

        private async Task AddEditLocationDirection(string locationId, string entityId, LocationDirectionEditModel item, string pendingChangeId)
        {
            if (LocationDirectionEditModal is null)
                return;

            item.PendingChangeId = pendingChangeId;

            // Same branch as the note handler: no Id means the item itself goes to the modal.
            if (item?.Id == null)
                await LocationDirectionEditModal.EditPendingChange(locationId, item);
            else
                await LocationDirectionEditModal.AddEdit(locationId, entityId, pendingChangeId);
        }

        private async Task AddEditLocationContact(string locationId, string entityId, ContactEditModel item, string pendingChangeId)
        {
            if (LocationContactEditModal is null)
                return;

            item.PendingChangeId = pendingChangeId;

            // Same branch as the note handler, applied to a contact.
            if (item?.Id == null)
                await LocationContactEditModal.EditPendingChange(locationId, item);
            else
                await LocationContactEditModal.AddEdit(locationId, entityId, pendingChangeId);
        }

        private async Task AddEditLocationPhoto(string locationId, string entityId, LocationPhotoEditModel item, string pendingChangeId)
        {
            if (LocationPhotoEditModal is null)
                return;

            item.PendingChangeId = pendingChangeId;

            // Same branch as the note handler, applied to a photo.
            if (item?.Id == null)
                await LocationPhotoEditModal.EditPendingChange(locationId, item);
            else
                await LocationPhotoEditModal.AddEdit(locationId, entityId, pendingChangeId);
        }

        private async Task EditLocation(string locationId, string pendingChangeId)
        {
            if (LocationEditModal is null)
                return;

            // Location and PPE edits take only the location and pending change ids, with no item
            // to set.
            await LocationEditModal.AddEdit(locationId, pendingChangeId);
        }

        private async Task EditLocationPpe(string locationId, string pendingChangeId)
        {
            if (LocationPpeEditModal is null)
                return;

            await LocationPpeEditModal.AddEdit(locationId, pendingChangeId);
        }
    }
}
