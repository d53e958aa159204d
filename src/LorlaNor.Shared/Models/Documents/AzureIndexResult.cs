/*
 * One search index hit, holding the content, the storage file name, a document Id and invariant
 * content text.
 */
namespace LorlaNor.Shared.Models.Documents
{
    public class AzureIndexResult
    {
        public string content { get; set; }

        public string metadata_storage_name { get; set; }

        public string DocumentId { get; set; }
        public string InvariantContent { get; set; }
    }
}
