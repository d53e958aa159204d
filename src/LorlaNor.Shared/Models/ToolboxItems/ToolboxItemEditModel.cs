/*
 * Form model for a toolbox link; Url and Name are required, Order has no check, and ToEntity
 * copies all four fields.
 */
using System.ComponentModel.DataAnnotations;
using LorlaNor.Shared.Entities;

namespace LorlaNor.Shared.Models.ToolboxItems;

public class ToolboxItemEditModel
{
	public string Id { get; set; }

	[Required]
	public string Url { get; set; }

	[Required]
	public string Name { get; set; }

	public int Order { get; set; }

	public ToolboxItem ToEntity() => new ToolboxItem
	{
		Id = Id,
		Url = Url,
		Name = Name,
		Order = this.Order
	};
}
