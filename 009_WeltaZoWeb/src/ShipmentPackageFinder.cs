/*
 * Builds a list of display-ready package records for one shipment. Get uses the shipment object
 * the caller passes in, or loads one through History when none is given. It keeps the shipment
 * table's rows with one of five statuses, sorts them, and maps each row into a ShipmentPackage
 * whose values are all strings. Each published/negotiated rate pair goes through a RateViewer
 * built for the user group, and the private helpers turn raw cell values into currency, number or
 * date text. One route code is picked from the package table and copied onto every package.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using WeltaZo.Plugins.dsBaseClass;
using WeltaZo.Web.Core;
using WeltaZo.Web.HistoryPages;
using History = WeltaZo.Web.Core.History;

namespace WeltaZo.Web
{
    /// <summary>
    /// Holds only static members, so Get keeps no state between calls.
    /// </summary>
    public sealed class ShipmentPackageFinder
    {
        /// <summary>
        /// Throws ArgumentNullException when siteName or orderNumber is null or empty. Returns an
        /// empty list when the shipment's table is present but has no rows. Otherwise returns one
        /// entry per row whose status passes the filter, in the view's sort order.
        /// </summary>
        public static List<ShipmentPackage> Get(string siteName,
                                                string orderNumber,
                                                string shipmentNumber,
                                                string userGroup,
                                                dsBaseClass currentShipment)
        {
            // Validate parameters
            if (String.IsNullOrEmpty(siteName))
            {
                throw new ArgumentNullException("SiteName");
            }
            if (String.IsNullOrEmpty(orderNumber))
            {
                throw new ArgumentNullException("OrderNumber");
            }
            if (String.IsNullOrEmpty(siteName))
            {
                throw new ArgumentNullException("ShipmentNumber");
            }

            // Instantiate the Rate Viewer
            var viewer        = new RateViewer(userGroup);

            // Filled in view order and returned as is, so an empty list is a normal result.
            var shipmentRates = new List<ShipmentPackage>();

            // A non-null currentShipment short-circuits the ?? operator, so History is only
            // queried when the caller has no shipment loaded yet.
            dsBaseClass shipment = currentShipment ?? (new History()).GetShipment(siteName, orderNumber, shipmentNumber);

            // This early return needs every link of the chain to be non-null and the table to hold
            // zero rows.
            if (shipment != null && shipment.ShipmentDataSet != null && shipment.ShipmentDataSet.ShipmentTable != null && shipment.ShipmentDataSet.ShipmentTable.Rows.Count == 0)
            {
                return shipmentRates;
            }

            // Filter the packages and sort by status/package
            var sortedView   = new DataView(shipment.ShipmentDataSet.ShipmentTable,
                                             "Status in ('OPEN', 'SHIP','HOLD','CLOSE','VOID')",
                                             "Status, PackageNumber",
                                             DataViewRowState.CurrentRows);
            // The route code comes from the package dataset rather than the shipment table. It is
            // computed once here, so every package built below shares the same value.
            var routeCode    = SelectRouteCode(shipment);
            // Rows arrive sorted by Status text and then by PackageNumber. For example, a CLOSE
            // package comes before a HOLD one, which comes before OPEN, SHIP and VOID ones.
            foreach (DataRowView eachRow in sortedView)
            {
                // Cells are copied with ToString, so a DBNull cell becomes an empty string. Each
                // rate pair passes both the published and the negotiated amount to ViewablePub and
                // to ViewableNeg, so the viewer decides with both in hand. For example,
                // ShipPubRate "12.5" and an empty ShipNegRate reach it as 12.5 and 0. The two
                // handling charges skip the viewer. CarrierAbbrev, ProductCode and the other
                // shipment-level values are repeated on every package, and ShippedBy/ShippedAt
                // fall back to "N/A" when null.
                var eachPackage = new ShipmentPackage
                                      {
                                          SiteName = siteName,
                                          OrderNumber = orderNumber,
                                          ShipmentNumber = shipmentNumber,
                                          PackageNumber = eachRow["PackageNumber"].ToString(),
                                          TrackingNumber = eachRow["TrackingNumber"].ToString(),
                                          CarrierAbbreviation = shipment.CarrierAbbrev,

                                          // Package info
                                          Status = eachRow["Status"].ToString(),
                                          ActualWeight = FormatAsNumber(eachRow["ActualWeight"]),
                                          ShipWeight = FormatAsNumber(eachRow["ShipWeight"]),
                                          Length = eachRow["Length"].ToString(),
                                          Width = eachRow["Width"].ToString(),
                                          Height = eachRow["Height"].ToString(),
                                          DimWeightFactor = FormatAsNumber(eachRow["DimWeightFactor"]),
                                          FreightClass = eachRow["FreightClass"].ToString(),
                                          OversizeCode = eachRow["OversizeCode"].ToString(),
                                          ActualService = eachRow["ActualService"].ToString(),
                                          ShipPubRate = FormatAsCurrency(viewer.ViewablePub(
                                                                            GetAmount(eachRow["ShipPubRate"]),
                                                                            GetAmount(eachRow["ShipNegRate"]))),
                                          ShipNegRate = FormatAsCurrency(viewer.ViewableNeg(GetAmount(eachRow["ShipPubRate"]),
                                                                                            GetAmount(eachRow["ShipNegRate"]))),
                                          PkgSSPubRate = FormatAsCurrency(viewer.ViewablePub(
                                                                             GetAmount(eachRow["PkgSSPubRate"]),
                                                                             GetAmount(eachRow["PkgSSNegRate"]))),
                                          PkgSSNegRate = FormatAsCurrency(viewer.ViewableNeg(
                                                                             GetAmount(eachRow["PkgSSPubRate"]),
                                                                             GetAmount(eachRow["PkgSSNegRate"]))),
                                          ShipDateTime = FormatAsDate(eachRow["ShipDateTime"]),
                                          DeliveryDateTime = FormatAsDate(eachRow["DeliveryDateTime"]),
                                          CloseDateTime = FormatAsDate(eachRow["CloseDateTime"]),
                                          CloseNumber = eachRow["CloseNumber"].ToString(),
                                          InvoiceNumber = eachRow["InvoiceNumber"].ToString(),
                                          VoidNumber = eachRow["VoidNumber"].ToString(),
                                          ReturnTrackingNumber = eachRow["ReturnTrackingNumber"].ToString(),
                                          Picker = eachRow["Picker"].ToString(),
                                          Packer = eachRow["Packer"].ToString(),
                                          ReferenceP1 = eachRow["ReferenceP1"].ToString(),
                                          ReferenceP2 = eachRow["ReferenceP2"].ToString(),
                                          PackageHandlingCharge = FormatAsCurrency(eachRow["PackageHandlingCharge"]),
                                          AltShipPubRate = FormatAsCurrency(viewer.ViewablePub(
                                                                               GetAmount(eachRow["AltShipPubRate"]),
                                                                               GetAmount(eachRow["AltShipNegRate"]))),
                                          AltShipNegRate = FormatAsCurrency(viewer.ViewableNeg(
                                                                               GetAmount(eachRow["AltShipPubRate"]),
                                                                               GetAmount(eachRow["AltShipNegRate"]))),
                                          AlternateService = eachRow["AlternateService"].ToString(),
                                          WeightUOM = eachRow["WeightUOM"].ToString(),
                                          DimUOM = eachRow["DimUOM"].ToString(),
                                          Shipper = eachRow["Shipper"].ToString(),
                                          DimWeight = FormatAsNumber(eachRow["DimWeight"]),
                                          ProductCode = shipment.ProductCode,
                                          ReferenceS1 = eachRow["ReferenceS1"].ToString(),
                                          ReferenceS2 = eachRow["ReferenceS2"].ToString(),
                                          ReferenceS3 = eachRow["ReferenceS3"].ToString(),
                                          ReferenceS4 = eachRow["ReferenceS4"].ToString(),
                                          RouteCode = routeCode,
                                          ShipmentHandlingCharge = FormatAsCurrency(eachRow["ShipmentHandlingCharge"]),
                                          InternalShipmentNumber = shipment.InternalShipmentNumber,
                                          NonOrderShipment = shipment.NonOrderShipment.ToString(),
                                          ShippedBy = shipment.ShippedByUser ?? "N/A",
                                          ShippedAt = shipment.ShippedAtWorkstation ?? "N/A",
                                          ShipmentTimezone = shipment.ShipmentTimezone
                                      };
                shipmentRates.Add(eachPackage);
            }

            // Holds one entry per filtered row, in the same order as the view.
            return shipmentRates;
        }

        /// <summary>
        /// Parses the cell's text with the current culture and returns 0 when parsing fails. A
        /// DBNull or non-numeric cell therefore reads as a zero amount. The value must be non-null,
        /// since ToString is called on it.
        /// </summary>
        private static decimal GetAmount(object value)
        {
            decimal parsedAmount;
            if (decimal.TryParse(value.ToString(), out parsedAmount))
            {
                return parsedAmount;
            }
            else
            {
                return Decimal.Zero;
            }
        }

        /// <summary>
        /// The "C" format uses the current culture's currency symbol and decimals; under en-US,
        /// 1234.5 becomes "$1,234.50". Text that does not parse is shown as a zero amount rather
        /// than left blank.
        /// </summary>
        private static string FormatAsCurrency(object value)
        {
            decimal amount;
            return (decimal.TryParse(value.ToString(), out amount)
                        ? amount.ToString("C")
                        : Decimal.Zero.ToString("C"));
        }

        /// <summary>
        /// The pattern groups thousands and keeps two to six decimals. For example, 1234.5 gives
        /// "1,234.50", 0.1234567 rounds to "0.123457", and unparsable text gives "0.00". Separators
        /// follow the current culture.
        /// </summary>
        private static string FormatAsNumber(object value)
        {
            decimal amount;
            return (decimal.TryParse(value.ToString(), out amount)
                        ? string.Format("{0:#,##0.00####}", amount)
                        : string.Format("{0:#,##0.00####}", Decimal.Zero));
        }

        /// <summary>
        /// Re-parses the cell's text and joins the culture's short date and short time with one
        /// space. A DBNull or unparsable value yields an empty string instead of a default date.
        /// </summary>
        private static string FormatAsDate(object value)
        {
            DateTime dateTime;
            return (DateTime.TryParse(value.ToString(), out dateTime)
                        ? string.Format("{0} {1}", dateTime.ToShortDateString(), dateTime.ToShortTimeString())
                        : string.Empty);
        }

        /// <summary>
        /// Returns an empty string when the dataset or its package table is missing or has no rows.
        /// Otherwise it returns the RouteCode of the first row, in table order, whose Status is
        /// SHIP or CLOSE and whose RouteCode is not null. When no row matches, FirstOrDefault gives
        /// null, so callers can receive either "" or null.
        /// </summary>
        private static string SelectRouteCode(dsBaseClass dsBase)
        {
            return dsBase == null 
                       || dsBase.PackageDataSet == null
                       || dsBase.PackageDataSet.PackageTable == null
                       || dsBase.PackageDataSet.PackageTable.Rows.Count == 0
                       ? string.Empty
                       : dsBase.PackageDataSet.PackageTable.AsEnumerable().Where(x => (x.Status == "SHIP" || x.Status == "CLOSE") && !x.IsRouteCodeNull()).Select(x => x.RouteCode).FirstOrDefault();
        }
    }

    /// <summary>
    /// Flat record of display text: rates, weights and dates arrive already formatted as strings.
    /// Any arithmetic on them needs parsing first, and the result depends on the culture that
    /// formatted them.
    /// </summary>
    public class ShipmentPackage
    {
        // Primary keys
        public string SiteName { get; set; }
        public string OrderNumber { get; set; }
        public string ShipmentNumber { get; set; }
        public string PackageNumber { get; set; }
        public string TrackingNumber { get; set; }
        public string ActualWeight { get; set; }
        public string ShipWeight { get; set; }
        public string Length { get; set; }
        public string Width { get; set; }
        public string Height { get; set; }
        public string ActualService { get; set; }
        public string ShipPubRate { get; set; }
        public string ShipNegRate { get; set; }
        public string PkgSSPubRate { get; set; }
        public string PkgSSNegRate { get; set; }
        public string PackageHandlingCharge { get; set; }
        public string Status { get; set; }
        public string DimWeightFactor { get; set; }
        public string FreightClass { get; set; }
        public string OversizeCode { get; set; }
        public string ShipDateTime { get; set; }
        public string DeliveryDateTime { get; set; }
        public string CloseDateTime { get; set; }
        public string CloseNumber { get; set; }
        public string InvoiceNumber { get; set; }
        public string VoidNumber { get; set; }
        public string ReturnTrackingNumber { get; set; }
        public string Picker { get; set; }
        public string Packer { get; set; }
        public string ReferenceP1 { get; set; }
        public string ReferenceP2 { get; set; }
        public string WeightUOM { get; set; }
        public string DimUOM { get; set; }
        public string Shipper { get; set; }
        public string DimWeight { get; set; }
        public string AltShipPubRate { get; set; }
        public string AltShipNegRate { get; set; }
        public string AlternateService { get; set; }

        /// <summary>
        /// Computed from the three dimension strings, e.g. "10 x 8 x 4". When the dimensions are
        /// empty it reads " x  x ".
        /// </summary>
        public string LengthWidthHeight
        {
            get { return string.Format("{0} x {1} x {2}", Length, Width, Height); }
        }

        public string ProductCode { get; set; }
        public string ReferenceS1 { get; set; }
        public string ReferenceS2 { get; set; }
        public string ReferenceS3 { get; set; }
        public string ReferenceS4 { get; set; }
        public string RouteCode { get; set; }
        public string ShipmentHandlingCharge { get; set; }
        public string InternalShipmentNumber { get; set; }
        public string NonOrderShipment { get; set; }
        /// <summary>
        /// Set to "N/A" by the finder when the shipment has no user.
        /// </summary>
        public string ShippedBy { get; set; }
        /// <summary>
        /// Set to "N/A" by the finder when the shipment has no workstation.
        /// </summary>
        public string ShippedAt { get; set; }
        public string CarrierAbbreviation { get; set; }
        public string ShipmentTimezone { get; set; }
    }
}
