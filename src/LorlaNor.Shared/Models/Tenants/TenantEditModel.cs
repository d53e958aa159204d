/*
 * Form model for creating or editing a tenant, checked by data annotations that require a name and
 * cap field lengths. Each email list is one string of up to 2000 characters, and new tenants start
 * active.
 */
using System.ComponentModel.DataAnnotations;
using LorlaNor.Shared.Entities;

namespace LorlaNor.Shared.Models.Tenants;

public class TenantEditModel
{
	public string Id { get; set; }

	[Required]
	[Display(Name = "Tenant Name")]
	[StringLength(200)]
	public string Name { get; set; }

	public bool IsActive { get; set; } = true;

	[Display(Name = "API Key")]
	[StringLength(450)]
	public string ApiKey { get; set; }

	[Display(Name = "Incident Report Email List")]
	[StringLength(2000)]
	public string IncidentReportEmailList { get; set; }


	[Display(Name = "Award Email List")]
	[StringLength(2000)]
	public string AwardEmailList { get; set; }

	/// <summary>
	/// ToEntity does not copy this, so it never reaches the built Tenant.
	/// </summary>
	public DateTime? DateDeletedUtc { get; set; }

	public Tenant ToEntity() => new()
	{
		Id = Id,
		Name = Name,
		IsActive = IsActive,
		ApiKey = ApiKey,
		IncidentReportEmailList = IncidentReportEmailList,
		AwardEmailList = AwardEmailList
	};
}
