// Stand-in for BlazorGoogleMaps (GoogleMapsComponents, the Google Maps renderer, not served here): the plain value types.
namespace GoogleMapsComponents.Maps;

public class LatLngLiteral
{
    public double Lat { get; set; }
    public double Lng { get; set; }
}

public class LatLngBoundsLiteral
{
    public double North { get; set; }
    public double East { get; set; }
    public double South { get; set; }
    public double West { get; set; }
}

public enum MapTypeId { Roadmap }

public class MapOptions
{
    public int Zoom { get; set; }
    public LatLngLiteral Center { get; set; }
    public MapTypeId MapTypeId { get; set; }
}

public class GoogleMarkerOptions
{
    public LatLngLiteral Position { get; set; }
    public Map Map { get; set; }
    public string Title { get; set; }
}

public class InfoWindowOptions
{
    public string Content { get; set; }
    public LatLngLiteral Position { get; set; }
}

/// <summary>A click on a marker, at the marker's position.</summary>
public class MouseEvent
{
    public LatLngLiteral LatLng { get; set; }

    /// <summary>Stops the event reaching the map; this stand-in has nothing behind the marker to reach.</summary>
    public Task Stop() => Task.CompletedTask;
}
