namespace LorlaNor.Shared.Entities;

public class Ppe
{
	public string Id { get; set; }
	public bool IsActive { get; set; }
	public string Name { get; set; }
}
