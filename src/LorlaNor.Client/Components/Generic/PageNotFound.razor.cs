/*
 * Renders a not-found page that first sets the page title through EnvironmentPageTitle, then fills
 * the area with a tertiary-background container. That container centres a logo above a "Page Not
 * Found" heading and a short apology.
 */
using Microsoft.AspNetCore.Components;
using LorlaNor.Client.Components.Generic.Environment;

namespace LorlaNor.Client.Components.Generic;

public class PageNotFound : ComponentBase
{
    protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
    {
        // The title text goes in as child content of EnvironmentPageTitle; its casing, "Page Not
        // found", differs from the heading below.
        __builder.OpenComponent<EnvironmentPageTitle>(0);
        __builder.AddAttribute(1, "ChildContent", (RenderFragment)(__builder2 => {
            __builder2.AddContent(2, "Page Not found");
        }));
        __builder.CloseComponent();
        __builder.AddMarkupContent(3, "\r\n\r\n");
        __builder.OpenElement(4, "div");
        __builder.AddAttribute(5, "class", "w-100 h-100 bg-body-tertiary");
        __builder.OpenElement(6, "div");
        __builder.AddAttribute(7, "class", "d-flex flex-column justify-content-center align-items-center w-100 h-100");
        // The logo is loaded from an absolute external address, so it appears only if that host is
        // reachable.
        __builder.OpenElement(8, "img");
        __builder.AddAttribute(9, "src", "https://assets.example/public/headerLogo.png");
        __builder.AddAttribute(10, "class", "mb-4 app-logo");
        __builder.CloseElement();
        __builder.AddMarkupContent(11, "\r\n        ");
        __builder.AddMarkupContent(12, "<div class=\"d-flex flex-column align-items-center p-3\"><h2 class=\"fw-bold mb-4\">Page Not Found</h2>\r\n            <span>Sorry, there's nothing at this address.</span></div>");
        __builder.CloseElement();
        __builder.CloseElement();
    }
}
