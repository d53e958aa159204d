/*
 * Drives the administration pages for tenants, users, features and account type defaults, plus
 * impersonation, through bUnit renders while signed in as a system admin or a tenant admin. Each
 * test checks both the rendered markup and the shared Store that the server calls update. A test
 * signs in first, then renders a page and acts through Click, Field and form submits. It waits
 * with WaitForAssertion because the page's server calls finish asynchronously. OtherTenant and
 * RenderUsers set up state that several tests share, and the constructor raises the default
 * timeout for every wait in the class.
 */
extern alias server;
using System.Net.Http.Json;
using AngleSharp.Dom;
using Bunit;
using Bunit.TestDoubles;
using server::LorlaNor.Server;
using LorlaNor.Client.Components.Global;
using LorlaNor.Client.Pages.Administration.AccountTypeDefaults;
using LorlaNor.Client.Pages.Administration.Features;
using LorlaNor.Client.Pages.Administration.Tenants;
using LorlaNor.Client.Pages.Administration.Users;
using LorlaNor.Shared.Constants.Authentication;
using LorlaNor.Shared.Constants.Features;
using LorlaNor.Shared.Constants.Permission;
using LorlaNor.Shared.Models.AccountTypes;
using LorlaNor.Shared.Models.Features;
using LorlaNor.Shared.Models.Sendgrid;
using LorlaNor.Shared.Models.Tenants;
using LorlaNor.Shared.Models.Users;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.DependencyInjection;

namespace LorlaNor.Tests;

public class AdministrationTests : PageTest
{
	// The machine is shared: give the server's answers time.
	public AdministrationTests() => DefaultWaitTimeout = TimeSpan.FromSeconds(10);

	/// <summary>
	/// Matches on the exact trimmed text of a button, link or hover-link div and clicks the first
	/// match. First throws when nothing matches, so a caller can wrap this in WaitForAssertion and
	/// have it retried until the page renders the element.
	/// </summary>
	public static void Click<T>(IRenderedComponent<T> cut, string text) where T : IComponent
		=> cut.FindAll("button, a, div.hover-link").First(b => b.TextContent.Trim() == text).Click();

	/// <summary>
	/// Adds a second tenant and one driver in it, Olga, straight into the Store. Tests use it to
	/// check that another tenant's users are hidden from a tenant admin or removed along with their
	/// tenant.
	/// </summary>
	private TenantEditModel OtherTenant()
	{
		var tenant = new TenantEditModel { Id = Store.NewId(), Name = "Other Haulage" };
		Store.Set<TenantEditModel>().Add(tenant);
		Store.Set<UserEditModel>().Add(new UserEditModel { Id = Store.NewId(), FirstName = "Olga", LastName = "Other", Email = "olga@other.example", AccountType = AccountType.Driver, TenantId = tenant.Id });
		return tenant;
	}

	/// <summary>
	/// Returns only once "Add User" is in the markup, so callers never act on a grid that is still
	/// loading. Tenant admin tests pass null and system admin tests pass Store.TenantId.
	/// </summary>
	private IRenderedComponent<UserGridPage> RenderUsers(string tenantId)
	{
		var cut = Render<UserGridPage>(p => p.Add(x => x.TenantId, tenantId));
		cut.WaitForAssertion(() => Assert.Contains("Add User", cut.Markup));
		return cut;
	}

	[Fact]
	public async Task The_system_admin_adds_a_tenant()
	{
		await SignInAs(AccountType.SystemAdmin);
		var cut = Render<TenantGridPage>();
		cut.WaitForAssertion(() => Assert.Contains("Lorla Trucking", cut.Markup));
		Click(cut, "Add Tenant");
		// The form only exists after the click has re-rendered the page, so the field lookup and
		// the change are retried together.
		cut.WaitForAssertion(() => Field(cut, "Tenant Name").Change("Northern Freight"));
		cut.WaitForAssertion(() => cut.Find("form#TenantForm").Submit());
		// The Store is checked before the table, which shows that the save reached the server
		// before the grid was expected to refresh.
		cut.WaitForAssertion(() => Assert.Contains(Store.Set<TenantEditModel>(), t => t.Name == "Northern Freight"));
		cut.WaitForAssertion(() => Assert.Contains("Northern Freight", cut.Find("table").TextContent));
	}

