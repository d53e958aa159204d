/*
 * Renders the user administration page for all users, or for one tenant when the route carries a
 * tenant id, and fills a Telerik grid with server-side pages of users. Filter controls (search
 * text, account types, show inactive) write into the shared Filter model through property setters.
 * Each setter resets the page to 1 and rebinds the grid, and the rebind makes the grid call
 * ReadItems. ReadItems builds a fresh filter around the grid's own request and asks UserService
 * for that page. The grid and the edit modal are reached through references captured while
 * rendering, so both are null until the first render has run. All markup is built with
 * RenderTreeBuilder inside an AuthorizeView that sends users who fail the Tenant Admin policy to
 * the root URL.
 */
#pragma warning disable S1104 // Fields should not have public accessibility

using System.Linq.Expressions;
using LorlaNor.Client.Components.Generic;
using LorlaNor.Client.Components.Generic.Environment;
using LorlaNor.Client.Helpers;
using LorlaNor.Client.Layouts;
using LorlaNor.Client.Services.Api.Tenants;
using LorlaNor.Client.Services.Api.Users;
using LorlaNor.Shared.Constants.Authentication;
using LorlaNor.Shared.Extensions;
using LorlaNor.Shared.Helpers;
using LorlaNor.Shared.Models.Generic;
using LorlaNor.Shared.Models.Tenants;
using LorlaNor.Shared.Models.Users;
using Havit.Blazor.Components.Web;
using Havit.Blazor.Components.Web.Bootstrap;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Telerik.Blazor;
using Telerik.Blazor.Components;

namespace LorlaNor.Client.Pages.Administration.Users
{
    [Layout(typeof(Client.Layouts.MainLayout))]
    [Authorize]
    [Route("/administration/users")]
    [Route("/administration/tenant/{tenantid}/users")]
    [InteractiveWebAssemblyWithoutPrerendering]
    public class UserGridPage : ComponentBase
    {
        #region Properties 

        /// <summary>
        /// Holds what the filter controls show and is changed through the SearchText, AccountType
        /// and ShowInactive properties; ClearFilter replaces the whole instance.
        /// </summary>
        private UserGridFilterModel Filter { get; set; } = new();

        #endregion

        #region Injected Libraries 

        [Inject] private NavigationManager NavigationManager { get; set; }

        [Inject] private TenantService TenantService { get; set; }
        [Inject] private UserService UserService { get; set; }

        #endregion

        #region Private Fields 

        /// <summary>
        /// One helper instance serves every read, so whatever state it keeps carries over between
        /// successive ReadItems calls.
        /// </summary>
        private DebounceHelper DebounceHelper { get; set; } = new();

        /// <summary>
        /// Drives the loader overlay above the grid; it starts true and becomes false after the
        /// first read that gets past the debounce check.
        /// </summary>
        private bool _initialLoad = true;
        /// <summary>
        /// Set by the reference capture in RenderCardBody, so it is null until the grid has
        /// rendered once; callers that run before then must allow for null.
        /// </summary>
        private TelerikGrid<UserGridModel> _grid;
        /// <summary>
        /// Tenant shown in the card header; loaded only when TenantId is set and left unchanged
        /// when a later route has no tenant id.
        /// </summary>
        private TenantEditModel _tenant;

        #endregion

        #region Component Parameter 

        /// <summary>
        /// Null on the all-users route. When set, it scopes the grid query, the header text and the
        /// tenant handed to the edit modal.
        /// </summary>
        [Parameter] public string TenantId { get; set; }

        #endregion 

        #region BlazorBootstrap Element Refferences

        /// <summary>
        /// Captured during rendering; AddEditAsync does nothing while it is still null.
        /// </summary>
        private UserEditModal UserEditModal { get; set; }

        #endregion

        #region Lifecyle Methods

        /// <summary>
        /// Runs after every render, not only the first, so Filter.TenantId is copied from the route
        /// parameter again even after ClearFilter has replaced Filter. ReadItems takes TenantId
        /// from the parameter itself.
        /// </summary>
        protected override Task OnAfterRenderAsync(bool firstRender)
        {
            Filter.TenantId = TenantId;
            
            return base.OnAfterRenderAsync(firstRender);
        }

