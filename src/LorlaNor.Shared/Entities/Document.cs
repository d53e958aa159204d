namespace LorlaNor.Shared.Entities;

public class Document
{
	public string Id { get; set; }
	public string UploadedFileId { get; set; }
	public string DocumentTypeId { get; set; }
}
