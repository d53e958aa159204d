/*
 * XML MetaFields node that groups five wrapper elements, each holding a single Value.
 */
using System.Xml.Serialization;

namespace LorlaNor.Shared.Models.DocumentBatchs
{
    [XmlRoot("MetaFields")]
    public class MetaFields
    {
        /// <summary>
        /// None of these children is created by default. Each stays null until it is set or read
        /// from XML, and a null child is left out when serializing.
        /// </summary>
        [XmlElement("CoreLocation")]
        public CoreLocation CoreLocation { get; set; }

        [XmlElement("GpsEnabled")]
        public GpsEnabled GpsEnabled { get; set; }

        [XmlElement("IsMotionRestrictionEnabled")]
        public IsMotionRestrictionEnabled IsMotionRestrictionEnabled { get; set; }

        [XmlElement("IsPassenger")]
        public IsPassenger IsPassenger { get; set; }

        [XmlElement("MotionDetected")]
        public MotionDetected MotionDetected { get; set; }
    }
}
