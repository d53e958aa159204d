/*
 * User award grid query: search text, inactive toggle, and Telerik paging and sorting.
 */
using Telerik.DataSource;

namespace LorlaNor.Shared.Models.UserAwards;

public class UserAwardGridFilterModel
{
	public string SearchText { get; set; }
	public bool ShowInactive { get; set; }

	public DataSourceRequest DataSourceRequest { get; set; }
}
