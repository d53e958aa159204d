/*
 * Drives the location detail page as a dispatcher. It creates a location with geocoded
 * coordinates, checks validation, adds, edits and deletes entries on the Notes, Directions,
 * Contacts and Photos tabs, and deletes the location. Open seeds the Store and renders the toast
 * before the page, so confirmations have a place to show. Fill, Click and Set wait for their
 * target and then act through InvokeAsync(...).Wait() on the renderer's thread. Save and
 * DeleteOpened wait for a markup text that proves the page re-rendered. Assertions then read the
 * seeded _location instance, whose lists the page's saves change.
 */
using System.IO.Compression;
using Bunit;
using LorlaNor.Client.Components.Global;
using LorlaNor.Client.Pages.Locations;
using LorlaNor.Shared.Constants.Authentication;
using LorlaNor.Shared.Models.Locations;
using LorlaNor.Shared.Models.NoteCategories;
using LorlaNor.Shared.Models.Sendgrid;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.Extensions.DependencyInjection;

namespace LorlaNor.Tests;

public class LocationDetailTests : PageTest
{
	/// <summary>
	/// The instance placed in the Store. Tests read its Notes, Directions, Contacts and
	/// LocationPhotos afterwards, so they pass only if saves update this instance.
	/// </summary>
	private LocationEditModel _location;
	private IRenderedComponent<ToastComponent> _toast;

	/// <summary>
	/// Every wait without its own timeout in this class gets five seconds.
	/// </summary>
	public LocationDetailTests() => DefaultWaitTimeout = TimeSpan.FromSeconds(5);

	/// <summary>
	/// Signs in as the Dispatcher, seeds a location and two note categories, and opens the location on the named tab.
	/// </summary>
	private async Task<IRenderedComponent<LocationDetail>> Open(string tab, string id = "loc1")
	{
		await SignInAs(AccountType.Dispatcher);
		// Two note categories, "gate" and "dock", for the Notes tab's select.
		Store.Set<NoteCategoryEditModel>().AddRange(new[] { new NoteCategoryEditModel { Id = "gate", Name = "Gate" }, new NoteCategoryEditModel { Id = "dock", Name = "Dock" } });
		// The seeded location is always "loc1". Passing a null id opens a new location instead,
		// which shows "Cancel" rather than the seeded name once loaded.
		Store.Set<LocationEditModel>().Add(_location = new LocationEditModel { Id = "loc1", Name = "North Yard", City = "Springfield" });
		_toast = Render<ToastComponent>();
		var page = Render<LocationDetail>(p => p.Add(x => x.Id, id));
		page.WaitForAssertion(() => Assert.Contains(id == null ? "Cancel" : "North Yard", page.Markup));
		// With a null tab, the page stays on whatever it shows first.
		if (tab != null) Click(page, "button.nav-link", tab);
		return page;
	}

	/// <summary>
	/// Changes the input of the (last) label with this text, on the renderer's thread like Click.
	/// </summary>
	internal static void Fill<T>(IRenderedComponent<T> page, string label, string value) where T : IComponent
	{
		// Follows the label's for attribute to its input. Last is taken because the panel and the
		// page can both show a label with the same text.
		AngleSharp.Dom.IElement Input() => page.Find("#" + page.FindAll("label").Last(l => l.TextContent.Trim() == label).GetAttribute("for"));
		page.WaitForAssertion(() => Input());
		// The .Wait() blocks until the renderer has handled the change.
		page.InvokeAsync(() => Input().Change(value)).Wait();
	}

	/// <summary>
	/// Clicks the enabled element whose text starts with the given one (the last, or the one at index), once the page
	/// shows it. The click is made on the renderer's thread, so no render can replace the element between finding and clicking.
	/// </summary>
	internal static void Click<T>(IRenderedComponent<T> page, string selector, string text, int index = -1) where T : IComponent
	{
		// StartsWith means an empty text matches every enabled element of the selector, which is
		// how icon elements are picked by position.
		List<AngleSharp.Dom.IElement> Found() => page.FindAll(selector).Where(e => e.TextContent.Trim().StartsWith(text) && !e.HasAttribute("disabled")).ToList();
		// There must be more elements than the index. With the default of -1 one is enough, and
		// with index 1 two are needed.
		page.WaitForAssertion(() => Assert.True(Found().Count > Math.Max(index, 0)));
		page.InvokeAsync(() =>
		{
			var found = Found();
			// An index of -1 picks the last match.
			found[index < 0 ? found.Count - 1 : index].Click();
		}).Wait();
	}

	/// <summary>
	/// Changes the element matching the selector (the one at index) once the page shows it, on the renderer's thread.
	/// </summary>
	internal static void Set<T>(IRenderedComponent<T> page, string selector, object value, int index = 0) where T : IComponent
	{
		page.WaitForAssertion(() => Assert.True(page.FindAll(selector).Count > index));
		page.InvokeAsync(() => page.FindAll(selector)[index].Change(value)).Wait();
	}

	/// <summary>
	/// Two-argument calls such as Click(page, "Save") land here and look only at buttons.
	/// </summary>
	internal static void Click<T>(IRenderedComponent<T> page, string text) where T : IComponent => Click(page, "button", text);

