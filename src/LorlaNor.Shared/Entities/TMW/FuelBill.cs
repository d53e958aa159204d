/*
 * Maps one row of the cdfuelbill table: a card transaction with its account, card, unit and truck
 * stop details; gallons, per-gallon price and cost for several kinds of fuel; oil, cash advances,
 * up to four products and six taxes; and a set of billing, processing and export flags. No
 * property carries a Key attribute, and strings are declared without ?, unlike the other TMW
 * entities. Money and gallons are decimal, mileage and quarts are int. Nothing here derives or
 * checks one field from another, so totals and costs are only as consistent as the code that
 * writes them.
 */
using System;

namespace LorlaNor.Shared.Entities.TMW
{
    using System.ComponentModel.DataAnnotations.Schema;

    [Table("cdfuelbill")]
    public class FuelBill
    {
        [Column("cfb_accountid")]
        public string AccountId { get; set; }

        [Column("cfb_customerid")]
        public string CustomerId { get; set; }

        /// <summary>
        /// The only non-nullable DateTime here, so it always holds a value, DateTime.MinValue if
        /// never set.
        /// </summary>
        [Column("cfb_transdate")]
        public DateTime TransactionDate { get; set; }

        [Column("cfb_transnumber")]
        public string TransactionNumber { get; set; }

        [Column("cfb_cardnumber")]
        public string CardNumber { get; set; }

        [Column("cfb_employeenum")]
        public string EmployeeNumber { get; set; }

        /// <summary>
        /// TractorId reads cfb_unitnumber and TrailerId reads cfb_trailernumber; the property names
        /// differ from the columns.
        /// </summary>
        [Column("cfb_unitnumber")]
        public string TractorId { get; set; }

        /// <summary>
        /// Pairs with PreviousHubMiles further down. Both are nullable ints, and no field here
        /// stores their difference.
        /// </summary>
        [Column("cfb_trchubmiles")]
        public int? TractorHubMiles { get; set; }

        [Column("cfb_trailernumber")]
        public string TrailerId { get; set; }

        [Column("cfb_tripnumber")]
        public string TripNumber { get; set; }

        [Column("cfb_totaldue")]
        public decimal? TotalDue { get; set; }

        [Column("cfb_feefueloilproducts")]
        public decimal? FeeFuelOilProducts { get; set; }

        /// <summary>
        /// Tractor fuel is three separate columns: gallons, price per gallon and cost. No rule
        /// keeps cost equal to gallons times price. For 100 gallons at 3.50, the stored cost is
        /// whatever was written, not necessarily 350.00. The reefer, diesel 1, other and
        /// reefer-authorized groups below follow the same pattern.
        /// </summary>
        [Column("cfb_trcgallons")]
        public decimal? TractorGallons { get; set; }

        [Column("cfb_trccostpergallon")]
        public decimal? TractorCostPerGallon { get; set; }

        [Column("cfb_trccost")]
        public decimal? TractorCost { get; set; }

        [Column("cfb_reefergallons")]
        public decimal? ReeferGallons { get; set; }

        [Column("cfb_reefercostpergallon")]
        public decimal? ReeferCostPerGallon { get; set; }

        [Column("cfb_reefercost")]
        public decimal? ReeferCost { get; set; }

        /// <summary>
        /// Quarts are a whole-number int, while the matching OilCost is decimal.
        /// </summary>
        [Column("cfb_oilquarts")]
        public int? OilQuarts { get; set; }

        [Column("cfb_oilcost")]
        public decimal? OilCost { get; set; }

        /// <summary>
        /// AdvanceAmount2, further down, is a separate column; nothing here combines it with this
        /// amount or with AdvanceCharge.
        /// </summary>
        [Column("cfb_advanceamt")]
        public decimal? AdvanceAmount { get; set; }

        [Column("cfb_advancecharge")]
        public decimal? AdvanceCharge { get; set; }

        /// <summary>
        /// Product codes and amounts pair by number, 1 to 4. The product billing flags further down
        /// stop at 3, so product 4 has no flag of its own.
        /// </summary>
        [Column("cfb_ProductCode1")]
        public string ProductCode1 { get; set; }

        [Column("cfb_productamt1")]
        public decimal? ProductAmount1 { get; set; }

        [Column("cfb_ProductCode2")]
        public string ProductCode2 { get; set; }

        [Column("cfb_productamt2")]
        public decimal? ProductAmount2 { get; set; }

        [Column("cfb_ProductCode3")]
        public string ProductCode3 { get; set; }

