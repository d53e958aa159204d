/*
 * Twilio credentials, a comma-separated whitelist, and named sender accounts.
 */
namespace LorlaNor.Shared.Config.Settings
{
	public class TwilioSettings
	{
		public string AccountSID { get; set; }
		public string AuthToken { get; set; }
		public string Whitelist { get; set; }
		/// <summary>
		/// Splits without trimming entries; a null Whitelist throws NullReferenceException.
		/// </summary>
		public List<string> WhitelistList => Whitelist.Split(',').ToList();

		public TwilioAccount[] Accounts { get; set; }
		/// <summary>
		/// Returns the first account named "Verification"; First throws InvalidOperationException
		/// when no account has that name.
		/// </summary>
		public TwilioAccount Verification => Accounts.Where(m => m.Name == AccountNames.Verification).First();

		public class TwilioAccount
		{
			public string Name { get; set; }
			public string PhoneNumber { get; set; }
			public string MessagingSID { get; set; }
		}

		public static class AccountNames
		{
			public const string Verification = "Verification";
		}
	}
}
