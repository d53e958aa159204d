/*
 * Client for the incident endpoints, offering grid paging, lookup by id, add, update and delete.
 * Each method makes a single HttpClient request to an api/Incidents route. Grid and read calls
 * raise exceptions on failure, while writes return an ApiResponse of string from ToApiResponse.
 */
using LorlaNor.Client.Extensions;
using LorlaNor.Shared.Models.Generic;
using LorlaNor.Shared.Models.Incidents;
using System.Net;
using System.Net.Http.Json;

namespace LorlaNor.Client.Services.Api.Incidents;

public class IncidentService
{
    #region Private Fields
    private readonly HttpClient _client;
    #endregion Private Fields

    #region Constructors
    public IncidentService(HttpClient client)
    {
        _client = client;
    }
    #endregion Constructors

    #region Public Methods
    /// <summary>
    /// Reads the envelope only on status 200; any other code, even a success code like 201, throws
    /// with the status in the message.
    /// </summary>
    public async Task<TelerikDataEnvelope<IncidentGridModel>> GetGrid(IncidentGridFilterModel req)
    {
        var result = await _client.PostAsJsonAsync("api/Incidents/GetGrid", req);

        if (result.StatusCode == HttpStatusCode.OK)
        {
            return await result.Content.ReadFromJsonAsync<TelerikDataEnvelope<IncidentGridModel>>();
        }

        throw new Exception($"The service returned with status {result.StatusCode}");
    }

    /// <summary>
    /// GetFromJsonAsync throws HttpRequestException for non-success statuses, so an error status
    /// surfaces as an exception rather than a null model.
    /// </summary>
    public async Task<IncidentEditModel> GetById(string id)
    {
        return await _client.GetFromJsonAsync<IncidentEditModel>($"api/Incidents/GetById?id={id}");
    }

    public async Task<ApiResponse<string>> Add(IncidentEditModel model)
    {
        var response = await _client.PostAsJsonAsync("api/Incidents/Add", model);
        return await response.ToApiResponse<string>();
    }

    public async Task<ApiResponse<string>> Update(IncidentEditModel model)
    {
        var response = await _client.PostAsJsonAsync("api/Incidents/Update", model);
        return await response.ToApiResponse<string>();
    }
    public async Task<ApiResponse<string>> Delete(string id)
    {
        var response = await _client.DeleteAsync($"api/Incidents/Delete?id={id}");
        return await response.ToApiResponse<string>();
    }
    #endregion Public Methods
}
