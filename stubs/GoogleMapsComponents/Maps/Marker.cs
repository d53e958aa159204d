// Stand-in for BlazorGoogleMaps (GoogleMapsComponents, the Google Maps renderer, not served here): a marker on a map.
using Microsoft.JSInterop;

namespace GoogleMapsComponents.Maps;

public class Marker
{
    private readonly List<(string Event, Func<object, Task> Handler)> _listeners = new();

    internal Map Map { get; private set; }
    internal LatLngLiteral Position { get; private set; }
    internal string Title { get; private set; }
    internal InfoWindow OpenWindow { get; set; }

    /// <summary>Creates the marker and puts it on options.Map. No JS: the map is drawn by the GoogleMap component.</summary>
    public static async Task<Marker> CreateAsync(IJSRuntime jsRuntime, GoogleMarkerOptions options)
    {
        var marker = new Marker { Position = options.Position, Title = options.Title };
        await marker.SetMap(options.Map);
        return marker;
    }

    /// <summary>Moves the marker to map; null takes it off its map (and closes its info window).</summary>
    public Task SetMap(Map map)
    {
        if (map == Map) return Task.CompletedTask;
        OpenWindow = null;
        Map?.Remove(this);
        Map = map;
        map?.Add(this);
        return Task.CompletedTask;
    }

    public Task AddListener<T>(string eventName, Func<T, Task> handler)
    {
        _listeners.Add((eventName, e => handler((T)e)));
        return Task.CompletedTask;
    }

    public Task<string> GetTitle() => Task.FromResult(Title);

    /// <summary>Raised by the GoogleMap component when the marker's title is clicked.</summary>
    internal async Task Click()
    {
        var e = new MouseEvent { LatLng = new LatLngLiteral { Lat = Position.Lat, Lng = Position.Lng } };
        foreach (var (name, handler) in _listeners.ToList())
            if (name == "click") await handler(e);
    }
}
