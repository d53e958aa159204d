namespace LorlaNor.Shared.Helpers;

public static class PhoneNumberFormatter
{
	/// <summary>
	/// Ten digits (or eleven with a leading 1) become (555) 123-4567; anything else is returned as given.
	/// </summary>
	public static string FormatPhoneNumber(string phone)
	{
		var digits = new string((phone ?? "").Where(char.IsDigit).ToArray());
		if (digits.Length == 11 && digits[0] == '1')
			digits = digits[1..];
		return digits.Length == 10 ? $"({digits[..3]}) {digits[3..6]}-{digits[6..]}" : phone;
	}
}
