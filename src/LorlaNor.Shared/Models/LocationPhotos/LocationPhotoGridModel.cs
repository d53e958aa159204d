namespace LorlaNor.Shared.Models.LocationPhotos;

public class LocationPhotoGridModel
{
	public string Id { get; set; }
	public string Url { get; set; }
	public string OriginalFileName { get; set; }
	public string Note { get; set; }
}
