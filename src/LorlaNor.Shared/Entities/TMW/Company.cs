/*
 * Maps one row of the company table to a plain object that has no behaviour of its own and only
 * carries column values. Only the key, cmp_id, has a [Column] attribute. Every other property is
 * matched to its column by its own name, which is why the names keep the table's lower-case,
 * underscored spelling. Almost every property is nullable, so a missing column value reads back as
 * null rather than a default. The exceptions are the key string and three numeric properties. The
 * class holds no state beyond these values and needs no call order.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace LorlaNor.Shared.Entities.TMW
{
    /// <summary>
    /// [Table] fixes the table name explicitly. Without it, a convention-based mapper would derive
    /// a name from the class or its set, so the attribute must stay if the class is renamed.
    /// </summary>
    [Table("company")]
    public class Company
    {
        /// <summary>
        /// [Key] is needed because cmp_id does not match the Id or CompanyId pattern that key
        /// conventions look for. The [Column] attribute repeats the property's own name, so
        /// renaming the property alone would keep it mapped to cmp_id.
        /// </summary>
        [Column("cmp_id")]
        [Key]
        public string cmp_id { get; set; }
        /// <summary>
        /// From here on no property carries a [Column] attribute, so each name must equal its
        /// column name. Renaming one, or changing its spelling as in cmp_consingee, would point it
        /// at a different column unless an attribute is added.
        /// </summary>
        public string? cmp_name { get; set; }
        public string? cmp_address1 { get; set; }
        public string? cmp_address2 { get; set; }
        /// <summary>
        /// cmp_city is an integer, while cty_nmstct further down is a string. The mailing-address
        /// block repeats the same split with cmp_mailto_city (int?) and mailto_cty_nmstct (string).
        /// </summary>
        public int? cmp_city { get; set; }
        public string? cmp_zip { get; set; }
        public string? cmp_primaryphone { get; set; }
        public string? cmp_secondaryphone { get; set; }
        public string? cmp_faxphone { get; set; }
        /// <summary>
        /// cmp_shipper, cmp_consingee, cmp_billto and the similar type properties are strings
        /// rather than bool. Code testing them must compare against the stored text and also allow
        /// for null as a separate case.
        /// </summary>
        public string? cmp_shipper { get; set; }
        public string? cmp_consingee { get; set; }
        public string? cmp_billto { get; set; }
        public string? cmp_othertype1 { get; set; }
        public string? cmp_othertype2 { get; set; }
        public string? cmp_artype { get; set; }
        public string? cmp_invoicetype { get; set; }
        public string? cmp_revtype1 { get; set; }
        public string? cmp_revtype2 { get; set; }
        public string? cmp_revtype3 { get; set; }
        public string? cmp_revtype4 { get; set; }
        public string? cmp_currency { get; set; }
        public string? cmp_active { get; set; }
        /// <summary>
        /// Only the _mo pair of open and close integers is declared here; the _tu to _su pairs come
        /// after cmp_acc_dt. The strings cmp_opensun to cmp_opensat form a separate, differently
        /// typed set, so per-day code has to touch all three places.
        /// </summary>
        public int? cmp_opens_mo { get; set; }
        public int? cmp_closes_mo { get; set; }
        /// <summary>
        /// Credit and balance amounts use decimal?, which holds exact base-10 values. Changing them
        /// to double would introduce binary rounding into amounts read from or written to the row.
        /// </summary>
        public decimal? cmp_creditlimit { get; set; }
        public decimal? cmp_creditavail { get; set; }
        public string? cmp_mileagetable { get; set; }
        public string? cmp_mastercompany { get; set; }
        public string? cmp_terms { get; set; }
        public string? cmp_defaultbillto { get; set; }
        public int? cmp_edi214 { get; set; }
        public int? cmp_edi210 { get; set; }
        public int? cmp_edi204 { get; set; }
        public string? cmp_state { get; set; }
        public string? cmp_region1 { get; set; }
        public string? cmp_region2 { get; set; }
        public string? cmp_region3 { get; set; }
        public string? cmp_region4 { get; set; }
        public string? cmp_addnewshipper { get; set; }
        public string? cmp_opensun { get; set; }
        public string? cmp_openmon { get; set; }
        public string? cmp_opentue { get; set; }
        public string? cmp_openwed { get; set; }
        public string? cmp_openthu { get; set; }
        public string? cmp_openfri { get; set; }
        public string? cmp_opensat { get; set; }
        public string? cmp_payfrom { get; set; }
        public string? cmp_mapfile { get; set; }
        public string? cmp_contact { get; set; }
        public string? cmp_directions { get; set; }
        /// <summary>
        /// timestamp is held as a raw byte array, and nothing on this property marks it for special
        /// handling. Code comparing two values must compare the bytes, not the array references.
        /// </summary>
        public byte[]? timestamp { get; set; }
        public string? cty_nmstct { get; set; }
        /// <summary>
        /// cmp_misc1 to cmp_misc4 are declared here, while cmp_misc5 to cmp_misc8 appear much
        /// later, after cmp_timezone. Code that handles all eight must reach both groups.
        /// </summary>
        public string? cmp_misc1 { get; set; }
        public string? cmp_misc2 { get; set; }
        public string? cmp_misc3 { get; set; }
        public string? cmp_misc4 { get; set; }
        /// <summary>
        /// short? holds only -32768 to 32767. The property type has to stay compatible with the
        /// column's type for values to convert on read and write, so changing its width needs a
        /// matching column change.
        /// </summary>
        public short? cmp_mbdays { get; set; }
        public DateTime? cmp_lastmb { get; set; }
        public short? cmp_invcopies { get; set; }
        public string? cmp_transfertype { get; set; }
        public string? cmp_altid { get; set; }
        public string? cmp_updatedby { get; set; }
        public DateTime? cmp_updateddate { get; set; }
        public string? cmp_defaultpriority { get; set; }
        public string? cmp_invoiceto { get; set; }
        public int? cmp_invformat { get; set; }
        public string? cmp_invprintto { get; set; }
        public DateTime? cmp_creditavail_update { get; set; }
        public string? cmd_code { get; set; }
        public DateTime? junknotinuse { get; set; }
        public string? cmp_agedinvflag { get; set; }
        public int? cmp_max_dunnage { get; set; }
        public decimal? cmp_acc_balance { get; set; }
        public DateTime? cmp_acc_dt { get; set; }
        public int? cmp_opens_tu { get; set; }
        public int? cmp_closes_tu { get; set; }
        public int? cmp_opens_we { get; set; }
        public int? cmp_closes_we { get; set; }
        public int? cmp_opens_th { get; set; }
        public int? cmp_closes_th { get; set; }
        public int? cmp_opens_fr { get; set; }
        public int? cmp_closes_fr { get; set; }
        public int? cmp_opens_sa { get; set; }
        public int? cmp_closes_sa { get; set; }
        public int? cmp_opens_su { get; set; }
        public int? cmp_closes_su { get; set; }
        public string? cmp_subcompany { get; set; }
        public DateTime? cmp_createdate { get; set; }
        public string? cmp_taxtable1 { get; set; }
        public string? cmp_taxtable2 { get; set; }
        public string? cmp_taxtable3 { get; set; }
        public string? cmp_taxtable4 { get; set; }
        public string? cmp_quickentry { get; set; }
        public int? cmp_slack_time { get; set; }
        public string? cmp_mailto_name { get; set; }
        public string? cmp_mailto_address1 { get; set; }
        public string? cmp_mailto_address2 { get; set; }
        public int? cmp_mailto_city { get; set; }
        public string? cmp_mailto_state { get; set; }
        public string? cmp_mailto_zip { get; set; }
        public string? mailto_cty_nmstct { get; set; }
        /// <summary>
        /// These two are decimal?, while the later cmp_TMlatseconds and cmp_TMlongseconds pair is
        /// int?. Copying a value from this pair into that one needs an explicit cast, which drops
        /// any fraction, so 12.75 becomes 12.
        /// </summary>
        public decimal? cmp_latseconds { get; set; }
        public decimal? cmp_longseconds { get; set; }
        public string? cmp_mailto_crterm1 { get; set; }
        public string? cmp_mailto_crterm2 { get; set; }
        public string? cmp_mailto_crterm3 { get; set; }
        public string? cmp_mbformat { get; set; }
        public string? cmp_mbgroup { get; set; }
        public int? cmp_centroidcity { get; set; }
        public string? cmp_centroidctynmstct { get; set; }
        public string? cmp_centroidzip { get; set; }
        /// <summary>
        /// These two mileage values are double?, unlike the decimal? amounts elsewhere. Repeated
        /// arithmetic on them can show small binary rounding differences.
        /// </summary>
        public double? cmp_ooa_mileage { get; set; }
        public double? cmp_ooa_mileage_stops { get; set; }
        public string? cmp_mapaddress { get; set; }
        public string? cmp_usestreetaddr { get; set; }
        public string? cmp_primaryphoneext { get; set; }
        public string? cmp_secondaryphoneext { get; set; }
        public int? cmp_palletcount { get; set; }
        public string? cmp_fueltableid { get; set; }
        public int? grp_id { get; set; }
        public string? cmp_parent { get; set; }
        public string? cmp_country { get; set; }
        public string? cmp_address3 { get; set; }
        public int? cmp_slacktime_late { get; set; }
        public string? cmp_geoloc { get; set; }
        public string? cmp_geoloc_forsearch { get; set; }
        public decimal? cmp_min_charge { get; set; }
        public string? cmp_service_location { get; set; }
        public string? cmp_psoverride { get; set; }
        /// <summary>
        /// Mixed-case names such as cmp_MailtToForLinehaulFlag and cmp_PUPTimeAllowance are kept in
        /// the same spelling as their columns, because the name alone drives the mapping.
        /// </summary>
        public string? cmp_MailtToForLinehaulFlag { get; set; }
        public string? cmp_mailtoTermsMatchFlag { get; set; }
        public decimal? cmp_max_weight { get; set; }
        public string? cmp_max_weightunits { get; set; }
        public string? cmp_ivformat { get; set; }
        public string? cmp_ivgroup { get; set; }
        public string? cmp_taxid { get; set; }
        public string? cmp_gp_class { get; set; }
        public string? doc_language { get; set; }
        public string? cmp_image_routing1 { get; set; }
        public string? cmp_image_routing2 { get; set; }
        public string? cmp_image_routing3 { get; set; }
        public string? cmp_port { get; set; }
        public string? cmp_depot { get; set; }
        public string? cmp_addcurrencysurcharge { get; set; }
        public string? ltsl_auto_add_pul_flag { get; set; }
        public string? ltsl_default_pickup_event { get; set; }
        public string? ltsl_default_delivery_event { get; set; }
        /// <summary>
        /// The PUP and DRP allowance and alert values are plain int? with no unit recorded here.
        /// Any arithmetic on them must use the unit the stored data already follows.
        /// </summary>
        public int? cmp_PUPTimeAllowance { get; set; }
        public int? cmp_DRPTimeAllowance { get; set; }
        public int? cmp_maxdetmins { get; set; }
        public string? cmp_detcontacts { get; set; }
        public string? cmp_allowdetcharges { get; set; }
        public int? cmp_latlongverifications { get; set; }
        public string? cmp_maptuit_customnote { get; set; }
        public int? external_id { get; set; }
        public string? external_type { get; set; }
        public decimal? cmp_currencysurchargebase { get; set; }
        public string? cmp_TrlConfiguration { get; set; }
        public string? cmp_service_location_qual { get; set; }
        public string? cmp_service_location_own { get; set; }
        public string? cmp_service_location_rating { get; set; }
        public string? cmp_MileSearchLevel { get; set; }
        public int? cmp_det_start { get; set; }
        public string? cmp_det_apply_if_late { get; set; }
        public string? cmp_reftype_unique { get; set; }
        public int? cmp_PUPalert { get; set; }
        public int? cmp_DRPalert { get; set; }
        public string? cmp_det_apply_if_early { get; set; }
        public string? cmp_senddetalert { get; set; }
        public int? cmp_leadtime { get; set; }
        public string? cmp_railramp { get; set; }
        public string? cmp_athome_location { get; set; }
        public string? cmp_thirdpartytype1 { get; set; }
        public string? cmp_thirdpartytype2 { get; set; }
        public string? cmp_aceidtype { get; set; }
        public string? cmp_aceid { get; set; }
        /// <summary>
        /// int? whole numbers, unlike the decimal? cmp_latseconds pair earlier, so no fractional
        /// part survives in these two properties.
        /// </summary>
        public int? cmp_TMlatseconds { get; set; }
        public int? cmp_TMlongseconds { get; set; }
        public decimal? cmp_TMdistancetolatlong { get; set; }
        public DateTime? cmp_TMlatlongdate { get; set; }
        public string? cmp_dimoverride { get; set; }
        public string? cmp_overrideapplyhighestrate { get; set; }
        public string? cmp_supplier { get; set; }
        public string? cmp_accountof { get; set; }
        public int? cmp_avgstopminutes { get; set; }
        public string? cmp_mailto_country { get; set; }
        public string? cmp_billto_eligible_flag { get; set; }
        public string? cmp_rbd_FlatRateOption { get; set; }
        public decimal? cmp_MinLHAdj { get; set; }
        public string? cmp_RateBy { get; set; }
        public string? cmp_rbd_highrateoption { get; set; }
        public string? cmp_bookingterminal { get; set; }
        /// <summary>
        /// cmp_ICaccessorial and cmp_ICaccessorialfactor are not nullable. A newly constructed
        /// Company holds 0 and 0m here until set, and these two cannot express a missing value the
        /// way the surrounding int? and decimal? properties can.
        /// </summary>
        public int cmp_ICaccessorial { get; set; }
        public decimal cmp_ICaccessorialfactor { get; set; }
        public DateTime? cmp_last_call_date { get; set; }
        public string? cmp_last_call_note { get; set; }
        public string? cmp_last_call_user { get; set; }
        public DateTime? cmp_next_call_date { get; set; }
        public string? cmp_Payment_terms { get; set; }
        public string? cmp_SchdEarliestDateOverride { get; set; }
        public DateTime? cmp_GeoCodeRequested { get; set; }
        public int? cmp_det_increment { get; set; }
        public string? cmp_det_rounding { get; set; }
        public int? cmp_det_threshold { get; set; }
        public string? cmp_det_override { get; set; }
        public decimal? cmp_blended_min_qty { get; set; }
        public string? cmp_stop_events { get; set; }
        public int? cmp_freestops { get; set; }
        public string? cmp_stopevents_pay { get; set; }
        public int? cmp_freestops_pay { get; set; }
        /// <summary>
        /// The seven ObsHolFlag properties, one per weekday, are short? rather than bool? or
        /// string. Tests on them compare numbers, and null remains a third case.
        /// </summary>
        public short? cmp_MonObsHolFlag { get; set; }
        public short? cmp_TueObsHolFlag { get; set; }
        public short? cmp_WedObsHolFlag { get; set; }
        public short? cmp_ThuObsHolFlag { get; set; }
        public short? cmp_FriObsHolFlag { get; set; }
        public short? cmp_SatObsHolFlag { get; set; }
        public short? cmp_SunObsHolFlag { get; set; }
        public short? cmp_FromHrDateAdj { get; set; }
        public string? cmp_minchargeoption { get; set; }
        public string? cmp_acc_gvt_rpt { get; set; }
        public string? cmp_acc_id { get; set; }
        public string? cmp_BelongsTo { get; set; }
        public int? rhh_id { get; set; }
        public string? cmp_inv_toll_detail { get; set; }
        public string? cmp_refnum_gpinvxfer { get; set; }
        public string? cmp_invoiceby { get; set; }
        public string? cmp_volunits { get; set; }
        public string? cmp_wgtunits { get; set; }
        public string? holiday_group { get; set; }
        public string? cmp_refnum { get; set; }
        public string? cmp_statemiletype1 { get; set; }
        public string? cmp_statemiletype2 { get; set; }
        public string? cmp_splitbillonrefnbr { get; set; }
        public string? cmp_hiddenid { get; set; }
        public string? cmp_firm_appt_value { get; set; }
        public string? cmp_crmtype { get; set; }
        public string? cmp_stp_type2 { get; set; }
        public string? cmp_stp_type3 { get; set; }
        public string? cmp_rateallocation { get; set; }
        public string? cmp_invoiceimageflag { get; set; }
        public string? cmp_TollMethod { get; set; }
        public string? cmp_AvgFuelPriceDateOverride { get; set; }
        public int? rowsec_rsrv_id { get; set; }
        public string? cmp_autobill { get; set; }
        public string? cmp_autobill_terms { get; set; }
        public string? cmp_refnum_gpdocdescxfer { get; set; }
        public string? cmp_timezone { get; set; }
        public string? cmp_misc5 { get; set; }
        public string? cmp_misc6 { get; set; }
        public string? cmp_misc7 { get; set; }
        public string? cmp_misc8 { get; set; }
        public string? cmp_useboldates { get; set; }
        public string? cmp_sendarrivalalert { get; set; }
        public string? cmp_senddeparturealert { get; set; }
        public decimal? cmp_cmdvalue { get; set; }
        public string? cmp_mb_breaktype { get; set; }
        public int? cmp_mb_breakvalue { get; set; }
        public string? cmp_ar_transfer_nonbundled { get; set; }
        public string? cmp_defaultcons { get; set; }
        public int? cmp_servicedrp_rpt { get; set; }
        public int? cmp_servicepup_rpt { get; set; }
        public int? cmp_servicebillto_rpt { get; set; }
        public string? cmp_dedicated_bill { get; set; }
        public string? cmp_mbdayofmonth { get; set; }
        public string? cmp_pophubmilesflag { get; set; }
        public string? cmp_inv_audit { get; set; }
        public string? cmp_othertype3 { get; set; }
        public string? cmp_othertype4 { get; set; }
        public string? cmp_app_eqcodes { get; set; }
        public string? cmp_invoice_when { get; set; }
        public string? cmp_RateEachPickDrop { get; set; }
        public string? cmp_billing_rating_engine { get; set; }
        public string? cmp_house_number { get; set; }
        public string? cmp_street_name { get; set; }
        public string? cmp_inv_controlling_cmp_id { get; set; }
        public string? cmp_inv_open_ivr_forward_number { get; set; }
        public string? cmp_inv_closed_ivr_forward_number { get; set; }
        public string? cmp_inv_numeric_id { get; set; }
        public string? cmp_CreditHoldStatus { get; set; }
        public string? cmp_CreditHoldComment { get; set; }
        public string? cmp_InvSrvReleaseOnly { get; set; }
        public string? cmp_InvSrvMode { get; set; }
        public string? cmp_ForecastBatch { get; set; }
        public string? cmp_SalesHistoryBatch { get; set; }
        public DateTime? cmp_ForecasterLastReadingDate { get; set; }
        public DateTime? cmp_ForecasterLastRunDate { get; set; }
        public string? cmp_TaxGroup { get; set; }
        public string? cmp_UseDips { get; set; }
        public string? cmp_sourcing_include_trans { get; set; }
        public string? cmp_sourcing_include_taxes { get; set; }
        /// <summary>
        /// cmp_sourcing_max_distance is the third non-nullable numeric property. A new instance
        /// carries 0 here unless it is set, and no null can be expressed.
        /// </summary>
        public int cmp_sourcing_max_distance { get; set; }
        public string? cmp_sourcing_quote_type { get; set; }
        public string? cmp_sourcing_quotebillto { get; set; }
        public string? cmp_sourcing_quotetransbillto { get; set; }
        public int? cmp_ivr_pin { get; set; }
        public string? cmp_defaultstptype1 { get; set; }
        public string? cmp_dedicated_usedate { get; set; }
        public string? cmp_dedicated_datecycle { get; set; }
        public string? cmp_billto_spotquote { get; set; }
        public string? cmp_isbond { get; set; }
        public string? cmp_yard_type { get; set; }
        public int? cmp_DRBack { get; set; }
        public int? cmp_DROut { get; set; }
        public string? cmp_dbh_custinvnum_prefix { get; set; }
        public int? cmp_dbh_custinvnum_startnum { get; set; }
        /// <summary>
        /// byte? holds only 0 to 255, so a digit count above 255 cannot be stored.
        /// cmp_allow_tm_update below has the same range.
        /// </summary>
        public byte? cmp_dbh_custinvnum_digits { get; set; }
        public string? cmp_custequipprefix { get; set; }
        public byte? cmp_allow_tm_update { get; set; }
        public string? AppianDistanceFldData { get; set; }
        public string? cmp_doublesdrop_location { get; set; }
        public string? cmp_primaryflagrequired { get; set; }
        public string? cmp_btm_toll_mileagetable { get; set; }
        public string? cmp_terminal { get; set; }
    }
}