	[Fact]
	public async Task The_system_admin_adds_a_tenant_admin_to_a_tenant_with_the_account_type_defaults()
	{
		await SignInAs(AccountType.SystemAdmin);
		var cut = RenderUsers(Store.TenantId);
		Click(cut, "Add User");
		// No permission is ticked anywhere in this test, so the non-empty Permissions asserted
		// below can only come from the account type's defaults.
		cut.WaitForAssertion(() => Field(cut, "Account Type").Change(AccountType.TenantAdmin));
		Field(cut, "First Name").Change("Nina");
		Field(cut, "Last Name").Change("North");
		Field(cut, "Email").Change("nina@company.example");
		cut.Find("form#UserForm").Submit();
		// The Permissions.Count condition stops the wait from ending on a half-saved user that has
		// the email but no permissions yet.
		cut.WaitForAssertion(() => Assert.Contains(Store.Set<UserEditModel>(), u => u.Email == "nina@company.example" && u.Permissions.Count > 0));
		var nina = Store.Set<UserEditModel>().Single(u => u.Email == "nina@company.example");
		Assert.Equal((Store.TenantId, AccountType.TenantAdmin), (nina.TenantId, nina.AccountType));
		Assert.Contains(Permissions.Project.EditFeature, nina.Permissions);
	}

	[Fact]
	public async Task Saving_a_user_without_a_first_name_shows_the_error()
	{
		await SignInAs(AccountType.TenantAdmin);
		// A tenant admin opens the grid without a tenant id.
		var cut = RenderUsers(null);
		Click(cut, "Add User");
		cut.WaitForAssertion(() => Field(cut, "Last Name").Change("Nameless"));
		cut.Find("form#UserForm").Submit();
		cut.WaitForAssertion(() => Assert.Contains("The First Name field is required.", cut.Markup));
		// Failing validation must stop the save, not just show the message.
		Assert.DoesNotContain(Store.Set<UserEditModel>(), u => u.LastName == "Nameless");
	}

	[Fact]
	public async Task The_users_grid_shows_a_ten_digit_phone_number_with_its_leading_zero()
	{
		SeededUser(AccountType.Driver).PhoneNumber = "0123456789";
		await SignInAs(AccountType.TenantAdmin);
		var cut = RenderUsers(null);
		cut.WaitForAssertion(() => Assert.Contains("(012) 345-6789", cut.Find("table").TextContent));
	}

	[Fact]
	public async Task A_tenant_admin_lists_and_adds_only_users_of_their_own_tenant()
	{
		var other = OtherTenant();
		await SignInAs(AccountType.TenantAdmin);
		var cut = RenderUsers(null);
		// Wait for the admin's own driver to appear before the absence checks, so they don't pass
		// on an empty grid.
		cut.WaitForAssertion(() => Assert.Contains("Drew", cut.Markup));
		Assert.DoesNotContain("Olga", cut.Markup);
		Assert.DoesNotContain("Company", cut.Markup);

		// Posts straight to the API with the other tenant's id, going around the page. The request
		// still succeeds, but the assertion below shows the stored user lands in the admin's own
		// tenant.
		var sneaked = await Http.PostAsJsonAsync("/api/User/Add", new UserEditModel { FirstName = "Sly", LastName = "Sneak", AccountType = AccountType.Driver, TenantId = other.Id });
		sneaked.EnsureSuccessStatusCode();
		Assert.Equal(Store.TenantId, Store.Set<UserEditModel>().Single(u => u.FirstName == "Sly").TenantId);
	}

	[Fact]
	public async Task Tenant_settings_in_the_sidebar_edit_the_tenant_admins_own_tenant()
	{
		await SignInAs(AccountType.TenantAdmin);
		var cut = Render<Sidebar>();
		// The sidebar link is retried until it renders.
		cut.WaitForAssertion(() => Click(cut, "Tenant Settings"));
		// The form opens holding the signed-in admin's own tenant name, read from the input's
		// value attribute.
		cut.WaitForAssertion(() => Assert.Equal("Lorla Trucking", Field(cut, "Tenant Name").GetAttribute("value")));
		Field(cut, "Tenant Name").Change("Lorla Logistics");
		cut.Find("form#TenantForm").Submit();
		// The rename is looked up by Store.TenantId, which confirms the edit targeted the admin's
		// tenant.
		cut.WaitForAssertion(() => Assert.Equal("Lorla Logistics", Store.Set<TenantEditModel>().Single(t => t.Id == Store.TenantId).Name));
	}

	[Fact]
	public async Task Save_and_email_and_save_and_text_are_recorded_as_sent_messages_under_the_recipients_tenant()
	{
		await SignInAs(AccountType.SystemAdmin);
		var driver = SeededUser(AccountType.Driver);
		driver.PhoneNumber = "5551234567";
		var cut = RenderUsers(Store.TenantId);
		// Clicking the user's first name in the grid opens that user's edit form. The form is
		// opened again before the text, because it closes after each save.
		cut.WaitForAssertion(() => Click(cut, "Drew"));
		cut.WaitForAssertion(() => Click(cut, "Save & Email"));
		// The email is recorded as a Delivered event for the driver's address, filed under the
		// seeded tenant.
		cut.WaitForAssertion(() => Assert.Contains(Store.Set<SendGridEventViewModel>(), e => e.Email == driver.Email && e.EventType == "Delivered" && e.TenantId == Store.TenantId));
		cut.WaitForAssertion(() => Click(cut, "Drew"));
		cut.WaitForAssertion(() => Click(cut, "Save & Text"));
		// The text message is recorded in the same set, with the phone number held in the Email
		// field.
		cut.WaitForAssertion(() => Assert.Contains(Store.Set<SendGridEventViewModel>(), e => e.Email == "5551234567" && e.TenantId == Store.TenantId));
	}

