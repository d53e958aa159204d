/*
 * Holds a latitude and longitude pair with an optional formatted address string.
 */
namespace LorlaNor.Shared.Models.Address;
public class AddressLocationModel
{
    public double Latitude { get; set; }
    public double Longitude { get; set; }
    public string? FormattedAddress { get; set; }
}
