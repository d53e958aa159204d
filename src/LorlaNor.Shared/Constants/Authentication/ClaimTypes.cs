/*
 * Custom claim type names, each constant's value equal to its own name; PolicyConfig matches
 * AccountType and Permission claims by these strings.
 */
namespace LorlaNor.Shared.Constants.Authentication;

public static partial class ClaimTypes
{
    public const string FullName = "FullName";
    public const string AccountType = "AccountType";
    public const string ImpersonatedById = "ImpersonatedById";
    public const string ProfileImageUrl = "ProfileImageUrl";
    public const string ProfileImageFileServiceId = "ProfileImageFileServiceId";
    public const string Permission = "Permission";
    public const string TenantId = "TenantId";
}
