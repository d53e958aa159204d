using LorlaNor.Client.Services;
using LorlaNor.Shared.Models.Generic;
using LorlaNor.Shared.Models.Users;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Logging;
using System.Net;
using System.Net.Http.Json;
using LorlaNor.Client.Extensions;
using LorlaNor.Shared.Models.Permissions;

namespace LorlaNor.Client.Services.Api.Users
{
    public class UserService
    {
        private HttpClient _client = null!;

        public UserService(HttpClient client, ILogger<UserService> logger)
        {
            _client = client;
        }

        /// <summary>
        /// Grid that uses Telerik grid format to pull data into grid
        /// </summary>
        /// <param name="filterModel"></param>
        /// <returns></returns>
        /// <exception cref="Exception"></exception>
        public async Task<TelerikDataEnvelope<UserGridModel>> GetGrid(UserGridFilterModel filterModel)
        {
            var response = await _client.PostAsJsonAsync("api/User/GetGrid", filterModel);
            // Only status 200 counts as success; any other code, including other 2xx, throws.
            if (response.StatusCode == System.Net.HttpStatusCode.OK)
            {
                // A null JSON body returns null despite the non-nullable return type.
                return await response.Content.ReadFromJsonAsync<TelerikDataEnvelope<UserGridModel>>();
            }

            throw new Exception($"The service returned with status {response.StatusCode}");
        }

        /// <summary>
        /// This request fetches a User by Id number. It's used in display form
        /// to prepopulate the page.
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public async Task<UserEditModel?> GetById(string id)
        {
            // The id is concatenated without URL encoding.
            return await _client.GetFromJsonAsync<UserEditModel>($"api/User/GetById?id=" + id);
        }

        /// <summary>
        /// This request adds a new model. It's used in display form
        /// to display errors.
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public async Task<ApiResponse<string>> Add(UserEditModel model)
        {
            var response = await _client.PostAsJsonAsync("api/User/Add", model);

            // Errors are returned in the ApiResponse rather than thrown, so forms can show them.
            return await response.ToApiResponse<string>();
        }

        /// <summary>
        /// This request updates a model when there is an ID. It's used in display form
        /// to display errors.
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public async Task<ApiResponse<string>> Update(UserEditModel model)
        {
            var response = await _client.PostAsJsonAsync("api/User/Update", model);
            return await response.ToApiResponse<string>();
        }

        /// <summary>
        /// Fetches the users as dropdown items
        /// </summary>
        /// <returns></returns>
        public async Task<IEnumerable<DropdownItem>?> GetSelector()
        {
            return await _client.GetFromJsonAsync<IEnumerable<DropdownItem>>($"api/User/GetSelector");
        }

        public async Task<HttpResponseMessage> ResetPassword(string userId)
        {
            // Returns the raw response; the caller must check the status.
            return await _client.GetAsync($"api/IdentityExtensions/SendUserPasswordReset?userId={userId}");
        }

        public async Task<HttpResponseMessage> UserActivationText(string userId)
        {
            // The userId goes into the query string without URL encoding.
            return await _client.GetAsync($"api/IdentityExtensions/SendUserActivationText?userId={userId}");
        }

        public async Task<ApiResponse<string>> Delete(UserEditModel model)
        {
            // Deletion is sent as a POST carrying the whole model, not as an HTTP DELETE.
            var response = await _client.PostAsJsonAsync("api/User/Delete", model);

            return await response.ToApiResponse<string>();
        }

        public async Task<List<PermissionModel>?> GetUserPermissions(string id)
        {
            return await _client.GetFromJsonAsync<List<PermissionModel>>($"api/User/GetUserPermissions?id=" + id);
        }

        public async Task<HttpResponseMessage> UpdateUserPermissions(List<string> perms, string userId)
        {
            // The permission list travels in the body and the user id in the query string; the
            // list is sent as given.
            return await _client.PostAsJsonAsync($"api/User/UpdateUserPermissions?userId=" + userId, perms);
        }
    }
}
