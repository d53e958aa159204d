namespace LorlaNor.Shared.Entities.Base;

public interface IBaseEntity<TKey>
{
	TKey Id { get; set; }
	DateTime DateCreatedUtc { get; set; }
	DateTime? DateDeletedUtc { get; set; }
	bool IsActive { get; set; }
}
