// Stand-in for Havit.Blazor.Components.Web.Bootstrap (not served here): the enums and small types the project names.
namespace Havit.Blazor.Components.Web.Bootstrap;

/// <summary>
/// Only member, so it is the default here; Havit's ButtonSize has Regular (its default), Small and
/// Large.
/// </summary>
public enum ButtonSize { Small }
public enum OffcanvasSize { Large }
public enum OffcanvasBackdrop { Static }
public enum ModalSize { Regular, Small }
public enum ModalBackdrop { Static }
public enum ModalFullscreen { MediumDown }
public enum BadgeType { RoundedPill, Pill }
public enum NavVariant { Underline }
public enum TabPanelRenderMode { ActiveTabOnly }
public enum ValidationMessageMode { Regular }
public enum BindEvent { OnChange, OnInput }
public enum CarouselRide { Carousel }

public class SidebarFooterTemplateContext { }

public class CarouselSlideEventArgs
{
    public int To { get; set; }
}

internal static class CssHelper
{
    public static string Join(params string[] parts) => string.Join(" ", parts.Where(p => !string.IsNullOrWhiteSpace(p)));

    public static string Css(this ThemeColor? color) => color is null or ThemeColor.None ? null : color.ToString().ToLowerInvariant();
}
