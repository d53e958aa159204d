/*
 * Client-side gateway to the award amount endpoints, covering a paged grid, single-item fetch,
 * add, update, delete and a selector list. Every call goes through the shared HttpClient. Grid and
 * read calls throw on failure, while add, update and delete return an ApiResponse of string built
 * by ToApiResponse for the caller to check.
 */
using LorlaNor.Client.Extensions;
using LorlaNor.Shared.Models.Generic;
using LorlaNor.Shared.Models.AwardAmounts;
using System.Net;
using System.Net.Http.Json;

namespace LorlaNor.Client.Services.Api.AwardAmounts;

public class AwardAmountService
{
    #region Private Fields
    private readonly HttpClient _client;
    #endregion Private Fields

    #region Constructors
    public AwardAmountService(HttpClient client)
    {
        _client = client;
    }
    #endregion Constructors

    #region Public Methods
    /// <summary>
    /// Only a 200 status is treated as success; anything else throws a plain Exception whose
    /// message includes the status code.
    /// </summary>
    public async Task<TelerikDataEnvelope<AwardAmountGridModel>> GetGrid(AwardAmountGridFilterModel req)
    {
        var result = await _client.PostAsJsonAsync("api/AwardAmounts/GetGrid", req);

        if (result.StatusCode == HttpStatusCode.OK)
        {
            return await result.Content.ReadFromJsonAsync<TelerikDataEnvelope<AwardAmountGridModel>>();
        }

        throw new Exception($"The service returned with status {result.StatusCode}");
    }

    public async Task<AwardAmountEditModel> GetById(string id)
    {
        return await _client.GetFromJsonAsync<AwardAmountEditModel>($"api/AwardAmounts/GetById?id={id}");
    }

    public async Task<ApiResponse<string>> Add(AwardAmountEditModel model)
    {
        var response = await _client.PostAsJsonAsync("api/AwardAmounts/Add", model);
        return await response.ToApiResponse<string>();
    }

    public async Task<ApiResponse<string>> Update(AwardAmountEditModel model)
    {
        var response = await _client.PostAsJsonAsync("api/AwardAmounts/Update", model);
        return await response.ToApiResponse<string>();
    }
    public async Task<ApiResponse<string>> Delete(string id)
    {
        var response = await _client.DeleteAsync($"api/AwardAmounts/Delete?id={id}");
        return await response.ToApiResponse<string>();
    }

    /// <summary>
    /// Returns dropdown items for picking an amount; GetFromJsonAsync throws HttpRequestException
    /// on a non-success status rather than returning an empty list.
    /// </summary>
    public async Task<IEnumerable<DropdownItem>> GetAmountsSelector()
    {
        return await _client.GetFromJsonAsync<IEnumerable<DropdownItem>>("api/AwardAmounts/GetAmountsSelector");
    }
    #endregion Public Methods
}
