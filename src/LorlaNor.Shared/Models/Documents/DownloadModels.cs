/*
 * A request listing the document Ids to zip, and a file payload carrying its name, content type
 * and content as a string.
 */
namespace LorlaNor.Shared.Models.Documents
{
    public class DocumentZipModel
    {
        public List<string> DocumentIds { get; set; }
    }

    public class FileToDownloadModel
    {
        public string? FileName { get; set; }
        public string? FileBytesBase64 { get; set; }
        public string? ContentType { get; set; }
    }
}
