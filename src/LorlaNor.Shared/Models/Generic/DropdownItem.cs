namespace LorlaNor.Shared.Models.Generic;

/// <summary>
/// A selector option; options with the same name and value are equal, so lists can be de-duplicated.
/// </summary>
public record DropdownItem
{
	public string Name { get; set; }
	public string Value { get; set; }
}

public class DropdownItem<T>
{
	public string Name { get; set; }
	public T Value { get; set; }
}

public record DropdownItemDate
{
	public string Name { get; set; }
	public DateTime Value { get; set; }
}
