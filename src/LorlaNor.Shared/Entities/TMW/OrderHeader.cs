/*
 * Maps one row of the orderheader table onto a property bag that is read and written through an
 * object-relational mapper that honours data-annotation attributes. The class holds no logic. The
 * Table attribute names the table, each Column attribute ties a property to the exact column
 * string given, and Key marks Number as the row identity. Code filters and assigns through the C#
 * property names, while the mapper emits the column strings in SQL. Every value-type property is
 * nullable, so database NULLs arrive as null instead of failing when a row is materialized.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace LorlaNor.Shared.Entities.TMW;

/// <summary>
/// Queries and saves against this type target the table named here. While the attribute is present,
/// the class name plays no part in the table name.
/// </summary>
[Table("orderheader")]
public class OrderHeader
{
    /// <summary>
    /// String properties in this class carry no Required or StringLength attribute. Nothing here
    /// rejects null or limits length, so an overlong or missing value only surfaces when the
    /// database receives it on save.
    /// </summary>
    [Column("ord_company")]
    public string Company { get; set; }
    
    /// <summary>
    /// Number is the only key member, and it is a string. A mapper does not generate string keys by
    /// convention, so an insert needs Number filled before saving, and the key value is what
    /// identifies the row on update and delete.
    /// </summary>
    [Column("ord_number")]
    [Key]
    public string Number { get; set; }
    
    [Column("ord_bookdate")]
    public DateTime? BookDate { get; set; }
    
    [Column("ord_bookedby")]
    public string BookedBy { get; set; }
    
    [Column("ord_status")]
    public string Status { get; set; }
    
    [Column("ord_originpoint")]
    public string OriginPoint { get; set; }
    
    [Column("ord_destpoint")]
    public string DestPoint { get; set; }
    
    [Column("ord_invoicestatus")]
    public string InvoiceStatus { get; set; }
    
    [Column("ord_origincity")]
    public int? OriginCity { get; set; }
    
    [Column("ord_destcity")]
    public int? DestCity { get; set; }
    
    [Column("ord_originstate")]
    public string OriginState { get; set; }
    
    [Column("ord_deststate")]
    public string DestState { get; set; }
    
    [Column("ord_originregion1")]
    public string OriginRegion1 { get; set; }
    
    [Column("ord_destregion1")]
    public string DestRegion1 { get; set; }
    
    [Column("ord_supplier")]
    public string Supplier { get; set; }
    
    [Column("ord_billto")]
    public string BillTo { get; set; }
    
    /// <summary>
    /// StartDate and CompletionDate are nullable. CompletionDate - StartDate yields a TimeSpan?
    /// that is null when either side is null. For example, a start of 08:00 and a completion of
    /// 14:30 on the same day give 6.5 hours.
    /// </summary>
    [Column("ord_startdate")]
    public DateTime? StartDate { get; set; }
    
    [Column("ord_completiondate")]
    public DateTime? CompletionDate { get; set; }
    
    [Column("ord_revtype1")]
    public string RevType1 { get; set; }
    
    [Column("ord_revtype2")]
    public string RevType2 { get; set; }
    
    [Column("ord_revtype3")]
    public string RevType3 { get; set; }
    
    [Column("ord_revtype4")]
    public string RevType4 { get; set; }
    
    /// <summary>
    /// TotalWeight is double, while TotalPieces below is decimal. C# has no implicit conversion
    /// between double and decimal, so arithmetic mixing the two needs an explicit cast, such as
    /// (double?)TotalPieces.
    /// </summary>
    [Column("ord_totalweight")]
    public double? TotalWeight { get; set; }
    
    [Column("ord_totalpieces")]
    public decimal? TotalPieces { get; set; }
    
    [Column("ord_totalmiles")]
    public int? TotalMiles { get; set; }
    
    /// <summary>
    /// TotalCharge is double, while Rate and Charge further down are decimal. Adding TotalCharge to
    /// Charge therefore needs a cast on one side, and the result is null if either operand is null.
    /// </summary>
    [Column("ord_totalcharge")]
    public double? TotalCharge { get; set; }
    
    [Column("ord_currency")]
    public string Currency { get; set; }
    
    [Column("ord_currencydate")]
    public DateTime? CurrencyDate { get; set; }
    
    [Column("ord_totalvolume")]
    public double? TotalVolume { get; set; }
    
    /// <summary>
    /// HeaderNumber is a nullable int read from ord_hdrnumber. It is separate from the string key
    /// Number, so filtering on one says nothing about the other.
    /// </summary>
    [Column("ord_hdrnumber")]
    public int? HeaderNumber { get; set; }
    
    [Column("ord_refnum")]
    public string ReferenceNumber { get; set; }
    
    [Column("ord_invoicewhole")]
    public char? InvoiceWhole { get; set; }
    
    [Column("ord_remark")]
    public string Remark { get; set; }
    
    [Column("ord_shipper")]
    public string Shipper { get; set; }
    
    [Column("ord_consignee")]
    public string Consignee { get; set; }
    
    [Column("ord_pu_at")]
    public string PuAt { get; set; }
    
    [Column("ord_dr_at")]
    public string DrAt { get; set; }
    
    [Column("ord_originregion2")]
    public string OriginRegion2 { get; set; }
    
    [Column("ord_originregion3")]
    public string OriginRegion3 { get; set; }
    
    [Column("ord_originregion4")]
    public string OriginRegion4 { get; set; }
    
    [Column("ord_destregion2")]
    public string DestRegion2 { get; set; }
    
    [Column("ord_destregion3")]
    public string DestRegion3 { get; set; }
    
    [Column("ord_destregion4")]
    public string DestRegion4 { get; set; }
    
    /// <summary>
    /// Several columns from here on carry prefixes other than ord_ (mfh_, mov_, tar_, cmd_, cht_,
    /// trl_, car_ and others). They are still plain columns of this same table row, mapped exactly
    /// like the rest.
    /// </summary>
    [Column("mfh_hdrnumber")]
    public int? MfhHeaderNumber { get; set; }
    
    [Column("ord_priority")]
    public string Priority { get; set; }
    
    [Column("mov_number")]
    public int? MovNumber { get; set; }
    
    [Column("tar_tarriffnumber")]
    public string TarriffNumber { get; set; }
    
    /// <summary>
    /// Column tar_number is read through TariffId, and tar_tarriffnumber through TarriffNumber
    /// above. Code that needs the tar_number column must use TariffId, because the attribute
    /// string, not the property name, decides the column.
    /// </summary>
    [Column("tar_number")]
    public int? TariffId { get; set; }
    
    /// <summary>
    /// Only a Column attribute is applied here. The value is a byte array, so == between two
    /// instances compares references; checking whether two timestamps hold the same bytes needs an
    /// element-wise comparison such as SequenceEqual.
    /// </summary>
    [Column("timestamp")]
    public byte[] Timestamp { get; set; }
    
    [Column("tar_tariffitem")]
    public string TariffItem { get; set; }
    
    [Column("ord_contact")]
    public string Contact { get; set; }
    
    [Column("ord_showshipper")]
    public string ShowShipper { get; set; }
    
    [Column("ord_showcons")]
    public string ShowCons { get; set; }
    
    [Column("ord_subcompany")]
    public string SubCompany { get; set; }
    
    /// <summary>
    /// LowTemp and HiTemp are int, while MinTemp and MaxTemp further down are short. Copying an int
    /// into a short needs an explicit cast, and in an unchecked context 40000 wraps to -25536,
    /// since the short range is -32768 to 32767.
    /// </summary>
    [Column("ord_lowtemp")]
    public int? LowTemp { get; set; }
    
    [Column("ord_hitemp")]
    public int? HiTemp { get; set; }
    
    [Column("ord_quantity")]
    public double? Quantity { get; set; }
    
    [Column("ord_rate")]
    public decimal? Rate { get; set; }
    
    [Column("ord_charge")]
    public decimal? Charge { get; set; }
    
    [Column("ord_rateunit")]
    public string RateUnit { get; set; }
    
    [Column("ord_unit")]
    public string Unit { get; set; }
    
    /// <summary>
    /// Type1 reads column trl_type1, while TrlType2 to TrlType4 further down read ord_trl_type2 to
    /// ord_trl_type4. The prefixes differ, so these four properties do not map to one uniformly
    /// named column series.
    /// </summary>
    [Column("trl_type1")]
    public string Type1 { get; set; }
    
    [Column("ord_driver1")]
    public string Driver1 { get; set; }
    
    [Column("ord_driver2")]
    public string Driver2 { get; set; }
    
    [Column("ord_tractor")]
    public string Tractor { get; set; }
    
    [Column("ord_trailer")]
    public string Trailer { get; set; }
    
    /// <summary>
    /// Length, Width and Height carry no unit of their own; the matching string unit columns below
    /// hold that separately. Multiplying all three yields null if any is null. For example, 2.5 ×
    /// 1.2 × 1.0 gives 3.0 in whatever units those columns name.
    /// </summary>
    [Column("ord_length")]
    public decimal? Length { get; set; }
    
    [Column("ord_width")]
    public decimal? Width { get; set; }
    
    [Column("ord_height")]
    public decimal? Height { get; set; }
    
    [Column("ord_lengthunit")]
    public string LengthUnit { get; set; }
    
    [Column("ord_widthunit")]
    public string WidthUnit { get; set; }
    
    [Column("ord_heightunit")]
    public string HeightUnit { get; set; }
    
    [Column("ord_reftype")]
    public string RefType { get; set; }
    
    [Column("cmd_code")]
    public string CmdCode { get; set; }
    
    [Column("ord_description")]
    public string Description { get; set; }
    
    [Column("ord_terms")]
    public string Terms { get; set; }
    
    [Column("cht_itemcode")]
    public string ItemCode { get; set; }
    
    [Column("ord_origin_earliestdate")]
    public DateTime? OriginEarliestDate { get; set; }
    
    [Column("ord_origin_latestdate")]
    public DateTime? OriginLatestDate { get; set; }
    
    [Column("ord_odmetermiles")]
    public int? OdometerMiles { get; set; }
    
    /// <summary>
    /// StopCount is a byte, so it holds 0 to 255. Assigning an int needs a cast, and in an
    /// unchecked context 256 wraps to 0.
    /// </summary>
    [Column("ord_stopcount")]
    public byte? StopCount { get; set; }
    
    [Column("ord_dest_earliestdate")]
    public DateTime? DestinationEarliestDate { get; set; }
    
    [Column("ord_dest_latestdate")]
    public DateTime? DestinationLatestDate { get; set; }
    
    /// <summary>
    /// The char? flags, starting with InvoiceWhole above, hold a single UTF-16 character or null.
    /// Compare them with character literals rather than strings, and remember that null never
    /// equals a literal.
    /// </summary>
    [Column("ref_sid")]
    public char? RefSid { get; set; }
    
    [Column("ref_pickup")]
    public char? RefPickup { get; set; }
    
    [Column("ord_cmdvalue")]
    public decimal? CmdValue { get; set; }
    
    [Column("ord_accessorial_chrg")]
    public decimal? AccessorialCharge { get; set; }
    
    [Column("ord_availabledate")]
    public DateTime? AvailableDate { get; set; }
    
    [Column("ord_miscqty")]
    public decimal? MiscQuantity { get; set; }
    
    [Column("ord_tempunits")]
    public string TempUnits { get; set; }
    
    [Column("ord_datetaken")]
    public DateTime? DateTaken { get; set; }
    
    [Column("ord_totalweightunits")]
    public string TotalWeightUnits { get; set; }
    
    [Column("ord_totalvolumeunits")]
    public string TotalVolumeUnits { get; set; }
    
    [Column("ord_totalcountunits")]
    public string TotalCountUnits { get; set; }
    
    [Column("ord_loadtime")]
    public double? LoadTime { get; set; }
    
    [Column("ord_unloadtime")]
    public double? UnloadTime { get; set; }
    
    [Column("ord_drivetime")]
    public double? DriveTime { get; set; }
    
    [Column("ord_rateby")]
    public char? RateBy { get; set; }
    
    /// <summary>
    /// QuantityType is an int, while StlQuantityType further down is a byte. Moving a value from
    /// the first to the second needs an explicit narrowing cast.
    /// </summary>
    [Column("ord_quantity_type")]
    public int? QuantityType { get; set; }
    
    [Column("ord_thirdpartytype1")]
    public string ThirdPartyType1 { get; set; }
    
    [Column("ord_thirdpartytype2")]
    public string ThirdPartyType2 { get; set; }
    
    [Column("ord_charge_type")]
    public short? ChargeType { get; set; }
    
    [Column("ord_bol_printed")]
    public string BolPrinted { get; set; }
    
    [Column("ord_fromorder")]
    public string FromOrder { get; set; }
    
    [Column("ord_mintemp")]
    public short? MinTemp { get; set; }
    
    /// <summary>
    /// The column string ord_MaxTemp keeps its mixed case verbatim in generated SQL. The same
    /// applies to Ord_UnlockKey, ord_TrlConfiguration, ord_BelongsTo and ord_DelRptSent below.
    /// </summary>
    [Column("ord_MaxTemp")]
    public short? MaxTemp { get; set; }
    
    [Column("ord_distributor")]
    public string Distributor { get; set; }
    
    [Column("opt_trc_type4")]
    public string OptTrcType4 { get; set; }
    
    [Column("opt_trl_type4")]
    public string OptTrlType4 { get; set; }
    
    [Column("ord_cod_amount")]
    public decimal? CodAmount { get; set; }
    
    [Column("appt_init")]
    public string ApptInit { get; set; }
    
    [Column("appt_contact")]
    public string ApptContact { get; set; }
    
    [Column("ord_ratingquantity")]
    public double? RatingQuantity { get; set; }
    
    [Column("ord_ratingunit")]
    public string RatingUnit { get; set; }
    
    [Column("ord_hideshipperaddr")]
    public char? HideShipperAddress { get; set; }
    
    [Column("ord_hideconsignaddr")]
    public char? HideConsignAddress { get; set; }
    
    [Column("ord_booked_revtype1")]
    public string BookedRevType1 { get; set; }
    
    [Column("ord_mileagetable")]
    public string MileageTable { get; set; }
    
    /// <summary>
    /// TareWeight and GrossWeight are int, while TotalWeight is double. An int converts implicitly
    /// to double, so GrossWeight - TareWeight can be compared with TotalWeight without a cast. For
    /// example, 30000 - 12000 gives 18000.
    /// </summary>
    [Column("ord_tareweight")]
    public int? TareWeight { get; set; }
    
    [Column("ord_grossweight")]
    public int? GrossWeight { get; set; }
    
    [Column("ord_trl_type2")]
    public string TrlType2 { get; set; }
    
    [Column("ord_trl_type3")]
    public string TrlType3 { get; set; }
    
    [Column("ord_trl_type4")]
    public string TrlType4 { get; set; }
    
    [Column("ord_allinclusivecharge")]
    public decimal? AllInclusiveCharge { get; set; }
    
    [Column("ord_extrainfo1")]
    public string ExtraInfo1 { get; set; }
    
    [Column("ord_extrainfo2")]
    public string ExtraInfo2 { get; set; }
    
    [Column("ord_extrainfo3")]
    public string ExtraInfo3 { get; set; }
    
    [Column("ord_extrainfo4")]
    public string ExtraInfo4 { get; set; }
    
    [Column("ord_extrainfo5")]
    public string ExtraInfo5 { get; set; }
    
    [Column("ord_extrainfo6")]
    public string ExtraInfo6 { get; set; }
    
    [Column("ord_extrainfo7")]
    public string ExtraInfo7 { get; set; }
    
    [Column("ord_extrainfo8")]
    public string ExtraInfo8 { get; set; }
    
    [Column("ord_extrainfo9")]
    public string ExtraInfo9 { get; set; }
    
    [Column("ord_extrainfo10")]
    public string ExtraInfo10 { get; set; }
    
    [Column("ord_extrainfo11")]
    public string ExtraInfo11 { get; set; }
    
    [Column("ord_extrainfo12")]
    public string ExtraInfo12 { get; set; }
    
    [Column("ord_extrainfo13")]
    public string ExtraInfo13 { get; set; }
    
    [Column("ord_extrainfo14")]
    public string ExtraInfo14 { get; set; }
    
    [Column("ord_extrainfo15")]
    public string ExtraInfo15 { get; set; }
    
    [Column("ord_rate_type")]
    public short? RateType { get; set; }
    
    [Column("ord_barcode")]
    public string Barcode { get; set; }
    
    [Column("ord_broker")]
    public string Broker { get; set; }
    
    [Column("ord_stlquantity")]
    public double? StlQuantity { get; set; }
    
    [Column("ord_stlunit")]
    public string StlUnit { get; set; }
    
    [Column("ord_stlquantity_type")]
    public byte? StlQuantityType { get; set; }
    
    [Column("ord_fromschedule")]
    public int? FromSchedule { get; set; }
    
    [Column("ord_schedulebatch")]
    public int? ScheduleBatch { get; set; }
    
    [Column("last_updateby")]
    public string LastUpdateBy { get; set; }
    
    /// <summary>
    /// UpdateDate reads last_updatedate, paired with LastUpdateBy above. The class itself sets
    /// neither value; both are ordinary settable properties.
    /// </summary>
    [Column("last_updatedate")]
    public DateTime? UpdateDate { get; set; }
    
    [Column("ord_mileage_adj_pct")]
    public decimal? MileageAdjPct { get; set; }
    
    [Column("ord_trlrentinv")]
    public char? TrlRentInv { get; set; }
    
    [Column("ord_revenue_pay_fix")]
    public int? RevenuePayFix { get; set; }
    
    [Column("ord_revenue_pay")]
    public decimal? RevenuePay { get; set; }
    
    [Column("ord_reserved_number")]
    public char? ReservedNumber { get; set; }
    
    [Column("ord_customs_document")]
    public int? CustomsDocument { get; set; }
    
    [Column("ord_charge_type_lh")]
    public short? ChargeTypeLh { get; set; }
    
    /// <summary>
    /// NoAutoSplit and NoAutoTransfer are byte? rather than bool?. Their stored values are numbers
    /// from 0 to 255, not true or false, so tests must compare against numeric values.
    /// </summary>
    [Column("ord_noautosplit")]
    public byte? NoAutoSplit { get; set; }
    
    [Column("ord_noautotransfer")]
    public byte? NoAutoTransfer { get; set; }
    
    [Column("ord_complete_stamp")]
    public DateTime? CompleteStamp { get; set; }
    
    [Column("ord_totalloadingmeters")]
    public decimal? TotalLoadingMeters { get; set; }
    
    [Column("ord_totalloadingmetersunit")]
    public string TotalLoadingMetersUnit { get; set; }
    
    [Column("ord_entryport")]
    public string EntryPort { get; set; }
    
    [Column("ord_exitport")]
    public string ExitPort { get; set; }
    
    [Column("ord_commodities_weight")]
    public double? CommoditiesWeight { get; set; }
    
    [Column("ord_intermodal")]
    public char? Intermodal { get; set; }
    
    [Column("ord_dimfactor")]
    public decimal? DimFactor { get; set; }
    
    [Column("external_id")]
    public int? ExternalId { get; set; }
    
    [Column("external_type")]
    public string ExternalType { get; set; }
    
    [Column("Ord_UnlockKey")]
    public int? UnlockKey { get; set; }
    
    [Column("ord_TrlConfiguration")]
    public string TrlConfiguration { get; set; }
    
    [Column("ord_origin_zip")]
    public string OriginZip { get; set; }
    
    [Column("ord_dest_zip")]
    public string DestinationZip { get; set; }
    
    [Column("ord_rate_mileagetable")]
    public string RateMileageTable { get; set; }
    
    [Column("ord_toll_cost")]
    public decimal? TollCost { get; set; }
    
    [Column("ord_toll_cost_update_date")]
    public DateTime? TollCostUpdateDate { get; set; }
    
    [Column("ord_raildest")]
    public string RailDestination { get; set; }
    
    [Column("ord_railpoolid")]
    public string RailPoolId { get; set; }
    
    [Column("ord_trailer2")]
    public string Trailer2 { get; set; }
    
    [Column("ord_odmetermiles_mtid")]
    public int? OdometerMilesMtid { get; set; }
    
    [Column("ord_route")]
    public string Route { get; set; }
    
    [Column("ord_route_effc_date")]
    public DateTime? RouteEffcDate { get; set; }
    
    [Column("ord_route_exp_date")]
    public DateTime? RouteExpDate { get; set; }
    
    [Column("ord_order_source")]
    public string OrderSource { get; set; }
    
    [Column("ord_edipurpose")]
    public string EdiPurpose { get; set; }
    
    [Column("ord_ediuseraction")]
    public string EdiUserAction { get; set; }
    
    [Column("ord_edistate")]
    public byte? EdiState { get; set; }
    
    [Column("ord_no_recalc_miles")]
    public char? NoRecalcMiles { get; set; }
    
    [Column("ord_editradingpartner")]
    public string EdiTradingPartner { get; set; }
    
    [Column("ord_edideclinereason")]
    public string EdiDeclineReason { get; set; }
    
    [Column("ord_miscdate1")]
    public DateTime? MiscDate1 { get; set; }
    
    [Column("ord_carrier")]
    public string Carrier { get; set; }
    
    [Column("ord_pyd_status_1")]
    public string PydStatus1 { get; set; }
    
    [Column("ord_pyd_status_2")]
    public string PydStatus2 { get; set; }
    
    [Column("ord_pin")]
    public string Pin { get; set; }
    
    [Column("ord_accounttype")]
    public string AccountType { get; set; }
    
    [Column("ord_batchrateeligibility")]
    public char? BatchRateEligibility { get; set; }
    
    [Column("ord_batchratestatus")]
    public char? BatchRateStatus { get; set; }
    
    [Column("ord_odometer_start")]
    public int? OdometerStart { get; set; }
    
    /// <summary>
    /// OdometerEnd - OdometerStart is an int? that is null when either is null. For example, 1200 -
    /// 1000 gives 200.
    /// </summary>
    [Column("ord_odometer_end")]
    public int? OdometerEnd { get; set; }
    
    /// <summary>
    /// BillMiles and PayMiles are decimal, and TotalMiles is int. An int converts implicitly to
    /// decimal, so TotalMiles + BillMiles compiles and yields a decimal?, which is null if either
    /// is null.
    /// </summary>
    [Column("ord_billmiles")]
    public decimal? BillMiles { get; set; }
    
    [Column("ord_paymiles")]
    public decimal? PayMiles { get; set; }
    
    [Column("ord_standardhours")]
    public decimal? StandardHours { get; set; }
    
    [Column("ord_preventexternalupdate")]
    public char? PreventExternalUpdate { get; set; }
    
    [Column("ord_job_ordered")]
    public int? JobOrdered { get; set; }
    
    [Column("ord_job_remaining")]
    public int? JobRemaining { get; set; }
    
    [Column("ord_shortcomment")]
    public string ShortComment { get; set; }
    
    [Column("ord_lastratedate")]
    public DateTime? LastRateDate { get; set; }
    
    /// <summary>
    /// The property ManulaEventCallMinutes reads ord_manualeventcallminutes. Renaming the property
    /// changes no SQL, because the attribute fixes the column, but it does break every caller that
    /// uses the property name.
    /// </summary>
    [Column("ord_manualeventcallminutes")]
    public int? ManulaEventCallMinutes { get; set; }
    
    [Column("ord_manualcheckcallminutes")]
    public int? ManualCheckCallMinutes { get; set; }
    
    [Column("sv_manu_export_flag")]
    public string SvManuExportFlag { get; set; }
    
    [Column("ord_cbp")]
    public char? Cbp { get; set; }
    
    [Column("ord_cyclic_dsp_enabled")]
    public char? CyclicDspEnabled { get; set; }
    
    [Column("ord_preassign_ack_required")]
    public char? PreAssignAckRequired { get; set; }
    
    [Column("ord_anc_number")]
    public string AncNumber { get; set; }
    
    /// <summary>
    /// The Gvm-named properties read columns spelled with gvw. A search by property name will not
    /// find the column name, and the reverse also holds; the unit strings sit apart from the
    /// decimal amounts.
    /// </summary>
    [Column("ord_gvw_unit")]
    public string GvmUnit { get; set; }
    
    [Column("ord_gvw_amt")]
    public decimal? GvmAmount { get; set; }
    
    [Column("ord_gvw_adjstd_unit")]
    public string GvmAdjustedUnit { get; set; }
    
    [Column("ord_gvw_adjstd_amt")]
    public decimal? GvmAdjustedAmount { get; set; }
    
    [Column("ord_BelongsTo")]
    public string BelongsTo { get; set; }
    
    [Column("ord_thirdpartytype3")]
    public string ThirdPartyType3 { get; set; }
    
    /// <summary>
    /// ThirdPartySplitPercent is double, while BrokerPercent and TargetMargin below are decimal.
    /// Combining them needs an explicit cast on one side.
    /// </summary>
    [Column("ord_thirdparty_split_percent")]
    public double? ThirdPartySplitPercent { get; set; }
    
    [Column("ord_thirdparty_split")]
    public char? ThirdPartySplit { get; set; }
    
    [Column("ord_chassis")]
    public string Chassis { get; set; }
    
    [Column("ord_chassis2")]
    public string Chassis2 { get; set; }
    
    [Column("ord_showasconsignee_dist")]
    public int? ShowAsConsigneeDist { get; set; }
    
    [Column("ord_use_showasconsignee_dist")]
    public char? UseShowAsConsigneeDist { get; set; }
    
    [Column("ord_nomincharges")]
    public char? NominCharges { get; set; }
    
    [Column("car_key")]
    public int? CarKey { get; set; }
    
    /// <summary>
    /// GST_REQ, QST_REQ, IVA_REQ and HST_REQ are upper-case column strings without the ord_ prefix.
    /// Each maps to a char? that holds one character or null.
    /// </summary>
    [Column("GST_REQ")]
    public char? GstReq { get; set; }
    
    [Column("QST_REQ")]
    public char? QstReq { get; set; }
    
    [Column("ord_carrierchangecode")]
    public string CarrierChangeCode { get; set; }
    
    [Column("ord_extequip_automatch")]
    public char? ExtEquipAutoMatch { get; set; }
    
    [Column("IVA_REQ")]
    public char? IvaReq { get; set; }
    
    [Column("ord_broker_percent")]
    public decimal? BrokerPercent { get; set; }
    
    [Column("ord_target_margin")]
    public decimal? TargetMargin { get; set; }
    
    [Column("ord_paystatus_override")]
    public string PayStatusOverride { get; set; }
    
    /// <summary>
    /// The property is named Hst_Req with an underscore, unlike its sibling flags GstReq, QstReq
    /// and IvaReq. Callers must use this exact spelling.
    /// </summary>
    [Column("HST_REQ")]
    public char? Hst_Req { get; set; }
    
    [Column("rowsec_rsrv_id")]
    public int? RowSecReservedId { get; set; }
    
    [Column("ord_customdate")]
    public DateTime? CustomDate { get; set; }
    
    [Column("ord_timezone")]
    public string Timezone { get; set; }
    
    [Column("ord_datepromised")]
    public DateTime? DatePromised { get; set; }
    
    /// <summary>
    /// EdiStatePrior is a byte, as is EdiState above, so copying EdiState into it needs no cast and
    /// keeps null as null.
    /// </summary>
    [Column("ord_edistate_prior")]
    public byte? EdiStatePrior { get; set; }
    
    [Column("ord_pallet_type")]
    public string PalletType { get; set; }
    
    [Column("ord_pallet_count")]
    public int? PalletCount { get; set; }
    
    [Column("ord_railramporig")]
    public string RailRampOrigin { get; set; }
    
    [Column("ord_railrampdest")]
    public string RailRampDestination { get; set; }
    
    [Column("ord_ratemode")]
    public string RateMode { get; set; }
    
    [Column("ord_servicelevel")]
    public string ServiceLevel { get; set; }
    
    /// <summary>
    /// ServiceDays is an int; adding it to a DateTime? requires AddDays. When the date is null, a
    /// null-conditional call such as DatePromised?.AddDays(ServiceDays ?? 0) also yields null.
    /// </summary>
    [Column("ord_servicedays")]
    public int? ServiceDays { get; set; }
    
    [Column("ord_over_credit_limit_approved")]
    public string OverCreditLimitApproved { get; set; }
    
    [Column("ord_over_credit_limit_approved_by")]
    public string OverCreditLimitApprovedBy { get; set; }
    
    [Column("ord_reviewneeded")]
    public char? ReviewNeeded { get; set; }
    
    [Column("ord_DelRptSent")]
    public char? DelReportSent { get; set; }
    
    [Column("ord_reviewed")]
    public char? Reviewed { get; set; }
    
    [Column("ord_reviewedby")]
    public string ReviewedBy { get; set; }
    
    [Column("ord_revieweddate")]
    public DateTime? ReviewedDate { get; set; }
    
    [Column("recurring_job_flag")]
    public string RecurringJobFlag { get; set; }
    
    [Column("ord_routename")]
    public string RouteName { get; set; }
    
    [Column("ord_remark2")]
    public string Remark2 { get; set; }
    
    [Column("ord_billing_usedate")]
    public DateTime? BillingUseDate { get; set; }
    
    [Column("ord_billing_usedate_setting")]
    public string BillingUseDateSetting { get; set; }
    
    [Column("ord_override_stop_type")]
    public string OverrideStopType { get; set; }
    
    [Column("ord_invoice_effectivedate")]
    public DateTime? InvoiceEffectiveDate { get; set; }
    
    /// <summary>
    /// PayrollClosedDate and BillingClosedDate use column names with no prefix. They are plain
    /// nullable dates that the class neither sets nor checks.
    /// </summary>
    [Column("payrollcloseddate")]
    public DateTime? PayrollClosedDate { get; set; }
    
    [Column("billingcloseddate")]
    public DateTime? BillingClosedDate { get; set; }
    
    [Column("ord_checklisttype")]
    public string CheckListType { get; set; }
    
    [Column("ord_mastermatchpending")]
    public char? MasterMatchPending { get; set; }
    
    [Column("ord_railschedulecascadepending")]
    public char? RailScheduleCascadePending { get; set; }
    
    [Column("ord_importexport")]
    public char? ImportExport { get; set; }
    
    [Column("ord_pendinglegstatusupdate")]
    public char? PendingLegStatusUpdate { get; set; }
    
    [Column("ord_submode")]
    public string SubMode { get; set; }
    
    /// <summary>
    /// Unlike the char? and byte? flags above, JobFreightBased is bool?. It has three states: true,
    /// false and null. An if statement needs == true or GetValueOrDefault() to handle null.
    /// </summary>
    [Column("ord_job_freightbased")]
    public bool? JobFreightBased { get; set; }
    
    /// <summary>
    /// Approved is a free string column like the others: no attribute restricts its values, so any
    /// text, including null, is saved as given.
    /// </summary>
    [Column("ord_approved")]
    public string Approved { get; set; }
}
