using LorlaNor.Shared.Entities;
using LorlaNor.Shared.Models.Contacts;
using LorlaNor.Shared.Models.Generic;
using LorlaNor.Shared.Models.LocationPhotos;
using LorlaNor.Shared.Models.Locations;

namespace LorlaNor.Shared.Models.PendingChanges;

/// <summary>
/// An open driver change with the location as it stands and the proposed object for its entity.
/// </summary>
public class PendingChangesEditModel
{
	public string Id { get; set; }
	public string DriverId { get; set; }
	public string DriverName { get; set; }
	public DateTime DateCreatedUtc { get; set; }
	public PendingChangeEntity Entity { get; set; }
	public PendingChangeType ChangeType { get; set; }
	public string EntityId { get; set; }
	public string JsonChange { get; set; }
	public LocationEditModel ExistingLocationData { get; set; }
	public LocationEditModel Location { get; set; }
	public LocationDirectionEditModel LocationDirection { get; set; }
	public LocationNoteEditModel LocationNote { get; set; }
	public LocationPhotoEditModel LocationPhoto { get; set; }
	public ContactEditModel Contact { get; set; }
	public IEnumerable<DropdownItem> LocationPpe { get; set; }
}
