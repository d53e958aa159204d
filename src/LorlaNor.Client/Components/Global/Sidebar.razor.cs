/*
 * Lays out the application sidebar, but only for authenticated users, because everything sits
 * inside AuthorizeView's Authorized fragment. An inline style block hides the sidebar toggler and
 * sets how icons and banners show when collapsed. The HxSidebar gets a logo header, a SidebarItems
 * body and a SidebarFooterItems footer. The authentication state flows from AuthorizeView into
 * both child components, along with the injected containers and the current URL this component
 * tracks.
 */
#pragma warning disable CS1591

namespace LorlaNor.Client.Components.Global
{
    public partial class Sidebar : Microsoft.AspNetCore.Components.ComponentBase, System.IDisposable
    {
        #pragma warning disable 1998
        protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
        {
            // The toggler is hidden on both desktop and mobile layouts, so users cannot collapse
            // the sidebar from the UI.
            __builder.AddMarkupContent(0, "<style b-omy752k8hs>\r\n    .collapsed .hideBanners {\r\n        display: none;\r\n    }\r\n\r\n    .collapsed .showIcons {\r\n        display: block !important;\r\n        text-align: center;\r\n        font-size: 1.25em;\r\n    }\r\n\r\n    .bt-mobile .hx-sidebar-toggler {\r\n        display: none !important;\r\n    }\r\n\r\n    .hx-sidebar-toggler {\r\n        display: none !important;\r\n    }\r\n</style>\r\n\r\n");
            __builder.OpenComponent<Microsoft.AspNetCore.Components.Authorization.AuthorizeView>(1);
            // The auth parameter is the current AuthenticationState. Unauthenticated users get no
            // sidebar at all, because no NotAuthorized fragment is supplied.
            __builder.AddAttribute(2, "Authorized", (Microsoft.AspNetCore.Components.RenderFragment<Microsoft.AspNetCore.Components.Authorization.AuthenticationState>)((auth) => (__builder2) => {
                __builder2.OpenComponent<global::Havit.Blazor.Components.Web.Bootstrap.HxSidebar>(3);
                __builder2.AddAttribute(4, "CssClass", "h-100 bt-desktop");
                __builder2.AddAttribute(5, "HeaderTemplate", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                    __builder3.OpenElement(6, "img");
                    __builder3.AddAttribute(7, "src", "https://assets.example/public/headerLogo.png");
                    __builder3.AddAttribute(8, "style", "margin: auto; max-height: 80px;object-fit: contain;");
                    __builder3.AddAttribute(9, "b-omy752k8hs");
                    __builder3.CloseElement();
                }
                ));
                // The items get the same FeaturesStateContainer instance this component subscribes
                // to. A feature change therefore re-renders the parent and flows down to the
                // items.
                __builder2.AddAttribute(10, "ItemsTemplate", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                    __builder3.OpenComponent<LorlaNor.Client.Components.Global.SidebarItems>(11);
                    __builder3.AddAttribute(12, "Auth", auth);
                    __builder3.AddAttribute(13, "FeaturesStateContainer", FeaturesStateContainer);
                    __builder3.CloseComponent();
                }
                ));
                // The footer context parameter is not used. Only state from this component is
                // passed in.
                __builder2.AddAttribute(14, "FooterTemplate", (Microsoft.AspNetCore.Components.RenderFragment<Havit.Blazor.Components.Web.Bootstrap.SidebarFooterTemplateContext>)((context) => (__builder3) => {
                    __builder3.OpenComponent<LorlaNor.Client.Components.Global.SidebarFooterItems>(15);
                    __builder3.AddAttribute(16, "Auth", auth);
                    // Passing currentUrl as a parameter is how navigation changes reach the
                    // footer, because the footer does not subscribe to LocationChanged itself.
                    __builder3.AddAttribute(17, "currentUrl", currentUrl);
                    __builder3.AddAttribute(18, "NavigationManager", NavigationManager);
                    __builder3.AddAttribute(19, "ProfileStateContainer", ProfileStateContainer);
                    __builder3.CloseComponent();
                }
                ));
                __builder2.CloseComponent();
            }
            ));
            __builder.CloseComponent();
        }
        #pragma warning restore 1998
    }
}
#pragma warning restore 1591
