/*
 * Edit form model for a contact. It takes its name, email, position, phone and note fields from
 * the base class ContactChangeTrackedFields. It adds the location, the active flag, the last
 * modified time and the pending-change state, and ToEntity builds the Contact entity from it.
 */
using LorlaNor.Shared.Entities;
using System.ComponentModel.DataAnnotations;

namespace LorlaNor.Shared.Models.Contacts
{
    public class ContactEditModel : ContactChangeTrackedFields
    {
        public string? Id { get; set; }

        public bool IsActive { get; set; } = true;

        public DateTime DateLastModifiedUtc { get; set; }

        //=========================================================
        //Validation
        //=========================================================
        [Required]
        public string LocationId { get; set; }

        //=========================================================
        //Not on Entity
        //=========================================================
        public string? PendingChangeId { get; set; }
        public bool HasPendingChange { get; set; }
        public PendingChangeType? ChangeType { get; set; }

        /// <summary>
        /// Copies the active flag, the inherited contact fields and LocationId. Id,
        /// DateLastModifiedUtc and the pending-change fields are not copied, so the returned
        /// Contact gets no Id from this model.
        /// </summary>
        public Contact ToEntity()
        {
            return new Contact
            {
                IsActive = IsActive,
                FirstName = FirstName,
                LastName = LastName,
                Email = Email,
                Position = Position,
                Phone = Phone,
                LocationId = LocationId,
                Note = Note,
            };
        }
    }
}
