/*
 * Drives an off-canvas panel for adding or editing one user account, built by hand with a render
 * tree instead of Razor markup. A parent calls AddEditAsync, which loads the user (or starts a
 * blank model) and the permission list, then shows the panel. The details tab binds form inputs
 * straight to UserEditModel. The footer buttons save through UserService, and the email and text
 * actions save first and then call their own service endpoint. Shared state (_perms,
 * _additionalErrors, the _saving and _resettingPassword flags, and the captured HxOffcanvas and
 * EditForm references) links the loading, saving and rendering methods, and every re-render reads
 * from it.
 */
using LorlaNor.Shared.Extensions;
using LorlaNor.Client.Services.Api;
using LorlaNor.Client.Services.Api.AccountTypes;
using LorlaNor.Client.Services.Api.Users;
using LorlaNor.Shared.Models.Generic;
using Havit.Blazor.Components.Web;
using Havit.Blazor.Components.Web.Bootstrap;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using LorlaNor.Client.Helpers;
using Telerik.Blazor.Components;
using LorlaNor.Shared.Constants.Authentication;
using LorlaNor.Shared.Models.AccountTypes;
using LorlaNor.Shared.Constants.Permission;
using LorlaNor.Shared.Models.Permissions;
using System.Reflection;
using System.ComponentModel;
using System.Linq.Expressions;
using LorlaNor.Shared.Models.Users;
using LorlaNor.Client.StateContainers;
using LorlaNor.Client.Components.Generic.Selectors;

namespace LorlaNor.Client.Pages.Administration.Users
{
    /// <summary>
    /// Only authenticated users can use the component; the parent opens it through AddEditAsync and
    /// is told through OffCanvasClosed when it closes.
    /// </summary>
    [Authorize]
    public class UserEditModal : ComponentBase
    {
        [Inject] private NavigationManager NavigationManager { get; set; } = null!;
        [Inject] private FeaturesStateContainer FeaturesStateContainer { get; set; } = null!;
        [Inject] protected IHxMessengerService MessengerService { get; set; } = null!;
        [Inject] private UserService UserService { get; set; } = null!;
        [Inject] private ImpersonationService ImpersonationService { get; set; } = null!;
        [Inject] private AuthenticationStateProvider AuthenticationStateProvider { get; set; } = null!;
        [Inject] protected AccountTypeService AccountTypeService { get; set; } = null!;
        [Inject] protected IHxMessageBoxService MessageBox { get; set; } = null!;
        /// <summary>
        /// Raised by HandleCloseClick and after a successful Save, and also handed to the
        /// HxOffcanvas as its OnClosed callback, so the parent can refresh its list.
        /// </summary>
        [Parameter] public EventCallback OffCanvasClosed { get; set; }

        /// <summary>
        /// True when LoadDataAsync got a non-blank tenantId; in multi-tenancy mode it decides which
        /// account type list a system admin sees.
        /// </summary>
        private bool _editingTenantUser;
        /// <summary>
        /// Drives the spinner on the submit buttons while Save is talking to the server.
        /// </summary>
        private bool _saving;
        /// <summary>
        /// Account type fetched by name in LoadPermissions; its PermissionsAllowed and
        /// PermissionsDefaulted lists filter and seed the permission checkboxes.
        /// </summary>
        private AccountTypeEditModel _accountTypeModel = null!;
        /// <summary>
        /// Assigned by the component reference capture in BuildRenderTree, so it stays null until
        /// the first render; AddEditAsync, RenderBody and HandleCloseClick check for that.
        /// </summary>
        private HxOffcanvas _addEditUserOffCanvas = null!;
        /// <summary>
        /// Read once in OnInitializedAsync and used again in LoadPermissions to check the signed-in
        /// user's AccountType claim.
        /// </summary>
        private AuthenticationState _authState = null!;
        /// <summary>
        /// Search text for the permissions tab; an empty string matches every group because
        /// Contains("") is true.
        /// </summary>
        private string _permissionKeyword = "";
        /// <summary>
        /// The model every input writes into; LoadDataAsync replaces the whole instance, so
        /// bindings always read it through this property.
        /// </summary>
        private LorlaNor.Shared.Models.Users.UserEditModel UserEditModel { get; set; } = new();
        /// <summary>
        /// Captured from the EditForm in RenderBody so the email and text buttons, which sit
        /// outside the form's submit path, can pass its EditContext to Save.
        /// </summary>
        private EditForm form { get; set; } = null!;
        /// <summary>
        /// Server-side errors that do not map to a field; RenderFormContent lists them above the
        /// tabs, and AddEditAsync and Save clear them.
        /// </summary>
        private List<string> _additionalErrors = new();

        /// <summary>
        /// Keep the same tab selected when add edit is opened.
        /// </summary>
        private string _persistentTabId = "details";

        /// <summary>
        /// Title and IsNew both depend on whether the model has an Id, so they flip from "Add" to
        /// "Edit" once Save stores the new Id.
        /// </summary>
        private string Title => !IsNew ? "Edit User" : "Add User";
        private bool IsNew => UserEditModel?.Id == null;

