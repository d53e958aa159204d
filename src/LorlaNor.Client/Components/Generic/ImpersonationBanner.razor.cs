/*
 * Shows a yellow banner to signed-in users whose claims include "ImpersonatedById", with the
 * impersonated profile name and an "End Impersonation" button. It also emits a person icon wrapped
 * in a tooltip that carries the same name; the icon is hidden by the d-none class. GetProfileName
 * supplies the name for both the banner text and the tooltip. The button calls
 * EndImpersonationAsync, which asks ImpersonationService to end the session and, only on success,
 * reloads the app from the root.
 */
using LorlaNor.Shared.Extensions;
using Havit.Blazor.Components.Web;
using Havit.Blazor.Components.Web.Bootstrap;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Web;
using LorlaNor.Client.Services.Api.Users;

namespace LorlaNor.Client.Components.Generic;

/// <summary>
/// Pins the component to interactive WebAssembly rendering with prerendering off, so it renders
/// only once the client runtime is running, never on the server.
/// </summary>
[ImpersonationBanner.RenderModeWebAssembly]
public class ImpersonationBanner : ComponentBase
{
    #region Dependency Injection

    [Inject] private ImpersonationService ImpersonationService { get; set; }
    [Inject] private NavigationManager NavigationManager { get; set; }

    #endregion Dependency Injection

    protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
    {

        // Unauthenticated users get no output at all; only the Authorized fragment is supplied,
        // and it receives the AuthenticationState whose claims decide the banner.
        __builder.OpenComponent<AuthorizeView>(0);
        __builder.AddAttribute(1, "Authorized", (RenderFragment<AuthenticationState>)((context) => (__builder2) => {
            // Only the presence of the claim type matters; its value is never read.
            if (context.User.Claims.HasAnyClaim("ImpersonatedById")){
                __builder2.OpenElement(2, "div");
                __builder2.AddAttribute(3, "class", "shadow-sm p-2 hideBanners");
                __builder2.AddAttribute(4, "style", "color: black; background-color: #fff651; border-radius: 5px;");
                __builder2.OpenElement(5, "div");
                __builder2.AddAttribute(6, "class", "w-100");
                __builder2.OpenElement(7, "div");
                __builder2.AddAttribute(8, "class", "w-100 text-center");
                __builder2.AddMarkupContent(9, "\r\n                        Impersonating ");
                __builder2.AddContent(10, GetProfileName(context));
                __builder2.CloseElement();
                __builder2.AddMarkupContent(11, "\r\n                    <div class=\"flex-fill\"></div>\r\n                    ");
                __builder2.OpenComponent<HxButton>(12);
                __builder2.AddComponentParameter(13, "Text", "End Impersonation");
                __builder2.AddComponentParameter(14, "Color", ThemeColor.Dark);
                __builder2.AddComponentParameter(15, "Outline", true);
                __builder2.AddComponentParameter(16, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, EndImpersonationAsync));
                __builder2.AddComponentParameter(17, "Size", ButtonSize.Small);
                __builder2.AddComponentParameter(18, "style", "width:100%;margin-top:5px;");
                __builder2.CloseComponent();
                __builder2.CloseElement();
                __builder2.CloseElement();
                // The tooltip and icon sit outside the banner div, as siblings of it, so they
                // render alongside the banner rather than inside it.
                __builder2.OpenComponent<HxTooltip>(19);
                __builder2.AddComponentParameter(20, "Text", "Impersonating " + GetProfileName(context));
                __builder2.AddAttribute(21, "ChildContent", (RenderFragment)(__builder3 => {
                    __builder3.OpenElement(22, "div");
                    __builder3.AddAttribute(23, "class", "showIcons d-none");
                    __builder3.OpenComponent<HxIcon>(24);
                    __builder3.AddComponentParameter(25, "Icon", BootstrapIcon.Person);
                    __builder3.CloseComponent();
                    __builder3.CloseElement();
                }));
                __builder2.CloseComponent();
            }
        }));
        __builder.CloseComponent();
    }

    /// <summary>
    /// When the FullName claim yields null, the standard WS-Federation name claim type is used
    /// instead; if both are null, the banner shows no name after "Impersonating".
    /// </summary>
    private string GetProfileName(AuthenticationState auth)
    {
        return auth.User.Claims.GetValue("FullName") 
               ?? auth.User.Claims.GetValue("http://schemas.xmlsoap.org/ws/2005/05/identity/claims/name");
    }

    /// <summary>
    /// Returns quietly if either injected service is missing. A false result from the service
    /// leaves the page as it is.
    /// </summary>
    private async Task EndImpersonationAsync()
    {
        if (NavigationManager == null) return;
        if (ImpersonationService == null) return;
        if (await ImpersonationService.EndImpersonation())
        {
            // forceLoad bypasses client-side routing and makes the browser request the root page
            // afresh, so the app restarts with whatever identity the server now returns.
            NavigationManager.NavigateTo("/", forceLoad:true);
        }
    }

    /// <summary>
    /// Nested so that the attribute on the class can refer to it as
    /// ImpersonationBanner.RenderModeWebAssembly.
    /// </summary>
    private sealed class RenderModeWebAssemblyAttribute : RenderModeAttribute
    {
        public override IComponentRenderMode Mode => new InteractiveWebAssemblyRenderMode(prerender: false);
    }
}
