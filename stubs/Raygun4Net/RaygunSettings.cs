// Stand-in for Mindscape.Raygun4Net (an error-reporting service, not served here): the settings the project reads.
namespace Mindscape.Raygun4Net;

public class RaygunSettings
{
    public string ApiKey { get; set; }
}
