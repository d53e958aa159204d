// Stand-in for Agilx (a private library, not served here): the root namespace the project imports; it uses nothing from it.
namespace Agilx;

/// <summary>Placeholder so the imported `Agilx` namespace exists; nothing uses it.</summary>
public static class AgilxPlaceholder { }
