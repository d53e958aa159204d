/*
 * Client calls for Ppe records: a paged grid, read by id, add, update, delete and a selector list,
 * each one request to the "api/Ppes" endpoints through the injected HttpClient.
 */
using System.Net.Http.Json;
using LorlaNor.Client.Extensions;
using LorlaNor.Shared.Models.Generic;
using LorlaNor.Shared.Models.Ppes;

namespace LorlaNor.Client.Services.Api.Ppes;

public class PpeService
{
    private readonly HttpClient _httpClient;

    public PpeService(HttpClient client)
    {
        _httpClient = client;
    }
    
    /// <summary>
    /// Throws unless the status is exactly 200 OK; e.g. a 500 yields "The service returned with
    /// status InternalServerError".
    /// </summary>
    public async Task<TelerikDataEnvelope<PpeGridModel>> GetGrid(PpeGridFilterModel req)
    {
        var response = await _httpClient.PostAsJsonAsync("api/Ppes/GetGrid", req);

        if (response.StatusCode == System.Net.HttpStatusCode.OK)
        {
            return await response.Content.ReadFromJsonAsync<TelerikDataEnvelope<PpeGridModel>>();
        }

        throw new Exception($"The service returned with status {response.StatusCode}");
    }
    
    public async Task<PpeEditModel> GetById(string id)
    {
        return await _httpClient.GetFromJsonAsync<PpeEditModel>("api/Ppes/GetById?id=" + id);
    }
    
    public async Task<ApiResponse<string>> Add(PpeEditModel model)
    {
        var result = await _httpClient.PostAsJsonAsync<PpeEditModel>("api/Ppes/Add", model);

        return await result.ToApiResponse<string>();
    }
    
    public async Task<ApiResponse<string>> Update(PpeEditModel model)
    {
        var result = await _httpClient.PostAsJsonAsync<PpeEditModel>("api/Ppes/Update", model);

        return await result.ToApiResponse<string>();
    }

    /// <summary>
    /// The id is sent as a query parameter on a DELETE request; the response is passed to
    /// ToApiResponse.
    /// </summary>
    public async Task<ApiResponse<string>> Delete(string id)
    {
        var result = await _httpClient.DeleteAsync("api/Ppes/Delete?id=" + id);
        
        return await result.ToApiResponse<string>();
    }
    
    /// <summary>
    /// Returns all Ppe entries as DropdownItem values for pickers; GetFromJsonAsync throws on a
    /// non-success status.
    /// </summary>
    public async Task<IEnumerable<DropdownItem>> GetSelector()
    {
        return await _httpClient.GetFromJsonAsync<IEnumerable<DropdownItem>>("api/Ppes/GetSelector");
    }
}
