/*
 * Form model holding a batch Id and the email address to use. The Required annotation demands the
 * address before the form is valid.
 */
using System.ComponentModel.DataAnnotations;

namespace LorlaNor.Shared.Models.DocumentBatchs
{
    public class DocumentBatchEmailModel
    {
        public string? Id { get; set; }

        //=========================================================
        //Validation
        //=========================================================
        [Required]
        [Display(Name = "Email Address")]
        public string EmailAddress { get; set; }
    }
}
