using LorlaNor.Shared.Entities;

namespace LorlaNor.Shared.Models.LocationPhotos;

public class LocationPhotoEditModel : LocationPhotoChangeTrackedFields
{
	public string Id { get; set; }
	public string LocationId { get; set; }
	public string PendingChangeId { get; set; }
	public string OriginalFileName { get; set; }
	public string Url { get; set; }
	public DateTime? DateCreatedUtc { get; set; }
	public long? FileSize { get; set; }
	public bool HasPendingChange { get; set; }
	public PendingChangeType? ChangeType { get; set; }
}
