/*
 * Gathers all seven ClaimTypes constants into one sequence, in a fixed order.
 */
namespace LorlaNor.Shared.Constants.Authentication
{
	public static partial class ClaimTypes
	{
		public static IEnumerable<string> List = new[] { AccountType, ImpersonatedById, ProfileImageUrl, ProfileImageFileServiceId, TenantId, Permission, FullName };
	}
}
