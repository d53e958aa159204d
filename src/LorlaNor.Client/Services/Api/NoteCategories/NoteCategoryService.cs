/*
 * Client calls for note categories: a paged grid query, read by id, add, update, delete and a
 * selector list for dropdowns, each a single request through the injected HttpClient.
 */
using System.Net.Http.Json;
using LorlaNor.Client.Extensions;
using LorlaNor.Shared.Models.Generic;
using LorlaNor.Shared.Models.NoteCategories;

namespace LorlaNor.Client.Services.Api.NoteCategories;

public class NoteCategoryService
{
    private readonly HttpClient _httpClient;

    public NoteCategoryService(HttpClient client)
    {
        _httpClient = client;
    }
    
    /// <summary>
    /// Only a 200 OK body is read; every other status throws an Exception naming it, so callers of
    /// the grid must catch rather than check a result.
    /// </summary>
    public async Task<TelerikDataEnvelope<NoteCategoryGridModel>> GetGrid(NoteCategoryGridFilterModel req)
    {
        var response = await _httpClient.PostAsJsonAsync("api/NoteCategories/GetGrid", req);

        if (response.StatusCode == System.Net.HttpStatusCode.OK)
        {
            return await response.Content.ReadFromJsonAsync<TelerikDataEnvelope<NoteCategoryGridModel>>();
        }

        throw new Exception($"The service returned with status {response.StatusCode}");
    }
    
    /// <summary>
    /// Unlike the location reads, no pending-change id is sent; GetFromJsonAsync throws on a
    /// non-success status.
    /// </summary>
    public async Task<NoteCategoryEditModel> GetById(string id)
    {
        return await _httpClient.GetFromJsonAsync<NoteCategoryEditModel>("api/NoteCategories/GetById?id=" + id);
    }
    
    public async Task<ApiResponse<string>> Add(NoteCategoryEditModel model)
    {
        var result = await _httpClient.PostAsJsonAsync<NoteCategoryEditModel>("api/NoteCategories/Add", model);

        return await result.ToApiResponse<string>();
    }
    
    public async Task<ApiResponse<string>> Update(NoteCategoryEditModel model)
    {
        var result = await _httpClient.PostAsJsonAsync<NoteCategoryEditModel>("api/NoteCategories/Update", model);

        return await result.ToApiResponse<string>();
    }

    public async Task<ApiResponse<string>> Delete(string id)
    {
        var result = await _httpClient.DeleteAsync("api/NoteCategories/Delete?id=" + id);
        
        return await result.ToApiResponse<string>();
    }
    
    /// <summary>
    /// Fetches the whole category list as DropdownItem values, with no filter, for use in pickers.
    /// </summary>
    public async Task<IEnumerable<DropdownItem>> GetSelector()
    {
        return await _httpClient.GetFromJsonAsync<IEnumerable<DropdownItem>>("api/NoteCategories/GetSelector");
    }
}
