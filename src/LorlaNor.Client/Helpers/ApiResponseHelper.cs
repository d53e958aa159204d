using LorlaNor.Client.Services.Api;
using Microsoft.AspNetCore.Components.Forms;

namespace LorlaNor.Client.Helpers;

public static class ApiResponseHelper
{
	/// <summary>
	/// Puts the server's field errors on the form's fields and returns the messages that belong to
	/// no field of the model, with the response's other errors. The field errors stay until the
	/// next validation or until their field changes.
	/// </summary>
	public static List<string> ProcessServerValidation<T>(EditContext editContext, ApiResponse<T> response)
	{
		var messages = new ValidationMessageStore(editContext);
		editContext.OnValidationRequested += (_, _) => messages.Clear();
		editContext.OnFieldChanged += (_, e) => messages.Clear(e.FieldIdentifier);
		var unmatched = new List<string>(response.AdditionalErrors);
		foreach (var (key, errors) in response.ModelStateErrors)
		{
			var name = key.Split('.').Last();
			if (name.Length > 0 && editContext.Model.GetType().GetProperty(name) != null)
				messages.Add(editContext.Field(name), errors);
			else
				unmatched.AddRange(errors);
		}
		editContext.NotifyValidationStateChanged();
		return unmatched;
	}
}
