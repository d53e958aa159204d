/*
 * Form model for creating or editing a user account, checked by data annotations, with two
 * display-only properties hidden from JSON. ToEntity maps it onto ApplicationUser and derives the
 * identity fields: Name comes from first and last name, and UserName and its normalized forms come
 * from Email, falling back to PhoneNumber when Email is null.
 */
using System.ComponentModel.DataAnnotations;
using System.Text.Json.Serialization;
using LorlaNor.Shared.Attributes;
using LorlaNor.Shared.Entities;

namespace LorlaNor.Shared.Models.Users;

public class UserEditModel
{
	public string Id { get; set; }
	public bool IsActive { get; set; } = true;
	/// <summary>
	/// Starts as an empty list, so callers can add permissions without a null check.
	/// </summary>
	public List<string> Permissions { get; set; } = new();
	public string TenantId { get; set; }
	public DateTime? DateLastLoggedInUtc { get; set; }
	public DateTime? DateDeletedUtc { get; set; }

	[EmailAddressAndEmptyString]
	[StringLength(256)]
	public string Email { get; set; }

	[Required]
	[Display(Name = "First Name")]
	[StringLength(100)]
	public string FirstName { get; set; }

	[Required]
	[Display(Name = "Last Name")]
	[StringLength(100)]
	public string LastName { get; set; }

	[StringLength(200)]
	public string Address { get; set; }

	[StringLength(200)]
	public string Address2 { get; set; }

	[StringLength(100)]
	public string City { get; set; }

	[StringLength(30)]
	public string State { get; set; }

	[StringLength(20)]
	public string Zip { get; set; }

	[Display(Name = "Phone Number")]
	[StringLength(50)]
	public string PhoneNumber { get; set; }

	public DateTime? DateBirthdayLocal { get; set; }

	public string ProfileImageUrl { get; set; }

	[Display(Name = "Award Id")]
	public string AwardId { get; set; }

	/// <summary>
	/// Joins with one space even when a part is null, so a missing LastName leaves a trailing
	/// space.
	/// </summary>
	[JsonIgnore]
	public string Name => FirstName + " " + LastName;

	/// <summary>
	/// Null parts join as empty; with Address "A", City "C", State "S", Zip "Z" and no Address2
	/// this gives "A C, S Z", and a set Address2 sits between Address and City.
	/// </summary>
	[JsonIgnore]
	public string AddressString => string.IsNullOrEmpty(Address2) ? Address + " " + City + ", " + State + " " + Zip : Address + " " + Address2 + " " + City + ", " + State + " " + Zip;

	public string ProfilePictureFileServiceId { get; set; }

	[Required(ErrorMessage = "Account Type is required")]
	[Display(Name = "Account Type")]
	public string AccountType { get; set; }

	/// <summary>
	/// The ?? fallbacks fire only on null, so an empty Email still becomes the UserName.
	/// NormalizedUserName uppercases an email with the current culture but keeps a phone number as
	/// given. Permissions, ProfileImageUrl and AccountType are not carried over.
	/// </summary>
	public ApplicationUser ToEntity() => new()
	{
		Id = Id,
		IsActive = IsActive,
		TenantId = TenantId,
		DateLastLoggedInUtc = DateLastLoggedInUtc,
		DateDeletedUtc = DateDeletedUtc,
		Email = Email,
		FirstName = FirstName,
		LastName = LastName,
		Address = Address,
		Address2 = Address2,
		City = City,
		State = State,
		Zip = Zip,
		PhoneNumber = PhoneNumber,
		DateBirthdayLocal = DateBirthdayLocal,
		ProfilePictureFileServiceId = ProfilePictureFileServiceId,
		Name = FirstName + " " + LastName,
		UserName = Email ?? PhoneNumber,
		NormalizedUserName = Email?.ToUpper() ?? PhoneNumber,
		NormalizedEmail = Email?.ToUpper(),
        AwardId = AwardId
    };
}
