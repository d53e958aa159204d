/*
 * Client calls for tenants: a paged grid, read by id, add, update, delete and a dropdown list,
 * each one request to the "api/Tenant" endpoints.
 */
using System.Net.Http.Json;
using LorlaNor.Client.Extensions;
using LorlaNor.Shared.Models.Generic;
using LorlaNor.Shared.Models.Tenants;

namespace LorlaNor.Client.Services.Api.Tenants;

public class TenantService(HttpClient client, ILogger<TenantService> logger)
{
    private readonly HttpClient _httpClient = client;

    /// <summary>
    /// Deserializes only on 200 OK; other statuses throw an Exception whose message names the
    /// status.
    /// </summary>
    public async Task<TelerikDataEnvelope<TenantGridModel>> GetGrid(TenantGridFilterModel req)
    {
        var response = await _httpClient.PostAsJsonAsync("api/Tenant/GetGrid", req);

        if (response.StatusCode == System.Net.HttpStatusCode.OK)
        {
            return await response.Content.ReadFromJsonAsync<TelerikDataEnvelope<TenantGridModel>>();
        }

        throw new Exception($"The service returned with status {response.StatusCode}");
    }
    
    public async Task<TenantEditModel> GetById(string id)
    {
        return await _httpClient.GetFromJsonAsync<TenantEditModel>("api/Tenant/GetById?id=" + id);
    }
    
    public async Task<ApiResponse<string>> Add(TenantEditModel model)
    {
        var result = await _httpClient.PostAsJsonAsync<TenantEditModel>("api/Tenant/Add", model);

        return await result.ToApiResponse<string>();
    }
    
    public async Task<ApiResponse<string>> Update(TenantEditModel model)
    {
        var result = await _httpClient.PostAsJsonAsync<TenantEditModel>("api/Tenant/Update", model);

        return await result.ToApiResponse<string>();
    }
    
    /// <summary>
    /// Unlike the other services' deletes, the whole tenant model is posted as JSON instead of an
    /// id in a DELETE query string.
    /// </summary>
    public async Task<ApiResponse<string>> Delete(TenantEditModel model)
    {
        var result = await _httpClient.PostAsJsonAsync<TenantEditModel>("api/Tenant/Delete", model);

        return await result.ToApiResponse<string>();
    }
    
    /// <summary>
    /// Calls the GetSelector endpoint and returns all tenants as DropdownItem values.
    /// </summary>
    public async Task<IEnumerable<DropdownItem>> GetList()
    {
        return await _httpClient.GetFromJsonAsync<IEnumerable<DropdownItem>>("api/Tenant/GetSelector");
    }
}
