/*
 * One award amount row for a grid, with its Id, active flag and point amount.
 */
namespace LorlaNor.Shared.Models.AwardAmounts;
public class AwardAmountGridModel
{
    public string Id { get; set; }

    public bool IsActive { get; set; }

    public int Amount { get; set; }
}
