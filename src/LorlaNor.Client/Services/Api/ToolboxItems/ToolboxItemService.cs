using LorlaNor.Client.Extensions;
using LorlaNor.Shared.Models.Generic;
using LorlaNor.Shared.Models.ToolboxItems;
using System.Net;
using System.Net.Http.Json;

namespace LorlaNor.Client.Services.Api.ToolboxItems
{
    public class ToolboxItemService
    {
        private HttpClient _client = null!;

        public ToolboxItemService(HttpClient client)
        {
            _client = client;
        }

        /// <summary>
        /// Grid that uses Telerik grid format to pull data into grid
        /// </summary>
        /// <param name="req"></param>
        /// <returns></returns>
        /// <exception cref="Exception"></exception>
		public async Task<TelerikDataEnvelope<ToolboxItemGridModel>> GetGrid(ToolboxItemGridFilterModel req)
        {
            var response = await _client.PostAsJsonAsync("api/ToolboxItems/GetGrid", req);
            // Any status other than 200 throws, so callers must handle exceptions, not nulls.
            if (response.StatusCode == System.Net.HttpStatusCode.OK)
            {
                return await response.Content.ReadFromJsonAsync<TelerikDataEnvelope<ToolboxItemGridModel>>();
            }

            throw new Exception($"The service returned with status {response.StatusCode}");
        }

		public async Task<List<ToolboxItemEditModel>> GetAll()
		{
			// Throws on a non-success status; a null body returns null despite the non-nullable
			// type.
			return await _client.GetFromJsonAsync<List<ToolboxItemEditModel>>($"api/ToolboxItems/GetAll");
		}

		/// <summary>
		/// This request fetches a ToolboxItem by Id number. It's used in display form
		/// to prepopulate the page.
		/// </summary>
		/// <param name="id"></param>
		/// <returns></returns>
		public async Task<ToolboxItemEditModel?> GetById(string id)
        {
            // The id is appended without URL encoding.
            return await _client.GetFromJsonAsync<ToolboxItemEditModel>($"api/ToolboxItems/GetById?id=" + id);
        }

        /// <summary>
        /// This request adds a new model. It's used in display form
        /// to display errors.
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public async Task<ApiResponse<string>> Add(ToolboxItemEditModel model)
        {
            var response = await _client.PostAsJsonAsync("api/ToolboxItems/Add", model);

            // Validation errors come back in the ApiResponse rather than as an exception.
            return await response.ToApiResponse<string>();
        }

        /// <summary>
        /// This request updates a model when there is an ID. It's used in display form
        /// to display errors.
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public async Task<ApiResponse<string>> Update(ToolboxItemEditModel model)
        {
            var response = await _client.PostAsJsonAsync("api/ToolboxItems/Update", model);
            return await response.ToApiResponse<string>();
        }

        public async Task<ApiResponse<string>> Delete(string id)
        {
            // The id is interpolated unencoded; the result is converted like Add and Update.
            var response = await _client.DeleteAsync($"api/ToolboxItems/Delete?id={id}");
            return await response.ToApiResponse<string>();
        }
    }
}
