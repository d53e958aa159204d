/*
 * XML wrapper holding a single Value element for the CoreLocation node.
 */
using System.Xml.Serialization;

namespace LorlaNor.Shared.Models.DocumentBatchs
{
    [XmlRoot("CoreLocation")]
    public class CoreLocation
    {
        [XmlElement("Value")]
        public string Value { get; set; }
    }
}
