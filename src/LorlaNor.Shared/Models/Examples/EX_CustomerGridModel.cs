/*
 * Example customer row for a grid; Order is nullable, so a customer may have no order value.
 */
namespace LorlaNor.Shared.Models.Examples
{
    public class EX_CustomerGridModel
    {
        public string Id { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Email { get; set; }
        public int? Order { get; set; }
    }
}
