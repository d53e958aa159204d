namespace LorlaNor.Shared.Entities;

/// <summary>
/// The photo fields a driver's pending change may alter.
/// </summary>
public class LocationPhotoChangeTrackedFields
{
	public string UploadedFileId { get; set; }
	public string Note { get; set; }
}