        [Column("cfb_productamt3")]
        public decimal? ProductAmount3 { get; set; }

        [Column("cfb_ProductCode4")]
        public string ProductCode4 { get; set; }

        /// <summary>
        /// This column is spelled cfb_productamount4, not following the cfb_productamtN form of the
        /// three amounts above.
        /// </summary>
        [Column("cfb_productamount4")]
        public decimal? ProductAmount4 { get; set; }

        /// <summary>
        /// Taxes sit in six fixed columns, Tax1 to Tax6, with no total column, so any sum has to be
        /// computed by the reader.
        /// </summary>
        [Column("cfb_tax1")]
        public decimal? Tax1 { get; set; }

        [Column("cfb_tax2")]
        public decimal? Tax2 { get; set; }

        [Column("cfb_tax3")]
        public decimal? Tax3 { get; set; }

        [Column("cfb_tax4")]
        public decimal? Tax4 { get; set; }

        [Column("cfb_tax5")]
        public decimal? Tax5 { get; set; }

        [Column("cfb_tax6")]
        public decimal? Tax6 { get; set; }

        /// <summary>
        /// RebateAmount and RebateAmt map two different columns, cfb_rebateamount and
        /// cfb_rebateamt. They are not aliases, so setting one leaves the other unchanged.
        /// </summary>
        [Column("cfb_rebateamount")]
        public decimal? RebateAmount { get; set; }

        [Column("cfb_rebateamt")]
        public decimal? RebateAmt { get; set; }

        [Column("cfb_truckstopinvoicenumber")]
        public string TruckStopInvoiceNumber { get; set; }

        [Column("cfb_truckstopcode")]
        public string TruckStopCode { get; set; }

        [Column("cfb_truckstopname")]
        public string TruckStopName { get; set; }

        [Column("cfb_truckstopcityname")]
        public string TruckStopCityName { get; set; }

        [Column("cfb_truckstopstate")]
        public string TruckStopState { get; set; }

        /// <summary>
        /// Flags and indicators from here on are stored as strings, not bools, so their accepted
        /// values are not limited by this class.
        /// </summary>
        [Column("cfb_focusorselect")]
        public string FocusOrSelect { get; set; }

        [Column("cfb_network_ts")]
        public string NetworkTs { get; set; }

        [Column("cfb_directbill")]
        public string DirectBill { get; set; }

        [Column("cfb_currencytype")]
        public string CurrencyType { get; set; }

        [Column("cfb_currency")]
        public string Currency { get; set; }

        [Column("cfb_nonbillableitem")]
        public string NonBillableItem { get; set; }

        [Column("cfb_gp_payto")]
        public string PayTo { get; set; }

        [Column("cfb_gp_payto_indicator")]
        public string PayToIndicator { get; set; }

        [Column("cfb_gp_company")]
        public string Company { get; set; }

        [Column("cfb_gp_glnumber")]
        public string GlNumber { get; set; }

        /// <summary>
        /// The property name is spelled SuspsenseGlNumber; code must use that spelling to reach
        /// cfb_gp_suspense_glnumber.
        /// </summary>
        [Column("cfb_gp_suspense_glnumber")]
        public string SuspsenseGlNumber { get; set; }

        [Column("cfb_plusless")]
        public string PlusLess { get; set; }

        [Column("cfb_referencenumber")]
        public string ReferenceNumber { get; set; }

        [Column("cfb_checknumber")]
        public string CheckNumber { get; set; }

        [Column("cfb_transferred_to_gp")]
        public string TransferredToGp { get; set; }

        [Column("cfb_error")]
        public string Error { get; set; }

        [Column("cfb_updatedby")]
        public string UpdatedBy { get; set; }

        [Column("cfb_updateddate")]
        public DateTime? UpdatedDate { get; set; }

        [Column("cfb_export_to_tmt")]
        public string ExportToTmt { get; set; }

        [Column("cfb_reeferfuelcode")]
        public string ReeferFuelCode { get; set; }

        [Column("cfb_tractorfuelcode")]
        public string TractorFuelCode { get; set; }

        [Column("cfb_dieselnbr1fuelcode")]
        public string DieselNbr1FuelCode { get; set; }

        [Column("cfb_otherfuelcode")]
        public string OtherFuelCode { get; set; }

        [Column("cfb_otherfuelcost")]
        public decimal? OtherFuelCost { get; set; }

