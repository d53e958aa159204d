// Stand-in for the LorlaNor server: reference lists (Ppes, NoteCategories, DocumentTypes, AwardAmounts, ToolboxItems).
namespace LorlaNor.Server.Api;

public static class ReferenceListsApi
{
	public static void MapReferenceLists(this IEndpointRouteBuilder api)
	{
	}
}
