// Stand-in for the LorlaNor server: users, tenants, features, account types, password e-mails and impersonation.
using System.Security.Claims;
using LorlaNor.Shared.Constants.Features;
using LorlaNor.Shared.Extensions;
using LorlaNor.Shared.Models.AccountTypes;
using LorlaNor.Shared.Models.Features;
using LorlaNor.Shared.Models.Permissions;
using LorlaNor.Shared.Models.Tenants;
using LorlaNor.Shared.Models.Users;
using Microsoft.AspNetCore.Mvc;
using ClaimTypes = LorlaNor.Shared.Constants.Authentication.ClaimTypes;

namespace LorlaNor.Server.Api;

public static class AdministrationApi
{
	/// <summary>When a tenant was added; the seeded ones count from the start of the server.</summary>
	public record TenantCreated(string TenantId, DateTime AtUtc);

	private static readonly DateTime Started = DateTime.UtcNow;

	public static void MapAdministration(this IEndpointRouteBuilder api)
	{
		MapUsers(api);
		MapTenants(api);

		api.MapPost("Features/GetGrid", (Store store, FeatureGridFilterModel filter) => Api.Grid(store.Set<FeatureEditModel>()
			.Where(f => Api.Matches(filter.SearchText, f.Name))
			.Select(f => new FeatureGridModel { Id = f.Id, Name = f.Name, IsEnabled = f.IsEnabled }), filter.DataSourceRequest));
		api.MapGet("Features/GetById", (Store store, string id) => Api.Found(store.Set<FeatureEditModel>().FirstOrDefault(f => f.Id == id)));
		api.MapPost("Features/Update", (Store store, FeatureEditModel model) =>
		{
			if (store.Set<FeatureEditModel>().FirstOrDefault(f => f.Id == model?.Id) is not { } feature) return Api.Error("The feature is not there.");
			feature.IsEnabled = model.IsEnabled;
			return Api.Id(feature.Id);
		});

		api.MapPost("AccountType/GetGrid", (Store store, AccountTypeGridFilterModel filter) => Api.Grid(store.Set<AccountTypeEditModel>()
			.Where(a => Api.Matches(filter.SearchText, a.Name))
			.Select(a => new AccountTypeGridViewModel { Id = a.Id, Name = a.Name }), filter.DataSourceRequest));
		api.MapGet("AccountType/GetById", (Store store, string id) => Api.Found(store.Set<AccountTypeEditModel>().FirstOrDefault(a => a.Id == id)));
		api.MapGet("AccountType/GetByName", (Store store, string name) => Api.Found(store.Set<AccountTypeEditModel>().FirstOrDefault(a => a.Name == name)));
		api.MapPost("AccountType/Update", (Store store, AccountTypeEditModel model) =>
		{
			if (Api.Invalid(model) is { } bad) return bad;
			if (store.Set<AccountTypeEditModel>().FirstOrDefault(a => a.Id == model.Id) is not { } type) return Api.Error("The account type is not there.");
			type.PermissionsAllowed = model.PermissionsAllowed ?? new();
			type.PermissionsDefaulted = model.PermissionsDefaulted ?? new();
			return Results.Json(type);
		});

		api.MapGet("IdentityExtensions/SendUserPasswordReset", (Store store, ClaimsPrincipal user, string userId = null) =>
			Send(store, user, userId ?? user.UserId(), "Reset your LorlaNor password", u => u.Email));
		// Twilio is not rebuilt either: the activation text is recorded as the e-mail is, addressed to the phone number.
		api.MapGet("IdentityExtensions/SendUserActivationText", (Store store, ClaimsPrincipal user, string userId) =>
			Send(store, user, userId, "Your LorlaNor account is ready (text message)", u => u.PhoneNumber));

		api.MapGet("Impersonation/StartImpersonation", async (HttpContext http, Store store, ClaimsPrincipal user, string userIdToImpersonate) =>
		{
			if (store.Set<UserEditModel>().FirstOrDefault(u => u.Id == userIdToImpersonate && u.IsActive) is not { } target) return Api.Error("No active user has that id.");
			await AccountApi.SignIn(http, target, user.UserId());
			return Results.Ok();
		});
		api.MapGet("Impersonation/EndImpersonation", async (HttpContext http, Store store, ClaimsPrincipal user) =>
		{
			var adminId = user.Claims.GetValue(ClaimTypes.ImpersonatedById);
			if (store.Set<UserEditModel>().FirstOrDefault(u => adminId != null && u.Id == adminId) is not { } admin) return Api.Error("You are not impersonating anyone.");
			await AccountApi.SignIn(http, admin, null);
			return Results.Ok();
		});
	}

