// Stand-in for Havit.Blazor HxSwitch (not served here): HxCheckbox drawn as a Bootstrap switch.
namespace Havit.Blazor.Components.Web.Bootstrap;

public class HxSwitch : HxCheckbox
{
    protected override bool IsSwitch => true;
}
