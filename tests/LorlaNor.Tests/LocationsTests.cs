/*
 * Exercises the locations list page against the in-process server. Each test first calls SignInAs,
 * which must come before Render so that the client services and the signed-in HttpClient are
 * registered. It then either seeds locations straight into the server's Store or imports a CSV
 * through the page, renders LocationsPage, and checks both the markup and the Store. Seed skips
 * the API entirely, while Import drives the real upload path. The page loads through HTTP round
 * trips, so every check waits instead of reading the markup at once.
 */
using Bunit;
using LorlaNor.Client.Pages.Locations;
using LorlaNor.Shared.Constants.Authentication;
using LorlaNor.Shared.Models.Locations;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.Extensions.DependencyInjection;

namespace LorlaNor.Tests;

public class LocationsTests : PageTest
{
	/// <summary>
	/// Upper bound on how long each retrying wait may run before it fails.
	/// </summary>
	private static readonly TimeSpan Wait = TimeSpan.FromSeconds(5);

	/// <summary>
	/// Latitude and longitude default to null, which is how the driver test makes an unplaced
	/// location. The fresh Guid Id lets tests match the edit and view URLs.
	/// </summary>
	private LocationEditModel Seed(string name, string city, string state, decimal? lat = null, decimal? lng = null)
	{
		var location = new LocationEditModel { Id = Guid.NewGuid().ToString(), Name = name, Address = "1 Main St", City = city, State = state, Zip = "00000", Latitude = lat, Longitude = lng };
		Store.Set<LocationEditModel>().Add(location);
		return location;
	}

	/// <summary>
	/// Clicks the first rounded button to open the upload panel. It then waits until an InputFile
	/// has rendered, because FindComponent throws if it is called before that rerender. The page is
	/// returned while the import may still be running, so callers must wait on its outcome.
	/// </summary>
	private IRenderedComponent<LocationsPage> Import(string csv)
	{
		var page = Render<LocationsPage>();
		page.WaitForElement("button.rounded", Wait).Click();
		page.WaitForState(() => page.FindComponents<InputFile>().Count > 0, Wait);
		page.FindComponent<InputFile>().UploadFiles(InputFileContent.CreateFromText(csv, "locations.csv"));
		return page;
	}

	[Fact]
	public async Task A_dispatcher_imports_a_csv_into_placed_locations_with_their_contact_note_and_direction()
	{
		await SignInAs(AccountType.Dispatcher);
		// The rows mix \n and \r\n endings, and the third name is quoted with a comma inside it.
		// The import must therefore handle both line endings and CSV quoting, and still count 13
		// columns per row.
		var page = Import(
			"A1,Dayton Dock,100 E Monument Ave,Dayton,OH,45402,(937) 555-0100,Warehouse,B1,Pat Lee,US,Ring the bell,Use gate 3\n" +
			"A2,Columbus Yard,50 W Broad St,Columbus,OH,43215,,Yard,,,,,\r\n" +
			"A3,\"Indy Depot, North\",1 Nowhere Rd,Indianapolis,IN,46204,,Depot,,,,,\n");

		// The quoted name appearing in the table shows that the import has finished and that the
		// comma stayed part of the name.
		page.WaitForAssertion(() => Assert.Contains("Indy Depot, North", page.Find("table").TextContent), Wait);
		var locations = Store.Set<LocationEditModel>();
		Assert.Equal(3, locations.Count);
		var dayton = locations.Single(l => l.Name == "Dayton Dock");
		// The CSV carries no coordinates, so these values were filled in during the import.
		Assert.Equal((39.7632m, -84.1893m), (dayton.Latitude, dayton.Longitude));
		// The single contact column "Pat Lee" is split into a first and a last name.
		Assert.Equal(("Pat", "Lee"), (dayton.Contacts.Single().FirstName, dayton.Contacts.Single().LastName));
		Assert.Equal("Ring the bell", dayton.Notes.Single().Note);
		Assert.Equal("Use gate 3", dayton.Directions.Single().Direction);
		// Placed by its zip and city although the street is not in the table.
		Assert.Equal(39.7684m, locations.Single(l => l.State == "IN").Latitude);
	}

	[Fact]
	public async Task A_csv_with_a_bad_row_shows_the_servers_message_and_imports_nothing()
	{
		await SignInAs(AccountType.Dispatcher);
		// The first row is valid and the second has only three columns.
		var page = Import("A1,Dayton Dock,100 E Monument Ave,Dayton,OH,45402,,,,,US,,\nA2,Columbus Yard,50 W Broad St\n");

		// Rows are counted from 1 with no header line, so the short second line is reported as Row
		// 2.
		page.WaitForAssertion(() => Assert.Contains("Row 2: expected 13 columns but found 3.", page.Find(".invalid-feedback").TextContent), Wait);
		// The valid first row was not saved either, so a single bad row rejects the whole file.
		Assert.Empty(Store.Set<LocationEditModel>());
	}

