/*
 * Example invoice line item whose totals are computed in memory, not stored: a gross total, and an
 * amount after discount.
 */
using LorlaNor.Shared.Entities.Base;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace LorlaNor.Shared.Entities.Examples {
	public class EX_InvoiceItem : IBaseEntity<string> {
		[Key]
		public string Id { get; set; }
		[Required(ErrorMessage = "Description is required")]
		public string Description { get; set; }
		[Required(ErrorMessage = "Required")]
		public decimal Quantity { get; set; }
		[Required(ErrorMessage = "Required")]
		public decimal UnitPrice { get; set; }
		public decimal? Discount { get; set; }
		public bool IsTaxable { get; set; }
		public decimal? TaxRate { get; set; }

		public bool IsActive { get; set; }

		/// <summary>
		/// Gross line value with no discount or tax applied, e.g. 3 × 12.50 = 37.50.
		/// </summary>
		[NotMapped]
		public decimal ItemTotal => Quantity * UnitPrice;

		/// <summary>
		/// A null Discount counts as zero; with a 5 discount, 3 × 12.50 − 5 = 32.50. TaxRate is not
		/// applied.
		/// </summary>
		[NotMapped]
		public decimal Amount => (Quantity * UnitPrice) - Discount.GetValueOrDefault();

		/// <summary>
		/// The link to the invoice is optional here, unlike the required fields above.
		/// </summary>
		public string InvoiceId { get; set; }
		public virtual EX_Invoice Invoice { get; set; }

		[Required(ErrorMessage = "SKU is required")]
		public string SKU { get; set; }

		public DateTime DateCreatedUtc { get; set; }
		public DateTime? DateDeletedUtc { get; set; }
	}
}