        /// <summary>
        /// Cached result of the claim check; it picks the account type lists and shows the
        /// Impersonate button.
        /// </summary>
        private bool _isSysAdmin;
        /// <summary>
        /// Reads the authentication state once when the component starts, before any user is
        /// loaded.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
            _authState = await AuthenticationStateProvider.GetAuthenticationStateAsync();
            var user = _authState.User;
            // Checks the AccountType claim for the "System Admin" value through the
            // HasClaimAnyValue extension.
            _isSysAdmin = user.Claims.HasClaimAnyValue("AccountType", "System Admin");
        }

        /// <summary>
        /// Permissions the current account type may grant, rebuilt by LoadPermissions and grouped
        /// for display by RenderPermissionsTab.
        /// </summary>
        private List<PermissionModel> _perms = new();

        #region Permissions stuffs


        /// <summary>
        /// Rebuilds _perms for one account type and fills UserEditModel.Permissions with the ids to
        /// tick. A null name leaves the list empty. For an existing user the stored permissions
        /// replace whatever the model held. If that call returns null, the method stops with _perms
        /// still empty. When nothing is ticked, the account type's defaults are used. The
        /// candidates come from reflection over the nested classes of Permissions.
        /// </summary>
        private async Task LoadPermissions(string? accountTypeName)
        {
            // Cleared before the null check so switching to no account type also empties the
            // checkbox list.
            _perms.Clear();
            if (accountTypeName == null) return;

            // A missing account type falls back to an empty model, so later lookups see null
            // allowed and default lists instead of throwing.
            _accountTypeModel = await AccountTypeService.GetByName(accountTypeName) ?? new AccountTypeEditModel();
            if (UserEditModel.Id != null)
            {
                List<PermissionModel>? userPermissions =  await UserService.GetUserPermissions(UserEditModel.Id);
                if (userPermissions == null) return;
                // A new list is built from each permission's ClaimValue, so only the value strings
                // are kept and any earlier unsaved ticks are dropped.
                UserEditModel.Permissions = new();
                userPermissions.ForEach(p => UserEditModel.Permissions.Add(p.ClaimValue));
            }
            // Defaults apply only when the user has nothing ticked, so a saved user with
            // permissions keeps them on reload.
            if(!UserEditModel.Permissions.Any() && _accountTypeModel.PermissionsDefaulted != null)
            {
                _accountTypeModel.PermissionsDefaulted.ForEach(p => UserEditModel.Permissions.Add(p));
            }

            // Each nested type of Permissions is one permission group; its DisplayName attribute
            // gives the group name and its Description attribute the group description, both empty
            // when missing.
            Type[] constantsNestedClasses = typeof(Permissions).GetNestedTypes();
            foreach (Type nestedClass in constantsNestedClasses)
            {
                var permissionGroup = String.Empty;
                var permissionGroupDescription = String.Empty;
                var nestedClassDisplayAttr = nestedClass.GetCustomAttributes(typeof(DisplayNameAttribute), true).FirstOrDefault() as DisplayNameAttribute;//get displayname in the 'DisplayName' Attribute
                if (nestedClassDisplayAttr != null) permissionGroup = nestedClassDisplayAttr.DisplayName;
                var descriptionAttribute = nestedClass.GetCustomAttributes(typeof(DescriptionAttribute), true).FirstOrDefault() as DescriptionAttribute;
                if (descriptionAttribute != null) permissionGroupDescription = descriptionAttribute.Description;

                // Public static properties of the group, including inherited ones through
                // FlattenHierarchy, are read with GetValue(null); each non-null value becomes one
                // permission id.
                foreach (var fieldInfo in nestedClass.GetProperties(BindingFlags.Static | BindingFlags.Public | BindingFlags.FlattenHierarchy))
                {
                    var fieldInfoValue = fieldInfo.GetValue(null);
                    if (fieldInfoValue != null)
                    {
                        var constantValue = fieldInfoValue.ToString();
                        var permissionDisplayName = String.Empty;
                        var permissionDescription = String.Empty;
                        var fieldInfoDisplayAttr = fieldInfo.GetCustomAttributes(typeof(DisplayNameAttribute), true).FirstOrDefault() as DisplayNameAttribute;
                        if (fieldInfoDisplayAttr != null) permissionDisplayName = fieldInfoDisplayAttr.DisplayName;
                        var fieldInfoDescriptionAttribute = fieldInfo.GetCustomAttributes(typeof(DescriptionAttribute), true).FirstOrDefault() as DescriptionAttribute;
                        if (fieldInfoDescriptionAttribute != null) permissionDescription = fieldInfoDescriptionAttribute.Description;
                        // A permission not in PermissionsAllowed (or with no allowed list at all)
                        // is skipped unless the account type being loaded is "System Admin" or
                        // "Developer" and the signed-in user also has the System Admin claim. For
                        // example, loading "Developer" as a system admin keeps every permission,
                        // while loading "Developer" as anyone else keeps only the allowed ones.
                        if (_accountTypeModel.PermissionsAllowed == null || !_accountTypeModel.PermissionsAllowed.Contains(constantValue ?? ""))
                        {
                            if ((!(accountTypeName == "System Admin" || accountTypeName == "Developer") || !_authState.User.Claims.HasClaimAnyValue("AccountType", "System Admin")))
                            {
                                continue;
                            }
                        }
                        // RoleId and UserId both carry the user's Id (null for a new user);
                        // Description holds the group description and ClaimDescription the
                        // permission's own.
                        _perms.Add(new PermissionModel()
                        {
                            RoleId = UserEditModel.Id,
                            ClaimValue = constantValue,
                            ClaimType = "Permission",
                            Group = permissionGroup,
                            Description = permissionGroupDescription,
                            UserId = UserEditModel.Id,
                            ClaimDisplayName = permissionDisplayName,
                            ClaimDescription = permissionDescription,
                        });
                    }
                }
            }
        }
        #endregion

