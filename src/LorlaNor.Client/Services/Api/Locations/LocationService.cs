/*
 * Wraps the server's location endpoints for the client: one grid query, plus read, add, update and
 * delete calls for locations and for their notes and directions. Every method sends one request
 * through the shared HttpClient and either deserializes the JSON body directly or hands the
 * response to ToApiResponse for the caller to inspect. Single-item reads can take a
 * pendingChangeId, and note and direction deletes take an isPendingChange flag, so the same calls
 * serve both saved records and pending changes.
 */
using System.Net.Http.Json;
using LorlaNor.Client.Extensions;
using LorlaNor.Shared.Models.Generic;
using LorlaNor.Shared.Models.Locations;

namespace LorlaNor.Client.Services.Api.Locations;

public class LocationService
{
    /// <summary>
    /// Injected client; the relative "api/..." paths below only resolve when its BaseAddress is
    /// set.
    /// </summary>
    private readonly HttpClient _httpClient;

    public LocationService(HttpClient client)
    {
        _httpClient = client;
    }
    
    /// <summary>
    /// Posts the filter as JSON and deserializes the grid page only on exactly 200 OK; any other
    /// status, even another 2xx, throws, e.g. a 404 gives "The service returned with status
    /// NotFound".
    /// </summary>
    public async Task<TelerikDataEnvelope<LocationGridModel>> GetGrid(LocationGridFilterModel req)
    {
        var response = await _httpClient.PostAsJsonAsync("api/Locations/GetGrid", req);

        if (response.StatusCode == System.Net.HttpStatusCode.OK)
        {
            return await response.Content.ReadFromJsonAsync<TelerikDataEnvelope<LocationGridModel>>();
        }

        throw new Exception($"The service returned with status {response.StatusCode}");
    }
    
    /// <summary>
    /// A null pendingChangeId concatenates as empty, so GetById("abc") requests
    /// "api/Locations/GetById?id=abc&amp;pendingChangeId="; GetFromJsonAsync throws on a
    /// non-success status.
    /// </summary>
    public async Task<LocationEditModel> GetById(string id, string pendingChangeId = null)
    {
        return await _httpClient.GetFromJsonAsync<LocationEditModel>("api/Locations/GetById?id=" + id + "&pendingChangeId=" + pendingChangeId);
    }
    
    /// <summary>
    /// Add and Update differ only in endpoint; the whole model is posted as JSON and the response
    /// is returned through ToApiResponse rather than checked here.
    /// </summary>
    public async Task<ApiResponse<string>> Add(LocationEditModel model)
    {
        var result = await _httpClient.PostAsJsonAsync<LocationEditModel>("api/Locations/Add", model);

        return await result.ToApiResponse<string>();
    }
    
    public async Task<ApiResponse<string>> Update(LocationEditModel model)
    {
        var result = await _httpClient.PostAsJsonAsync<LocationEditModel>("api/Locations/Update", model);

        return await result.ToApiResponse<string>();
    }
    
    public async Task<ApiResponse<string>> Delete(string id)
    {
        var result = await _httpClient.DeleteAsync("api/Locations/Delete?id=" + id);

        return await result.ToApiResponse<string>();
    }
    
    public async Task<List<LocationNoteEditModel>> GetNotesByLocation(string id)
    {
        // Returns every note for the location id in one list; no paging or filter is sent.
        return await _httpClient.GetFromJsonAsync<List<LocationNoteEditModel>>("api/Locations/GetNotesByLocation?id=" + id);
    }
    
    public async Task<LocationNoteEditModel> GetNoteById(string id, string pendingChangeId = null)
    {
        return await _httpClient.GetFromJsonAsync<LocationNoteEditModel>("api/Locations/GetNoteById?id=" + id + "&pendingChangeId=" + pendingChangeId);
    }
    
    public async Task<ApiResponse<string>> AddNote(LocationNoteEditModel model)
    {
        var result = await _httpClient.PostAsJsonAsync<LocationNoteEditModel>("api/Locations/AddNote", model);

        return await result.ToApiResponse<string>();
    }
    
    public async Task<ApiResponse<string>> UpdateNote(LocationNoteEditModel model)
    {
        var result = await _httpClient.PostAsJsonAsync<LocationNoteEditModel>("api/Locations/UpdateNote", model);

        return await result.ToApiResponse<string>();
    }
    
    public async Task<ApiResponse<string>> DeleteNote(string id, bool isPendingChange)
    {
        // The bool interpolates as True or False, so DeleteNote("n1", true) targets
        // "api/Locations/DeleteNote?id=n1&isPendingChange=True".
        var result = await _httpClient.DeleteAsync($"api/Locations/DeleteNote?id={id}&isPendingChange={isPendingChange}");

        return await result.ToApiResponse<string>();
    }
    
    public async Task<List<LocationDirectionEditModel>> GetDirectionsByLocation(string id)
    {
        return await _httpClient.GetFromJsonAsync<List<LocationDirectionEditModel>>("api/Locations/GetDirectionsByLocation?id=" + id);
    }
    
    public async Task<LocationDirectionEditModel> GetDirectionById(string id, string pendingChangeId = null)
    {
        return await _httpClient.GetFromJsonAsync<LocationDirectionEditModel>("api/Locations/GetDirectionById?id=" + id + "&pendingChangeId=" + pendingChangeId);

    }
    
    public async Task<ApiResponse<string>> AddDirection(LocationDirectionEditModel model)
    {
        var result = await _httpClient.PostAsJsonAsync<LocationDirectionEditModel>("api/Locations/AddDirection", model);

        return await result.ToApiResponse<string>();
    }
    
    public async Task<ApiResponse<string>> UpdateDirection(LocationDirectionEditModel model)
    {
        var result = await _httpClient.PostAsJsonAsync<LocationDirectionEditModel>("api/Locations/UpdateDirection", model);

        return await result.ToApiResponse<string>();
    }
    
    public async Task<ApiResponse<string>> DeleteDirection(string id, bool isPendingChange)
    {
        var result = await _httpClient.DeleteAsync($"api/Locations/DeleteDirection?id={id}&isPendingChange={isPendingChange}");

        return await result.ToApiResponse<string>();
    }
}
