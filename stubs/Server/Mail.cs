// Stand-in for the e-mail and text services (SendGrid, Twilio), which are not rebuilt: a sent message is recorded
// as the SendGrid events it would raise (Processed, then Delivered), which the e-mail events page lists.
using System.Security.Claims;
using LorlaNor.Server.Api;
using LorlaNor.Shared.Extensions;
using LorlaNor.Shared.Models.Sendgrid;
using LorlaNor.Shared.Models.Users;

namespace LorlaNor.Server;

public static class Mail
{
	/// <summary>
	/// Records one message to each address, sent by the signed-in user, under the recipient's tenant (the sender's when the address is no user's); returns the message ids.
	/// </summary>
	public static List<string> Send(Store store, ClaimsPrincipal sender, string subject, params string[] addresses)
	{
		var from = store.Set<UserEditModel>().FirstOrDefault(u => u.Id == sender.UserId());
		var ids = new List<string>();
		foreach (var address in addresses.Select(a => a?.Trim()).Where(a => !string.IsNullOrEmpty(a)))
		{
			var recipient = store.Set<UserEditModel>().FirstOrDefault(u => u.Email == address || u.PhoneNumber == address);
			var messageId = Store.NewId();
			ids.Add(messageId);
			var sent = DateTime.UtcNow;
			foreach (var (type, at) in new[] { (EventType.Processed, sent), (EventType.Delivered, sent.AddSeconds(1)) })
				store.Set<SendGridEventViewModel>().Add(new SendGridEventViewModel
				{
					Id = Store.NewId(), DateCreatedUtc = at, Timestamp = at, IsActive = true, TenantId = recipient?.TenantId ?? sender.GetTenantId(),
					Email = address, EventType = type.ToString(), MessageId = messageId, Subject = subject,
					InitiatedByUserId = from?.Id, InitiatedByUserName = from?.Name,
				});
		}
		return ids;
	}
}
