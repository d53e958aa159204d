/*
 * SendGrid email settings: API key, webhook public key, template id, header images, business name
 * and contact details, a Hangfire schema name, and addresses for testing and external sending. The
 * list properties split comma-separated strings on each access.
 */
namespace LorlaNor.Shared.Config.Settings
{
	public class SendgridSettings
	{
        public string ApiKey { get; set; }
		public string WebhookPublicKey { get; set; }
		public string DynamicTemplateId { get; set; }
        public string HeaderBackgroundImageUrl { get; set; }
        public string HeaderLogoImageUrl { get; set; }

        public string BusinessName { get; set; }

        public string HangfireSchema { get; set; }

        public string BusinessAddress { get; set; }
		public string BusinessPhone { get; set; }
		public string InternalToBusinessEmail { get; set; }
		public string BCCForTesting { get; set; }
		public List<string> BCCForTestingList => BCCForTesting.Split(',').ToList();
		public string Whitelist { get; set; }
		/// <summary>
		/// Same split rule as BCCForTestingList: entries keep their spaces, and a null Whitelist
		/// throws.
		/// </summary>
		public List<string> WhitelistList => Whitelist.Split(',').ToList();
		public bool EnableSendingToExternalEmails { get; set; }
		public string FromBusinessEmail { get; set; }
		public string ToBusinessEmail { get; set; }

			public class ExternalLink
			{
				public string Url { get; set; }
                public string ImageUrl { get; set; }
			}

			public static class EmailNames
			{
				public const string Testing = "Testing";
			}
	}
}
