/*
 * Azure search connection details: service endpoint URI, query API key, and index name.
 */
namespace LorlaNor.Shared.Config.Settings
{
    public class AzureSearchIndexSettings
    {
        public string SearchServiceUri { get; set; }
        public string SearchServiceQueryApiKey { get; set; }
        public string Index { get; set; }
    }
}
