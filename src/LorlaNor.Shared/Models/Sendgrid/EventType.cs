/*
 * Lists SendGrid event types; each EnumMember value is the lower-case name that a serializer
 * honouring that attribute reads and writes, so SpamReport maps to spamreport.
 */
using System.Runtime.Serialization;

namespace LorlaNor.Shared.Models.Sendgrid;

public enum EventType
{
    [EnumMember(Value = "processed")]
    Processed,
    [EnumMember(Value = "dropped")]
    Dropped,
    [EnumMember(Value = "delivered")]
    Delivered,
    [EnumMember(Value = "deferred")]
    Deferred,
    [EnumMember(Value = "bounce")]
    Bounce,
    [EnumMember(Value = "open")]
    Open,
    [EnumMember(Value = "click")]
    Click,
    [EnumMember(Value = "spamreport")]
    SpamReport,
    [EnumMember(Value = "unsubscribe")]
    Unsubscribe,
    /// <summary>
    /// Multi-word group events use an underscore here, unlike spamreport above.
    /// </summary>
    [EnumMember(Value = "group_unsubscribe")]
    GroupUnsubscribe,
    [EnumMember(Value = "group_resubscribe")]
    GroupResubscribe
}
