/*
 * Tests the pending-change workflow. Edits that a driver makes to a location are stored as
 * PendingChange records instead of being applied, and a tenant admin approves them with points or
 * rejects them on the dashboard. The constructor seeds each test's own Store with one location and
 * the PPE, note categories and award amounts to choose from. Drivers act either through a rendered
 * LocationDetailView or straight through the API, using the Client and Propose helpers, each with
 * its own cookie-holding HttpClient. Dashboard then signs the test context in as the tenant admin.
 * The checks read the Store to show what did and did not reach the location.
 */
extern alias server;
using System.Net.Http.Json;
using Bunit;
using LorlaNor.Client.Components.Global;
using LorlaNor.Client.Pages.Dashboard;
using LorlaNor.Client.Pages.Locations;
using LorlaNor.Shared.Constants.Authentication;
using LorlaNor.Shared.Models.AwardAmounts;
using LorlaNor.Shared.Models.Locations;
using LorlaNor.Shared.Models.NoteCategories;
using LorlaNor.Shared.Models.Ppes;
using LorlaNor.Shared.Models.UserAwards;
using LorlaNor.Shared.Models.Users;
using Microsoft.AspNetCore.Components.Forms;
using server::LorlaNor.Server.Api;
using static LorlaNor.Tests.LocationDetailTests;

namespace LorlaNor.Tests;

public class PendingChangesTests : PageTest
{
	/// <summary>
	/// The same object that was added to the Store, so its fields can be checked without an API
	/// call.
	/// </summary>
	private LocationEditModel _location;
	/// <summary>
	/// Confirm prompts are rendered in this separate component, so "Yes" is clicked here and not on
	/// the page.
	/// </summary>
	private IRenderedComponent<ToastComponent> _toast;

	/// <summary>
	/// A location with one direction, and the PPE, note categories and award amounts to choose from.
	/// </summary>
	public PendingChangesTests()
	{
		// Applies to every wait below that has no timeout of its own.
		DefaultWaitTimeout = TimeSpan.FromSeconds(5);
		Store.Set<PpeEditModel>().Add(new PpeEditModel { Id = "vest", Name = "Safety vest" });
		Store.Set<NoteCategoryEditModel>().Add(new NoteCategoryEditModel { Id = "gate", Name = "Gate" });
		// These two amounts become the options of the points select in the approve modal.
		Store.Set<AwardAmountEditModel>().AddRange(new[] { new AwardAmountEditModel { Id = "a10", Amount = 10 }, new AwardAmountEditModel { Id = "a25", Amount = 25 } });
		// The baseline for every test: phone 5550000000, one stored direction, and no notes, PPE,
		// photos or contacts.
		Store.Set<LocationEditModel>().Add(_location = new LocationEditModel
		{
			Id = "loc1", Name = "North Yard", Phone = "5550000000",
			Directions = { new LocationDirectionEditModel { Id = "dir1", LocationId = "loc1", Title = "From the north", Direction = "Exit 12" } },
		});
	}

	/// <summary>
	/// A client of the stand-in server signed in as the seeded user of that account type (or the given e-mail).
	/// </summary>
	private async Task<HttpClient> Client(string accountType, string email = null)
	{
		var client = Server.CreateClient();
		// The login response is not checked here, unlike in SignInAs. The e-mail override is
		// needed for users that are added during a test, such as d2.
		await client.PostAsync("/Account/Login", new FormUrlEncodedContent(new Dictionary<string, string> { ["email"] = email ?? SeededUser(accountType).Email }));
		return client;
	}

	/// <summary>
	/// The driver proposes a new phone and a note through the API.
	/// </summary>
	private async Task Propose(HttpClient driver, string phone)
	{
		// Propose sends two changes, a phone update and a note. A different phone yields two
		// PendingChange records, which is why the tests call Dashboard(2).
		var location = await driver.GetFromJsonAsync<LocationEditModel>("api/Locations/GetById?id=loc1&pendingChangeId=");
		location.Phone = phone;
		(await driver.PostAsJsonAsync("api/Locations/Update", location)).EnsureSuccessStatusCode();
		(await driver.PostAsJsonAsync("api/Locations/AddNote", new LocationNoteEditModel { LocationId = "loc1", NoteCategoryId = "gate", Note = "Ring twice" })).EnsureSuccessStatusCode();
	}

	/// <summary>
	/// Signs the test context in as the tenant admin, then waits until exactly this many cards show
	/// an Approve button.
	/// </summary>
	private async Task<IRenderedComponent<AdminDashboardPage>> Dashboard(int cards)
	{
		await SignInAs(AccountType.TenantAdmin);
		_toast = Render<ToastComponent>();
		var page = Render<AdminDashboardPage>();
		page.WaitForAssertion(() => Assert.Equal(cards, page.FindAll("button").Count(b => b.TextContent == "Approve")));
		return page;
	}

