/*
 * Shows a notice naming the current host environment whenever the app is not running in
 * Production, and renders nothing in Production. The output is a styled text banner followed by a
 * tooltip-wrapped code icon whose container starts with the d-none class. The nested attribute
 * fixes the render mode to interactive WebAssembly with prerendering off, so the component renders
 * only in the browser.
 */
using Havit.Blazor.Components.Web;
using Havit.Blazor.Components.Web.Bootstrap;

using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.AspNetCore.Components.WebAssembly.Hosting;

namespace LorlaNor.Client.Components.Generic.Environment;

[EnvironmentBanner.WebAssemblyWithoutPrerenderingAttribute]
public class EnvironmentBanner : ComponentBase
{
    [Inject] private IWebAssemblyHostEnvironment HostEnvironment { get; set; } = null!;

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // The early return leaves the render tree empty, so no markup at all appears in
        // Production.
        if (HostEnvironment.IsProduction())
        {
            return;
        }

        // Sequence numbers are fixed literals and must stay unique and in order within this method
        // for Blazor's diffing.
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "shadow-sm p-2 hideBanners");
        builder.AddAttribute(2, "style", "color:black; background-color: #97ddff;border-radius: 5px;");
        builder.OpenElement(3, "div");
        builder.AddAttribute(4, "class", "text-center");
        builder.AddContent(5, "This is the ");
        builder.AddContent(6, HostEnvironment.Environment);
        builder.AddContent(7, " site.");
        builder.CloseElement();
        builder.CloseElement();

        builder.OpenComponent<HxTooltip>(8);
        // The tooltip repeats the banner text, for example "This is the Staging site." when
        // Environment is "Staging".
        builder.AddComponentParameter(9, "Text", "This is the " + HostEnvironment.Environment + " site.");
        builder.AddComponentParameter(10, "ChildContent", (RenderFragment)(content =>
        {
            content.OpenElement(11, "div");
            content.AddAttribute(12, "class", "showIcons d-none");
            content.OpenComponent<HxIcon>(13);
            content.AddComponentParameter(14, "Icon", BootstrapIcon.CodeSlash);
            content.CloseComponent();
            content.CloseElement();
        }));
        builder.CloseComponent();
    }

    private sealed class WebAssemblyWithoutPrerenderingAttribute : RenderModeAttribute
    {
        public override IComponentRenderMode Mode => new InteractiveWebAssemblyRenderMode(prerender: false);
    }
}
