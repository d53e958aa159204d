/*
 * Lookup row for an invoice status, referenced by EX_Invoice.InvoiceStatusId; Name is required,
 * with its own message when missing.
 */
using LorlaNor.Shared.Entities.Base;
using System.ComponentModel.DataAnnotations;

namespace LorlaNor.Shared.Entities.Examples {
	public class EX_InvoiceStatus : IBaseEntity<string> {
		[Key]
		public string Id { get; set; }
		[Required(ErrorMessage = "Name is required")]
		public string Name { get; set; }
		public bool IsActive { get; set; }

		public DateTime DateCreatedUtc { get; set; }
		public DateTime? DateDeletedUtc { get; set; }
	}
}
