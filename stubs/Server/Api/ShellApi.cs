// Stand-in for the LorlaNor server: what the app shell asks on every page.
using System.Security.Claims;
using LorlaNor.Shared.Models.Features;
using LorlaNor.Shared.Models.Generic;
using LorlaNor.Shared.Models.Users;

namespace LorlaNor.Server.Api;

public static class ShellApi
{
	public static void MapShell(this IEndpointRouteBuilder api)
	{
		api.MapGet("Features/GetDictionary", (Store store) =>
			store.Set<FeatureEditModel>().Where(f => f.IsEnabled).ToDictionary(f => f.Name, f => true));
		api.MapGet("Profile/GetProfile", (Store store, ClaimsPrincipal user) =>
			Api.Found(store.Set<UserEditModel>().FirstOrDefault(u => u.Id == user.UserId())));
		api.MapGet("Status/Status", () =>
			new StatusModel { Version = typeof(LorlaNor.Client._Imports).Assembly.GetName().Version?.ToString() });
	}
}
