using Blazored.LocalStorage;
using LorlaNor.Client.Services;
using LorlaNor.Client.StateContainers;
using LorlaNor.Shared.Config;
using LorlaNor.Shared.Config.Settings;
using Havit.Blazor.Components.Web;
using Microsoft.AspNetCore.Components.WebAssembly.Hosting;
using Microsoft.Extensions.Logging;

var builder = WebAssemblyHostBuilder.CreateDefault(args);
// Relative request paths resolve against the address the app was served from.
builder.Services.AddScoped(sp => new HttpClient { BaseAddress = new Uri(builder.HostEnvironment.BaseAddress) });
builder.Services.AddAuthenticationStateDeserialization();
// Runs before logging setup, because SetupComponentLogging takes the settings bound here.
var settings = Program.AddClientServices(builder.Services, builder.Configuration);
builder.Logging.SetupComponentLogging(settings);
// The cast throws when the provider is resolved if IUnhandledExceptionSender is registered with
// another type. The provider then hands out that same instance.
builder.Logging.Services.AddSingleton<ILoggerProvider>(sp => new Program.UnhandledExceptionSenderProvider((UnhandledExceptionSender)sp.GetRequiredService<IUnhandledExceptionSender>()));
await builder.Build().RunAsync();

public partial class Program
{
	/// <summary>
	/// The services the pages inject, apart from the HttpClient and the signed-in user's state.
	/// </summary>
	public static ClientAppSettings AddClientServices(IServiceCollection services, IConfiguration configuration)
	{
		// Get returns null when the configuration has nothing to bind, so default settings are
		// used instead.
		var settings = configuration.Get<ClientAppSettings>() ?? new ClientAppSettings();
		services.AddSingleton(settings);
		services.SetupComponentServices();
		services.AddSingleton<FeaturesStateContainer>();
		services.AddSingleton<ProfileStateContainer>();
		services.AddHxServices();
		services.AddHxMessenger();
		services.AddHxMessageBoxHost();
		services.AddGeolocationServices();
		services.AddBlazoredLocalStorage();
		services.AddAuthorizationCore(o => o.AddPolicies());
		services.AddCascadingAuthenticationState();
		return settings;
	}

	/// <summary>
	/// Hands every logged exception to the sender that the toast host listens to.
	/// </summary>
	public sealed class UnhandledExceptionSenderProvider(UnhandledExceptionSender sender) : ILoggerProvider
	{
		/// <summary>
		/// Every category gets the same sender instance, so all logged exceptions reach the one
		/// toast host.
		/// </summary>
		public ILogger CreateLogger(string categoryName) => sender;
		/// <summary>
		/// Nothing to release, because the sender belongs to the container.
		/// </summary>
		public void Dispose() { }
	}
}
