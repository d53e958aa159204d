/*
 * An offcanvas panel for adding or editing one toolbox item. A parent calls AddEdit with an
 * optional id, and LoadData either fetches that item or builds a blank model, then rebuilds the
 * EditContext before the panel is shown. SaveAndClose validates, calls OnValidSubmit to add or
 * update, and closes the panel only when no errors remain. Delete asks for confirmation first and
 * closes the panel when the server accepts it. PreventSubmit and ShouldISubmit track whether an
 * Enter key press started the submit.
 */
using LorlaNor.Client.Helpers;
using LorlaNor.Client.Services.Api.ToolboxItems;
using LorlaNor.Shared.Models.Generic;
using LorlaNor.Shared.Models.ToolboxItems;
using Havit.Blazor.Components.Web.Bootstrap;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Web;

namespace LorlaNor.Client.Pages.ToolboxItems;

[Authorize]
[Layout(typeof(Layouts.MainLayout))]
public partial class ToolboxItemEditModal : ComponentBase
{
    #region Page Injections
    [Inject] private NavigationManager NavigationManager { get; set; } = null!;
    [Inject] private ToolboxItemService ToolboxItemService { get; set; } = null!;
    [Inject] protected IHxMessageBoxService MessageBox { get; set; } = null!;
    #endregion

    #region Page Elements
    /// <summary>
    /// Stays null until the markup binds it, and AddEdit and HandleCloseClick do nothing while it
    /// is null.
    /// </summary>
    private HxOffcanvas? _addEditToolboxItemModal = null!;
    #endregion

    #region Page Parameters

    [Parameter] public EventCallback ModalClosed { get; set; }


    #endregion

    #region Page Properties

    /// <summary>
    /// LoadData replaces this whole object, and IsNew reads its Id.
    /// </summary>
    private ToolboxItemEditModel ToolboxItemEditModel { get; set; } = new();

    private string DropdownPlaceholder = "Placeholder";

    private List<DropdownItem> PlaceholderDropdownItems { get; set; } = 
        new()
        {
            new DropdownItem()
            {
                Name = "Placeholder",
                Value = "Placeholder"
            }
        };

    private string Title => IsNew ? "Add Toolbox Item" : "Edit Toolbox Item";
    /// <summary>
    /// After a successful add, LoadData reloads using the returned id, so the panel switches to
    /// edit mode.
    /// </summary>
    private bool IsNew => ToolboxItemEditModel?.Id == null;

    public bool shouldsubmit { get; set; }

    public bool entersubmit { get; set; }

    private string _persistentTabId = "details";
    private bool _saving = false;

    List<string> _additionalErrors = new List<string>();

    /// <summary>
    /// An EditContext is tied to the model instance it was built with, so it is rebuilt each time
    /// the model is replaced.
    /// </summary>
    private EditContext EditContext { get; set; } = null!;

    #endregion

    #region Page Methods


    protected override async Task OnInitializedAsync()
    {
        ToolboxItemEditModel = new ToolboxItemEditModel();
        EditContext = new EditContext(ToolboxItemEditModel);
    }

    

    private async Task OnValidSubmit()
    {
        _saving = true;
        _additionalErrors.Clear();
        // IsNew decides the call, so a model with a null Id is always added and never updated.
        var response = IsNew
            ? await ToolboxItemService.Add(ToolboxItemEditModel)
            : await ToolboxItemService.Update(ToolboxItemEditModel);

        if (response.HttpResponseMessage.IsSuccessStatusCode)
        {
            // The response data is taken as the saved item's id, and reloading replaces the model
            // and the EditContext, which drops the earlier messages.
            await LoadData(response.Data);
        }
        else
        {
            // Server validation errors are mapped onto the current EditContext; any left over come
            // back as a list shown above the fields. Either keeps the panel open.
            _additionalErrors = ApiResponseHelper.ProcessServerValidation(EditContext, response);
        }

        _saving = false;
    }

    private async Task SaveAndClose()
    {
        if (EditContext is null)
            return;

        // Client-side validation runs first, and a failure here skips the server call entirely.
        if (EditContext.Validate())
        {
            shouldsubmit = true;

            await OnValidSubmit();

            // Close only when the save produced no extra or field errors; a failed save leaves
            // the panel open with the messages shown.
            if ((_additionalErrors is null || _additionalErrors.Count == 0) && !EditContext.GetValidationMessages().Any())
            {
                await HandleCloseClick();
            }
        }
    }

    protected async Task LoadData(string? id = null)
    {
        // If GetById returns null, the blank model puts the panel into add mode.
        ToolboxItemEditModel = id is not null
            ? await ToolboxItemService.GetById(id) ?? new ToolboxItemEditModel()
            : new ToolboxItemEditModel();

        EditContext = new EditContext(ToolboxItemEditModel!);

        // Re-renders so the form binds to the new model and EditContext.
        StateHasChanged();
    }

    public async Task AddEdit(string? id = null)
    {
        // Clears the saving flag and old errors so every opening starts fresh.
        _saving = false;

        if (_addEditToolboxItemModal is null)
            return;

        _additionalErrors.Clear();

        await LoadData(id);

        await _addEditToolboxItemModal.ShowAsync();
    }

    public void PreventSubmit(KeyboardEventArgs ev)
    {
        // Only Enter sets the flag, and other keys leave it as it was.
        if (ev.Key == "Enter")
        {
            entersubmit = true;
        }
    }

    /// <summary>
    /// For example, Enter then submit gives shouldsubmit false, while a click without Enter gives
    /// true, and either way the Enter flag is reset.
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

        // Cancelling the dialog leaves everything unchanged.
        if (await MessageBox.ConfirmAsync("Delete ToolboxItem", $"Are you sure you want to delete toolbox item {ToolboxItemEditModel.Name}?"))
        {
            var response = await ToolboxItemService.Delete(ToolboxItemEditModel.Id);

            if (response.HttpResponseMessage.IsSuccessStatusCode)
            {
                await HandleCloseClick();
            }
            else
            {
                // Only the response's additional errors are shown here, because Delete does not
                // map them onto fields.
                _additionalErrors = response.AdditionalErrors;
            }
        }
    }

    /// <summary>
    /// Only hides the panel, since the next AddEdit reloads its state.
    /// </summary>
    private async Task HandleCloseClick()
    {
        if (_addEditToolboxItemModal is null)
            return;

        await _addEditToolboxItemModal.HideAsync();
    }


    #endregion

}
