namespace LorlaNor.Shared.Entities;

/// <summary>
/// A stored file as the file service describes it after an upload.
/// </summary>
public class UploadedFile
{
	public string Id { get; set; }
	public string Url { get; set; }
	public string OriginalFileName { get; set; }
	public long FileSizeInBytes { get; set; }
	public DateTime DateCreatedUtc { get; set; }
}
