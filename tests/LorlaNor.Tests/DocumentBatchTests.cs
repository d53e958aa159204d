/*
 * Tests document batches: a driver scanning photos into a batch and submitting it, validation,
 * opening a batch as slides to download and email it, visibility per creator, deletion, and the
 * email events page. ScanOne drives the batch panel and the photo panel to the point where one
 * image needs only its type. SeedBatch writes finished, queued batches straight into the Store.
 * The local Click waits for an enabled button with exact text before clicking it.
 */
extern alias server;
using Bunit;
using LorlaNor.Client.Components.Global;
using LorlaNor.Client.Pages.DocumentBatchs;
using LorlaNor.Client.Pages.Sendgrid;
using LorlaNor.Shared.Constants.Authentication;
using LorlaNor.Shared.Models.DocumentBatchs;
using LorlaNor.Shared.Models.DocumentTypes;
using LorlaNor.Shared.Models.Sendgrid;
using server::LorlaNor.Server;

namespace LorlaNor.Tests;

public class DocumentBatchTests : PageTest
{
	/// <summary>
	/// Passed to the photo panel's ImageUpdated as the image data for each scan.
	/// </summary>
	private const string Jpeg = "data:image/jpeg;base64,/9j/2Q==";

	private void SeedDocumentTypes() => Store.Set<DocumentTypeEditModel>().AddRange(new[]
	{
		new DocumentTypeEditModel { Id = "bol", Name = "Bill of Lading", IsActive = true },
		new DocumentTypeEditModel { Id = "pod", Name = "Proof of Delivery", IsActive = true },
	});

	/// <summary>
	/// The button found by the last successful attempt is kept and clicked. Disabled buttons are
	/// skipped, so the wait lasts until the button becomes enabled.
	/// </summary>
	private static void Click(IRenderedComponent<DocumentBatchsPage> page, string text)
	{
		AngleSharp.Dom.IElement button = null;
		page.WaitForAssertion(() => button = page.FindAll("button").First(b => b.TextContent.Trim() == text && !b.HasAttribute("disabled")));
		button.Click();
	}

	/// <summary>
	/// Opens the batch panel, gives it a load number and scans one picture of the given type through the photo panel
	/// (the script's callback stands in for the picture the user crops).
	/// </summary>
	private async Task<IRenderedComponent<DocumentBatchsPage>> ScanOne(string loadNumber, string documentTypeId)
	{
		var page = Render<DocumentBatchsPage>();
		page.WaitForElement("i.bi-plus-circle-fill").Click();
		// The load number box is the form-control input without a placeholder.
		page.WaitForElement("input.form-control:not([placeholder])").Change(loadNumber);
		Click(page, "Add Photo");
		// ImageUpdated is a component method, so it is called through InvokeAsync on the
		// renderer's thread.
		await page.InvokeAsync(() => page.FindComponent<DocumentBatchPhotoEditModal>().Instance.ImageUpdated(Jpeg));
		// The document type select appears once the image is in. An empty id leaves the type
		// unset, which the validation test uses.
		page.WaitForElement("select").Change(documentTypeId);
		return page;
	}

	[Fact]
	public async Task A_driver_scans_two_documents_into_a_batch_and_submits_it()
	{
		await SignInAs(AccountType.Driver);
		SeedDocumentTypes();
		var page = await ScanOne("L-100", "bol");
		Click(page, "Save");
		// After the first photo is saved, the button to add more reads "Add Another Photo".
		Click(page, "Add Another Photo");
		await page.InvokeAsync(() => page.FindComponent<DocumentBatchPhotoEditModal>().Instance.ImageUpdated(Jpeg));
		page.WaitForElement("select").Change("pod");
		Click(page, "Save");
		Click(page, "Review and Submit");
		// The review lists the second document's type before submitting.
		page.WaitForAssertion(() => Assert.Contains("Proof of Delivery", page.Markup));
		Click(page, "Submit Documents");

		page.WaitForAssertion(() => Assert.Contains("L-100", page.Find("table tbody").TextContent));
		var batch = Assert.Single(Store.Set<DocumentBatchEditModel>());
		Assert.Equal(User.Id, batch.CreatedById);
		Assert.True(batch.Queued);
		// The documents keep the order they were scanned in.
		Assert.Equal(new[] { "bol", "pod" }, batch.Documents.Select(d => d.DocumentTypeId));
		// Every stored document points at an uploaded file under /api/file/ rather than holding a
		// data URL.
		Assert.All(batch.Documents, d => Assert.StartsWith("/api/file/", d.UrlFull));
		// The batch row shows a count of 2 documents.
		Assert.Contains(">2<", page.Find("table tbody").InnerHtml);
	}

	[Fact]
	public async Task Submitting_without_a_load_number_or_a_document_type_shows_the_error_and_saves_nothing()
	{
		await SignInAs(AccountType.Driver);
		SeedDocumentTypes();
		var page = await ScanOne("L-200", "");
		// The type error shows straight away and must be fixed before the photo can be saved.
		page.WaitForAssertion(() => Assert.Contains("The Document Type field is required.", page.Markup));
		page.Find("select").Change("bol");
		Click(page, "Save");
		Click(page, "Review and Submit");
		// Clears the load number on the review step so the submit fails on it.
		page.WaitForElement("input.form-control:not([placeholder])").Change("");
		Click(page, "Submit Documents");

		// Once, though the panel was covered by the photo panel and shown again in between.
		page.WaitForAssertion(() => Assert.Single(page.FindAll(".invalid-feedback"), e => e.TextContent == "The Load Number field is required."));
		// No batch is stored when the submit fails.
		Assert.Empty(Store.Set<DocumentBatchEditModel>());
	}

