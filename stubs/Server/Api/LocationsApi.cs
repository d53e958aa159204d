// Stand-in for the LorlaNor server: a location with its notes, directions, photos and contacts, and the geocoding of addresses.
using System.Collections;
using System.IO.Compression;
using System.Security.Claims;
using System.Text.Json;
using GoogleMapsComponents.Maps;
using LorlaNor.Shared.Entities;
using LorlaNor.Shared.Models.Address;
using LorlaNor.Shared.Models.Contacts;
using LorlaNor.Shared.Models.Generic;
using LorlaNor.Shared.Models.LocationPhotos;
using LorlaNor.Shared.Models.Locations;
using LorlaNor.Shared.Models.NoteCategories;
using LorlaNor.Shared.Models.Photos;
using LorlaNor.Shared.Models.Ppes;
using LorlaNor.Shared.Models.Users;

namespace LorlaNor.Server.Api;

public static class LocationsApi
{
	/// <summary>
	/// One kind of a location's children: its pending-change entity, its model, the fields a driver may change, and its list.
	/// </summary>
	record Kind(PendingChangeEntity Entity, Type Type, Type Tracked, Func<LocationEditModel, IList> List);

	static readonly Kind[] Kinds =
	{
		new(PendingChangeEntity.LocationNote, typeof(LocationNoteEditModel), typeof(LocationNoteChangeTrackedFields), l => l.Notes),
		new(PendingChangeEntity.LocationDirection, typeof(LocationDirectionEditModel), typeof(LocationDirectionChangeTrackedFields), l => l.Directions),
		new(PendingChangeEntity.LocationPhoto, typeof(LocationPhotoEditModel), typeof(LocationPhotoChangeTrackedFields), l => l.LocationPhotos),
		new(PendingChangeEntity.Contact, typeof(ContactEditModel), typeof(ContactChangeTrackedFields), l => l.Contacts),
	};

