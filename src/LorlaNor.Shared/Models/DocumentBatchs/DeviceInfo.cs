/*
 * XML node with the device's Id, OsVersion and Type elements, all kept as plain strings. XmlRoot
 * only names the node when it is serialized on its own.
 */
using System.Xml.Serialization;

namespace LorlaNor.Shared.Models.DocumentBatchs
{
    [XmlRoot("DeviceInfo")]
    public class DeviceInfo
    {
        [XmlElement("Id")]
        public string Id { get; set; }

        [XmlElement("OsVersion")]
        public string OsVersion { get; set; }

        [XmlElement("Type")]
        public string Type { get; set; }
    }
}
