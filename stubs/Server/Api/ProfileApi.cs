// Stand-in for the LorlaNor server: the signed-in user's profile.
namespace LorlaNor.Server.Api;

public static class ProfileApi
{
	public static void MapProfile(this IEndpointRouteBuilder api)
	{
	}
}
