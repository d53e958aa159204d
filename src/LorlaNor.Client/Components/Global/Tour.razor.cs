/*
 * Renders a hidden tour definition named "demo" with one step aimed at "first-object", followed by
 * a "Tour" button. Clicking the button calls the page's JavaScript function tour.start with that
 * same name.
 */
using Havit.Blazor.Components.Web.Bootstrap;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;

namespace LorlaNor.Client.Components.Global;

[Tour.RenderModeWebAssembly]
public class Tour : ComponentBase
{
    [Inject] private IJSRuntime Js { get; set; }

    [Inject] private IJSRuntime JsRuntime { get; set; }

    protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
    {
        // The data-tour-name here must match the name passed to tour.start in TourClick, since the
        // two are linked only by the string "demo".
        __builder.AddMarkupContent(0, "<div style=\"display:none;\" data-tour-name=\"demo\"><div data-tour-step data-target=\"first-object\">\r\n        step 1\r\n    </div></div>\r\n\r\n");
        __builder.OpenComponent<HxButton>(1);
        __builder.AddComponentParameter(2, "Text", "Tour");
        __builder.AddComponentParameter(3, "CssClass", "mt-2");
        __builder.AddComponentParameter(4, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, TourClick));
        __builder.CloseComponent();
    }

    private async Task TourClick(MouseEventArgs obj)
    {
        // If the page defines no tour.start function, the call throws a JSException out of the
        // click handler.
        await Js.InvokeVoidAsync("tour.start", "demo");
    }

    /// <summary>
    /// Nested so that the attribute on the class can refer to it as Tour.RenderModeWebAssembly;
    /// prerendering is off.
    /// </summary>
    private sealed class RenderModeWebAssemblyAttribute : RenderModeAttribute
    {
        public override IComponentRenderMode Mode => new InteractiveWebAssemblyRenderMode(prerender: false);
    }
}
