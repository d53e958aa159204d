namespace LorlaNor.Client.Components.Global;

/// <summary>
/// The application's name as page titles show it.
/// </summary>
public static class Branding
{
	public const string ApplicationName = "LorlaNor";
}
