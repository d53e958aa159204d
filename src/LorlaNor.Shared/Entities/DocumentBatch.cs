namespace LorlaNor.Shared.Entities;

public class DocumentBatch
{
	public string LoadNumber { get; set; }
}
