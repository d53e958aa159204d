using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Telerik.Blazor.Components;

namespace LorlaNor.Client.Layouts
{
    public class TelerikLayout : LayoutComponentBase
    {
        [Parameter]
        public RenderFragment? ChildContent { get; set; }

        /// <summary>
        /// Every page using this layout is wrapped in one TelerikRootComponent, which Telerik
        /// popups and dialogs need as an ancestor.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<TelerikRootComponent>(0);
            builder.AddAttribute(1, "ChildContent", (RenderFragment)(childBuilder =>
            {
                // Sequence numbers 0 to 2 must stay fixed per call site so the diff algorithm can
                // match frames between renders.
                // Wrapped around markup, it shows its ChildContent; declared as a page's layout,
                // it shows the page's Body.
                childBuilder.AddContent(2, ChildContent ?? Body);
            }));
            builder.CloseComponent();
        }
    }
}