        /// <summary>
        /// EditForm calls this only after its own validation passes; Save validates again, which is
        /// harmless.
        /// </summary>
        private async Task OnValidSubmit(EditContext editContext)
        {
            await Save(editContext);
        }

        /// <summary>
        /// Validates, then adds or updates the user, then saves permissions. It returns the API
        /// response so the email and text actions can check for errors. An invalid form returns an
        /// empty new response and makes no server call.
        /// </summary>
        private async Task<ApiResponse<string>> Save(EditContext editContext)
        {
            // Awaits a 1 ms delay before doing anything else.
            await Task.Delay(1);
            if (!editContext.Validate()) return new();
            _saving = true;
            _additionalErrors.Clear();
            // IsNew is read before the call, so a model without an Id is added and any other model
            // is updated.
            var response = IsNew ? await UserService.Add(UserEditModel) : await UserService.Update(UserEditModel);
            if (response.HttpResponseMessage.IsSuccessStatusCode)
            {
                // The new Id from response.Data must be stored before UpdateUserPermissions, which
                // needs it, and before IsNew is read again by the callers.
                if (IsNew)
                {
                    UserEditModel.Id = response.Data;

                }
                // Permissions are sent in a separate call after the user itself is saved; if the
                // model has no list, the stored permissions are left untouched.
                if (UserEditModel.Permissions != null)
                {
                    await UserService.UpdateUserPermissions(UserEditModel.Permissions, UserEditModel.Id);
                }
                await _addEditUserOffCanvas.HideAsync();
                await OffCanvasClosed.InvokeAsync();
            }
            else
            {
                // Maps server validation results onto the EditContext for field messages and keeps
                // the rest for the error block above the tabs.
                _additionalErrors = ApiResponseHelper.ProcessServerValidation(editContext, response);
            }
            _saving = false;
            return response;
        }



        /// <summary>
        /// Resets the panel state for one user. A null userId starts a blank model carrying only
        /// the tenant; otherwise the user is fetched, and an empty model is used if the service
        /// returns null. Permissions are loaded only for existing users; a new user gets them when
        /// an account type is picked.
        /// </summary>
        protected async Task LoadDataAsync(string? userId = null, string? tenantId = null)
        {
            _editingTenantUser = !string.IsNullOrWhiteSpace(tenantId);
            _perms.Clear();
            UserEditModel = userId == null ? new() { TenantId = tenantId } : await UserService.GetById(userId) ?? new();
            if (userId != null)
            {
                await LoadPermissions(UserEditModel.AccountType);
            }
            // Called explicitly because this runs from the parent's call, not from one of this
            // component's own event handlers.
            StateHasChanged();
        }

        /// <summary>
        ///null = new
        /// </summary>
        public async Task AddEditAsync(string? userId = null, string? tenantId = null)
        {
            if (_addEditUserOffCanvas == null) return;
            _additionalErrors.Clear();
            await LoadDataAsync(userId, tenantId);
            _persistentTabId = "details";
            _permissionKeyword = "";
            await _addEditUserOffCanvas.ShowAsync();
        }

        #region Events


        /// <summary>
        /// Save and send invitation.
        /// </summary>
        private bool _resettingPassword;
        /// <summary>
        /// Saves first so current edits are kept and a new user gets an Id, then asks the server to
        /// send the reset email and shows a success toast that hides after 3000 ms.
        /// </summary>
        private async Task SendPasswordResetAsync()
        {
            var response = await Save(form?.EditContext);
            // Stops when the save returned model-state or additional errors, so no email goes out
            // for data that was not saved.
            if (response.ModelStateErrors.Any() || response.AdditionalErrors.Any()) return;

            // An invalid form also leaves the Id null for a new user, which ends the method here.
            if (UserEditModel.Id == null) return;
            _resettingPassword = true;
            await Task.Delay(1);
            await UserService.ResetPassword(UserEditModel.Id);
            MessengerService.AddMessage(new MessengerMessage
            {
                Title = "Sent",
                Text = "Password reset email was sent.",
                Icon = BootstrapIcon.CheckCircle,
                CssClass = "bg-success text-white",
                AutohideDelay = 3000
            });
            _resettingPassword = false;
        }

        /// <summary>
        /// Follows the same save-then-send order as SendPasswordResetAsync, but calls the text
        /// activation endpoint and shows no message.
        /// </summary>
        private async Task UserActivationTextAsync()
        {
            var response = await Save(form?.EditContext);
            if (response.ModelStateErrors.Any() || response.AdditionalErrors.Any()) return;

            if (UserEditModel.Id == null) return;
            _resettingPassword = true; await Task.Delay(1);
            await UserService.UserActivationText(UserEditModel.Id);
            _resettingPassword = false;
        }

