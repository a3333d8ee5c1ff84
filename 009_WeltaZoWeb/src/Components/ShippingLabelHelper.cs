/*
 * Produces and dispatches carrier shipping labels for an ASP.NET Web Forms page. Print picks an
 * extended label prefix, runs the label plugin hooks and routes the job to a file, a browser
 * window, a server-side printer or a client script. FetchLabel returns gzip-compressed,
 * base64-encoded label data for an already shipped package and substitutes a ZPL error label when
 * that fails. Both paths ask IsPrintShipmentLabels whether the carrier wants one label for the
 * whole shipment; that label is requested as package "0" and held back until every package has
 * shipped. The page, the reprint flag and the TelmeLin mode read from session are the state they
 * share.
 */
using System;
using System.Data;
using WeltaZo.Web.Core;
using WeltaZo.Web.Core.Engine.PeripheralObjects;
using Drawing = System.Drawing;
using WeltaZo.Plugins.dsBaseClass;
using System.Linq;
using System.Web;
using System.Text;
using WeltaZo.Web.ExtendedLabels;
using BAL.Customizations.LabelProcess;
using WeltaZo.Plugins;

namespace WeltaZo.Web.Components
{
    public class ShippingLabelHelper
    {
        /// <summary>
        /// Read once from session in the constructor; the value 2 selects the TelmeLin scripts, and
        /// any other value selects the PrintLabel scripts.
        /// </summary>
        private readonly int TelmeLinMode;

        private readonly System.Web.UI.Page page;
        private readonly bool isReprintRequest;

        /// <summary>
        /// Treats the request as a first print, not a reprint.
        /// </summary>
        public ShippingLabelHelper(System.Web.UI.Page page)
            : this(page, false)
        {
        }

        /// <summary>
        /// The plugin is taken from AppHelper when the helper is built, and its hooks wrap each
        /// Print call.
        /// </summary>
        readonly ILabelPlugin labelPlugin = AppHelper.LabelPlugin;
        readonly dsPeripherals peripherals = new dsPeripherals();

        public ShippingLabelHelper(System.Web.UI.Page page, bool isReprintRequest)
        {
            this.page = page;
            this.isReprintRequest = isReprintRequest;
            // A missing or non-int session value yields 0; only mode 2 routes printing through the
            // TelmeLin script calls.
            TelmeLinMode = page.Session["CliMgrMode"] as int? ?? default(int);
        }

        /// <summary>
        /// Returns the normal label data, or null when a shipment label is still waiting on
        /// unshipped packages, or an empty string when no label bytes exist. Any exception switches
        /// to the error lookup, which returns null when it reports no error text.
        /// </summary>
        public string FetchLabel(string siteName, string orderNumber, string shipmentNumber, int packageNumber)
        {
            try
            {
                // Nulls become empty strings for the lookup only; the error path below still
                // receives the original values.
                var dsBase = new History().GetShippedPackage(siteName ?? string.Empty, orderNumber ?? string.Empty, shipmentNumber ?? string.Empty, packageNumber);
                AddExtendedLabel(dsBase);
                return FetchShippingLabel(dsBase);
            }
            catch
            {
                var errors = CheckLabelError(siteName, orderNumber, shipmentNumber, packageNumber.ToString());
                if (string.IsNullOrEmpty(errors)) return null;
                // The error label always uses the Zebra 200 dpi ZPL layout and is returned as
                // base64 of its gzip output, the same outer form that TelmeLinGetLabelContent
                // returns.
                return Convert.ToBase64String(Gzip.CompressString(new ErrorLabel("Zebra200dpi").GetLabel(new LabelDataRequest { OrderNumber = orderNumber, PackageNumber = packageNumber.ToString(), ShipmentNumber = shipmentNumber, SiteName = siteName }, errors)));
            }
        }

        /// <summary>
        /// Extended label selection runs first so the plugin sees the final CustomPrefix. When
        /// SuppressCarrierLabel is set after Before_PrintLabel, nothing prints and After_PrintLabel
        /// is skipped.
        /// </summary>
        public void Print(dsBaseClass dsBase)
        {
            AddExtendedLabel(dsBase);
            labelPlugin.Before_PrintLabel(dsBase);
            if (dsBase.SuppressCarrierLabel)
            {
                return;
            }
            PrintShippingLabel(dsBase);
            labelPlugin.After_PrintLabel(dsBase);
        }

