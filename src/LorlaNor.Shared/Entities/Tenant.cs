namespace LorlaNor.Shared.Entities;

public class Tenant
{
	public string Id { get; set; }
	public string Name { get; set; }
	public bool IsActive { get; set; }
	public string ApiKey { get; set; }
	public string IncidentReportEmailList { get; set; }
	public string AwardEmailList { get; set; }
}
