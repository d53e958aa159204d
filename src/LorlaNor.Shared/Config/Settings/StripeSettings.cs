namespace LorlaNor.Shared.Config.Settings
{
	public class StripeSettings
	{
        public string ApiKey { get; set; }
        public string WebhookSecret { get; set; }
        public string ProductId { get; set; }
    }
}
