/*
 * Client for location photo endpoints: grid paging, lookup, add, update, delete and a request to
 * email photos as a zip. Like the contact client, lookup and delete carry pending-change arguments
 * in the query string. Grid calls throw on any status but 200, and writes return an ApiResponse of
 * string.
 */
using System.Net;
using System.Net.Http.Json;
using LorlaNor.Client.Extensions;
using LorlaNor.Shared.Models.Generic;
using LorlaNor.Shared.Models.LocationPhotos;
using LorlaNor.Shared.Models.Photos;

namespace LorlaNor.Client.Services.Api.LocationPhotos;

public class LocationPhotoService
{
    #region Private Fields
    private readonly HttpClient _client;
    #endregion Private Fields

    #region Constructors
    public LocationPhotoService(HttpClient client)
    {
        _client = client;
    }
    #endregion Constructors

    #region Public Methods
    public async Task<TelerikDataEnvelope<LocationPhotoGridModel>> GetGrid(LocationPhotoGridFilterModel req)
    {
        var result = await _client.PostAsJsonAsync("api/LocationPhotos/GetGrid", req);

        if (result.StatusCode == HttpStatusCode.OK)
        {
            return await result.Content.ReadFromJsonAsync<TelerikDataEnvelope<LocationPhotoGridModel>>();
        }

        throw new Exception($"The service returned with status {result.StatusCode}");
    }

    /// <summary>
    /// A null pendingChangeId leaves the parameter empty, e.g. GetById("5") requests
    /// GetById?id=5&amp;pendingChangeId=.
    /// </summary>
    public async Task<LocationPhotoEditModel> GetById(string id, string pendingChangeId = null)
    {
        return await _client.GetFromJsonAsync<LocationPhotoEditModel>($"api/LocationPhotos/GetById?id={id}&pendingChangeId={pendingChangeId}");
    }

    public async Task<ApiResponse<string>> Add(LocationPhotoEditModel model)
    {
        var response = await _client.PostAsJsonAsync("api/LocationPhotos/Add", model);
        return await response.ToApiResponse<string>();
    }

    public async Task<ApiResponse<string>> Update(LocationPhotoEditModel model)
    {
        var response = await _client.PostAsJsonAsync("api/LocationPhotos/Update", model);
        return await response.ToApiResponse<string>();
    }
    /// <summary>
    /// isPendingChange is written as True or False by interpolation, e.g. Delete("5", false) sends
    /// isPendingChange=False.
    /// </summary>
    public async Task<ApiResponse<string>> Delete(string id, bool isPendingChange)
    {
        var response = await _client.DeleteAsync($"api/LocationPhotos/Delete?id={id}&isPendingChange={isPendingChange}");
        return await response.ToApiResponse<string>();
    }

    /// <summary>
    /// Posts a PhotoZipModel to the EmailZip route; no status check happens here, and the reply is
    /// converted by ToApiResponse.
    /// </summary>
    public async Task<ApiResponse<string>> EmailZip(PhotoZipModel model)
    {
        var response = await _client.PostAsJsonAsync("api/LocationPhotos/EmailZip", model);
        return await response.ToApiResponse<string>();
    }
    #endregion Public Methods
}
