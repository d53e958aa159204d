using Telerik.DataSource;

namespace LorlaNor.Shared.Models.NoteCategories;

public class NoteCategoryGridFilterModel
{
	public string SearchText { get; set; }
	public bool ShowInactive { get; set; }
	public DataSourceRequest DataSourceRequest { get; set; }
}
