/*
 * Reads SendGrid email events from the server: a filtered, paged event grid and the event list for
 * one message.
 */
using System.Net.Http.Json;
using LorlaNor.Client.Services.Api.Users;
using LorlaNor.Shared.Models.Generic;
using LorlaNor.Shared.Models.Sendgrid;

namespace LorlaNor.Client.Services.Api.Sendgrid;

public class SendgridService(HttpClient client, ILogger<UserService> logger)
{
    private readonly HttpClient _httpClient = client;

    /// <summary>
    /// Both methods throw on any status other than 200 OK instead of returning an empty result.
    /// </summary>
    public async Task<TelerikDataEnvelope<SendGridEventViewModel>> GetEvents(SendgridEventsGridFilterModel filterModel)
    {
        var response = await _httpClient.PostAsJsonAsync("api/SendGrid/GetEvents", filterModel);

        if (response.StatusCode == System.Net.HttpStatusCode.OK)
        {
            return await response.Content.ReadFromJsonAsync<TelerikDataEnvelope<SendGridEventViewModel>>();
        }

        throw new Exception($"The service returned with status {response.StatusCode}");
    }
    
    public async Task<List<SendGridEventViewModel>> GetMessageEvents(string messageId)
    {
        // The message id is appended as a path segment, so "m1" requests
        // "api/SendGrid/GetMessageEvents/m1".
        var response = await _httpClient.GetAsync("api/SendGrid/GetMessageEvents/" + messageId);

        if (response.StatusCode == System.Net.HttpStatusCode.OK)
        {
            return await response.Content.ReadFromJsonAsync<List<SendGridEventViewModel>>();
        }

        throw new Exception($"The service returned with status {response.StatusCode}");
    }
}