	private static void MapUsers(IEndpointRouteBuilder api)
	{
		api.MapPost("User/GetGrid", (Store store, ClaimsPrincipal user, UserGridFilterModel filter) =>
		{
			// A System Admin's own list holds the users of no tenant, unless there is only one tenant (MultiTenancy off).
			var multiTenancy = store.Set<FeatureEditModel>().Any(f => f.Name == FeaturesType.MultiTenancy && f.IsEnabled);
			var tenantId = filter.TenantId ?? (user.IsSystemAdmin() ? null : user.GetTenantId());
			var tenants = store.Set<TenantEditModel>();
			return Api.Grid(store.TenantUsers(user)
				.Where(u => tenantId != null ? u.TenantId == tenantId : !multiTenancy || u.TenantId == null)
				.Where(u => filter.ShowInactive || u.IsActive)
				.Where(u => filter.AccountType is not { Count: > 0 } || filter.AccountType.Contains(u.AccountType))
				.Where(u => Api.Matches(filter.SearchText, u.Name, u.PhoneNumber, u.Email))
				.Select(u => new UserGridModel
				{
					Id = u.Id, FirstName = u.FirstName, LastName = u.LastName, PhoneNumber = u.PhoneNumber, Email = u.Email,
					TenantName = tenants.FirstOrDefault(t => t.Id == u.TenantId)?.Name, AccountType = u.AccountType, IsActive = u.IsActive,
				}), filter.DataSourceRequest);
		});
		api.MapGet("User/GetById", (Store store, ClaimsPrincipal user, string id) => Api.Found(store.TenantUsers(user).FirstOrDefault(u => u.Id == id)));
		api.MapPost("User/Add", (Store store, ClaimsPrincipal user, UserEditModel model) =>
		{
			if (Refused(store, user, model, null) is { } refused) return refused;
			model.Id = Store.NewId();
			if (!user.IsSystemAdmin()) model.TenantId = user.GetTenantId();
			model.ProfileImageUrl = "/images/user_placeholder.png";
			model.ProfilePictureFileServiceId = null;
			store.Set<UserEditModel>().Add(model);
			return Api.Id(model.Id);
		});
		api.MapPost("User/Update", (Store store, ClaimsPrincipal user, UserEditModel model) =>
		{
			var stored = store.TenantUsers(user).FirstOrDefault(u => u.Id == model?.Id);
			if (stored == null) return Api.Error("The user is not there.");
			if (Refused(store, user, model, stored) is { } refused) return refused;
			(model.TenantId, model.Permissions, model.ProfileImageUrl, model.ProfilePictureFileServiceId, model.DateLastLoggedInUtc) =
				(stored.TenantId, stored.Permissions, stored.ProfileImageUrl, stored.ProfilePictureFileServiceId, stored.DateLastLoggedInUtc);
			var users = store.Set<UserEditModel>();
			users[users.IndexOf(stored)] = model;
			return Api.Id(model.Id);
		});
		api.MapPost("User/Delete", (Store store, ClaimsPrincipal user, UserEditModel model) =>
		{
			store.Set<UserEditModel>().RemoveAll(u => u.Id == model?.Id && user.InTenant(u.TenantId));
			return Results.Ok();
		});
		api.MapGet("User/GetUserPermissions", (Store store, ClaimsPrincipal user, string id) =>
			(store.TenantUsers(user).FirstOrDefault(u => u.Id == id)?.Permissions ?? new())
			.Select(p => new PermissionModel { UserId = id, ClaimType = ClaimTypes.Permission, ClaimValue = p }).ToList());
		api.MapPost("User/UpdateUserPermissions", (Store store, ClaimsPrincipal user, string userId, [FromBody] List<string> permissions) =>
		{
			if (store.TenantUsers(user).FirstOrDefault(u => u.Id == userId) is not { } stored) return Api.Error("The user is not there.");
			stored.Permissions = permissions ?? new();
			return Results.Ok();
		});
	}

