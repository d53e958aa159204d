/*
 * Registers named authorization policies on AuthorizationOptions as an extension method, meant to
 * run while authorization is being configured. Each account-type policy accepts its own type plus
 * every type listed above it, so SystemAdmin passes all four and Driver passes only the Driver
 * policy and those below. It then reads static property values from the types nested in
 * Permissions through reflection and registers one policy per non-empty value. That policy passes
 * on a matching Permission claim or on a SystemAdmin account type. Every check passes the claim
 * type and the accepted values to HasClaimAnyValue.
 */
using LorlaNor.Shared.Constants.Authentication;
using LorlaNor.Shared.Constants.Permission;
using LorlaNor.Shared.Extensions;
using Microsoft.AspNetCore.Authorization;
using System.Reflection;

namespace LorlaNor.Shared.Config {
    public static class PolicyConfig
    {

        public static void AddPolicies(this AuthorizationOptions options)
        {

			// Add default policies for each account type to be used by [Authorize] data annotation
			options.AddPolicy(AccountType.SystemAdmin, policy =>
				policy.RequireAssertion(context =>
					context.User.Claims.HasClaimAnyValue(Constants.Authentication.ClaimTypes.AccountType, AccountType.SystemAdmin)));

			options.AddPolicy(AccountType.TenantAdmin, policy =>
				policy.RequireAssertion(context =>
					context.User.Claims.HasClaimAnyValue(
						Constants.Authentication.ClaimTypes.AccountType,
						AccountType.SystemAdmin, AccountType.TenantAdmin)
				));

			options.AddPolicy(AccountType.Dispatcher, policy =>
				policy.RequireAssertion(context =>
					context.User.Claims.HasClaimAnyValue(
						Constants.Authentication.ClaimTypes.AccountType,
						AccountType.SystemAdmin, AccountType.TenantAdmin, AccountType.Dispatcher)
				));

			options.AddPolicy(AccountType.Driver, policy =>
				policy.RequireAssertion(context =>
					context.User.Claims.HasClaimAnyValue(
						Constants.Authentication.ClaimTypes.AccountType,
						AccountType.SystemAdmin, AccountType.TenantAdmin, AccountType.Dispatcher, AccountType.Driver)
				));
			// Accepts the same four account types as the Driver policy, under a name that does not
			// depend on any one account type.
			options.AddPolicy("Any User", policy =>
				policy.RequireAssertion(context =>
					context.User.Claims.HasClaimAnyValue(
						Constants.Authentication.ClaimTypes.AccountType,
						AccountType.SystemAdmin, AccountType.TenantAdmin, AccountType.Dispatcher, AccountType.Driver)
				));

			// Custom policies, with SystemAdmin override
			foreach (var type in typeof(Constants.Permission.Permissions).GetNestedTypes())
			{
				// Only properties are read here, so const or static fields declared in the nested
				// types never become policies.
				foreach (var f in type.GetProperties(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.FlattenHierarchy))
				{
					// Properties whose value is null are skipped; GetValue(null) works because the
					// flags select static members only.
					if (f?.GetValue(null) is { } v)
					{
						var claimValue = v.ToString();

						if (!string.IsNullOrEmpty(claimValue))
						{
							// claimValue is a fresh local in each iteration, so each lambda keeps
							// its own permission string rather than the last one read.
							options.AddPolicy(claimValue, policy =>
								policy.RequireAssertion(context =>
									context.User.Claims.HasClaimAnyValue(Constants.Authentication.ClaimTypes.Permission, claimValue) ||
									// or SystemAdmin user
									context.User.Claims.HasClaimAnyValue(Constants.Authentication.ClaimTypes.AccountType, AccountType.SystemAdmin)
								)
							);
						}
					}
				}
			}
		}
    }
}
