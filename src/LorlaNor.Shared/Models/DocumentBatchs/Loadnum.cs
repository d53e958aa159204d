/*
 * XML loadnum node holding DataEntryCharge and Value elements, both strings. The lowercase name
 * matches the element name used in Fields.
 */
using System.Xml.Serialization;

namespace LorlaNor.Shared.Models.DocumentBatchs
{
    [XmlRoot("loadnum")]
    public class Loadnum
    {
        [XmlElement("DataEntryCharge")]
        public string DataEntryCharge { get; set; }

        [XmlElement("Value")]
        public string Value { get; set; }
    }
}
