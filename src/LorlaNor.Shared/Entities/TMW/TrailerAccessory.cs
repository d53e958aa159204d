using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace LorlaNor.Shared.Entities.TMW;

/// <summary>
/// Represents the trlaccessories table in the TMW database, containing information about trailer accessories.
/// </summary>
[Table("trlaccessories")]
public class TrailerAccessory
{
    /// <summary>
    /// Gets or sets the trlaccessory_id field.
    /// </summary>
    [Column("trlaccessory_id")]
    [Key]
    public string? Id { get; set; }

    /// <summary>
    /// Gets or sets the ta_trailer field.
    /// </summary>
    [Column("ta_trailer")]
    public string? TrailerNumber { get; set; }

    /// <summary>
    /// Gets or sets the ta_type field.
    /// </summary>
    [Column("ta_type")]
    public string? Type { get; set; }
}
