/*
 * Flat, fully settable view of one SendGrid email event. It holds the recipient Email, EventType,
 * Timestamp and message ids, SendGrid fields such as the ASM group, IP pool, SMTP id and TLS flag,
 * and the marketing-campaign details. It also holds the tenant and the initiating user's id and
 * name. The nullable numbers and Timestamp let an event lack those values, and Categories and
 * UniqueArguments are each kept as a single string.
 */
namespace LorlaNor.Shared.Models.Sendgrid;

public class SendGridEventViewModel
{
    public string Id { get; set; }
    public DateTime DateCreatedUtc { get; set; }
    public DateTime? DateDeletedUtc { get; set; }
    public bool IsActive { get; set; }
    public string TenantId { get; set; }
    public long? AsmGroupId { get; set; }
    public string Categories { get; set; }
    public string Email { get; set; }
    public string EventType { get; set; }
    public string InternalEventId { get; set; }
    public string InternalMessageId { get; set; }
    public string IpPool { get; set; }
    public long? MarketingCampaignId { get; set; }

    public string MarketingCampaignName { get; set; }

    public long? MarketingCampaignSplitId { get; set; }

    public string MarketingCampaignVersion { get; set; }

    public string MessageId { get; set; }

    public string Newsletter { get; set; }

    public string SmtpId { get; set; }

    public DateTime? Timestamp { get; set; }

    public bool Tls { get; set; }

    public string UniqueArguments { get; set; }

    public long? UserId { get; set; }

    public string GravatarUrl { get; set; }

    public string Subject { get; set; }

    public string InitiatedByUserId { get; set; }

    public string InitiatedByUserName { get; set; }
}