	public static void MapLocations(this IEndpointRouteBuilder api)
	{
		api.MapGet("Locations/GetById", (Store store, ClaimsPrincipal user, string id, string pendingChangeId) =>
		{
			var location = Read(store, id);
			if (location != null)
			{
				PendingChangesApi.Merge(store, user, location, pendingChangeId);
				Join(store, location);
			}
			return Api.Found(location);
		});
		api.MapPost("Locations/Add", (Store store, LocationEditModel model) =>
		{
			if (Api.Invalid(model) is { } bad) return bad;
			var location = Clean(model);
			location.Id = Store.NewId();
			location.DateLastModifiedUtc = DateTime.UtcNow;
			foreach (var kind in Kinds) kind.List(location).Clear();
			store.Set<LocationEditModel>().Add(location);
			return Api.Id(location.Id);
		});
		api.MapPost("Locations/Update", (Store store, ClaimsPrincipal user, LocationEditModel model) =>
		{
			if (Api.Invalid(model) is { } bad) return bad;
			var stored = Stored(store, model.Id);
			if (stored == null) return Api.Error("The location no longer exists.");
			if (!string.IsNullOrEmpty(model.PendingChangeId))
				return PendingChangesApi.Propose(store, user, PendingChangeEntity.Location, PendingChangeType.Update, stored.Id, stored, model, model.PendingChangeId);
			if (user.IsDriver())
			{
				PendingChangesApi.Propose(store, user, PendingChangeEntity.Location, PendingChangeType.Update, stored.Id, stored, model, null);
				return PendingChangesApi.Propose(store, user, PendingChangeEntity.LocationPpe, PendingChangeType.Update, stored.Id, stored, model, null);
			}
			var location = Clean(model);
			foreach (var kind in Kinds) kind.List(location).Clear();
			foreach (var child in Kinds.SelectMany(k => k.List(stored).Cast<object>().Select(c => (k, c)))) child.k.List(location).Add(child.c);
			location.DateLastModifiedUtc = DateTime.UtcNow;
			var locations = store.Set<LocationEditModel>();
			locations[locations.IndexOf(stored)] = location;
			return Api.Id(location.Id);
		});
		api.MapDelete("Locations/Delete", (Store store, ClaimsPrincipal user, string id) =>
		{
			var stored = Stored(store, id);
			if (stored == null) return Api.Error("The location no longer exists.");
			if (user.IsDriver())
				return PendingChangesApi.Propose(store, user, PendingChangeEntity.Location, PendingChangeType.Delete, id, stored, null, null);
			store.Set<LocationEditModel>().Remove(stored);
			return Api.Id(id);
		});

		MapChild<LocationNoteEditModel>(api, "Locations", "Note");
		MapChild<LocationDirectionEditModel>(api, "Locations", "Direction");
		MapChild<LocationPhotoEditModel>(api, "LocationPhotos", "");
		MapChild<ContactEditModel>(api, "Contacts", "");

		api.MapPost("LocationPhotos/GetGrid", (Store store, LocationPhotoGridFilterModel filter) =>
			Api.Grid((Read(store, filter?.LocationId)?.LocationPhotos ?? new()).Select(p => new LocationPhotoGridModel
			{
				Id = p.Id, Url = p.Url, OriginalFileName = p.OriginalFileName, Note = p.Note,
			}), filter?.DataSourceRequest));
		api.MapPost("Contacts/GetGrid", (Store store, ContactGridFilterModel filter) =>
			Api.Grid((Read(store, filter?.LocationId)?.Contacts ?? new())
				.Where(c => (filter.ShowInactive || c.IsActive) && Api.Matches(filter.SearchText, c.FirstName, c.LastName, c.Position, c.Phone, c.Email))
				.Select(c => new ContactGridModel
				{
					Id = c.Id, IsActive = c.IsActive, FirstName = c.FirstName, LastName = c.LastName, Email = c.Email, Position = c.Position, Phone = c.Phone,
				}), filter.DataSourceRequest));
		api.MapPost("LocationPhotos/EmailZip", (Store store, ClaimsPrincipal user, HttpRequest request, PhotoZipModel model) =>
		{
			var files = (model?.PhotoIds ?? new()).Select(id => StoredChild(store, PendingChangeEntity.LocationPhoto, id) as LocationPhotoEditModel)
				.Select(p => store.Set<FileApi.StoredFile>().FirstOrDefault(f => f.File.Id == p?.UploadedFileId))
				.Where(f => f != null).ToList();
			if (files.Count == 0) return Api.Error("Select the photos to send.");
			using var zip = new MemoryStream();
			using (var archive = new ZipArchive(zip, ZipArchiveMode.Create, true))
				foreach (var (file, number) in files.Select((f, i) => (f, i + 1)))
				{
					using var entry = archive.CreateEntry($"{number}-{file.File.OriginalFileName}").Open();
					entry.Write(file.Content);
				}
			var id = Store.NewId();
			var link = new UploadedFile { Id = id, Url = "/api/file/" + id, OriginalFileName = "LocationPhotos.zip", FileSizeInBytes = zip.Length, DateCreatedUtc = DateTime.UtcNow };
			store.Set<FileApi.StoredFile>().Add(new FileApi.StoredFile(link, "application/zip", zip.ToArray()));
			var email = store.Set<UserEditModel>().FirstOrDefault(u => u.Id == user.UserId())?.Email;
			Mail.Send(store, user, $"Your location photos are ready to download: {request.Scheme}://{request.Host}{link.Url}", email);
			return Api.Id(id);
		});

		api.MapGet("Address/SearchAddress", (string address) => Places.Search(address).Select(Geocoded).ToList());
		api.MapPost("Address/AddressesFromLatLong", (LatLngLiteral point) => Places.All
			.Where(p => Math.Abs(p.Latitude - point.Lat) < 0.01 && Math.Abs(p.Longitude - point.Lng) < 0.01)
			.OrderBy(p => Math.Pow(p.Latitude - point.Lat, 2) + Math.Pow(p.Longitude - point.Lng, 2))
			.Select(Geocoded).ToList());
	}

