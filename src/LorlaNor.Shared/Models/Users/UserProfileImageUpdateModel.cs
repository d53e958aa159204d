/*
 * Pairs a user id with a profile image's file-service id and URL.
 */
namespace LorlaNor.Shared.Models.Users;

public class UserProfileImageUpdateModel
{
	public string UserId { get; set; }
	public string ImageFileServiceId { get; set; }
	public string ImageUrl { get; set; }
}
