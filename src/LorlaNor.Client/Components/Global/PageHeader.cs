/*
 * Renders one div with the page-header and mb-2 classes around the caller's child content. Pages
 * use it to get the same heading block everywhere.
 */
#pragma warning disable CS1591

namespace LorlaNor.Client.Components.Global
{
    public class PageHeader : Microsoft.AspNetCore.Components.ComponentBase
    {
        #pragma warning disable 1998
        protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
        {
            // The integer arguments are render-tree sequence numbers. Keep them fixed and
            // increasing so the renderer can match elements between renders when it diffs.
            __builder.OpenElement(0, "div");
            __builder.AddAttribute(1, "class", "page-header mb-2");
            __builder.AddAttribute(2, "b-bo6tbed1no");
            __builder.AddContent(3, ChildContent);
            __builder.CloseElement();
        }
        #pragma warning restore 1998
        [global::Microsoft.AspNetCore.Components.ParameterAttribute] public global::Microsoft.AspNetCore.Components.RenderFragment? ChildContent { get; set; }
    }
}
#pragma warning restore 1591
