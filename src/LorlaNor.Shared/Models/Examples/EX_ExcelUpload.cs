/*
 * Carries example Excel rows, a list of error messages and the Telerik grid request.
 */
using Telerik.DataSource;

namespace LorlaNor.Shared.Models.Examples
{
    public class EX_ExcelUpload
    {
        public List<EX_ExcelData> ExcelUploadData { get; set; }

        public List<string> Errors { get; set; }

        public DataSourceRequest DataSourceRequest { get; set; }
    }
}
