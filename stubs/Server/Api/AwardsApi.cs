// Stand-in for the LorlaNor server: user awards and the leaderboard.
namespace LorlaNor.Server.Api;

public static class AwardsApi
{
	public static void MapAwards(this IEndpointRouteBuilder api)
	{
	}
}
