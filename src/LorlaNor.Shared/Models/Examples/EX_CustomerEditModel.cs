namespace LorlaNor.Shared.Models.Examples;

public class EX_CustomerEditModel
{
	public string Id { get; set; }
	public string FirstName { get; set; }
	public string LastName { get; set; }
	public string Email { get; set; }
	public bool IsActive { get; set; }
}
