/*
 * Tests the profile page as the seeded driver. OpenProfileAsDriver signs in, waits for the profile
 * to load, switches to edit mode and waits until the form holds the user's values. Each test then
 * edits, uploads or requests a password reset, and checks the page, the shared
 * ProfileStateContainer and the Store.
 */
extern alias server;
using Bunit;
using server::LorlaNor.Server.Api;
using LorlaNor.Client.Pages.Profile;
using LorlaNor.Client.StateContainers;
using LorlaNor.Shared.Constants.Authentication;
using LorlaNor.Shared.Models.Sendgrid;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.Extensions.DependencyInjection;
using static LorlaNor.Tests.AdministrationTests;

namespace LorlaNor.Tests;

public class ProfileTests : PageTest
{
	/// <summary>
	/// Longer than the other tests' waits, and it applies to every wait here.
	/// </summary>
	public ProfileTests() => DefaultWaitTimeout = TimeSpan.FromSeconds(10);

	private async Task<IRenderedComponent<ProfileEditPage>> OpenProfileAsDriver()
	{
		await SignInAs(AccountType.Driver);
		var cut = Render<ProfileEditPage>();
		cut.WaitForAssertion(() => Assert.Contains(User.LastName, cut.Markup));
		cut.Find("#editprofile").Click();
		// Waits until the form is filled, so that the edits below are not made against an empty
		// form.
		cut.WaitForAssertion(() => Assert.Equal(User.FirstName, Field(cut, "First Name").GetAttribute("value")));
		return cut;
	}

	/// <summary>
	/// Sends the same four bytes each time. Only the file name and the content type vary between
	/// tests.
	/// </summary>
	private static void Upload(IRenderedComponent<ProfileEditPage> cut, string name, string type)
		=> cut.FindComponent<InputFile>().UploadFiles(InputFileContent.CreateFromBinary(new byte[] { 137, 80, 78, 71 }, name, null, type));

	[Fact]
	public async Task The_driver_changes_last_name_and_picture_and_the_page_and_sidebar_follow()
	{
		var cut = await OpenProfileAsDriver();
		Field(cut, "Last Name").Change("Drover");
		Upload(cut, "me.png", "image/png");
		cut.WaitForAssertion(() => Assert.Contains("src=\"/api/file/", cut.Markup));
		cut.Find("form#UserForm").Submit();
		// The new name reaches the shared state container, not just this page.
		cut.WaitForAssertion(() => Assert.Equal("Drover", Services.GetRequiredService<ProfileStateContainer>().Profile.LastName));
		// The form disappearing shows that saving left edit mode.
		cut.WaitForAssertion(() => Assert.Empty(cut.FindAll("form#UserForm")));
		cut.WaitForAssertion(() => Assert.Contains("Drover", cut.Markup));
		var me = SeededUser(AccountType.Driver);
		Assert.StartsWith("/api/file/", me.ProfileImageUrl);
		// The stored file is served back with the content type it was uploaded with.
		Assert.Contains("image/png", (await Http.GetAsync(me.ProfileImageUrl)).Content.Headers.ContentType.ToString());
	}

	[Fact]
	public async Task Saving_the_profile_without_a_first_name_shows_the_error()
	{
		var cut = await OpenProfileAsDriver();
		Field(cut, "First Name").Change("");
		cut.Find("form#UserForm").Submit();
		cut.WaitForAssertion(() => Assert.Contains("The First Name field is required.", cut.Markup));
		// The seeded first name stays the same, so the invalid form never reached the server.
		Assert.Equal("Drew", SeededUser(AccountType.Driver).FirstName);
	}

	[Fact]
	public async Task A_file_that_is_not_an_image_is_refused()
	{
		var cut = await OpenProfileAsDriver();
		Upload(cut, "notes.txt", "text/plain");
		cut.WaitForAssertion(() => Assert.Contains("File type not allowed.", cut.Markup));
		// The refused upload stores no file.
		Assert.Empty(Store.Set<FileApi.StoredFile>());
	}

	[Fact]
	public async Task Reset_password_after_signing_in_records_the_email_to_the_driver()
	{
		var cut = await OpenProfileAsDriver();
		Click(cut, "Send Password Reset Email");
		// The reset request is recorded as an event for the driver's own e-mail.
		cut.WaitForAssertion(() => Assert.Contains(Store.Set<SendGridEventViewModel>(), e => e.Email == User.Email));
	}
}