	static AddressLocationModel Geocoded(Place place) =>
		new() { Latitude = place.Latitude, Longitude = place.Longitude, FormattedAddress = place.FormattedAddress };

	/// <summary>
	/// GetXById, AddX, UpdateX and DeleteX of one kind of child. Staff write at once; a driver's writes, and any write
	/// naming a pending change, go to the pending changes.
	/// </summary>
	static void MapChild<T>(IEndpointRouteBuilder api, string controller, string name) where T : class, new()
	{
		var entity = Kinds.First(k => k.Type == typeof(T)).Entity;
		api.MapGet($"{controller}/Get{name}ById", (Store store, ClaimsPrincipal user, string id, string pendingChangeId) =>
		{
			var change = PendingChangesApi.Find(store, user, id, pendingChangeId);
			var stored = StoredChild(store, entity, change?.EntityId ?? id);
			if (stored == null && change == null) return Api.Found(null);
			object item = stored == null ? new T() : Clone(stored);
			if (change != null) PendingChangesApi.Mark(item, change);
			Join(store, item);
			return Api.Found(item);
		});
		api.MapPost($"{controller}/Add{name}", (Store store, ClaimsPrincipal user, T model) => Save(store, user, entity, model, true));
		api.MapPost($"{controller}/Update{name}", (Store store, ClaimsPrincipal user, T model) => Save(store, user, entity, model, false));
		api.MapDelete($"{controller}/Delete{name}", (Store store, ClaimsPrincipal user, string id, bool isPendingChange) =>
		{
			if (isPendingChange)
				return PendingChangesApi.Close(store, user, id) != null ? Api.Id(id) : Api.Error("The change is no longer pending.");
			var location = store.Set<LocationEditModel>().FirstOrDefault(l => KindOf(entity).List(l).Cast<object>().Any(i => IdOf(i) == id));
			if (location == null) return Api.Error("The record no longer exists.");
			var stored = KindOf(entity).List(location).Cast<object>().First(i => IdOf(i) == id);
			if (user.IsDriver())
				return PendingChangesApi.Propose(store, user, entity, PendingChangeType.Delete, location.Id, stored, null, null);
			KindOf(entity).List(location).Remove(stored);
			return Api.Id(id);
		});
		if (name != "")
			api.MapGet($"Locations/Get{name}sByLocation", (Store store, ClaimsPrincipal user, string id) =>
				Api.Found(Read(store, id) is { } location ? Merged(store, user, location, entity) : null));
	}

	static IList Merged(Store store, ClaimsPrincipal user, LocationEditModel location, PendingChangeEntity entity)
	{
		PendingChangesApi.Merge(store, user, location, null);
		Join(store, location);
		return KindOf(entity).List(location);
	}

	static IResult Save(Store store, ClaimsPrincipal user, PendingChangeEntity entity, object model, bool add)
	{
		if (Api.Invalid(model) is { } bad) return bad;
		var location = Stored(store, model.GetType().GetProperty("LocationId").GetValue(model) as string);
		if (location == null) return Api.Error("The location no longer exists.");
		if (model is LocationPhotoEditModel { UploadedFileId: null or "" }) return Api.Error("Select a file to upload.");
		var pendingChangeId = model.GetType().GetProperty("PendingChangeId").GetValue(model) as string;
		var stored = add ? null : StoredChild(store, entity, IdOf(model));
		if (!string.IsNullOrEmpty(pendingChangeId) || user.IsDriver())
			return PendingChangesApi.Propose(store, user, entity, add ? PendingChangeType.Add : PendingChangeType.Update, location.Id, stored, model, pendingChangeId);
		if (!add && stored == null) return Api.Error("The record no longer exists.");
		var item = Clean(model);
		if (add) item.GetType().GetProperty("Id").SetValue(item, Store.NewId());
		Stamp(item);
		var list = KindOf(entity).List(location);
		if (add) list.Add(item);
		else list[list.IndexOf(stored)] = item;
		return Api.Id(IdOf(item));
	}

