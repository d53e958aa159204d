/*
 * Pairs a Google Maps marker with a settable string identifier.
 */
namespace LorlaNor.Client.Pages.Locations;

using GoogleMapsComponents.Maps;

public class MarkerExtra
{
    public string Id { get; set; }
    public Marker Marker { get; set; }
}
