using Telerik.DataSource;

namespace LorlaNor.Shared.Models.Incidents;

public class IncidentGridFilterModel
{
	public string SearchText { get; set; }
	public bool ShowInactive { get; set; }
	public DataSourceRequest DataSourceRequest { get; set; }
}
