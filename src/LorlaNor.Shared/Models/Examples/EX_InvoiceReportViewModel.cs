/*
 * Example invoice report model whose totals are worked out again on each read from the invoice
 * items and payments. A null list counts as empty, so every total is zero when there is no data.
 */
using LorlaNor.Shared.Entities.Examples;

namespace LorlaNor.Shared.Models.Examples
{
    public class EX_InvoiceReportViewModel
    {
        public EX_Invoice Invoice { get; set; }

        public List<EX_InvoiceItem> InvoiceItems { get; set; }
        public List<EX_InvoicePayment>? InvoicePayments { get; set; }

        /// <summary>
        /// Sum of UnitPrice times Quantity for each item; for example, 3 units at 4.50 give 13.50.
        /// </summary>
        public decimal Subtotal
        {
            get
            {
                decimal total = 0;
                if (InvoiceItems != null)
                {
                    foreach (var item in InvoiceItems)
                    {
                        total += item.UnitPrice * item.Quantity;
                    }
                }
                return total;
            }
        }

        /// <summary>
        /// Adds each item's Discount, counting null as 0; the result is never null despite the
        /// nullable type.
        /// </summary>
        public decimal? Discount
        {
            get
            {
                decimal total = 0;
                if (InvoiceItems != null)
                {
                    foreach (var item in InvoiceItems)
                    {
                        total += item.Discount ?? 0;
                    }
                }
                return total;
            }
        }

        /// <summary>
        /// Each taxable item with a nonzero rate adds Amount times rate divided by 100; an Amount
        /// of 200 at rate 7.5 adds 15.
        /// </summary>
        public decimal Tax
        {
            get
            {
                decimal divider = 100;
                decimal total = 0;
                if (InvoiceItems != null)
                {
                    foreach (var item in InvoiceItems)
                    {
                        if (item.IsTaxable && item.TaxRate != null && item.TaxRate != 0)
                        {
                            total = total + (item.Amount * (item.TaxRate / divider) ?? 0);
                        }
                    }
                }
                return total;
            }
        }

        /// <summary>
        /// Sum of the payment amounts, which Total subtracts.
        /// </summary>
        public decimal Payments
        {
            get
            {
                decimal total = 0;
                if (InvoicePayments != null)
                {
                    foreach (var item in InvoicePayments)
                    {
                        total += item.Amount;
                    }
                }
                return total;
            }
        }

        /// <summary>
        /// Adds each item's Amount plus its tax when taxable, then subtracts Payments. It uses
        /// Amount rather than Subtotal and does not subtract Discount. Example: 100 taxable at rate
        /// 10, plus 50 untaxed, less 30 paid, gives 130.
        /// </summary>
        public decimal Total
        {
            get
            {
                decimal total = 0;
                if (InvoiceItems != null)
                {
                    foreach (var item in InvoiceItems)
                    {
                        if (item.IsTaxable && item.TaxRate != null && item.TaxRate != 0)
                        {
                            total = total + item.Amount + (item.Amount * (((decimal)item.TaxRate) / 100));
                        }
                        else
                        {
                            total += item.Amount;
                        }
                    }
                }
                return total - Payments;
            }
        }

    }
}
