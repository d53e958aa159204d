// Stand-in for Telerik UI for Blazor (commercial, not served here): the value binding shared by the inputs.
using System.Linq.Expressions;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;

namespace Telerik.Blazor.Components;

public abstract class TelerikInputBase<T> : ComponentBase
{
    [CascadingParameter] EditContext EditContext { get; set; }
    [Parameter] public T Value { get; set; }
    [Parameter] public EventCallback<T> ValueChanged { get; set; }
    [Parameter] public Expression<Func<T>> ValueExpression { get; set; }

    /// <summary>True when the enclosing form holds a validation message for this input's field.</summary>
    protected bool Invalid => EditContext != null && ValueExpression != null && EditContext.GetValidationMessages(FieldIdentifier.Create(ValueExpression)).Any();

    /// <summary>Raises ValueChanged and tells the enclosing form that the field changed.</summary>
    protected async Task SetValueAsync(T value)
    {
        Value = value;
        await ValueChanged.InvokeAsync(value);
        if (EditContext != null && ValueExpression != null)
            EditContext.NotifyFieldChanged(FieldIdentifier.Create(ValueExpression));
    }
}
