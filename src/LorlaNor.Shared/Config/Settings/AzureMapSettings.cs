/*
 * Holds the Azure Maps subscription key from the AzureMap section.
 */
namespace LorlaNor.Shared.Config.Settings {
    public class AzureMapSettings {
        public string AzureMapSubscriptionKey { get; set; }
    }
}
