/*
 * Renders a shaded, flex-filling panel that holds the caller's content. Its background class comes
 * from Dark, and any extra classes come from CssClass.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace LorlaNor.Client.Components.Global;

public class Section : ComponentBase
{
	[Parameter]
	public RenderFragment ChildContent { get; set; }

	[Parameter]
	public bool Dark { get; set; } = false;

	[Parameter]
	public string CssClass { get; set; }

	protected override void BuildRenderTree(RenderTreeBuilder builder)
	{
		builder.OpenElement(0, "div");
		// For example, Dark = true and CssClass = "p-4" give "section shadow-sm flex-fill bg-dark
		// p-4". A null CssClass adds an empty string, which leaves a trailing space.
		builder.AddAttribute(1, "class", "section shadow-sm flex-fill " + (Dark ? "bg-dark" : "bg-light") + " " + CssClass);
		builder.AddAttribute(2, "b-h5yagih1ah");
		builder.AddContent(3, ChildContent);
		builder.CloseElement();
	}
}
