/*
 * A user id and name paired with a point total.
 */
namespace LorlaNor.Shared.Models.UserAwards;

public class UserPointGroup
{
	public string UserId { get; set; }
	public int Points { get; set; }
	public string Name { get; set; }
}
