/*
 * XML wrapper for the IsMotionRestrictionEnabled node; the flag arrives as text in Value, not as a
 * bool.
 */
using System.Xml.Serialization;

namespace LorlaNor.Shared.Models.DocumentBatchs
{
    [XmlRoot("IsMotionRestrictionEnabled")]
    public class IsMotionRestrictionEnabled
    {
        [XmlElement("Value")]
        public string Value { get; set; }
    }
}
