using System.ComponentModel.DataAnnotations;
using System.Security.Claims;
using LorlaNor.Shared.Attributes;
using LorlaNor.Shared.Config;
using LorlaNor.Shared.Constants.Authentication;
using LorlaNor.Shared.Constants.Permission;
using LorlaNor.Shared.Extensions;
using LorlaNor.Shared.Helpers;
using LorlaNor.Shared.Models.Users;
using ClaimTypes = LorlaNor.Shared.Constants.Authentication.ClaimTypes;
using Microsoft.AspNetCore.Authorization;
using Microsoft.Extensions.DependencyInjection;

namespace LorlaNor.Tests;

public class SharedRulesTests
{
	static readonly string[] Levels = { AccountType.Driver, AccountType.Dispatcher, AccountType.TenantAdmin, AccountType.SystemAdmin };

	static async Task<bool> Passes(string policy, params Claim[] claims)
	{
		var services = new ServiceCollection().AddLogging().AddAuthorizationCore(o => o.AddPolicies()).BuildServiceProvider();
		var user = new ClaimsPrincipal(new ClaimsIdentity(claims, "test"));
		return (await services.GetRequiredService<IAuthorizationService>().AuthorizeAsync(user, policy)).Succeeded;
	}

	[Fact]
	public async Task Each_account_type_policy_admits_its_level_and_those_above_and_none_below()
	{
		for (var p = 0; p < Levels.Length; p++)
			for (var u = 0; u < Levels.Length; u++)
				Assert.Equal(u >= p, await Passes(Levels[p], new Claim(ClaimTypes.AccountType, Levels[u])));
		Assert.True(await Passes(Policies.AnyUser, new Claim(ClaimTypes.AccountType, AccountType.Driver)));
		Assert.False(await Passes(Policies.AnyUser, new Claim(ClaimTypes.AccountType, AccountType.Developer)));
	}

	[Fact]
	public async Task A_permission_policy_passes_with_the_permission_claim_or_for_a_system_admin()
	{
		var driver = new Claim(ClaimTypes.AccountType, AccountType.Driver);
		Assert.True(await Passes(Permissions.Project.EditFeature, driver, new Claim(ClaimTypes.Permission, Permissions.Project.EditFeature)));
		Assert.False(await Passes(Permissions.Project.EditFeature, driver, new Claim(ClaimTypes.Permission, Permissions.Project.ViewFeature)));
		Assert.True(await Passes(Permissions.Project.ViewFeature, new Claim(ClaimTypes.AccountType, AccountType.SystemAdmin)));
	}

	[Fact]
	public void Claim_extensions_match_type_and_value()
	{
		var user = new ClaimsPrincipal(new ClaimsIdentity(new[] { new Claim(ClaimTypes.AccountType, AccountType.Dispatcher), new Claim(ClaimTypes.TenantId, "t1") }, "test"));
		Assert.True(user.Claims.HasClaimAnyValue(ClaimTypes.AccountType, AccountType.Driver, AccountType.Dispatcher));
		Assert.False(user.Claims.HasClaimAnyValue(ClaimTypes.TenantId, AccountType.Dispatcher));
		Assert.False(user.Claims.HasAnyClaim(ClaimTypes.ImpersonatedById));
		Assert.Null(user.Claims.GetValue(ClaimTypes.FullName));
		Assert.Equal("t1", user.GetTenantId());
	}

	[Theory]
	[InlineData("5551234567", "(555) 123-4567")]
	[InlineData("+1 555.123.4567", "(555) 123-4567")]
	[InlineData("12345", "12345")]
	public void Phone_numbers_of_ten_digits_are_formatted_and_others_left_alone(string given, string shown)
		=> Assert.Equal(shown, PhoneNumberFormatter.FormatPhoneNumber(given));

	[Fact]
	public void User_address_string_leaves_out_an_empty_second_line()
	{
		var user = new UserEditModel { Address = "1 Main St", City = "Dayton", State = "OH", Zip = "45402" };
		Assert.Equal("1 Main St Dayton, OH 45402", user.AddressString);
		user.Address2 = "Suite 5";
		Assert.Equal("1 Main St Suite 5 Dayton, OH 45402", user.AddressString);
	}

	[Fact]
	public void An_empty_email_is_valid_and_a_malformed_one_is_not()
	{
		var user = new UserEditModel { FirstName = "A", LastName = "B", AccountType = AccountType.Driver, Email = "" };
		Assert.True(Validator.TryValidateObject(user, new ValidationContext(user), null, true));
		user.Email = "not-an-email";
		var errors = new List<ValidationResult>();
		Assert.False(Validator.TryValidateObject(user, new ValidationContext(user), errors, true));
		Assert.Equal("Invalid email address.", errors.Single().ErrorMessage);
	}
}
