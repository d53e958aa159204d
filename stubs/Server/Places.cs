// Stand-in for the geocoding service behind the LorlaNor server (not served here): a small table of places, shipped in places.json.
using System.Text.Json;
using System.Text.RegularExpressions;

namespace LorlaNor.Server;

public record Place(string Street, string City, string State, string Zip, string Country, double Latitude, double Longitude)
{
	public string FormattedAddress => $"{Street}, {City}, {State} {Zip}, {Country}";
}

public static class Places
{
	public static readonly IReadOnlyList<Place> All = JsonSerializer.Deserialize<List<Place>>(
		typeof(Places).Assembly.GetManifestResourceStream("LorlaNor.Server.places.json")!, JsonSerializerOptions.Web);

	/// <summary>
	/// The places an address names, best first: its zip or postal code, or its city and state together, must be in the
	/// text; the street counts only on top of those. An address the table does not know gives an empty list.
	/// </summary>
	public static List<Place> Search(string address)
	{
		var text = Words(address);
		bool Has(string part) => !string.IsNullOrWhiteSpace(part) && text.Contains(Words(part));
		return All
			.Select(p => (Place: p, Score: (Has(p.Zip) || Has(p.Zip.Replace(" ", "")) ? 4 : 0) + (Has(p.City) && Has(p.State) ? 2 : 0)))
			.Where(m => m.Score > 0)
			.Select(m => (m.Place, Score: m.Score + (Has(m.Place.Street) ? 1 : 0)))
			.OrderByDescending(m => m.Score)
			.Select(m => m.Place)
			.ToList();
	}

	/// <summary>Lower case words between single spaces, with a space at each end, so a match is whole words.</summary>
	private static string Words(string text) => " " + Regex.Replace((text ?? "").ToLowerInvariant(), "[^a-z0-9]+", " ").Trim() + " ";
}
