/*
 * Edit form model for an account type, validated by data annotations and turned into an
 * AccountType entity by ToEntity.
 */
using LorlaNor.Shared.Entities;
using System.ComponentModel.DataAnnotations;

namespace LorlaNor.Shared.Models.AccountTypes
{
    public class AccountTypeEditModel
    {
        public string? Id { get; set; }

        [Required(ErrorMessage = "Name is required")]
        [StringLength(150)]
        public string Name { get; set; }

        public List<string>? PermissionsAllowed { get; set; }
        public List<string>? PermissionsDefaulted { get; set; }

        /// <summary>
        /// Copies only Id and Name; both permission lists stay on the model and are not put on the
        /// entity.
        /// </summary>
        public AccountType ToEntity()
        {
            return new AccountType
            {
                Id = Id,
                Name = Name,
            };
        }
    }
}
