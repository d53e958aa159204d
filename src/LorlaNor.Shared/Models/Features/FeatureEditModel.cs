using System.ComponentModel.DataAnnotations;

namespace LorlaNor.Shared.Models.Features;

public class FeatureEditModel
{
	public string Id { get; set; }
	[Required]
	public string Name { get; set; }
	public bool IsEnabled { get; set; }
}
