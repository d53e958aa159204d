/*
 * Edit form model for a batch of documents under one required load number. The nested document
 * models are validated along with the batch. ToEntity produces the DocumentBatch entity.
 */
using LorlaNor.Shared.Entities;
using LorlaNor.Shared.Models.Documents;
using System.ComponentModel.DataAnnotations;

namespace LorlaNor.Shared.Models.DocumentBatchs
{
    public class DocumentBatchEditModel
    {
        public string? Id { get; set; }

        public string? CreatedById { get; set; }

        //=========================================================
        //Validation
        //=========================================================
        [Required]
        [Display(Name = "Load Number")]
        public string LoadNumber { get; set; }

        //=========================================================
        //Additional Properties (not on the Entity)
        //=========================================================
        [ValidateComplexType]
        public List<DocumentEditModel> Documents { get; set; } = new List<DocumentEditModel>();

        /// <summary>
        /// The queue, process and download flags each pair with a nullable UTC time. These stay on
        /// the model and are not passed to the entity.
        /// </summary>
        public bool Queued { get; set; }
        public DateTime? QueuedDateTimeUtc { get; set; }
        public bool Processed { get; set; }
        public DateTime? ProcessedDateTimeUtc { get; set; }
        public bool Downloaded { get; set; }
        public DateTime? DownloadedDateTimeUtc { get; set; }

        /// <summary>
        /// Only LoadNumber is copied; Id, CreatedById and Documents stay on the model.
        /// </summary>
        public DocumentBatch ToEntity()
        {
            return new DocumentBatch
            {
                LoadNumber = LoadNumber,
            };
        }
    }
}
