// Stand-in for BlazorGoogleMaps (GoogleMapsComponents, the Google Maps renderer, not served here): an info window shown beside its marker.
using Microsoft.JSInterop;

namespace GoogleMapsComponents.Maps;

public class InfoWindow
{
    private Marker _anchor;

    internal string Content { get; private set; }

    public static Task<InfoWindow> CreateAsync(IJSRuntime jsRuntime, InfoWindowOptions options) =>
        Task.FromResult(new InfoWindow { Content = options.Content });

    /// <summary>Shows the window beside marker on map, moving it from wherever it was open.</summary>
    public Task Open(Map map, Marker marker)
    {
        if (_anchor?.OpenWindow == this) _anchor.OpenWindow = null;
        _anchor = marker;
        marker.OpenWindow = this;
        map.Changed?.Invoke();
        return Task.CompletedTask;
    }
}
