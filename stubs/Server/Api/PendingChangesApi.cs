// Stand-in for the LorlaNor server: drivers' pending changes and their approval.
using System.Collections;
using System.Security.Claims;
using System.Text.Json;
using System.Text.Json.Nodes;
using LorlaNor.Shared.Entities;
using LorlaNor.Shared.Extensions;
using LorlaNor.Shared.Models.Contacts;
using LorlaNor.Shared.Models.LocationPhotos;
using LorlaNor.Shared.Models.Generic;
using LorlaNor.Shared.Models.Locations;
using LorlaNor.Shared.Models.PendingChanges;
using LorlaNor.Shared.Models.UserAwards;
using LorlaNor.Shared.Models.Users;
using Microsoft.AspNetCore.Mvc;

namespace LorlaNor.Server.Api;

/// <summary>
/// A driver's proposed change to a location or one of its children. JsonChange holds the tracked fields: all of them for
/// an Add, the changed ones for an Update, none for a Delete.
/// </summary>
public class PendingChange
{
	public string Id { get; set; }
	public string TenantId { get; set; }
	public string DriverId { get; set; }
	public string LocationId { get; set; }
	public string EntityId { get; set; }
	public PendingChangeEntity Entity { get; set; }
	public PendingChangeType ChangeType { get; set; }
	public DateTime DateCreatedUtc { get; set; }
	public string JsonChange { get; set; } = "{}";
}

public static class PendingChangesApi
{
	static readonly string[] LocationFields = { "Name", "Phone", "Address", "Address2", "City", "State", "Zip", "Country", "PpeNote" };

	public static void MapPendingChanges(this IEndpointRouteBuilder api)
	{
		var admin = api.MapGroup("PendingChanges").RequireAuthorization("Tenant Admin");
		admin.MapPost("Get", (Store store, ClaimsPrincipal user, PendingChangesFilterModel filter) => Results.Json(store.Set<PendingChange>()
			.Where(c => user.InTenant(c.TenantId)
				&& (string.IsNullOrEmpty(filter?.DriverId) || c.DriverId == filter.DriverId)
				&& (string.IsNullOrEmpty(filter?.LocationId) || c.LocationId == filter.LocationId)
				&& (filter?.CreateDateOnlyUtc == null || c.DateCreatedUtc.Date == filter.CreateDateOnlyUtc.Value.Date))
			.OrderBy(c => c.DateCreatedUtc)
			.Select(c => Describe(store, c))
			.Where(c => c.ExistingLocationData != null)
			.ToList()));
		admin.MapPost("Reject", (Store store, ClaimsPrincipal user, [FromBody] string id) =>
			Close(store, user, id) is { } change ? Api.Id(change.Id) : Api.Error("The change is no longer pending."));
		admin.MapDelete("Delete", (Store store, ClaimsPrincipal user, string id) =>
			Close(store, user, id) is { } change ? Api.Id(change.Id) : Api.Error("The change is no longer pending."));
		admin.MapPost("Approve", (Store store, ClaimsPrincipal user, ApprovePendingChangeModel model) =>
		{
			if (Api.Invalid(model) is { } bad) return bad;
			if (!int.TryParse(model.Points, out var points)) return Api.Error("Choose the points to award.");
			var change = store.Set<PendingChange>().FirstOrDefault(c => c.Id == model.Id && user.InTenant(c.TenantId));
			if (change == null) return Api.Error("The change is no longer pending.");
			if (Apply(store, change) is { } error) return Api.Error(error);
			store.Set<PendingChange>().Remove(change);
			store.Set<UserAwardEditModel>().Add(new UserAwardEditModel
			{
				Id = Store.NewId(), AwardedToUserId = change.DriverId, Points = points, LocationId = change.LocationId, DateAwardedUtc = DateTime.UtcNow,
			});
			return Api.Id(change.Id);
		});
	}

