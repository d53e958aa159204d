/*
 * Maps one row of the event table to a plain class, one property per column, with evt_number as
 * the only key. Every other column is nullable, so callers must check for null before using a
 * value. Its ord_hdrnumber column also appears on FuelBill. No navigation properties or
 * foreign-key attributes are declared, so any join to orders, stops or moves has to be written
 * into the query itself.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace LorlaNor.Shared.Entities.TMW
{
    [Table("event")]
    public class Event
    {
        [Column("ord_hdrnumber")]
        public int? HeaderNumber { get; set; }

        [Column("stp_number")]
        public int? StpNumber { get; set; }

        [Column("evt_eventcode")]
        public string? EventCode { get; set; }

        /// <summary>
        /// The primary key, and the one property here typed as non-nullable, so it always carries a
        /// value, 0 if never set.
        /// </summary>
        [Column("evt_number")]
        [Key]
        public int Number { get; set; }

        [Column("evt_startdate")]
        public DateTime? StartDate { get; set; }

        [Column("evt_enddate")]
        public DateTime? EndDate { get; set; }

        [Column("evt_status")]
        public string? Status { get; set; }

        [Column("evt_earlydate")]
        public DateTime? EarlyDate { get; set; }

        [Column("evt_latedate")]
        public DateTime? LateDate { get; set; }

        /// <summary>
        /// Weight and Volume are single-precision float, while Count is decimal. Float keeps about
        /// seven significant digits, so 123456789 stored here reads back as 123456792; compare
        /// these two with a tolerance, not for equality.
        /// </summary>
        [Column("evt_weight")]
        public float? Weight { get; set; }

        [Column("evt_weightunit")]
        public string? WeightUnit { get; set; }

        [Column("fgt_number")]
        public int? FgtNumber { get; set; }

        /// <summary>
        /// Decimal, so counts keep their exact digits, unlike the float weight and volume.
        /// </summary>
        [Column("evt_count")]
        public decimal? Count { get; set; }

        [Column("evt_countunit")]
        public string? CountUnit { get; set; }

        [Column("evt_volume")]
        public float? Volume { get; set; }

        [Column("evt_volumeunit")]
        public string? VolumeUnit { get; set; }

        [Column("evt_pu_dr")]
        public string? PuDr { get; set; }

        [Column("evt_sequence")]
        public int? Sequence { get; set; }

        [Column("evt_contact")]
        public string? Contact { get; set; }

        /// <summary>
        /// Holds the raw bytes of the timestamp column. No Timestamp or ConcurrencyCheck attribute
        /// is applied here, so this class alone does not mark it as a concurrency token.
        /// </summary>
        [Column("timestamp")]
        public byte[]? Timestamp { get; set; }

        /// <summary>
        /// Drivers, tractor, trailers, chassis and dollies are strings in fixed numbered slots:
        /// drivers 1 and 2, trailers 1 to 4, and chassis and dolly 1 and 2, the second of each
        /// further down. They are not a list, so adding a slot needs a new property and column.
        /// </summary>
        [Column("evt_driver1")]
        public string? Driver1 { get; set; }

        [Column("evt_driver2")]
        public string? Driver2 { get; set; }

        [Column("evt_tractor")]
        public string? Tractor { get; set; }

        [Column("evt_trailer1")]
        public string? Trailer1 { get; set; }

        [Column("evt_trailer2")]
        public string? Trailer2 { get; set; }

        [Column("evt_chassis")]
        public string? Chassis { get; set; }

        [Column("evt_dolly")]
        public string? Dolly { get; set; }

        [Column("evt_carrier")]
        public string? Carrier { get; set; }

        /// <summary>
        /// The property and column keep the spelling Refype. The string in the Column attribute
        /// must match the table exactly; only the property name could change without breaking the
        /// mapping.
        /// </summary>
        [Column("evt_refype")]
        public string? Refype { get; set; }

        [Column("evt_refnum")]
        public string? RefNumber { get; set; }

        [Column("evt_reason")]
        public string? Reason { get; set; }

        [Column("evt_enteredby")]
        public string? EnteredBy { get; set; }

        [Column("evt_hubmiles")]
        public int? HubMiles { get; set; }

        /// <summary>
        /// A nullable byte, so its range is 0 to 255 or null.
        /// </summary>
        [Column("skip_trigger")]
        public byte? SkipTrigger { get; set; }

        [Column("evt_mov_number")]
        public int? MovNumber { get; set; }

        [Column("evt_departure_status")]
        public string? DepartureStatus { get; set; }

        /// <summary>
        /// Per-trailer hub readings kept apart from HubMiles, so each unit's reading is stored on
        /// its own.
        /// </summary>
        [Column("evt_hubmiles_trailer1")]
        public int? HubMilesTrailer1 { get; set; }

        [Column("evt_hubmiles_trailer2")]
        public int? HubMilesTrailer2 { get; set; }

        [Column("evt_chassis2")]
        public string? Chassis2 { get; set; }

        [Column("evt_dolly2")]
        public string? Dolly2 { get; set; }

        [Column("evt_trailer3")]
        public string? Trailer3 { get; set; }

        [Column("evt_trailer4")]
        public string? Trailer4 { get; set; }

        /// <summary>
        /// MfNumber reads stp_mfh_number; the property and column names differ, so search by the
        /// column string when tracing it.
        /// </summary>
        [Column("stp_mfh_number")]
        public int? MfNumber { get; set; }

        [Column("stp_transfer_stp")]
        public int? TransferStop { get; set; }

        [Column("evt_lghtype1")]
        public string? LghType1 { get; set; }

        [Column("evt_lghtype2")]
        public string? LghType2 { get; set; }

        [Column("evt_lghtype3")]
        public string? LghType3 { get; set; }

        [Column("evt_lghtype4")]
        public string? LghType4 { get; set; }
    }
}
