using System.ComponentModel.DataAnnotations;

namespace LorlaNor.Shared.Models.NoteCategories;

public class NoteCategoryEditModel
{
	public string Id { get; set; }
	/// <summary>
	/// Validation rejects a missing or empty name, or one longer than 200 characters.
	/// </summary>
	[Required]
	[StringLength(200)]
	public string Name { get; set; }
	/// <summary>
	/// New categories start active.
	/// </summary>
	public bool IsActive { get; set; } = true;
}
