// Stand-in for the LorlaNor server: the locations grid, its map bounds and distance, and the CSV import.
using System.Net;
using System.Text;
using LorlaNor.Shared.Constants.Generic;
using LorlaNor.Shared.Models.Contacts;
using LorlaNor.Shared.Models.Locations;

namespace LorlaNor.Server.Api;

public static class LocationListApi
{
	private const int Columns = 13;

	public static void MapLocationList(this IEndpointRouteBuilder api)
	{
		api.MapPost("Locations/GetGrid", (Store store, LocationGridFilterModel filter) => Api.Grid(store.Set<LocationEditModel>()
			.Where(l => filter.ShowInactive || l.IsActive)
			.Where(l => InBounds(l, filter))
			.Select(l => new LocationGridModel
			{
				Id = l.Id,
				Name = l.Name,
				FullAddress = string.Join(", ", new[] { l.Address, l.Address2, l.City, $"{l.State} {l.Zip}".Trim() }.Where(p => !string.IsNullOrWhiteSpace(p))),
				Distance = Miles(filter.Lat, filter.Long, l.Latitude, l.Longitude),
				Latitude = l.Latitude,
				Longitude = l.Longitude,
			})
			.Where(g => Api.Matches(filter.SearchText, g.Name, g.FullAddress))
			.OrderBy(g => g.Name), filter.DataSourceRequest));

		api.MapPost("locations/ImportCsv", async (Store store, IFormFile file) =>
		{
			if (file == null || file.Length == 0)
				return Results.Text("No file was sent.", statusCode: 400);
			using var reader = new StreamReader(file.OpenReadStream());
			var rows = Parse(await reader.ReadToEndAsync());
			if (rows.Count == 0)
				return Results.Text("The file holds no rows.", statusCode: 400);
			var locations = new List<LocationEditModel>();
			for (var i = 0; i < rows.Count; i++)
			{
				if (ToLocation(rows[i], out var location) is { } error)
					return Results.Text($"Row {i + 1}: {error}", statusCode: 400);
				locations.Add(location);
			}
			store.Set<LocationEditModel>().AddRange(locations);
			return Results.Text($"{locations.Count} locations imported.");
		}).DisableAntiforgery();
	}

	/// <summary>With no bounds every location passes; with bounds only one with coordinates inside them.</summary>
	private static bool InBounds(LocationEditModel l, LocationGridFilterModel f)
	{
		if (f.North == null || f.South == null || f.East == null || f.West == null) return true;
		if (l.Latitude == null || l.Longitude == null) return false;
		double lat = (double)l.Latitude, lng = (double)l.Longitude;
		// A view across the antimeridian has its west edge east of its east edge.
		var lngInside = f.West <= f.East ? lng >= f.West && lng <= f.East : lng >= f.West || lng <= f.East;
		return lat >= f.South && lat <= f.North && lngInside;
	}

	/// <summary>The great-circle (haversine) distance in miles, or null when either end has no coordinates.</summary>
	private static double? Miles(double? lat1, double? lng1, decimal? lat2, decimal? lng2)
	{
		if (lat1 == null || lng1 == null || lat2 == null || lng2 == null) return null;
		static double Rad(double degrees) => degrees * Math.PI / 180;
		var dLat = Rad((double)lat2 - lat1.Value);
		var dLng = Rad((double)lng2 - lng1.Value);
		var a = Math.Pow(Math.Sin(dLat / 2), 2) + Math.Cos(Rad(lat1.Value)) * Math.Cos(Rad((double)lat2)) * Math.Pow(Math.Sin(dLng / 2), 2);
		return 2 * 3958.8 * Math.Asin(Math.Sqrt(a));
	}

	/// <summary>
	/// One row's columns: ID Number, Name, Address, City, State, Zip, Primary Phone, Type, Alt ID Number, Contact,
	/// Country, Notes, Directions. The location has no place for the ID numbers and the type, so they are not kept.
	/// Returns what is wrong with the row, or null.
	/// </summary>
	private static string ToLocation(List<string> row, out LocationEditModel location)
	{
		location = null;
		if (row.Count != Columns) return $"expected {Columns} columns but found {row.Count}.";
		var c = row.Select(v => v.Trim()).ToList();
		if (c[1].Length == 0) return "the Name (column 2) is empty.";
		var country = CountryOf(c[10]);
		if (c[10].Length > 0 && country == null) return $"the Country (column 11) \"{c[10]}\" is not US or Canada.";
		var place = Places.Search($"{c[2]} {c[3]} {c[4]}, {c[5]}").FirstOrDefault();
		var id = Store.NewId();
		var now = DateTime.UtcNow;
		location = new LocationEditModel
		{
			Id = id, Name = c[1], Address = c[2], City = c[3], State = c[4], Zip = c[5], Phone = c[6], DateLastModifiedUtc = now,
			Country = country ?? (place == null ? null : Enum.Parse<Country>(place.Country)),
			Latitude = (decimal?)place?.Latitude, Longitude = (decimal?)place?.Longitude,
		};
		if (c[9].Length > 0)
		{
			var name = c[9].Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
			location.Contacts.Add(new ContactEditModel { Id = Store.NewId(), LocationId = id, FirstName = name[0], LastName = name.ElementAtOrDefault(1), DateLastModifiedUtc = now });
		}
		if (c[11].Length > 0)
			location.Notes.Add(new LocationNoteEditModel { Id = Store.NewId(), LocationId = id, Note = WebUtility.HtmlEncode(c[11]), DateLastModifiedUtc = now });
		if (c[12].Length > 0)
			location.Directions.Add(new LocationDirectionEditModel { Id = Store.NewId(), LocationId = id, Title = "Directions", Direction = WebUtility.HtmlEncode(c[12]), DateCreatedUtc = now });
		return null;
	}

	private static Country? CountryOf(string value) => value.ToUpperInvariant() switch
	{
		"US" or "USA" or "UNITED STATES" => Country.US,
		"CA" or "CAN" or "CANADA" => Country.CA,
		_ => null,
	};

	/// <summary>Comma-separated rows; a field in double quotes may hold commas, line breaks and doubled quotes. Blank lines are skipped.</summary>
	private static List<List<string>> Parse(string text)
	{
		var rows = new List<List<string>>();
		var row = new List<string>();
		var field = new StringBuilder();
		var quoted = false;
		void EndRow()
		{
			row.Add(field.ToString());
			field.Clear();
			if (row.Count > 1 || row[0].Trim().Length > 0) rows.Add(row);
			row = new List<string>();
		}
		for (var i = 0; i < text.Length; i++)
		{
			var ch = text[i];
			if (quoted)
			{
				if (ch != '"') field.Append(ch);
				else if (i + 1 < text.Length && text[i + 1] == '"') field.Append(text[++i]);
				else quoted = false;
			}
			else if (ch == '"') quoted = true;
			else if (ch == ',') { row.Add(field.ToString()); field.Clear(); }
			else if (ch == '\n') EndRow();
			else if (ch != '\r') field.Append(ch);
		}
		EndRow();
		return rows;
	}
}