	[Fact]
	public async Task Search_finds_one_location_its_row_opens_the_edit_page_for_a_dispatcher_and_clear_brings_all_back()
	{
		await SignInAs(AccountType.Dispatcher);
		Seed("Dayton Dock", "Dayton", "OH");
		var columbus = Seed("Columbus Yard", "Columbus", "OH");
		var page = Render<LocationsPage>();
		page.WaitForAssertion(() => Assert.Contains("Dayton Dock", page.Markup), Wait);

		// The lowercase fragment "colum" matches "Columbus Yard", so the search is a partial match
		// that ignores case.
		page.Find("input[placeholder='Search Name']").Change("colum");
		page.WaitForAssertion(() => Assert.DoesNotContain("Dayton Dock", page.Markup), Wait);
		// For a dispatcher, clicking a name goes to the edit route.
		page.FindAll(".hover-link").Single(e => e.TextContent == "Columbus Yard").Click();
		Assert.EndsWith($"/location/edit/{columbus.Id}", Services.GetRequiredService<NavigationManager>().Uri);

		page.FindAll("button").Single(b => b.TextContent == "Clear").Click();
		page.WaitForAssertion(() => Assert.Contains("Dayton Dock", page.Markup), Wait);
		// This task completes only if the renderer hit an unhandled exception, so it is still
		// pending after search and Clear if neither one threw.
		Assert.False(Renderer.UnhandledException.IsCompleted);
	}

	[Fact]
	public async Task A_driver_sees_the_miles_from_the_device_only_for_placed_locations_and_a_row_opens_the_view_page()
	{
		await SignInAs(AccountType.Driver);
		// Only this location has coordinates. The next one is left unplaced.
		var columbus = Seed("Columbus Yard", "Columbus", "OH", 39.9623m, -83.0007m);
		Seed("Unplaced Lot", "Nowhere", "OH");
		var page = Render<LocationsPage>();

		// The device (client appsettings) is in Dayton, 39.7589 -84.1916: 64.71 miles from Columbus as the crow flies.
		page.WaitForAssertion(() => Assert.Contains("64.71 mi", page.FindAll("tbody tr").Single(r => r.TextContent.Contains("Columbus Yard")).TextContent), Wait);
		// An unplaced location shows no distance text at all.
		Assert.DoesNotContain(" mi", page.FindAll("tbody tr").Single(r => r.TextContent.Contains("Unplaced Lot")).TextContent);
		LocationDetailTests.Click(page, ".hover-link", "Columbus Yard", 0);
		// A driver is sent to the view route, not the edit route.
		Assert.EndsWith($"/location/view/{columbus.Id}", Services.GetRequiredService<NavigationManager>().Uri);
	}

	[Fact]
	public async Task The_map_view_marks_only_the_locations_inside_its_bounds_opens_an_info_window_and_keeps_its_view()
	{
		await SignInAs(AccountType.Dispatcher);
		var dayton = Seed("Dayton Dock", "Dayton", "OH", 39.7632m, -84.1893m);
		// Montreal lies outside the map's initial bounds.
		Seed("Montreal Yard", "Montreal", "QC", 45.5017m, -73.5673m);
		var page = Render<LocationsPage>();

		// Switches the page from the list to the map view.
		page.WaitForElement("input#map", Wait).Change("map");
		page.WaitForAssertion(() => Assert.Contains("Dayton Dock", page.Find("#map1").TextContent), Wait);
		Assert.DoesNotContain("Montreal Yard", page.Find("#map1").TextContent);
		// The table drops Montreal too, so in map view the list follows the map's bounds.
		Assert.DoesNotContain("Montreal Yard", page.Find("tbody").TextContent);

		// Clicking the marker opens its info window, and the window holds a link to the view page.
		page.Find("#map1 button").Click();
		page.WaitForAssertion(() => Assert.Equal($"/location/view/{dayton.Id}", page.Find("#map1 a").GetAttribute("href")), Wait);
		// In Loose mode every JS call is recorded. A localStorage write of previousZoom shows the
		// map stored its view.
		Assert.Contains(JSInterop.Invocations, i => i.Identifier == "localStorage.setItem" && (string)i.Arguments[0] == "previousZoom");

		// Shown again, the map is a new one and gets its markers again.
		page.Find("input#list").Change("list");
		// Switching back to the map creates a new map instance, which has to be given its markers
		// again.
		page.Find("input#map").Change("map");
		page.WaitForAssertion(() => Assert.Contains("Dayton Dock", page.Find("#map1").TextContent), Wait);
	}
}
