/*
 * Client calls for photos: a paged grid, read by id, add, update, delete, a raw file download and
 * a request to email photos as a zip. Grid and read calls deserialize JSON, writes go through
 * ToApiResponse, and the download hands back the response itself.
 */
using System.Net.Http.Json;
using LorlaNor.Client.Extensions;
using LorlaNor.Shared.Models.Generic;
using LorlaNor.Shared.Models.Photos;

namespace LorlaNor.Client.Services.Api.Photos;

public class PhotoService(HttpClient client, ILogger<PhotoService> logger)
{
    /// <summary>
    /// Relative "api/Photo/..." paths need this client's BaseAddress set.
    /// </summary>
    private readonly HttpClient _httpClient = client;

    public async Task<TelerikDataEnvelope<PhotoGridModel>> GetGrid(PhotoGridFilterModel filterModel)
    {
        var response = await _httpClient.PostAsJsonAsync("api/Photo/GetGrid", filterModel);

        if (response.StatusCode == System.Net.HttpStatusCode.OK)
        {
            return await response.Content.ReadFromJsonAsync<TelerikDataEnvelope<PhotoGridModel>>();
        }

        throw new Exception($"The service returned with status {response.StatusCode}");
    }
    
    public async Task<PhotoEditModel> GetById(string id)
    {
        return await _httpClient.GetFromJsonAsync<PhotoEditModel>("api/Photo/GetById?id=" + id);
    }
    
    public async Task<ApiResponse<string>> Add(PhotoEditModel model)
    {
        var result = await _httpClient.PostAsJsonAsync<PhotoEditModel>("api/Photo/Add", model);

        return await result.ToApiResponse<string>();
    }
    
    public async Task<ApiResponse<string>> Update(PhotoEditModel model)
    {
        var result = await _httpClient.PostAsJsonAsync<PhotoEditModel>("api/Photo/Update", model);

        return await result.ToApiResponse<string>();
    }
    
    /// <summary>
    /// Returns the raw HttpResponseMessage with no status check, so the caller must check success,
    /// read the content and dispose the response.
    /// </summary>
    public async Task<HttpResponseMessage> DownloadById(string id)
    {
        return await _httpClient.GetAsync("api/Photo/Photo?id=" + id);
    }

    public async Task<ApiResponse<string>> Delete(string id)
    {
        var result = await _httpClient.DeleteAsync("api/Photo/Delete?id=" + id);
        
        return await result.ToApiResponse<string>();
    }
    
    /// <summary>
    /// Posts the PhotoZipModel as JSON; the string result is whatever the server sends back,
    /// wrapped by ToApiResponse.
    /// </summary>
    public async Task<ApiResponse<string>> EmailZip(PhotoZipModel model)
    {
        var result = await _httpClient.PostAsJsonAsync<PhotoZipModel>("api/Photo/EmailZip", model);

        return await result.ToApiResponse<string>();
    }
}
