// Stand-in for the LorlaNor server: document batches.
namespace LorlaNor.Server.Api;

public static class DocumentBatchesApi
{
	public static void MapDocumentBatches(this IEndpointRouteBuilder api)
	{
	}
}
