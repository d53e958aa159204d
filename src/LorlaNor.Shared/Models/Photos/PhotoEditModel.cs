/*
 * Form model for a photo; ToEntity builds a Photo with only Id and FileServiceId, dropping
 * OriginalFileName and Url.
 */
using LorlaNor.Shared.Entities;

namespace LorlaNor.Shared.Models.Photos;

public class PhotoEditModel
{
    public string Id { get; set; }
    public string OriginalFileName { get; set; }
    public string FileServiceId { get; set; }
    public string Url { get; set; }

    public Photo ToEntity() => new()
    {
        Id = Id,
        FileServiceId = FileServiceId
    };
}