        /// <summary>
        /// Runs on the first load and again whenever the route parameters change, for example when
        /// moving from one tenant's users to another's.
        /// </summary>
        protected override async Task OnParametersSetAsync()
        {
            if (TenantId != null)
            {
                // If the service returns null, an empty model is used, so the header renders
                // whatever name that empty model carries instead of failing on a null tenant.
                _tenant = await TenantService.GetById(TenantId) ?? new();
            }

            // On the first call the grid reference is still null, so only the page reset takes
            // effect and the grid loads through its own first read; on later parameter changes
            // this rebinds the grid for the new tenant.
            OnFilter();
            // Requests a render so the header picks up the tenant loaded above.
            StateHasChanged();
        }

        #endregion 

        #region Telerik Events 

        /// <summary>
        /// Called by the grid through OnRead for each rebind, page change, sort, group or column
        /// filter. args.Request carries those grid settings, and the result is returned to the grid
        /// through args.
        /// </summary>
        private async Task ReadItems(GridReadEventArgs args)
        {
            // When the debounce helper returns true, this call stops here and leaves the grid and
            // the loader flag unchanged.
            if (await DebounceHelper.DebounceAsync(this.SearchText)) return;

            // A new filter is built for each read rather than reusing Filter. The grid's
            // DataSourceRequest travels with the page's own criteria to the server.
            var filter = new UserGridFilterModel
            {
                SearchText = this.SearchText,
                DataSourceRequest = args.Request,
                TenantId = TenantId,
                ShowInactive = ShowInactive,
                AccountType = this.AccountType
            };

            var apiResult = await UserService.GetGrid(filter);

            // Hands the service result to the grid through the read arguments; how the data and
            // total are mapped is left to the extension method.
            apiResult.ToTelerikDataClientResult(args);

            // Clearing the flag hides the loader on the next render; later reads leave it false.
            _initialLoad = false;
        }

        #endregion

        #region Grid Events 

        /// <summary>
        /// A null userId, as sent by the Add User button, asks the modal to add a user, while grid
        /// rows pass their own Id to edit that user. The current TenantId goes with both.
        /// </summary>
        private async Task AddEditAsync(string userId = null)
        {
            if (UserEditModal == null) return;

            await UserEditModal.AddEditAsync(userId, TenantId);
        }

        #endregion

        #region Parameters 

        private string SearchText
        {
            // Null is turned into an empty string, so the input, the debounce helper and the
            // request filter all see "" rather than null.
            get => Filter.SearchText ?? "";
            // Fires from the input's ValueChanged callback; writing the value both stores it and
            // starts a rebind from page 1.
            set
            {
                Filter.SearchText = value;
                this.OnFilter();
            }
        }

        private List<string> AccountType
        {
            get => Filter.AccountType;
            set
            {
                // The multi-select hands over its whole list of selected values each time, and
                // that list is stored as is.
                Filter.AccountType = value;
                this.OnFilter();
            }
        }

        private bool ShowInactive
        {
            get => Filter.ShowInactive;
            set
            {
                // Switching the checkbox rereads from page 1 so inactive users are added to or
                // dropped from the results.
                Filter.ShowInactive = value;
                this.OnFilter();
            }
        }

        #endregion 

        #region Business Logic

        /// <summary>
        /// The page is reset before the rebind, so the read that follows asks for the first page of
        /// the new results instead of a page number that may no longer exist. The null-conditional
        /// skips the rebind while the grid has not rendered yet.
        /// </summary>
        private void OnFilter()
        {
            CurrentPage = 1;
            _grid?.Rebind();
        }

        /// <summary>
        /// Resets both kinds of filter: the page's own controls, by replacing Filter, and the
        /// grid's column filter menus, by clearing the filter descriptors in the grid state.
        /// OnFilter then rereads from page 1. Filter.TenantId stays empty until OnAfterRenderAsync
        /// copies it back after the next render.
        /// </summary>
        public async Task ClearFilter()
        {
            Filter = new UserGridFilterModel();
            var gridState = _grid.GetState();
            gridState.FilterDescriptors = new List<Telerik.DataSource.IFilterDescriptor>();
            // Applying the grid state is awaited before OnFilter, so the rebind reads with the
            // column filters already cleared.
            await _grid.SetStateAsync(gridState);

            OnFilter();
        }

