/*
 * Sendgrid event grid query: search text plus Telerik paging and sorting.
 */
using Telerik.DataSource;

namespace LorlaNor.Shared.Models.Sendgrid;

public class SendgridEventsGridFilterModel
{
	public string SearchText { get; set; }

	public DataSourceRequest DataSourceRequest { get; set; }
}
