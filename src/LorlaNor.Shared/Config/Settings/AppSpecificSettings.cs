/*
 * Bound from the App section: the token issuer and allowed CORS origins.
 */
namespace LorlaNor.Shared.Config.Settings
{
    public class AppSpecificSettings
    {
        public string IdentityServerIssuer { get; set; }
        public string[] CorsAllowedUrls { get; set; }
    }
}
