using System.Xml.Serialization;

namespace LorlaNor.Shared.Models.DocumentBatchs
{
    /// <summary>
    /// Holds the driver id element.
    /// </summary>
    [XmlRoot("RegistrationFields")]
    public class RegistrationFields
    {
        [XmlElement("DriverID")]
        public DriverID DriverID { get; set; }
    }
}
