/*
 * Row shape for listing SendGrid events: an event's Json string kept beside parsed fields such as
 * EventType, Email and campaign ids, with Timestamp as a non-nullable DateTime.
 */
namespace LorlaNor.Shared.Models.Sendgrid;

public class SendgridEventView
{
	public string Id { get; set; }
	public DateTime DateCreatedUtc { get; set; }
	public string Json { get; set; }
	public EventType EventType { get; set; }
	public string Email { get; set; }
	public DateTime Timestamp { get; set; }
	public string InternalEventId { get; set; }
	public string InternalMessageId { get; set; }
	public long? MarketingCampaignId { get; set; }
	public string MarketingCampaignName { get; set; }
	public long? UserId { get; set; }
	public string MarketingCampaignVersion { get; set; }
	public long? MarketingCampaignSplitId { get; set; }
}
