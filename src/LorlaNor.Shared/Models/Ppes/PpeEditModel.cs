/*
 * Form model for a Ppe item, checked by data annotations; new items start active, and ToEntity
 * copies all three fields.
 */
using System.ComponentModel.DataAnnotations;
using LorlaNor.Shared.Entities;

namespace LorlaNor.Shared.Models.Ppes;

public class PpeEditModel
{
	public string Id { get; set; }

	public bool IsActive { get; set; } = true;

	[Required]
	[StringLength(200)]
	public string Name { get; set; }

	public Ppe ToEntity() => new Ppe
	{
		Id = Id,
		IsActive = IsActive,
		Name = Name
	};
}
