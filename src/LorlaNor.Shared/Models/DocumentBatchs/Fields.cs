/*
 * XML Fields node, holding the lowercase loadnum element as a Loadnum.
 */
using System.Xml.Serialization;

namespace LorlaNor.Shared.Models.DocumentBatchs
{
    [XmlRoot("Fields")]
    public class Fields
    {
        [XmlElement("loadnum")]
        public Loadnum Loadnum { get; set; }
    }
}
