namespace LorlaNor.Client.Helpers;

/// <summary>
/// Lets only the last of a burst of calls through: each call waits, and returns true when a later
/// call has come in meanwhile, so the caller drops its work.
/// </summary>
public class DebounceHelper
{
	private int _calls;

	/// <summary>
	/// A value shorter than minLength (other than empty) is dropped too.
	/// </summary>
	public async Task<bool> DebounceAsync(string value, int minLength = 0, int delayMs = 300)
	{
		var call = Interlocked.Increment(ref _calls);
		if (!string.IsNullOrEmpty(value) && value.Length < minLength) return true;
		await Task.Delay(delayMs);
		return call != _calls;
	}
}