	private static void MapTenants(IEndpointRouteBuilder api)
	{
		api.MapPost("Tenant/GetGrid", (Store store, ClaimsPrincipal user, TenantGridFilterModel filter) =>
		{
			var users = store.Set<UserEditModel>();
			var created = store.Set<TenantCreated>();
			return Api.Grid(store.Set<TenantEditModel>()
				.Where(t => user.InTenant(t.Id) && (filter.ShowInactive || t.IsActive) && Api.Matches(filter.SearchText, t.Name))
				.Select(t => new TenantGridModel
				{
					Id = t.Id, Name = t.Name, IsActive = t.IsActive, NumActiveAccounts = users.Count(u => u.TenantId == t.Id && u.IsActive),
					DateCreatedUtc = created.FirstOrDefault(c => c.TenantId == t.Id)?.AtUtc ?? Started,
				}), filter.DataSourceRequest);
		});
		api.MapGet("Tenant/GetById", (Store store, ClaimsPrincipal user, string id) =>
			Api.Found(store.Set<TenantEditModel>().FirstOrDefault(t => t.Id == id && user.InTenant(t.Id))));
		api.MapPost("Tenant/Add", (Store store, TenantEditModel model) =>
		{
			if (Api.Invalid(model) is { } bad) return bad;
			model.Id = Store.NewId();
			store.Set<TenantEditModel>().Add(model);
			store.Set<TenantCreated>().Add(new TenantCreated(model.Id, DateTime.UtcNow));
			return Api.Id(model.Id);
		});
		api.MapPost("Tenant/Update", (Store store, ClaimsPrincipal user, TenantEditModel model) =>
		{
			var tenants = store.Set<TenantEditModel>();
			var stored = tenants.FirstOrDefault(t => t.Id == model?.Id && user.InTenant(t.Id));
			if (stored == null) return Api.Error("The tenant is not there.");
			if (Api.Invalid(model) is { } bad) return bad;
			if (!user.IsSystemAdmin()) model.IsActive = stored.IsActive;
			tenants[tenants.IndexOf(stored)] = model;
			return Api.Id(model.Id);
		});
		api.MapPost("Tenant/Delete", (Store store, TenantEditModel model) =>
		{
			store.Set<TenantEditModel>().RemoveAll(t => t.Id == model?.Id);
			store.Set<UserEditModel>().RemoveAll(u => u.TenantId != null && u.TenantId == model?.Id);
			return Results.Ok();
		});
	}

	/// <summary>Why the caller may not save the user as sent, or null when it may.</summary>
	private static IResult Refused(Store store, ClaimsPrincipal user, UserEditModel model, UserEditModel stored)
	{
		if (Api.Invalid(model) is { } bad) return bad;
		if (stored == null && user.IsSystemAdmin() && model.TenantId != null && store.Set<TenantEditModel>().All(t => t.Id != model.TenantId))
			return Api.Error("The tenant is not there.");
		return EmailTaken(store, model.Email, model.Id);
	}

	/// <summary>Sign-in is by e-mail, so two accounts cannot share one.</summary>
	public static IResult EmailTaken(Store store, string email, string userId)
		=> !string.IsNullOrWhiteSpace(email) && store.Set<UserEditModel>().Any(u => u.Id != userId && string.Equals(u.Email?.Trim(), email.Trim(), StringComparison.OrdinalIgnoreCase))
			? Results.ValidationProblem(new Dictionary<string, string[]> { ["Email"] = new[] { "Another account already uses this e-mail address." } })
			: null;

	private static IResult Send(Store store, ClaimsPrincipal user, string userId, string subject, Func<UserEditModel, string> address)
	{
		var target = store.Set<UserEditModel>().FirstOrDefault(u => u.Id == userId && user.InTenant(u.TenantId));
		if (target == null || string.IsNullOrWhiteSpace(address(target))) return Api.Error("There is no one to send it to.");
		Mail.Send(store, user, subject, address(target));
		return Results.Ok();
	}
}
