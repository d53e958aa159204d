/*
 * Country dropdown options pairing US and CA enum values with display names, rebuilt on every
 * read.
 */
using LorlaNor.Shared.Models.Generic;

namespace LorlaNor.Shared.Constants.Generic {
	public static class Countries {
		public static List<DropdownItem<Country>> CountriesList => new() {
			new() { Value = Country.US, Name = "United States" },
			new() { Value = Country.CA, Name = "Canada" },
		};
	}
}
