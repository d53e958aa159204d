namespace LorlaNor.Shared.Entities;

public class Contact : ContactChangeTrackedFields
{
	public bool IsActive { get; set; }
	public string LocationId { get; set; }
}
