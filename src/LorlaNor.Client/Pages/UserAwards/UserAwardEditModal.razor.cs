/*
 * Drives a Blazor offcanvas form that adds, edits and deletes one user award. AddEdit is the entry
 * point: it loads the user dropdown items, then the award or a blank model through LoadData, then
 * shows the panel. SaveAndClose validates locally and sends Add or Update. It then reloads the
 * saved record by the returned id and closes only when no client or server errors remain. Closing
 * hides the panel and raises ModalClosed for the parent.
 */
using System.Net.Http.Json;
using LorlaNor.Client.Helpers;
using LorlaNor.Client.Services.Api.UserAwards;
using LorlaNor.Client.Services.Api.Users;
using LorlaNor.Shared.Models.Generic;
using Havit.Blazor.Components.Web.Bootstrap;
using LorlaNor.Shared.Models.Users;
using LorlaNor.Shared.Models.UserAwards;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.AspNetCore.Components.Web.Virtualization;
using Telerik.Blazor.Components;
using Telerik.Blazor;
using Telerik.DataSource;
using Telerik.DataSource.Extensions;
using LorlaNor.Client.Layouts;
using LorlaNor.Client.Services.Api;
using LorlaNor.Shared.Models;

#nullable disable

namespace LorlaNor.Client.Pages.UserAwards;

[Authorize]
[Layout(typeof(MainLayout))]
public partial class UserAwardEditModal : ComponentBase
{
    [Inject] private NavigationManager NavigationManager { get; set; }

    [Inject] private UserAwardService UserAwardService { get; set; }
    [Inject] private UserService UserService { get; set; }

    [Inject] protected IHxMessageBoxService MessageBox { get; set; }

    [Parameter]
    public EventCallback ModalClosed { get; set; }

    private string Title => IsNew ? "Add Award" : "Edit Award";

    private UserAwardEditModel UserAwardEditModel { get; set; } = new UserAwardEditModel();
    private List<DropdownItem> _userItems;
    private string _persistentTabId = "details";
    private List<string> _additionalErrors = [];
    private bool _saving;
    /// <summary>
    /// A model with no Id counts as new; after a successful Add, LoadData reloads by the returned
    /// id, so later saves become Updates.
    /// </summary>
    private bool IsNew => UserAwardEditModel?.Id == null;
    private HxOffcanvas _addEditUserAwardModal;

    public bool shouldsubmit { get; set; }
    public bool entersubmit { get; set; }

    private EditContext EditContext { get; set; }

    protected override async Task OnInitializedAsync()
    {
        UserAwardEditModel = new UserAwardEditModel();
        // The EditContext is tied to one model instance, so LoadData builds a new one each time it
        // replaces the model.
        EditContext = new EditContext(UserAwardEditModel);
    }

    private async Task OnValidSubmit()
    {
        _saving = true;
        _additionalErrors.Clear();

        var response = IsNew
            ? await UserAwardService.Add(UserAwardEditModel)
            : await UserAwardService.Update(UserAwardEditModel);

        if (response.HttpResponseMessage.IsSuccessStatusCode)
        {
            // response.Data is used as the record id; reloading makes the form show what the
            // server stored.
            await LoadData(response.Data);
        }
        else
        {
            _additionalErrors = ApiResponseHelper.ProcessServerValidation(EditContext, response);
        }

        _saving = false;
    }

    private async Task SaveAndClose()
    {
        // EditContext is null only before OnInitializedAsync has run.
        if (EditContext is null) return;

        if (EditContext.Validate())
        {
            shouldsubmit = true;
            await OnValidSubmit();
            // Server validation failures leave entries in _additionalErrors or on the fields, so
            // the panel stays open only when the save was rejected.
            if ((_additionalErrors == null || _additionalErrors.Count == 0) && !EditContext.GetValidationMessages().Any())
            {
                await HandleCloseClick();
            }
        }
    }

    protected async Task LoadData(string id = null)
    {
        UserAwardEditModel = id != null
            ? await UserAwardService.GetById(id) ?? new UserAwardEditModel()
            : new UserAwardEditModel();

        // If the stored user id is not among the dropdown items (for example "u7" when the list
        // lacks it), the selection is cleared so the dropdown does not hold an unknown value. This
        // needs _userItems, which AddEdit loads first.
        if (UserAwardEditModel.AwardedToUserId != null && _userItems.All(m => m.Value != UserAwardEditModel.AwardedToUserId))
        {
            UserAwardEditModel.AwardedToUserId = null;
        }

        EditContext = new EditContext(UserAwardEditModel);

        StateHasChanged();
    }

    private async Task<IEnumerable<DropdownItem>> GetUserItems() => await UserService.GetSelector();

    public async Task AddEdit(string id = null)
    {
        _saving = false;
        // The panel reference is set only after the component renders; before that, nothing is
        // loaded or shown.
        if (_addEditUserAwardModal is null) return;
        
        // This must run before LoadData, which checks the selected user against this list.
        _userItems = await GetUserItems() as List<DropdownItem>;
        _additionalErrors.Clear();
        await LoadData(id);
        await _addEditUserAwardModal.ShowAsync();
    }

    public void PreventSubmit(KeyboardEventArgs ev)
    {
        if (ev.Key == "Enter")
        {
            entersubmit = true;
        }
    }


    /// <summary>
    /// When PreventSubmit has just seen Enter, this call sets shouldsubmit to false for that one
    /// submit. Otherwise it sets it to true, and it always resets entersubmit for the next key
    /// press.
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
        // The confirmation names the award by its Points value.
        if (await MessageBox.ConfirmAsync("Delete UserAward",
                $"Are you sure you want to delete award {UserAwardEditModel.Points}?"))
        {
            var response = await UserAwardService.Delete(UserAwardEditModel.Id);
            if (response.HttpResponseMessage.IsSuccessStatusCode)
            {
                await HandleCloseClick();
            }
            else
            {
                // On failure the panel stays open and shows the returned errors.
                _additionalErrors = response.AdditionalErrors;
            }
        }
    }

    private async Task HandleCloseClick()
    {
        if (_addEditUserAwardModal is null) return;
        
        await _addEditUserAwardModal.HideAsync();
        // The parent is notified only after the panel has been hidden.
        await ModalClosed.InvokeAsync();
    }
}
