/*
 * Carries the outcome of an API call: the raw response, a flat error list, errors grouped by key,
 * and deserialized data.
 */
using System.Net.Http;

namespace LorlaNor.Client.Services.Api
{
    public class ApiResponse<T>
    {
        public HttpResponseMessage HttpResponseMessage { get; set; }
        public List<string> AdditionalErrors { get; set; } = new List<string>();
        public Dictionary<string, List<string>> ModelStateErrors { get; set; } = new Dictionary<string, List<string>>();
        public T? Data { get; set; }
    }
}
