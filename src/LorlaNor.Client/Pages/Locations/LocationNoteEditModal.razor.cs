/*
 * Drives an offcanvas form for adding, editing and deleting a note on a location, including notes
 * that exist only as pending changes. A parent opens it with AddEdit or EditPendingChange and a
 * location id. Each of these loads or takes a model, rebuilds the EditContext around it and shows
 * the panel. Saving goes through SaveAndClose, which validates and then calls OnValidSubmit to add
 * or update through LocationService, and afterwards reloads the note by the id the server returns.
 * Server failures end up in the EditContext or in _additionalErrors, and the panel hides only when
 * both are empty.
 */
using LorlaNor.Client.Helpers;
using LorlaNor.Client.Services.Api.Locations;
using LorlaNor.Client.Services.Api.NoteCategories;
using LorlaNor.Shared.Entities;
using LorlaNor.Shared.Models.Locations;
using Havit.Blazor.Components.Web.Bootstrap;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Web;
using Telerik.Blazor.Components;
using Telerik.Blazor.Components.Editor;

namespace LorlaNor.Client.Pages.Locations;

[Authorize]
[Layout(typeof(Layouts.MainLayout))]
public partial class LocationNoteEditModal
{
    /// <summary>
    /// True only while a submit is in progress; AddEdit and EditPendingChange also reset it when
    /// they open the panel.
    /// </summary>
    private bool _saving;
    private HxOffcanvas? _addEditLocationNoteModal;
    private AuthenticationState? _authState;
    private List<IEditorTool> _editorTools = null!;
    
    [Inject]
    private NavigationManager NavigationManager { get; set; } = null!;

    [Inject]
    private LocationService? LocationService { get; set; }
    
    [Inject]
    private NoteCategoryService NoteCategoryService { get; set; } = null!;
    
    [Inject]
    protected IHxMessageBoxService MessageBox { get; set; } = null!;

    [Parameter]
    public EventCallback ModalClosed { get; set; }
    
    [CascadingParameter]
    private Task<AuthenticationState>? AuthState { get; set; }
    
    private LocationNoteEditModel LocationNoteEditModel { get; set; } = new();

    private string Title => IsNew ? "Add Note" : "Edit Note";
    
    /// <summary>
    /// A note counts as new until it has an Id, so the title and the add-or-update choice both
    /// follow the model's Id.
    /// </summary>
    private bool IsNew => LocationNoteEditModel?.Id == null;

    private string DropdownPlaceholder = "Placeholder";
    private string _persistentTabId = "details";
    private List<string>? _additionalErrors = new();
    /// <summary>
    /// Stamped onto every blank model LoadData creates, so a new note belongs to the location
    /// passed in when the panel was opened.
    /// </summary>
    private string _locationId = string.Empty;
    /// <summary>
    /// Works with entersubmit: PreventSubmit marks an Enter keypress, and ShouldISubmit turns that
    /// mark into shouldsubmit being false.
    /// </summary>
    public bool shouldsubmit { get; set; }
    public bool entersubmit { get; set; }

    private EditContext EditContext { get; set; } = null!;
    private IEnumerable<Shared.Models.Generic.DropdownItem>? _noteCategories { get; set; }


    protected override async Task OnInitializedAsync()
    {
        _authState = await AuthState!;
        BuildEditorMenu();
        LocationNoteEditModel = new();
        // The EditContext must wrap the same instance as LocationNoteEditModel, so every place
        // that replaces the model builds a new context right after.
        EditContext = new EditContext(LocationNoteEditModel);
        _noteCategories = await NoteCategoryService.GetSelector();
    }

    private void BuildEditorMenu()
    {
        // create an independent list
        _editorTools = new List<IEditorTool>();

        // add tools in the first group
        var editorButtonGroup = new EditorButtonGroup(
            new Bold(),
            new Italic(),
            new Underline());
        
        _editorTools.Insert(0, editorButtonGroup);
    }

