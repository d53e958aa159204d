/*
 * Calls the contact endpoints for grid paging, lookup, add, update and delete. Lookup and delete
 * also carry a pending-change argument in the query string. Each method issues one request and
 * returns either deserialized data or an ApiResponse wrapper.
 */
using System.Net;
using System.Net.Http.Json;
using LorlaNor.Client.Extensions;
using LorlaNor.Shared.Models.Contacts;
using LorlaNor.Shared.Models.Generic;

namespace LorlaNor.Client.Services.Api.Contacts;

public class ContactService
{
    #region Private Fields
    private readonly HttpClient _client;
    #endregion Private Fields

    #region Constructors
    public ContactService(HttpClient client)
    {
        _client = client;
    }
    #endregion Constructors

    #region Public Methods
    public async Task<TelerikDataEnvelope<ContactGridModel>> GetGrid(ContactGridFilterModel req)
    {
        var result = await _client.PostAsJsonAsync("api/Contacts/GetGrid", req);

        if (result.StatusCode == HttpStatusCode.OK)
        {
            return await result.Content.ReadFromJsonAsync<TelerikDataEnvelope<ContactGridModel>>();
        }

        throw new Exception($"The service returned with status {result.StatusCode}");
    }

    /// <summary>
    /// Both parameters always appear in the query; a null pendingChangeId interpolates as empty, so
    /// GetById("42") requests GetById?id=42&amp;pendingChangeId=.
    /// </summary>
    public async Task<ContactEditModel> GetById(string id, string pendingChangeId = null)
    {
        return await _client.GetFromJsonAsync<ContactEditModel>($"api/Contacts/GetById?id={id}&pendingChangeId={pendingChangeId}");
    }

    public async Task<ApiResponse<string>> Add(ContactEditModel model)
    {
        var response = await _client.PostAsJsonAsync("api/Contacts/Add", model);
        return await response.ToApiResponse<string>();
    }

    public async Task<ApiResponse<string>> Update(ContactEditModel model)
    {
        var response = await _client.PostAsJsonAsync("api/Contacts/Update", model);
        return await response.ToApiResponse<string>();
    }
    /// <summary>
    /// The bool is formatted by interpolation as True or False, e.g. Delete("7", true) sends
    /// Delete?id=7&amp;isPendingChange=True.
    /// </summary>
    public async Task<ApiResponse<string>> Delete(string id, bool isPendingChange)
    {
        var response = await _client.DeleteAsync($"api/Contacts/Delete?id={id}&isPendingChange={isPendingChange}");
        return await response.ToApiResponse<string>();
    }
    #endregion Public Methods
}
