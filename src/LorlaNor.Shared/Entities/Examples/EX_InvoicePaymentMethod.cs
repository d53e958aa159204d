/*
 * Lookup row naming a payment method for EX_InvoicePayment; Name must be present, and the row also
 * has an active flag and timestamps.
 */
using LorlaNor.Shared.Entities.Base;
using System.ComponentModel.DataAnnotations;

namespace LorlaNor.Shared.Entities.Examples {
	public class EX_InvoicePaymentMethod : IBaseEntity<string> {
		[Key]
		public string Id { get; set; }
		[Required()]
		public string Name { get; set; }
		public bool IsActive { get; set; }

		public DateTime DateCreatedUtc { get; set; }
		public DateTime? DateDeletedUtc { get; set; }
	}
}
