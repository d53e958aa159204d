/*
 * Plugs into logging so that any log entry carrying an exception is sent to Raygun with the
 * configured API key. Entries without an exception are dropped, and scopes do nothing.
 */
using LorlaNor.Shared.Config.Settings;
using LorlaNor.Shared.Models.Generic;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.Extensions.Logging;
using Mindscape.Raygun4Net;
using System.Net.Http.Json;
using System.Web;

namespace LorlaNor.Client.Services
{
    public class UnhandledExceptionProvider : ILoggerProvider
    {
        private ClientAppSettings Settings {  get; }
        
        public UnhandledExceptionProvider(ClientAppSettings settings)
        {
            Settings = settings;
        }

        /// <summary>
        /// categoryName is ignored, and every call makes a new logger and with it a new
        /// RaygunClient.
        /// </summary>
        public ILogger CreateLogger(string categoryName)
        {
            return new UnhandledExceptionLogger(Settings);
        }

        public void Dispose()
        {
        }
        public class UnhandledExceptionLogger : ILogger
        {
            private RaygunClient Raygun {  get; }
            public UnhandledExceptionLogger(ClientAppSettings settings)
            {

                Raygun = new RaygunClient(settings.RaygunSettings.ApiKey);
            }

            /// <summary>
            /// This logger does no level filtering of its own; the exception check in Log decides
            /// what is sent.
            /// </summary>
            public bool IsEnabled(LogLevel logLevel) => true;

            public void Log<TState>(LogLevel logLevel,
                EventId eventId, TState state, Exception exception,
                Func<TState, Exception, string> formatter)
            {
                // Level, event id, state and formatter are ignored and only the exception is sent;
                // SendInBackground lets Log return without waiting for the upload.
                if (exception != null)
                {
                    Raygun.SendInBackground(exception);
                }
            }

            public IDisposable BeginScope<TState>(TState state) => new NoopDisposable();
            private class NoopDisposable : IDisposable
            {
                public void Dispose() { }
            }
        }
    }
}
