using System.Security.Claims;

namespace LorlaNor.Shared.Extensions;

/// <summary>
/// Claim look-ups by the app's own claim types.
/// </summary>
public static class ClaimsExtensions
{
	/// <summary>
	/// True when a claim of the type carries any of the values.
	/// </summary>
	public static bool HasClaimAnyValue(this IEnumerable<Claim> claims, string claimType, params string[] values)
		=> claims.Any(c => c.Type == claimType && values.Contains(c.Value));

	public static bool HasAnyClaim(this IEnumerable<Claim> claims, string claimType)
		=> claims.Any(c => c.Type == claimType);

	/// <summary>
	/// The first value of the claim type, or null when there is none.
	/// </summary>
	public static string GetValue(this IEnumerable<Claim> claims, string claimType)
		=> claims.FirstOrDefault(c => c.Type == claimType)?.Value;

	public static string GetTenantId(this ClaimsPrincipal user)
		=> user.Claims.GetValue(Constants.Authentication.ClaimTypes.TenantId);
}
