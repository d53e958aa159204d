namespace LorlaNor.Shared.Models.PendingChanges;

public class PendingChangesFilterModel
{
	public string DriverId { get; set; }
	public string LocationId { get; set; }
	public DateTime? CreateDateOnlyUtc { get; set; }
}