	/// <summary>
	/// A copy of the stored location with its names joined in, nothing pending; null when there is none.
	/// </summary>
	public static LocationEditModel Read(Store store, string id)
	{
		var location = Stored(store, id);
		if (location == null) return null;
		location = Clone(location);
		Join(store, location);
		return location;
	}

	public static LocationEditModel Stored(Store store, string id) => id == null ? null : store.Set<LocationEditModel>().FirstOrDefault(l => l.Id == id);

	static object StoredChild(Store store, PendingChangeEntity entity, string id) =>
		id == null ? null : store.Set<LocationEditModel>().SelectMany(l => KindOf(entity).List(l).Cast<object>()).FirstOrDefault(i => IdOf(i) == id);

	static Kind KindOf(PendingChangeEntity entity) => Kinds.First(k => k.Entity == entity);
	public static IList Children(LocationEditModel location, PendingChangeEntity entity) => KindOf(entity).List(location);
	public static Type ChildType(PendingChangeEntity entity) => KindOf(entity).Type;
	public static Type TrackedType(PendingChangeEntity entity) => KindOf(entity).Tracked;
	static string IdOf(object item) => item.GetType().GetProperty("Id").GetValue(item) as string;

	/// <summary>
	/// Fills in what a record shows but does not keep: PPE names, note category names, the photo's file.
	/// </summary>
	public static void Join(Store store, object item)
	{
		switch (item)
		{
			case LocationEditModel location:
				location.PPESelections ??= new();
				location.PPEs = store.Set<PpeEditModel>().Where(p => location.PPESelections.Contains(p.Id))
					.Select(p => new DropdownItem { Value = p.Id, Name = p.Name }).ToList();
				foreach (var child in Kinds.SelectMany(k => k.List(location).Cast<object>()))
					Join(store, child);
				break;
			case LocationNoteEditModel note:
				note.NoteCategoryName = store.Set<NoteCategoryEditModel>().FirstOrDefault(c => c.Id == note.NoteCategoryId)?.Name;
				break;
			case LocationPhotoEditModel photo when store.Set<FileApi.StoredFile>().FirstOrDefault(f => f.File.Id == photo.UploadedFileId) is { } file:
				photo.Url = file.File.Url;
				photo.OriginalFileName = file.File.OriginalFileName;
				photo.FileSize = file.File.FileSizeInBytes;
				photo.DateCreatedUtc ??= file.File.DateCreatedUtc;
				break;
		}
	}

	/// <summary>
	/// Dates a record as changed now (a direction keeps the date it was first written).
	/// </summary>
	public static void Stamp(object item)
	{
		item.GetType().GetProperty("DateLastModifiedUtc")?.SetValue(item, DateTime.UtcNow);
		if (item is LocationDirectionEditModel { DateCreatedUtc.Ticks: 0 } direction) direction.DateCreatedUtc = DateTime.UtcNow;
	}

	static T Clone<T>(T item) => (T)JsonSerializer.Deserialize(JsonSerializer.Serialize(item, item.GetType()), item.GetType());

	/// <summary>
	/// A copy to keep: without the pending marks a view puts on what it sends back.
	/// </summary>
	static T Clean<T>(T model)
	{
		var item = Clone(model);
		foreach (var (name, value) in new (string, object)[] { ("HasPendingChange", false), ("HasPPEPendingChange", false), ("ChangeType", null), ("PendingChangeId", null) })
			item.GetType().GetProperty(name)?.SetValue(item, value);
		return item;
	}
}
