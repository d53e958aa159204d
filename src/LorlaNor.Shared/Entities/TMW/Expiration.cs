/*
 * Maps a row of the expiration table: an id type and id, a code, and the dates around it (last,
 * expiration, creation, update, completion, and an acceptable start and end). No property carries
 * a Key attribute, unlike Event and LegHeader, so this class does not say how rows are identified.
 * Single-character flags are typed as char.
 */
using System.ComponentModel.DataAnnotations.Schema;

namespace LorlaNor.Shared.Entities.TMW
{
    [Table("expiration")]
    public class Expiration
    {
        [Column("exp_idtype")]
        public string? IdType { get; set; }

        [Column("exp_id")]
        public string? Id { get; set; }

        [Column("exp_code")]
        public string? Code { get; set; }

        [Column("exp_lastdate")]
        public DateTime? LastDate { get; set; }

        [Column("exp_expirationdate")]
        public DateTime? ExpirationDate { get; set; }

        [Column("exp_routeto")]
        public string? RouteTo { get; set; }

        [Column("exp_completed")]
        public char? Completed { get; set; }

        [Column("exp_priority")]
        public string? Priority { get; set; }

        [Column("exp_compldate")]
        public DateTime? CompletionDate { get; set; }

        [Column("timestamp")]
        public byte[]? Timestamp { get; set; }

        [Column("exp_updateby")]
        public string? UpdateBy { get; set; }

        [Column("exp_creatdate")]
        public DateTime? DateCreated { get; set; }

        [Column("exp_updateon")]
        public DateTime? DateUpdated { get; set; }

        /// <summary>
        /// Declared without ?, unlike the other strings here, so under nullable checking it is
        /// treated as always present.
        /// </summary>
        [Column("exp_description")]
        public string Description { get; set; }

        [Column("exp_milestoexp")]
        public int? MilesToExp { get; set; }

        /// <summary>
        /// Despite its name, this property carries no Key attribute. It is a non-nullable int, 0
        /// until set.
        /// </summary>
        [Column("exp_key")]
        public int Key { get; set; }

        [Column("exp_city")]
        public int? City { get; set; }

        /// <summary>
        /// Reads mov_number, the same column name LegHeader.MoveNumber maps, but it is nullable
        /// here.
        /// </summary>
        [Column("mov_number")]
        public int? Number { get; set; }

        /// <summary>
        /// Non-nullable char, while Completed and AutoCreated are char?, so this column is expected
        /// to always hold a character. A new Expiration holds the default char until it is
        /// assigned.
        /// </summary>
        [Column("exp_control_avl_date")]
        public char ControlAvlDate { get; set; }

        [Column("skip_trigger")]
        public byte? Trigger { get; set; }

        [Column("exp_auto_created")]
        public char? AutoCreated { get; set; }

        [Column("exp_source")]
        public string? Source { get; set; }

        [Column("cai_id")]
        public int? CaiId { get; set; }

        [Column("carriercsalogdtl_id")]
        public int? CarriesCsaLogDtl { get; set; }

        [Column("exp_duration")]
        public int? Duration { get; set; }

        [Column("exp_acceptable_start")]
        public DateTime? AcceptableStart { get; set; }

        [Column("exp_acceptable_end")]
        public DateTime? AcceptableEnd { get; set; }

        [Column("exp_recurrence")]
        public string? Recurrence { get; set; }

    }
}
