/*
 * One document type row for a grid, with its Id, active flag and name.
 */
namespace LorlaNor.Shared.Models.DocumentTypes
{
    public class DocumentTypeGridModel
    {
        public string? Id { get; set; }
        public bool IsActive { get; set; }
        public string? Name { get; set; }
    }
}
