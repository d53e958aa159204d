// Stand-in for the LorlaNor server: hosts the client, signs users in, and answers the API from memory.
using LorlaNor.Server;
using LorlaNor.Server.Api;
using LorlaNor.Shared.Config;
using Microsoft.AspNetCore.Authentication.Cookies;
using Microsoft.Extensions.FileProviders;

var builder = WebApplication.CreateBuilder(args);
// The client's files are served from the build output, in whichever environment it runs.
builder.WebHost.UseStaticWebAssets();
builder.Services.AddRazorComponents()
	.AddInteractiveWebAssemblyComponents()
	.AddAuthenticationStateSerialization(o => o.SerializeAllClaims = true);
builder.Services.AddAuthentication(CookieAuthenticationDefaults.AuthenticationScheme).AddCookie(o =>
{
	o.LoginPath = "/Account/Login";
	o.ReturnUrlParameter = "returnUrl";
	o.Events.OnRedirectToLogin = context =>
	{
		if (context.Request.Path.StartsWithSegments("/api")) context.Response.StatusCode = StatusCodes.Status401Unauthorized;
		else context.Response.Redirect(context.RedirectUri);
		return Task.CompletedTask;
	};
});
builder.Services.AddAuthorization(o => o.AddPolicies());
builder.Services.AddCascadingAuthenticationState();
builder.Services.AddSingleton<Store>();

var app = builder.Build();
var libraries = Path.GetFullPath(Path.Combine(app.Environment.ContentRootPath, app.Configuration["ClientLibraries"] ?? ""));
if (Directory.Exists(libraries))
	app.UseStaticFiles(new StaticFileOptions { RequestPath = "/lib", FileProvider = new PhysicalFileProvider(libraries) });
app.UseAuthentication();
app.UseAuthorization();
app.UseAntiforgery();

// One request at a time reaches the in-memory lists.
var gate = new SemaphoreSlim(1);
app.Use(async (context, next) =>
{
	if (!context.Request.Path.StartsWithSegments("/api")) { await next(); return; }
	await gate.WaitAsync();
	try { await next(); } finally { gate.Release(); }
});

app.MapStaticAssets();
app.MapAccount();
var api = app.MapGroup("/api");
api.MapShell();
var secured = api.MapGroup("").RequireAuthorization();
secured.MapFiles();
secured.MapReferenceLists();
secured.MapAdministration();
secured.MapProfile();
secured.MapLocationList();
secured.MapLocations();
secured.MapPendingChanges();
secured.MapAwards();
secured.MapIncidents();
secured.MapDocumentBatches();
secured.MapSendGrid();
app.MapRazorComponents<LorlaNor.Client.App>()
	.AddInteractiveWebAssemblyRenderMode();

app.Run();
