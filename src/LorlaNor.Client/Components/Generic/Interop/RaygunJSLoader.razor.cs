/*
 * After the first render, calls the JavaScript function "load" once, passing the client settings
 * object serialized to JSON. It runs only in the browser, with prerendering off.
 */
using LorlaNor.Shared.Config.Settings;

using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;

namespace LorlaNor.Client.Components.Generic.Interop;

[RaygunJSLoader.WebAssemblyWithoutPrerenderingAttribute]
public class RaygunJSLoader : ComponentBase
{
    [Inject] IJSRuntime JsInterop { get; set; } = null!;
    [Inject] ClientAppSettings Settings { get; set; } = null!;

    protected async override void OnAfterRender(bool firstRender)
    {
        // The guard keeps later re-renders of the same instance from calling "load" again.
        if (firstRender)
        {
            await JsInterop.InvokeVoidAsync("load", Settings);
        }
    }

    private sealed class WebAssemblyWithoutPrerenderingAttribute : RenderModeAttribute
    {
        public override IComponentRenderMode Mode => new InteractiveWebAssemblyRenderMode(prerender: false);
    }
}
