// Stand-in for the LorlaNor server's file service: uploaded files are kept in memory and served back from a URL
// under /api/file.
using LorlaNor.Shared.Entities;

namespace LorlaNor.Server.Api;

public static class FileApi
{
	public record StoredFile(UploadedFile File, string ContentType, byte[] Content);

	public static void MapFiles(this IEndpointRouteBuilder api)
	{
		api.MapPost("file/UploadSecureFile", (Store store, IFormFile file) => Keep(store, file)).DisableAntiforgery();
		api.MapPost("file/UploadPublicFile", (Store store, IFormFile file) => Keep(store, file)).DisableAntiforgery();
		api.MapGet("file/{id}", (Store store, string id) =>
			store.Set<StoredFile>().FirstOrDefault(f => f.File.Id == id) is { } stored
				? Results.File(stored.Content, stored.ContentType, stored.File.OriginalFileName)
				: Results.NotFound()).AllowAnonymous();
	}

	/// <summary>
	/// Keeps a file sent as the form field "file" and describes it as the file service does.
	/// </summary>
	public static IResult Keep(Store store, IFormFile file)
	{
		if (file == null || file.Length == 0)
			return Results.BadRequest("No file was sent.");
		using var content = new MemoryStream();
		file.CopyTo(content);
		var id = Store.NewId();
		var uploaded = new UploadedFile { Id = id, Url = "/api/file/" + id, OriginalFileName = file.FileName, FileSizeInBytes = file.Length, DateCreatedUtc = DateTime.UtcNow };
		store.Set<StoredFile>().Add(new StoredFile(uploaded, file.ContentType ?? "application/octet-stream", content.ToArray()));
		return Results.Json(uploaded);
	}
}
