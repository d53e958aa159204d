/*
 * Tests incident reports: a driver filing one with photos, the required date of occurrence,
 * answers that reveal follow-up fields, the admin list with its name search, and read-only viewing
 * with deletion. File seeds an incident together with an IncidentsApi.Filed record that links it
 * to a user and the tenant. Page events run through InvokeAsync, and each wait is bounded by the
 * ten-second Wait.
 */
extern alias server;
using AngleSharp.Dom;
using Bunit;
using server::LorlaNor.Server;
using server::LorlaNor.Server.Api;
using LorlaNor.Client.Components.Global;
using LorlaNor.Client.Pages.Incidents;
using LorlaNor.Shared.Constants.Authentication;
using LorlaNor.Shared.Models.Incidents;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.Extensions.DependencyInjection;

namespace LorlaNor.Tests;

public class IncidentsTests : PageTest
{
	private static readonly TimeSpan Wait = TimeSpan.FromSeconds(10);

	/// <summary>
	/// Single throws unless exactly one button has this trimmed text.
	/// </summary>
	private static IElement Button(IRenderedComponent<IncidentDetail> page, string text) => page.FindAll("button").Single(b => b.TextContent.Trim() == text);

	/// <summary>
	/// Returns the new incident's id. The Filed record ties that id to the given user and to
	/// Store.TenantId.
	/// </summary>
	private string File(string driverName, string userId)
	{
		var id = Guid.NewGuid().ToString();
		Store.Set<IncidentEditModel>().Add(new IncidentEditModel { Id = id, DriverName = driverName, TruckNumber = "T-7", IncidentDate = DateTime.UtcNow, SupervisorReportedDate = DateTime.UtcNow });
		Store.Set<IncidentsApi.Filed>().Add(new IncidentsApi.Filed(id, userId, Store.TenantId));
		return id;
	}

	[Fact]
	public async Task A_driver_reports_an_incident_with_two_photos()
	{
		await SignInAs(AccountType.Driver);
		var page = Render<IncidentDetail>();
		// The Name field is filled in from the signed-in driver before anything is typed.
		page.WaitForAssertion(() => Assert.Equal("Drew Driver", Field(page, "Name").GetAttribute("value")), Wait);

		await page.InvokeAsync(() => Field(page, "Date of Occurrence").Change("2025-03-04"));
		// The supervisor date is set through its own input, found by id, in date-and-time form.
		await page.InvokeAsync(() => page.Find("#SupervisorReportedDate-selected-date").Change("2025-03-04T10:30"));
		page.FindComponent<InputFile>().UploadFiles(InputFileContent.CreateFromText("first photo", "dent.jpg"));
		// Waiting for the first name before the second upload keeps the two uploads apart.
		page.WaitForAssertion(() => Assert.Contains("dent.jpg", page.Markup), Wait);
		// 2048 single-byte characters make a 2048-byte file, and 2048 divided by 1024 is shown as
		// "2 KB".
		page.FindComponent<InputFile>().UploadFiles(InputFileContent.CreateFromText(new string('x', 2048), "trailer.jpg"));
		page.WaitForAssertion(() => Assert.Contains("2 KB", page.Find("table").TextContent), Wait);
		await page.InvokeAsync(() => Button(page, "Save").Click());

		// A successful save navigates to the incidents list.
		page.WaitForAssertion(() => Assert.EndsWith("/incidents", Services.GetRequiredService<NavigationManager>().Uri), Wait);
		var report = Assert.Single(Store.Set<IncidentEditModel>());
		Assert.Equal("Drew Driver", report.DriverName);
		// Photos are stored in upload order.
		Assert.Equal(new[] { "dent.jpg", "trailer.jpg" }, report.IncidentPhotos.Select(p => p.OriginalFileName));
		// Each photo's UploadedFileId matches a file the file API stored.
		Assert.All(report.IncidentPhotos, p => Assert.Contains(Store.Set<FileApi.StoredFile>(), f => f.File.Id == p.UploadedFileId));
	}

