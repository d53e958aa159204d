/*
 * Wraps an HxSelect over the seven days of the week, with null shown as "Any Day". Value,
 * ValueChanged and ValueExpression are passed straight through, so a parent can bind to it like
 * any input.
 */
using LorlaNor.Shared.Models.Generic;
using Havit.Blazor.Components.Web.Bootstrap;
using Microsoft.AspNetCore.Components;
using System.Linq.Expressions;

namespace LorlaNor.Client.Components.Generic.Selectors
{
    public class DayOfWeekSelector : ComponentBase
    {
        protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
        {
            __builder.OpenComponent<HxSelect<DayOfWeek?, DropdownItem<DayOfWeek>>>(0);
            __builder.AddComponentParameter(1, "Data", Data);
            // With sorting off the days keep their Sunday-to-Saturday order from Data instead of
            // being ordered by their names.
            __builder.AddComponentParameter(2, "AutoSort", false);
            __builder.AddComponentParameter(3, "TextSelector", (Func<DropdownItem<DayOfWeek>, string>)(p => p.Name));
            // Projects each item onto a nullable DayOfWeek so the items share the select's value
            // type, where null stands for "Any Day".
            __builder.AddComponentParameter(4, "ValueSelector", (Func<DropdownItem<DayOfWeek>, DayOfWeek?>)(p => p.Value));
            __builder.AddComponentParameter(5, "Nullable", true);
            __builder.AddComponentParameter(6, "NullText", "Any Day");
            __builder.AddComponentParameter(7, "Value", Value);
            // The selection is not stored here; it is forwarded to the parent's callback, and the
            // parent must pass the new Value back.
            __builder.AddComponentParameter(8, "ValueChanged", EventCallback.Factory.Create<DayOfWeek?>(this, ValueChanged));
            // Forwarded so validation inside an edit form can locate the bound field.
            __builder.AddComponentParameter(9, "ValueExpression", ValueExpression);
            __builder.CloseComponent();
        }

        [Parameter] public DayOfWeek? Value { get; set; }

        [Parameter] public EventCallback<DayOfWeek?> ValueChanged { get; set; }

        [Parameter] public Expression<Func<DayOfWeek?>> ValueExpression { get; set; }

        /// <summary>
        /// Built once per component instance and never changed; the order follows the enum from
        /// Sunday (0) to Saturday (6).
        /// </summary>
        private IEnumerable<DropdownItem<DayOfWeek>> Data { get; } = new List<DropdownItem<DayOfWeek>>
        {
            new()
            {
                Value = DayOfWeek.Sunday, Name = "Sunday"
            },
            new()
            {
                Value = DayOfWeek.Monday, Name = "Monday"
            },
            new()
            {
                Value = DayOfWeek.Tuesday, Name = "Tuesday"
            },
            new()
            {
                Value = DayOfWeek.Wednesday, Name = "Wednesday"
            },
            new()
            {
                Value = DayOfWeek.Thursday, Name = "Thursday"
            },
            new()
            {
                Value = DayOfWeek.Friday, Name = "Friday"
            },
            new()
            {
                Value = DayOfWeek.Saturday, Name = "Saturday"
            }
        };
    }
}
