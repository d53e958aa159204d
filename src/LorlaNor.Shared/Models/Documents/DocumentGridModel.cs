/*
 * One document row for a grid. Id and Url start as empty strings, while the other text fields
 * start as null.
 */
namespace LorlaNor.Shared.Models.Documents
{
    public class DocumentGridModel
    {
        public string Id { get; set; } = string.Empty;
        public string Url { get; set; } = string.Empty;
        public string Name { get; set; }
        public bool IsActive { get; set; }
        public string FileServiceId { get; set; }
        public string OriginalFileName { get; set; }
    }
}
