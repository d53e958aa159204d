/*
 * Names authorization policies as strings; AnyUser is the one value with no matching AccountType.
 */
namespace LorlaNor.Shared.Constants.Authentication;

public static class Policies
{
    public const string SystemAdmin = "System Admin";
    public const string TenantAdmin = "Tenant Admin";
    public const string Dispatcher = "Dispatcher";
    public const string Driver = "Driver";
    public const string AnyUser = "Any User";
}
