/*
 * XML wrapper holding a single Value element for the DriverID node.
 */
using System.Xml.Serialization;

namespace LorlaNor.Shared.Models.DocumentBatchs
{
    [XmlRoot("DriverID")]
    public class DriverID
    {
        [XmlElement("Value")]
        public string Value { get; set; }
    }
}
