/*
 * One toolbox link row for the grid, including its Order value.
 */
namespace LorlaNor.Shared.Models.ToolboxItems;

public class ToolboxItemGridModel
{
	public string Id { get; set; }
	public string Url { get; set; }
	public string Name { get; set; }
	public int Order { get; set; }
}