	/// <summary>
	/// Opens the first card's modal, chooses the points by option value ("10" or "25"), then
	/// confirms with the modal's own Approve button.
	/// </summary>
	private static void Approve(IRenderedComponent<AdminDashboardPage> page, string points)
	{
		Click(page, "button", "Approve", 0);
		Set(page, ".modal select", points);
		Click(page, ".modal button", "Approve");
	}

	[Fact]
	public async Task A_drivers_edits_on_the_view_stay_pending_and_only_the_driver_sees_them()
	{
		await SignInAs(AccountType.Driver);
		_toast = Render<ToastComponent>();
		var page = Render<LocationDetailView>(p => p.Add(x => x.Id, "loc1"));
		// Open clicks the icon at the given index and waits for its panel. SaveAndWait waits until
		// the panel has closed and the new text is shown, so that the next Open cannot find the
		// old panel.
		void Open(string icon, int index) { Click(page, icon, "", index); page.WaitForElement(".offcanvas"); }
		void SaveAndWait(string shown) { Click(page, "Save"); page.WaitForAssertion(() => Assert.True(page.FindAll(".offcanvas").Count == 0 && page.Markup.Contains(shown))); }

		Open("i.bi-pencil", 0);
		// The phone is typed as digits and rendered formatted: 5551112222 becomes (555) 111-2222.
		Set(page, ".offcanvas input[placeholder^='(']", "5551112222");
		SaveAndWait("(555) 111-2222");
		// Plus icons are picked by position: 3 adds PPE, 2 a note, 0 a photo and 4 a contact.
		Open("i.bi-plus", 3);
		Set(page, ".offcanvas input[type=checkbox]", true);
		SaveAndWait("Safety vest");
		Open("i.bi-plus", 2);
		Set(page, ".offcanvas select", "gate");
		Set(page, ".offcanvas textarea", "Ring twice");
		SaveAndWait("Ring twice");
		Open("i.bi-plus", 0);
		// The upload must report "uploaded" before Save, so that the saved photo carries its
		// /api/file/ address.
		page.FindComponent<InputFile>().UploadFiles(InputFileContent.CreateFromText("jpeg", "yard.jpg", contentType: "image/jpeg"));
		page.WaitForAssertion(() => Assert.Contains("uploaded", page.Markup));
		SaveAndWait("/api/file/");
		Open("i.bi-plus", 4);
		Fill(page, "First Name", "Carla");
		SaveAndWait("Carla");
		// The second pencil opens the existing direction, which is then deleted once the toast is
		// confirmed.
		Open("i.bi-pencil", 1);
		Click(page, "Delete");
		Click(_toast, "Yes");
		page.WaitForAssertion(() => Assert.Contains("deleted", page.Markup));

		// Six actions give six records: phone, PPE, note, photo, contact and the direction delete.
		Assert.Equal(6, Store.Set<PendingChange>().Count);
		Assert.Equal(5, page.FindAll("span.yellow").Count(s => s.TextContent == "Pending"));
		// The stored location is unchanged. The phone is still the original, PPE and notes are
		// empty, there are no photos or contacts, and the direction remains.
		Assert.Equal(("5550000000", 0, 0, 0, 1), (_location.Phone, _location.PPESelections.Count + _location.Notes.Count, _location.LocationPhotos.Count, _location.Contacts.Count, _location.Directions.Count));
		// A dispatcher sees the original phone, no pending flag, no notes, and a direction that is
		// not marked, so only the proposing driver sees the pending edits.
		var seenByDispatcher = await (await Client(AccountType.Dispatcher)).GetFromJsonAsync<LocationEditModel>("api/Locations/GetById?id=loc1&pendingChangeId=");
		Assert.Equal(("5550000000", false, 0, 1), (seenByDispatcher.Phone, seenByDispatcher.HasPendingChange, seenByDispatcher.Notes.Count, seenByDispatcher.Directions.Count(d => !d.HasPendingChange)));
	}

