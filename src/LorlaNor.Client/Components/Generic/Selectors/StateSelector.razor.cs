/*
 * Renders a nullable HxSelect over a fixed list of 51 US state and DC codes and passes the Value,
 * ValueChanged and ValueExpression binding parameters straight through. Before each render, a
 * CurrentlySelectedState that is not already in the list is appended as an extra option, so a
 * stored value outside the list can still be shown and kept. Because Data is an instance property,
 * appended options affect only this component instance and persist for its lifetime.
 */
using LorlaNor.Shared.Models.Generic;

using Havit.Blazor.Components.Web.Bootstrap;

using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

using System.Linq.Expressions;

namespace LorlaNor.Client.Components.Generic.Selectors;


public class StateSelector : ComponentBase
{
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<HxSelect<string, DropdownItem>>(0);
        builder.AddComponentParameter(1, "Label", "State");
        builder.AddComponentParameter(2, "Data", Data);
        // Both selectors use Value, so each option is shown as its code, for example "CA" rather
        // than "California"; Name is not read here.
        builder.AddComponentParameter(3, "TextSelector", new Func<DropdownItem, string>(p => p.Value));
        builder.AddComponentParameter(4, "ValueSelector", new Func<DropdownItem, string>(p => p.Value));
        // Nullable adds an entry showing NullText, and choosing it sets the bound value to null.
        builder.AddComponentParameter(5, "Nullable", true);
        builder.AddComponentParameter(6, "NullText", NullText);
        builder.AddComponentParameter(7, "Enabled", Enabled);
        builder.AddComponentParameter(8, "Value", Value);
        builder.AddComponentParameter(9, "LabelCssClass", "small text-muted");
        // User selections are forwarded to the parent's ValueChanged, which completes the two-way
        // binding.
        builder.AddComponentParameter(10, "ValueChanged", EventCallback.Factory.Create<string>(this, ValueChanged));
        // Passing the parent's expression through lets the inner select find the bound field for
        // edit-context validation.
        builder.AddComponentParameter(11, "ValueExpression", ValueExpression);
        builder.AddComponentParameter(12, "ValidationMessageMode", ValidationMessageMode);
        builder.CloseComponent();
    }

    [Parameter] public string? Value { get; set; }

    [Parameter] public EventCallback<string> ValueChanged { get; set; }

    [Parameter] public Expression<Func<string>>? ValueExpression { get; set; }

    [Parameter] public ValidationMessageMode ValidationMessageMode { get; set; }

    /// <summary>
    /// This parameter only extends the option list; it does not select anything, since selection
    /// comes from Value.
    /// </summary>
    [Parameter] public string? CurrentlySelectedState { get; set; }

    /// <summary>
    /// OnParametersSet runs before each render that follows a parameter update, so Data already
    /// holds the extra entry when BuildRenderTree reads it.
    /// </summary>
    protected override void OnParametersSet()
    {
        // The Any check keeps repeated parameter updates from adding duplicates. The comparison is
        // exact and case-sensitive, so "PR" is appended once as { PR, PR } after WY, while "ca"
        // would be added as a separate option beside "CA". A null value adds nothing.
        if ((CurrentlySelectedState is not null) && !Data.Any(m => m.Value == CurrentlySelectedState))
        {
            Data.Add(new DropdownItem() { Value = CurrentlySelectedState, Name = CurrentlySelectedState });
        }
    }

    /// <summary>
    /// When Enabled is set to false, the value is passed through to HxSelect as its Enabled
    /// parameter.
    /// </summary>
    [Parameter] public bool Enabled { get; set; } = true;

    [Parameter] public string NullText { get; set; } = "Select a State";

    /// <summary>
    /// List order is the display order: DC sits between CT and DE, and appended entries always
    /// follow WY.
    /// </summary>
    List<DropdownItem> Data { get; set; } = new List<DropdownItem>([
        new DropdownItem() { Value = "AL", Name = "Alabama" },
        new DropdownItem() { Value = "AK", Name = "Alaska" },
        new DropdownItem() { Value = "AZ", Name = "Arizona" },
        new DropdownItem() { Value = "AR", Name = "Arkansas" },
        new DropdownItem() { Value = "CA", Name = "California" },
        new DropdownItem() { Value = "CO", Name = "Colorado" },
        new DropdownItem() { Value = "CT", Name = "Connecticut" },
        new DropdownItem() { Value = "DC", Name = "Washington D.C." },
        new DropdownItem() { Value = "DE", Name = "Delaware" },
        new DropdownItem() { Value = "FL", Name = "Florida" },
        new DropdownItem() { Value = "GA", Name = "Georgia" },
        new DropdownItem() { Value = "HI", Name = "Hawaii" },
        new DropdownItem() { Value = "ID", Name = "Idaho" },
        new DropdownItem() { Value = "IL", Name = "Illinois" },
        new DropdownItem() { Value = "IN", Name = "Indiana" },
        new DropdownItem() { Value = "IA", Name = "Iowa" },
        new DropdownItem() { Value = "KS", Name = "Kansas" },
        new DropdownItem() { Value = "KY", Name = "Kentucky" },
        new DropdownItem() { Value = "LA", Name = "Louisiana" },
        new DropdownItem() { Value = "ME", Name = "Maine" },
        new DropdownItem() { Value = "MD", Name = "Maryland" },
        new DropdownItem() { Value = "MA", Name = "Massachusetts" },
        new DropdownItem() { Value = "MI", Name = "Michigan" },
        new DropdownItem() { Value = "MN", Name = "Minnesota" },
        new DropdownItem() { Value = "MS", Name = "Mississippi" },
        new DropdownItem() { Value = "MO", Name = "Missouri" },
        new DropdownItem() { Value = "MT", Name = "Montana" },
        new DropdownItem() { Value = "NE", Name = "Nebraska" },
        new DropdownItem() { Value = "NV", Name = "Nevada" },
        new DropdownItem() { Value = "NH", Name = "New Hampshire" },
        new DropdownItem() { Value = "NJ", Name = "New Jersey" },
        new DropdownItem() { Value = "NM", Name = "New Mexico" },
        new DropdownItem() { Value = "NY", Name = "New York" },
        new DropdownItem() { Value = "NC", Name = "North Carolina" },
        new DropdownItem() { Value = "ND", Name = "North Dakota" },
        new DropdownItem() { Value = "OH", Name = "Ohio" },
        new DropdownItem() { Value = "OK", Name = "Oklahoma" },
        new DropdownItem() { Value = "OR", Name = "Oregon" },
        new DropdownItem() { Value = "PA", Name = "Pennsylvania" },
        new DropdownItem() { Value = "RI", Name = "Rhode Island" },
        new DropdownItem() { Value = "SC", Name = "South Carolina" },
        new DropdownItem() { Value = "SD", Name = "South Dakota" },
        new DropdownItem() { Value = "TN", Name = "Tennessee" },
        new DropdownItem() { Value = "TX", Name = "Texas" },
        new DropdownItem() { Value = "UT", Name = "Utah" },
        new DropdownItem() { Value = "VT", Name = "Vermont" },
        new DropdownItem() { Value = "VA", Name = "Virginia" },
        new DropdownItem() { Value = "WA", Name = "Washington" },
        new DropdownItem() { Value = "WV", Name = "West Virginia" },
        new DropdownItem() { Value = "WI", Name = "Wisconsin" },
        new DropdownItem() { Value = "WY", Name = "Wyoming" },
    ]);
}
