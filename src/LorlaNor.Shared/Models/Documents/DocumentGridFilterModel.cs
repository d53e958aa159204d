/*
 * Grid query for documents: search text, a toggle for inactive rows and the Telerik paging and
 * sorting request.
 */
using Telerik.DataSource;

namespace LorlaNor.Shared.Models.Documents
{
    public class DocumentGridFilterModel
    {
        public string? SearchText { get; set; }

        public bool ShowInactive { get; set; }

        public DataSourceRequest DataSourceRequest { get; set; }
    }
}
