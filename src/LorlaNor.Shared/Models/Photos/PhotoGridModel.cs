/*
 * One photo row for the grid; Url starts empty rather than null.
 */
namespace LorlaNor.Shared.Models.Photos;

public class PhotoGridModel
{
	public string Id { get; set; }
	public string FileServiceId { get; set; }
	public string OriginalFileName { get; set; }
	public string Url { get; set; } = string.Empty;
}
