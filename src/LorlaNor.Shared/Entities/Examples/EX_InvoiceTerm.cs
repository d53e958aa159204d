/*
 * Lookup row for invoice terms referenced by EX_Invoice.InvoiceTermId; NumberOfDays is nullable,
 * so a term may have no day count.
 */
using LorlaNor.Shared.Entities.Base;
using System.ComponentModel.DataAnnotations;

namespace LorlaNor.Shared.Entities.Examples {
	public class EX_InvoiceTerm : IBaseEntity<string> {
		[Key]
		public string Id { get; set; }
		public string Name { get; set; }
		public int? NumberOfDays { get; set; }
		public bool IsActive { get; set; }

		public DateTime DateCreatedUtc { get; set; }
		public DateTime? DateDeletedUtc { get; set; }
	}
}
