/*
 * Example task view model with required fields for editing, display names, and a ThemeColor that
 * colors the task by its status name.
 */
using LorlaNor.Shared.Entities;
using Havit.Blazor.Components.Web.Bootstrap;
using System.ComponentModel.DataAnnotations;

namespace LorlaNor.Shared.Models.Examples
{
    public class EX_TaskModel
    {
        public string? Id { get; set; }

        [Required(ErrorMessage = "Name is required")]
        public string Name { get; set; }

        [Required(ErrorMessage = "Description is required")]
        public string Description { get; set; }

        [Required(ErrorMessage = "Required")]
        public DateTime? DueDate { get; set; }

        [Required(ErrorMessage = "Required")]
        public string? AssignedToId { get; set; }

        /// <summary>
        /// AssignedToName and StatusName carry display text alongside the ids and are not
        /// validated.
        /// </summary>
        public string? AssignedToName { get; set; }
        [Required(ErrorMessage = "Required")]
        public string? StatusId { get; set; }

        public string? StatusName { get; set; }
        /// <summary>
        /// Matches StatusName exactly and case-sensitively, so "In Progress" or a null status falls
        /// to Dark. Only the five upper-case names map to other colors.
        /// </summary>
        public ThemeColor ThemeColor
        {
            get
            {
                return StatusName switch
                {
                    "DRAFT" => ThemeColor.Light,
                    "TODO" => ThemeColor.Secondary,
                    "IN PROGRESS" => ThemeColor.Primary,
                    "COMPLETE" => ThemeColor.Success,
                    "IMPEDIMENT" => ThemeColor.Warning,
                    _ => ThemeColor.Dark,
                };
            }
        }

        public DateTime? DateCreated { get; set; }

    }
}
