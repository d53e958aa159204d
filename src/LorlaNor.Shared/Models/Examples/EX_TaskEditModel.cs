/*
 * Example task form model with a required name, description, due date, assignee and status.
 */
using LorlaNor.Shared.Entities;
using System.ComponentModel.DataAnnotations;

namespace LorlaNor.Shared.Models.Examples
{
    public class EX_TaskEditModel
    {
        public string? Id { get; set; }

        [Required(ErrorMessage = "Name is required")]
        public string Name { get; set; }

        [Required(ErrorMessage = "Description is required")]
        public string Description { get; set; }

        /// <summary>
        /// DueDate is nullable so the form can open empty; Required then fails until a date is
        /// picked.
        /// </summary>
        [Required(ErrorMessage = "Required")]
        public DateTime? DueDate { get; set; }

        [Required(ErrorMessage = "Required")]
        public string AssignedToId { get; set; }

        [Required(ErrorMessage = "Required")]
        public string? StatusId { get; set; }

        public bool IsActive { get; set; }



    }
}
