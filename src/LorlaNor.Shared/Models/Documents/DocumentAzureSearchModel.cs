/*
 * Search request with optional search text and a numeric Limit.
 */
namespace LorlaNor.Shared.Models.Documents
{
    public class DocumentAzureSearchModel
    {
        public string? SearchText { get; set; }
        public int Limit { get; set; }
    }
}
