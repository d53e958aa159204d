// Stand-in for Telerik UI for Blazor (commercial, not served here): the field's validation messages.
using System.Linq.Expressions;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;

namespace Telerik.Blazor.Components;

public class TelerikValidationMessage<T> : ComponentBase
{
    [Parameter] public Expression<Func<T>> For { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<ValidationMessage<T>>(0);
        builder.AddComponentParameter(1, nameof(ValidationMessage<T>.For), For);
        builder.CloseComponent();
    }
}
