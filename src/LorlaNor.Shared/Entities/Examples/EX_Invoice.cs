/*
 * Example invoice entity that links a customer, a status and an optional payment term. Each link
 * is held as a string foreign key with a virtual navigation property. Unlike EX_Customer, Id and
 * DateCreatedUtc get no default and must be set by the caller.
 */
using LorlaNor.Shared.Entities.Base;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace LorlaNor.Shared.Entities.Examples
{
	public class EX_Invoice : IBaseEntity<string>
	{
		[Key]
		public string Id { get; set; }
		[Required(ErrorMessage = "Invoice Number is required")]
		public string InvoiceNumber { get; set; }
		/// <summary>
		/// Nullable so that [Required] fails when no date is given; a non-nullable DateTime always
		/// holds a value.
		/// </summary>
		[Required(ErrorMessage = "Invoice Date is required")]
		public DateTime? InvoiceDate { get; set; }
		[Required(ErrorMessage = "Due Date is required")]
		public DateTime? DueDate { get; set; }

		[Required(ErrorMessage = "Customer is required")]
		public string CustomerId { get; set; }
		public virtual EX_Customer Customer { get; set; }

		[Required(ErrorMessage = "Select a status")]
		public string InvoiceStatusId { get; set; }
		public virtual EX_InvoiceStatus InvoiceStatus { get; set; }

		/// <summary>
		/// Has no [Required], so an invoice may carry no term.
		/// </summary>
		public string InvoiceTermId { get; set; }
		public virtual EX_InvoiceTerm InvoiceTerm { get; set; }

		public DateTime DateCreatedUtc { get; set; }
		public DateTime? DateDeletedUtc { get; set; }
		public bool IsActive { get; set; }
	}
}
