/*
 * Reads and updates the profile served by api/Profile/GetProfile and keeps the shared
 * ProfileStateContainer in step. Update and UpdateProfileContainer both write into that container,
 * which raises its OnChange for subscribers.
 */
using LorlaNor.Client.Extensions;
using LorlaNor.Client.StateContainers;
using LorlaNor.Shared.Models.Users;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Logging;
using System.Net.Http.Json;

namespace LorlaNor.Client.Services.Api.Users
{
    public class ProfileService
    {
        private HttpClient _client;
        private ProfileStateContainer _profileStateContainer;

        public ProfileService(HttpClient client, ILogger<ProfileService> logger, ProfileStateContainer profileStateContainer)
        {
            _client = client;
            _profileStateContainer = profileStateContainer;
        }

        public async Task<UserEditModel?> Get()
        {
            return await _client.GetFromJsonAsync<UserEditModel>($"api/Profile/GetProfile");
        }

        public async Task<ApiResponse<bool?>> Update(UserEditModel model)
        {
            var response = await _client.PostAsJsonAsync("api/Profile/Update", model);
            // The refetch runs before the update's own response is read and whatever its status
            // code.
            await UpdateProfileContainer();
            return await response.ToApiResponse<bool?>();
        }

        public async Task<HttpResponseMessage> ResetPassword()
        {
            return await _client.GetAsync($"api/IdentityExtensions/SendUserPasswordReset");
        }

        public async Task UpdateProfileContainer()
        {
            // A failed request throws and leaves the earlier value in place. A JSON null body
            // stores null, which the container's getter turns into its guest placeholder.
            _profileStateContainer.Profile = await _client.GetFromJsonAsync<UserEditModel>($"api/Profile/GetProfile");
        }
    }
}
