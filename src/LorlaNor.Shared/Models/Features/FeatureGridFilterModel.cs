using Telerik.DataSource;

namespace LorlaNor.Shared.Models.Features;

public class FeatureGridFilterModel
{
	public string SearchText { get; set; }
	public DataSourceRequest DataSourceRequest { get; set; }
}
