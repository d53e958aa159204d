using LorlaNor.Shared.Entities;

namespace LorlaNor.Shared.Models.Locations;

public class LocationNoteEditModel : LocationNoteChangeTrackedFields
{
	public string Id { get; set; }
	public string LocationId { get; set; }
	public string PendingChangeId { get; set; }
	public string NoteCategoryName { get; set; }
	public DateTime DateLastModifiedUtc { get; set; }
	public bool HasPendingChange { get; set; }
	public PendingChangeType? ChangeType { get; set; }
}
