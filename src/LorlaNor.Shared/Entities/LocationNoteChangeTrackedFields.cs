using System.ComponentModel.DataAnnotations;

namespace LorlaNor.Shared.Entities;

/// <summary>
/// The note fields a driver's pending change may alter.
/// </summary>
public class LocationNoteChangeTrackedFields
{
	[Required]
	[Display(Name = "Category")]
	public string NoteCategoryId { get; set; }
	public string Note { get; set; }
}
