/*
 * One award row for the grid, showing a name and location name in place of ids.
 */
namespace LorlaNor.Shared.Models.UserAwards;

public class UserAwardGridModel
{
	public string Id { get; set; }

	public int Points { get; set; }

	public string Name { get; set; }

	public DateTime DateAwardedUtc { get; set; }

	public string LocationName { get; set; }
}
