/*
 * Checks the shared authorization policies and the user edit model's validation rules without a
 * running app. Each policy check builds a fresh service container with the policies from
 * AddPolicies and asks the authorization service whether a principal holding only the given claims
 * satisfies the named policy.
 */
using System.ComponentModel.DataAnnotations;
using System.Security.Claims;
using LorlaNor.Shared.Attributes;
using LorlaNor.Shared.Config;
using LorlaNor.Shared.Constants.Authentication;
using LorlaNor.Shared.Constants.Permission;
using LorlaNor.Shared.Models.Users;
using ClaimTypes = LorlaNor.Shared.Constants.Authentication.ClaimTypes;
using Microsoft.AspNetCore.Authorization;
using Microsoft.Extensions.DependencyInjection;

namespace LorlaNor.Tests;

public class SharedRulesTests
{
	/// <summary>
	/// Account types ordered from lowest to highest, so comparing indexes gives the expected rank.
	/// </summary>
	static readonly string[] Levels = { AccountType.Driver, AccountType.Dispatcher, AccountType.TenantAdmin, AccountType.SystemAdmin };

	static async Task<bool> Passes(string policy, params Claim[] claims)
	{
		var services = new ServiceCollection().AddLogging().AddAuthorizationCore(o => o.AddPolicies()).BuildServiceProvider();
		// Giving the identity an authentication type makes the principal authenticated, so only
		// the claims decide the outcome.
		var user = new ClaimsPrincipal(new ClaimsIdentity(claims, "test"));
		return (await services.GetRequiredService<IAuthorizationService>().AuthorizeAsync(user, policy)).Succeeded;
	}

	[Fact]
	public async Task Each_account_type_policy_admits_its_level_and_those_above_and_none_below()
	{
		// Policy index p is compared with user index u: the Dispatcher policy (p = 1) rejects a
		// Driver (u = 0) and admits a TenantAdmin (u = 2).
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
	public void An_empty_email_is_valid_and_a_malformed_one_is_not()
	{
		var user = new UserEditModel { FirstName = "A", LastName = "B", AccountType = AccountType.Driver, Email = "" };
		// The final true checks every validation attribute, not only Required, so the email rule
		// runs as well.
		Assert.True(Validator.TryValidateObject(user, new ValidationContext(user), null, true));
		user.Email = "not-an-email";
		var errors = new List<ValidationResult>();
		Assert.False(Validator.TryValidateObject(user, new ValidationContext(user), errors, true));
		// Single also asserts that the bad email is the only error.
		Assert.Equal("Invalid email address.", errors.Single().ErrorMessage);
	}
}
