/*
 * Client for the document batch endpoints: grid, fetch by id, add, update, delete, and a request
 * to email a batch. Grid results accept only a 200 status, and GetById throws on any non-success
 * status. Write operations, including the email request, return an ApiResponse of string produced
 * by ToApiResponse.
 */
using LorlaNor.Client.Extensions;
using LorlaNor.Shared.Models.Generic;
using LorlaNor.Shared.Models.DocumentBatchs;
using System.Net;
using System.Net.Http.Json;

namespace LorlaNor.Client.Services.Api.DocumentBatchs;

public class DocumentBatchService
{
    #region Private Fields
    private readonly HttpClient _client;
    #endregion Private Fields

    #region Constructors
    public DocumentBatchService(HttpClient client)
    {
        _client = client;
    }
    #endregion Constructors

    #region Public Methods
    /// <summary>
    /// Posts the filter to the DocumentBatches route and throws with the status text unless the
    /// status is exactly 200.
    /// </summary>
    public async Task<TelerikDataEnvelope<DocumentBatchGridModel>> GetGrid(DocumentBatchGridFilterModel req)
    {
        var result = await _client.PostAsJsonAsync("api/DocumentBatches/GetGrid", req);

        if (result.StatusCode == HttpStatusCode.OK)
        {
            return await result.Content.ReadFromJsonAsync<TelerikDataEnvelope<DocumentBatchGridModel>>();
        }

        throw new Exception($"The service returned with status {result.StatusCode}");
    }

    public async Task<DocumentBatchEditModel> GetById(string id)
    {
        return await _client.GetFromJsonAsync<DocumentBatchEditModel>($"api/DocumentBatches/GetById?id={id}");
    }

    public async Task<ApiResponse<string>> Add(DocumentBatchEditModel model)
    {
        var response = await _client.PostAsJsonAsync("api/DocumentBatches/Add", model);
        return await response.ToApiResponse<string>();
    }

    public async Task<ApiResponse<string>> Update(DocumentBatchEditModel model)
    {
        var response = await _client.PostAsJsonAsync("api/DocumentBatches/Update", model);
        return await response.ToApiResponse<string>();
    }
    public async Task<ApiResponse<string>> Delete(string id)
    {
        var response = await _client.DeleteAsync($"api/DocumentBatches/Delete?id={id}");
        return await response.ToApiResponse<string>();
    }


    /// <summary>
    /// Posts the email model as JSON to its own route; this method makes no status check, and the
    /// response goes straight to ToApiResponse like the other writes.
    /// </summary>
    public async Task<ApiResponse<string>> EmailBatch(DocumentBatchEmailModel model)
    {
        var response = await _client.PostAsJsonAsync("api/DocumentBatches/EmailBatch",model);
        return await response.ToApiResponse<string>();
    }
    #endregion Public Methods
}
