/*
 * Partial task update in which the status and the active flag are nullable, so each may be null.
 */
namespace LorlaNor.Shared.Models.Examples
{
    public class EX_TaskUpdateModel
    {
        public string? Id { get; set; }
        public string? StatusId { get; set; }
        public bool? IsActive { get; set; }


    }
}
