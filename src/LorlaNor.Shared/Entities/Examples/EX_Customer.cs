/*
 * Example customer entity with a generated string key, required names and email each capped at 200
 * characters, and a computed full name. ApplyChangesFrom copies an edit model's fields onto a
 * loaded entity.
 */
using LorlaNor.Shared.Entities.Base;
using LorlaNor.Shared.Models.Examples;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace LorlaNor.Shared.Entities.Examples
{
    public class EX_Customer : IBaseEntity<string>
    {
        /// <summary>
        /// Id defaults to a new GUID string, so each instance has a key before it is saved.
        /// </summary>
        [Key]
        [Required]
        public string Id { get; set; } = Guid.NewGuid().ToString();
        public DateTime? DateDeletedUtc { get; set; }
        [Required]
        public DateTime DateCreatedUtc { get; set; } = DateTime.UtcNow;
        [MaxLength(200)]
        [Required]
        public string FirstName { get; set; }
        [MaxLength(200)]
        [Required]
        public string LastName { get; set; }
        /// <summary>
        /// Not stored; a null part acts as empty, so FirstName "Ann" with no LastName gives "Ann ".
        /// </summary>
        [NotMapped]
        public string FullName => FirstName + " " + LastName;
        [MaxLength(200)]
        [Required]
        public string Email { get; set; }
        public bool IsActive { get; set; }
		public int? Order { get; set; }

		/// <summary>
		/// Copies Id too, so the model's Id replaces the entity's; DateCreatedUtc, DateDeletedUtc
		/// and Order are left as they were.
		/// </summary>
		public void ApplyChangesFrom(EX_CustomerEditModel model)
		{
			Id = model.Id;
			FirstName = model.FirstName;
			LastName = model.LastName;
			IsActive = model.IsActive;
			Email = model.Email;
		}
	}
}
