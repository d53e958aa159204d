/*
 * Tests the reference-list pages for PPE, note categories, document types and award amounts, plus
 * the toolbox page. Each test renders a page over the server's Store and acts through its
 * offcanvas panel or grid. It then checks the grid and, where it applies, the selector endpoint
 * that other pages read. The toolbox page is a searchable grid for a dispatcher and a set of
 * ordered tiles for a driver.
 */
using System.Net.Http.Json;
using Bunit;
using LorlaNor.Client.Components.Global;
using LorlaNor.Client.Pages.AwardAmounts;
using LorlaNor.Client.Pages.DocumentTypes;
using LorlaNor.Client.Pages.NoteCategories;
using LorlaNor.Client.Pages.Ppes;
using LorlaNor.Client.Pages.ToolboxItems;
using LorlaNor.Shared.Constants.Authentication;
using LorlaNor.Shared.Models.DocumentTypes;
using LorlaNor.Shared.Models.Generic;
using LorlaNor.Shared.Models.NoteCategories;
using LorlaNor.Shared.Models.ToolboxItems;
using Microsoft.AspNetCore.Components;

namespace LorlaNor.Tests;

public class ReferenceListsTests : PageTest
{
	/// <summary>
	/// Upper bound on each retrying wait in this class.
	/// </summary>
	private static readonly TimeSpan Wait = TimeSpan.FromSeconds(5);

	/// <summary>
	/// The button text is trimmed because of surrounding whitespace. Single fails if the panel
	/// shows no Save button or more than one.
	/// </summary>
	private static void Save<T>(IRenderedComponent<T> page) where T : IComponent => page.FindAll(".offcanvas button").Single(b => b.TextContent.Trim() == "Save").Click();

	[Fact]
	public async Task A_ppe_added_in_the_panel_shows_in_the_grid_and_in_the_selector()
	{
		await SignInAs(AccountType.TenantAdmin);
		var page = Render<PpesPage>();
		// Waiting for the empty grid first ensures the Add button is clicked after the initial
		// load.
		page.WaitForAssertion(() => Assert.Contains("No records", page.Markup), Wait);

		page.FindAll("button").Single(b => b.TextContent.Trim() == "Add PPE").Click();
		page.Find(".offcanvas input[type=text]").Change("Hard hat");
		Save(page);

		page.WaitForAssertion(() => Assert.Contains("Hard hat", page.Find("table tbody").TextContent), Wait);
		// The selector holds exactly the new PPE, so it reads the same Store the grid does.
		var selector = await Http.GetFromJsonAsync<List<DropdownItem>>("/api/Ppes/GetSelector");
		Assert.Equal("Hard hat", Assert.Single(selector).Name);
	}

	[Fact]
	public async Task A_note_category_made_inactive_leaves_the_grid_until_show_inactive_is_ticked()
	{
		await SignInAs(AccountType.TenantAdmin);
		Store.Set<NoteCategoryEditModel>().Add(new NoteCategoryEditModel { Id = "gate", Name = "Gate code" });
		var page = Render<NoteCategoriesPage>();
		// Find throws until the row renders, so the click is retried inside the wait. The same
		// applies to the checkbox on the next line.
		page.WaitForAssertion(() => page.Find("table tbody div.hover-link").Click(), Wait);
		// Unticking this checkbox makes the category inactive.
		page.WaitForAssertion(() => page.Find(".offcanvas input[type=checkbox]").Change(false), Wait);
		Save(page);

		// Once inactive, the category leaves the default grid.
		page.WaitForAssertion(() => Assert.Contains("No records", page.Markup), Wait);
		// Ticking show inactive brings it back, marked Inactive.
		page.Find(".card-body input[type=checkbox]").Change(true);
		page.WaitForAssertion(() => Assert.Contains("Inactive", page.Find("table tbody").TextContent), Wait);
		// Inactive categories are left out of the selector.
		Assert.Empty(await Http.GetFromJsonAsync<List<DropdownItem>>("/api/NoteCategories/GetSelector"));
	}

