namespace LorlaNor.Shared.Entities;

public class AccountType
{
	public string Id { get; set; }
	public string Name { get; set; }
}
