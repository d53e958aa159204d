// Stand-in for the LorlaNor server: the conventions every endpoint shares.
using System.ComponentModel.DataAnnotations;
using System.Security.Claims;
using LorlaNor.Shared.Constants.Authentication;
using LorlaNor.Shared.Extensions;
using LorlaNor.Shared.Models.Generic;
using LorlaNor.Shared.Models.Users;
using Telerik.DataSource;
using Telerik.DataSource.Extensions;
using ClaimTypes = LorlaNor.Shared.Constants.Authentication.ClaimTypes;

namespace LorlaNor.Server.Api;

public static class Api
{
	/// <summary>
	/// Add and Update answer with the record's id as a JSON string.
	/// </summary>
	public static IResult Id(string id) => Results.Json(id);

	/// <summary>
	/// The value as JSON; a record that is not there is 200 with null.
	/// </summary>
	public static IResult Found(object value) => value == null ? Results.Text("null", "application/json") : Results.Json(value);

	/// <summary>
	/// A 400 with the field errors of a model that fails its DataAnnotations, or null when it passes.
	/// </summary>
	public static IResult Invalid(object model)
	{
		var results = new List<ValidationResult>();
		if (model == null)
			return Results.ValidationProblem(new Dictionary<string, string[]> { [""] = new[] { "No data was sent." } });
		if (Validator.TryValidateObject(model, new ValidationContext(model), results, true))
			return null;
		return Results.ValidationProblem(results
			.SelectMany(r => (r.MemberNames.Any() ? r.MemberNames : new[] { "" }).Select(m => (m, r.ErrorMessage)))
			.GroupBy(e => e.m)
			.ToDictionary(g => g.Key, g => g.Select(e => e.ErrorMessage).ToArray()));
	}

	/// <summary>
	/// A 400 whose only message belongs to no field.
	/// </summary>
	public static IResult Error(string message) => Results.ValidationProblem(new Dictionary<string, string[]> { [""] = new[] { message } });

	/// <summary>
	/// One page of rows, sorted and paged as the grid asked.
	/// </summary>
	public static TelerikDataEnvelope<T> Grid<T>(IEnumerable<T> rows, DataSourceRequest request)
	{
		var result = rows.ToDataSourceResult(request ?? new DataSourceRequest());
		return new TelerikDataEnvelope<T> { CurrentPageData = result.Data.Cast<T>().ToList(), TotalItemCount = result.Total };
	}

	/// <summary>
	/// True when the text is empty or any of the values contains it, ignoring case.
	/// </summary>
	public static bool Matches(string search, params string[] values)
		=> string.IsNullOrWhiteSpace(search) || values.Any(v => v?.Contains(search.Trim(), StringComparison.OrdinalIgnoreCase) == true);

	public static string UserId(this ClaimsPrincipal user) => user.FindFirstValue(System.Security.Claims.ClaimTypes.NameIdentifier);

	public static bool IsSystemAdmin(this ClaimsPrincipal user) => user.Claims.HasClaimAnyValue(ClaimTypes.AccountType, AccountType.SystemAdmin);

	public static bool IsDriver(this ClaimsPrincipal user) => user.Claims.HasClaimAnyValue(ClaimTypes.AccountType, AccountType.Driver);

	/// <summary>
	/// The users of the caller's tenant (every user for a System Admin).
	/// </summary>
	public static IEnumerable<UserEditModel> TenantUsers(this Store store, ClaimsPrincipal user) => store.Set<UserEditModel>().Where(u => user.InTenant(u.TenantId));

	/// <summary>
	/// A System Admin sees every tenant; everybody else only their own.
	/// </summary>
	public static bool InTenant(this ClaimsPrincipal user, string tenantId) => user.IsSystemAdmin() || tenantId == user.GetTenantId();
}
