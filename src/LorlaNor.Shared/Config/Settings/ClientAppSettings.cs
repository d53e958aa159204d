/*
 * Client-side settings object that carries Raygun4Net error-reporting configuration for binding.
 */
using Mindscape.Raygun4Net;

namespace LorlaNor.Shared.Config.Settings {
    public class ClientAppSettings {
        public RaygunSettings RaygunSettings { get; set; }
	}
}
