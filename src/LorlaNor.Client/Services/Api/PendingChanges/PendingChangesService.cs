/*
 * Lists, approves, rejects and deletes pending changes on the server, passing each response to
 * ToApiResponse rather than checking the status here.
 */
using System.Net.Http.Json;
using LorlaNor.Client.Extensions;
using LorlaNor.Shared.Models.PendingChanges;

namespace LorlaNor.Client.Services.Api.PendingChanges;

public class PendingChangesService
{
    private readonly HttpClient _httpClient;

    public PendingChangesService(HttpClient client)
    {
        _httpClient = client;
    }
    
    /// <summary>
    /// Unlike the grid queries elsewhere, the filtered list is posted and its status is not checked
    /// here; ToApiResponse carries the list back.
    /// </summary>
    public async Task<ApiResponse<List<PendingChangesEditModel>>> Get(PendingChangesFilterModel req)
    {
        var response = await _httpClient.PostAsJsonAsync("api/PendingChanges/Get", req);

        return await response.ToApiResponse<List<PendingChangesEditModel>>();
    }
    
    public async Task<ApiResponse<string>> Reject(string id)
    {
        // The id is posted as a JSON string body, so "p1" goes out as the quoted text "p1", not as
        // a query parameter.
        var result = await _httpClient.PostAsJsonAsync<string>("api/PendingChanges/Reject", id);

        return await result.ToApiResponse<string>();
    }
    
    public async Task<ApiResponse<string>> Approve(ApprovePendingChangeModel model)
    {
        var result = await _httpClient.PostAsJsonAsync<ApprovePendingChangeModel>("api/PendingChanges/Approve", model);

        return await result.ToApiResponse<string>();
    }
    
    public async Task<ApiResponse<string>> Delete(string id)
    {
        var result = await _httpClient.DeleteAsync("api/PendingChanges/Delete?id=" + id);
        
        return await result.ToApiResponse<string>();
    }
}
