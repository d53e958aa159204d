/*
 * Shows and saves the PPE options of one location in an offcanvas panel. AddEdit resets the state,
 * loads the model by id and pending change id, then shows the panel. SaveAndClose validates the
 * form, adds or updates through LocationService, reloads the saved record on success, and hides
 * the panel only when no client or server errors remain. LoadData always replaces
 * LocationEditModel and EditContext together, so validation messages are bound to the model
 * currently shown.
 */
using System.Linq.Expressions;
using Havit.Blazor.Components.Web.Bootstrap;
using LorlaNor.Client.Helpers;
using LorlaNor.Client.Services.Api;
using LorlaNor.Client.Services.Api.Locations;
using LorlaNor.Client.Services.Api.Ppes;
using LorlaNor.Shared.Models.Generic;
using LorlaNor.Shared.Entities;
using LorlaNor.Shared.Models.Locations;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.AspNetCore.Components.Web.Virtualization;
using Telerik.Blazor;
using Telerik.Blazor.Components;
using Telerik.Blazor.Components.Editor;

namespace LorlaNor.Client.Pages.Locations
{
    [Layout(typeof(Layouts.MainLayout))]
    [Authorize]
    public partial class LocationPpeEditModal
    {

        [Inject] private NavigationManager NavigationManager { get; set; }
        [Inject] private LocationService LocationService { get; set; }
        [Inject] private PpeService PpeService { get; set; }
        [Inject] protected IHxMessageBoxService MessageBox { get; set; }
        [Parameter] public EventCallback ModalClosed { get; set; }

        private LocationEditModel LocationEditModel { get; set; } = new LocationEditModel();

        private string Title => "Edit PPE Options";
        private string _persistentTabId = "details";
        
        /// <summary>
        /// A null Id sends the next save through Add; otherwise it goes through Update.
        /// </summary>
        private bool IsNew => LocationEditModel?.Id == null;

        public bool shouldsubmit { get; set; }
        public bool entersubmit { get; set; }

        private EditContext EditContext { get; set; }

        /// <summary>
        /// Server errors that ProcessServerValidation could not attach to a field; they are cleared
        /// before each save and before each AddEdit load.
        /// </summary>
        private List<string> _additionalErrors = new();

        private bool _saving = false;
        
        private HxOffcanvas? _addEditLocationModal;
        
        private IEnumerable<DropdownItem> _ppes;

        private List<IEditorTool> _editorTools;
        
        protected override async Task OnInitializedAsync()
        {
            LocationEditModel = new LocationEditModel();
            BuildEditorMenu();
            EditContext = new EditContext(LocationEditModel);

            // The selector items are fetched once, when the component initializes, not on each
            // AddEdit.
            _ppes = await PpeService.GetSelector();
        }
        
        private void BuildEditorMenu()
        {
            _editorTools = new List<IEditorTool>();

                EditorButtonGroup standardGroup =
                    new EditorButtonGroup(
                        new Bold(),
                        new Italic(),
                        new Underline()
                    );

                // insert the menu first in the list
                _editorTools.Insert(0,standardGroup);
        }

        private async Task OnValidSubmit()
        {
            _saving = true;
            _additionalErrors.Clear();

            ApiResponse<string> response;

            if (IsNew)
                response = await LocationService.Add(LocationEditModel);
            else
                response = await LocationService.Update(LocationEditModel);

            if (response.HttpResponseMessage.IsSuccessStatusCode)
            {
                // response.Data is reloaded as the id with the same pending change id, so the form
                // shows the stored record rather than what was typed.
                await LoadData(response.Data, LocationEditModel.PendingChangeId);
            }
            else
            {
                // Server validation messages are attached to the current EditContext and any
                // leftovers are listed above the form; either keeps SaveAndClose from closing the
                // panel.
                _additionalErrors = ApiResponseHelper.ProcessServerValidation(EditContext, response);
            }

            _saving = false;
        }
        
        private async Task SaveAndClose()
        {
            if (EditContext == null)
                return;

            if (EditContext.Validate())
            {
                shouldsubmit = true;
                await OnValidSubmit();
                // After a successful save, LoadData has already swapped in a new EditContext, so
                // only errors from a failed save can keep the panel open.
                if ((_additionalErrors == null || _additionalErrors.Count == 0) && !EditContext.GetValidationMessages().Any())
                    await HandleCloseClick();
            }
        }

        protected async Task LoadData(string? id = null, string? pendingChangeId = null)
        {
            // If GetById returns null, an empty model is used, which makes IsNew true.
            LocationEditModel = id != null
                ? await LocationService.GetById(id, pendingChangeId: pendingChangeId) ?? new LocationEditModel()
                : new LocationEditModel();

            // The pending change id is set after loading, so it is kept even when the fetched or
            // empty model lacks it.
            LocationEditModel.PendingChangeId = pendingChangeId;
            EditContext = new EditContext(LocationEditModel);

            StateHasChanged();
        }

        public async Task AddEdit(string? id = null, string? pendingChangeId = null)
        {
            _saving = false;
            // If the panel reference has not been set yet, nothing is loaded or shown, though
            // _saving is still reset.
            if (_addEditLocationModal == null)
                return;

            _additionalErrors.Clear();
            await LoadData(id, pendingChangeId);
            await _addEditLocationModal.ShowAsync();
        }
        
        public void PreventSubmit(KeyboardEventArgs ev)
        {
            if (ev.Key == "Enter")
                entersubmit = true;
        }

        public void ShouldISubmit()
        {
            // For example, Enter in a field sets entersubmit to true, so the next call sets
            // shouldsubmit to false and then clears entersubmit for the following submit.
            if (entersubmit)
                shouldsubmit = false;
            else
                shouldsubmit = true;
            entersubmit = false;
        }

        async Task HandleCloseClick()
        {
            if (_addEditLocationModal == null)
                return;

            await _addEditLocationModal.HideAsync();
        }
    }
}
