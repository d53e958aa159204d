/*
 * Example support request form; Description is required, with a custom message when it is left
 * empty.
 */
using System.ComponentModel.DataAnnotations;

namespace LorlaNor.Shared.Models.Examples
{
    public class EX_NewSupportRequestModel
    {
        [Required(ErrorMessage = "Please enter a description of the support request")]
        public string? Description { get; set; }
    }
}
