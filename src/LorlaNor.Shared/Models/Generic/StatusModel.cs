namespace LorlaNor.Shared.Models.Generic;

public class StatusModel
{
	public string Version { get; set; }
}
