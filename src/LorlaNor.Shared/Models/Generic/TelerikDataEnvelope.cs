namespace LorlaNor.Shared.Models.Generic;

/// <summary>
/// One page of grid rows and the count of all rows that passed the filter.
/// </summary>
public class TelerikDataEnvelope<T>
{
	public List<T> CurrentPageData { get; set; } = new();
	public int TotalItemCount { get; set; }
}
