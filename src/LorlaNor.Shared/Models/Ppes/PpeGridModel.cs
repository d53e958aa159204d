/*
 * One Ppe row for the grid: id, name and active flag.
 */
namespace LorlaNor.Shared.Models.Ppes;

public class PpeGridModel
{
	public string Id { get; set; }
	public bool IsActive { get; set; }
	public string Name { get; set; }
}