	[Fact]
	public async Task Switching_multi_tenancy_off_hides_tenant_management()
	{
		await SignInAs(AccountType.SystemAdmin);
		var cut = Render<FeatureGridPage>();
		cut.WaitForAssertion(() => Click(cut, FeaturesType.MultiTenancy));
		// Unchecks the feature's only checkbox in its form before the save.
		cut.WaitForAssertion(() => cut.Find("form#FeatureForm input[type=checkbox]").Change(false));
		cut.Find("form#FeatureForm").Submit();
		cut.WaitForAssertion(() => Assert.False(Store.Set<FeatureEditModel>().Single(f => f.Name == FeaturesType.MultiTenancy).IsEnabled));
		var sidebar = Render<Sidebar>();
		// Waiting for "User Accounts" first means the absence check below runs on a sidebar that
		// has rendered its links. Otherwise it could pass on an empty render.
		sidebar.WaitForAssertion(() => Assert.Contains("User Accounts", sidebar.Markup));
		Assert.DoesNotContain("Tenant Management", sidebar.Markup);
	}

	[Fact]
	public async Task Account_type_defaults_are_saved()
	{
		await SignInAs(AccountType.SystemAdmin);
		var cut = Render<AccountTypeGridPage>();
		cut.WaitForAssertion(() => Click(cut, AccountType.Driver));
		// Allowed: View, Edit; defaulted: View, Edit.
		cut.WaitForAssertion(() => cut.FindAll("input[type=checkbox]")[1].Change(false));
		cut.WaitForAssertion(() => cut.FindAll("input[type=checkbox]")[2].Change(true));
		cut.WaitForAssertion(() => cut.Find("form#AccountTypeForm").Submit());
		// This reference is taken before the save completes. The retried assertion below passes
		// only once the save has updated this stored instance.
		var driver = Store.Set<AccountTypeEditModel>().Single(a => a.Name == AccountType.Driver);
		cut.WaitForAssertion(() => Assert.Equal(new[] { Permissions.Project.ViewFeature }, driver.PermissionsDefaulted));
		Assert.Equal(new[] { Permissions.Project.ViewFeature }, driver.PermissionsAllowed);
	}

	[Fact]
	public async Task The_system_admin_impersonates_a_driver_and_ends_it()
	{
		await SignInAs(AccountType.SystemAdmin);
		var driver = SeededUser(AccountType.Driver);
		var cut = RenderUsers(Store.TenantId);
		cut.WaitForAssertion(() => Click(cut, "Drew"));
		cut.WaitForAssertion(() => Click(cut, "Impersonate User"));
		// A non-empty navigation history shows the page navigated away after starting the
		// impersonation.
		cut.WaitForAssertion(() => Assert.NotEmpty(Services.GetRequiredService<BunitNavigationManager>().History));
		// While impersonating, the profile endpoint returns the driver. After EndImpersonation it
		// returns the signed-in user again.
		Assert.Equal(driver.Id, (await Http.GetFromJsonAsync<UserEditModel>("/api/Profile/GetProfile")).Id);
		(await Http.GetAsync("/api/Impersonation/EndImpersonation")).EnsureSuccessStatusCode();
		Assert.Equal(User.Id, (await Http.GetFromJsonAsync<UserEditModel>("/api/Profile/GetProfile")).Id);
	}

	[Fact]
	public async Task Deleting_a_tenant_removes_its_users()
	{
		var other = OtherTenant();
		await SignInAs(AccountType.SystemAdmin);
		var toast = Render<ToastComponent>();
		var cut = Render<TenantGridPage>();
		cut.WaitForAssertion(() => Click(cut, other.Name));
		cut.WaitForAssertion(() => Click(cut, "Delete"));
		// The tenant is still stored after Delete, because deletion waits for the toast's
		// confirmation.
		cut.WaitForAssertion(() => Assert.Contains(Store.Set<TenantEditModel>(), t => t.Id == other.Id));
		// The toast is rendered as its own component before the grid, so the confirm box has a
		// place to show up.
		toast.WaitForAssertion(() => Click(toast, "Yes"));
		// Deleting the tenant also removes its users, and the tenant itself is checked once that
		// has happened.
		cut.WaitForAssertion(() => Assert.DoesNotContain(Store.Set<UserEditModel>(), u => u.TenantId == other.Id));
		Assert.DoesNotContain(Store.Set<TenantEditModel>(), t => t.Id == other.Id);
	}
}
