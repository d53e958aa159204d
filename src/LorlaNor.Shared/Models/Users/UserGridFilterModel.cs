/*
 * User grid query: search text, account-type list, tenant id, inactive toggle, and Telerik paging
 * and sorting.
 */
using Telerik.DataSource;

namespace LorlaNor.Shared.Models.Users;

public class UserGridFilterModel
{
	public string SearchText { get; set; }
	public List<string> AccountType { get; set; }
	public string TenantId { get; set; }
	public bool ShowInactive { get; set; }

	public DataSourceRequest DataSourceRequest { get; set; }
}
