namespace LorlaNor.Shared.Models.NoteCategories;

public class NoteCategoryGridModel
{
	public string Id { get; set; }
	public string Name { get; set; }
	public bool IsActive { get; set; }
}
