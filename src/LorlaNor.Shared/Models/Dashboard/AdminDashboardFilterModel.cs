/*
 * Dashboard filters by driver, creation date and location; each one may be left null.
 */
namespace LorlaNor.Shared.Models.Dashboard
{
    public class AdminDashboardFilterModel
    {
        public string? DriverId { get; set; }
        public DateTime? DateCreatedUtc { get; set; }
        public string? LocationId { get; set; }
    }
}
