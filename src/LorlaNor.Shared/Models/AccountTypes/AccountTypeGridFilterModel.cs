/*
 * Carries a grid's free-text search plus the Telerik paging, sorting and filtering request.
 */
using Telerik.DataSource;

namespace LorlaNor.Shared.Models.AccountTypes
{
    public class AccountTypeGridFilterModel
    {
        public string? SearchText { get; set; }

        public DataSourceRequest DataSourceRequest { get; set; }
    }
}
