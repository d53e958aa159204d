namespace LorlaNor.Shared.Models.Locations;

public class LocationGridModel
{
	public string Id { get; set; }
	public string Name { get; set; }
	public string FullAddress { get; set; }
	public double? Distance { get; set; }
	public decimal? Latitude { get; set; }
	public decimal? Longitude { get; set; }
}
