/*
 * Root of the TransactionData XML document, read and written with XmlSerializer. Scalar values are
 * direct string elements. Four nested nodes (DeviceInfo, Fields, MetaFields, RegistrationFields)
 * are typed wrapper classes, and those wrappers in turn hold small classes whose text sits in a
 * Value element. Every value, including counts, charges and timestamps, is kept as a string, so
 * callers parse them where needed.
 */
using System.Xml.Serialization;

namespace LorlaNor.Shared.Models.DocumentBatchs
{
    [XmlRoot("TransactionData")]
    public class TransactionData
    {
        /// <summary>
        /// Creating the four nested nodes up front means they are never null on a fresh object and
        /// are written as elements even when they are empty. Their own children, such as
        /// Fields.Loadnum and the MetaFields entries, are not created here and stay null.
        /// </summary>
        public TransactionData()
        {
            DeviceInfo = new DeviceInfo();
            Fields = new Fields();
            MetaFields = new MetaFields();
            RegistrationFields = new RegistrationFields();
        }

        [XmlElement("AdditionalPageCharges")]
        public string AdditionalPageCharges { get; set; }

        [XmlElement("BatchType")]
        public string BatchType { get; set; }

        [XmlElement("CompletionDateTime")]
        public string CompletionDateTime { get; set; }

        [XmlElement("ConfirmationNumber")]
        public string ConfirmationNumber { get; set; }

        [XmlElement("CultureName")]
        public string CultureName { get; set; }

        [XmlElement("DeviceInfo")]
        public DeviceInfo DeviceInfo { get; set; }

        [XmlElement("DocTypeList")]
        public string DocTypeList { get; set; }

        [XmlElement("DriverId")]
        public string DriverId { get; set; }

        [XmlElement("Fields")]
        public Fields Fields { get; set; }

        [XmlElement("FleetBarcodeRead")]
        public string FleetBarcodeRead { get; set; }

        [XmlElement("FleetId")]
        public string FleetId { get; set; }

        [XmlElement("FleetIdEntryCharge")]
        public string FleetIdEntryCharge { get; set; }

        [XmlElement("LocationId")]
        public string LocationId { get; set; }

        [XmlElement("MetaFields")]
        public MetaFields MetaFields { get; set; }

        [XmlElement("OperatorInitials")]
        public string OperatorInitials { get; set; }

        /// <summary>
        /// PageCount holds the count as text, so compare or sum it only after parsing.
        /// </summary>
        [XmlElement("PageCount")]
        public string PageCount { get; set; }

        [XmlElement("PaymentMethod")]
        public string PaymentMethod { get; set; }

        [XmlElement("RegistrationFields")]
        public RegistrationFields RegistrationFields { get; set; }

        [XmlElement("ScanStationId")]
        public string ScanStationId { get; set; }

        [XmlElement("ScanUserName")]
        public string ScanUserName { get; set; }

        [XmlElement("ShiftUserId")]
        public string ShiftUserId { get; set; }

        [XmlElement("SoftwareVersion")]
        public string SoftwareVersion { get; set; }

        /// <summary>
        /// StartDateTime and CompletionDateTime are raw text in whatever format the XML carries; no
        /// date parsing happens here.
        /// </summary>
        [XmlElement("StartDateTime")]
        public string StartDateTime { get; set; }

        [XmlElement("StoreNumber")]
        public string StoreNumber { get; set; }

        [XmlElement("TFLOCustomerCode")]
        public string TFLOCustomerCode { get; set; }

        [XmlElement("TotalCharges")]
        public string TotalCharges { get; set; }

        [XmlElement("TransactionCharges")]
        public string TransactionCharges { get; set; }

        [XmlElement("TransactionId")]
        public string TransactionId { get; set; }

        [XmlElement("XPRCustomerCode")]
        public string XPRCustomerCode { get; set; }
    }
}
