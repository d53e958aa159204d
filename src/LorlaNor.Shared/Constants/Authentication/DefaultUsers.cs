/*
 * Holds fixed identity values for a default system admin user, including a constant GUID id.
 */
namespace LorlaNor.Shared.Constants.Authentication;

public static class DefaultUsers
{
    public static class SystemAdminUser
    {
        public const string Id = "f5ace74b-0bb7-43a6-a016-705d787c4da1";
        public const string Name = "Company Admin";
        public const string FirstName = "Company";
        public const string LastName = "Admin";
        /// <summary>
        /// Same string as ProjectConfig.ProjectTestingEmail, with NormalizedUserName as its
        /// upper-case form.
        /// </summary>
        public const string UserName = "testing@company.example";
        public const string NormalizedUserName = "TESTING@COMPANY.EXAMPLE";
    }
}
