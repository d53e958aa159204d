// Stand-in for Blazor.Geolocation (the browser's geolocation device, not served here): the position comes from configuration.
using System.Globalization;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;

namespace Blazor.Geolocation;

public class GeolocationCoordinates
{
    public double Latitude { get; set; }
    public double Longitude { get; set; }
}

public class GeolocationPosition
{
    public GeolocationCoordinates Coords { get; set; }
}

public interface IGeolocationService
{
    /// <summary>Calls onSuccess with the device's position; never calls it when there is none.</summary>
    void GetCurrentPosition(Action<GeolocationPosition> onSuccess);
}

/// <summary>Reads the position from the settings Geolocation:Latitude and Geolocation:Longitude.</summary>
public class ConfigurationGeolocationService(IConfiguration configuration) : IGeolocationService
{
    public void GetCurrentPosition(Action<GeolocationPosition> onSuccess)
    {
        if (double.TryParse(configuration["Geolocation:Latitude"], NumberStyles.Float, CultureInfo.InvariantCulture, out var lat)
            && double.TryParse(configuration["Geolocation:Longitude"], NumberStyles.Float, CultureInfo.InvariantCulture, out var lng))
        {
            onSuccess(new GeolocationPosition { Coords = new GeolocationCoordinates { Latitude = lat, Longitude = lng } });
        }
    }
}

public static class GeolocationServiceCollectionExtensions
{
    public static IServiceCollection AddGeolocationServices(this IServiceCollection services) =>
        services.AddSingleton<IGeolocationService, ConfigurationGeolocationService>();
}
