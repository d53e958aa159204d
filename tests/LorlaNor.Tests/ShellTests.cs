/*
 * Renders client shell components for a signed-in account type and checks what they show and where
 * they lead. The PageTest base supplies SignInAs, Render and the services, and the dashboard test
 * follows tile clicks through the test navigation manager.
 */
using Bunit;
using Bunit.TestDoubles;
using LorlaNor.Client.Components.Global;
using LorlaNor.Client.Pages.Dashboard;
using LorlaNor.Shared.Constants.Authentication;
using Microsoft.Extensions.DependencyInjection;

namespace LorlaNor.Tests;

public class ShellTests : PageTest
{
	[Fact]
	public async Task The_system_admin_sidebar_holds_the_administration_entries()
	{
		await SignInAs(AccountType.SystemAdmin);
		var sidebar = Render<Sidebar>();
		// The entries can appear only after a later render, so the assertion is retried until it
		// passes or times out.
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

	[Fact]
	public async Task The_driver_dashboard_tiles_lead_to_their_pages()
	{
		await SignInAs(AccountType.Driver);
		var page = Render<DashboardPage>();
		var navigation = Services.GetRequiredService<BunitNavigationManager>();
		page.WaitForAssertion(() => Assert.Equal(4, page.FindAll(".dashboard-button").Count));
		foreach (var (tile, route) in new[] { ("Locations", "locations"), ("Documents", "documentbatches"), ("Report Incident", "incidents"), ("Driver Toolbox", "toolbox") })
		{
			// Each tile is picked by its trimmed text, and Single fails the test if a label is
			// missing or repeated.
			page.FindAll(".dashboard-button").Single(t => t.TextContent.Trim() == tile).Click();
			Assert.Equal("http://localhost/" + route, navigation.Uri);
		}
		// The leaderboard link is found by its yellow background rather than among the four tiles.
		page.Find(".yellow-background").Click();
		Assert.Equal("http://localhost/leaderboard", navigation.Uri);
	}
}
