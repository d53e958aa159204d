/*
 * Example subscription tier row for a grid, with its price, description, active flag and
 * StripePriceId string.
 */
namespace LorlaNor.Shared.Models.Examples
{
    public class SubscriptionTierGridModel
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public decimal Price { get; set; }
        public string Description { get; set; }
        public bool IsActive { get; set; }
        public string StripePriceId { get; set; }
    }
}
