/*
 * Sets the browser's document title through PageTitle, prefixing the supplied content with the
 * environment name outside Production. For example, with Environment "Staging" and content
 * "Orders", the title becomes "Staging - Orders". It renders in the browser only, with
 * prerendering off.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.AspNetCore.Components.WebAssembly.Hosting;

namespace LorlaNor.Client.Components.Generic.Environment;

[EnvironmentPageTitle.WebAssemblyWithoutPrerenderingAttribute]
public class EnvironmentPageTitle : ComponentBase
{
    [Parameter] public RenderFragment? ChildContent { get; set; }

    [Inject] private IWebAssemblyHostEnvironment HostEnvironment { get; set; } = null!;

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<PageTitle>(0);
        builder.AddAttribute(1, "ChildContent", (RenderFragment)(title =>
        {
            // The check runs inside the fragment, so it is evaluated each time the title content
            // renders.
            if (HostEnvironment.IsProduction())
            {
                title.AddContent(2, ChildContent);
                return;
            }

            // The branches use separate sequence numbers (2 versus 3 to 5), so the diff treats the
            // two title shapes as distinct content.
            title.AddContent(3, HostEnvironment.Environment);
            title.AddContent(4, " - ");
            title.AddContent(5, ChildContent);
        }));
        builder.CloseComponent();
    }

    private sealed class WebAssemblyWithoutPrerenderingAttribute : RenderModeAttribute
    {
        public override IComponentRenderMode Mode => new InteractiveWebAssemblyRenderMode(prerender: false);
    }
}
