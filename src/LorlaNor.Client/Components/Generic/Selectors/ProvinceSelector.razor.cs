/*
 * Wraps an HxSelect labelled "Province" over Canada's thirteen provinces and territories, using
 * two-letter codes as values and NullText for the empty choice. Value, ValueChanged and
 * ValueExpression are passed through for binding. On each parameter update OnParametersSet appends
 * CurrentlySelectedProvince to the option list when no option carries that code, so an out-of-list
 * value can still be shown.
 */
using LorlaNor.Shared.Models.Generic;
using Havit.Blazor.Components.Web.Bootstrap;
using Microsoft.AspNetCore.Components;
using System.Linq.Expressions;

namespace LorlaNor.Client.Components.Generic.Selectors
{
    public class ProvinceSelector : ComponentBase
    {
        protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
        {
            __builder.OpenComponent<HxSelect<string, DropdownItem>>(0);
            __builder.AddComponentParameter(1, "Label", "Province");
            __builder.AddComponentParameter(2, "Data", Data);
            __builder.AddComponentParameter(3, "TextSelector", (Func<DropdownItem, string>)(p => p.Name));
            __builder.AddComponentParameter(4, "ValueSelector", (Func<DropdownItem, string>)(p => p.Value));
            __builder.AddComponentParameter(5, "Nullable", true);
            // Defaults to "Any Province"; callers can rename the empty choice, for example for a
            // required field.
            __builder.AddComponentParameter(6, "NullText", NullText);
            __builder.AddComponentParameter(7, "Value", Value);
            __builder.AddComponentParameter(8, "LabelCssClass", "small text-muted");
            // The selection is forwarded to the parent's callback; the parent must pass the new
            // value back as Value.
            __builder.AddComponentParameter(9, "ValueChanged", EventCallback.Factory.Create<string>(this, ValueChanged));
            __builder.AddComponentParameter(10, "Enabled", Enabled);
            __builder.AddComponentParameter(11, "ValueExpression", ValueExpression);
            // When unset, the enum's default value is forwarded to HxSelect.
            __builder.AddComponentParameter(12, "ValidationMessageMode", ValidationMessageMode);
            __builder.CloseComponent();
        }

        [Parameter] public string Value { get; set; }

        [Parameter] public EventCallback<string> ValueChanged { get; set; }

        [Parameter] public Expression<Func<string>> ValueExpression { get; set; }

        protected override void OnParametersSet()
        {
            // With no current province, the list is left unchanged.
            if (CurrentlySelectedProvince == null) return;
            
            // Add the currently selected value to the list because the dealer entity may have a value not present in the select options list such as GST.
            var isExisting = Data.Any(m => m.Value == CurrentlySelectedProvince);
            // The match is exact and case-sensitive, so "ab" is added as its own entry beside
            // "AB". The added item uses the code as its name, so "GST" shows as "GST". It stays in
            // this instance's list for later renders, even after CurrentlySelectedProvince
            // changes; the check only stops the same code being added twice.
            if (!isExisting)
            {
                Data.Add(new DropdownItem
                {
                    Value = CurrentlySelectedProvince,
                    Name = CurrentlySelectedProvince
                });
            }
        }

        [Parameter]
        public string NullText { get; set; } = "Any Province";

        [Parameter]
        public bool Enabled { get; set; } = true;

        [Parameter]
        public ValidationMessageMode ValidationMessageMode { get; set; }

        /// <summary>
        /// This parameter alone, not Value, decides which extra option is appended.
        /// </summary>
        [Parameter]
        public string CurrentlySelectedProvince { get; set; }

        /// <summary>
        /// Each component instance gets its own list, and the extra entries are appended to it.
        /// Because the list is public and settable, a caller can supply a different set, and
        /// OnParametersSet then appends to that one.
        /// </summary>
        public List<DropdownItem> Data { get; set; } = new List<DropdownItem>
        {
            new()
            {
                Value = "AB", Name = "Alberta"
            },
            new()
            {
                Value = "BC", Name = "British Columbia"
            },
            new()
            {
                Value = "MB", Name = "Manitoba"
            },
            new()
            {
                Value = "NB", Name = "New Brunswick"
            },
            new()
            {
                Value = "NL", Name = "Newfoundland and Labrador"
            },
            new()
            {
                Value = "NT", Name = "Northwest Territories"
            },
            new()
            {
                Value = "NS", Name = "Nova Scotia"
            },
            new()
            {
                Value = "NU", Name = "Nunavut"
            },
            new()
            {
                Value = "ON", Name = "Ontario"
            },
            new()
            {
                Value = "PE", Name = "Prince Edward Island"
            },
            new()
            {
                Value = "QC", Name = "Quebec"
            },
            new()
            {
                Value = "SK", Name = "Saskatchewan"
            },
            new()
            {
                Value = "YT", Name = "Yukon"
            }
        };
    }
}
