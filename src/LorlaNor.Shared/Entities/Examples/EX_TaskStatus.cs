using LorlaNor.Shared.Entities.Base;

namespace LorlaNor.Shared.Entities.Examples
{
    /// <summary>
    /// Lookup list of task states, sorted for display by DisplayOrder.
    /// </summary>
    public class EX_TaskStatus : IBaseEntity<string>
    {
        public string Id { get; set; }
        public DateTime DateCreatedUtc { get; set; }
        public DateTime? DateDeletedUtc { get; set; }
        public bool IsActive { get; set; }
        public string Name { get; set; }
        public int DisplayOrder { get; set; }
	}
}
