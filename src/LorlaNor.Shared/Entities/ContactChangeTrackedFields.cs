using System.ComponentModel.DataAnnotations;
using LorlaNor.Shared.Attributes;

namespace LorlaNor.Shared.Entities;

/// <summary>
/// The contact fields a driver's pending change may alter; the dashboard lists them by reflection.
/// </summary>
public class ContactChangeTrackedFields
{
	[Required]
	[Display(Name = "First Name")]
	public string FirstName { get; set; }
	[Display(Name = "Last Name")]
	public string LastName { get; set; }
	[EmailAddressAndEmptyString]
	public string Email { get; set; }
	public string Position { get; set; }
	public string Phone { get; set; }
	public string Note { get; set; }
}