	[Fact]
	public async Task A_document_type_is_deleted_only_after_the_confirm_is_answered_yes()
	{
		await SignInAs(AccountType.TenantAdmin);
		Store.Set<DocumentTypeEditModel>().Add(new DocumentTypeEditModel { Id = "bol", Name = "Bill of lading", IsActive = true });
		var toast = Render<ToastComponent>();
		var page = Render<DocumentTypesPage>();
		page.WaitForAssertion(() => page.Find("table tbody div.hover-link").Click(), Wait);
		page.WaitForAssertion(() => page.FindAll(".offcanvas button").Single(b => b.TextContent.Trim() == "Delete").Click(), Wait);

		// The confirm prompt names the item, and nothing has been deleted yet.
		toast.WaitForAssertion(() => Assert.Contains("Bill of lading", toast.Find(".hx-message-box").TextContent), Wait);
		Assert.Single(Store.Set<DocumentTypeEditModel>());
		// Only this Yes removes the record.
		toast.FindAll(".hx-message-box button").Single(b => b.TextContent == "Yes").Click();

		page.WaitForAssertion(() => Assert.Contains("No records", page.Markup), Wait);
		Assert.Empty(Store.Set<DocumentTypeEditModel>());
	}

	[Fact]
	public async Task An_award_amount_added_in_the_panel_reaches_the_amounts_selector()
	{
		await SignInAs(AccountType.TenantAdmin);
		var page = Render<AwardAmountsPage>();
		page.WaitForAssertion(() => Assert.Contains("No records", page.Markup), Wait);
		page.FindAll("button").Single(b => b.TextContent.Trim() == "Add Award Amount").Click();

		page.Find(".offcanvas input[type=number]").Change("50");
		Save(page);
		// The panel closing shows the save finished before the selector is read.
		page.WaitForAssertion(() => Assert.Empty(page.FindAll(".offcanvas")), Wait);
		var selector = await Http.GetFromJsonAsync<List<DropdownItem>>("/api/AwardAmounts/GetAmountsSelector");
		// The amount entered as 50 comes back as the selector Value "50".
		Assert.Equal("50", Assert.Single(selector).Value);
	}

	[Fact]
	public async Task The_dispatcher_searches_the_toolbox_grid_by_name_or_url()
	{
		await SignInAs(AccountType.Dispatcher);
		Store.Set<ToolboxItemEditModel>().AddRange(new[]
		{
			new ToolboxItemEditModel { Id = "fuel", Name = "Fuel card", Url = "https://fleetcards.example.com", Order = 1 },
			new ToolboxItemEditModel { Id = "wx", Name = "Weather", Url = "https://weather.example.com", Order = 2 },
		});
		var page = Render<ToolboxItemsPage>();
		page.WaitForAssertion(() => Assert.Contains("Weather", page.Find("table tbody").TextContent), Wait);

		// The search term appears only in the first item's URL, so the search covers URLs as well
		// as names.
		page.Find("input[placeholder='Search Name or URL']").Change("fleetcards");
		page.WaitForAssertion(() => Assert.DoesNotContain("Weather", page.Find("table tbody").TextContent), Wait);
		Assert.Contains("Fuel card", page.Find("table tbody").TextContent);
	}

	[Fact]
	public async Task The_driver_sees_the_toolbox_tiles_in_their_order_and_a_tile_opens_its_url()
	{
		await SignInAs(AccountType.Driver);
		Store.Set<ToolboxItemEditModel>().AddRange(new[]
		{
			new ToolboxItemEditModel { Id = "fuel", Name = "Fuel card", Url = "https://fuel.example.com", Order = 2 },
			new ToolboxItemEditModel { Id = "wx", Name = "Weather", Url = "https://weather.example.com", Order = 1 },
		});
		var page = Render<ToolboxItemsPage>();
		// Tiles follow Order rather than insertion order, so Weather (Order 1) comes first. A
		// driver gets no table.
		page.WaitForAssertion(() => Assert.Equal(new[] { "Weather", "Fuel card" }, page.FindAll(".dashboard-button").Select(t => t.TextContent.Trim())), Wait);
		Assert.Empty(page.FindAll("table"));

		page.Find(".dashboard-button").Click();
		// Loose-mode JS records the open call, which receives the tile's URL and "_blank".
		page.WaitForAssertion(() => Assert.Equal(new object[] { "https://weather.example.com", "_blank" }, JSInterop.Invocations["open"].Single().Arguments), Wait);
	}
}
