// Stand-in for Havit.Blazor's input base (not served here): Value/ValueChanged/ValueExpression binding, label, EditContext validation messages.
using System.Globalization;
using System.Linq.Expressions;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;

namespace Havit.Blazor.Components.Web.Bootstrap;

/// <summary>Works inside an EditForm (notifies field changes, shows the field's messages) and without one.</summary>
public abstract class HxInputBase<TValue> : ComponentBase, IDisposable
{
    [CascadingParameter] private EditContext CascadedEditContext { get; set; }
    [Parameter] public TValue Value { get; set; }
    [Parameter] public EventCallback<TValue> ValueChanged { get; set; }
    [Parameter] public Expression<Func<TValue>> ValueExpression { get; set; }
    [Parameter] public string Label { get; set; }
    [Parameter] public string LabelCssClass { get; set; }
    [Parameter] public string CssClass { get; set; }
    [Parameter] public bool? Enabled { get; set; }
    [Parameter] public ValidationMessageMode? ValidationMessageMode { get; set; }

    protected readonly string Id = "hx" + Guid.NewGuid().ToString("N");
    private EditContext _editContext;
    private FieldIdentifier? _field;
    private ValidationMessageStore _parseErrors;

    /// <summary>
    /// Reads the Enabled parameter alone, so a null Enabled counts as enabled; in Havit the
    /// effective state also follows an enclosing HxFormState, which this stub does not consult.
    /// </summary>
    protected bool IsEnabled => Enabled != false;

    protected IEnumerable<string> Messages =>
        _editContext is not null && _field is { } id ? _editContext.GetValidationMessages(id) : Enumerable.Empty<string>();

    protected string InputCss(string css) => Messages.Any() ? css + " is-invalid" : css;

    protected RenderFragment LabelMarkup => builder =>
    {
        if (string.IsNullOrEmpty(Label)) return;
        builder.OpenElement(0, "label");
        builder.AddAttribute(1, "for", Id);
        builder.AddAttribute(2, "class", CssHelper.Join("form-label", LabelCssClass));
        builder.AddContent(3, Label);
        builder.CloseElement();
    };

    protected RenderFragment ValidationMarkup => builder =>
    {
        foreach (var message in Messages)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "invalid-feedback d-block");
            builder.AddContent(2, message);
            builder.CloseElement();
        }
    };

    protected override void OnParametersSet()
    {
        if (CascadedEditContext != _editContext)
        {
            if (_editContext is not null) _editContext.OnValidationStateChanged -= OnValidationStateChanged;
            _editContext = CascadedEditContext;
            _parseErrors = null;
            if (_editContext is not null) _editContext.OnValidationStateChanged += OnValidationStateChanged;
        }
        _field = ValueExpression is null ? null : FieldIdentifier.Create(ValueExpression);
    }

    protected async Task SetValueAsync(TValue value)
    {
        if (_field is { } field) _parseErrors?.Clear(field);
        Value = value;
        await ValueChanged.InvokeAsync(value);
        if (_editContext is not null && _field is { } changed) _editContext.NotifyFieldChanged(changed);
    }

    /// <summary>Parses text from the browser (invariant culture); text that does not parse becomes a validation message.</summary>
    protected Task SetValueFromStringAsync(string text)
    {
        if (BindConverter.TryConvertTo<TValue>(text, CultureInfo.InvariantCulture, out var value)) return SetValueAsync(Adjust(value));
        if (_editContext is not null && _field is { } field)
        {
            _parseErrors ??= new ValidationMessageStore(_editContext);
            _parseErrors.Clear(field);
            _parseErrors.Add(field, $"The {(string.IsNullOrEmpty(Label) ? field.FieldName : Label)} field is not valid.");
            _editContext.NotifyValidationStateChanged();
        }
        return Task.CompletedTask;
    }

    protected virtual TValue Adjust(TValue value) => value;

    private void OnValidationStateChanged(object sender, ValidationStateChangedEventArgs e) => StateHasChanged();

    public void Dispose()
    {
        if (_editContext is not null) _editContext.OnValidationStateChanged -= OnValidationStateChanged;
    }
}
