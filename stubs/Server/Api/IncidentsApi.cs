// Stand-in for the LorlaNor server: incident reports.
namespace LorlaNor.Server.Api;

public static class IncidentsApi
{
	public static void MapIncidents(this IEndpointRouteBuilder api)
	{
	}
}
