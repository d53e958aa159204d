/*
 * Edit form model for an award amount, labelled as Points in the form, and mapped to an
 * AwardAmount entity by ToEntity.
 */
using LorlaNor.Shared.Entities;
using System.ComponentModel.DataAnnotations;

namespace LorlaNor.Shared.Models.AwardAmounts;
public class AwardAmountEditModel
{
    public string? Id { get; set; }

    /// <summary>
    /// New records start active unless the form clears the flag.
    /// </summary>
    public bool IsActive { get; set; } = true;

    [Required]
    [Display(Name = "Points")]
    public int Amount { get; set; }

    public AwardAmount ToEntity()
    {
        return new AwardAmount
        {
            Id = Id,
            IsActive = IsActive,
            Amount = Amount,
        };
    }
}
