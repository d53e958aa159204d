// Stand-in for Mindscape.Raygun4Net (an error-reporting service, not served here): a report is written to the app's error output.
namespace Mindscape.Raygun4Net;

public class RaygunClient(string apiKey)
{
    /// <summary>
    /// Reports the exception by writing it to standard error (the browser console under WebAssembly,
    /// the host's log on a server). Not through ILogger: the caller is itself a logger provider, so
    /// logging from here would report the report again.
    /// </summary>
    public Task SendInBackground(Exception exception)
    {
        Console.Error.WriteLine($"Raygun report{(string.IsNullOrEmpty(apiKey) ? " (no API key set)" : "")}: {exception}");
        return Task.CompletedTask;
    }
}
