namespace LorlaNor.Shared.Models.Incidents;

public class IncidentGridModel
{
	public string Id { get; set; }
	public DateTime? IncidentDate { get; set; }
	public string DriverName { get; set; }
	public string TruckNumber { get; set; }
	public string TrailerNumber { get; set; }
}
