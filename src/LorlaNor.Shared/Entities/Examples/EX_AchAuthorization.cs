/*
 * Holds one ACH authorization form entry as a string-keyed IBaseEntity, checked through
 * DataAnnotations attributes. Every field marked Required reports the message "Required" when it
 * is empty. Signature, signature time, IP address and the four bool flags carry no attributes and
 * may stay at null or false.
 */
using LorlaNor.Shared.Entities.Base;
using System.ComponentModel.DataAnnotations;

namespace LorlaNor.Shared.Entities.Examples
{
    public class EX_AchAuthorization : IBaseEntity<string>
    {
        public string Id { get; set; }
        public DateTime DateCreatedUtc { get; set; }
        public DateTime? DateDeletedUtc { get; set; }
        public bool IsActive { get; set; }

        [Required(ErrorMessage = "Required")] public string Name { get; set; }
        [Required(ErrorMessage = "Required")] public string Email { get; set; }

        [Required(ErrorMessage = "Required")] public string Address { get; set; }
        [Required(ErrorMessage = "Required")] public string City { get; set; }
        [Required(ErrorMessage = "Required")] public string State { get; set; }
        [Required(ErrorMessage = "Required")] public string Zip { get; set; }


        public bool IsBusiness { get; set; }

        public bool IsPersonal { get; set; }

        /// <summary>
        /// Amount, ProcessingDate and NumberOfInstallments are nullable so Required can fail when
        /// nothing is entered; a plain decimal, DateTime or int always holds a default such as 0
        /// and would pass.
        /// </summary>
        [Required(ErrorMessage = "Required")] public decimal? Amount { get; set; }

        [Required(ErrorMessage = "Required")] public string Frequency { get; set; }
        [Required(ErrorMessage = "Required")] public DateTime? ProcessingDate { get; set; }

        [Required(ErrorMessage = "Required")] public int? NumberOfInstallments { get; set; }

        /// <summary>
        /// MinLength sets only a lower bound: a 9-character value passes and an 8-character one
        /// fails. A null value passes this check and is caught by Required instead.
        /// </summary>
        [MinLength(9)]
        [Required(ErrorMessage = "Required")]
        public string RoutingNumber { get; set; }

        [Required(ErrorMessage = "Required")] public string AccountNumber { get; set; }

        public DateTime? SignatureDateTimeUtc { get; set; }

        public bool IsChecking { get; set; }

        public bool IsSavings { get; set; }

        public string? SignatureBase64 { get; set; }

        public string? IpAddress { get; set; }
    }
}
