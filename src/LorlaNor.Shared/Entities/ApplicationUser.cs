namespace LorlaNor.Shared.Entities;

public class ApplicationUser
{
	public string Id { get; set; }
	public bool IsActive { get; set; }
	public string TenantId { get; set; }
	public DateTime? DateLastLoggedInUtc { get; set; }
	public DateTime? DateDeletedUtc { get; set; }
	public string Email { get; set; }
	public string FirstName { get; set; }
	public string LastName { get; set; }
	public string Address { get; set; }
	public string Address2 { get; set; }
	public string City { get; set; }
	public string State { get; set; }
	public string Zip { get; set; }
	public string PhoneNumber { get; set; }
	public DateTime? DateBirthdayLocal { get; set; }
	public string ProfilePictureFileServiceId { get; set; }
	public string Name { get; set; }
	public string UserName { get; set; }
	public string NormalizedUserName { get; set; }
	public string NormalizedEmail { get; set; }
	public string AwardId { get; set; }
}
