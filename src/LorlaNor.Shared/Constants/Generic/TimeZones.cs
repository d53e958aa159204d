/*
 * Resolves the Central time zone by id on each read; throws TimeZoneNotFoundException if the
 * system cannot find that id.
 */
namespace LorlaNor.Shared.Constants.Generic {
	public static class TimeZones {
		public static class Names {
			public const string CST = "Central Standard Time";
		}

		public static TimeZoneInfo CST => TimeZoneInfo.FindSystemTimeZoneById(Names.CST);
	}
}
