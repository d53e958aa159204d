using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace LorlaNor.Shared.Entities.TMW;

/// <summary>
/// Represents the trailerprofile table in the TMW database, containing information about trailers.
/// </summary>
[Table("trailerprofile")]
public class TrailerProfile
{
    /// <summary>
    /// Gets or sets the trl_number field.
    /// </summary>
    [Column("trl_number")]
    [Key]
    public string? TrlNumber { get; set; }

    /// <summary>
    /// Gets or sets the trl_status field.
    /// </summary>
    [Column("trl_status")]
    public string? TrlStatus { get; set; }

    /// <summary>
    /// Gets or sets the trl_updateon field.
    /// </summary>
    [Column("trl_updateon")]
    public DateTime? UpdatedOn { get; set; }

    /// <summary>
    /// The only column in this table without a summary; it holds the trailer's last commodity code
    /// as a nullable string.
    /// </summary>
    [Column("trl_last_cmd")]
    public string? TrailerLastCommodity { get; set; }
}
