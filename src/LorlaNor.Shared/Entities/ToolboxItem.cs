namespace LorlaNor.Shared.Entities;

public class ToolboxItem
{
	public string Id { get; set; }
	public string Url { get; set; }
	public string Name { get; set; }
	public int Order { get; set; }
}
