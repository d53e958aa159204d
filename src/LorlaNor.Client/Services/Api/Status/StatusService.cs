/*
 * Fetches the server's StatusModel from a single endpoint; GetFromJsonAsync throws if the response
 * status is not a success.
 */
using System.Net.Http.Json;
using LorlaNor.Shared.Models.Generic;

namespace LorlaNor.Client.Services.Api.Status;

public class StatusService
{
    private readonly HttpClient _httpClient;

    public StatusService(HttpClient client)
    {
        _httpClient = client;
    }
    
    public async Task<StatusModel> GetStatus()
    {
        return await _httpClient.GetFromJsonAsync<StatusModel>("api/Status/Status");
    }
}
