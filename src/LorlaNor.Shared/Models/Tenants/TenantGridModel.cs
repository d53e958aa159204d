/*
 * One tenant row for the grid, with its active account count and UTC creation date.
 */
namespace LorlaNor.Shared.Models.Tenants;

public class TenantGridModel
{
	public string Id { get; set; }
	public string Name { get; set; }
	public int NumActiveAccounts { get; set; }
	public DateTime DateCreatedUtc { get; set; }
	public bool IsActive { get; set; }
}
