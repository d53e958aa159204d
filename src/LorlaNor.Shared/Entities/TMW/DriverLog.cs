/*
 * Maps one row of log_driverlogs to an object. Every property carries a [Column] attribute, so the
 * C# names can differ from the column names and can be renamed without changing which column each
 * one reads.
 */
using System.ComponentModel.DataAnnotations.Schema;

namespace LorlaNor.Shared.Entities.TMW
{
    [Table("log_driverlogs")]
    public class DriverLog
    {
        /// <summary>
        /// Id is tied to mpp_id only by this attribute. Neither Id nor LogDriverLogId carries
        /// [Key].
        /// </summary>
        [Column("mpp_id")]
        public string Id { get; set; }

        [Column("log_date")]
        public DateTime LogDate { get; set; }

        /// <summary>
        /// short caps the mile total at 32767. The hour totals below are double, while the rule
        /// values are nullable float.
        /// </summary>
        [Column("total_miles")]
        public short TotalMiles { get; set; }

        [Column("log")]
        public string Log { get; set; }

        [Column("off_duty_hrs")]
        public double OffDutyHours { get; set; }

        [Column("sleeper_berth_hrs")]
        public double SleeperBerthHours { get; set; }

        [Column("driving_hrs")]
        public double DrivingHours { get; set; }

        [Column("on_duty_hrs")]
        public double OnDutyHours { get; set; }

        [Column("processed_flag")]
        public string ProcessedFlag { get; set; }

        [Column("rule_reset_indc")]
        public string RuleResetIndc { get; set; }

        [Column("rule_reset_date")]
        public DateTime? RuleResetDate { get; set; }

        [Column("rule_est_reset_date")]
        public DateTime? RuleEstResetDate { get; set; }

        [Column("eleven_hr_rule")]
        public float? ElevenHourRule { get; set; }

        [Column("fourteen_hr_rule")]
        public float? FourteenHourRule { get; set; }

        [Column("sixty_seventy_hr_rule")]
        public float? SixtySeventyHourRule { get; set; }

        [Column("last_avail_hrs_recalc")]
        public DateTime? LastAvailableHoursRecalc { get; set; }

        [Column("log_driverlog_ID")]
        public int LogDriverLogId { get; set; }

        /// <summary>
        /// A non-nullable bool, so a new instance holds false until set.
        /// </summary>
        [Column("skip_trigger")]
        public bool SkipTrigger { get; set; }
    }
}
