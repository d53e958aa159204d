using System.ComponentModel.DataAnnotations;

namespace LorlaNor.Shared.Models.PendingChanges;

public class ApprovePendingChangeModel
{
	public string Id { get; set; }
	/// <summary>
	/// Held as text, so [Required] only demands a non-empty value.
	/// </summary>
	[Required]
	public string Points { get; set; }
}
