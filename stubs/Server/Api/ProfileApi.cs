// Stand-in for the LorlaNor server: the signed-in user's profile.
using System.Security.Claims;
using LorlaNor.Shared.Models.Users;

namespace LorlaNor.Server.Api;

public static class ProfileApi
{
	public static void MapProfile(this IEndpointRouteBuilder api)
	{
		// Only the profile's own fields change: never the account type, tenant, permissions or active flag.
		api.MapPost("Profile/Update", (Store store, ClaimsPrincipal user, UserEditModel model) =>
		{
			if (store.Set<UserEditModel>().FirstOrDefault(u => u.Id == user.UserId()) is not { } me) return Api.Error("You have no profile.");
			if (Api.Invalid(model) is { } bad) return bad;
			if (AdministrationApi.EmailTaken(store, model.Email, me.Id) is { } taken) return taken;
			(me.FirstName, me.LastName, me.Email, me.PhoneNumber, me.DateBirthdayLocal) = (model.FirstName, model.LastName, model.Email, model.PhoneNumber, model.DateBirthdayLocal);
			(me.Address, me.Address2, me.City, me.State, me.Zip) = (model.Address, model.Address2, model.City, model.State, model.Zip);
			(me.ProfileImageUrl, me.ProfilePictureFileServiceId) = (model.ProfileImageUrl, model.ProfilePictureFileServiceId);
			return Results.Json(true);
		});
	}
}
