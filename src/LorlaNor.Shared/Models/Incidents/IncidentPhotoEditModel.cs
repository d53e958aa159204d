namespace LorlaNor.Shared.Models.Incidents;

public class IncidentPhotoEditModel
{
	public string Id { get; set; }
	public string OriginalFileName { get; set; }
	public string Url { get; set; }
	public string UploadedFileId { get; set; }
	public long? FileSize { get; set; }
}
