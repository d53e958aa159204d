/*
 * Drives an offcanvas form for adding or editing a PPE record. A caller uses AddEdit, which clears
 * errors, loads the record by id (or a blank model), rebuilds the EditContext and shows the panel.
 * Saving chooses Add or Update by whether the model has an Id, then either reloads the record or
 * maps server errors onto the EditContext and _additionalErrors. SaveAndClose hides the panel only
 * when neither holds errors, and Delete asks for confirmation before calling the service.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Web;
using Havit.Blazor.Components.Web;
using Havit.Blazor.Components.Web.Bootstrap;
using LorlaNor.Client.Layouts;
using LorlaNor.Client.Services.Api.Ppes;
using LorlaNor.Shared.Models.Ppes;
using LorlaNor.Shared.Models.Generic;
using LorlaNor.Client.Helpers;

namespace LorlaNor.Client.Pages.Ppes
{
[Authorize]
[Layout(typeof(MainLayout))]
public partial class PpeEditModal
{

    private bool _saving = false;

    /// <summary>
    /// AddEdit and HandleCloseClick return without doing anything while this is null.
    /// </summary>
    private HxOffcanvas _addEditPpeModal;
    [Inject]
    private NavigationManager NavigationManager { get; set; } = null!;
    [Inject]
    private PpeService PpeService { get; set; } = null!;

    [Inject]
    protected IHxMessageBoxService MessageBox { get; set; } = null!;
    [Parameter]
    public EventCallback ModalClosed { get; set; }

    private PpeEditModel PpeEditModel { get; set; } = new PpeEditModel();
    private string DropdownPlaceholder = "Placeholder";
    private List<DropdownItem> PlaceholderDropdownItems { get; set; } = new List<DropdownItem>() { new DropdownItem() { Name = "Placeholder", Value = "Placeholder" } };
    private string Title
    {
        get { return IsNew ? "Add PPE" : "Edit PPE"; }
    }
    private bool IsNew
    {
        get
        {
            // A model with a null Id counts as new, which sets the Title and makes OnValidSubmit
            // call Add instead of Update.
            return PpeEditModel?.Id == null;
        }
    }
    public bool shouldsubmit { get; set; } = false;
    public bool entersubmit { get; set; } = false;
    private EditContext EditContext { get; set; }
    private string _persistentTabId = "details";
    protected override async Task OnInitializedAsync()
    {
        PpeEditModel = new PpeEditModel();
        // LoadData builds a new EditContext whenever it replaces the model, because an EditContext
        // stays bound to the model it was created with.
        EditContext = new EditContext(PpeEditModel);

    }
    private List<string> _additionalErrors = new List<string>();
    private async Task OnValidSubmit()
    {
        _saving = true;
        _additionalErrors.Clear();

        var response = IsNew
            ? await PpeService.Add(PpeEditModel)
            : await PpeService.Update(PpeEditModel);

        // On success, response.Data is passed to LoadData as the record id, so a just-added record
        // comes back with its Id and later saves go through Update.
        if (response.HttpResponseMessage.IsSuccessStatusCode)
            await LoadData(response.Data);
        else
        {
            _additionalErrors = ApiResponseHelper.ProcessServerValidation<string>(EditContext, response);
        }
        _saving = false;
    }
    private async Task SaveAndClose()
    {
        if (EditContext == null)
        {
            return;
        }
        if (EditContext.Validate())
        {
            shouldsubmit = true;
            await OnValidSubmit();
            // Close only when the save left no extra errors and no field errors in EditContext.
            if ((_additionalErrors == null || _additionalErrors.Count == 0) && !EditContext.GetValidationMessages().Any())
            {
                await HandleCloseClick();
            }
        }
    }
    protected async Task LoadData(string? id = null)
    {
        // If GetById returns null, a blank model takes its place, and that blank model then counts
        // as new.
        PpeEditModel = id != null ? (await PpeService.GetById(id) ?? new PpeEditModel()) : new PpeEditModel();
        EditContext = new EditContext(PpeEditModel);
        StateHasChanged();
    }

    public async Task AddEdit(string? id = null)
    {
        _saving = false;
        if (_addEditPpeModal == null)
        {
            return;
        }
        _additionalErrors.Clear();
        // The model is loaded before ShowAsync, so the panel opens already showing the chosen
        // record.
        await LoadData(id);
        await _addEditPpeModal.ShowAsync();
    }
    public void PreventSubmit(KeyboardEventArgs ev)
    {
        if (ev.Key == "Enter")
        {
            entersubmit = true;
        }
    }

    public void ShouldISubmit()
    {
        // An Enter key press recorded by PreventSubmit makes this call set shouldsubmit to false;
        // any other call sets it to true. The flag is then reset, so one Enter press affects only
        // one call.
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
        if (await MessageBox.ConfirmAsync("Delete Ppe", "Are you sure you want to delete ppe " + PpeEditModel.Name + "?"))
        {
            var response = await PpeService.Delete(PpeEditModel.Id!);
            if (response.HttpResponseMessage.IsSuccessStatusCode)
            {
                await HandleCloseClick();
            }
            else
            {
                // On failure the panel stays open and shows the errors returned with the response.
                _additionalErrors = response.AdditionalErrors;
            }
        }
    }
    private async Task HandleCloseClick()
    {
        if (_addEditPpeModal == null)
        {
            return;
        }
        await _addEditPpeModal.HideAsync();
    }

}
}
