using Bunit;
using LorlaNor.Client.Components.Global;
using LorlaNor.Shared.Constants.Authentication;

namespace LorlaNor.Tests;

public class ShellTests : PageTest
{
	[Fact]
	public async Task The_system_admin_sidebar_holds_the_administration_entries()
	{
		await SignInAs(AccountType.SystemAdmin);
		var sidebar = Render<Sidebar>();
		sidebar.WaitForAssertion(() =>
		{
			foreach (var entry in new[] { "Tenant Management", "User Accounts", "Account Type Defaults", "Features" })
				Assert.Contains(entry, sidebar.Markup);
		});
	}

	[Fact]
	public async Task The_driver_sidebar_holds_the_driver_entries_and_no_administration()
	{
		await SignInAs(AccountType.Driver);
		var sidebar = Render<Sidebar>();
		sidebar.WaitForAssertion(() =>
		{
			foreach (var entry in new[] { "Dashboard", "Locations", "Documents", "Report Incident", "Driver Toolbox", "Award History" })
				Assert.Contains(entry, sidebar.Markup);
			Assert.DoesNotContain("Tenant Management", sidebar.Markup);
		});
	}
}
