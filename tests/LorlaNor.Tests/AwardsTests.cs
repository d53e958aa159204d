/*
 * Exercises the user awards page and the leaderboard: admins adding, refusing, deleting and
 * exporting awards, and drivers seeing only their own points. Awards and extra drivers are written
 * straight into the Store, so each test starts from known totals. Page events are raised through
 * InvokeAsync on the renderer's thread, and each wait is bounded by the ten-second Wait.
 */
extern alias server;
using AngleSharp.Dom;
using Bunit;
using server::LorlaNor.Server;
using LorlaNor.Client.Components.Global;
using LorlaNor.Client.Pages.Dashboard;
using LorlaNor.Client.Pages.UserAwards;
using LorlaNor.Shared.Constants.Authentication;
using LorlaNor.Shared.Models.UserAwards;
using LorlaNor.Shared.Models.Users;
using Microsoft.JSInterop;
using MiniExcelLibs;

namespace LorlaNor.Tests;

public class AwardsTests : PageTest
{
	/// <summary>
	/// Passed explicitly to every WaitForAssertion and WaitForElement in this class.
	/// </summary>
	private static readonly TimeSpan Wait = TimeSpan.FromSeconds(10);
	/// <summary>
	/// Calls SeededUser again on each access rather than caching the driver.
	/// </summary>
	private UserEditModel Driver => SeededUser(AccountType.Driver);

	/// <summary>
	/// Puts the new driver in the signed-in tenant with the last name "Other", which is why rows
	/// read "Olga Other".
	/// </summary>
	private UserEditModel NewDriver(string firstName)
	{
		var user = new UserEditModel { Id = Guid.NewGuid().ToString(), FirstName = firstName, LastName = "Other", AccountType = AccountType.Driver, TenantId = Store.TenantId };
		Store.Set<UserEditModel>().Add(user);
		return user;
	}

	/// <summary>
	/// When no date is given, the award is stamped now, so it counts toward the current month on
	/// the leaderboard.
	/// </summary>
	private void Award(UserEditModel to, int points, DateTime? when = null) => Store.Set<UserAwardEditModel>().Add(
		new UserAwardEditModel { Id = Guid.NewGuid().ToString(), AwardedToUserId = to.Id, Points = points, DateAwardedUtc = when ?? DateTime.UtcNow });

	/// <summary>
	/// Single throws when no button, or more than one, has this exact trimmed text. Callers rely on
	/// this inside WaitForAssertion.
	/// </summary>
	private static IElement Button(IRenderedComponent<UserAwardsPage> page, string text) => page.FindAll("button").Single(b => b.TextContent.Trim() == text);

	[Fact]
	public async Task A_tenant_admin_awards_points_to_a_driver_and_the_footer_sums_the_list()
	{
		await SignInAs(AccountType.TenantAdmin);
		Award(Driver, 25);
		var page = Render<UserAwardsPage>();
		// The footer starts at the one seeded award of 25.
		page.WaitForAssertion(() => Assert.Contains("Total: 25", page.Markup), Wait);

		// The plus icon opens the offcanvas panel, whose select is waited for before use.
		await page.InvokeAsync(() => page.Find(".bi-plus-circle-fill").Click());
		page.WaitForElement(".offcanvas select", Wait);
		await page.InvokeAsync(() => page.Find(".offcanvas select").Change(Driver.Id));
		await page.InvokeAsync(() => page.Find(".offcanvas input[type=number]").Change("10"));
		await page.InvokeAsync(() => Button(page, "Save").Click());

		// 25 seeded plus 10 added gives 35.
		page.WaitForAssertion(() => Assert.Contains("Total: 35", page.Markup), Wait);
		// A date within the last minute shows the new award was stamped with the current time.
		Assert.Contains(Store.Set<UserAwardEditModel>(), a => a.AwardedToUserId == Driver.Id && a.Points == 10 && a.DateAwardedUtc > DateTime.UtcNow.AddMinutes(-1));
	}

	[Fact]
	public async Task An_award_the_server_refuses_for_a_field_keeps_the_panel_open_until_the_field_is_mended()
	{
		await SignInAs(AccountType.TenantAdmin);
		var leaver = NewDriver("Lee");
		var page = Render<UserAwardsPage>();
		page.WaitForElement(".bi-plus-circle-fill", Wait);
		await page.InvokeAsync(() => page.Find(".bi-plus-circle-fill").Click());
		page.WaitForElement(".offcanvas select", Wait);
		await page.InvokeAsync(() => page.Find(".offcanvas select").Change(leaver.Id));
		await page.InvokeAsync(() => page.Find(".offcanvas input[type=number]").Change("10"));
		// Moves the chosen driver out of the tenant after selecting them but before saving, so the
		// server refuses the award on its user field.
		leaver.TenantId = "another tenant";
		await page.InvokeAsync(() => Button(page, "Save").Click());

		// The field error shows inside the still-open panel.
		page.WaitForAssertion(() => Assert.Contains("The user is not in your tenant.", page.Find(".offcanvas").TextContent), Wait);
		await page.InvokeAsync(() => page.Find(".offcanvas select").Change(Driver.Id));
		await page.InvokeAsync(() => Button(page, "Save").Click());
		// The panel closes only after a save the server accepts.
		page.WaitForAssertion(() => Assert.Empty(page.FindAll(".offcanvas")), Wait);
		// Exactly one award is stored, which shows the refused attempt left nothing behind.
		Assert.Equal(Driver.Id, Assert.Single(Store.Set<UserAwardEditModel>()).AwardedToUserId);
	}