	[Fact]
	public async Task A_driver_edits_a_pending_note_and_then_withdraws_it()
	{
		// Proposing the current phone adds no record, which leaves only the note pending. That is
		// why Single holds below.
		await Propose(await Client(AccountType.Driver), "5550000000");
		await SignInAs(AccountType.Driver);
		_toast = Render<ToastComponent>();
		var page = Render<LocationDetailView>(p => p.Add(x => x.Id, "loc1"));
		// The third pencil belongs to the pending note.
		Click(page, "i.bi-pencil", "", 2);
		Set(page, ".offcanvas textarea", "Ring three times");
		Click(page, "Save");
		page.WaitForAssertion(() => Assert.True(page.FindAll(".offcanvas").Count == 0 && page.Markup.Contains("Ring three times")));
		// Editing a pending note rewrites the JsonChange of its existing record instead of adding
		// a new one.
		Assert.Contains("Ring three times", Assert.Single(Store.Set<PendingChange>()).JsonChange);

		Click(page, "i.bi-pencil", "", 2);
		Click(page, "Delete");
		Click(_toast, "Yes");
		page.WaitForAssertion(() => Assert.Contains("No notes", page.Markup));
		// Deleting a pending note removes its record rather than proposing a delete.
		Assert.Empty(Store.Set<PendingChange>());
	}

	[Fact]
	public async Task The_dashboard_lists_the_open_changes_with_both_values_and_the_driver_filter_narrows_them()
	{
		await Propose(await Client(AccountType.Driver), "5551112222");
		// The second driver shares the seeded driver's tenant, so their change reaches the same
		// admin dashboard.
		Store.Set<UserEditModel>().Add(new UserEditModel { Id = "d2", FirstName = "Second", LastName = "Driver", Email = "second@company.example", AccountType = AccountType.Driver, TenantId = SeededUser(AccountType.Driver).TenantId });
		var second = await Client(AccountType.Driver, "second@company.example");
		(await second.DeleteAsync("api/Locations/DeleteDirection?id=dir1&isPendingChange=False")).EnsureSuccessStatusCode();

		var page = await Dashboard(3);
		// A phone card shows both the proposed value and the current one.
		Assert.Contains("Phone: 5551112222", page.Markup);
		Assert.Contains("Phone: 5550000000", page.Markup);
		Assert.Contains("Delete Direction", page.Markup);
		// Filtering by the second driver's id leaves only their direction card.
		Fill(page, "Driver", "d2");
		page.WaitForAssertion(() => Assert.Single(page.FindAll("button"), b => b.TextContent == "Approve"));
		Assert.Contains("Second Driver", page.Markup);
	}

	[Fact]
	public async Task Approving_with_points_applies_the_change_and_awards_the_driver()
	{
		await Propose(await Client(AccountType.Driver), "5551112222");
		var page = await Dashboard(2);
		// 25 points go to the first card and 10 to the one that remains, so the awards are
		// recorded in that order.
		Approve(page, "25");
		page.WaitForAssertion(() => Assert.Single(page.FindAll("button"), b => b.TextContent == "Approve"));
		Approve(page, "10");
		page.WaitForAssertion(() => Assert.Contains("No Pending Changes to Approve", page.Markup));

		var location = Store.Set<LocationEditModel>().Single();
		Assert.Equal(("5551112222", "Ring twice"), (location.Phone, location.Notes.Single().Note));
		Assert.Equal(new[] { 25, 10 }, Store.Set<UserAwardEditModel>().Where(a => a.AwardedToUserId == SeededUser(AccountType.Driver).Id && a.LocationId == "loc1").Select(a => a.Points));
	}

	[Fact]
	public async Task Approving_without_points_shows_the_error_and_applies_nothing()
	{
		await Propose(await Client(AccountType.Driver), "5551112222");
		var page = await Dashboard(2);
		// Confirming with no points chosen fails validation in the modal.
		Click(page, "button", "Approve", 0);
		Click(page, ".modal button", "Approve");
		page.WaitForAssertion(() => Assert.Contains("The Points field is required.", page.Markup));
		// A direct API approve that carries no points is refused as well, so the server enforces
		// the rule too.
		var refused = await (await Client(AccountType.TenantAdmin)).PostAsJsonAsync("api/PendingChanges/Approve", new { Id = Store.Set<PendingChange>()[0].Id });
		Assert.Equal(System.Net.HttpStatusCode.BadRequest, refused.StatusCode);
		// The phone is unchanged and both records are still open.
		Assert.Equal(("5550000000", 2), (_location.Phone, Store.Set<PendingChange>().Count));
		Assert.Empty(Store.Set<UserAwardEditModel>());
	}

	[Fact]
	public async Task Rejecting_after_the_confirm_closes_the_change_and_changes_nothing()
	{
		await Propose(await Client(AccountType.Driver), "5551112222");
		var page = await Dashboard(2);
		// The change is closed only after the toast's Yes. The one record left is the note.
		Click(page, "button", "Reject");
		Click(_toast, "Yes");
		page.WaitForAssertion(() => Assert.Single(page.FindAll("button"), b => b.TextContent == "Approve"));
		Assert.Equal(("5550000000", 1), (_location.Phone, Store.Set<PendingChange>().Count));
		Assert.Empty(Store.Set<UserAwardEditModel>());
	}
}
