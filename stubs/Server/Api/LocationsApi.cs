// Stand-in for the LorlaNor server: a location with its notes, directions, photos and contacts, and the geocoding of addresses.
namespace LorlaNor.Server.Api;

public static class LocationsApi
{
	public static void MapLocations(this IEndpointRouteBuilder api)
	{
	}
}
