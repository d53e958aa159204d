/*
 * Builds the app shell by hand with RenderTreeBuilder rather than markup. An outer scrolling
 * column holds a status banner and a toast host, then a row that stacks as a column below the md
 * breakpoint. The row holds the sidebar, the mobile header, the main content area, the mobile
 * footer and the cookie consent component. The content area emits the routed page's Body first and
 * then fixed loader HTML, both inside the element with id wasmloader.
 */
using LorlaNor.Client.Components.Generic;
using LorlaNor.Client.Components.Global;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace LorlaNor.Client.Layouts
{
    public class MainLayout : LayoutComponentBase
    {
        /// <summary>
        /// Each element built here gets this attribute, and LoaderMarkup carries the same literal,
        /// so styles selected by it apply to both; changing one without the other splits them.
        /// </summary>
        private const string CssScope = "b-wx21eclnb7";

        private const string LoaderMarkup =
            "<div class=\"loader d-flex align-items-center justify-content-center\" style=\"height: calc(94vh);\" b-wx21eclnb7>" +
                "<div b-wx21eclnb7>" +
                    "<div class=\"align-middle\" style=\"text-align: center\" b-wx21eclnb7>" +
                        "<div class=\"lds-ring\" b-wx21eclnb7>" +
                            "<div b-wx21eclnb7></div>" +
                            "<div b-wx21eclnb7></div>" +
                            "<div b-wx21eclnb7></div>" +
                            "<div b-wx21eclnb7></div>" +
                        "</div>" +
                        "<div style=\"text-align: center\" b-wx21eclnb7>Loading...</div>" +
                    "</div>" +
                "</div>" +
            "</div>";

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // Sequence numbers are literal constants in source order, 0 to 19, so the diff can
            // match frames across renders; they must never be computed at runtime.
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "w-100 h-100 d-flex flex-column");
            builder.AddAttribute(2, "style", "overflow-y:auto;");
            builder.AddAttribute(3, CssScope);

            builder.OpenComponent<StatusBanner>(4);
            builder.CloseComponent();

            builder.OpenComponent<ToastComponent>(5);
            builder.CloseComponent();

            builder.OpenElement(6, "div");
            builder.AddAttribute(7, "class", "w-100 flex-fill d-flex flex-column flex-md-row");
            builder.AddAttribute(8, CssScope);

            builder.OpenComponent<Sidebar>(9);
            builder.CloseComponent();

            builder.OpenComponent<MobileHeaderMenu>(10);
            builder.CloseComponent();

            builder.OpenElement(11, "div");
            builder.AddAttribute(12, "id", "wasmloader");
            builder.AddAttribute(13, "class", "bt-mobile-padding bg-body-secondary d-flex flex-fill flex-column overflow-auto overflow-x-hidden p-2");
            builder.AddAttribute(14, "style", "scrollbar-gutter: stable;");
            builder.AddAttribute(15, CssScope);
            builder.AddContent(16, Body);
            // The loader is inserted as raw HTML, so it is not parsed into components.
            builder.AddMarkupContent(17, LoaderMarkup);
            builder.CloseElement();

            builder.OpenComponent<MobileFooterMenu>(18);
            builder.CloseComponent();

            builder.OpenComponent<ConsentCookie>(19);
            builder.CloseComponent();

            // The first close ends the row opened at 6, the second the outer column opened at 0;
            // the footer and consent components therefore sit inside the row.
            builder.CloseElement();
            builder.CloseElement();
        }
    }
}