    private async Task OnValidSubmit()
    {
        _saving = true;
        _additionalErrors.Clear();
        
        // Picks AddNote when the model has no Id and UpdateNote otherwise; both send the current
        // model.
        var resp = IsNew switch
        {
            true => await LocationService!.AddNote(LocationNoteEditModel),
            false => await LocationService!.UpdateNote(LocationNoteEditModel)
        };

        // On success the response's Data is used as the note id for the reload, and the current
        // PendingChangeId is carried into it.
        if (resp.HttpResponseMessage.IsSuccessStatusCode)
        {
            await LoadData(resp.Data, LocationNoteEditModel.PendingChangeId); // if we're adding, reload the data so we have an id
        }
        else
            _additionalErrors = ApiResponseHelper.ProcessServerValidation(EditContext, resp);

        _saving = false;
    }
    
    private async Task SaveAndClose()
    {
        if (EditContext == null) return;
        //Validate the form, if it isn't valid then stop here and
        // 'DataAnnotationsValidator' will show the validation problems
        if (!EditContext.Validate()) return;

        shouldsubmit = true;
        //Form is valid, continue
        await OnValidSubmit();

        // Closes only when there are no extra server errors and no messages left in the
        // EditContext, whether from local validation or from server validation.
        if ((_additionalErrors == null || _additionalErrors.Count == 0) && !EditContext.GetValidationMessages().Any())
            await HandleCloseClick();
    }
    
    protected async Task LoadData(string? id = null, string? pendingChangeId = null)
    {
        // With no id, or when GetNoteById returns null, a blank model for the current location is
        // used instead.
        LocationNoteEditModel = id != null ? (await LocationService!.GetNoteById(id, pendingChangeId)) ?? new LocationNoteEditModel(){ LocationId = _locationId} : new LocationNoteEditModel(){LocationId = _locationId};
        // Set on whichever model was chosen, replacing any value the fetched note came back with.
        LocationNoteEditModel.PendingChangeId = pendingChangeId;
        EditContext = new EditContext(LocationNoteEditModel);
        StateHasChanged();
    }

    public async Task AddEdit(string locationId, string? id = null, string? pendingChangeId = null)
    {
        //Make sure OnInitializedAsync has finished before trying to add/edit
        //The user may have tried to create instantly on the page then killing the request
        _locationId = locationId;
        _saving = false;
        // If the panel reference isn't set yet, nothing is loaded or shown.
        if (_addEditLocationNoteModal == null) return;
        _additionalErrors.Clear();
        
        await LoadData(id, pendingChangeId);

        await _addEditLocationNoteModal.ShowAsync();
    }
    
    public async Task EditPendingChange(string locationId, LocationNoteEditModel item)
    {
        //Make sure OnInitializedAsync has finished before trying to add/edit
        //The user may have tried to create instantly on the page then killing the request
        _locationId = locationId;
        _saving = false;
        if (_addEditLocationNoteModal == null) return;
        _additionalErrors.Clear();
        
        // The caller's instance is edited directly, with no fetch from the server.
        LocationNoteEditModel = item;
        EditContext = new EditContext(LocationNoteEditModel);
        StateHasChanged();

        await _addEditLocationNoteModal.ShowAsync();
    }

    public void PreventSubmit(KeyboardEventArgs ev)
    {
        if (ev.Key == "Enter")
            entersubmit = true;
    }

    public void ShouldISubmit()
    {
        if (entersubmit)
            shouldsubmit = false;
        else
            shouldsubmit = true;

        // Resetting here means one Enter press blocks only the next submit.
        entersubmit = false;
    }

    private async Task Delete()
    {
        _additionalErrors.Clear();
        // Show confirmation message box
        if (await MessageBox.ConfirmAsync("Delete Note", @"Are you sure you want to delete this note?"))
        {
            // A pending change is deleted by its PendingChangeId with the flag true; otherwise the
            // note's Id is used with the flag false.
            var response = await LocationService!.DeleteNote(LocationNoteEditModel.PendingChangeId ?? LocationNoteEditModel.Id!, !string.IsNullOrWhiteSpace(LocationNoteEditModel.PendingChangeId));

            // If successful, close window
            if (response.HttpResponseMessage.IsSuccessStatusCode)
            {
                await HandleCloseClick();
            }
            else
            {
                _additionalErrors = response.AdditionalErrors;
            }
        }
    }

    private async Task HandleCloseClick()
    {
        // Does nothing if the panel has not been rendered.
        if (_addEditLocationNoteModal == null) return;

        await _addEditLocationNoteModal.HideAsync();
    }
}
