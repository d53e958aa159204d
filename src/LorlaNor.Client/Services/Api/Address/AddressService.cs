/*
 * Looks up address locations through the server, either by free-text search or by reverse lookup
 * from a map coordinate, returning lists of AddressLocationModel.
 */
using System.Net.Http.Json;
using LorlaNor.Client.Extensions;
using LorlaNor.Shared.Models.Address;
using GoogleMapsComponents.Maps;

namespace LorlaNor.Client.Services.Api.Address;

public class AddressService
{
    #region Private Fields
    private readonly HttpClient _client;
    #endregion Private Fields

    #region Constructors
    public AddressService(HttpClient client, ILogger<AddressService> logger)
    {
        _client = client;
    }
    #endregion Constructors



    #region Public Methods
    public async Task<List<AddressLocationModel>> SearchAddress(string address)
    {
        return await _client.GetFromJsonAsync<List<AddressLocationModel>>($"api/Address/SearchAddress?address={Uri.EscapeDataString(address ?? string.Empty)}");
    }

    /// <summary>
    /// Posts the coordinate, wraps the reply with ToApiResponse and returns only its Data, so any
    /// status or message carried by the wrapper is dropped here.
    /// </summary>
    public async Task<List<AddressLocationModel>> AddressesFromLatLong(LatLngLiteral model)
    {
        var response = await _client.PostAsJsonAsync("api/Address/AddressesFromLatLong", model);
        var addressResults = await response.ToApiResponse<List<AddressLocationModel>>();
        return addressResults.Data;
    }
    #endregion Public Methods
}
