// Stand-in for the LorlaNor server: drivers' pending changes and their approval.
namespace LorlaNor.Server.Api;

public static class PendingChangesApi
{
	public static void MapPendingChanges(this IEndpointRouteBuilder api)
	{
	}
}