        public static string CheckLabelError(string siteNmae, string orderNumber, string shipmentNumber, string packageNumber)
        {
            return new WeltaZo.Web.Core.Shipping().CheckLabelError(siteNmae, orderNumber, shipmentNumber, packageNumber);
        }

        /// <summary>
        /// Evaluate Extended Labels rules and select matching label.
        /// </summary>
        /// <remarks>May set DsBase.CustomPrefix to an empty string.</remarks>
        /// <param name="dsBase"></param>
        private void AddExtendedLabel(dsBaseClass dsBase)
        {
            var labels = ExtendedLabelHelper.GetEnabledLabels(dsBase.SiteName);
            if (labels != null && labels.Count > 0)
            {
                //  workstation SHIPLABELPREFIX overrules
                var workstationLabel = dsBase.CustomPrefix;
                if (!string.IsNullOrEmpty(workstationLabel))
                {
                    // The workstation prefix is kept only if it names an enabled label, compared
                    // case-insensitively. An unknown prefix is replaced by the evaluated label or
                    // cleared.
                    if (labels.Any(x => string.Compare(x.Name, workstationLabel, true) == 0))
                    {
                        //  correct workstation extended label specified
                        return;
                    }
                }

                var label = ExtendedLabelEvaluator.GetLabel(labels, dsBase);
                if (label != null)
                {
                    dsBase.CustomPrefix = label.Name;
                    return;
                }
            }
            // Reached when the site has no enabled labels or no rule matches, so even a
            // workstation prefix is cleared in those cases.
            dsBase.CustomPrefix = string.Empty;
        }

        private string FetchShippingLabel(dsBaseClass dsBase)
        {
            var isPrintShipmentLabels = IsPrintShipmentLabels(dsBase);
            // Shipment-level labels exist only once every package has shipped, so earlier packages
            // get null.
            if (isPrintShipmentLabels && !dsBase.AllPackagesShipped) return null;

            // A reprint after the shipment is complete asks for the single package. For example,
            // package 2 of a three-package FDX shipment to Canada is requested as "2" rather than
            // "0".
            if (isReprintRequest && dsBase.AllPackagesShipped)
                isPrintShipmentLabels = false;
            var packageNumber = isPrintShipmentLabels
                ? "0"
                : dsBase.CurrentPackage.ToString();
            // Always renders for the fixed ZPL200dpi printer type, whatever printer the
            // workstation has.
            var printerName = "ZPL200dpi";
            return TelmeLinGetLabelContent(dsBase.SiteName, dsBase.WorkstationName, dsBase.OrderNumber, dsBase.ShipmentNumber,
                packageNumber, printerName, dsBase.CustomPrefix, dsBase.CustomSuffix);
        }

