// Stand-in for the LorlaNor server's sign-in, which the program does not own: a plain form that signs in one of
// the stored users by e-mail, with cookie authentication.
using System.Net;
using System.Security.Claims;
using LorlaNor.Shared.Models.Users;
using Microsoft.AspNetCore.Authentication;
using Microsoft.AspNetCore.Authentication.Cookies;
using Microsoft.AspNetCore.Mvc;
using ClaimTypes = LorlaNor.Shared.Constants.Authentication.ClaimTypes;

namespace LorlaNor.Server.Api;

public static class AccountApi
{
	public static void MapAccount(this WebApplication app)
	{
		app.MapGet("/", (ClaimsPrincipal user) => Results.Redirect(user.Identity?.IsAuthenticated == true ? "/dashboard" : "/Account/Login"));
		app.MapGet("/Account/Login", (string returnUrl) => LoginForm(returnUrl, null));
		app.MapPost("/Account/Login", async (HttpContext http, Store store, [FromForm] string email, [FromForm] string returnUrl) =>
		{
			var user = store.Set<UserEditModel>().FirstOrDefault(u => u.IsActive && string.Equals(u.Email, email?.Trim(), StringComparison.OrdinalIgnoreCase));
			if (user == null)
				return LoginForm(returnUrl, "No active account has that e-mail address.");
			user.DateLastLoggedInUtc = DateTime.UtcNow;
			await SignIn(http, user, null);
			return Results.LocalRedirect(string.IsNullOrEmpty(returnUrl) || !returnUrl.StartsWith('/') ? "/" : returnUrl);
		}).DisableAntiforgery();
		app.MapPost("/Account/Logout", async (HttpContext http, [FromForm] string returnUrl) =>
		{
			await http.SignOutAsync(CookieAuthenticationDefaults.AuthenticationScheme);
			return Results.LocalRedirect("/Account/Login?returnUrl=" + Uri.EscapeDataString("/" + returnUrl?.TrimStart('/')));
		});
	}

	/// <summary>
	/// Issues the sign-in cookie with the user's claims; impersonatedById marks an admin acting as the user.
	/// </summary>
	public static Task SignIn(HttpContext http, UserEditModel user, string impersonatedById)
		=> http.SignInAsync(CookieAuthenticationDefaults.AuthenticationScheme, Principal(user, impersonatedById));

	/// <summary>
	/// The signed-in user as the client reads it: id, e-mail, name, account type, tenant, picture, permissions.
	/// </summary>
	public static ClaimsPrincipal Principal(UserEditModel user, string impersonatedById)
	{
		var claims = new List<Claim>
		{
			new(System.Security.Claims.ClaimTypes.NameIdentifier, user.Id),
			new(System.Security.Claims.ClaimTypes.Name, user.Email ?? user.PhoneNumber ?? user.Id),
			new(ClaimTypes.FullName, user.Name),
			new(ClaimTypes.AccountType, user.AccountType),
		};
		if (user.TenantId != null) claims.Add(new(ClaimTypes.TenantId, user.TenantId));
		if (user.ProfileImageUrl != null) claims.Add(new(ClaimTypes.ProfileImageUrl, user.ProfileImageUrl));
		if (impersonatedById != null) claims.Add(new(ClaimTypes.ImpersonatedById, impersonatedById));
		claims.AddRange(user.Permissions.Select(p => new Claim(ClaimTypes.Permission, p)));
		return new ClaimsPrincipal(new ClaimsIdentity(claims, CookieAuthenticationDefaults.AuthenticationScheme));
	}

	private static IResult LoginForm(string returnUrl, string error) => Results.Content($"""
		<!DOCTYPE html>
		<html lang="en"><head><meta charset="utf-8" /><meta name="viewport" content="width=device-width, initial-scale=1.0" />
		<title>Sign in - LorlaNor</title><link rel="stylesheet" href="/lib/bootstrap/dist/css/bootstrap.min.css" /></head>
		<body class="bg-body-secondary"><main class="container py-5" style="max-width: 420px;">
		<h1 class="h3 mb-3">Sign in to LorlaNor</h1>
		{(error == null ? "" : $"<div class=\"alert alert-danger\">{WebUtility.HtmlEncode(error)}</div>")}
		<form method="post" action="/Account/Login">
		<input type="hidden" name="returnUrl" value="{WebUtility.HtmlEncode(returnUrl)}" />
		<div class="mb-3"><label class="form-label" for="email">E-mail</label><input class="form-control" id="email" name="email" type="email" required autofocus /></div>
		<button class="btn btn-primary w-100" type="submit">Sign in</button>
		</form></main></body></html>
		""", "text/html");
}
