/*
 * Grid query for document batches: search text plus the Telerik data request.
 */
using Telerik.DataSource;

namespace LorlaNor.Shared.Models.DocumentBatchs
{
    public class DocumentBatchGridFilterModel
    {
        public string? SearchText { get; set; }

        public DataSourceRequest DataSourceRequest { get; set; }
    }
}
