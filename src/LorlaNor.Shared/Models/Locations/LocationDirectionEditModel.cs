using LorlaNor.Shared.Entities;

namespace LorlaNor.Shared.Models.Locations;

public class LocationDirectionEditModel : LocationDirectionChangeTrackedFields
{
	public string Id { get; set; }
	public string LocationId { get; set; }
	public string PendingChangeId { get; set; }
	public DateTime DateCreatedUtc { get; set; }
	public bool HasPendingChange { get; set; }
	public PendingChangeType? ChangeType { get; set; }
}
