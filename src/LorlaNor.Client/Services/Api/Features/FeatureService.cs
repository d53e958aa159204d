/*
 * Calls the feature endpoints and keeps FeaturesStateContainer in step with the server's feature
 * flags. Update posts the change and then reloads the whole flag dictionary into the container, so
 * components reading the container see the new value. UpdateFeaturesContainer can also be called
 * on its own to load the flags.
 */
using LorlaNor.Client.Extensions;
using LorlaNor.Shared.Models.Generic;
using LorlaNor.Shared.Models.Features;
using System.Net;
using System.Net.Http.Json;
using LorlaNor.Client.StateContainers;

namespace LorlaNor.Client.Services.Api.Features;

public class FeatureService
{
    #region Private Fields
    private readonly HttpClient _client;
    private readonly FeaturesStateContainer _featuresStateContainer;
    #endregion Private Fields

    #region Constructors
    public FeatureService(HttpClient client, FeaturesStateContainer featuresStateContainer)
    {
        _client = client;
        _featuresStateContainer = featuresStateContainer;
    }
    #endregion Constructors

    #region Public Methods
    public async Task<TelerikDataEnvelope<FeatureGridModel>> GetGrid(FeatureGridFilterModel req)
    {
        var result = await _client.PostAsJsonAsync("api/Features/GetGrid", req);

        if (result.StatusCode == HttpStatusCode.OK)
        {
            return await result.Content.ReadFromJsonAsync<TelerikDataEnvelope<FeatureGridModel>>();
        }

        throw new Exception($"The service returned with status {result.StatusCode}");
    }

    public async Task<FeatureEditModel> GetById(string id)
    {
        return await _client.GetFromJsonAsync<FeatureEditModel>($"api/Features/GetById?id={id}");
    }

    public async Task<ApiResponse<string>> Add(FeatureEditModel model)
    {
        var response = await _client.PostAsJsonAsync("api/Features/Add", model);
        return await response.ToApiResponse<string>();
    }

    /// <summary>
    /// The dictionary reload runs after the POST has completed and before its response is
    /// converted, so it happens whatever status the update returned. An exception from the reload
    /// ends the method before it returns.
    /// </summary>
    public async Task<ApiResponse<string>> Update(FeatureEditModel model)
    {
        var response = await _client.PostAsJsonAsync("api/Features/Update", model);
        await UpdateFeaturesContainer();
        return await response.ToApiResponse<string>();
    }

    /// <summary>
    /// Replaces the container's Features with a fresh name-to-bool map rather than merging entries.
    /// </summary>
    public async Task UpdateFeaturesContainer()
    {
        _featuresStateContainer.Features = await _client.GetFromJsonAsync<Dictionary<string, bool>>("api/Features/GetDictionary");
    }
    #endregion Public Methods
}
