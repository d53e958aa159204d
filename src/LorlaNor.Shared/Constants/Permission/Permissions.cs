/*
 * Declares permission strings grouped by nested class, with attributes giving each group and
 * permission a readable name and description.
 */
using System.ComponentModel;

namespace LorlaNor.Shared.Constants.Permission;

public static class Permissions
{
    [DisplayName("Section")]
    [Description("Section Permissions")]
    public static class Project
    {
        /// <summary>
        /// Each value is the nested class path followed by the action name.
        /// </summary>
        public const string ViewFeature = "Permissions.Project.ViewFeature";
        public const string EditFeature = "Permissions.Project.EditFeature";

        [DisplayName("View feature")]
        [Description("A user with this permission can view the feature.")]
        public static string ViewFeaturePermission => ViewFeature;

        [DisplayName("Edit feature")]
        [Description("A user with this permission can edit the feature.")]
        public static string EditFeaturePermission => EditFeature;
    }
}
