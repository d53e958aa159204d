/*
 * Validation attribute that passes null, empty or non-string values and otherwise runs the
 * framework's EmailAddressAttribute check, returning a fixed message when that check rejects the
 * text.
 */
using System.ComponentModel.DataAnnotations;

namespace LorlaNor.Shared.Attributes
{
	public class EmailAddressAndEmptyString : ValidationAttribute
	{
		protected override ValidationResult IsValid(object value, ValidationContext validationContext)
		{
			// A non-string value becomes null here, so it is accepted as if it were empty.
			var email = value as string;

			if (string.IsNullOrEmpty(email))
			{
				return ValidationResult.Success;
			}

			var emailAttribute = new EmailAddressAttribute();
			var result = emailAttribute.IsValid(email);
			if (!result)
			{
				return new ValidationResult("Invalid email address.");
			}

			return ValidationResult.Success;
		}
	}
}