	/// <summary>
	/// Saves an edit as a pending change instead of applying it: the change named by pendingChangeId (an admin's or a
	/// driver's "Edit Change"), else the driver's open change on the same record, else a new one. An Update that no
	/// longer differs from the record withdraws the change. Answers with the id the client reloads by.
	/// </summary>
	public static IResult Propose(Store store, ClaimsPrincipal user, PendingChangeEntity entity, PendingChangeType type,
		string locationId, object stored, object proposed, string pendingChangeId)
	{
		var entityId = stored == null ? null : Prop(stored, "Id") as string;
		var changes = store.Set<PendingChange>();
		var change = !string.IsNullOrEmpty(pendingChangeId)
			? changes.FirstOrDefault(c => c.Id == pendingChangeId && Mine(c, user))
			: entityId == null ? null : changes.FirstOrDefault(c => c.DriverId == user.UserId() && c.Entity == entity && c.EntityId == entityId);
		if (change == null && !string.IsNullOrEmpty(pendingChangeId))
			return Api.Error("The change is no longer pending.");
		if (change == null)
			changes.Add(change = new PendingChange
			{
				Id = Store.NewId(), TenantId = user.GetTenantId(), DriverId = user.UserId(), LocationId = locationId,
				EntityId = entityId, Entity = entity, ChangeType = type, DateCreatedUtc = DateTime.UtcNow,
			});
		else if (type == PendingChangeType.Delete)
			change.ChangeType = type;
		var json = change.ChangeType == PendingChangeType.Delete ? new JsonObject() : Fields(change.Entity, proposed);
		if (change.ChangeType == PendingChangeType.Update)
		{
			var before = stored == null ? new JsonObject() : Fields(change.Entity, stored);
			foreach (var name in before.Select(f => f.Key).Where(name => JsonNode.DeepEquals(before[name], json[name])).ToList())
				json.Remove(name);
			if (json.Count == 0)
				changes.Remove(change);
		}
		change.JsonChange = json.ToJsonString();
		return Api.Id(change.EntityId ?? change.Id);
	}

	/// <summary>
	/// Deletes a pending change by its id: the driver who made it withdraws it, or staff of its tenant close it.
	/// </summary>
	public static PendingChange Close(Store store, ClaimsPrincipal user, string id)
	{
		var change = store.Set<PendingChange>().FirstOrDefault(c => c.Id == id && Mine(c, user));
		if (change != null) store.Set<PendingChange>().Remove(change);
		return change;
	}

	/// <summary>
	/// A change the caller may edit or close: the driver's own, or any of the tenant's for staff.
	/// </summary>
	static bool Mine(PendingChange change, ClaimsPrincipal user) =>
		change.DriverId == user.UserId() || (!user.IsDriver() && user.InTenant(change.TenantId));

	/// <summary>
	/// The open change with this id, or else the caller's own open change on the record with this id.
	/// </summary>
	public static PendingChange Find(Store store, ClaimsPrincipal user, string id, string pendingChangeId)
	{
		var changes = store.Set<PendingChange>();
		return !string.IsNullOrEmpty(pendingChangeId)
			? changes.FirstOrDefault(c => c.Id == pendingChangeId && Mine(c, user))
			: changes.FirstOrDefault(c => c.Id == id && c.DriverId == user.UserId())
				?? changes.FirstOrDefault(c => c.EntityId == id && c.DriverId == user.UserId() && c.Entity != PendingChangeEntity.LocationPpe);
	}

	/// <summary>
	/// The caller's open changes laid over a copy of the location (GetById), marked as pending; or only the one change
	/// named by pendingChangeId.
	/// </summary>
	public static void Merge(Store store, ClaimsPrincipal user, LocationEditModel location, string pendingChangeId)
	{
		var changes = !string.IsNullOrEmpty(pendingChangeId)
			? store.Set<PendingChange>().Where(c => c.Id == pendingChangeId && c.LocationId == location.Id)
			: store.Set<PendingChange>().Where(c => c.LocationId == location.Id && c.DriverId == user.UserId());
		foreach (var change in changes.OrderBy(c => c.DateCreatedUtc))
		{
			if (change.Entity is PendingChangeEntity.Location or PendingChangeEntity.LocationPpe)
			{
				Overlay(location, change.JsonChange);
				if (change.Entity == PendingChangeEntity.Location) location.HasPendingChange = true;
				else location.HasPPEPendingChange = true;
				continue;
			}
			var list = LocationsApi.Children(location, change.Entity);
			var item = change.ChangeType == PendingChangeType.Add ? Add(list, Activator.CreateInstance(LocationsApi.ChildType(change.Entity)))
				: list.Cast<object>().FirstOrDefault(i => Prop(i, "Id") as string == change.EntityId);
			if (item != null) Mark(item, change);
		}
	}

	/// <summary>
	/// Lays a change over a record: its fields, and the pending marks the views show.
	/// </summary>
	public static void Mark(object item, PendingChange change)
	{
		Overlay(item, change.JsonChange);
		foreach (var (name, value) in new (string, object)[] { ("HasPendingChange", true), ("ChangeType", change.ChangeType), ("PendingChangeId", change.Id), ("LocationId", change.LocationId) })
			item.GetType().GetProperty(name)?.SetValue(item, value);
	}

