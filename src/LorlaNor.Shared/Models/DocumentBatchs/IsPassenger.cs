/*
 * XML wrapper for IsPassenger; its Value is text and must be parsed before use.
 */
using System.Xml.Serialization;

namespace LorlaNor.Shared.Models.DocumentBatchs
{
    [XmlRoot("IsPassenger")]
    public class IsPassenger
    {
        [XmlElement("Value")]
        public string Value { get; set; }
    }
}
