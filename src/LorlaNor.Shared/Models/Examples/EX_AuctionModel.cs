namespace LorlaNor.Shared.Models.Examples;

public class EX_AuctionModel
{
	public string Id { get; set; }
	public int TimeLeft { get; set; }
	public decimal CurrentPrice { get; set; }
}
