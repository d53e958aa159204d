namespace LorlaNor.Shared.Models.Features;

public class FeatureGridModel
{
	public string Id { get; set; }
	public string Name { get; set; }
	public bool IsEnabled { get; set; }
}
