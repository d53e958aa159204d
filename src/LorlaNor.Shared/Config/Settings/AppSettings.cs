/*
 * Strongly typed root of the application's configuration, with each property bound from the
 * configuration section of the same name. Create builds the configuration from appsettings.json,
 * then appsettings.{environment}.json, then environment variables, and binds the result to a new
 * AppSettings.
 */
using Microsoft.Extensions.Configuration;

namespace LorlaNor.Shared.Config.Settings
{
    public class AppSettings
    {
        public ConnectionStringSettings ConnectionStrings { get; set; }
        public AppSpecificSettings App { get; set; }
        public TwilioSettings Twilio { get; set; }
        public SendgridSettings Sendgrid { get; set; }
        public FileServiceSettings FileService { get; set; }
        public StripeSettings Stripe { get; set; }
        public AzureMapSettings AzureMap { get; set; }
        public AzureSearchIndexSettings AzureSearchIndex { get; set; }

        /// <summary>
        /// With useApiDirectory null, the server folder is searched only in Development; true or
        /// false forces the search on or off in any environment.
        /// </summary>
        public static AppSettings Create(bool? useApiDirectory = null)
        {
            // An unset ASPNETCORE_ENVIRONMENT counts as Development, which also selects
            // appsettings.Development.json.
            var environment = Environment.GetEnvironmentVariable("ASPNETCORE_ENVIRONMENT") ?? "Development";
            var builder = new ConfigurationBuilder();
            // In Development, or when forced, walks up from the working directory to the folder
            // that holds LorlaNor.Server so its appsettings are read; if none is found, the
            // working directory is used.
            if (useApiDirectory ?? environment == "Development")
            {
                string searchDir = "LorlaNor.Server";
                DirectoryInfo dirInfo = new DirectoryInfo(Directory.GetCurrentDirectory());
                // Stops at the filesystem root, where Parent is null, so the loop always ends.
                while (dirInfo != null && !dirInfo.GetDirectories().Any(m => m.Name == searchDir))
                {
                    dirInfo = dirInfo.Parent;
                }
                if (dirInfo != null)
                {
                    string fullPath = Path.Combine(dirInfo.FullName, searchDir);
                    builder.SetBasePath(fullPath);
                }
            }
            // Later sources override earlier ones, so an environment variable beats both JSON
            // files; both files are optional, so a missing file raises no error.
            var configuration = builder
                .AddJsonFile("appsettings.json", optional: true, reloadOnChange: true)
                .AddJsonFile($"appsettings.{environment}.json", optional: true)
				.AddEnvironmentVariables()
				.Build();

            return configuration.Get<AppSettings>();
        }

    }
}
