using System.ComponentModel.DataAnnotations;
using LorlaNor.Shared.Constants.Generic;
using LorlaNor.Shared.Models.Contacts;
using LorlaNor.Shared.Models.Generic;
using LorlaNor.Shared.Models.LocationPhotos;

namespace LorlaNor.Shared.Models.Locations;

/// <summary>
/// A location with its children; a driver sees the open pending changes merged in and marked.
/// </summary>
public class LocationEditModel
{
	public string Id { get; set; }
	/// <summary>
	/// New locations start active unless the caller clears this.
	/// </summary>
	public bool IsActive { get; set; } = true;
	[Required]
	public string Name { get; set; }
	public string Phone { get; set; }
	public string Address { get; set; }
	public string Address2 { get; set; }
	public string City { get; set; }
	public string State { get; set; }
	public string Zip { get; set; }
	public Country? Country { get; set; }
	public decimal? Latitude { get; set; }
	public decimal? Longitude { get; set; }
	/// <summary>
	/// Starts empty rather than null, like the child lists below, so a new model can be bound and
	/// filled straight away.
	/// </summary>
	public List<string> PPESelections { get; set; } = new();
	public IEnumerable<DropdownItem> PPEs { get; set; } = new List<DropdownItem>();
	public string PpeNote { get; set; }
	public bool HasPendingChange { get; set; }
	public bool HasPPEPendingChange { get; set; }
	public DateTime DateLastModifiedUtc { get; set; }
	public string PendingChangeId { get; set; }
	public List<LocationNoteEditModel> Notes { get; set; } = new();
	public List<LocationDirectionEditModel> Directions { get; set; } = new();
	public List<LocationPhotoEditModel> LocationPhotos { get; set; } = new();
	public List<ContactEditModel> Contacts { get; set; } = new();
}
