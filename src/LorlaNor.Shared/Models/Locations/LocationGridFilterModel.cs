using Telerik.DataSource;

namespace LorlaNor.Shared.Models.Locations;

/// <summary>
/// Search, inactive toggle and paging; Lat/Long give the distance column and North/East/South/West limit the rows to the map's bounds.
/// </summary>
public class LocationGridFilterModel
{
	public string SearchText { get; set; }
	public bool ShowInactive { get; set; }
	public DataSourceRequest DataSourceRequest { get; set; }
	public double? Lat { get; set; }
	public double? Long { get; set; }
	public double? North { get; set; }
	public double? East { get; set; }
	public double? West { get; set; }
	public double? South { get; set; }
}
