/*
 * Example task entity with placeholder defaults, an assignee and a status, each linked by id and
 * navigation. It maps the status name to a Havit Bootstrap theme color for display.
 */
using LorlaNor.Shared.Entities.Base;
using Havit.Blazor.Components.Web.Bootstrap;
using System.ComponentModel.DataAnnotations.Schema;

namespace LorlaNor.Shared.Entities.Examples
{
    public class EX_Task : IBaseEntity<string>
    {
        public string Id { get; set; }
        public string Name { get; set; } = "Task Name";
        public string Description { get; set; } = "Task Description";
        /// <summary>
        /// Defaults to seven days after construction in local time (DateTime.Now), unlike the UTC
        /// timestamps.
        /// </summary>
        public DateTime DueDate { get; set; } = DateTime.Now.AddDays(7);
        public DateTime DateCreatedUtc { get; set; }
        public DateTime? DateDeletedUtc { get; set; }
        public bool IsActive { get; set; }

        /// <summary>
        /// Not stored; matches the status name exactly and case-sensitively, so a null Status or a
        /// name such as "In Progress" falls to Dark.
        /// </summary>
        [NotMapped]
        public ThemeColor ThemeColor => Status?.Name switch
        {
            "DRAFT" => ThemeColor.Light,
            "TODO" => ThemeColor.Secondary,
            "IN PROGRESS" => ThemeColor.Primary,
            "COMPLETE" => ThemeColor.Success,
            "IMPEDIMENT" => ThemeColor.Warning,
            _ => ThemeColor.Dark
        };

        public string AssignedToId { get; set; }
        public virtual ApplicationUser AssignedTo { get; set; }
        public string StatusId { get; set; }
        public virtual EX_TaskStatus Status { get; set; }
    }
}