        /// <summary>
        /// Starts impersonating the loaded user; only when the service reports success does it
        /// reload the whole app at the root, and forceLoad makes the browser fetch the page again
        /// rather than routing in place.
        /// </summary>
        private async Task ImpersonateAsync()
        {
            if (UserEditModel.Id == null) return;

            if (await ImpersonationService.StartImpersonation(UserEditModel.Id))
                NavigationManager.NavigateTo("/", true);
        }

        /// <summary>
        /// Asks for confirmation, then deletes. On success the panel is hidden; on failure the
        /// server's additional errors replace the displayed list and the panel stays open.
        /// </summary>
        private async Task DeleteAsync()
        {
            _additionalErrors.Clear();
            var result = await MessageBox.ConfirmAsync(title: "Delete User", text: $"Are you sure you want to delete this User?");

            if (result)
            {
                var response = await UserService.Delete(UserEditModel);
                if (response.HttpResponseMessage.IsSuccessStatusCode)
                {
                    await _addEditUserOffCanvas.HideAsync();
                }
                else
                {
                    _additionalErrors = response.AdditionalErrors;
                }
            }
        }

        /// <summary>
        /// The panel has no built-in close button, so this footer handler hides it and then tells
        /// the parent.
        /// </summary>
        private async Task HandleCloseClick()
        {
            if (_addEditUserOffCanvas == null) return;
            await _addEditUserOffCanvas.HideAsync();
            await OffCanvasClosed.InvokeAsync();
        }

        /// <summary>
        /// The model's account type is set before reloading, so the select shows the new value.
        /// Reloading fetches an existing user's saved permissions again and replaces any unsaved
        /// ticks; a new user gets the type's defaults when nothing is ticked.
        /// </summary>
        private async Task AccountTypeChanged(string accountType)
        {

            UserEditModel.AccountType = accountType;
            await LoadPermissions(accountType);
        }
        #endregion

        #region Rendering

