using LorlaNor.Shared.Models.Generic;

namespace LorlaNor.Client;

public static class TelerikDataEnvelopeExtensions
{
	/// <summary>
	/// Hands one page of rows and the total row count to the grid that asked for them.
	/// </summary>
	public static void ToTelerikDataClientResult<T>(this TelerikDataEnvelope<T> envelope, GridReadEventArgs args)
	{
		args.Data = envelope.CurrentPageData.Cast<object>().ToList();
		args.Total = envelope.TotalItemCount;
	}
}