        /// <summary>
        /// Tries the outputs in a fixed order and stops at the first that applies: print to file, a
        /// Pdf or Png window, server-side printing, then a browser script. Nothing happens when the
        /// workstation has no label printer added.
        /// </summary>
        void PrintShippingLabel(dsBaseClass dsBase)
        {
            var isPrintShipmentLabels = IsPrintShipmentLabels(dsBase);
            if (isPrintShipmentLabels && !dsBase.AllPackagesShipped) return;

            if (isReprintRequest && dsBase.AllPackagesShipped)
                isPrintShipmentLabels = false;
            var printer = WorkstationPeripheralHelper.GetLabelPrinter(dsBase.SiteName, dsBase.WorkstationName);
            if (printer.PeripheralAdded)
            {
                var packageNumber = isPrintShipmentLabels
                    ? "0"
                    : dsBase.CurrentPackage.ToString();
                if (dsBase.LabelPrintToFile)
                {
                    peripherals.PrintLabelToFile(dsBase.SiteName, dsBase.WorkstationName, dsBase.OrderNumber, dsBase.ShipmentNumber,
                            packageNumber, printer.PeripheralName, printer.Port, dsBase.CustomPrefix, dsBase.CustomSuffix,
                            AppHelper.GetDocTabState(dsBase.WorkstationName));
                    return;
                }
                if (printer.PeripheralName.Equals("Pdf", StringComparison.InvariantCultureIgnoreCase) ||
                    printer.PeripheralName.Equals("Png", StringComparison.InvariantCultureIgnoreCase))
                {
                    // Every query value is URL-encoded, and the script opens that URL in a new
                    // browser window.
                    string href = string.Format("{0}?sitename={1}&ordernumber={2}&shipmentnumber={3}&packagenumber={4}&peripheralname={5}", 
                        EndPointUrl,
                        UriDataEncode(dsBase.SiteName), UriDataEncode(dsBase.OrderNumber),
                        UriDataEncode(dsBase.ShipmentNumber), UriDataEncode(packageNumber), UriDataEncode(printer.PeripheralName));
                    string script =
                        string.Format("<script language='JavaScript'>window.open('{0}','','');</script>", href);

                    // ClientScriptManager registers a given type and key only once per page, so
                    // putting the package number in the key lets several packages each add a
                    // script.
                    string scriptKey = @"showlabel" + packageNumber;
                    page.ClientScript.RegisterClientScriptBlock(typeof(System.Web.UI.Page), scriptKey, script, false);

                    return;
                }

                // Server-side printing is used only when the PrintLabelsFromServer setting matches
                // bool.TrueString; otherwise the label goes through a browser script.
                if (SettingsHelper.ApplicationSettingEquals("PrintLabelsFromServer", bool.TrueString))
                {
                    peripherals.PrintLabelToPrinter(dsBase.SiteName, dsBase.WorkstationName,
                        dsBase.OrderNumber, dsBase.ShipmentNumber, packageNumber, printer.PeripheralName, printer.Port,
                        dsBase.CustomPrefix, dsBase.CustomSuffix, AppHelper.GetDocTabState(dsBase.WorkstationName), dsBase.LabelQuantity);
                    return;
                }

                // Packages of an unfinished shipment with a duplicate box count above one use the
                // non-final script functions. Every other case falls through to the Final variants
                // below.
                if (!dsBase.AllPackagesShipped && dsBase.DuplicateBoxCount > 1)
                {
                    if (TelmeLinMode == 2)
                    {
                        // The label arrives gzip-compressed and base64-encoded, and the "gzip/zpl"
                        // argument names that format for the script.
                        var data = TelmeLinGetLabelContent(dsBase.SiteName, dsBase.WorkstationName,
                            dsBase.OrderNumber, dsBase.ShipmentNumber, packageNumber, printer.PeripheralName, dsBase.CustomPrefix, dsBase.CustomSuffix);
                        string jsScript = string.Format("TelmeLinPrintLabel('{0}','{1}','{2}','{3}');",
                            UriDataEncode(printer.Port), data, dsBase.LabelQuantity, "gzip/zpl");

                        string jsScriptKey = @"TelmeLinPrintLabel" + packageNumber;
                        // Empty data means no label bytes, so no script is registered.
                        if (!string.IsNullOrEmpty(data))
                            page.ClientScript.RegisterStartupScript(typeof(System.Web.UI.Page), jsScriptKey,
                            "$(document).ready(function() { " + jsScript + ";});", true);
                    }
                    else
                    {
                        // Takes eleven arguments: the endpoint, then the URL-encoded workstation,
                        // port, printer, site, order, shipment, package, prefix and suffix, and
                        // finally the unencoded label quantity.
                        string jsScript = string.Format("PrintLabel('{0}','{1}','{2}','{3}','{4}','{5}','{6}','{7}','{8}','{9}','{10}');",
                            EndPointUrl,
                            UriDataEncode(dsBase.WorkstationName), UriDataEncode(printer.Port), UriDataEncode(printer.PeripheralName),
                            UriDataEncode(dsBase.SiteName), UriDataEncode(dsBase.OrderNumber), UriDataEncode(dsBase.ShipmentNumber),
                            UriDataEncode(packageNumber), UriDataEncode(dsBase.CustomPrefix), UriDataEncode(dsBase.CustomSuffix), dsBase.LabelQuantity);
                        string jsScriptKey = @"DoPrintLabel" + packageNumber;
                        page.ClientScript.RegisterClientScriptBlock(typeof(System.Web.UI.Page), jsScriptKey,
                            "$(document).ready(function() { " + jsScript + ";});", true);
                    }
                    return;
                }
                // Makes the same split as above between TelmeLin mode 2 and the PrintLabel script,
                // but uses the Final functions and keys.
                if (TelmeLinMode == 2)
                {
                    string zplData = TelmeLinGetLabelContent(dsBase.SiteName, dsBase.WorkstationName,
                        dsBase.OrderNumber, dsBase.ShipmentNumber, packageNumber, printer.PeripheralName, dsBase.CustomPrefix, dsBase.CustomSuffix);
                    string jsScript = string.Format("TelmeLinPrintLabelFinal('{0}','{1}','{2}','{3}');",
                        UriDataEncode(printer.Port), zplData, dsBase.LabelQuantity, "gzip/zpl");

                    string jsScriptKey = @"TelmeLinPrintLabelFinal" + packageNumber;
                    if (!string.IsNullOrEmpty(zplData))
                        page.ClientScript.RegisterStartupScript(typeof(System.Web.UI.Page), jsScriptKey,
                        "$(document).ready(function() { " + jsScript + ";});", true);
                }
                else
                {
                    string jsScript = string.Format("PrintLabelFinal('{0}','{1}','{2}','{3}','{4}','{5}','{6}','{7}','{8}','{9}','{10}');",
                        EndPointUrl,
                        UriDataEncode(dsBase.WorkstationName), UriDataEncode(printer.Port), UriDataEncode(printer.PeripheralName),
                        UriDataEncode(dsBase.SiteName), UriDataEncode(dsBase.OrderNumber), UriDataEncode(dsBase.ShipmentNumber),
                        UriDataEncode(packageNumber), UriDataEncode(dsBase.CustomPrefix), UriDataEncode(dsBase.CustomSuffix), dsBase.LabelQuantity);
                    string jsScriptKey = @"DoPrintLabel" + packageNumber;
                    page.ClientScript.RegisterClientScriptBlock(typeof(System.Web.UI.Page), jsScriptKey,
                        "$(document).ready(function() { " + jsScript + ";});", true);
                }
            }
        }

