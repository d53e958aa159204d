namespace LorlaNor.Shared.Models.Emails
{
    /// <summary>
    /// Message body sent in both HTML and plain-text forms, plus custom arguments passed along with
    /// it.
    /// </summary>
    public class EmailContent
    {
        public EmailContent()
        {
        }

        public string EmailString { get; set; }

        /// <summary>
        /// Mobile phones and other non-HTML devices use this instead
        /// </summary>
        public string PlainTextContent { get; set; }

        public Dictionary<string, string> CustomArgs { get; set; }
    }

    /// <summary>
    /// Marks a template field with its control type, its order on screen, and whether it is filled
    /// from the database and must be present.
    /// </summary>
    public class EmailTemplateFieldTypeAttribute : Attribute
    {
        public EmailTemplateFieldTypeAttribute(TemplateControlType controlType, int displayOrder, bool generatedFromDatabase, bool required)
        {
            ControlType = controlType;
            DisplayOrder = displayOrder;
            GeneratedFromDatabase = generatedFromDatabase;
            Required = required;
        }

        public TemplateControlType ControlType { get; set; }
        public int DisplayOrder { get; set; }

        /// <summary>
        /// Will be populated via database query (JSON string) replacing digital place holder
        /// </summary>
        public bool GeneratedFromDatabase { get; set; }

        public bool Required { get; set; }
    }
}