	/// <summary>
	/// Each file id becomes a "bol" document named id.jpeg, with both URLs set to /api/file/id.
	/// </summary>
	private DocumentBatchEditModel SeedBatch(string createdById, params string[] fileIds)
	{
		var batch = new DocumentBatchEditModel { Id = Store.NewId(), LoadNumber = "L-300", CreatedById = createdById, Queued = true, QueuedDateTimeUtc = DateTime.UtcNow };
		foreach (var id in fileIds)
			batch.Documents.Add(new LorlaNor.Shared.Models.Documents.DocumentEditModel { Id = id, DocumentTypeId = "bol", OriginalFileName = id + ".jpeg", Url = "/api/file/" + id, UrlFull = "/api/file/" + id });
		Store.Set<DocumentBatchEditModel>().Add(batch);
		return batch;
	}

	[Fact]
	public async Task A_batch_opens_as_slides_downloads_the_shown_one_and_is_emailed_to_each_address()
	{
		await SignInAs(AccountType.Driver);
		SeedBatch(User.Id, "first", "second");
		var page = Render<DocumentBatchsPage>();
		// The hover link on a batch row opens it as a carousel of its documents.
		page.WaitForElement("div.hover-link").Click();
		page.WaitForAssertion(() => Assert.Contains("/api/file/first", page.Find(".carousel-item img").GetAttribute("src")));
		page.Find(".carousel-control-next").Click();
		page.WaitForAssertion(() => Assert.Contains("/api/file/second", page.Find(".carousel-item img").GetAttribute("src")));
		Click(page, "Download");
		// Download uses the file name and URL of the slide on screen, which is the second after
		// the next control.
		Assert.Equal(new object[] { "second.jpeg", "/api/file/second" }, JSInterop.VerifyInvoke("DownloadFile").Arguments);

		Click(page, "Email");
		// Two addresses separated by a semicolon and a space.
		page.WaitForElement("input[placeholder='email@domain.com;email@domain.com']").Change("a@x.example; b@y.example");
		Click(page, "Send Email");

		// Four events but only two distinct addresses. Both were parsed from the input, with the
		// space trimmed.
		page.WaitForAssertion(() => Assert.Equal(4, Store.Set<SendGridEventViewModel>().Count));
		Assert.Equal(new[] { "a@x.example", "b@y.example" }, Store.Set<SendGridEventViewModel>().Select(e => e.Email).Distinct());
	}

	[Fact]
	public async Task A_driver_sees_only_their_own_batches()
	{
		await SignInAs(AccountType.Driver);
		// The batch belongs to a dispatcher, so the signed-in driver's list is empty.
		SeedBatch(SeededUser(AccountType.Dispatcher).Id);
		var page = Render<DocumentBatchsPage>();
		page.WaitForAssertion(() => Assert.Contains("No records available", page.Markup));
	}

	[Fact]
	public async Task A_tenant_admin_deletes_a_batch_after_the_confirm()
	{
		await SignInAs(AccountType.TenantAdmin);
		var batch = SeedBatch(SeededUser(AccountType.Driver).Id);
		var toast = Render<ToastComponent>();
		var page = Render<DocumentBatchsPage>();
		page.WaitForAssertion(() => Assert.Contains("Drew Driver", page.Markup));
		// The page opens existing batches only as slides; the panel's AddEdit(id) is what shows one for deleting.
		await page.InvokeAsync(() => page.FindComponent<DocumentBatchEditModal>().Instance.AddEdit(batch.Id));
		Click(page, "Delete");
		// The primary button in the message box confirms the delete.
		toast.WaitForElement(".hx-message-box button.btn-primary").Click();

		page.WaitForAssertion(() => Assert.Empty(Store.Set<DocumentBatchEditModel>()));
		page.WaitForAssertion(() => Assert.Contains("No records available", page.Markup));
	}

	[Fact]
	public async Task The_email_events_page_lists_each_message_once_and_its_detail_lists_the_message_events()
	{
		await SignInAs(AccountType.Dispatcher);
		// Sends one message to two addresses directly, without the page. The principal is built
		// from the signed-in user.
		Mail.Send(Store, AccountApiPrincipal(), "Documents for load L-1", "a@x.example", "b@y.example");
		var page = Render<SendgridEventsPage>();
		// Each message shows as a single row, whatever its number of events.
		page.WaitForAssertion(() => Assert.Equal(2, page.FindAll("table tbody tr").Count));
		Assert.Contains("Delivered", page.Find("table tbody").TextContent);

		// The search box narrows the list to the second address's row.
		page.Find("input[placeholder='Search...']").Change("b@y");
		page.WaitForAssertion(() => Assert.Single(page.FindAll("table tbody tr")));
		// The row's button expands a nested table listing that message's events.
		page.Find("table tbody button").Click();
		page.WaitForAssertion(() =>
		{
			var detail = page.Find("table tbody table").TextContent;
			Assert.Contains("Processed", detail);
			Assert.Contains("Delivered", detail);
		});
	}

	private System.Security.Claims.ClaimsPrincipal AccountApiPrincipal() => server::LorlaNor.Server.Api.AccountApi.Principal(User, null);
}