	/// <summary>
	/// Writes the offcanvas form's HTML text (the editor's stand-in) and saves it.
	/// </summary>
	private static void Save(IRenderedComponent<LocationDetail> page, string text, string shown)
	{
		// Sets the panel's textarea directly as the entry's text.
		Set(page, ".offcanvas textarea", text);
		Click(page, "Save");
		// The panel must be closed and the expected text shown in the same render.
		page.WaitForAssertion(() => Assert.True(page.FindAll(".offcanvas").Count == 0 && page.Markup.Contains(shown)));
	}

	private void DeleteOpened(IRenderedComponent<LocationDetail> page, string shown)
	{
		Click(page, "Delete");
		// Answers the confirm in the separately rendered toast.
		Click(_toast, "Yes");
		page.WaitForAssertion(() => Assert.Contains(shown, page.Markup));
	}

	[Fact]
	public async Task A_new_location_at_a_known_address_finds_its_coordinates_and_an_unknown_address_is_not_found()
	{
		var page = await Open(null, null);
		// Fills the new location's fields by their labels.
		foreach (var (label, value) in new[] { ("Name", "Springfield Depot"), ("Address", "200 W Main St"), ("City", "Springfield"), ("State", "OH"), ("Zip", "45502") })
			Fill(page, label, value);
		Click(page, "Generate Lat/Long From Address");
		// The first number input holds the latitude found for the address.
		page.WaitForAssertion(() => Assert.Equal("39.9242", page.FindAll("input[type=number]")[0].GetAttribute("value")));
		Click(page, "Save & continue");
		// The Delete button appears once the location is saved and being edited.
		page.WaitForAssertion(() => Assert.Contains(page.FindAll("button"), b => b.TextContent == "Delete"));
		Assert.Contains(Store.Set<LocationEditModel>(), l => l.Name == "Springfield Depot" && l.Latitude == 39.9242m && l.Longitude == -83.8088m);

		Fill(page, "City", "Nowhere");
		Fill(page, "Zip", "99999");
		Click(page, "Generate Lat/Long From Address");
		// An unknown address gives a "Location not found" toast instead of coordinates.
		_toast.WaitForAssertion(() => Assert.Contains("Location not found", _toast.Markup));
	}

	[Fact]
	public async Task Saving_a_location_without_a_name_shows_the_error_and_saves_nothing()
	{
		var page = await Open(null, null);
		Fill(page, "City", "Springfield");
		Click(page, "Save");
		page.WaitForAssertion(() => Assert.Contains("The Name field is required.", page.Markup));
		// The only stored location is still the seeded one.
		Assert.Single(Store.Set<LocationEditModel>());
	}

	[Fact]
	public async Task Notes_are_added_in_their_categories_edited_and_deleted()
	{
		var page = await Open("Notes");
		// The tab header counts the notes after each save, as in "Notes (2)".
		foreach (var (category, text, count) in new[] { ("gate", "Ring the bell", 1), ("dock", "Back in slowly", 2) })
		{
			Click(page, "Add Note");
			Set(page, ".offcanvas select", category);
			Save(page, text, $"Notes ({count})");
		}
		// Index 0 edits the first note's pencil. The later call without an index deletes through
		// the last one.
		Click(page, "i.bi-pencil-fill", "", 0);
		Save(page, "Back in very slowly", "very slowly");
		Click(page, "i.bi-pencil-fill", "");
		DeleteOpened(page, "Notes (1)");
		// The remaining note is the dock note carrying the edited text. So the first pencil was
		// the dock note and the last was the gate note.
		var note = Assert.Single(_location.Notes);
		Assert.Equal(("dock", "Back in very slowly"), (note.NoteCategoryId, note.Note));
		Assert.Contains("Dock", page.Markup);
	}

	[Fact]
	public async Task Directions_are_added_edited_and_deleted()
	{
		var page = await Open("Directions");
		foreach (var (title, count) in new[] { ("From the north", 1), ("From the south", 2) })
		{
			Click(page, "Add Directions");
			page.WaitForElement(".offcanvas input");
			Fill(page, "Title", title);
			Save(page, "Exit 12, then left", $"Directions ({count})");
		}
		Click(page, "i.bi-pencil-fill", "", 0);
		Save(page, "Exit 14, then right", "Exit 14");
		Click(page, "i.bi-pencil-fill", "");
		DeleteOpened(page, "Directions (1)");
		// Here the remaining entry is the first one added, now with the edited text, so the
		// directions list in the order they were added.
		Assert.Equal(("From the north", "Exit 14, then right"), (_location.Directions.Single().Title, _location.Directions[0].Direction));
	}

