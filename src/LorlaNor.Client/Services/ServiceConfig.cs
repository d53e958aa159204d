using LorlaNor.Shared.Config.Settings;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using Mindscape.Raygun4Net;
using Scrutor;

namespace LorlaNor.Client.Services
{
    public static class ServiceConfig
    {
        public static IServiceCollection SetupComponentServices(this IServiceCollection services)
        {
            // Registered as a singleton so every subscriber shares one UnhandledExceptionThrown
            // event.
            services.AddSingleton<IUnhandledExceptionSender, UnhandledExceptionSender>();

            // Every class in the Services namespace of this assembly is registered as itself with
            // scoped lifetime; classes in sub-namespaces such as Services.Api are matched too.
            services.Scan(scan => scan
                .FromCallingAssembly()
                .AddClasses(classes => classes.InNamespaces("LorlaNor.Client.Services"))
                .AsSelf()
                .WithScopedLifetime());

            return services;
        }

        public static ILoggingBuilder SetupComponentLogging(this ILoggingBuilder logging, ClientAppSettings settings)
        {
            // Every logger this provider creates reports exceptions to Raygun using the settings
            // passed in here.
            logging.AddProvider(new UnhandledExceptionProvider(settings));

            return logging;
        }
    }
}
