using System.ComponentModel;
using System.Reflection;
using LorlaNor.Client.Helpers;
using LorlaNor.Client.Services.Api.AccountTypes;
using LorlaNor.Shared.Constants.Permission;
using LorlaNor.Shared.Models.AccountTypes;
using LorlaNor.Shared.Models.Permissions;
using Havit.Blazor.Components.Web.Bootstrap;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;

namespace LorlaNor.Client.Pages.Administration.AccountTypeDefaults;

/// <summary>
/// Side panel that sets which permissions an account type allows and which a new user of it starts with.
/// </summary>
[Authorize]
public partial class AccountTypeEditModal
{
    /// <summary>
    /// Every permission of Constants/Permission: the static properties of its nested classes, named by their DisplayName.
    /// </summary>
    private static readonly List<PermissionModel> AllPermissions = typeof(Permissions).GetNestedTypes()
        .SelectMany(group => group.GetProperties(BindingFlags.Static | BindingFlags.Public))
        .Select(p => new PermissionModel { ClaimValue = p.GetValue(null)?.ToString(), ClaimDisplayName = p.GetCustomAttribute<DisplayNameAttribute>()?.DisplayName ?? p.Name })
        .ToList();

    [Inject] private AccountTypeService AccountTypeService { get; set; } = null!;
    [Parameter] public EventCallback OffCanvasClosed { get; set; }

    private HxOffcanvas _offcanvas;
    private AccountTypeEditModel Model { get; set; } = new();
    private List<string> _additionalErrors = new();
    private bool _saving;

    public async Task EditAsync(string id)
    {
        // The panel reference is captured only when the component renders, so a call before the
        // first render opens nothing.
        if (_offcanvas == null) return;
        _additionalErrors.Clear();
        // An id the service cannot resolve opens a blank model instead of failing.
        Model = await AccountTypeService.GetById(id) ?? new();
        // Both permission lists are made non-null here, so code that reads them never meets null.
        Model.PermissionsAllowed ??= new();
        Model.PermissionsDefaulted ??= new();
        await _offcanvas.ShowAsync();
    }

    private async Task OnValidSubmit(EditContext editContext)
    {
        _saving = true;
        var response = await AccountTypeService.Update(Model);
        // On failure the panel stays open and the server's validation errors are mapped onto the
        // form.
        if (response.HttpResponseMessage.IsSuccessStatusCode)
            await _offcanvas.HideAsync();
        else
            _additionalErrors = ApiResponseHelper.ProcessServerValidation(editContext, response);
        _saving = false;
    }

    private Task HandleCloseClick() => _offcanvas.HideAsync();
}
