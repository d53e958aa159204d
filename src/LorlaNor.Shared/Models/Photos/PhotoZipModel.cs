/*
 * Carries the ids of the photos chosen for one zip request.
 */
namespace LorlaNor.Shared.Models.Photos;

public class PhotoZipModel
{
    public List<string> PhotoIds { get; set; }
}
