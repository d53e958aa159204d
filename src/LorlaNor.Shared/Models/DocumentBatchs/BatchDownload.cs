/*
 * Links a batch Id to an optional zip file URL and zip file name.
 */
namespace LorlaNor.Shared.Models.DocumentBatchs
{
    public class BatchDownload
    {
        public string BatchId { get; set; }
        public string? ZipFileUrl { get; set; }
        public string? ZipFileName { get; set; }
    }
}
