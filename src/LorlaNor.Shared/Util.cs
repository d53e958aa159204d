/*
 * String and date helpers: joins that skip blank parts, digit stripping, username and URL
 * building, compact date-range text, whole-year counts, and finding the yearly period around a
 * date. The range helpers build on YearDiff, and the Min/Max overloads treat a null date as
 * absent.
 */
namespace LorlaNor.Shared;

public static class Util
{
	/// <summary>
	/// Skips null and empty entries, so (',', "a", null, "", "b") gives "a,b"; whitespace-only
	/// entries stay.
	/// </summary>
	public static string JoinSkippingNullOrEmpty(char separator, params string[] values)
	{
		return string.Join(separator, values.Where(s => !string.IsNullOrEmpty(s)));
	}

	public static string JoinSkippingNullOrEmpty(string separator, params string[] values)
	{
		return string.Join(separator, values.Where(s => !string.IsNullOrEmpty(s)));
	}

	public static string JoinSkippingNullOrWhitespace(char separator, params string[] values)
	{
		return string.Join(separator, values.Where(s => !string.IsNullOrWhiteSpace(s)));
	}

	public static string JoinSkippingNullOrWhiteSpace(string separator, params string[] values)
	{
		return string.Join(separator, values.Where(s => !string.IsNullOrWhiteSpace(s)));
	}

	public static string OnlyNumbers(string str) => new string(str.Where(char.IsDigit).ToArray());

	/// <summary>
	/// Only the first non-blank argument is used: ("", "ab", "12") gives "", and null comes back
	/// only when every argument is blank.
	/// </summary>
	public static string OnlyNumbersNotNullOrWhiteSpace(params string[] strs)
	{
		var first = strs.Where(s => !string.IsNullOrWhiteSpace(s)).FirstOrDefault();

		if (first == null)
		{
			return null;
		}

		return OnlyNumbers(first);
	}

	/// <summary>
	/// Each run of disallowed characters becomes one '+', none is added right after a kept '+', and
	/// '+' signs at both ends are trimmed: "ab cd!" gives "ab+cd".
	/// </summary>
	public static string ToUsername(string str)
	{
		string username = "";
		char? lastValidChar = null;
		for (var i = 0; i < str.Length; i++)
		{
			var c = str[i];
			if ("abcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789-._@+".Contains(c))
			{
				username = username + c;
				lastValidChar = c;
			}
			else
			{
				if (lastValidChar != '+')
				{
					username += "+";
					lastValidChar = '+';
				}
			}
		}

		username = username.Trim('+');
		return username;
	}

	/// <summary>
	/// One leading slash per part is dropped but trailing ones stay: ("a/", "/b") gives "a//b".
	/// </summary>
	public static string UrlCombine(params string[] urlParts)
	{
		IEnumerable<string> modifiedParts = urlParts.Select(x => x.StartsWith("/") && !x.StartsWith("http") ? x[1..] : x);
		return string.Join("/", modifiedParts);
	}

	/// <summary>
	/// Repeated year and month are dropped: 1/5 to 3/2 of one year gives "1/5-3/2/yyyy", and 1/5 to
	/// 1/9 gives "1/5-9/yyyy"; time of day is ignored.
	/// </summary>
	public static string DateRangeAsString(DateTime? start, DateTime? end)
	{
		if (start is null && end is null)
		{
			return "";
		}

		if (start is null || end is null)
		{
			return $"{start ?? end:M/d/yyyy}";
		}

		if (start.Value.Year != end.Value.Year)
		{
			return $"{start:M/d/yyyy}-{end:M/d/yyyy}";
		}

		if (start.Value.Month != end.Value.Month)
		{
			return $"{start:M/d}-{end:M/d/yyyy}";
		}

		if (start.Value.Day != end.Value.Day)
		{
			return $"{start:M/d}-{end:d/yyyy}";
		}

		return $"{start:M/d/yyyy}";
	}

	/// <summary>
	/// Counts whole years like an age: 3/15 to 3/14 two years on gives 1, and to 3/15 gives 2. A
	/// null side gives 0, and an end before start gives a negative count.
	/// </summary>
	public static int YearDiff(DateTime? start, DateTime? end)
	{
		if (start is null || end is null)
		{
			return 0;
		}

		var diff = (end?.Year - start?.Year - 1) ?? 0;

		if (end?.Month > start?.Month)
		{
			return diff + 1;
		}

		if (end?.Month == start?.Month && end?.Day >= start?.Day)
		{
			return diff + 1;
		}

		return diff + 0;
	}

	public static (DateTime start, DateTime end) YearRangeInDateRange(DateTime start, DateTime end, DateTime date)
	{
		var diff = YearDiff(start, date);
		var returnDate = start.AddYears(diff);
		var nextYear = returnDate.AddYears(1);
		return (Min(returnDate, end), Min(nextYear, end));
	}

	/// <summary>
	/// Years are counted from the first of start's month while start's own day is kept, so the
	/// range can begin after date: start 3/15 and date 3/5 a year on give a range from 3/15 of that
	/// year.
	/// </summary>
	public static (DateTime start, DateTime end) YearRangeInDateRangeByFirstOfMonth(DateTime start, DateTime end, DateTime date)
	{
		var diff = YearDiff(new DateTime(start.Year, start.Month, 1), date);
		var returnDate = start.AddYears(diff);
		var nextYear = returnDate.AddYears(1);
		return (Min(returnDate, end), Min(nextYear, end));
	}

	public static DateTime Min(DateTime d1, DateTime d2)
	{
		if (d1 < d2)
		{
			return d1;
		}

		return d2;
	}

	public static DateTime Min(DateTime d1, DateTime? d2) => d2.HasValue ? Min(d1, d2.Value) : d1;

	public static DateTime Min(DateTime? d1, DateTime d2) => d1.HasValue ? Min(d1.Value, d2) : d2;

	/// <summary>
	/// Null sides are ignored, and null comes back only when both are null.
	/// </summary>
	public static DateTime? Min(DateTime? d1, DateTime? d2) => d1.HasValue || d2.HasValue ? d1.HasValue ? Min(d1.Value, d2) : Min(d1, d2.Value) : null;

	public static DateTime Max(DateTime d1, DateTime d2)
	{
		if (d1 > d2)
		{
			return d1;
		}

		return d2;
	}

	public static DateTime Max(DateTime d1, DateTime? d2) => d2.HasValue ? Max(d1, d2.Value) : d1;

	public static DateTime Max(DateTime? d1, DateTime d2) => d1.HasValue ? Max(d1.Value, d2) : d2;

	public static DateTime? Max(DateTime? d1, DateTime? d2) => d1.HasValue || d2.HasValue ? d1.HasValue ? Max(d1.Value, d2) : Max(d1, d2.Value) : null;
}
