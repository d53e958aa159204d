/*
 * Tenant grid query: search text, inactive toggle, and Telerik paging and sorting.
 */
using Telerik.DataSource;

namespace LorlaNor.Shared.Models.Tenants;

public class TenantGridFilterModel
{
	public string SearchText { get; set; }
	public bool ShowInactive { get; set; }

	public DataSourceRequest DataSourceRequest { get; set; }
}
