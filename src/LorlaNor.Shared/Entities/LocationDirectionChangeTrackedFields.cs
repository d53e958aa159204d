using System.ComponentModel.DataAnnotations;

namespace LorlaNor.Shared.Entities;

/// <summary>
/// The direction fields a driver's pending change may alter.
/// </summary>
public class LocationDirectionChangeTrackedFields
{
	[Required]
	public string Title { get; set; }
	public string Direction { get; set; }
}