        #endregion 

        #region TelerikGrid

        /// <summary>
        /// Two-way bound to the grid's Page parameter: the grid reports page changes through
        /// PageChanged, and OnFilter sets it back to 1.
        /// </summary>
        private int CurrentPage { get; set; } = 1;

        #endregion

        #region Rendering

        /// <summary>
        /// Builds the outer tree: a TelerikLayout wraps an AuthorizeView for the Tenant Admin
        /// policy. Authorized users get the page content, and everyone else gets a RedirectTo
        /// component pointing at "/".
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<TelerikLayout>(0);
            builder.AddComponentParameter(1, "ChildContent", (RenderFragment)(layout =>
            {
                layout.OpenComponent<AuthorizeView>(0);
                layout.AddComponentParameter(1, "Policy", "Tenant Admin");
                // The authentication state from AuthorizeView is passed down so RenderCardBody can
                // check the user's claims.
                layout.AddComponentParameter(2, "Authorized", (RenderFragment<AuthenticationState>)(authContext => content => RenderAuthorized(content, authContext)));
                layout.AddComponentParameter(3, "NotAuthorized", (RenderFragment<AuthenticationState>)(_ => content =>
                {
                    content.OpenComponent<RedirectTo>(0);
                    content.AddComponentParameter(1, "Url", "/");
                    content.CloseComponent();
                }));
                layout.CloseComponent();
            }));
            builder.CloseComponent();
        }

        /// <summary>
        /// Sets the page title and places an HxCard inside a Bootstrap row and column. The card's
        /// header and body are supplied as render fragments.
        /// </summary>
        private void RenderAuthorized(RenderTreeBuilder builder, AuthenticationState authContext)
        {
            builder.OpenComponent<EnvironmentPageTitle>(0);
            builder.AddComponentParameter(1, "ChildContent", (RenderFragment)(title =>
            {
                title.AddContent(0, "Users - ");
                title.AddContent(1, "LorlaNor");
            }));
            builder.CloseComponent();

            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "row");
            builder.OpenElement(4, "div");
            builder.AddAttribute(5, "class", "col-md");

            builder.OpenComponent<HxCard>(6);
            builder.AddComponentParameter(7, "HeaderTemplate", (RenderFragment)RenderCardHeader);
            builder.AddComponentParameter(8, "BodyTemplate", (RenderFragment)(body => RenderCardBody(body, authContext)));
            builder.CloseComponent();

            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// The tenant and non-tenant headings use different sequence numbers, so Blazor's diff
        /// treats them as separate nodes when TenantId changes; every branch needs its own fixed
        /// numbers.
        /// </summary>
        private void RenderCardHeader(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "d-flex w-100 justify-content-between");

            if (TenantId != null)
            {
                builder.OpenElement(2, "h5");
                builder.AddAttribute(3, "class", "mb-0");
                // _tenant can still be null while GetById is pending; a null value renders as
                // empty text, leaving just " - Users".
                builder.AddContent(4, _tenant?.Name);
                builder.AddContent(5, " - Users");
                builder.CloseElement();
            }
            else
            {
                builder.OpenElement(6, "h5");
                builder.AddAttribute(7, "class", "mb-0");
                builder.AddContent(8, "Users");
                builder.CloseElement();
            }

