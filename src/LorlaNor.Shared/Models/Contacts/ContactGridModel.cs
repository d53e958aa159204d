/*
 * One contact row for a grid. Only FirstName and Email are declared non-nullable; the other text
 * fields may be null.
 */
namespace LorlaNor.Shared.Models.Contacts
{
    public class ContactGridModel
    {
        public string Id { get; set; }

        public bool IsActive { get; set; }

        public string FirstName { get; set; }

        public string? LastName { get; set; }

        public string Email { get; set; }

        public string? Position { get; set; }

        public string? Phone { get; set; }
    }
}
