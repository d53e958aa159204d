// Stand-in for the LorlaNor server: document batches.
using System.ComponentModel.DataAnnotations;
using System.Security.Claims;
using LorlaNor.Shared.Models.DocumentBatchs;
using LorlaNor.Shared.Models.Users;

namespace LorlaNor.Server.Api;

public static class DocumentBatchesApi
{
	public static void MapDocumentBatches(this IEndpointRouteBuilder api)
	{
		var batches = api.MapGroup("DocumentBatches");
		batches.MapPost("GetGrid", (Store store, ClaimsPrincipal user, DocumentBatchGridFilterModel filter) => Api.Grid(Visible(store, user)
			.OrderByDescending(b => b.QueuedDateTimeUtc)
			.Select(b => new DocumentBatchGridModel
			{
				Id = b.Id, LoadNumber = b.LoadNumber, DocumentCount = b.Documents.Count, CreatedByName = Creator(store, b)?.Name,
				Queued = b.Queued, QueuedDateTimeUtc = b.QueuedDateTimeUtc, Processed = b.Processed, ProcessedDateTimeUtc = b.ProcessedDateTimeUtc,
				Downloaded = b.Downloaded, DownloadedDateTimeUtc = b.DownloadedDateTimeUtc,
			})
			.Where(r => Api.Matches(filter?.SearchText, r.LoadNumber, r.CreatedByName)), filter?.DataSourceRequest));
		batches.MapGet("GetById", (Store store, ClaimsPrincipal user, string id) => Api.Found(Find(store, user, id)));
		batches.MapPost("Add", (Store store, ClaimsPrincipal user, DocumentBatchEditModel model) => Save(store, user, model, true));
		batches.MapPost("Update", (Store store, ClaimsPrincipal user, DocumentBatchEditModel model) => Save(store, user, model, false));
		batches.MapDelete("Delete", (Store store, ClaimsPrincipal user, string id) =>
		{
			store.Set<DocumentBatchEditModel>().Remove(Find(store, user, id));
			return Results.Ok();
		});
		batches.MapPost("EmailBatch", (Store store, ClaimsPrincipal user, DocumentBatchEmailModel model) =>
		{
			if (Api.Invalid(model) is { } bad) return bad;
			var batch = Find(store, user, model.Id);
			if (batch == null) return Api.Error("The batch was not found.");
			var addresses = model.EmailAddress.Split(';', StringSplitOptions.TrimEntries | StringSplitOptions.RemoveEmptyEntries);
			if (addresses.FirstOrDefault(a => !new EmailAddressAttribute().IsValid(a)) is { } wrong)
				return Api.Error($"\"{wrong}\" is not an e-mail address.");
			Mail.Send(store, user, $"Documents for load {batch.LoadNumber}", addresses);
			return Api.Id(batch.Id);
		});
	}

	private static UserEditModel Creator(Store store, DocumentBatchEditModel batch) => store.Set<UserEditModel>().FirstOrDefault(u => u.Id == batch.CreatedById);

	/// <summary>
	/// A Driver sees the batches they sent; staff see their tenant's; a System Admin sees all.
	/// </summary>
	private static IEnumerable<DocumentBatchEditModel> Visible(Store store, ClaimsPrincipal user) => store.Set<DocumentBatchEditModel>().Where(b =>
		user.IsDriver() ? b.CreatedById == user.UserId() : user.InTenant(Creator(store, b)?.TenantId));

	private static DocumentBatchEditModel Find(Store store, ClaimsPrincipal user, string id) => Visible(store, user).FirstOrDefault(b => b.Id == id);

	/// <summary>
	/// Each document must have a type and an uploaded file, whose details it takes; the caller becomes the creator of a new batch, which is queued at once.
	/// </summary>
	private static IResult Save(Store store, ClaimsPrincipal user, DocumentBatchEditModel model, bool isNew)
	{
		if (Api.Invalid(model) is { } bad) return bad;
		if (model.Documents.Count == 0) return Api.Error("Add at least one document.");
		foreach (var document in model.Documents)
		{
			if (Api.Invalid(document) is { } badDocument) return badDocument;
			var file = store.Set<FileApi.StoredFile>().FirstOrDefault(f => f.File.Id == document.UploadedFileId)?.File;
			if (file == null) return Api.Error("A document has no uploaded file.");
			(document.Id, document.Url, document.UrlFull) = (document.Id ?? Store.NewId(), file.Url, file.Url);
			(document.OriginalFileName, document.FileSize, document.DateCreatedUtc) = (file.OriginalFileName, file.FileSizeInBytes, file.DateCreatedUtc);
		}
		if (isNew)
		{
			(model.Id, model.CreatedById, model.Queued, model.QueuedDateTimeUtc) = (Store.NewId(), user.UserId(), true, DateTime.UtcNow);
			store.Set<DocumentBatchEditModel>().Add(model);
			return Api.Id(model.Id);
		}
		var batch = Find(store, user, model.Id);
		if (batch == null) return Api.Error("The batch was not found.");
		(batch.LoadNumber, batch.Documents) = (model.LoadNumber, model.Documents);
		return Api.Id(batch.Id);
	}
}
