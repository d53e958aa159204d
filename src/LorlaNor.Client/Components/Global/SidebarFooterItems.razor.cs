/*
 * Renders the sidebar footer. It shows the environment and impersonation banners, an install-app
 * entry while isInstalled is false, and a profile dropdown. The dropdown shows the profile image,
 * the assembly version and the profile name, which links to /profile. It also has a Tenant
 * Settings entry for tenant admins and a logout form. A second tenant-admin block renders
 * TenantEditModal and stores its reference, and the Tenant Settings click uses that reference
 * through EditTenant. ProfileStateContainer.Profile is read directly, so it must be non-null
 * whenever this renders.
 */
#pragma warning disable CS1591

using LorlaNor.Shared.Extensions;

namespace LorlaNor.Client.Components.Global
{
    public partial class SidebarFooterItems : Microsoft.AspNetCore.Components.ComponentBase
    {
        #pragma warning disable 1998
        protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
        {
            __builder.OpenElement(0, "div");
            __builder.AddAttribute(1, "class", "w-100 text-center");
            __builder.AddAttribute(2, "b-l8kqssks2d");
            __builder.OpenComponent<global::LorlaNor.Client.Components.Generic.Environment.EnvironmentBanner>(3);
            __builder.CloseComponent();
            __builder.AddMarkupContent(4, "\r\n    ");
            __builder.OpenComponent<global::LorlaNor.Client.Components.Generic.ImpersonationBanner>(5);
            __builder.CloseComponent();
            // The value checked here is set in OnInitializedAsync. Once the JavaScript check
            // reports the app as installed, the whole install row is left out.
            if (!isInstalled)
            {
                __builder.OpenElement(6, "div");
                __builder.AddAttribute(7, "b-l8kqssks2d");
                __builder.AddContent(8, "Install App ");
                __builder.OpenComponent<global::Havit.Blazor.Components.Web.HxIcon>(9);
                __builder.AddComponentParameter(10, "Icon", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::Havit.Blazor.Components.Web.IconBase>(global::Havit.Blazor.Components.Web.Bootstrap.BootstrapIcon.Download));
                // Clicking the download icon runs BlazorInstallMethod, which asks the BlazorPWA
                // script to start installing.
                __builder.AddComponentParameter(11, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, BlazorInstallMethod));
                __builder.AddComponentParameter(12, "CssClass", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>("fs-4 ms-2 me-1 align-self-center"));
                __builder.AddComponentParameter(13, "style", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>("cursor: pointer;"));
                __builder.CloseComponent();
                __builder.CloseElement();
            }
            __builder.OpenElement(14, "div");
            __builder.AddAttribute(15, "class", "dropdown border-top");
            __builder.AddAttribute(16, "b-l8kqssks2d");
            __builder.OpenElement(17, "a");
            __builder.AddAttribute(18, "href", "#");
            __builder.AddAttribute(19, "class", "d-flex align-items-center justify-content-center p-3 link-body-emphasis text-decoration-none dropdown-toggle");
            __builder.AddAttribute(20, "data-bs-toggle", "dropdown");
            __builder.AddAttribute(21, "aria-expanded", "false");
            __builder.AddAttribute(22, "b-l8kqssks2d");
            __builder.OpenElement(23, "img");
            // Both the image here and the name below read from the shared profile container. They
            // update when Sidebar re-renders on that container's OnChange.
            __builder.AddAttribute(24, "src", ProfileStateContainer.Profile.ProfileImageUrl);
            __builder.AddAttribute(25, "alt", "mdo");
            __builder.AddAttribute(26, "width", "24");
            __builder.AddAttribute(27, "height", "24");
            __builder.AddAttribute(28, "class", "rounded-circle cover");
            __builder.AddAttribute(29, "b-l8kqssks2d");
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.AddMarkupContent(30, "\r\n        ");
            __builder.OpenElement(31, "ul");
            __builder.AddAttribute(32, "class", "dropdown-menu text-small shadow");
            __builder.AddAttribute(33, "style");
            __builder.AddAttribute(34, "b-l8kqssks2d");
            __builder.OpenElement(35, "li");
            __builder.AddAttribute(36, "b-l8kqssks2d");
            __builder.OpenElement(37, "div");
            __builder.AddAttribute(38, "class", "w-100 text-center text-muted");
            __builder.AddAttribute(39, "b-l8kqssks2d");
            __builder.OpenElement(40, "small");
            __builder.AddAttribute(41, "class", "text-muted");
            __builder.AddAttribute(42, "b-l8kqssks2d");
            // Shows the version of the assembly that contains Program. A null version renders as
            // empty text.
            __builder.AddContent(43, typeof(Program).Assembly.GetName().Version);
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.AddMarkupContent(44, "\r\n                ");
            __builder.OpenElement(45, "a");
            __builder.AddAttribute(46, "class", "dropdown-item");
            // Navigates within the client app to /profile. The false argument means no forced full
            // page reload.
            __builder.AddAttribute<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(47, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, (_ => { NavigationManager.NavigateTo("/profile", false); })));
            __builder.AddAttribute(48, "b-l8kqssks2d");
            __builder.AddContent(49, ProfileStateContainer.Profile.Name);
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.AddMarkupContent(50, "\r\n            ");
            // An entry appears only when two checks pass: the "Tenant Admin" policy, and the extra
            // HasClaimAnyValue check on the AccountType claim inside the fragment.
            __builder.OpenComponent<Microsoft.AspNetCore.Components.Authorization.AuthorizeView>(51);
            __builder.AddAttribute(52, "Policy", "Tenant Admin");
            __builder.AddAttribute(53, "Authorized", (Microsoft.AspNetCore.Components.RenderFragment<Microsoft.AspNetCore.Components.Authorization.AuthenticationState>)((authContext) => (__builder2) => {
                if (authContext.User.Claims.HasClaimAnyValue("AccountType", "Tenant Admin"))
                {
                    __builder2.OpenElement(54, "li");
                    __builder2.AddAttribute(55, "b-l8kqssks2d");
                    __builder2.OpenElement(56, "a");
                    __builder2.AddAttribute(57, "class", "dropdown-item");
                    // The tenant id comes from the signed-in user through GetTenantId and is
                    // handed to EditTenant. EditTenant opens the captured modal for that tenant.
                    __builder2.AddAttribute<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(58, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, (async (_) => await EditTenant(authContext.User.GetTenantId()))));
                    __builder2.AddAttribute(59, "b-l8kqssks2d");
                    __builder2.AddContent(60, "Tenant Settings");
                    __builder2.CloseElement();
                    __builder2.CloseElement();
                }
            }
            ));
            __builder.CloseComponent();
            __builder.AddMarkupContent(61, "\r\n            ");
            __builder.AddMarkupContent(62, "<li b-l8kqssks2d><hr class=\"dropdown-divider\" b-l8kqssks2d></li>\r\n            ");
            __builder.OpenElement(63, "li");
            __builder.AddAttribute(64, "b-l8kqssks2d");
            // This is a plain HTML post to Account/Logout. The antiforgery token component adds
            // the required token field.
            __builder.OpenElement(65, "form");
            __builder.AddAttribute(66, "action", "Account/Logout");
            __builder.AddAttribute(67, "method", "post");
            __builder.AddAttribute(68, "b-l8kqssks2d");
            __builder.OpenComponent<Microsoft.AspNetCore.Components.Forms.AntiforgeryToken>(69);
            __builder.CloseComponent();
            __builder.AddMarkupContent(70, "\r\n                    ");
            __builder.OpenElement(71, "input");
            __builder.AddAttribute(72, "type", "hidden");
            __builder.AddAttribute(73, "name", "ReturnUrl");
            // ReturnUrl carries the current base-relative path supplied by Sidebar.
            __builder.AddAttribute(74, "value", currentUrl);
            __builder.AddAttribute(75, "b-l8kqssks2d");
            __builder.CloseElement();
            __builder.AddMarkupContent(76, "\r\n                    ");
            __builder.AddMarkupContent(77, "<button type=\"submit\" class=\"dropdown-item\" b-l8kqssks2d><span class=\"bi bi-arrow-bar-left-nav-menu\" aria-hidden=\"true\" b-l8kqssks2d></span> Logout\r\n                    </button>");
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.AddMarkupContent(78, "\r\n\r\n");
            // This block uses the same policy and claim checks as the menu entry. The modal
            // therefore exists exactly when the Tenant Settings entry can be clicked.
            __builder.OpenComponent<Microsoft.AspNetCore.Components.Authorization.AuthorizeView>(79);
            __builder.AddAttribute(80, "Policy", "Tenant Admin");
            __builder.AddAttribute(81, "Authorized", (Microsoft.AspNetCore.Components.RenderFragment<Microsoft.AspNetCore.Components.Authorization.AuthenticationState>)((authContext) => (__builder2) => {
                if (authContext.User.Claims.HasClaimAnyValue("AccountType", "Tenant Admin"))
                {
                    __builder2.OpenComponent<LorlaNor.Client.Pages.Administration.Tenants.TenantEditModal>(82);
                    // Stores the rendered modal instance in the TenantEditModal field. Without it,
                    // EditTenant returns without doing anything.
                    __builder2.AddComponentReferenceCapture(83, (__value) => {
                        TenantEditModal = (LorlaNor.Client.Pages.Administration.Tenants.TenantEditModal)__value;
                    }
                    );
                    __builder2.CloseComponent();
                }
            }
            ));
            __builder.CloseComponent();
        }
        #pragma warning restore 1998
    }
}
#pragma warning restore 1591
