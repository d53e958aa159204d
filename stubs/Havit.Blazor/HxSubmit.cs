// Stand-in for Havit.Blazor HxSubmit (not served here): a submit button, tied to a form elsewhere on the page through FormId.
using Microsoft.AspNetCore.Components;

namespace Havit.Blazor.Components.Web.Bootstrap;

public class HxSubmit : HxButton
{
    [Parameter] public string FormId { get; set; }

    protected override string ButtonType => "submit";
    protected override string FormAttribute => FormId;
}
