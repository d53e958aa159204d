using System.Xml.Serialization;

namespace LorlaNor.Shared.Models.DocumentBatchs
{
    /// <summary>
    /// Motion flag, kept as raw text.
    /// </summary>
    [XmlRoot("MotionDetected")]
    public class MotionDetected
    {
        [XmlElement("Value")]
        public string Value { get; set; }
    }
}
