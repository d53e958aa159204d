// Stand-in for the LorlaNor server: user awards and the leaderboard.
using System.Security.Claims;
using LorlaNor.Shared.Models.Generic;
using LorlaNor.Shared.Models.Locations;
using LorlaNor.Shared.Models.UserAwards;
using LorlaNor.Shared.Models.Users;

namespace LorlaNor.Server.Api;

public static class AwardsApi
{
	public static void MapAwards(this IEndpointRouteBuilder api)
	{
		api.MapGet("User/GetSelector", (Store store, ClaimsPrincipal user) =>
			store.TenantUsers(user).Where(u => u.IsActive).OrderBy(u => u.Name).Select(u => new DropdownItem { Value = u.Id, Name = u.Name }).ToList());

		api.MapPost("UserAwards/GetGrid", (Store store, ClaimsPrincipal user, UserAwardGridFilterModel filter) =>
		{
			var locations = store.Set<LocationEditModel>();
			return Awards(store, user)
				.Select(a => (award: a, name: Name(store, a.AwardedToUserId)))
				.Where(x => Api.Matches(filter?.SearchText, x.award.Points.ToString(), x.name))
				.OrderByDescending(x => x.award.DateAwardedUtc)
				.Select(x => new UserAwardGridModel
				{
					Id = x.award.Id, Points = x.award.Points, Name = x.name, DateAwardedUtc = x.award.DateAwardedUtc,
					LocationName = locations.FirstOrDefault(l => l.Id == x.award.LocationId)?.Name,
				}).ToList();
		});

		api.MapGet("UserAwards/GetById", (Store store, ClaimsPrincipal user, string id) =>
			Api.Found(Awards(store, user).FirstOrDefault(a => a.Id == id)));

		// The month is the current UTC month unless allTime; the biggest totals come first.
		api.MapGet("UserAwards/GetTopPoints", (Store store, ClaimsPrincipal user, int number, bool allTime) =>
		{
			var now = DateTime.UtcNow;
			return Awards(store, user, everyone: true)
				.Where(a => allTime || (a.DateAwardedUtc.Year == now.Year && a.DateAwardedUtc.Month == now.Month))
				.GroupBy(a => a.AwardedToUserId)
				.Select(g => new UserPointGroup { UserId = g.Key, Points = g.Sum(a => a.Points), Name = Name(store, g.Key) })
				.OrderByDescending(p => p.Points).ThenBy(p => p.Name)
				.Take(number).ToList();
		});

		api.MapPost("UserAwards/Add", (Store store, ClaimsPrincipal user, UserAwardEditModel model) => Save(store, user, model, true));
		api.MapPost("UserAwards/Update", (Store store, ClaimsPrincipal user, UserAwardEditModel model) => Save(store, user, model, false));

		api.MapDelete("UserAwards/Delete", (Store store, ClaimsPrincipal user, string id) =>
		{
			var visible = Awards(store, user);
			store.Set<UserAwardEditModel>().RemoveAll(a => a.Id == id && visible.Contains(a));
			return Results.Ok();
		});
	}

	private static string Name(Store store, string userId) => store.Set<UserEditModel>().FirstOrDefault(u => u.Id == userId)?.Name;

	/// <summary>
	/// The awards of the caller's tenant; a Driver sees only their own unless everyone is asked for (the leaderboard).
	/// </summary>
	private static List<UserAwardEditModel> Awards(Store store, ClaimsPrincipal user, bool everyone = false)
	{
		var driver = !everyone && user.IsDriver();
		return store.Set<UserAwardEditModel>()
			.Where(a => driver ? a.AwardedToUserId == user.UserId() : store.TenantUsers(user).Any(u => u.Id == a.AwardedToUserId)).ToList();
	}

	private static IResult Save(Store store, ClaimsPrincipal user, UserAwardEditModel model, bool add)
	{
		if (Api.Invalid(model) is { } bad) return bad;
		if (!store.TenantUsers(user).Any(u => u.Id == model.AwardedToUserId))
			return Results.ValidationProblem(new Dictionary<string, string[]> { [nameof(model.AwardedToUserId)] = ["The user is not in your tenant."] });
		var awards = store.Set<UserAwardEditModel>();
		var old = add ? null : Awards(store, user).FirstOrDefault(a => a.Id == model.Id);
		if (!add && old == null) return Api.Error("The award was not found.");
		model.Id = add ? Store.NewId() : model.Id;
		model.DateAwardedUtc = old?.DateAwardedUtc ?? DateTime.UtcNow;
		awards.Remove(old);
		awards.Add(model);
		return Api.Id(model.Id);
	}
}
