/*
 * Grid query for document types: search text, a toggle for inactive rows and the Telerik data
 * request.
 */
using Telerik.DataSource;

namespace LorlaNor.Shared.Models.DocumentTypes
{
    public class DocumentTypeGridFilterModel
    {
        public string? SearchText { get; set; }

        public bool ShowInactive { get; set; }
        public DataSourceRequest DataSourceRequest { get; set; }
    }
}