	static object Add(IList list, object item)
	{
		list.Add(item);
		return item;
	}

	/// <summary>
	/// The dashboard's card: the location as it stands and the proposed record (for a Delete, the record to go).
	/// </summary>
	static PendingChangesEditModel Describe(Store store, PendingChange change)
	{
		var existing = LocationsApi.Read(store, change.LocationId);
		var model = new PendingChangesEditModel
		{
			Id = change.Id, DriverId = change.DriverId, DriverName = store.Set<UserEditModel>().FirstOrDefault(u => u.Id == change.DriverId)?.Name,
			DateCreatedUtc = change.DateCreatedUtc, Entity = change.Entity, ChangeType = change.ChangeType, EntityId = change.EntityId,
			JsonChange = change.JsonChange, ExistingLocationData = existing,
		};
		if (existing == null) return model;
		var proposed = LocationsApi.Read(store, change.LocationId);
		if (change.Entity is PendingChangeEntity.Location or PendingChangeEntity.LocationPpe)
		{
			Overlay(proposed, change.JsonChange);
			LocationsApi.Join(store, proposed);
			model.Location = proposed;
			model.LocationPpe = proposed.PPEs;
			return model;
		}
		var list = LocationsApi.Children(proposed, change.Entity);
		var item = change.ChangeType == PendingChangeType.Add ? Activator.CreateInstance(LocationsApi.ChildType(change.Entity))
			: list.Cast<object>().FirstOrDefault(i => Prop(i, "Id") as string == change.EntityId);
		if (item == null) return model;
		Mark(item, change);
		LocationsApi.Join(store, item);
		model.LocationNote = item as LocationNoteEditModel;
		model.LocationDirection = item as LocationDirectionEditModel;
		model.LocationPhoto = item as LocationPhotoEditModel;
		model.Contact = item as ContactEditModel;
		return model;
	}

	/// <summary>
	/// Makes the change on the stored location; a message when what it changes is gone.
	/// </summary>
	static string Apply(Store store, PendingChange change)
	{
		var location = LocationsApi.Stored(store, change.LocationId);
		if (location == null) return "The location no longer exists.";
		location.DateLastModifiedUtc = DateTime.UtcNow;
		if (change.Entity is PendingChangeEntity.Location or PendingChangeEntity.LocationPpe)
		{
			if (change.ChangeType == PendingChangeType.Delete) store.Set<LocationEditModel>().Remove(location);
			else Overlay(location, change.JsonChange);
			return null;
		}
		var list = LocationsApi.Children(location, change.Entity);
		var item = change.ChangeType == PendingChangeType.Add ? Activator.CreateInstance(LocationsApi.ChildType(change.Entity))
			: list.Cast<object>().FirstOrDefault(i => Prop(i, "Id") as string == change.EntityId);
		if (item == null) return "The record no longer exists.";
		if (change.ChangeType == PendingChangeType.Delete)
		{
			list.Remove(item);
			return null;
		}
		Overlay(item, change.JsonChange);
		if (change.ChangeType == PendingChangeType.Add)
		{
			item.GetType().GetProperty("Id").SetValue(item, Store.NewId());
			item.GetType().GetProperty("LocationId").SetValue(item, change.LocationId);
			list.Add(item);
		}
		LocationsApi.Stamp(item);
		return null;
	}

	/// <summary>
	/// The tracked fields of a record as JSON (PascalCase, as the dashboard reads them); empty text counts as none.
	/// </summary>
	static JsonObject Fields(PendingChangeEntity entity, object model)
	{
		var names = entity switch
		{
			PendingChangeEntity.Location => LocationFields,
			PendingChangeEntity.LocationPpe => new[] { nameof(LocationEditModel.PPESelections) },
			_ => LocationsApi.TrackedType(entity).GetProperties().Select(p => p.Name).ToArray(),
		};
		var json = new JsonObject();
		foreach (var property in names.Select(name => model.GetType().GetProperty(name)))
		{
			var value = property.GetValue(model);
			json[property.Name] = value switch
			{
				"" => null,
				List<string> list => JsonSerializer.SerializeToNode(list.Order().ToList()),
				_ => JsonSerializer.SerializeToNode(value, property.PropertyType),
			};
		}
		return json;
	}

	public static void Overlay(object target, string json)
	{
		foreach (var (name, node) in JsonNode.Parse(json)!.AsObject())
			if (target.GetType().GetProperty(name) is { } property)
				property.SetValue(target, node.Deserialize(property.PropertyType));
	}

	static object Prop(object item, string name) => item.GetType().GetProperty(name)?.GetValue(item);
}
