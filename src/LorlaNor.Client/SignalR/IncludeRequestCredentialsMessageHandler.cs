/*
 * Marks each request passing through it so the browser sends credentials such as cookies with it,
 * then hands the request on down the handler chain.
 */
using Microsoft.AspNetCore.Components.WebAssembly.Http;

namespace LorlaNor.Client.SignalR
{
    public class IncludeRequestCredentialsMessageHandler : DelegatingHandler
    {
        protected override Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
        {
            request.SetBrowserRequestCredentials(BrowserRequestCredentials.Include);
            return base.SendAsync(request, cancellationToken);
        }
    }
}
