/*
 * Wraps child content in a div with section-header and mb-3, for headings inside a Section.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace LorlaNor.Client.Components.Global;

public class SectionHeader : ComponentBase
{
	[Parameter]
	public RenderFragment ChildContent { get; set; }

	protected override void BuildRenderTree(RenderTreeBuilder builder)
	{
		builder.OpenElement(0, "div");
		builder.AddAttribute(1, "class", "section-header mb-3");
		builder.AddAttribute(2, "b-s5mzuscbb6");
		builder.AddContent(3, ChildContent);
		builder.CloseElement();
	}
}