	[Fact]
	public async Task Contacts_are_added_edited_and_deleted_through_the_grid()
	{
		var page = await Open("Contacts");
		foreach (var (first, phone) in new[] { ("Ann", "5551234567"), ("Bob", "5559876543") })
		{
			Click(page, "Add Contact");
			page.WaitForElement(".offcanvas input");
			Fill(page, "First Name", first);
			Fill(page, "Last Name", "Shipping");
			// The phone input is the panel input whose placeholder starts with "(".
			Set(page, ".offcanvas input[placeholder^='(']", phone);
			Click(page, "Save");
			page.WaitForAssertion(() => Assert.Contains(first, page.Find("tbody").TextContent));
		}
		// Clicking a contact's name in the grid opens it for editing.
		Click(page, "div.hover-link", "Ann");
		page.WaitForElement(".offcanvas input");
		Fill(page, "Position", "Foreman");
		Click(page, "Save");
		page.WaitForAssertion(() => Assert.Contains("Foreman", page.Find("tbody").TextContent));
		Click(page, "div.hover-link", "Bob");
		DeleteOpened(page, "Contacts (1)");
		page.WaitForAssertion(() => Assert.DoesNotContain("Bob", page.Find("tbody").TextContent));
		// The phone is stored as the ten digits typed.
		Assert.Equal(("Ann", "Foreman", "5551234567"), (_location.Contacts.Single().FirstName, _location.Contacts[0].Position, _location.Contacts[0].Phone));
	}

	[Fact]
	public async Task Photos_are_uploaded_downloaded_emailed_as_a_zip_edited_and_deleted()
	{
		var page = await Open("Photos");
		foreach (var (name, count) in new[] { ("dock.jpg", 1), ("gate.png", 2) })
		{
			Click(page, "Add Photo or File");
			// Both files are uploaded with the image/jpeg content type.
			page.WaitForComponent<InputFile>().UploadFiles(InputFileContent.CreateFromText(name + " bytes", name, contentType: "image/jpeg"));
			page.WaitForAssertion(() => Assert.Contains("uploaded", page.Markup));
			// The ampersand is HTML-encoded in the markup.
			Save(page, "Seen from " + name, $"Photos &amp; Documents ({count})");
		}
		page.WaitForAssertion(() => Assert.Equal(2, page.FindAll("tbody img").Count));

		// The first row's download icon downloads dock.jpg.
		Click(page, "i.bi-download", "", 0);
		page.WaitForAssertion(() => Assert.Equal("dock.jpg", JSInterop.VerifyInvoke("DownloadFile").Arguments[0]));

		for (var row = 0; row < 2; row++)
		{
			Set(page, "tbody input[type=checkbox]", true, row);
			// The button counts the ticked rows.
			page.WaitForAssertion(() => Assert.Contains($"Download ({row + 1})", page.Markup));
		}
		Click(page, "Download (2)");
		// Downloading several rows gives a toast about a download link, and a mail is recorded to
		// the dispatcher's address.
		_toast.WaitForAssertion(() => Assert.Contains("download link", _toast.Markup));
		Click(_toast, "OK");
		var mail = Store.Set<SendGridEventViewModel>().First();
		Assert.Equal("dispatcher@company.example", mail.Email);
		// The mail subject ends with the link. Slicing from "/api/file/" gives a relative URL that
		// Http can fetch.
		using var zip = new ZipArchive(new MemoryStream(await Http.GetByteArrayAsync(mail.Subject[mail.Subject.IndexOf("/api/file/")..])));
		// Zip entries are named with their position prefixed: 1- and 2-.
		Assert.Equal(new[] { "1-dock.jpg", "2-gate.png" }, zip.Entries.Select(e => e.Name));

		// Clicking a row's image opens that photo's panel.
		Click(page, "tbody img", "", 0);
		Save(page, "The loading dock", "The loading dock");
		Click(page, "tbody img", "", 1);
		DeleteOpened(page, "Photos &amp; Documents (1)");
		Assert.Equal("The loading dock", _location.LocationPhotos.Single().Note);

		Click(page, "tbody img", "", 0);
		// Reopens the photo that is left and uploads a PDF into it, which the panel lists by name.
		page.WaitForComponent<InputFile>().UploadFiles(InputFileContent.CreateFromText("yard bytes", "yard.pdf", contentType: "application/pdf"));
		page.WaitForAssertion(() => Assert.Contains("yard.pdf", page.Find(".offcanvas table").TextContent));
	}

	[Fact]
	public async Task A_photo_saved_without_a_file_is_refused()
	{
		var page = await Open("Photos");
		Click(page, "Add Photo or File");
		Click(page, "Save");
		page.WaitForAssertion(() => Assert.Contains("Select a file to upload.", page.Markup));
		// A photo without a file is refused before anything is added to the location.
		Assert.Empty(_location.LocationPhotos);
	}

	[Fact]
	public async Task A_location_is_deleted_after_the_confirm()
	{
		var page = await Open(null);
		Click(page, "Delete");
		// Answering No leaves the location stored.
		Click(_toast, "No");
		Assert.Single(Store.Set<LocationEditModel>());
		Click(page, "Delete");
		Click(_toast, "Yes");
		// After the confirmed delete, the page navigates to the locations list.
		page.WaitForAssertion(() => Assert.EndsWith("/locations", Services.GetRequiredService<NavigationManager>().Uri));
		Assert.Empty(Store.Set<LocationEditModel>());
	}
}
