/*
 * Example payment entity recording an amount, a UTC payment date, a method and a confirmation
 * against an invoice. The invoice is identified only by InvoiceId, with no navigation property.
 */
using LorlaNor.Shared.Entities.Base;
using System.ComponentModel.DataAnnotations;

namespace LorlaNor.Shared.Entities.Examples {
	public class EX_InvoicePayment : IBaseEntity<string> {
		[Key]
		public string Id { get; set; }
		public string InvoiceId { get; set; }
		[Required(ErrorMessage = "Required")]
		public decimal Amount { get; set; }
		[Required(ErrorMessage = "Required")]
		public DateTime PaymentDateUtc { get; set; }
		public bool IsActive { get; set; }
		/// <summary>
		/// Links to EX_InvoicePaymentMethod, which is reached through PaymentMethod.
		/// </summary>
		[Required(ErrorMessage = "Required")]
		public string PaymentMethodId { get; set; }
		public virtual EX_InvoicePaymentMethod PaymentMethod { get; set; }
		[Required(ErrorMessage = "Required")]
		public string Confirmation { get; set; }

		public DateTime DateCreatedUtc { get; set; }
		public DateTime? DateDeletedUtc { get; set; }
	}
}
