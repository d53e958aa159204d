/*
 * Wraps the server's account type endpoints for client code, with each method sending one HTTP
 * request through the injected HttpClient. Grid queries accept only a 200 status and otherwise
 * throw. Create, Update and Delete go through the ToApiResponse extension, so the caller inspects
 * the wrapped result. Plain reads use GetFromJsonAsync, which throws on a non-success status.
 * Routes are relative, so the client's base address must be set before any call.
 */
using System.Net;
using LorlaNor.Client.Extensions;
using LorlaNor.Shared.Models.AccountTypes;
using LorlaNor.Shared.Models.Generic;
using System.Net.Http.Json;

namespace LorlaNor.Client.Services.Api.AccountTypes;

public class AccountTypeService
{
    #region Private Fields
    private readonly HttpClient _client;
    #endregion Private Fields

    #region Constructors
    public AccountTypeService(HttpClient client, ILogger<AccountTypeService> logger)
    {
        _client = client;
    }
    #endregion Constructors

    #region Public Methods
    /// <summary>
    /// Posts the filter as JSON and returns the page envelope; any status but 200, including other
    /// 2xx codes such as 204, raises an exception carrying the status.
    /// </summary>
    public async Task<TelerikDataEnvelope<AccountTypeGridViewModel>> GetGrid(AccountTypeGridFilterModel filterModel)
    {
        var result = await _client.PostAsJsonAsync("api/AccountType/GetGrid", filterModel);

        if (result.StatusCode == HttpStatusCode.OK)
        {
            return await result.Content.ReadFromJsonAsync<TelerikDataEnvelope<AccountTypeGridViewModel>>();
        }
        
        throw new Exception($"The service returned with status {result.StatusCode}");
    }

    public async Task<ApiResponse<AccountTypeEditModel>> Create(AccountTypeEditModel model)
    {
        var result = await _client.PostAsJsonAsync("api/AccountType/Create",model);
        return await result.ToApiResponse<AccountTypeEditModel>();
    }

    public async Task<ApiResponse<AccountTypeEditModel>> Update(AccountTypeEditModel model)
    {
        var result = await _client.PostAsJsonAsync("api/AccountType/Update", model);
        return await result.ToApiResponse<AccountTypeEditModel>();
    }

    public async Task<AccountTypeEditModel> GetById(string id)
    {
        return await _client.GetFromJsonAsync<AccountTypeEditModel>($"api/AccountType/GetById?id={id}");
    }
    public async Task<AccountTypeEditModel> GetByName(string name)
    {
        // A null name is sent as an empty value, and the name is escaped so spaces or ampersands
        // survive the query string, e.g. "A&B" becomes name=A%26B.
        return await _client.GetFromJsonAsync<AccountTypeEditModel>($"api/AccountType/GetByName?name={Uri.EscapeDataString(name ?? string.Empty)}");
    }

    public async Task<IEnumerable<DropdownItem>> GetSelector()
    {
        return await _client.GetFromJsonAsync<IEnumerable<DropdownItem>>("api/AccountType/GetSelector");
    }
    public async Task<ApiResponse<string>> Delete(string id)
    {
        var response = await _client.DeleteAsync($"api/AccountType/Delete?id={id}");
        return await response.ToApiResponse<string>();
    }
    #endregion Public Methods
}
