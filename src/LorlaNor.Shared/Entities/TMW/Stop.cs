/*
 * Maps rows of the stops table to a flat class through the DataAnnotations Table, Column and Key
 * attributes, one property per column, with Number (stp_number) as the key. Property names often
 * differ from the column names, so code querying through this type uses the property names, while
 * the stored names appear only in the Column attributes. Every property is nullable, so a null
 * column reads as null rather than failing. The class holds no logic and only carries values
 * between the table and its callers.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace LorlaNor.Shared.Entities.TMW;

/// <summary>
/// The Table attribute binds the class to the table named stops instead of a name taken from the
/// class name Stop.
/// </summary>
[Table("stops")]
public class Stop
{
    /// <summary>
    /// HeaderNumber is not the key and has no uniqueness attribute, so any number of stop rows may
    /// hold the same ord_hdrnumber.
    /// </summary>
    [Column("ord_hdrnumber")]
    public int? HeaderNumber { get; set; }

    /// <summary>
    /// Key makes stp_number the identity of each row, so two Stop objects with the same Number
    /// stand for the same row. It is declared int? like every other property here.
    /// </summary>
    [Column("stp_number")]
    [Key]
    public int? Number { get; set; }

    [Column("cmp_id")]
    public string? CmpId { get; set; }

    [Column("stp_region1")]
    public string? Region1 { get; set; }

    [Column("stp_region2")]
    public string? Region2 { get; set; }

    [Column("stp_region3")]
    public string? Region3 { get; set; }

    /// <summary>
    /// City maps stp_city as int?, so the stored value is a number, while State beside it is text.
    /// </summary>
    [Column("stp_city")]
    public int? City { get; set; }

    [Column("stp_state")]
    public string? State { get; set; }

    /// <summary>
    /// The scheduled window is split across stp_schdtearliest here and stp_schdtlatest
    /// (ScDateLatest, further down), with stp_origschdt kept as its own column.
    /// </summary>
    [Column("stp_schdtearliest")]
    public DateTime? SchDateEarliest { get; set; }

    [Column("stp_origschdt")]
    public DateTime? OrigSchDate { get; set; }

    /// <summary>
    /// ArrivalDate and DepartureDate are independent nullable columns, and nothing in this class
    /// orders one before the other.
    /// </summary>
    [Column("stp_arrivaldate")]
    public DateTime? ArrivalDate { get; set; }

    [Column("stp_departuredate")]
    public DateTime? DepartureDate { get; set; }

    [Column("stp_reasonlate")]
    public string? ReasonLate { get; set; }

    /// <summary>
    /// The property is spelled ScDateLatest, unlike SchDateEarliest, so queries by property must
    /// use this exact name.
    /// </summary>
    [Column("stp_schdtlatest")]
    public DateTime? ScDateLatest { get; set; }

    /// <summary>
    /// lgh_number, mfh_number and mov_number are plain integer columns with no navigation
    /// properties or foreign key attributes, so related rows have to be found by matching these
    /// values in a separate query.
    /// </summary>
    [Column("lgh_number")]
    public int? LghNumber { get; set; }

    [Column("mfh_number")]
    public int? MfhNumber { get; set; }

    [Column("stp_type")]
    public string? StopType { get; set; }

    /// <summary>
    /// This and the other char? properties map single-character columns and hold exactly one
    /// character or null.
    /// </summary>
    [Column("stp_paylegpt")]
    public char? PayLegPt { get; set; }

    [Column("shp_hdrnumber")]
    public int? ShpHeaderNumber { get; set; }

    /// <summary>
    /// Sequence, LghSequence, MfhSequence and DispatchedSequence are separate columns, and each
    /// gives its own order, so sorting by one says nothing about the others.
    /// </summary>
    [Column("stp_sequence")]
    public int? Sequence { get; set; }

    [Column("stp_region4")]
    public string? Region4 { get; set; }

    [Column("stp_lgh_sequence")]
    public int? LghSequence { get; set; }

    [Column("trl_id")]
    public string? TrlId { get; set; }

    [Column("stp_mfh_sequence")]
    public int? MfhSequence { get; set; }

    [Column("stp_event")]
    public string? Event { get; set; }

    [Column("stp_mfh_position")]
    public string? MfhPosition { get; set; }

    [Column("stp_lgh_position")]
    public string? LghPosition { get; set; }

    [Column("stp_mfh_status")]
    public string? MfhStatus { get; set; }

    [Column("stp_lgh_status")]
    public string? LghStatus { get; set; }

    [Column("stp_ord_mileage")]
    public int? OrdMileage { get; set; }

    [Column("stp_lgh_mileage")]
    public int? LghMileage { get; set; }

    [Column("stp_mfh_mileage")]
    public int? MfhMileage { get; set; }

    [Column("mov_number")]
    public int? MovNumber { get; set; }

    /// <summary>
    /// Timestamp maps the timestamp column as raw bytes and carries no Timestamp or
    /// ConcurrencyCheck attribute, so here it is declared like any other column.
    /// </summary>
    [Column("timestamp")]
    public byte[]? Timestamp { get; set; }

    [Column("stp_loadstatus")]
    public string? LoadStatus { get; set; }

    /// <summary>
    /// Weight and Volume use double while Count, Count2 and the money columns use decimal, so
    /// arithmetic that mixes them needs an explicit conversion.
    /// </summary>
    [Column("stp_weight")]
    public double? Weight { get; set; }

    [Column("stp_weightunit")]
    public string? WeightUnit { get; set; }

    [Column("cmd_code")]
    public string? CmdCode { get; set; }

    [Column("stp_description")]
    public string? Description { get; set; }

    [Column("stp_count")]
    public decimal? Count { get; set; }

    [Column("stp_countunit")]
    public string? CountUnit { get; set; }

    [Column("cmp_name")]
    public string? CmpName { get; set; }

    [Column("stp_comment")]
    public string? Comment { get; set; }

    [Column("stp_status")]
    public string? Status { get; set; }

    [Column("stp_reftype")]
    public string? RefType { get; set; }

    [Column("stp_refnum")]
    public string? RefNum { get; set; }

    [Column("stp_reasonlate_depart")]
    public string? ReasonLateDepart { get; set; }

    [Column("stp_screenmode")]
    public string? ScreenMode { get; set; }

    /// <summary>
    /// SkipTrigger is a byte?, so the column value must fall between 0 and 255.
    /// </summary>
    [Column("skip_trigger")]
    public byte? SkipTrigger { get; set; }

    [Column("stp_volume")]
    public double? Volume { get; set; }

    [Column("stp_volumeunit")]
    public string? VolumeUnit { get; set; }

    [Column("stp_dispatched_sequence")]
    public int? DispatchedSequence { get; set; }

    /// <summary>
    /// ArrConfirmed and DepConfirmed keep the arrival and departure flags apart, one character
    /// each.
    /// </summary>
    [Column("stp_arr_confirmed")]
    public char? ArrConfirmed { get; set; }

    [Column("stp_dep_confirmed")]
    public char? DepConfirmed { get; set; }

    [Column("stp_type1")]
    public string? Type1 { get; set; }

    [Column("stp_redeliver")]
    public string? Redeliver { get; set; }

    [Column("stp_osd")]
    public string? Osd { get; set; }

    [Column("stp_pudelpref")]
    public string? PudelPref { get; set; }

    [Column("stp_phonenumber")]
    public string? PhoneNumber { get; set; }

    /// <summary>
    /// DelayHours and OoaMileage are double, unlike the int OrdMileage, LghMileage and MfhMileage
    /// above. Copying a double into one of them needs a cast that drops the fraction, for example
    /// 12.7 becoming 12.
    /// </summary>
    [Column("stp_delayhours")]
    public double? DelayHours { get; set; }

    [Column("stp_ooa_mileage")]
    public double? OoaMileage { get; set; }

    [Column("stp_zipcode")]
    public string? ZipCode { get; set; }

    /// <summary>
    /// The column name stp_OOA_stop keeps its capitals, and the Column attribute passes the name
    /// exactly as written.
    /// </summary>
    [Column("stp_OOA_stop")]
    public int? OoaStop { get; set; }

    [Column("stp_address")]
    public string? Address { get; set; }

    /// <summary>
    /// TransferStop holds an int, while the kind of transfer lives in the separate text column
    /// TransferType.
    /// </summary>
    [Column("stp_transfer_stp")]
    public int? TransferStop { get; set; }

    [Column("stp_phonenumber2")]
    public string? PhoneNumber2 { get; set; }

    [Column("stp_address2")]
    public string? Address2 { get; set; }

    [Column("stp_contact")]
    public string? Contact { get; set; }

    [Column("stp_podname")]
    public string? PodName { get; set; }

    [Column("stp_custpickupdate")]
    public DateTime? CustPickupDate { get; set; }

    [Column("stp_custdeliverydate")]
    public DateTime? CustDeliveryDate { get; set; }

    [Column("stp_cmp_close")]
    public int? CmpClose { get; set; }

    [Column("stp_activitystart_dt")]
    public DateTime? ActivityStartDate { get; set; }

    [Column("stp_activityend_dt")]
    public DateTime? ActivityEndDate { get; set; }

    [Column("stp_departure_status")]
    public string? DepartureStatus { get; set; }

    [Column("stp_eta")]
    public DateTime? Eta { get; set; }

    [Column("stp_etd")]
    public DateTime? Etd { get; set; }

    [Column("stp_transfer_type")]
    public string? TransferType { get; set; }

    [Column("stp_trip_mileage")]
    public int? TripMileage { get; set; }

    [Column("stp_stl_mileage_flag")]
    public char? StlMileageFlag { get; set; }

    [Column("tmp_evt_number")]
    public int? TmpEvtNumber { get; set; }

    [Column("tmp_fgt_number")]
    public int? TmpFgtNumber { get; set; }

    [Column("stp_pallets_in")]
    public int? PalletsIn { get; set; }

    [Column("stp_pallets_out")]
    public int? PalletsOut { get; set; }

    [Column("stp_pallets_received")]
    public int? PalletsReceived { get; set; }

    [Column("stp_pallets_shipped")]
    public int? PalletsShipped { get; set; }

    [Column("stp_pallets_rejected")]
    public int? PalletsRejected { get; set; }

    [Column("psh_number")]
    public int? PshNumber { get; set; }

    [Column("stp_dispatched_status")]
    public int? DispatchedStatus { get; set; }

    [Column("stp_advreturnempty")]
    public int? AdvReturnEmpty { get; set; }

    [Column("stp_country")]
    public string? Country { get; set; }

    /// <summary>
    /// LoadingMeters, CodAmount and the toll and count columns use decimal, which keeps exact
    /// decimal fractions such as 0.1 that double only approximates.
    /// </summary>
    [Column("stp_loadingmeters")]
    public decimal? LoadingMeters { get; set; }

    [Column("stp_loadingmetersunit")]
    public string? LoadingMetersUnit { get; set; }

    /// <summary>
    /// CodAmount holds a bare number, and its currency is the separate CodCurrency column, so both
    /// are needed to read the amount.
    /// </summary>
    [Column("stp_cod_amount")]
    public decimal? CodAmount { get; set; }

    [Column("stp_cod_currency")]
    public string? CodCurrency { get; set; }

    [Column("stp_extra_count")]
    public double? ExtraCount { get; set; }

    [Column("stp_extra_weight")]
    public double? ExtraWeight { get; set; }

    [Column("stp_alloweddet")]
    public int? AllowedDet { get; set; }

    [Column("stp_detstatus")]
    public int? DetStatus { get; set; }

    /// <summary>
    /// Two radius shapes exist: GfcArrRadius with text units in GfcArrRadiusUnits, and the later
    /// GfcArvRadiusMiles and GfcDepRadiusMiles. They are separate columns, and this class does not
    /// keep them in step.
    /// </summary>
    [Column("stp_gfc_arr_radius")]
    public decimal? GfcArrRadius { get; set; }

    [Column("stp_gfc_arr_radiusunits")]
    public string? GfcArrRadiusUnits { get; set; }

    [Column("stp_gfc_arr_timeout")]
    public int? GfcArrTimeout { get; set; }

    [Column("stp_tmstatus")]
    public string? TmStatus { get; set; }

    [Column("stp_reasonlate_text")]
    public string? ReasonLateText { get; set; }

    [Column("stp_reasonlate_depart_text")]
    public string? ReasonLateDepartText { get; set; }

    [Column("stp_est_drv_time")]
    public int? EstDriveTime { get; set; }

    [Column("stp_est_activity")]
    public int? EstActivity { get; set; }

    [Column("nlm_time_diff")]
    public int? NlmTimeDiff { get; set; }

    [Column("stp_lgh_mileage_mtid")]
    public int? LghMileageMtId { get; set; }

    [Column("stp_count2")]
    public decimal? Count2 { get; set; }

    [Column("stp_countunit2")]
    public string? CountUnit2 { get; set; }

    [Column("stp_ord_toll_cost")]
    public decimal? OrdTollCost { get; set; }

    [Column("stp_ord_mileage_mtid")]
    public int? OrdMileageMtid { get; set; }

    [Column("stp_ooa_mileage_mtid")]
    public int? OoaMileageMtid { get; set; }

    /// <summary>
    /// LastUpdateBy, LastUpdateDate and the Depart pair are plain columns that nothing in this
    /// class sets, so code writing rows must fill them itself.
    /// </summary>
    [Column("last_updateby")]
    public string? LastUpdateBy { get; set; }

    [Column("last_updatedate")]
    public DateTime? LastUpdateDate { get; set; }

    [Column("last_updatebydepart")]
    public string? LastUpdateByDepart { get; set; }

    [Column("last_updatedatedepart")]
    public DateTime? LastUpdateDateDepart { get; set; }

    [Column("stp_unload_paytype")]
    public string? UnloadPayType { get; set; }

    [Column("stp_transferred")]
    public char? Transferred { get; set; }

    [Column("stp_GeoCodeRequested")]
    public DateTime? GeoCodeRequested { get; set; }

    [Column("stp_reasonlate_min")]
    public int? ReasonLateMin { get; set; }

    [Column("stp_reasonlate_depart_min")]
    public int? ReasonLateDepartMin { get; set; }

    [Column("stp_lgh_mileage_stlrate")]
    public int? LghMileageStlRate { get; set; }

    [Column("stp_ord_mileage_stlrate")]
    public int? OrdMileageStlRate { get; set; }

    [Column("stp_rescheduledate")]
    public DateTime? RescheduleDate { get; set; }

    [Column("stp_showas_cmpid")]
    public string? ShowAsCmpId { get; set; }

    [Column("stp_origarrival")]
    public DateTime? OrigArrival { get; set; }

    [Column("stp_timewindow")]
    public string? TimeWindow { get; set; }

    [Column("stp_firm_appt_flag")]
    public string? FirmApptFlag { get; set; }

    [Column("stp_delay_eligible")]
    public char? DelayEligible { get; set; }

    [Column("stp_type2")]
    public string? Type2 { get; set; }

    [Column("stp_type3")]
    public string? Type3 { get; set; }

    /// <summary>
    /// IcoStopNumberParent and IcoStopNumberChild hold other stop numbers as plain ints rather than
    /// navigations, so following them means a lookup by Number.
    /// </summary>
    [Column("stp_ico_stp_number_parent")]
    public int? IcoStopNumberParent { get; set; }

    [Column("stp_ico_stp_number_child")]
    public int? IcoStopNumberChild { get; set; }

    [Column("stp_AppointmentStatus")]
    public string? AppointmentStatus { get; set; }

    [Column("stp_gfc_arv_radiusMiles")]
    public decimal? GfcArvRadiusMiles { get; set; }

    [Column("stp_gfc_dep_radiusMiles")]
    public decimal? GfcDepRadiusMiles { get; set; }

    /// <summary>
    /// GfcLat and GfcLong are decimal coordinates, as are the AadLastCkc, AadLastStartCkc,
    /// AadArvCkc and AadDepCkc latitude and longitude pairs below.
    /// </summary>
    [Column("stp_gfc_lat")]
    public decimal? GfcLat { get; set; }

    [Column("stp_gfc_long")]
    public decimal? GfcLong { get; set; }

    /// <summary>
    /// Each Aad group stores a time with an int confidence or trip status beside it. The groups are
    /// independent columns, and any of them may be null on its own.
    /// </summary>
    [Column("stp_aad_arvTime")]
    public DateTime? AadArvTime { get; set; }

    [Column("stp_aad_arvConfidence")]
    public int? AadArvConfidence { get; set; }

    [Column("stp_aad_depTime")]
    public DateTime? AadDepTime { get; set; }

    [Column("stp_aad_depConfidence")]
    public int? AadDepConfidence { get; set; }

    [Column("stp_aad_lastckc_lat")]
    public decimal? AadLastCkcLat { get; set; }

    [Column("stp_aad_lastckc_long")]
    public decimal? AadLastCkcLong { get; set; }

    [Column("stp_aad_lastckc_time")]
    public DateTime? AadLastCkcTime { get; set; }

    [Column("stp_aad_lastckc_tripStatus")]
    public int? AadLastCkcTripStatus { get; set; }

    [Column("stp_aad_laststartckc_lat")]
    public decimal? AadLastStartCkcLat { get; set; }

    [Column("stp_aad_laststartckc_long")]
    public decimal? AadLastStartCkcLong { get; set; }

    [Column("stp_aad_laststartckc_time")]
    public DateTime? AadLastStartCkcTime { get; set; }

    [Column("stp_aad_laststartckc_tripStatus")]
    public int? AadLastStartCkcTripStatus { get; set; }

    [Column("stp_aad_arvckc_lat")]
    public decimal? AadArvCkcLat { get; set; }

    [Column("stp_aad_arvckc_long")]
    public decimal? AadArvCkcLong { get; set; }

    [Column("stp_aad_arvckc_time")]
    public DateTime? AadArvCkcTime { get; set; }

    [Column("stp_aad_arvckc_tripStatus")]
    public int? AadArvCkcTripStatus { get; set; }

    [Column("stp_aad_depckc_lat")]
    public decimal? AadDepCkcLat { get; set; }

    [Column("stp_aad_depckc_long")]
    public decimal? AadDepCkcLong { get; set; }

    [Column("stp_aad_depckc_time")]
    public DateTime? AadDepCkcTime { get; set; }

    [Column("stp_aad_depckc_tripStatus")]
    public int? AadDepCkcTripStatus { get; set; }

    /// <summary>
    /// SpanDays is read directly from stp_span_days and is not computed here from the dates above.
    /// </summary>
    [Column("stp_span_days")]
    public int? SpanDays { get; set; }

    [Column("stp_mileagetype")]
    public string? MileageType { get; set; }

    /// <summary>
    /// The column name here matches the property name exactly, unlike most columns in this class.
    /// </summary>
    [Column("RailServiceLevel")]
    public string? RailServiceLevel { get; set; }

    [Column("stp_CustomerRequestDate")]
    public DateTime? CustomerRequestDate { get; set; }

    [Column("stp_rpt_miles")]
    public decimal? RptMiles { get; set; }

    [Column("stp_rpt_miles_mtid")]
    public int? RptMilesMtid { get; set; }

    [Column("stp_optimizationdate")]
    public DateTime? OptimizationDate { get; set; }

    /// <summary>
    /// EmptySplit is the last mapped column. A new column needs its own property with a Column
    /// attribute, since property names here rarely match the stored names.
    /// </summary>
    [Column("stp_empty_split")]
    public char? EmptySplit { get; set; }
}
