/*
 * One user row for the grid, including tenant name and account type.
 */
namespace LorlaNor.Shared.Models.Users;

public class UserGridModel
{
	public string Id { get; set; }
	public string FirstName { get; set; }
	public string LastName { get; set; }
	public string PhoneNumber { get; set; }
	public string Email { get; set; }
	public string TenantName { get; set; }
	public string AccountType { get; set; }
	public bool IsActive { get; set; }
}
