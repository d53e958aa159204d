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
	public async Task Signing_in_by_email_gives_the_user_their_profile_and_an_unknown_email_is_refused()
	{
		await SignInAs(AccountType.Driver);
		Assert.Contains(User.Email, await Http.GetStringAsync("/api/Profile/GetProfile"));

		var stranger = Server.CreateClient();
		var form = await stranger.PostAsync("/Account/Login", new FormUrlEncodedContent(new Dictionary<string, string> { ["email"] = "nobody@company.example" }));
		Assert.Contains("No active account", await form.Content.ReadAsStringAsync());
		Assert.Equal("null", await stranger.GetStringAsync("/api/Profile/GetProfile"));
	}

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

	[Fact]
	public async Task The_driver_dashboard_tiles_lead_to_their_pages()
	{
		await SignInAs(AccountType.Driver);
		var page = Render<DashboardPage>();
		var navigation = Services.GetRequiredService<BunitNavigationManager>();
		page.WaitForAssertion(() => Assert.Equal(4, page.FindAll(".dashboard-button").Count));
		foreach (var (tile, route) in new[] { ("Locations", "locations"), ("Documents", "documentbatches"), ("Report Incident", "incidents"), ("Driver Toolbox", "toolbox") })
		{
			page.FindAll(".dashboard-button").Single(t => t.TextContent.Trim() == tile).Click();
			Assert.Equal("http://localhost/" + route, navigation.Uri);
		}
		page.Find(".yellow-background").Click();
		Assert.Equal("http://localhost/leaderboard", navigation.Uri);
	}
}
