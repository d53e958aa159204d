/*
 * Fetches invoice report data from the web API with blocking HTTP GETs. Each getter decodes its
 * Base64 baseApiUrl through ToBaseUrl and appends an Examples_Invoices endpoint that carries
 * invoiceId and key in the query string. It then deserializes the JSON reply into the matching EX_
 * model type.
 */
using System.Net.Http.Json;
using System.Text;
using LorlaNor.Shared.Entities.Examples;
using LorlaNor.Shared.Models.Examples;

namespace LorlaNor.Shared.ReportViewModels;

public class InvoiceReportAPIViewModel
{
	/// <summary>
	/// One client for every call, so repeated reports reuse its connections instead of leaking them.
	/// </summary>
	private static readonly HttpClient SharedHttpClient = new();

	public EX_Invoice GetInvoice(string invoiceId, string baseApiUrl)
	{
		// Blocking on .Result wraps any failure, including the exception GetFromJsonAsync throws
		// on a non-success status, in an AggregateException.
		return SharedHttpClient.GetFromJsonAsync<EX_Invoice>(ToBaseUrl(baseApiUrl) +
			$"api/Examples_Invoices/GetInvoiceByIdAnon?invoiceId={invoiceId}&key=YOUR_API_KEY").Result;
	}

	public List<EX_InvoiceItem> GetInvoiceItems(string invoiceId, string baseApiUrl)
	{
		return SharedHttpClient.GetFromJsonAsync<List<EX_InvoiceItem>>(ToBaseUrl(baseApiUrl) +
			$"api/Examples_Invoices/GetInvoiceItemsByInvoiceIdAnon?invoiceId={invoiceId}&key=YOUR_API_KEY").Result;
	}

	public EX_InvoiceReportViewModel GetInvoiceReportViewModel(string invoiceId, string baseApiUrl)
	{
		return SharedHttpClient.GetFromJsonAsync<EX_InvoiceReportViewModel>(ToBaseUrl(baseApiUrl) +
			$"api/Examples_Invoices/GetInvoiceReportViewModel?invoiceId={invoiceId}&key=YOUR_API_KEY").Result;
	}

	public List<EX_InvoicePayment> GetInvoicePayments(string invoiceId, string baseApiUrl)
	{
		return SharedHttpClient.GetFromJsonAsync<List<EX_InvoicePayment>>(ToBaseUrl(baseApiUrl) +
			$"api/Examples_Invoices/GetInvoicePaymentsByInvoiceIdAnon?invoiceId={invoiceId}&key=YOUR_API_KEY").Result;
	}

	/// <summary>
	/// Expects Base64 of a UTF-8 URL ending in '/', since endpoint paths are appended with no
	/// separator; bad Base64 throws FormatException.
	/// </summary>
	private string ToBaseUrl(string base64string)
	{
		byte[] data = Convert.FromBase64String(base64string);
		return Encoding.UTF8.GetString(data);
	}
}
