/*
 * Edit form model for a document type, mapped field for field to a DocumentType entity.
 */
using LorlaNor.Shared.Entities;
using System.ComponentModel.DataAnnotations;

namespace LorlaNor.Shared.Models.DocumentTypes
{
    public class DocumentTypeEditModel
    {
        public string? Id { get; set; }
        public bool IsActive { get; set; } = true;

        /// <summary>
        /// Nullable so the form can start blank, while Required still rejects null, empty or
        /// whitespace names.
        /// </summary>
        [Required]
        public string? Name { get; set; }

        public DocumentType ToEntity()
        {
            return new DocumentType
            {
                Id = Id,
                IsActive = IsActive,
                Name = Name,
            };
        }
    }
}
