namespace LorlaNor.Shared.Entities;

public class UserAward
{
	public string Id { get; set; }
	public string AwardedToUserId { get; set; }
	public int Points { get; set; }
	public DateTime DateAwardedUtc { get; set; }
	public string LocationId { get; set; }
}
