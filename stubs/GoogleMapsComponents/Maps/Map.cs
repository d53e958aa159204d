// Stand-in for BlazorGoogleMaps (GoogleMapsComponents, the Google Maps renderer, not served here): the map's view and markers, kept in memory.
namespace GoogleMapsComponents.Maps;

public class Map
{
    // The div's width is not known without JS; a ~1000px-wide map is assumed. Web-mercator: the
    // whole world is 256 * 2^zoom pixels wide.
    private const double WidthPx = 1000, TilePx = 256;

    private readonly Dictionary<string, List<Action>> _listeners = new();
    private readonly List<Marker> _markers = new();
    private readonly double _heightPx;

    internal LatLngLiteral Center { get; private set; }
    internal int Zoom { get; private set; }
    internal IReadOnlyList<Marker> Markers => _markers;
    /// <summary>Set by the GoogleMap component: re-renders it when markers or the view change.</summary>
    internal Action Changed { get; set; }

    internal Map(MapOptions options, double heightPx)
    {
        Center = Copy(options?.Center ?? new LatLngLiteral());
        Zoom = options?.Zoom ?? 0;
        _heightPx = heightPx;
    }

    public Task AddListener(string eventName, Action handler)
    {
        if (!_listeners.TryGetValue(eventName, out var list)) _listeners[eventName] = list = new();
        list.Add(handler);
        return Task.CompletedTask;
    }

    internal void Raise(string eventName)
    {
        if (_listeners.TryGetValue(eventName, out var list))
            foreach (var handler in list.ToList()) handler();
    }

    public Task<LatLngLiteral> GetCenter() => Task.FromResult(Copy(Center));

    public Task<int> GetZoom() => Task.FromResult(Zoom);

    public Task SetCenter(LatLngLiteral center)
    {
        Center = Copy(center);
        ViewChanged();
        return Task.CompletedTask;
    }

    public Task SetZoom(int zoom)
    {
        Zoom = zoom;
        ViewChanged();
        return Task.CompletedTask;
    }

    /// <summary>The view's edges: longitude linear in pixels, latitude through the mercator projection.</summary>
    public Task<LatLngBoundsLiteral> GetBounds()
    {
        var worldPx = TilePx * Math.Pow(2, Zoom);
        var halfLng = 360 * WidthPx / worldPx / 2;
        var halfY = _heightPx / 2 * 2 * Math.PI / worldPx;
        var y = Math.Log(Math.Tan(Math.PI / 4 + Center.Lat * Math.PI / 360));
        return Task.FromResult(new LatLngBoundsLiteral
        {
            North = Latitude(y + halfY),
            South = Latitude(y - halfY),
            East = Math.Min(180, Center.Lng + halfLng),
            West = Math.Max(-180, Center.Lng - halfLng),
        });
    }

    private static double Latitude(double mercatorY) => (2 * Math.Atan(Math.Exp(mercatorY)) - Math.PI / 2) * 180 / Math.PI;

    private static LatLngLiteral Copy(LatLngLiteral p) => new() { Lat = p.Lat, Lng = p.Lng };

    private void ViewChanged()
    {
        Changed?.Invoke();
        Raise("idle");
    }

    internal void Add(Marker marker)
    {
        _markers.Add(marker);
        Changed?.Invoke();
    }

    internal void Remove(Marker marker)
    {
        _markers.Remove(marker);
        Changed?.Invoke();
    }
}
