/*
 * Photo grid query: search text, inactive toggle, and Telerik paging and sorting.
 */
using Telerik.DataSource;

namespace LorlaNor.Shared.Models.Photos;

public class PhotoGridFilterModel
{
	public string SearchText { get; set; }
	public bool ShowInactive { get; set; }

	public DataSourceRequest DataSourceRequest { get; set; }
}