	[Fact]
	public async Task Saving_an_award_with_no_user_shows_the_error_and_stores_nothing()
	{
		await SignInAs(AccountType.TenantAdmin);
		var page = Render<UserAwardsPage>();
		page.WaitForElement(".bi-plus-circle-fill", Wait);
		await page.InvokeAsync(() => page.Find(".bi-plus-circle-fill").Click());
		page.WaitForElement(".offcanvas input[type=number]", Wait);
		await page.InvokeAsync(() => page.Find(".offcanvas input[type=number]").Change("5"));
		await page.InvokeAsync(() => Button(page, "Save").Click());

		// The server stores nothing when the user is missing, as the next line checks.
		page.WaitForAssertion(() => Assert.Contains("The User field is required.", page.Markup), Wait);
		Assert.Empty(Store.Set<UserAwardEditModel>());
	}

	[Fact]
	public async Task A_tenant_admin_deletes_an_award_after_the_confirm()
	{
		await SignInAs(AccountType.TenantAdmin);
		Award(Driver, 25);
		var toasts = Render<ToastComponent>();
		var page = Render<UserAwardsPage>();
		page.WaitForElement(".bi-pencil-fill", Wait);
		await page.InvokeAsync(() => page.Find(".bi-pencil-fill").Click());
		// Retried until the edit panel has rendered its Delete button.
		page.WaitForAssertion(() => Button(page, "Delete"), Wait);
		await page.InvokeAsync(() => Button(page, "Delete").Click());

		// The confirm message names the award's points.
		toasts.WaitForAssertion(() => Assert.Contains("delete award 25", toasts.Markup), Wait);
		await toasts.InvokeAsync(() => toasts.FindAll("button").Single(b => b.TextContent == "Yes").Click());
		// Removing the only award of 25 drops the footer to 0.
		page.WaitForAssertion(() => Assert.Contains("Total: 0", page.Markup), Wait);
		Assert.Empty(Store.Set<UserAwardEditModel>());
	}

	[Fact]
	public async Task Export_to_Excel_downloads_a_workbook_with_every_row()
	{
		await SignInAs(AccountType.TenantAdmin);
		Award(Driver, 10);
		Award(NewDriver("Olga"), 5);
		// The handler matches any arguments. SetVoidResult completes the call so the page's export
		// can finish.
		var download = JSInterop.SetupVoid("DownloadFileFromStream", _ => true);
		download.SetVoidResult();
		var page = Render<UserAwardsPage>();
		// 10 plus 5 gives 15, so both rows are loaded before exporting.
		page.WaitForAssertion(() => Assert.Contains("Total: 15", page.Markup), Wait);

		await page.InvokeAsync(() => page.FindAll("button").Single(b => b.TextContent.Contains("Export to Excel")).Click());
		page.WaitForAssertion(() => Assert.Single(download.Invocations), Wait);
		var call = download.Invocations.Single();
		// The first argument is the file name and the second is the DotNetStreamReference carrying
		// the workbook.
		Assert.Equal("ExportedData.xlsx", call.Arguments[0]);
		// The grid has let go of the stream by now; a MemoryStream still hands out its bytes.
		var workbook = new MemoryStream(((MemoryStream)((DotNetStreamReference)call.Arguments[1]!).Stream).ToArray());
		// MiniExcel reads the first row as headers, so each row becomes a dictionary keyed by the
		// column titles "User" and "Points".
		var rows = workbook.Query(useHeaderRow: true).Cast<IDictionary<string, object>>().ToList();
		// Both sides are ordered, so the export's row order doesn't matter.
		Assert.Equal(new[] { "Drew Driver 10", "Olga Other 5" }, rows.Select(r => $"{r["User"]} {r["Points"]}").Order());
	}

	[Fact]
	public async Task A_driver_sees_only_their_own_awards_and_their_total()
	{
		await SignInAs(AccountType.Driver);
		Award(Driver, 10);
		Award(Driver, 25);
		Award(NewDriver("Olga"), 5);
		var page = Render<UserAwardsPage>();

		// The first column holds the points. Only Drew's 10 and 25 show, and Olga's 5 is left out.
		page.WaitForAssertion(() => Assert.Equal(new[] { "10", "25" }, page.FindAll("tbody tr td:first-child").Select(c => c.TextContent).Order()), Wait);
		Assert.Contains("Total: 35", page.Markup);
		// The heading names the signed-in driver.
		Assert.Contains("Drew Driver's Points Earned", page.Markup);
	}

	[Fact]
	public async Task The_leaderboard_ranks_the_current_month_apart_from_all_time()
	{
		await SignInAs(AccountType.Driver);
		var olga = NewDriver("Olga");
		// The 30 points dated a month ago count only toward All Time.
		Award(Driver, 30, DateTime.UtcNow.AddMonths(-1));
		Award(Driver, 5);
		Award(olga, 10);
		var page = Render<LeaderboardPage>();
		// Joins each table row's cell texts with spaces, giving strings such as "1. Olga Other
		// 10".
		string[] Ranks() => page.FindAll("table tr").Select(r => string.Join(" ", r.Children.Select(c => c.TextContent))).ToArray();

		// For this month, Olga's 10 outranks Drew's 5.
		page.WaitForAssertion(() => Assert.Equal(new[] { "1. Olga Other 10", "2. Drew Driver 5" }, Ranks()), Wait);
		await page.InvokeAsync(() => page.FindAll("span").Single(s => s.TextContent == "All Time").Click());
		// For All Time, Drew has 30 plus 5, which is 35 and ahead of Olga's 10.
		page.WaitForAssertion(() => Assert.Equal(new[] { "1. Drew Driver 35", "2. Olga Other 10" }, Ranks()), Wait);
	}
}
