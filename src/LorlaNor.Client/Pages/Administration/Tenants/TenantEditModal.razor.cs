/*
 * Code-behind for a Blazor offcanvas panel that adds, edits or deletes a tenant. A parent calls
 * AddEditAsync, which clears errors, loads the tenant by id or starts a blank model, opens the
 * panel and resets the tab. Submitting calls Add or Update depending on whether the model has an
 * Id. Success hides the panel, and failure turns the response into errors. Delete needs
 * confirmation first.
 */
using LorlaNor.Client.Helpers;
using LorlaNor.Client.Services.Api.Tenants;
using LorlaNor.Shared.Models.Tenants;
using Havit.Blazor.Components.Web.Bootstrap;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;

namespace LorlaNor.Client.Pages.Administration.Tenants;

[Authorize]
public partial class TenantEditModal : ComponentBase
{
    private List<string> _additionalErrors = new();
    private HxOffcanvas? _addEditTenantOffCanvas;

    private string _persistentTabId = "details";
    private bool _saving;

    [Inject] private TenantService TenantService { get; set; } = null!;

    [Inject] protected IHxMessageBoxService MessageBox { get; set; } = null!;

    private TenantEditModel TenantEditModel { get; set; } = new();

    [Parameter] public EventCallback OffCanvasClosed { get; set; }

    private string Title => IsNew ? "Add Tenant" : "Edit Tenant";

    /// <summary>
    /// A null Id means new, which drives both the title and the choice between Add and Update.
    /// </summary>
    private bool IsNew => TenantEditModel?.Id == null;

    protected async Task LoadDataAsync(string? tenantId = null)
    {
        // An id that the service resolves to null falls back to a blank model, which is then
        // treated as an add.
        TenantEditModel = tenantId != null
            ? await TenantService.GetById(tenantId) ?? new TenantEditModel()
            : new TenantEditModel();
        StateHasChanged();
    }

    private async Task OnValidSubmit(EditContext editContext)
    {
        _saving = true;
        _additionalErrors.Clear();

        var response = IsNew
            ? await TenantService.Add(TenantEditModel)
            : await TenantService.Update(TenantEditModel);

        if (response.HttpResponseMessage.IsSuccessStatusCode)
        {
            await _addEditTenantOffCanvas!.HideAsync();
        }
        else
        {
            _additionalErrors = ApiResponseHelper.ProcessServerValidation(editContext, response);
        }

        _saving = false;
    }

    public async Task AddEditAsync(string? tenantId = null)
    {
        // The panel reference is only set after the component renders, so earlier calls do
        // nothing.
        if (_addEditTenantOffCanvas == null)
        {
            return;
        }

        _additionalErrors.Clear();

        await LoadDataAsync(tenantId);

        await _addEditTenantOffCanvas.ShowAsync();

        // Each opening starts on the details tab.
        _persistentTabId = "details";
    }

    private async Task DeleteAsync()
    {
        _additionalErrors.Clear();

        if (await MessageBox.ConfirmAsync("Delete Tenant",
                "Are you sure you want to delete this tenant and all of it's users?"))
        {
            var response = await TenantService.Delete(TenantEditModel);

            if (response.HttpResponseMessage.IsSuccessStatusCode)
            {
                await _addEditTenantOffCanvas!.HideAsync();
            }
            else
            {
                // On a failed delete the response's own error list replaces the current errors.
                _additionalErrors = response.AdditionalErrors!;
            }
        }
    }

    private async Task HandleCloseClick()
    {
        if (_addEditTenantOffCanvas == null)
        {
            return;
        }

        // Only this close button raises OffCanvasClosed; hiding after a save or delete does not.
        await _addEditTenantOffCanvas.HideAsync();

        await OffCanvasClosed.InvokeAsync();
    }
}
