/*
 * Turns log entries that carry an exception into an UnhandledExceptionThrown event for
 * subscribers. Entries without one do nothing.
 */
using LorlaNor.Shared.Config.Settings;
using Microsoft.Extensions.Logging;
using Mindscape.Raygun4Net;
using System.Net.Http.Json;

namespace LorlaNor.Client.Services
{
    public class UnhandledExceptionSender : ILogger, IUnhandledExceptionSender
    {
        public event EventHandler<Exception>? UnhandledExceptionThrown;

        public IDisposable BeginScope<TState>(TState state) => null;

        public bool IsEnabled(LogLevel logLevel) => true;

        public void Log<TState>(LogLevel logLevel,
            EventId eventId, TState state, Exception exception,
            Func<TState, Exception, string> formatter)
        {
            if (exception != null)
            {
                // Subscribers run synchronously within the Log call.
                UnhandledExceptionThrown?.Invoke(this, exception);
            }
        }
    }
}
