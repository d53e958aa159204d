// Stand-in for the LorlaNor server: the locations grid, its map bounds and distance, and the CSV import.
namespace LorlaNor.Server.Api;

public static class LocationListApi
{
	public static void MapLocationList(this IEndpointRouteBuilder api)
	{
	}
}
