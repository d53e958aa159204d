// Stand-in for Havit.Blazor (not served here): IconBase, HxIcon and the Bootstrap icons the project uses.
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using Havit.Blazor.Components.Web.Bootstrap;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace Havit.Blazor.Components.Web
{
    public abstract class IconBase
    {
        internal abstract string IconCssClass { get; }
    }

    /// <summary>Renders <c>&lt;i class="bi bi-…"&gt;</c>; a click goes to OnClick, other attributes are spread onto the element.</summary>
    public class HxIcon : ComponentBase
    {
        [Parameter] public IconBase Icon { get; set; }
        [Parameter] public string CssClass { get; set; }
        [Parameter] public EventCallback<MouseEventArgs> OnClick { get; set; }
        [Parameter(CaptureUnmatchedValues = true)] public Dictionary<string, object> AdditionalAttributes { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            if (Icon is null) return;
            builder.OpenElement(0, "i");
            builder.AddAttribute(1, "class", CssHelper.Join(Icon.IconCssClass, CssClass));
            if (OnClick.HasDelegate) builder.AddAttribute(2, "onclick", OnClick);
            builder.AddMultipleAttributes(3, AdditionalAttributes);
            builder.CloseElement();
        }
    }
}

namespace Havit.Blazor.Components.Web.Bootstrap
{
    /// <summary>A Bootstrap icon; the member name in kebab case is the <c>bi-</c> class (PlusCircleFill → bi-plus-circle-fill).</summary>
    public sealed class BootstrapIcon : IconBase
    {
        private BootstrapIcon(string name) => Name = name;

        public string Name { get; }
        internal override string IconCssClass => "bi bi-" + Name;

        private static BootstrapIcon I([CallerMemberName] string member = null) => new(Regex.Replace(member, "(?<=.)([A-Z])", "-$1").ToLowerInvariant());

        /// <summary>
        /// Only the icons listed here exist in this stub; Havit's BootstrapIcon has a property for
        /// each Bootstrap icon, so using any other icon here fails to compile.
        /// </summary>
        public static BootstrapIcon App => I();
        public static BootstrapIcon ArrowClockwise => I();
        public static BootstrapIcon ArrowCounterclockwise => I();
        public static BootstrapIcon ArrowLeft => I();
        public static BootstrapIcon Asterisk => I();
        public static BootstrapIcon Building => I();
        public static BootstrapIcon Camera => I();
        public static BootstrapIcon CheckCircle => I();
        public static BootstrapIcon Clock => I();
        public static BootstrapIcon CloudDownload => I();
        public static BootstrapIcon CodeSlash => I();
        public static BootstrapIcon Crop => I();
        public static BootstrapIcon DatabaseFillGear => I();
        public static BootstrapIcon Download => I();
        public static BootstrapIcon Envelope => I();
        public static BootstrapIcon EnvelopeFill => I();
        public static BootstrapIcon ExclamationOctagonFill => I();
        public static BootstrapIcon EyeFill => I();
        public static BootstrapIcon FileEarmarkText => I();
        public static BootstrapIcon Floppy => I();
        public static BootstrapIcon FolderFill => I();
        public static BootstrapIcon Gear => I();
        public static BootstrapIcon GeoAltFill => I();
        public static BootstrapIcon HouseDoorFill => I();
        public static BootstrapIcon ListCheck => I();
        public static BootstrapIcon Pencil => I();
        public static BootstrapIcon PencilFill => I();
        public static BootstrapIcon People => I();
        public static BootstrapIcon Person => I();
        public static BootstrapIcon PersonFillLock => I();
        public static BootstrapIcon Phone => I();
        public static BootstrapIcon Plus => I();
        public static BootstrapIcon PlusCircleFill => I();
        public static BootstrapIcon PlusLg => I();
        public static BootstrapIcon Speedometer => I();
        public static BootstrapIcon SuitcaseLgFill => I();
        public static BootstrapIcon TelephoneFill => I();
        public static BootstrapIcon Trash => I();
        public static BootstrapIcon TrashFill => I();
    }
}