        /// <summary>
        /// A package number of "0" or empty asks the print engine for every label of the shipment;
        /// any other value asks for that single package. The bytes are gzip-compressed and then
        /// base64-encoded, and a missing label or zero bytes yields an empty string, which callers
        /// treat as nothing to print.
        /// </summary>
        string TelmeLinGetLabelContent(string siteName, string workstationName, string orderNumber, string shipmentNumber, string packageNumber, string printerPeripheralName, string customPrefix, string customSuffix)
        {
            var engine = new PrintEngine();
            ShippingLabel label = null;
            if (string.IsNullOrEmpty(packageNumber) || packageNumber.Equals("0"))
            {
                label = engine.GetAllLabelInfo(siteName, workstationName,
                    orderNumber, shipmentNumber, printerPeripheralName, string.Empty, customPrefix, customSuffix,
                    AppHelper.GetDocTabState(workstationName)
                );
            }
            else
            {
                label = engine.GetLabelInfo(siteName, workstationName,
                    orderNumber, shipmentNumber, packageNumber, printerPeripheralName, string.Empty, customPrefix, customSuffix,
                    AppHelper.GetDocTabState(workstationName)
                );
            }

            if (label == null || label.GetBytes().Length == 0)
            {
                return string.Empty;
            }
            return Convert.ToBase64String(Gzip.Compress(label.GetBytes()));
        }

