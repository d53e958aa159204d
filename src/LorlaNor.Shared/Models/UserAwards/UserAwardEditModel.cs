/*
 * Form model for awarding points to a user. Only the recipient is required, so Points and
 * DateAwardedUtc fall back to 0 and DateTime.MinValue when unset, and ToEntity copies every field.
 */
using System.ComponentModel.DataAnnotations;
using LorlaNor.Shared.Entities;

namespace LorlaNor.Shared.Models.UserAwards;

public class UserAwardEditModel
{
	public string Id { get; set; }

	[Required]
	[Display(Name = "User")]
	public string AwardedToUserId { get; set; }

	public int Points { get; set; }
	public DateTime DateAwardedUtc { get; set; }
	public string LocationId { get; set; }

	public UserAward ToEntity() => new UserAward
	{
		Id = this.Id,
		AwardedToUserId = this.AwardedToUserId,
		Points = this.Points,
		DateAwardedUtc = this.DateAwardedUtc,
		LocationId = this.LocationId
	};
}
