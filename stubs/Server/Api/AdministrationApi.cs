// Stand-in for the LorlaNor server: users, tenants, features, account types, password e-mails and impersonation.
namespace LorlaNor.Server.Api;

public static class AdministrationApi
{
	public static void MapAdministration(this IEndpointRouteBuilder api)
	{
	}
}