            builder.OpenComponent<HxButton>(9);
            builder.AddComponentParameter(10, "Size", ButtonSize.Small);
            builder.AddComponentParameter(11, "Color", ThemeColor.Primary);
            // Calls AddEditAsync with no argument, which opens the modal in add mode.
            builder.AddComponentParameter(12, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, _ => AddEditAsync()));
            builder.AddComponentParameter(13, "Text", "Add User");
            builder.CloseComponent();

            builder.CloseElement();
        }

        /// <summary>
        /// Lays out the search box, the optional account-type selector, the show-inactive checkbox
        /// with the Clear button, the grid with its loader overlay, and the edit modal whose close
        /// event refreshes the grid.
        /// </summary>
        private void RenderCardBody(RenderTreeBuilder builder, AuthenticationState authContext)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "row gy-2");

            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "col-lg-6 col-md-12");
            builder.OpenComponent<HxInputText>(4);
            // OnChange binding updates SearchText when the input fires its change event, not on
            // each keystroke, so each committed search triggers one rebind.
            builder.AddComponentParameter(5, "BindEvent", BindEvent.OnChange);
            builder.AddComponentParameter(6, "Placeholder", "Search Name, Phone Number, or Email");
            builder.AddComponentParameter(7, "Value", SearchText);
            builder.AddComponentParameter(8, "ValueChanged", EventCallback.Factory.Create<string>(this, value => SearchText = value));
            builder.AddComponentParameter(9, "ValueExpression", (Expression<Func<string>>)(() => SearchText));
            builder.CloseComponent();
            builder.CloseElement();

            // The account-type selector is hidden only when the user holds an AccountType claim of
            // System Admin and the page is not scoped to a tenant. Any other user, or any
            // tenant-scoped view, gets the selector.
            if (!authContext.User.Claims.HasClaimAnyValue("AccountType", new[] { "System Admin" }) || TenantId != null)
            {
                builder.OpenElement(10, "div");
                builder.AddAttribute(11, "class", "col-lg-3 col-md-12");
                builder.OpenComponent<HxMultiSelect<string, DropdownItem>>(12);
                // The options always come from the tenant admin account-type list, whoever the
                // user is.
                builder.AddComponentParameter(13, "Data", AccountTypes.TenantAdminList);
                builder.AddComponentParameter(14, "AutoSort", false);
                builder.AddComponentParameter(15, "TextSelector", (Func<DropdownItem, string>)(item => item.Name));
                builder.AddComponentParameter(16, "ValueSelector", (Func<DropdownItem, string>)(item => item.Value));
                builder.AddComponentParameter(17, "EmptyText", "-Select Account Type-");
                builder.AddComponentParameter(18, "NullDataText", "Loading...");
                builder.AddComponentParameter(19, "LabelCssClass", "small text-muted");
                builder.AddComponentParameter(20, "Value", AccountType);
                builder.AddComponentParameter(21, "ValueChanged", EventCallback.Factory.Create<List<string>>(this, value => AccountType = value));
                builder.AddComponentParameter(22, "ValueExpression", (Expression<Func<List<string>>>)(() => AccountType));
                builder.CloseComponent();
                builder.CloseElement();
            }

            builder.OpenElement(23, "div");
            builder.AddAttribute(24, "class", "col-lg-3 col-md-12");
            builder.OpenElement(25, "div");
            builder.AddAttribute(26, "class", "d-inline-flex align-items-center");

            builder.OpenComponent<HxCheckbox>(27);
            builder.AddComponentParameter(28, "CssClass", "me-4");
            builder.AddComponentParameter(29, "Text", "Show Inactive");
            builder.AddComponentParameter(30, "Value", ShowInactive);
            builder.AddComponentParameter(31, "ValueChanged", EventCallback.Factory.Create<bool>(this, value => ShowInactive = value));
            builder.AddComponentParameter(32, "ValueExpression", (Expression<Func<bool>>)(() => ShowInactive));
            builder.CloseComponent();

            builder.OpenComponent<HxButton>(33);
            builder.AddComponentParameter(34, "Text", "Clear");
            builder.AddComponentParameter(35, "Color", ThemeColor.Secondary);
            builder.AddComponentParameter(36, "Outline", true);
            builder.AddComponentParameter(37, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, ClearFilter));
            builder.CloseComponent();

            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(38, "div");
            builder.AddAttribute(39, "class", "mt-3");
            builder.OpenElement(40, "div");
            builder.AddAttribute(41, "class", "position-relative");

            builder.OpenComponent<TelerikLoaderContainer>(42);
            // Bound to _initialLoad, so the overlay covers the grid only until the first completed
            // read.
            builder.AddComponentParameter(43, "Visible", _initialLoad);
            builder.AddComponentParameter(44, "Text", "Please wait...");
            builder.CloseComponent();

            builder.OpenComponent<TelerikGrid<UserGridModel>>(45);
            builder.AddComponentParameter(46, "Class", "defaultgridheight");
            builder.AddComponentParameter(47, "Sortable", true);
            builder.AddComponentParameter(48, "Pageable", true);
            builder.AddComponentParameter(49, "Groupable", true);
            builder.AddComponentParameter(50, "PageSize", 25);
            // With OnRead set, the grid does no local data work: every page, sort, group and
            // column filter goes through ReadItems to the server.
            builder.AddComponentParameter(51, "OnRead", EventCallback.Factory.Create<GridReadEventArgs>(this, ReadItems));
            builder.AddComponentParameter(52, "OnRowRender", (Action<GridRowRenderEventArgs>)(row => row.Class = "row-hover"));
            builder.AddComponentParameter(53, "SelectionMode", GridSelectionMode.None);
            builder.AddComponentParameter(54, "FilterMode", GridFilterMode.FilterMenu);
            // Page is bound to CurrentPage and updated through PageChanged, so OnFilter can set it
            // back to 1 from outside the grid.
            builder.AddComponentParameter(55, "Page", CurrentPage);
            builder.AddComponentParameter(56, "PageChanged", EventCallback.Factory.Create<int>(this, value => CurrentPage = value));
            builder.AddComponentParameter(57, "GridColumns", (RenderFragment)RenderGridColumns);
            // Stores the grid instance so OnFilter and ClearFilter can call Rebind, GetState and
            // SetStateAsync on it.
            builder.AddComponentReferenceCapture(58, grid => _grid = (TelerikGrid<UserGridModel>)grid);
            builder.CloseComponent();

            builder.CloseElement();
            builder.CloseElement();

            builder.OpenComponent<UserEditModal>(59);
            // Closing the modal's off-canvas calls OnFilter, so the grid rereads from page 1 and
            // shows any added or edited user.
            builder.AddComponentParameter(60, "OffCanvasClosed", EventCallback.Factory.Create(this, OnFilter));
            builder.AddComponentReferenceCapture(61, modal => UserEditModal = (UserEditModal)modal);
            builder.CloseComponent();
        }

        /// <summary>
        /// Declares the grid columns. The first-name cell and the actions icon both open the edit
        /// modal for that row's user Id. The phone column formats ten-character numbers, and the
        /// active column shows a green or red badge.
        /// </summary>
        private void RenderGridColumns(RenderTreeBuilder builder)
        {
            builder.OpenComponent<GridColumn>(0);
            builder.AddComponentParameter(1, "Field", "FirstName");
            builder.AddComponentParameter(2, "Title", "First Name");
            builder.AddComponentParameter(3, "Width", "200px");
            builder.AddComponentParameter(4, "Template", (RenderFragment<object>)(context => cell =>
            {
                // The pattern match renders nothing when the row context is not a UserGridModel.
                if (context is UserGridModel model)
                {
                    cell.OpenElement(0, "div");
                    cell.AddAttribute(1, "class", "custom-ellipsis hover-link");
                    cell.AddAttribute(2, "style", "cursor: pointer;");
                    // The row's model is captured in the closure, so each cell opens the modal for
                    // its own user.
                    cell.AddAttribute(3, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => AddEditAsync(model.Id)));
                    cell.AddContent(4, model.FirstName);
                    cell.CloseElement();
                }
            }));
            builder.CloseComponent();

            builder.OpenComponent<GridColumn>(5);
            builder.AddComponentParameter(6, "Field", "LastName");
            builder.AddComponentParameter(7, "Title", "Last Name");
            builder.AddComponentParameter(8, "Width", "200px");
            builder.CloseComponent();

            builder.OpenComponent<GridColumn>(9);
            builder.AddComponentParameter(10, "Field", "Email");
            builder.AddComponentParameter(11, "Title", "Email");
            builder.AddComponentParameter(12, "Width", "250px");
            builder.CloseComponent();

            builder.OpenComponent<GridColumn>(13);
            builder.AddComponentParameter(14, "Field", "PhoneNumber");
            builder.AddComponentParameter(15, "Title", "Phone");
            builder.AddComponentParameter(16, "Width", "140px");
            builder.AddComponentParameter(17, "Template", (RenderFragment<object>)(context => cell =>
            {
                var user = (UserGridModel)context;
                // Only exactly ten-character numbers are shown, e.g. "5551234567" shows as
                // "(555) 123-4567"; any other length renders an empty cell, and ten characters
                // that are not all digits show as stored.
                if (!string.IsNullOrEmpty(user.PhoneNumber) && user.PhoneNumber.Length == 10)
                {
                    cell.OpenElement(0, "span");
                    cell.AddContent(1, PhoneNumberFormatter.FormatPhoneNumber(user.PhoneNumber));
                    cell.CloseElement();
                }
            }));
            builder.CloseComponent();

            builder.OpenComponent<GridColumn>(18);
            builder.AddComponentParameter(19, "Field", "AccountType");
            builder.AddComponentParameter(20, "Title", "Type");
            builder.AddComponentParameter(21, "Width", "140px");
            builder.CloseComponent();

            builder.OpenComponent<GridColumn>(22);
            builder.AddComponentParameter(23, "Field", "IsActive");
            builder.AddComponentParameter(24, "Title", "Active");
            builder.AddComponentParameter(25, "TextAlign", ColumnTextAlign.Center);
            builder.AddComponentParameter(26, "Width", "140px");
            builder.AddComponentParameter(27, "Template", (RenderFragment<object>)(context => cell =>
            {
                // The early return after the Active badge keeps the Inactive badge from also
                // rendering; the two badges use separate sequence numbers 0–4 and 5–9.
                if (((UserGridModel)context).IsActive)
                {
                    cell.OpenComponent<HxBadge>(0);
                    cell.AddComponentParameter(1, "Type", BadgeType.RoundedPill);
                    cell.AddComponentParameter(2, "CssClass", "w-100");
                    cell.AddComponentParameter(3, "Color", ThemeColor.Success);
                    cell.AddComponentParameter(4, "ChildContent", (RenderFragment)(badge => badge.AddContent(0, "Active")));
                    cell.CloseComponent();
                    return;
                }

                cell.OpenComponent<HxBadge>(5);
                cell.AddComponentParameter(6, "Type", BadgeType.RoundedPill);
                cell.AddComponentParameter(7, "CssClass", "w-100");
                cell.AddComponentParameter(8, "Color", ThemeColor.Danger);
                cell.AddComponentParameter(9, "ChildContent", (RenderFragment)(badge => badge.AddContent(0, "Inactive")));
                cell.CloseComponent();
            }));
            builder.CloseComponent();

            builder.OpenComponent<GridColumn>(28);
            builder.AddComponentParameter(29, "Title", "Actions");
            builder.AddComponentParameter(30, "Width", "70px");
            // Locked keeps the narrow actions column fixed in place when the grid scrolls
            // horizontally.
            builder.AddComponentParameter(31, "Locked", true);
            builder.AddComponentParameter(32, "Template", (RenderFragment<object>)(context => cell =>
            {
                if (context is UserGridModel model)
                {
                    cell.OpenElement(0, "div");
                    cell.AddAttribute(1, "class", "hover-target");
                    cell.OpenComponent<HxTooltip>(2);
                    cell.AddComponentParameter(3, "Text", "Edit User");
                    cell.AddComponentParameter(4, "ChildContent", (RenderFragment)(tooltip =>
                    {
                        tooltip.OpenComponent<HxIcon>(0);
                        tooltip.AddComponentParameter(1, "Icon", BootstrapIcon.PencilFill);
                        tooltip.AddComponentParameter(2, "style", "cursor: pointer; margin-left: 10px;");
                        tooltip.AddComponentParameter(3, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, _ => AddEditAsync(model.Id)));
                        tooltip.CloseComponent();
                    }));
                    cell.CloseComponent();
                    cell.CloseElement();
                }
            }));
            builder.CloseComponent();
        }

        /// <summary>
        /// Render mode used by the attribute on the page: the component runs interactively in the
        /// browser on WebAssembly and is not prerendered on the server, so all data loading happens
        /// client-side after startup.
        /// </summary>
        private sealed class InteractiveWebAssemblyWithoutPrerenderingAttribute : RenderModeAttribute
        {
            public override IComponentRenderMode Mode => new InteractiveWebAssemblyRenderMode(prerender: false);
        }

        #endregion
    }
}
