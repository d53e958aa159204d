// Stand-in for the LorlaNor server: the recorded e-mail events.
namespace LorlaNor.Server.Api;

public static class SendGridApi
{
	public static void MapSendGrid(this IEndpointRouteBuilder api)
	{
	}
}
