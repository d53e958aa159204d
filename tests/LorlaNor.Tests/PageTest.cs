extern alias server;
using System.Security.Claims;
using Bunit;
using server::LorlaNor.Server;
using server::LorlaNor.Server.Api;
using LorlaNor.Shared.Models.Users;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.WebAssembly.Hosting;
using Microsoft.AspNetCore.Mvc.Testing;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;

namespace LorlaNor.Tests;

/// <summary>
/// A page rendered with the client's own services, whose HttpClient talks to the stand-in server,
/// signed in as one of its users.
/// </summary>
public abstract class PageTest : BunitContext
{
	protected readonly WebApplicationFactory<Store> Server = new();
	protected Store Store => Server.Services.GetRequiredService<Store>();
	protected HttpClient Http { get; private set; }
	protected UserEditModel User { get; private set; }

	protected UserEditModel SeededUser(string accountType) => Store.Set<UserEditModel>().First(u => u.AccountType == accountType);

	/// <summary>
	/// Signs in through the server's form and registers the client's services as Program.cs does.
	/// </summary>
	protected async Task SignInAs(string accountType)
	{
		User = SeededUser(accountType);
		Http = Server.CreateClient();
		var response = await Http.PostAsync("/Account/Login", new FormUrlEncodedContent(new Dictionary<string, string> { ["email"] = User.Email, ["returnUrl"] = "/" }));
		response.EnsureSuccessStatusCode();
		Services.AddSingleton(Http);
		var configuration = new ConfigurationBuilder().AddJsonFile(Path.Combine(AppContext.BaseDirectory, "client.appsettings.json")).Build();
		Services.AddSingleton<IConfiguration>(configuration);
		Program.AddClientServices(Services, configuration);
		Services.AddSingleton<AuthenticationStateProvider>(new SignedIn(AccountApi.Principal(User, null)));
		// bUnit stands its own authorization in; the client's policies decide instead.
		Services.AddTransient<IAuthorizationService, DefaultAuthorizationService>();
		Services.AddTransient<IAuthorizationPolicyProvider, DefaultAuthorizationPolicyProvider>();
		Services.AddSingleton<IWebAssemblyHostEnvironment>(new Browser());
		JSInterop.Mode = JSRuntimeMode.Loose;
	}

	/// <summary>
	/// The input that the label of that text names.
	/// </summary>
	protected static AngleSharp.Dom.IElement Field<T>(IRenderedComponent<T> page, string label) where T : Microsoft.AspNetCore.Components.IComponent
		=> page.Find("#" + page.FindAll("label").First(l => l.TextContent.Trim() == label).GetAttribute("for"));

	protected override void Dispose(bool disposing)
	{
		base.Dispose(disposing);
		if (disposing) Server.Dispose();
	}

	private sealed class SignedIn(ClaimsPrincipal user) : AuthenticationStateProvider
	{
		public override Task<AuthenticationState> GetAuthenticationStateAsync() => Task.FromResult(new AuthenticationState(user));
	}

	private sealed class Browser : IWebAssemblyHostEnvironment
	{
		public string Environment => "Production";
		public string BaseAddress => "http://localhost/";
	}
}
