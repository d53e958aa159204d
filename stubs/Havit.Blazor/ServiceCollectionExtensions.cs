// Stand-in for Havit.Blazor's service registration (not served here): the services behind HxMessenger and HxMessageBoxHost.
using Havit.Blazor.Components.Web.Bootstrap;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.DependencyInjection.Extensions;

namespace Havit.Blazor.Components.Web;

public static class HxServiceCollectionExtensions
{
    /// <summary>The stand-in's components need no further services; kept so Program.cs reads like the real setup.</summary>
    public static IServiceCollection AddHxServices(this IServiceCollection services) => services;

    public static IServiceCollection AddHxMessenger(this IServiceCollection services)
    {
        services.TryAddScoped<IHxMessengerService, HxMessengerService>();
        return services;
    }

    public static IServiceCollection AddHxMessageBoxHost(this IServiceCollection services)
    {
        services.TryAddScoped<IHxMessageBoxService, HxMessageBoxService>();
        return services;
    }
}