        /// <summary>
        /// base64Content holds raw label bytes. The server and TelmeLin paths decode it first, so
        /// it must be valid base64 there. The browser path passes REPORT_LABEL in the site-name
        /// slot and the content in the order-number slot, with a quantity of 1.
        /// </summary>
        public void PrintReportLabel(string siteName, string workstationName, string base64Content)
        {
            var printer = WorkstationPeripheralHelper.GetLabelPrinter(siteName, workstationName);
            if (printer.PeripheralAdded)
            {
                if (SettingsHelper.ApplicationSettingEquals("PrintLabelsFromServer", bool.TrueString))
                {
                    peripherals.PrintLabelToPrinter(printer.PeripheralName, printer.Port, Convert.FromBase64String(base64Content));
                    return;
                }

                if (TelmeLinMode == 2)
                {
                    // Decodes, gzip-compresses and re-encodes the content so the script receives
                    // the same gzip/zpl form as shipping labels.
                    string zplData = Convert.ToBase64String(Gzip.Compress(Convert.FromBase64String(base64Content)));
                    string jsScript = string.Format("TelmeLinPrintLabel('{0}','{1}','{2}','{3}');",
                            UriDataEncode(printer.Port), zplData, 1, "gzip/zpl");

                    // A fixed key means only one report label script registers per page.
                    string jsScriptKey = @"TelmeLinPrintReport";
                    if (!string.IsNullOrEmpty(base64Content))
                        page.ClientScript.RegisterClientScriptBlock(typeof(System.Web.UI.Page), jsScriptKey,
                        "$(document).ready(function() { " + jsScript + ";});", true);
                }
                else
                {
                    string jsScript = string.Format("PrintLabel('{0}','{1}','{2}','{3}','{4}','{5}','{6}','{7}','{8}','{9}','{10}');",
                            EndPointUrl,
                            UriDataEncode(workstationName), UriDataEncode(printer.Port), UriDataEncode(printer.PeripheralName),
                            UriDataEncode("REPORT_LABEL"),
                        UriDataEncode(base64Content), string.Empty, string.Empty, string.Empty, string.Empty, 1);
                    page.ClientScript.RegisterClientScriptBlock(typeof(System.Web.UI.Page), @"DoPrintLabel",
                        "$(document).ready(function() { " + jsScript + ";});", true);
                }
            }
        }

        /// <summary>
        /// Built from the current request's scheme, host and port, with the port always written
        /// out, plus the application's virtual path and GetLabelData.aspx.
        /// </summary>
        public string EndPointUrl
        {
            get
            {
                var url = $"{page.Request.Url.Scheme}://{page.Request.Url.Host}:{page.Request.Url.Port}/{HttpRuntime.AppDomainAppVirtualPath}/GetLabelData.aspx";
                return url;
            }
        }

        /// <summary>
        /// Used both for query values and for arguments placed inside quoted JavaScript strings.
        /// </summary>
        public string UriDataEncode(string value)
        {
            return System.Web.Security.AntiXss.AntiXssEncoder.UrlEncode(value);
        }

        /// <summary>
        /// Decides whether the carrier needs one label for the whole shipment instead of one per
        /// package; a missing carrier or country means per package. UHS, RSD, DEL, DLV, FSD and FXF
        /// always qualify, DHL DHLIW and DHLIWDOC qualify only until all packages ship, and FedEx
        /// follows the rules below.
        /// </summary>
        static bool IsPrintShipmentLabels(dsBaseClass dsBase)
        {
            if (string.IsNullOrEmpty(dsBase.CarrierAbbrev)) return false;
            if (string.IsNullOrEmpty(dsBase.ShipToCountry)) return false;
           
            if (dsBase.CarrierAbbrev.Equals("DHL", StringComparison.InvariantCultureIgnoreCase))
            {
                // These service codes are compared case-sensitively, unlike the carrier.
                if (dsBase.ActualService.Equals("DHLIW") || dsBase.ActualService.Equals("DHLIWDOC"))
                {
                    return (dsBase.AllPackagesShipped) ? false : true;                    
                }               

            }
            if (dsBase.CarrierAbbrev.Equals("UHS", StringComparison.InvariantCultureIgnoreCase)) return true;
            if (dsBase.CarrierAbbrev.Equals("RSD", StringComparison.InvariantCultureIgnoreCase)) return true;
            if (dsBase.CarrierAbbrev.Equals("DEL", StringComparison.InvariantCultureIgnoreCase)) return true;
            if (dsBase.CarrierAbbrev.Equals("DLV", StringComparison.InvariantCultureIgnoreCase)) return true;
            if (dsBase.CarrierAbbrev.Equals("FSD", StringComparison.InvariantCultureIgnoreCase)) return true;
            if (dsBase.CarrierAbbrev.Equals("FXF", StringComparison.InvariantCultureIgnoreCase)) return true;

            // The FDX rules are tried in order, so dangerous goods or a ShipToCountry other than
            // "United States" with several packages return true before the ground-service rules
            // can consult the site setting. For example, FDX to "Canada" with 3 packages is true.
            if (dsBase.CarrierAbbrev.Equals("FDX", StringComparison.InvariantCultureIgnoreCase) && HasDangerousGoods(dsBase)) return true;
            if (dsBase.CarrierAbbrev.Equals("FDX", StringComparison.InvariantCultureIgnoreCase) &&
                !dsBase.ShipToCountry.Equals("United States", StringComparison.InvariantCultureIgnoreCase)
                && dsBase.TotalPackages > 1)
                return true;
            if (dsBase.CarrierAbbrev.Equals("FDX", StringComparison.InvariantCultureIgnoreCase) && HasCOD(dsBase)
                && dsBase.TotalPackages > 1)
                return true;
            // For FDXG, FDXIG and FDXH with several packages, the site's ground label mode
            // decides.
            if (dsBase.CarrierAbbrev.Equals("FDX", StringComparison.InvariantCultureIgnoreCase) &&
                dsBase.ActualService.Equals("FDXG", StringComparison.InvariantCultureIgnoreCase) &&
                dsBase.TotalPackages > 1)
                return FdxGroundLabelIsShipment(dsBase.SiteName, dsBase.ActualService);

            if (dsBase.CarrierAbbrev.Equals("FDX", StringComparison.InvariantCultureIgnoreCase) &&
                dsBase.ActualService.Equals("FDXIG", StringComparison.InvariantCultureIgnoreCase) &&
                dsBase.TotalPackages > 1)
                return FdxGroundLabelIsShipment(dsBase.SiteName, dsBase.ActualService);

            if (dsBase.CarrierAbbrev.Equals("FDX", StringComparison.InvariantCultureIgnoreCase) &&
                dsBase.ActualService.Equals("FDXH", StringComparison.InvariantCultureIgnoreCase) &&
                dsBase.TotalPackages > 1)
                return FdxGroundLabelIsShipment(dsBase.SiteName, dsBase.ActualService);
            
            if (dsBase.CarrierAbbrev.Equals("FDX", StringComparison.InvariantCultureIgnoreCase) && HasPrintReturnLabel(dsBase)
                && dsBase.TotalPackages > 1)
                return true;

            return false;
        }

