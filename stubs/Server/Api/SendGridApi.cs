// Stand-in for the LorlaNor server: the recorded e-mail events.
using System.Security.Claims;
using System.Security.Cryptography;
using System.Text;
using LorlaNor.Shared.Models.Sendgrid;

namespace LorlaNor.Server.Api;

public static class SendGridApi
{
	public static void MapSendGrid(this IEndpointRouteBuilder api)
	{
		// One row a message: its latest event.
		api.MapPost("SendGrid/GetEvents", (Store store, ClaimsPrincipal user, SendgridEventsGridFilterModel filter) => Api.Grid(Events(store, user)
			.GroupBy(e => e.MessageId).Select(g => g.MaxBy(e => e.Timestamp))
			.Where(e => Api.Matches(filter?.SearchText, e.Email, e.Subject, e.InitiatedByUserName, e.MessageId, e.EventType)), filter?.DataSourceRequest));
		api.MapGet("SendGrid/GetMessageEvents/{messageId}", (Store store, ClaimsPrincipal user, string messageId) =>
			Results.Json(Events(store, user).Where(e => e.MessageId == messageId).OrderBy(e => e.Timestamp).ToList()));
	}

	/// <summary>
	/// The caller's tenant's events, each with the Gravatar picture of its address.
	/// </summary>
	private static IEnumerable<SendGridEventViewModel> Events(Store store, ClaimsPrincipal user) => store.Set<SendGridEventViewModel>()
		.Where(e => user.InTenant(e.TenantId))
		.Select(e =>
		{
			e.GravatarUrl ??= "https://www.gravatar.com/avatar/" + Convert.ToHexStringLower(MD5.HashData(Encoding.UTF8.GetBytes(e.Email.Trim().ToLowerInvariant()))) + "?d=mp";
			return e;
		});
}
