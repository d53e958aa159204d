/*
 * Maps the manpowerprofile table onto a plain class using data-annotation attributes. Each public
 * property is bound to one column by its Column attribute, so the property name and the column
 * name can differ freely. The class holds no logic and no methods: whatever reads or writes the
 * table fills and reads these properties directly. Value-type properties are mostly nullable so
 * that a NULL in the column can be carried as null rather than as a default value. A few columns
 * also set a SQL type name, which changes how their values are stored.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace LorlaNor.Shared.Entities.TMW
{
    /// <summary>
    /// The Table attribute fixes the table name for the whole class, so renaming the class does not
    /// change which table is queried. Any change to this string, or to a Column string below,
    /// changes the SQL that is generated and must match the schema exactly.
    /// </summary>
    [Table("manpowerprofile")]
    public class ManpowerProfile
    {
        /// <summary>
        /// There is no Key attribute anywhere in the class. Under Entity Framework's naming
        /// convention, a property named Id is taken as the primary key, so renaming this property
        /// without adding a Key attribute would leave the entity without a key.
        /// </summary>
        [Column("mpp_id")]
        public string Id { get; set; }

        [Column("mpp_type")]
        public string ManpowerProfileType { get; set; }

        [Column("mpp_tractornumber")]
        public string TractorNumber { get; set; }

        [Column("mpp_otherid")]
        public string OtherId { get; set; }

        [Column("mpp_employedby")]
        public string EmployedBy { get; set; }

        [Column("mpp_firstname")]
        public string FirstName { get; set; }

        [Column("mpp_middlename")]
        public string MiddleName { get; set; }

        [Column("mpp_lastname")]
        public string LastName { get; set; }

        [Column("mpp_ssn")]
        public string Ssn { get; set; }

        [Column("mpp_address1")]
        public string Address1 { get; set; }

        [Column("mpp_address2")]
        public string Address2 { get; set; }

        /// <summary>
        /// This city column is mapped as an int, not as text. The home city at HomeCity is a
        /// string, so the two cannot be compared or copied into each other without a conversion.
        /// </summary>
        [Column("mpp_city")]
        public int? City { get; set; }

        [Column("mpp_state")]
        public string State { get; set; }

        [Column("mpp_zip")]
        public string Zip { get; set; }

        [Column("mpp_hiredate")]
        public DateTime? HireDate { get; set; }

        [Column("mpp_senioritydate")]
        public DateTime? SeniorityDate { get; set; }

        [Column("mpp_licensestate")]
        public string LicenseState { get; set; }

        [Column("mpp_licenseclass")]
        public string LicenseClass { get; set; }

        [Column("mpp_licensenumber")]
        public string LicenseNumber { get; set; }

        [Column("mpp_dateofbirth")]
        public DateTime? DateOfBirth { get; set; }

        [Column("mpp_currentphone")]
        public string CurrentPhone { get; set; }

        [Column("mpp_alternatephone")]
        public string AlternatePhone { get; set; }

        [Column("mpp_homephone")]
        public string HomePhone { get; set; }

        [Column("mpp_type1")]
        public string Type1 { get; set; }

        [Column("mpp_type2")]
        public string Type2 { get; set; }

        [Column("mpp_type3")]
        public string Type3 { get; set; }

        [Column("mpp_type4")]
        public string Type4 { get; set; }

        [Column("mpp_currency")]
        public string Currency { get; set; }

        [Column("mpp_payto")]
        public string PayTo { get; set; }

        /// <summary>
        /// The mile rates and RevenueRate are whole numbers, while HourlyRate just below is a
        /// decimal. A value such as 0.45 fits HourlyRate but cannot be held by these int
        /// properties.
        /// </summary>
        [Column("mpp_singlemilerate")]
        public int? SingleMileRate { get; set; }

        [Column("mpp_teammilerate")]
        public int? TeamMileRate { get; set; }

        /// <summary>
        /// Unlike the money columns further down, this decimal declares no TypeName. Its precision
        /// and scale therefore come from the mapping defaults or the column itself, not from this
        /// attribute.
        /// </summary>
        [Column("mpp_hourlyrate")]
        public decimal? HourlyRate { get; set; }

        [Column("mpp_revenuerate")]
        public int? RevenueRate { get; set; }

        [Column("mpp_teamleader")]
        public string TeamLeader { get; set; }

        [Column("mpp_fleet")]
        public string Fleet { get; set; }

        [Column("mpp_division")]
        public string Division { get; set; }

        [Column("mpp_domicile")]
        public string Domicile { get; set; }

        [Column("mpp_company")]
        public string Company { get; set; }

        [Column("mpp_terminal")]
        public string Terminal { get; set; }

        [Column("mpp_status")]
        public string Status { get; set; }

        [Column("mpp_emerphone")]
        public string EmerPhone { get; set; }

        [Column("mpp_emername")]
        public string EmerName { get; set; }

        [Column("mpp_voicemailbox")]
        public string VoicemailBox { get; set; }

        [Column("mpp_terminationdt")]
        public DateTime? TerminationDate { get; set; }

        [Column("mpp_avl_date")]
        public DateTime? AvlDate { get; set; }

        [Column("mpp_avl_cmp_id")]
        public string AvlCmpId { get; set; }

        [Column("mpp_avl_city")]
        public int? AvlCity { get; set; }

        [Column("mpp_avl_status")]
        public string AvlStatus { get; set; }

        [Column("mpp_pln_date")]
        public DateTime? PlnDate { get; set; }

        [Column("mpp_pln_cmp_id")]
        public string PlnCmpId { get; set; }

        [Column("mpp_pln_city")]
        public int? PlnCity { get; set; }

        [Column("mpp_pln_lgh")]
        public int? PlnLgh { get; set; }

        [Column("mpp_avl_lgh")]
        public int? AvlLgh { get; set; }

        [Column("mpp_lastfirst")]
        public string LastFirst { get; set; }

        /// <summary>
        /// The column is named timestamp and is held as raw bytes. It carries no Timestamp or
        /// ConcurrencyCheck attribute, so this attribute set alone does not make it take part in
        /// update conflict checks.
        /// </summary>
        [Column("timestamp")]
        public byte[] Timestamp { get; set; }

        /// <summary>
        /// Unlike the other char columns, this one is a non-nullable char. A new instance starts
        /// with '\0', and reading a row whose column is NULL into it fails instead of yielding
        /// null.
        /// </summary>
        [Column("mpp_actg_type")]
        public char ActgType { get; set; }

        [Column("mpp_last_home")]
        public DateTime? LastHome { get; set; }

        [Column("mpp_want_home")]
        public DateTime? WantHome { get; set; }

        [Column("mpp_misc1")]
        public string Misc1 { get; set; }

        [Column("mpp_misc2")]
        public string Misc2 { get; set; }

        [Column("mpp_misc3")]
        public string Misc3 { get; set; }

        [Column("mpp_misc4")]
        public string Misc4 { get; set; }

        [Column("mpp_usecashcard")]
        public char? UseCashCard { get; set; }

        [Column("mpp_updatedby")]
        public string UpdatedBy { get; set; }

        [Column("mpp_bmp_pathname")]
        public string BmpPathName { get; set; }

        [Column("mpp_updateon")]
        public DateTime? UpdateOn { get; set; }

        [Column("mpp_createdate")]
        public DateTime? CreateDate { get; set; }

        [Column("mpp_quickentry")]
        public char? QuickEntry { get; set; }

        [Column("mpp_servicerule")]
        public string ServiceRule { get; set; }

        [Column("mpp_gps_desc")]
        public string GpsDesc { get; set; }

        [Column("mpp_gps_date")]
        public DateTime? GpsDate { get; set; }

        [Column("mpp_gps_latitude")]
        public int? GpsLatitude { get; set; }

        [Column("mpp_gps_longitude")]
        public int? GpsLongitude { get; set; }

        /// <summary>
        /// A short ranges from -32768 to 32767. This caps the stored travel time at 32767 minutes,
        /// about 546 hours, and any larger value overflows the type before it reaches the column.
        /// </summary>
        [Column("mpp_travel_minutes")]
        public short? TravelMinutes { get; set; }

        /// <summary>
        /// Also a short, so the same ±32767 limit applies to the mileage held here.
        /// </summary>
        [Column("mpp_mile_day7")]
        public short? MileDay7 { get; set; }

        [Column("mpp_home_latitude")]
        public int? HomeLatitude { get; set; }

        [Column("mpp_home_longitude")]
        public int? HomeLongitude { get; set; }

        [Column("mpp_last_log_date")]
        public DateTime? LastLogDate { get; set; }

        /// <summary>
        /// The three hours values are double-precision floating point. Sums of fractional hours
        /// such as 0.1 + 0.2 can therefore come out as 0.30000000000000004 rather than exactly 0.3,
        /// unlike the decimal pay fields.
        /// </summary>
        [Column("mpp_hours1")]
        public double? Hours1 { get; set; }

        [Column("mpp_hours2")]
        public double? Hours2 { get; set; }

        [Column("mpp_hours3")]
        public double? Hours3 { get; set; }

        /// <summary>
        /// This home city is text, while the other city columns in this class map to int.
        /// </summary>
        [Column("mpp_home_city")]
        public string HomeCity { get; set; }

        [Column("mpp_exp1_date")]
        public DateTime? Exp1Date { get; set; }

        [Column("mpp_exp2_date")]
        public DateTime? Exp2Date { get; set; }

        [Column("mpp_next_event")]
        public char? NextEvent { get; set; }

        [Column("mpp_next_cmp_id")]
        public string NextCmpId { get; set; }

        [Column("mpp_next_city")]
        public int? NextCity { get; set; }

        [Column("mpp_next_state")]
        public string NextState { get; set; }

        [Column("mpp_next_region1")]
        public string NextRegion1 { get; set; }

        [Column("mpp_next_region2")]
        public string NextRegion2 { get; set; }

        [Column("mpp_next_region3")]
        public string NextRegion3 { get; set; }

        [Column("mpp_next_region4")]
        public string NextRegion4 { get; set; }

        [Column("mpp_prior_event")]
        public char? PriorEvent { get; set; }

        [Column("mpp_prior_cmp_id")]
        public string PriorCmpId { get; set; }

        [Column("mpp_prior_city")]
        public int? PriorCity { get; set; }

        [Column("mpp_prior_state")]
        public string PriorState { get; set; }

        [Column("mpp_prior_region1")]
        public string PriorRegion1 { get; set; }

        [Column("mpp_prior_region2")]
        public string PriorRegion2 { get; set; }

        [Column("mpp_prior_region3")]
        public string PriorRegion3 { get; set; }

        [Column("mpp_prior_region4")]
        public string PriorRegion4 { get; set; }

        [Column("mpp_dailyhrsest")]
        public double? DailyHrsEst { get; set; }

        [Column("mpp_weeklyhrsest")]
        public double? WeeklyHrsEst { get; set; }

        [Column("mpp_lastlog_cmp_id")]
        public string LastLogCmpId { get; set; }

        [Column("mpp_lastlog_estdate")]
        public DateTime? LastLogEstDate { get; set; }

        [Column("mpp_lastlog_cmp_name")]
        public string LastLogCmpName { get; set; }

        [Column("mpp_estlog_datetime")]
        public DateTime? EstLogDateTime { get; set; }

        [Column("mpp_password")]
        public string Password { get; set; }

        [Column("mpp_qualificationlist")]
        public string QualificationList { get; set; }

        [Column("mpp_country")]
        public string Country { get; set; }

        [Column("mpp_gp_class")]
        public char? GpClass { get; set; }

        [Column("mpp_gps_odometer")]
        public int? GpsOdometer { get; set; }

        /// <summary>
        /// The column name mixes upper and lower case and is passed on exactly as written. Whether
        /// a differently cased name would still match depends on the database's collation, so copy
        /// it unchanged.
        /// </summary>
        [Column("mpp_ArvDep_Allowance_mins")]
        public short? ArvDepAllowanceMins { get; set; }

        [Column("mpp_nbrdependents")]
        public int? NumberDependents { get; set; }

        /// <summary>
        /// TypeName money makes the column a SQL Server money type. Money keeps four decimal
        /// places, so 12.34567 is stored as 12.3457, and its range is about ±922 trillion.
        /// </summary>
        [Column("mpp_avghourlypay", TypeName ="money")]
        public decimal? AvgHourlyPay { get; set; }

        [Column("mpp_avgperiodpay", TypeName = "money")]
        public decimal? AvgPeriodPay { get; set; }

        /// <summary>
        /// The column string spells the word differently from the property, and the property name
        /// is spelled differently again from PeriodGuaranteedHours below it. The mapping depends
        /// only on the Column string, so the odd spellings must stay in the attribute even if the
        /// property is renamed. These hours values are also stored with the money type, so they
        /// keep four decimal places.
        /// </summary>
        [Column("mpp_dailyguarenteedhours", TypeName = "money")]
        public decimal? DailyGuarantedHours { get; set; }

        [Column("mpp_periodguarenteedhours", TypeName = "money")]
        public decimal? PeriodGuaranteedHours { get; set; }

        [Column("mpp_comparisonflag")]
        public char? ComparisonFlag { get; set; }

        [Column("mpp_exp1_enddate")]
        public DateTime? Exp1EndDate { get; set; }

        [Column("mpp_exp2_enddate")]
        public DateTime? Exp2EndDate { get; set; }

        [Column("mpp_hours1_week")]
        public double? Hours1Week { get; set; }

        [Column("mpp_bid_next_starttime")]
        public DateTime? BidNextStartTime { get; set; }

        [Column("mpp_bid_next_hours")]
        public decimal? BidNextHours { get; set; }

        [Column("mpp_bid_next_type")]
        public string BidNextType { get; set; }

        [Column("mpp_bid_next_routestore")]
        public string BidNextRouteStore { get; set; }

        /// <summary>
        /// The column name begins with a digit, which a C# identifier cannot, so the property has
        /// to use a different name. The Column attribute carries the real name.
        /// </summary>
        [Column("mpp_90daystart")]
        public DateTime? NinetyDayStart { get; set; }

        [Column("mpp_branch")]
        public string Branch { get; set; }

        [Column("mpp_perdiem_flag")]
        public char? PerdiemFlag { get; set; }

        [Column("mpp_perdiem_eff_date")]
        public DateTime? PerdiemEffDate { get; set; }

        [Column("mpp_athome_terminal")]
        public string AtHomeTerminal { get; set; }

        [Column("mpp_cmpissuedpoints")]
        public int? CmpIssuedPoints { get; set; }

        [Column("mpp_drivedate")]
        public DateTime? DriveDate { get; set; }

        [Column("mpp_yearsofsafedrive")]
        public int? YearsOfSafeDrive { get; set; }

        [Column("mpp_ysdasofdate")]
        public DateTime? YsdasOfDate { get; set; }

        [Column("mpp_mt_type_loaded")]
        public char? MtTypeLoaded { get; set; }

        [Column("mpp_mt_type_empty")]
        public char? MtTypeEmpty { get; set; }

        /// <summary>
        /// Like the other single-letter flags, this is a nullable char. A NULL in the column comes
        /// back as null, not as a blank character.
        /// </summary>
        [Column("mpp_gender")]
        public char? Gender { get; set; }

        [Column("mpp_aceid")]
        public string AceId { get; set; }

        [Column("mpp_proximitycardid")]
        public string ProximityCardId { get; set; }

        [Column("mpp_citizenship_status")]
        public string CitizenshipStatus { get; set; }

        [Column("mpp_citizenship_country")]
        public string CitizenshipCountry { get; set; }

        /// <summary>
        /// This is one of several columns without the mpp_ prefix, along with timestamp,
        /// rowsec_rsrv_id, guaranteed_pay_promised, sth_id and PayScheduleId. Any search or rename
        /// that relies on the prefix will miss them.
        /// </summary>
        [Column("rec_id")]
        public int? RecId { get; set; }

        [Column("mpp_pta_date")]
        public DateTime? PtaDate { get; set; }

        [Column("mpp_shiftnumber")]
        public string ShiftNumber { get; set; }

        [Column("mpp_email")]
        public string Email { get; set; }

        [Column("mpp_eff_date")]
        public DateTime? EffDate { get; set; }

        [Column("mpp_tuitioncost")]
        public decimal? TuitionCost { get; set; }

        [Column("mpp_forgive_amt")]
        public decimal? ForgiveAmount { get; set; }

        [Column("mpp_forgive_week_crd_amt")]
        public decimal? ForgiveWeekCreditAmount { get; set; }

        [Column("mpp_forgive_period")]
        public int? ForgivePeriod { get; set; }

        [Column("mpp_contribution_amt")]
        public decimal? ContributionAmount { get; set; }

        [Column("mpp_cont_period")]
        public int? ContributionPeriod { get; set; }

        [Column("mpp_cont_week_amt")]
        public decimal? ContributionWeekAmount { get; set; }

        /// <summary>
        /// The property name does not follow the column abbreviation word for word. Match columns
        /// by the attribute string, not by the property name.
        /// </summary>
        [Column("mpp_forgive_crd_nbr")]
        public int? ForgiveCardNumber { get; set; }

        [Column("mpp_cont_ded_nbr")]
        public int? ContributionDedNumber { get; set; }

        [Column("mpp_eligible_start_date")]
        public DateTime? EligibleStartDate { get; set; }

        [Column("mpp_tuition_acct_status")]
        public char? TuitionAccountStatus { get; set; }

        [Column("mpp_train_anv_bonus_pd")]
        public DateTime? TrainingAnvBonusPeriod { get; set; }

        /// <summary>
        /// The two remaining-balance amounts are plain decimals with no money TypeName. Their
        /// rounding is therefore not pinned by this attribute, unlike the money-typed pay columns.
        /// </summary>
        [Column("mpp_forgive_remain_balance")]
        public decimal? ForgiveRemainingBalance { get; set; }

        [Column("mpp_cont_remain_balance")]
        public decimal? ContRemainingBalance { get; set; }

        [Column("mpp_train_anv_bonus_elig_date")]
        public DateTime? TrainingAnvBonusEligibilityDate { get; set; }

        [Column("mpp_train_anv_bonus_amt")]
        public decimal? TrainingAnvBonusAmount { get; set; }

        /// <summary>
        /// The four update fields from here to UpdateContRemainingBalance have the same CLR types
        /// as their counterparts ForgiveCardNumber, ContributionDedNumber, ForgiveRemainingBalance
        /// and ContRemainingBalance. Values can therefore be assigned between each pair without
        /// conversion.
        /// </summary>
        [Column("mpp_updt_forgive_crd_nbr")]
        public int? UpdateForgiveCardNumber { get; set; }

        [Column("mpp_updt_cont_ded_nbr")]
        public int? UpdateContDedNumber { get; set; }

        [Column("mpp_updt_forgive_remain_balance")]
        public decimal? UpdateForgiveRemainingBalance { get; set; }

        [Column("mpp_updt_cont_remain_balance")]
        public decimal? UpdateContRemainingBalance { get; set; }

        [Column("mpp_comment1")]
        public string Comment1 { get; set; }

        [Column("mpp_cyclic_dsp_enabled")]
        public char? CyclicDspEnabled { get; set; }

        [Column("mpp_preassign_ack_required")]
        public char? PreassignAckRequired { get; set; }

        [Column("mpp_shift_start")]
        public DateTime? ShiftStart { get; set; }

        [Column("mpp_shift_end")]
        public DateTime? ShiftEnd { get; set; }

        [Column("mpp_prior_cmp_othertype1")]
        public char? PriorCmpOtherType1 { get; set; }

        [Column("mpp_next_cmp_othertype1")]
        public char? NextCmpOtherType1 { get; set; }

        /// <summary>
        /// Double-time hours are held as a decimal, while the earlier hours fields are doubles.
        /// Arithmetic that mixes the two needs an explicit cast.
        /// </summary>
        [Column("mpp_hrs_dbl_time")]
        public decimal? HoursDoubleTime { get; set; }

        [Column("mpp_override_default_ot")]
        public char? OverrideDefaultOt { get; set; }

        [Column("mpp_csa_score")]
        public int? CsaScore { get; set; }

        [Column("rowsec_rsrv_id")]
        public int? RowSecRsrvId { get; set; }

        [Column("mpp_driverlogtype")]
        public string DriverLogType { get; set; }

        [Column("mpp_driverlogGroups")]
        public string DriverLogGroups { get; set; }

        [Column("mpp_driverlogTerminal")]
        public string DriverLogTerminal { get; set; }

        [Column("mpp_advance_rate_solo")]
        public decimal? AdvanceRateSolo { get; set; }

        [Column("mpp_advance_rate_team")]
        public decimal? AdvanceRateTeam { get; set; }

        [Column("mpp_rtw_date")]
        public DateTime? RtwDate { get; set; }

        [Column("mpp_fourteenhrest")]
        public double? FourteenHrest { get; set; }

        [Column("mpp_hosstatus")]
        public int? HosStatus { get; set; }

        [Column("mpp_hosstatusdate")]
        public DateTime? HosStatusDate { get; set; }

        [Column("mpp_hosactivityupdateon")]
        public DateTime? HosActivityUpdateOn { get; set; }

        [Column("mpp_grandfather_date")]
        public DateTime? GrandfatherDate { get; set; }

        [Column("mpp_mcommID")]
        public string McommId { get; set; }

        [Column("mpp_mcommType")]
        public string McommType { get; set; }

        [Column("mpp_lastmobilecomm")]
        public DateTime? LastMobileComm { get; set; }

        [Column("mpp_hos_poll_required")]
        public char? HosPollRequired { get; set; }

        /// <summary>
        /// This decimal declares no money TypeName, unlike the averages and guaranteed-hours
        /// columns above it, even though it holds a pay amount.
        /// </summary>
        [Column("guaranteed_pay_promised")]
        public decimal? GuaranteedPayPromised { get; set; }

        [Column("sth_id")]
        public int? SthId { get; set; }

        [Column("sth_startdate")]
        public DateTime? SthStartDate { get; set; }

        [Column("mpp_default_shiftstart")]
        public DateTime? DefaultShiftStart { get; set; }

        [Column("mpp_default_shiftend")]
        public DateTime? DefaultShiftEnd { get; set; }

        /// <summary>
        /// The property keeps the column's single-word form without extra capitals. Any lookups by
        /// property name must use this exact spelling.
        /// </summary>
        [Column("mpp_milestonext")]
        public int? Milestonext { get; set; }

        [Column("mpp_next_stopnumber")]
        public int? NextStopNumber { get; set; }

        [Column("mpp_next_legnumber")]
        public int? NextLegNumber { get; set; }

        [Column("mpp_next_stoparrival")]
        public DateTime? NextStopArrival { get; set; }

        [Column("mpp_last_calcdate")]
        public DateTime? LastCalcDate { get; set; }

        [Column("mpp_default_shiftpriority")]
        public string DefaultShiftPriority { get; set; }

        [Column("mpp_employeetype")]
        public char? EmployeeType { get; set; }

        [Column("mpp_timeoffbetweenduty")]
        public decimal? TimeOffBetweenDuty { get; set; }

        /// <summary>
        /// Heading is a single-precision float, which holds about 7 significant digits, while the
        /// subsistence radius below is also a float. The hours fields, by contrast, are doubles.
        /// </summary>
        [Column("mpp_gps_heading")]
        public float? GpsHeading { get; set; }

        [Column("mpp_gps_speed")]
        public int? GpsSpeed { get; set; }

        [Column("mpp_subsistence_eligible")]
        public char? SubsistenceEligible { get; set; }

        [Column("mpp_Subsistence_cmp_id")]
        public string SubsistenceCmpId { get; set; }

        [Column("mpp_subsistence_pay_radius")]
        public float? SubsistencePayRadius { get; set; }

        [Column("mpp_subsistence_use_at_home")]
        public char? SubsistenceUseAtHome { get; set; }

        [Column("mpp_subsistence_home_cmp_id")]
        public string SubsistenceHomeCmpId { get; set; }

        [Column("mpp_trainee")]
        public char? Trainee { get; set; }

        [Column("mpp_trainer")]
        public char? Trainer { get; set; }

        /// <summary>
        /// This column name is in PascalCase with no prefix. Keep the attribute string exactly as
        /// it is, because the mapping depends on it.
        /// </summary>
        [Column("PayScheduleId")]
        public int? PayScheduleId { get; set; }

        /// <summary>
        /// Both daily-log date columns mix cases inside the name. As with the other mixed-case
        /// names, matching them is subject to the database collation.
        /// </summary>
        [Column("mpp_last_DailyLogsDate")]
        public DateTime? LastDailyLogsDate { get; set; }

        [Column("mpp_last_DailyLogsConfirmedDate")]
        public DateTime? LastDailyLogsConfirmedDate { get; set; }
    }
}
