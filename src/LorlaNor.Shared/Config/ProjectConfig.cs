/*
 * Holds project-wide string constants for the product name in several casings, a logo URL, an
 * email domain and testing contact details, plus storage container names.
 */
namespace LorlaNor.Shared.Config;

public static class ProjectConfig
{
    public const string ProjectName = "LorlaNor";
    public const string ProjectNameLower = "lorlanor";
    public const string ProjectNameUpper = "LORLANOR";
    public const string ProjectNameSpaced = "LorlaNor";
    public const string ProjectNameSpacedUpper = "LORLANOR";
    public const string ProjectLogoAzureUrl = "https://storage.example/public/headerLogo.png";
    public const string ProjectEmailDomainName = "lorlanor";
    public const string ProjectTestingEmail = "testing@company.example";
    /// <summary>
    /// Upper-case form of ProjectTestingEmail; the two must stay in step if either changes.
    /// </summary>
    public const string ProjectTestingEmailUpper = "TESTING@COMPANY.EXAMPLE";
    public const string ProjectTestingPhoneNumber = "TODO";

    public static class AzureContainer
    {
        public const string ProfileImages = "profileimages";
        public const string TestFiles = "testing";
        public const string StaticFiles = "static";
    }
}
