using LorlaNor.Client.Extensions;
using LorlaNor.Shared.Models.UserAwards;
using System.Net;
using System.Net.Http.Json;

namespace LorlaNor.Client.Services.Api.UserAwards
{
    public class UserAwardService
    {
        private HttpClient _client = null!;

        public UserAwardService(HttpClient client)
        {
            _client = client;
        }

        /// <summary>
        /// Pulls the rows for the user award grid
        /// </summary>
        /// <param name="req"></param>
        /// <returns></returns>
        /// <exception cref="Exception"></exception>
		public async Task<List<UserAwardGridModel>> GetGrid(UserAwardGridFilterModel req)
        {
            var response = await _client.PostAsJsonAsync("api/UserAwards/GetGrid", req);
            // Only status 200 is accepted; any other code throws with the status in the message.
            if (response.StatusCode == System.Net.HttpStatusCode.OK)
            {
                // A null JSON body returns null even though the signature says List.
                return await response.Content.ReadFromJsonAsync<List<UserAwardGridModel>>();
            }

            throw new Exception($"The service returned with status {response.StatusCode}");
        }

        /// <summary>
        /// This request fetches a UserAward by Id number. It's used in display form
        /// to prepopulate the page.
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
		public async Task<UserAwardEditModel?> GetById(string id)
        {
            return await _client.GetFromJsonAsync<UserAwardEditModel>($"api/UserAwards/GetById?id=" + id);
        }

		public async Task<List<UserPointGroup>?> GetTopPoints(int number, bool allTime = false)
		{
			// allTime is formatted as "True" or "False" in the query, e.g. number=5&allTime=False.
			return await _client.GetFromJsonAsync<List<UserPointGroup>>($"api/UserAwards/GetTopPoints?number={number}&allTime={allTime}");
		}

		/// <summary>
		/// This request adds a new model. It's used in display form
		/// to display errors.
		/// </summary>
		/// <param name="model"></param>
		/// <returns></returns>
		public async Task<ApiResponse<string>> Add(UserAwardEditModel model)
        {
            var response = await _client.PostAsJsonAsync("api/UserAwards/Add", model);

            return await response.ToApiResponse<string>();
        }

        /// <summary>
        /// This request updates a model when there is an ID. It's used in display form
        /// to display errors.
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public async Task<ApiResponse<string>> Update(UserAwardEditModel model)
        {
            var response = await _client.PostAsJsonAsync("api/UserAwards/Update", model);
            return await response.ToApiResponse<string>();
        }

        public async Task<ApiResponse<string>> Delete(string id)
        {
            // Uses HTTP DELETE with the id in the query string, unlike user deletion, which posts
            // a model.
            var response = await _client.DeleteAsync("api/UserAwards/Delete?id=" + id);
            return await response.ToApiResponse<string>();
        }
    }
}
