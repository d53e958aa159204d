// Stand-in for the LorlaNor server: incident reports.
using System.Security.Claims;
using LorlaNor.Shared.Extensions;
using LorlaNor.Shared.Models.Incidents;

namespace LorlaNor.Server.Api;

public static class IncidentsApi
{
	/// <summary>
	/// Who filed report Id, and in which tenant.
	/// </summary>
	public record Filed(string Id, string UserId, string TenantId);

	public static void MapIncidents(this IEndpointRouteBuilder api)
	{
		api.MapPost("Incidents/GetGrid", (Store store, ClaimsPrincipal user, IncidentGridFilterModel filter) =>
			Api.Grid(Visible(store, user)
				.Where(i => Api.Matches(filter?.SearchText, i.DriverName, i.TruckNumber, i.TrailerNumber))
				.OrderByDescending(i => i.IncidentDate)
				.Select(i => new IncidentGridModel { Id = i.Id, IncidentDate = i.IncidentDate, DriverName = i.DriverName, TruckNumber = i.TruckNumber, TrailerNumber = i.TrailerNumber }),
				filter?.DataSourceRequest));

		api.MapGet("Incidents/GetById", (Store store, ClaimsPrincipal user, string id) =>
			Api.Found(Visible(store, user).FirstOrDefault(i => i.Id == id)));

		api.MapPost("Incidents/Add", (Store store, ClaimsPrincipal user, IncidentEditModel model) =>
		{
			if (Api.Invalid(model) is { } bad) return bad;
			model.Id = Store.NewId();
			store.Set<Filed>().Add(new Filed(model.Id, user.UserId(), user.GetTenantId()));
			return Keep(store, model);
		});

		api.MapPost("Incidents/Update", (Store store, ClaimsPrincipal user, IncidentEditModel model) =>
		{
			if (Api.Invalid(model) is { } bad) return bad;
			if (Visible(store, user).FirstOrDefault(i => i.Id == model.Id) is not { } old) return Api.Error("The incident was not found.");
			store.Set<IncidentEditModel>().Remove(old);
			return Keep(store, model);
		});

		api.MapDelete("Incidents/Delete", (Store store, ClaimsPrincipal user, string id) =>
		{
			if (Visible(store, user).FirstOrDefault(i => i.Id == id) is { } incident)
			{
				store.Set<IncidentEditModel>().Remove(incident);
				store.Set<Filed>().RemoveAll(f => f.Id == id);
			}
			return Results.Ok();
		});
	}

	private static IResult Keep(Store store, IncidentEditModel model)
	{
		foreach (var photo in model.IncidentPhotos ?? [])
			photo.Id ??= Store.NewId();
		store.Set<IncidentEditModel>().Add(model);
		return Api.Id(model.Id);
	}

	/// <summary>
	/// The reports of the caller's tenant; a Driver sees only the ones they filed.
	/// </summary>
	private static IEnumerable<IncidentEditModel> Visible(Store store, ClaimsPrincipal user)
	{
		var driver = user.IsDriver();
		var mine = store.Set<Filed>().Where(f => user.InTenant(f.TenantId) && (!driver || f.UserId == user.UserId())).Select(f => f.Id).ToHashSet();
		return store.Set<IncidentEditModel>().Where(i => mine.Contains(i.Id)).ToList();
	}
}