        [Column("cfb_dieselnbr1fuelcost")]
        public decimal? DieselNbr1FuelCost { get; set; }

        [Column("cfb_dieselnbr1gallons")]
        public decimal? DieselNbr1Gallons { get; set; }

        [Column("cfb_dieselnbr1costpergallon")]
        public decimal? DieselNbr1CostPerGallon { get; set; }

        [Column("cfb_otherfuelgallons")]
        public decimal? OtherFuelGallons { get; set; }

        [Column("cfb_otherfuelcostpergallon")]
        public decimal? OtherFuelCostPerGallon { get; set; }

        [Column("cfb_advanceamt2")]
        public decimal? AdvanceAmount2 { get; set; }

        [Column("cfb_prevhubmiles")]
        public int? PreviousHubMiles { get; set; }

        /// <summary>
        /// Billing flags are kept per component: fuel, cash, products 1 to 3, and, further down,
        /// oil and reefer. Each is set independently.
        /// </summary>
        [Column("cfb_fuelbillingflag")]
        public string FuelBillingFlag { get; set; }

        [Column("cfb_cashbillingflag")]
        public string CashBillingFlag { get; set; }

        [Column("cfb_product1billingflag")]
        public string Product1BillingFlag { get; set; }

        [Column("cfb_product2billingflag")]
        public string Product2BillingFlag { get; set; }

        [Column("cfb_product3billingflag")]
        public string Product3BillingFlag { get; set; }

        [Column("cfb_ServiceCenterChain")]
        public string ServiceCenterChain { get; set; }

        [Column("cfb_xfacetype")]
        public int? XFaceType { get; set; }

        [Column("cfb_shortname")]
        public string ShortName { get; set; }

        /// <summary>
        /// Processed, FuelProcessed and PayProcessed are separate from Fuel_Processed and
        /// Pay_Processed further down.
        /// </summary>
        [Column("cfb_processed")]
        public string Processed { get; set; }

        [Column("cfb_fuelprocessed")]
        public string FuelProcessed { get; set; }

        [Column("cfb_payprocessed")]
        public string PayProcessed { get; set; }

        [Column("cfb_oilbillingflag")]
        public string OilBillingFlag { get; set; }

        [Column("cfb_reeferbillingflag")]
        public string ReeferBillingFlag { get; set; }

        [Column("cfb_add_props")]
        public string AddProps { get; set; }

        /// <summary>
        /// Fuel_Processed (cfb_fuel_processed) and FuelProcessed (cfb_fuelprocessed) are distinct
        /// columns, as are the two pay ones. Writing one leaves the other as it was.
        /// </summary>
        [Column("cfb_fuel_processed")]
        public string Fuel_Processed { get; set; }

        [Column("cfb_pay_processed")]
        public string Pay_Processed { get; set; }

        [Column("cfb_authnumber")]
        public string AuthNumber { get; set; }

        /// <summary>
        /// The reefer-authorized group mirrors the reefer fuel group above: gallons, price, cost
        /// and fuel code, plus an action string.
        /// </summary>
        [Column("cfb_reefauthgallons")]
        public decimal? ReefAuthGallons { get; set; }

        [Column("cfb_reefauthcostpergallon")]
        public decimal? ReefAuthCostPerGallon { get; set; }

        [Column("cfb_reefauthcost")]
        public decimal? ReefAuthCost { get; set; }

        [Column("cfb_reefauthfuelcode")]
        public string ReefAuthFuelCode { get; set; }

        [Column("cfb_reefauthaction")]
        public string ReefAuthAction { get; set; }

        /// <summary>
        /// Links to the order and leg by value only. LghNumber uses lgh_number, the column
        /// LegHeader.Number maps, but no navigation property exists, so joins must be explicit.
        /// </summary>
        [Column("ord_hdrnumber")]
        public int? HdrNumber { get; set; }

        [Column("lgh_number")]
        public int? LghNumber { get; set; }

        [Column("ord_number")]
        public string OrdNumber { get; set; }

        [Column("trc_owner")]
        public string TruckOwner { get; set; }

        [Column("cfb_otherfuelprocessed")]
        public string OtherFuelProcessed { get; set; }

        /// <summary>
        /// Stored as a nullable int, while most other identifiers in this class are strings.
        /// </summary>
        [Column("cfb_policy_number")]
        public int? PolicyNumber { get; set; }

        [Column("cfb_approcessed")]
        public string AppProcessed { get; set; }

        [Column("cfb_cancel")]
        public string Cancel { get; set; }
    }
}
