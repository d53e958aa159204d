/*
 * Calls the server's start and end impersonation endpoints with GET and reduces each reply to a
 * success flag.
 */
using LorlaNor.Client.Services;
using LorlaNor.Shared.Models.Generic;
using LorlaNor.Shared.Models.Users;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Logging;
using System.Net.Http.Json;

namespace LorlaNor.Client.Services.Api.Users
{
    public class ImpersonationService
    {
        private HttpClient _client;

        public ImpersonationService(HttpClient client, ILogger<ImpersonationService> logger)
        {
            _client = client;
        }

        public async Task<bool> StartImpersonation(string userIdToImpersonate)
        {
            var result = await _client.GetAsync($"api/Impersonation/StartImpersonation?userIdToImpersonate={userIdToImpersonate}");
            // Only the status code is read and the body is ignored, so any 2xx counts as success;
            // a failed connection throws from GetAsync instead of returning false.
            return result?.IsSuccessStatusCode ?? false;
        }

        public async Task<bool> EndImpersonation()
        {
            var result = await _client.GetAsync($"api/Impersonation/EndImpersonation");
            return result?.IsSuccessStatusCode ?? false;
        }
    }
}