	[Fact]
	public async Task Saving_an_incident_with_no_date_of_occurrence_shows_the_error()
	{
		await SignInAs(AccountType.Driver);
		var page = Render<IncidentDetail>();
		page.WaitForAssertion(() => Assert.Equal("Drew Driver", Field(page, "Name").GetAttribute("value")), Wait);
		// Only the supervisor date is filled, so the date of occurrence stays empty.
		await page.InvokeAsync(() => page.Find("#SupervisorReportedDate-selected-date").Change("2025-03-04T10:30"));
		await page.InvokeAsync(() => Button(page, "Save").Click());

		page.WaitForAssertion(() => Assert.Contains("The Date of Occurrence field is required.", page.Markup), Wait);
		Assert.Empty(Store.Set<IncidentEditModel>());
	}

	[Fact]
	public async Task The_answers_show_the_medical_services_and_the_follow_up_fields()
	{
		await SignInAs(AccountType.Driver);
		var page = Render<IncidentDetail>();
		// Waits for the question to render before checking that the follow-up prompts are hidden.
		page.WaitForAssertion(() => Field(page, "Did you require medical attention?"), Wait);
		Assert.DoesNotContain("Who provided the service?", page.Markup);
		Assert.DoesNotContain("How many and when?", page.Markup);

		await page.InvokeAsync(() => Field(page, "Did you require medical attention?").Change(true));
		await page.InvokeAsync(() => Field(page, "To your knowledge, has there been any other incident / accident of this type before?").Change(true));
		// Answering yes on medical attention shows the three service choices in this order, and
		// the prior-incident answer shows its follow-up question.
		page.WaitForAssertion(() => Assert.Equal(new[] { "Emergency", "Doctor", "First Aid" }, page.FindAll(".form-check-inline label").Select(l => l.TextContent)), Wait);
		Assert.Contains("How many and when?", page.Markup);
	}

	[Fact]
	public async Task The_list_shows_the_reports_and_finds_them_by_name()
	{
		await SignInAs(AccountType.TenantAdmin);
		File("Drew Driver", SeededUser(AccountType.Driver).Id);
		File("Olga Other", SeededUser(AccountType.Driver).Id);
		var page = Render<IncidentsPage>();
		page.WaitForAssertion(() => Assert.Equal(2, page.FindAll("tbody tr").Count), Wait);

		// The lowercase "olga" still matches "Olga Other".
		await page.InvokeAsync(() => page.Find("input[placeholder='Search Name']").Change("olga"));
		// The second column holds the driver's name.
		page.WaitForAssertion(() => Assert.Equal("Olga Other", Assert.Single(page.FindAll("tbody tr td:nth-child(2)")).TextContent.Trim()), Wait);
	}

	[Fact]
	public async Task The_tenant_admin_opens_a_report_read_only_and_deletes_it_after_the_confirm()
	{
		await SignInAs(AccountType.TenantAdmin);
		var id = File("Drew Driver", SeededUser(AccountType.Driver).Id);
		var toasts = Render<ToastComponent>();
		var page = Render<IncidentDetail>(p => p.Add(x => x.Id, id));
		// A later render may replace the input, so both are checked until they hold together.
		page.WaitForAssertion(() => Assert.Equal(("Drew Driver", true), (Field(page, "Name").GetAttribute("value"), Field(page, "Name").HasAttribute("disabled"))), Wait);
		// A report opened by id for the tenant admin has no Save button.
		Assert.DoesNotContain(page.FindAll("button"), b => b.TextContent.Trim() == "Save");

		await page.InvokeAsync(() => Button(page, "Delete").Click());
		// The delete waits for the message box's confirmation.
		toasts.WaitForElement(".hx-message-box", Wait);
		await toasts.InvokeAsync(() => toasts.FindAll("button").Single(b => b.TextContent == "Yes").Click());
		page.WaitForAssertion(() => Assert.Empty(Store.Set<IncidentEditModel>()), Wait);
		// After deleting, the page returns to the incidents list.
		Assert.EndsWith("/incidents", Services.GetRequiredService<NavigationManager>().Uri);
	}
}