        /// <summary>
        /// Returns false only when the service code converts and the site's mode for it is
        /// PerPackage; a code that does not convert counts as shipment-level.
        /// </summary>
        private static bool FdxGroundLabelIsShipment(string siteName, string carrierServiceCode)
        {
            var service = FdxGroundLabels.Convert(carrierServiceCode);
            if (service.HasValue && FdxGroundLabels.Get(siteName, service.Value) == FdxGroundLabels.Mode.PerPackage)
                return false;
            return true;
        }

        /// <summary>
        /// Matches any special service in the table whose name ends with "Collect On Delivery",
        /// ignoring case.
        /// </summary>
        private static bool HasCOD(dsBaseClass dsBase)
        {
            return (dsBase.SpecialServicesDataSet.SpecialServicesTable.FirstOrDefault(x => !string.IsNullOrEmpty(x.SpecialServiceName) && x.SpecialServiceName.EndsWith("Collect On Delivery", StringComparison.InvariantCultureIgnoreCase)) != null);
        }
        /// <summary>
        /// Needs an exact, case-insensitive name match, unlike the suffix match in HasCOD.
        /// </summary>
        private static bool HasPrintReturnLabel(dsBaseClass dsBase)
        {
            return (dsBase.SpecialServicesDataSet.SpecialServicesTable.FirstOrDefault(x => !string.IsNullOrEmpty(x.SpecialServiceName) && x.SpecialServiceName.Equals("Print Return Label", StringComparison.InvariantCultureIgnoreCase)) != null);
        }

        /// <summary>
        /// Unlike HasCOD, the lookup is given dsBase.CurrentPackage, and either the accessible or
        /// the inaccessible dangerous goods name counts.
        /// </summary>
        static bool HasDangerousGoods(dsBaseClass dsBase)
        {
            if (dsBase.SpecialServicesDataSet.SpecialServicesTable.FindBySpecialServiceNameCurrentPackage("Accessible Dangerous Goods", dsBase.CurrentPackage) != null)
                return true;
            if (dsBase.SpecialServicesDataSet.SpecialServicesTable.FindBySpecialServiceNameCurrentPackage("Inaccessible Dangerous Goods", dsBase.CurrentPackage) != null)
                return true;
            return false;
        }
    }
}
