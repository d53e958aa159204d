using Telerik.DataSource;

namespace LorlaNor.Shared.Models.LocationPhotos;

public class LocationPhotoGridFilterModel
{
	public string LocationId { get; set; }
	public DataSourceRequest DataSourceRequest { get; set; }
}