        /// <summary>
        /// Root of the hand-built render tree: one HxOffcanvas whose body and footer are the
        /// RenderBody and RenderFooter fragments. Sequence numbers are fixed literals so the Blazor
        /// diff can match elements between renders.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<HxOffcanvas>(0);
            builder.AddAttribute(1, "Title", Title);
            builder.AddAttribute(2, "Size", OffcanvasSize.Large);
            builder.AddAttribute(3, "OnClosed", EventCallback.Factory.Create(this, OffCanvasClosed));
            builder.AddAttribute(4, "ShowCloseButton", false);
            builder.AddAttribute(5, "BodyTemplate", (RenderFragment)RenderBody);
            builder.AddAttribute(6, "FooterTemplate", (RenderFragment)RenderFooter);
            // Captures the panel instance after render; until then AddEditAsync cannot open it.
            builder.AddComponentReferenceCapture(7, value => _addEditUserOffCanvas = (HxOffcanvas)value);
            builder.CloseComponent();
        }

        /// <summary>
        /// Skips the form until the panel reference exists, so the form and its captured reference
        /// appear only after the first render.
        /// </summary>
        private void RenderBody(RenderTreeBuilder builder)
        {
            if (_addEditUserOffCanvas == null) return;

            builder.OpenComponent<EditForm>(0);
            // The id "UserForm" is the target of the footer HxSubmit buttons' FormId, which lets
            // them submit this form from outside it.
            builder.AddAttribute(1, "Id", "UserForm");
            builder.AddAttribute(2, "Model", UserEditModel);
            builder.AddAttribute(3, "OnValidSubmit", EventCallback.Factory.Create<EditContext>(this, OnValidSubmit));
            // The EditContext argument is ignored; the fields bind to UserEditModel directly and
            // the context is reached later through the captured form.
            builder.AddAttribute(4, "ChildContent", (RenderFragment<EditContext>)(context => RenderFormContent));
            builder.AddComponentReferenceCapture(5, value => form = (EditForm)value);
            builder.CloseComponent();
        }

        private void RenderFormContent(RenderTreeBuilder builder)
        {
            // Enables data-annotation validation on the model so editContext.Validate in Save
            // checks those rules.
            builder.OpenComponent<DataAnnotationsValidator>(0);
            builder.CloseComponent();

            if (_additionalErrors != null && _additionalErrors.Count > 0)
            {
                // The empty "is-invalid" div sits just before the "invalid-feedback" div because
                // Bootstrap only shows feedback that follows a sibling with is-invalid.
                builder.OpenElement(1, "div");
                builder.AddMarkupContent(2, "<div class=\"is-invalid\"></div>");
                builder.OpenElement(3, "div");
                builder.AddAttribute(4, "class", "invalid-feedback");
                // Reusing sequence numbers 5 and 6 inside the loop is allowed; each error gets its
                // own div.
                foreach (var error in _additionalErrors)
                {
                    builder.OpenElement(5, "div");
                    builder.AddContent(6, error);
                    builder.CloseElement();
                }
                builder.CloseElement();
                builder.CloseElement();
            }

            builder.OpenComponent<HxTabPanel>(7);
            builder.AddAttribute(8, "NavVariant", NavVariant.Underline);
            // Only the active tab is rendered. InitialActiveTabId plus the change callback keep
            // the chosen tab across re-renders until AddEditAsync resets it.
            builder.AddAttribute(9, "RenderMode", TabPanelRenderMode.ActiveTabOnly);
            builder.AddAttribute(10, "InitialActiveTabId", _persistentTabId);
            builder.AddAttribute(11, "ActiveTabIdChanged", EventCallback.Factory.Create<string>(this, tabId => _persistentTabId = tabId));
            builder.AddAttribute(12, "ChildContent", (RenderFragment)RenderTabs);
            builder.CloseComponent();
        }

        private void RenderTabs(RenderTreeBuilder builder)
        {
            builder.OpenComponent<HxTab>(0);
            builder.AddAttribute(1, "Title", "Details");
            builder.AddAttribute(2, "Id", "details");
            builder.AddAttribute(3, "ContentCssClass", "sc-tab");
            builder.AddAttribute(4, "Content", (RenderFragment)RenderDetailsTab);
            builder.CloseComponent();

            // The permissions tab is built with Visible set to false, so it is not shown in the
            // tab bar.
            builder.OpenComponent<HxTab>(5);
            builder.AddAttribute(6, "Visible", false);
            builder.AddAttribute(7, "Title", "Permissions");
            builder.AddAttribute(8, "Id", "permissions");
            builder.AddAttribute(9, "ContentCssClass", "sc-tab");
            builder.AddAttribute(10, "Content", (RenderFragment)RenderPermissionsTab);
            builder.CloseComponent();
        }

        private void RenderDetailsTab(RenderTreeBuilder builder)
        {
            builder.OpenComponent<HxCard>(0);
            builder.AddAttribute(1, "BodyTemplate", (RenderFragment)RenderDetailsCard);
            builder.CloseComponent();
        }

        /// <summary>
        /// Lays out the detail fields in a Bootstrap row. Each helper call gets its own outer
        /// sequence number, and the helpers open regions so their inner numbers do not clash.
        /// </summary>
        private void RenderDetailsCard(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "row gy-2");

            RenderTextInput(builder, 2, "col-12 col-sm-6", "First Name", UserEditModel.FirstName, value => UserEditModel.FirstName = value, () => UserEditModel.FirstName);
            RenderTextInput(builder, 3, "col-12 col-sm-6", "Last Name", UserEditModel.LastName, value => UserEditModel.LastName = value, () => UserEditModel.LastName);
            RenderTextInput(builder, 4, "col-12 col-sm-6", "Award Id", UserEditModel.AwardId, value => UserEditModel.AwardId = value, () => UserEditModel.AwardId);
            // An empty half-width column fills the rest of the row after Award Id, so Email starts
            // a new line.
            builder.AddMarkupContent(5, "<div class=\"col-12 col-sm-6\"></div>");
            RenderTextInput(builder, 6, "col-12 col-sm-5", "Email", UserEditModel.Email, value => UserEditModel.Email = value, () => UserEditModel.Email);

            builder.OpenElement(7, "div");
            builder.AddAttribute(8, "class", "col-12 col-sm-4");
            builder.OpenElement(9, "div");
            builder.AddAttribute(10, "class", "hx-form-group position-relative");
            builder.AddMarkupContent(11, "<label class=\"form-label small text-muted\">Phone Number</label>");
            builder.OpenComponent<TelerikMaskedTextBox>(12);
            // Telerik mask for a (xxx) xxx-xxxx phone format; the value is bound straight to
            // PhoneNumber, which also decides whether the text buttons are enabled.
            builder.AddAttribute(13, "Mask", "(999) 000-0000");
            builder.AddAttribute(14, "Class", "w-100");
            builder.AddAttribute(15, "Value", UserEditModel.PhoneNumber);
            builder.AddAttribute(16, "ValueChanged", EventCallback.Factory.Create<string>(this, value => UserEditModel.PhoneNumber = value));
            builder.AddAttribute(17, "ValueExpression", (Expression<Func<string>>)(() => UserEditModel.PhoneNumber));
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(18, "div");
            builder.AddAttribute(19, "class", "col-12 col-sm-3");
            builder.OpenComponent<HxInputDate<DateTime?>>(20);
            builder.AddAttribute(21, "Label", "Birthday");
            builder.AddAttribute(22, "LabelCssClass", "small text-muted");
            // Birthday is limited to dates from 1 January 1900 up to today's local date.
            builder.AddAttribute(23, "MinDate", new DateTime(1900, 1, 1));
            builder.AddAttribute(24, "MaxDate", DateTime.Today);
            builder.AddAttribute(25, "ValidationMessageMode", ValidationMessageMode.Regular);
            builder.AddAttribute(26, "Value", UserEditModel.DateBirthdayLocal);
            builder.AddAttribute(27, "ValueChanged", EventCallback.Factory.Create<DateTime?>(this, value => UserEditModel.DateBirthdayLocal = value));
            builder.AddAttribute(28, "ValueExpression", (Expression<Func<DateTime?>>)(() => UserEditModel.DateBirthdayLocal));
            builder.CloseComponent();
            builder.CloseElement();

            RenderTextInput(builder, 29, "col-12 col-sm-12 col-md-12 col-lg-6", "Address", UserEditModel.Address, value => UserEditModel.Address = value, () => UserEditModel.Address);
            RenderTextInput(builder, 30, "col-12 col-sm-12 col-md-12 col-lg-6", "Address 2", UserEditModel.Address2, value => UserEditModel.Address2 = value, () => UserEditModel.Address2);
            RenderTextInput(builder, 31, "col-12 col-sm-6", "City", UserEditModel.City, value => UserEditModel.City = value, () => UserEditModel.City);

            builder.OpenElement(32, "div");
            builder.AddAttribute(33, "class", "col-12 col-sm-3");
            builder.OpenComponent<StateSelector>(34);
            builder.AddAttribute(35, "NullText", "");
            builder.AddAttribute(36, "ValidationMessageMode", ValidationMessageMode.Regular);
            builder.AddAttribute(37, "Value", UserEditModel.State);
            builder.AddAttribute(38, "ValueChanged", EventCallback.Factory.Create<string>(this, value => UserEditModel.State = value));
            builder.AddAttribute(39, "ValueExpression", (Expression<Func<string>>)(() => UserEditModel.State));
            builder.CloseComponent();
            builder.CloseElement();

            RenderTextInput(builder, 40, "col-12 col-sm-3", "Zip", UserEditModel.Zip, value => UserEditModel.Zip = value, () => UserEditModel.Zip);

            // Exactly one account type select is rendered in each case. Without the MultiTenancy
            // feature the list depends only on the system admin flag. With it, system admins
            // editing a tenant user and all non-admins get the tenant list, and system admins
            // editing a non-tenant user get the system list. Each branch uses its own region
            // sequence number.
            if (!FeaturesStateContainer.Features.ContainsKey("MultiTenancy"))
            {
                if (_isSysAdmin)
                {
                    RenderAccountTypeSelect(builder, 41, AccountTypes.NoMultiTenancyListSystemAdminList);
                }
                else
                {
                    RenderAccountTypeSelect(builder, 42, AccountTypes.NoMultiTenancyList);
                }
            }
            else
            {
                if (_isSysAdmin && _editingTenantUser || !_isSysAdmin)
                {
                    RenderAccountTypeSelect(builder, 43, AccountTypes.TenantAdminList);
                }
                if (_isSysAdmin && !_editingTenantUser)
                {
                    RenderAccountTypeSelect(builder, 44, AccountTypes.SystemAdminList);
                }
            }

            builder.OpenElement(45, "div");
            builder.AddAttribute(46, "class", "d-flex flex-row justify-content-between");
            builder.OpenElement(47, "div");
            builder.AddAttribute(48, "class", "col-md-3");
            builder.AddAttribute(49, "style", "padding-top: 6px;");
            builder.OpenComponent<HxSwitch>(50);
            builder.AddAttribute(51, "Text", "Active");
            builder.AddAttribute(52, "LabelCssClass", "small text-muted");
            builder.AddAttribute(53, "TextCssClass", "small text-muted");
            builder.AddAttribute(54, "ValidationMessageMode", ValidationMessageMode.Regular);
            builder.AddAttribute(55, "Value", UserEditModel.IsActive);
            builder.AddAttribute(56, "ValueChanged", EventCallback.Factory.Create<bool>(this, value => UserEditModel.IsActive = value));
            builder.AddAttribute(57, "ValueExpression", (Expression<Func<bool>>)(() => UserEditModel.IsActive));
            builder.CloseComponent();
            builder.CloseElement();
            builder.AddMarkupContent(58, "<div></div>");
            // Impersonation is offered only for saved users and only to system admins.
            if (!IsNew && _isSysAdmin)
            {
                builder.OpenElement(59, "div");
                builder.OpenComponent<HxButton>(60);
                builder.AddAttribute(61, "Text", "Impersonate User");
                builder.AddAttribute(62, "Color", ThemeColor.Primary);
                builder.AddAttribute(63, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, ImpersonateAsync));
                builder.CloseComponent();
                builder.CloseElement();
            }
            builder.CloseElement();

            // Existing users see their last login, converted from UTC to local time, or "Never"
            // when no login is recorded.
            if (!IsNew)
            {
                var lastLogin = UserEditModel.DateLastLoggedInUtc.HasValue
                    ? UserEditModel.DateLastLoggedInUtc.Value.ToLocalTime().ToString()
                    : "Never";
                builder.OpenElement(64, "div");
                builder.AddAttribute(65, "class", "d-flex flex-row justify-content-between");
                builder.OpenElement(66, "div");
                builder.AddContent(67, "Last Login: ");
                builder.AddContent(68, lastLogin);
                builder.CloseElement();
                builder.CloseElement();
            }

            builder.CloseElement();
        }

        /// <summary>
        /// Renders one labelled HxInputText in a grid column. OpenRegion gives the inner sequence
        /// numbers their own scope so the helper can be called many times. The ValueExpression lets
        /// the input find its field for validation messages.
        /// </summary>
        private void RenderTextInput(RenderTreeBuilder builder, int sequence, string cssClass, string label, string value, Action<string> setValue, Expression<Func<string>> valueExpression)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", cssClass);
            builder.OpenComponent<HxInputText>(2);
            builder.AddAttribute(3, "Label", label);
            builder.AddAttribute(4, "LabelCssClass", "small text-muted");
            builder.AddAttribute(5, "ValidationMessageMode", ValidationMessageMode.Regular);
            builder.AddAttribute(6, "Value", value);
            builder.AddAttribute(7, "ValueChanged", EventCallback.Factory.Create<string>(this, setValue));
            builder.AddAttribute(8, "ValueExpression", valueExpression);
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseRegion();
        }

        /// <summary>
        /// Renders the account type dropdown from the given list without sorting it, with
        /// "Select..." as the null choice. Changing it goes through AccountTypeChanged, so the
        /// permission list is rebuilt on every pick.
        /// </summary>
        private void RenderAccountTypeSelect(RenderTreeBuilder builder, int sequence, IEnumerable<DropdownItem> accountTypes)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "col-12 col-sm-6");
            builder.OpenComponent<HxSelect<string, DropdownItem>>(2);
            builder.AddAttribute(3, "Label", "Account Type");
            builder.AddAttribute(4, "LabelCssClass", "small text-muted");
            builder.AddAttribute(5, "Data", accountTypes);
            builder.AddAttribute(6, "TextSelector", new Func<DropdownItem, string>(p => p.Name));
            builder.AddAttribute(7, "ValueSelector", new Func<DropdownItem, string>(p => p.Value));
            builder.AddAttribute(8, "AutoSort", false);
            builder.AddAttribute(9, "ValidationMessageMode", ValidationMessageMode.Regular);
            builder.AddAttribute(10, "Value", UserEditModel.AccountType);
            builder.AddAttribute(11, "ValueExpression", (Expression<Func<string>>)(() => UserEditModel.AccountType));
            builder.AddAttribute(12, "ValueChanged", EventCallback.Factory.Create<string>(this, AccountTypeChanged));
            builder.AddAttribute(13, "Nullable", true);
            builder.AddAttribute(14, "NullText", "Select...");
            // Shown in place of the options while the Data list is null.
            builder.AddAttribute(15, "NullDataText", "Loading...");
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseRegion();
        }

        /// <summary>
        /// The search box updates only on change (blur or Enter), not on each keystroke. A group is
        /// listed when its name, its description or any permission display name in it contains the
        /// keyword, ignoring case, and groups keep the order of their first match.
        /// </summary>
        private void RenderPermissionsTab(RenderTreeBuilder builder)
        {
            builder.OpenComponent<HxInputText>(0);
            builder.AddAttribute(1, "BindEvent", BindEvent.OnChange);
            builder.AddAttribute(2, "Placeholder", "Search...");
            builder.AddAttribute(3, "Value", _permissionKeyword);
            builder.AddAttribute(4, "ValueChanged", EventCallback.Factory.Create<string>(this, value => _permissionKeyword = value));
            builder.AddAttribute(5, "ValueExpression", (Expression<Func<string>>)(() => _permissionKeyword));
            builder.CloseComponent();

            var groups = _perms
                .Where(x => x.Group.Contains(_permissionKeyword, StringComparison.InvariantCultureIgnoreCase)
                    || x.Description.Contains(_permissionKeyword, StringComparison.InvariantCultureIgnoreCase)
                    || x.ClaimDisplayName.Contains(_permissionKeyword, StringComparison.InvariantCultureIgnoreCase))
                .Select(x => x.Group)
                .Distinct()
                .ToList();

            foreach (var group in groups)
            {
                // Each shown group lists all of its permissions, not only the ones that matched
                // the search.
                var unitPerms = _perms.Where(x => x.Group == group).ToList();
                builder.OpenComponent<HxCard>(6);
                builder.AddAttribute(7, "CssClass", "");
                builder.AddAttribute(8, "style", "margin-top: 8px;");
                builder.AddAttribute(9, "BodyTemplate", (RenderFragment)(cardBuilder => RenderPermissionGroup(cardBuilder, group, unitPerms)));
                builder.CloseComponent();
            }
        }

        /// <summary>
        /// Shows the group name above a checkbox list that displays each permission's display name
        /// and binds its ClaimValue to UserEditModel.Permissions, the list Save sends to
        /// UpdateUserPermissions.
        /// </summary>
        private void RenderPermissionGroup(RenderTreeBuilder builder, string group, List<PermissionModel> unitPerms)
        {
            builder.OpenElement(0, "p");
            builder.AddAttribute(1, "class", "text-muted small");
            builder.AddContent(2, group);
            builder.CloseElement();

            builder.OpenComponent<HxCheckboxList<string, PermissionModel>>(3);
            builder.AddAttribute(4, "ItemTextSelector", new Func<PermissionModel, string>(item => item.ClaimDisplayName));
            builder.AddAttribute(5, "ItemValueSelector", new Func<PermissionModel, string>(item => item.ClaimValue));
            builder.AddAttribute(6, "Data", unitPerms);
            builder.AddAttribute(7, "Value", UserEditModel.Permissions);
            builder.AddAttribute(8, "ValueChanged", EventCallback.Factory.Create<List<string>>(this, value => UserEditModel.Permissions = value));
            builder.AddAttribute(9, "ValueExpression", (Expression<Func<List<string>>>)(() => UserEditModel.Permissions));
            builder.CloseComponent();
        }

        /// <summary>
        /// Builds two copies of the footer: full text buttons from the sm breakpoint up, icon
        /// buttons below it; the d-none and d-block classes decide which copy is visible.
        /// </summary>
        private void RenderFooter(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "w-100");

            // Delete appears only for a user with a non-blank Id, so a new user cannot be deleted
            // before it is saved.
            if (!string.IsNullOrWhiteSpace(UserEditModel.Id))
            {
                builder.OpenElement(2, "div");
                builder.AddAttribute(3, "class", "d-none d-sm-block");
                builder.AddAttribute(4, "style", "float: left;");
                builder.OpenComponent<HxButton>(5);
                builder.AddAttribute(6, "Text", "Delete");
                builder.AddAttribute(7, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, DeleteAsync));
                builder.AddAttribute(8, "Color", ThemeColor.Danger);
                builder.AddAttribute(9, "Outline", true);
                builder.CloseComponent();
                builder.CloseElement();

                builder.OpenElement(10, "div");
                builder.AddAttribute(11, "class", "d-block d-sm-none");
                builder.AddAttribute(12, "style", "float: left;");
                builder.OpenComponent<HxButton>(13);
                builder.AddAttribute(14, "Icon", BootstrapIcon.Trash);
                builder.AddAttribute(15, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, DeleteAsync));
                builder.AddAttribute(16, "Color", ThemeColor.Danger);
                builder.AddAttribute(17, "Outline", true);
                builder.CloseComponent();
                builder.CloseElement();
            }

            builder.OpenElement(18, "div");
            builder.AddAttribute(19, "class", "d-none d-sm-block");
            builder.AddAttribute(20, "style", "float: right;");
            RenderCloseButton(builder, 21);
            // Email actions are enabled only when the email is not blank, and text actions only
            // when the phone number is not blank.
            RenderOutlineButton(builder, 22, "Save & Email", null, SendPasswordResetAsync, !string.IsNullOrWhiteSpace(UserEditModel.Email));
            RenderOutlineButton(builder, 23, "Save & Text", null, UserActivationTextAsync, !string.IsNullOrWhiteSpace(UserEditModel.PhoneNumber));
            RenderSubmitButton(builder, 24, "Save", null);
            builder.CloseElement();

            builder.OpenElement(25, "div");
            builder.AddAttribute(26, "class", "d-block d-sm-none");
            builder.AddAttribute(27, "style", "float: right;");
            RenderCloseButton(builder, 28);
            RenderOutlineButton(builder, 29, "Email", BootstrapIcon.Envelope, SendPasswordResetAsync, !string.IsNullOrWhiteSpace(UserEditModel.Email));
            RenderOutlineButton(builder, 30, "Text", BootstrapIcon.Phone, UserActivationTextAsync, !string.IsNullOrWhiteSpace(UserEditModel.PhoneNumber));
            RenderSubmitButton(builder, 31, "", BootstrapIcon.Floppy);
            builder.CloseElement();

            builder.CloseElement();
        }

        private void RenderCloseButton(RenderTreeBuilder builder, int sequence)
        {
            builder.OpenRegion(sequence);
            builder.OpenComponent<HxButton>(0);
            builder.AddAttribute(1, "Text", "Close");
            builder.AddAttribute(2, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, HandleCloseClick));
            builder.AddAttribute(3, "Color", ThemeColor.Secondary);
            builder.CloseComponent();
            builder.CloseRegion();
        }

        /// <summary>
        /// Outline button helper for the email and text actions; the icon attribute is added only
        /// when one is given, and the spinner follows _resettingPassword.
        /// </summary>
        private void RenderOutlineButton(RenderTreeBuilder builder, int sequence, string text, IconBase? icon, Func<Task> onClick, bool enabled)
        {
            builder.OpenRegion(sequence);
            builder.OpenComponent<HxButton>(0);
            builder.AddAttribute(1, "Text", text);
            if (icon != null)
            {
                builder.AddAttribute(2, "Icon", icon);
            }
            builder.AddAttribute(3, "Outline", true);
            builder.AddAttribute(4, "CssClass", "ms-2");
            builder.AddAttribute(5, "Color", ThemeColor.Primary);
            builder.AddAttribute(6, "Spinner", _resettingPassword);
            builder.AddAttribute(7, "Enabled", enabled);
            builder.AddAttribute(8, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, onClick));
            builder.CloseComponent();
            builder.CloseRegion();
        }

        /// <summary>
        /// Submit helper whose FormId ties it to the "UserForm" EditForm, so clicking it runs
        /// OnValidSubmit; its spinner follows _saving.
        /// </summary>
        private void RenderSubmitButton(RenderTreeBuilder builder, int sequence, string text, IconBase? icon)
        {
            builder.OpenRegion(sequence);
            builder.OpenComponent<HxSubmit>(0);
            builder.AddAttribute(1, "Text", text);
            if (icon != null)
            {
                builder.AddAttribute(2, "Icon", icon);
            }
            builder.AddAttribute(3, "CssClass", "ms-2");
            builder.AddAttribute(4, "Spinner", _saving);
            builder.AddAttribute(5, "FormId", "UserForm");
            builder.AddAttribute(6, "Color", ThemeColor.Primary);
            builder.CloseComponent();
            builder.CloseRegion();
        }

        #endregion
    }
}
