/*
 * Dropdown option sets of account types for pickers, each item using the account-type string as
 * both value and display name. Each property builds a new array on every read, so callers never
 * share or alter one instance.
 */
using LorlaNor.Shared.Models.Generic;

namespace LorlaNor.Shared.Constants.Authentication
{
    public static class AccountTypes
    {
        /// <summary>
        /// Omits SystemAdmin, listing TenantAdmin, Dispatcher, then Driver.
        /// </summary>
        public static IEnumerable<DropdownItem> TenantAdminList => new DropdownItem[]
        {
            new() { Value = AccountType.TenantAdmin, Name = AccountType.TenantAdmin },
            new() { Value = AccountType.Dispatcher, Name = AccountType.Dispatcher },
            new() { Value = AccountType.Driver, Name = AccountType.Driver },
        };

        /// <summary>
        /// Holds SystemAdmin alone.
        /// </summary>
        public static IEnumerable<DropdownItem> SystemAdminList => new DropdownItem[]
        {
            new() { Value = AccountType.SystemAdmin, Name = AccountType.SystemAdmin },
		};

        /// <summary>
        /// Same three types as TenantAdminList, but Driver comes before Dispatcher.
        /// </summary>
        public static IEnumerable<DropdownItem> NoMultiTenancyList => new DropdownItem[]
        {
            new() { Value = AccountType.TenantAdmin, Name = AccountType.TenantAdmin },
            new() { Value = AccountType.Driver, Name = AccountType.Driver },
            new() { Value = AccountType.Dispatcher, Name = AccountType.Dispatcher },
        };

        /// <summary>
        /// All four account types, from SystemAdmin down to Driver.
        /// </summary>
        public static IEnumerable<DropdownItem> NoMultiTenancyListSystemAdminList => new DropdownItem[]
        {
			new() { Value = AccountType.SystemAdmin, Name = AccountType.SystemAdmin },
			new() { Value = AccountType.TenantAdmin, Name = AccountType.TenantAdmin },
            new() { Value = AccountType.Dispatcher, Name = AccountType.Dispatcher },
            new() { Value = AccountType.Driver, Name = AccountType.Driver },
        };
    }
}
