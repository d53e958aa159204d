/*
 * Example support request raised by a user within a tenant, with open and assigned flags. The
 * user, tenant and optional assignee are each linked by an id and a virtual navigation.
 */
using LorlaNor.Shared.Entities.Base;

namespace LorlaNor.Shared.Entities.Examples
{
    public class EX_SupportRequest : IBaseEntity<string>
    {
        public string Id { get; set; }
        public DateTime DateCreatedUtc { get; set; }
        public DateTime? DateDeletedUtc { get; set; }
        public bool IsActive { get; set; }


		public string UserId { get; set; }
        public virtual ApplicationUser User { get; set; }
        public string TenantId { get; set; }
        public virtual Tenant Tenant { get; set; }
        public bool IsOpen { get; set; }
        /// <summary>
        /// IsAssigned is stored apart from AssignedToUserId, so any code that assigns or unassigns
        /// must update both to keep them consistent.
        /// </summary>
        public bool IsAssigned { get; set; }
        public string AssignedToUserId { get; set; }
        public virtual ApplicationUser AssignedToUser { get; set; }
        public string Description { get; set; }
    }

}
