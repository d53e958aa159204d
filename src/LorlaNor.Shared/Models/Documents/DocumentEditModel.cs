/*
 * Edit form model for a single document. It holds file details for display, a required document
 * type and the id of an uploaded file. ToEntity builds the Document entity from it.
 */
using LorlaNor.Shared.Entities;
using System.ComponentModel.DataAnnotations;

namespace LorlaNor.Shared.Models.Documents
{
    public class DocumentEditModel
    {
        public string? Id { get; set; }
        public string? OriginalFileName { get; set; }
        public string? Url { get; set; }
        public string? UrlFull { get; set; }
        public long? FileSize { get; set; }
        public DateTime? DateCreatedUtc { get; set; }

        //=========================================================
        //Validation
        //=========================================================

        [Required]
        [Display(Name = "Document Type")]
        public string? DocumentTypeId { get; set; }


        //=========================================================
        //Not Present on Entity
        //=========================================================
        public string? UploadedFileId { get; set; }


        /// <summary>
        /// Only Id, UploadedFileId and DocumentTypeId are copied; the file name, URLs, size and
        /// creation time stay on the model.
        /// </summary>
        public Document ToEntity()
        {
            return new Document
            {
                Id = Id,
                UploadedFileId = UploadedFileId,
                DocumentTypeId = DocumentTypeId,
            };
        }
    }
}
