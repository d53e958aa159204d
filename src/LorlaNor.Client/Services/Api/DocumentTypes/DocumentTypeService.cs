/*
 * Wraps the document type endpoints in typed async calls: a filtered grid, single-record reads,
 * add, update, delete and a dropdown selector. The grid path checks for status 200 itself. Reads
 * rely on GetFromJsonAsync throwing on failure, and writes leave status handling to ToApiResponse.
 */
using LorlaNor.Client.Extensions;
using LorlaNor.Shared.Models.Generic;
using LorlaNor.Shared.Models.DocumentTypes;
using System.Net;
using System.Net.Http.Json;

namespace LorlaNor.Client.Services.Api.DocumentTypes;

public class DocumentTypeService
{
    #region Private Fields
    private readonly HttpClient _client;
    #endregion Private Fields

    #region Constructors
    public DocumentTypeService(HttpClient client)
    {
        _client = client;
    }
    #endregion Constructors

    #region Public Methods
    public async Task<TelerikDataEnvelope<DocumentTypeGridModel>> GetGrid(DocumentTypeGridFilterModel req)
    {
        var result = await _client.PostAsJsonAsync("api/DocumentTypes/GetGrid", req);

        if (result.StatusCode == HttpStatusCode.OK)
        {
            return await result.Content.ReadFromJsonAsync<TelerikDataEnvelope<DocumentTypeGridModel>>();
        }

        throw new Exception($"The service returned with status {result.StatusCode}");
    }

    /// <summary>
    /// Returns null if the server's body is the JSON literal null, and throws on a non-success
    /// status.
    /// </summary>
    public async Task<DocumentTypeEditModel> GetById(string id)
    {
        return await _client.GetFromJsonAsync<DocumentTypeEditModel>($"api/DocumentTypes/GetById?id={id}");
    }

    public async Task<ApiResponse<string>> Add(DocumentTypeEditModel model)
    {
        var response = await _client.PostAsJsonAsync("api/DocumentTypes/Add", model);
        return await response.ToApiResponse<string>();
    }

    public async Task<ApiResponse<string>> Update(DocumentTypeEditModel model)
    {
        var response = await _client.PostAsJsonAsync("api/DocumentTypes/Update", model);
        return await response.ToApiResponse<string>();
    }
    /// <summary>
    /// Uses HTTP DELETE with the id in the query string; the result is wrapped like the add and
    /// update responses.
    /// </summary>
    public async Task<ApiResponse<string>> Delete(string id)
    {
        var response = await _client.DeleteAsync($"api/DocumentTypes/Delete?id={id}");
        return await response.ToApiResponse<string>();
    }

    /// <summary>
    /// Fetches the selector list with no parameters and deserializes the server's reply as
    /// DropdownItem entries.
    /// </summary>
    public async Task<IEnumerable<DropdownItem>> GetSelector()
    {
        return await _client.GetFromJsonAsync<IEnumerable<DropdownItem>>("api/DocumentTypes/GetSelector");
    }
    #endregion Public Methods
}
