namespace LorlaNor.Shared.Models.Permissions;

public class PermissionModel
{
	public string RoleId { get; set; }
	public string UserId { get; set; }
	public string ClaimType { get; set; }
	public string ClaimValue { get; set; }
	public string ClaimDisplayName { get; set; }
	public string ClaimDescription { get; set; }
	public string Group { get; set; }
	public string Description { get; set; }
}
