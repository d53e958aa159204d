/*
 * Maps legheader columns for a leg: its key lgh_number, a non-nullable move number, the primary
 * trailer, start and end location strings, and a nullable arrival date.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace LorlaNor.Shared.Entities.TMW
{
    [Table("legheader")]
    public class LegHeader
    {
        /// <summary>
        /// Primary key; FuelBill.LghNumber maps a column of the same name.
        /// </summary>
        [Column("lgh_number")]
        [Key]
        public int Number { get; set; }
        
        [Column("lgh_primary_trailer")]
        public string? TrailerNumber { get; set; }

        [Column("lgh_startcty_nmstct")]
        public string? StartLocation { get; set; }

        [Column("lgh_endcty_nmstct")]
        public string? EndLocation { get; set; }

        [Column("mov_number")]
        public int MoveNumber { get; set; }

        [Column("lgh_enddate_arrival")]
        public DateTime? ArrivalDate { get; set; }
    }
}
