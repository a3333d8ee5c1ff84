/*
 * Collects the special services of one shipment from two History queries, one shipment-level and
 * one package-level. Each row is flattened into a ShipmentSpecialService with a display name,
 * viewer-filtered charges and an ordered list of labelled parameters. Shipment-level rows are
 * sorted by name and all numbered package "1". Package-level rows are limited to SHIP and CLOSE
 * statuses and keep their own package number. Names can be swapped for carrier compliance
 * descriptions, and the result lists shipment-level entries before package-level ones.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using WeltaZo.Web.Components;
using WeltaZo.Web.Core;
using WeltaZo.Web.HistoryPages;
using History=WeltaZo.Web.Core.History;

namespace WeltaZo.Web
{
    /// <summary>
    /// Holds only static members; the only state is the shared History instance.
    /// </summary>
    public sealed class ShipmentSpecialServiceFinder
    {
        /// <summary>
        /// Created once when the type initializes and shared by every call to Get in the process.
        /// </summary>
        private static History history = new WeltaZo.Web.Core.History();

        /// <summary>
        /// Passes a null user group to the RateViewer; everything else is the four-argument
        /// overload.
        /// </summary>
        public static List<ShipmentSpecialService> Get(string siteName,
                                                       string orderNumber,
                                                       string shipmentNumber)
        {
            return Get(siteName, orderNumber, shipmentNumber, null);
        }

        /// <summary>
        /// Throws ArgumentNullException when siteName or orderNumber is null or empty. A dataset
        /// that is null, has no tables or has no rows simply skips its section, so the result can
        /// be empty.
        /// </summary>
        public static List<ShipmentSpecialService> Get(string siteName,
                                                       string orderNumber,
                                                       string shipmentNumber,
                                                       string userGroup)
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

            // Create the Rate Viewer
            var viewer = new RateViewer(userGroup);

            // One list gathers both sections, so shipment-scope entries always precede
            // package-scope entries.
            var shipmentServices = new List<ShipmentSpecialService>();

            // Shipment special services
            DataSet ds = history.ShipmentSpecialServices(siteName, orderNumber, shipmentNumber);
            // Each of the three nested checks must pass before the first table is read.
            if (ds != null)
            {
                if (ds.Tables.Count > 0)
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        // Sort the services by name
                        var sortedView = new DataView(ds.Tables[0],
                                                      string.Empty,
                                                      "SpecialServiceName ASC",
                                                      DataViewRowState.CurrentRows);
                        // The view has no row filter and is sorted by SpecialServiceName
                        // ascending, so every current row is listed alphabetically.
                        foreach (DataRowView eachRow in sortedView)
                        {
                            // Shipment-level services get the fixed package number "1", so their
                            // label reads "Package #1". Charges go through the viewer the same way
                            // as in the package finder, with unparsable amounts taken as 0.
                            var eachService = new ShipmentSpecialService
                                                  {
                                                      Scope = SpecialServiceScope.Shipment,
                                                      Name = FormatSpecialServiceName(eachRow["CarrierAbbreviation"].ToString(), eachRow["SpecialServiceName"].ToString()),
                                                      PackageNumber = "1",
                                                      PubCharge =
                                                          FormatAsCurrency(
                                                              viewer.ViewablePub(GetAmount(eachRow["PubCharge"]),
                                                                                 GetAmount(eachRow["NegCharge"]))),
                                                      NegCharge =
                                                          FormatAsCurrency(
                                                              viewer.ViewableNeg(GetAmount(eachRow["PubCharge"]),
                                                                                 GetAmount(eachRow["NegCharge"])))
                                                  };

                            // Build the parameters
                            var parms = new List<SpecialServiceParameter>();

                            // Parameters are added in a fixed order (Type, Amount, Value1 to
                            // Value3), each only when its column is non-empty. For Type, the
                            // SSTypeDesc text becomes the label when present, otherwise the
                            // literal "Type".
                            if (eachRow["Type"].ToString().Length > 0)
                            {
                                if (eachRow["SSTypeDesc"].ToString().Length > 0)
                                {
                                    parms.Add(new SpecialServiceParameter(eachRow["SSTypeDesc"].ToString(), eachRow["Type"].ToString()));
                                }
                                else
                                {
                                    parms.Add(new SpecialServiceParameter("Type", eachRow["Type"].ToString()));
                                }
                            }

                            if (eachRow["SSAmountDesc"].ToString().Length > 0)
                            {
                                // The third argument makes the comparison case-insensitive, so
                                // "amount" or "AMOUNT" also match. A matching descriptor gets the
                                // label "Amount" and a currency value (under en-US, "25" gives
                                // "$25.00"). Any other descriptor keeps its own label and the raw
                                // amount text.
                                if (string.Compare(eachRow["SSAmountDesc"].ToString(), "Amount", true) == 0)
                                {
                                    parms.Add(new SpecialServiceParameter("Amount", FormatAsCurrency(eachRow["Amount"].ToString())));
                                }
                                else
                                {
                                    parms.Add(new SpecialServiceParameter(eachRow["SSAmountDesc"].ToString(), eachRow["Amount"].ToString()));
                                }
                            }

                            // Value slots are keyed on their descriptor column, so a described
                            // slot with an empty value still appears with an empty value.
                            if (eachRow["SSValue1Desc"].ToString().Length > 0)
                            {
                                parms.Add(new SpecialServiceParameter(eachRow["SSValue1Desc"].ToString(), eachRow["Value1"].ToString()));
                            }

                            if (eachRow["SSValue2Desc"].ToString().Length > 0)
                            {
                                parms.Add(new SpecialServiceParameter(eachRow["SSValue2Desc"].ToString(), eachRow["Value2"].ToString()));
                            }

                            if (eachRow["SSValue3Desc"].ToString().Length > 0)
                            {
                                parms.Add(new SpecialServiceParameter(eachRow["SSValue3Desc"].ToString(), eachRow["Value3"].ToString()));
                            }

                            eachService.Parameters = parms;

                            shipmentServices.Add(eachService);
                        }
                    }
                }
            }

            // Package special services
            DataSet ds2 = history.PackageSpecialServices(siteName, orderNumber, shipmentNumber);
            // Same three-level guard as the shipment section.
            if (ds2 != null)
            {
                if (ds2.Tables.Count > 0)
                {
                    if (ds2.Tables[0].Rows.Count > 0)
                    {
                        // Filter the packages by status
                        var sortedView = new DataView(ds2.Tables[0],
                                                      "Status in ('SHIP','CLOSE')",
                                                      string.Empty,
                                                      DataViewRowState.CurrentRows);
                        // Only rows with status SHIP or CLOSE are kept, with no sort string, so
                        // they follow the table's order.
                        foreach (DataRowView eachRow in sortedView)
                        {
                            // The package number comes from the row, so each package's services
                            // are labelled with its own number.
                            var eachService = new ShipmentSpecialService
                                                  {
                                                      Scope = SpecialServiceScope.Package,
                                                      Name = FormatSpecialServiceName(eachRow["CarrierAbbreviation"].ToString(), eachRow["SpecialServiceName"].ToString()),
                                                      PackageNumber = eachRow["PackageNumber"].ToString(),
                                                      PubCharge =
                                                          FormatAsCurrency(
                                                              viewer.ViewablePub(GetAmount(eachRow["PubCharge"]),
                                                                                 GetAmount(eachRow["NegCharge"]))),
                                                      NegCharge =
                                                          FormatAsCurrency(
                                                              viewer.ViewableNeg(GetAmount(eachRow["PubCharge"]),
                                                                                 GetAmount(eachRow["NegCharge"])))
                                                  };
                            // Build the parameters
                            var parms = new List<SpecialServiceParameter>();

                            // Unlike the shipment section, the label here is always "Type";
                            // SSTypeDesc is not read.
                            if (eachRow["Type"].ToString().Length > 0)
                            {
                                parms.Add(new SpecialServiceParameter("Type", eachRow["Type"].ToString()));
                            }

                            if (eachRow["SSAmountDesc"].ToString().Length > 0)
                            {
                                if (string.Compare(eachRow["SSAmountDesc"].ToString(), "Amount", true) == 0)
                                {
                                    parms.Add(new SpecialServiceParameter("Amount", FormatAsCurrency(eachRow["Amount"].ToString())));
                                }
                                else
                                {
                                    parms.Add(new SpecialServiceParameter(eachRow["SSAmountDesc"].ToString(), eachRow["Amount"].ToString()));
                                }
                            }

                            if (eachRow["SSValue1Desc"].ToString().Length > 0)
                            {
                                parms.Add(new SpecialServiceParameter(eachRow["SSValue1Desc"].ToString(), eachRow["Value1"].ToString()));
                            }

                            if (eachRow["SSValue2Desc"].ToString().Length > 0)
                            {
                                parms.Add(new SpecialServiceParameter(eachRow["SSValue2Desc"].ToString(), eachRow["Value2"].ToString()));
                            }

                            if (eachRow["SSValue3Desc"].ToString().Length > 0)
                            {
                                parms.Add(new SpecialServiceParameter(eachRow["SSValue3Desc"].ToString(), eachRow["Value3"].ToString()));
                            }

                            eachService.Parameters = parms;

                            shipmentServices.Add(eachService);
                        }
                    }
                }
            }
            // Holds shipment-level services followed by package-level services.
            return shipmentServices;
        }

        // Format the special service name using carrier-specific descriptions if configured
        private static string FormatSpecialServiceName(string carrierAbbreviation, string specialServiceName)
        {
            // With no carrier, the name is returned unchanged, and a null name becomes an empty
            // string.
            if (string.IsNullOrEmpty(carrierAbbreviation))
            {
                return specialServiceName ?? string.Empty;
            }

            // With a carrier but no name, no description lookup is tried.
            if (string.IsNullOrEmpty(specialServiceName))
            {
                return string.Empty;
            }

            // Check for FedEx compliance descriptions
            if (carrierAbbreviation.Equals("FDX") && 
                CompliantServiceDescriptions.IsComplianceEnabled("FDX"))
            {
                // Reached only for an exact, case-sensitive "FDX" with compliance enabled for that
                // carrier; the returned description replaces the raw name.
                return FdxCompliantSpecialServiceDescriptions.GetDescription(specialServiceName);
            }

            // Check for DALSALOR compliance descriptions
            if (carrierAbbreviation.Equals("DALSALOR") && 
                CompliantServiceDescriptions.IsComplianceEnabled("DALSALOR"))
            {
                // Same rule for "DALSALOR": an exact match plus enabled compliance is needed
                // before the lookup.
                return DalsalorCompliantSpecialServiceDescriptions.GetDescription(specialServiceName);
            }

            // Other carriers, or carriers whose compliance is off, keep the raw name.
            return specialServiceName;
        }

        /// <summary>
        /// Reads the cell's text with the current culture and returns 0 when it does not parse. The
        /// value must be non-null.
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
        /// Also receives strings: for the Amount parameter, unparsable text is shown as a zero
        /// currency amount.
        /// </summary>
        private static string FormatAsCurrency(object value)
        {
            decimal amount;
            return (decimal.TryParse(value.ToString(), out amount)
                        ? amount.ToString("C")
                        : Decimal.Zero.ToString("C"));
        }
    }

    /// <summary>
    /// Display record for one special service, with charges already formatted as text.
    /// </summary>
    public class ShipmentSpecialService
    {
        public string Name { get; set; }
        public SpecialServiceScope Scope { get; set; }
        public string PackageNumber { get; set; }
        public string PubCharge { get; set; }
        public string NegCharge { get; set; }
        /// <summary>
        /// Labelled values in the order the finder adds them: Type, Amount, Value1, Value2, Value3,
        /// each present only when its column was filled.
        /// </summary>
        public List<SpecialServiceParameter> Parameters { get; set; }

        /// <summary>
        /// For example "Package #3". Shipment-scope services always read "Package #1".
        /// </summary>
        public string PackageNumberLabel
        {
            get { return string.Format("{0} #{1}", "Package", PackageNumber); }
        }
    }

    /// <summary>
    /// Immutable label/value pair; both are stored exactly as given, without checks.
    /// </summary>
    public class SpecialServiceParameter
    {
        private readonly string name;
        private readonly string value;

        public SpecialServiceParameter(string name, string value)
        {
            this.name = name;
            this.value = value;
        }

        public string Name
        {
            get { return name; }
        }

        public string Value
        {
            get { return value; }
        }
    }
}
