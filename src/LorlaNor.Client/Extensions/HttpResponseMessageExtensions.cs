using System.Net;
using System.Text.Json;
using LorlaNor.Client.Services.Api;

namespace LorlaNor.Client.Extensions;

public static class HttpResponseMessageExtensions
{
	private static readonly JsonSerializerOptions Web = new(JsonSerializerDefaults.Web);

	/// <summary>
	/// Reads a response without throwing: the data on success; on 400 the field errors of a
	/// validation problem (errors under no field, and any other text, go to AdditionalErrors);
	/// otherwise the body or status as an additional error.
	/// </summary>
	public static async Task<ApiResponse<T>> ToApiResponse<T>(this HttpResponseMessage response)
	{
		var result = new ApiResponse<T> { HttpResponseMessage = response };
		var body = await response.Content.ReadAsStringAsync();
		try
		{
			if (response.IsSuccessStatusCode)
			{
				if (body.Length > 0)
					result.Data = typeof(T) == typeof(string) && !body.StartsWith('"') && body != "null"
						? (T)(object)body
						: JsonSerializer.Deserialize<T>(body, Web);
				return result;
			}
			if (response.StatusCode == HttpStatusCode.BadRequest && body.StartsWith('{'))
			{
				using var doc = JsonDocument.Parse(body);
				if (doc.RootElement.TryGetProperty("errors", out var errors))
				{
					foreach (var field in errors.EnumerateObject())
					{
						var messages = field.Value.EnumerateArray().Select(m => m.GetString()).ToList();
						if (field.Name.Length == 0) result.AdditionalErrors.AddRange(messages);
						else result.ModelStateErrors[field.Name] = messages;
					}
					return result;
				}
			}
		}
		catch (JsonException)
		{
		}
		result.AdditionalErrors.Add(body.Length > 0 ? body : $"The service returned with status {response.StatusCode}");
		return result;
	}
}
