namespace LorlaNor.Shared.Entities;

public class Photo
{
	public string Id { get; set; }
	public string FileServiceId { get; set; }
}
