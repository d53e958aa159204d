/*
 * Names each account type as a readable string; four values equal their Policies counterparts, and
 * Developer has none.
 */
namespace LorlaNor.Shared.Constants.Authentication;

public static class AccountType
{
    public const string SystemAdmin = "System Admin";
    public const string TenantAdmin = "Tenant Admin";
    public const string Driver = "Driver";
    public const string Dispatcher = "Dispatcher";
    public const string Developer = "Developer";
}
