/*
 * Plain entity holding a policy number, name and description beside id, timestamps and active
 * flag, with no validation attributes or relations.
 */
using LorlaNor.Shared.Entities.Base;

namespace LorlaNor.Shared.Entities.Examples
{
	public class EX_Policy : IBaseEntity<string>
	{
		public string Id { get; set; }
		public DateTime DateCreatedUtc { get; set; }
		public DateTime? DateDeletedUtc { get; set; }
		public bool IsActive { get; set; }

		public string PolicyNumber { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
    }
}
