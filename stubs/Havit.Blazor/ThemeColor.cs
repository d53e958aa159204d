// Stand-in for Havit.Blazor.Components.Web.Bootstrap (not served here): the theme colours the project names.
namespace Havit.Blazor.Components.Web.Bootstrap;

public enum ThemeColor { None, Primary, Secondary, Success, Danger, Warning, Info, Light, Dark }
