/*
 * XML wrapper for GpsEnabled; its Value is kept as text, not as a bool.
 */
using System.Xml.Serialization;

namespace LorlaNor.Shared.Models.DocumentBatchs
{
    [XmlRoot("GpsEnabled")]
    public class GpsEnabled
    {
        [XmlElement("Value")]
        public string Value { get; set; }
    }
}
