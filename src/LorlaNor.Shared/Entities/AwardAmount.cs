namespace LorlaNor.Shared.Entities;

public class AwardAmount
{
	public string Id { get; set; }
	public bool IsActive { get; set; }
	public int Amount { get; set; }
}
