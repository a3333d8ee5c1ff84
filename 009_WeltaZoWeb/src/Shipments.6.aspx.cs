/*
 * Carries one package through shipping: rating, handling-charge totals, billing type and COD
 * amounts, plugin hooks, label printing and recording. It then either closes out the whole
 * shipment or prepares the form for the next package. Ship drives the flow and calls the private
 * helpers below it. BindToBaseClass copies the form controls into the page-level dsBase object and
 * checks its dates. ResetShippingAttributes clears per-package values and writes them back into
 * the controls through SetControlValueByID. Values move between methods through dsBase, the
 * Session entries and the page controls.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using WeltaZo.Plugins;
using WeltaZo.Plugins.dsBaseClass;
using WeltaZo.Plugins.Helpers;
using WeltaZo.Web.Components;
using WeltaZo.Web.Controls;
using WeltaZo.Web.Core;
using WeltaZo.Web.Core.Engine.dsPeripherals;
using WeltaZo.Web.Management;

#endregion

namespace WeltaZo.Web
{
    public partial class Shipments : BasePage
    {
        /// <summary>
        /// Ships the current package and reports two values back to the caller. extendedLabelName
        /// comes from FindLabelPrinterAndPrintLabel. unlockedControlsReload is true only when the
        /// Session value "UnlockControls" equals "True" and either the last package was shipped or
        /// the shipment was reprocessed or reset.
        /// </summary>
        private void Ship(dsBaseClass dsBase, out string extendedLabelName, out bool unlockedControlsReload)
        {
            // Assigned before the guard because C# requires every out parameter to have a value on
            // each normal return.
            unlockedControlsReload = false;
            if (string.IsNullOrEmpty(dsBase.ShipmentNumber))
            {
                throw new ArgumentException("Shipment Number is required");
            }

            // The alternate rate and the handling charge are settled before BaseQuickShip, so the
            // quick-ship call sees them.
            RatingHelper.ApplyAlternateRate(dsBase);
            TotalizeHandlingCharge(dsBase);

            // Keeps the handling charge from before the quick ship. It is written back afterwards
            // only when nonzero, so a zero prior charge lets whatever BaseQuickShip left stand.
            decimal priorHandlingCharge = dsBase.PackageHandlingCharge;
            shipping.BaseQuickShip(dsBase);
            if (priorHandlingCharge != decimal.Zero) dsBase.PackageHandlingCharge = priorHandlingCharge;
            SetBatchShipRequestAllPackagesShipped(dsBase.AllPackagesShipped);

            #region compute pkg handling charge

            // The result says whether a charge applies (Applied), at what level (PerShip or
            // PerPackage), how it is calculated and its amount (CalculationValue). The blocks
            // below add that amount to the stored rows and totals.
            var handlingCharge = AppHelper.UpdateHandlingCharge(dsBase, dsBase.AllPackagesShipped);
            // Per-ship charge: every shipment row and every package row gets CalculationValue
            // added to both grand totals. For example, a value of 5 on a row with
            // GrandTotalPubRate 20 gives 25.
            if (handlingCharge.Applied && handlingCharge.Level == HandlingChargeLeveloption.PerShip && handlingCharge.CalculationType != HandlingChargeTypeOption.None)
            {
                foreach (ShipmentDataSet.ShipmentTableRow shipmentTableRow in dsBase.ShipmentDataSet.ShipmentTable)
                {
                    shipmentTableRow.ShipmentHandlingCharge = handlingCharge.CalculationValue;
                    shipmentTableRow.GrandTotalPubRate = shipmentTableRow.GrandTotalPubRate + handlingCharge.CalculationValue;
                    shipmentTableRow.GrandTotalNegRate = shipmentTableRow.GrandTotalNegRate + handlingCharge.CalculationValue;
                }
                // AcceptChanges commits the edited rows, so their RowState returns to Unchanged.
                dsBase.ShipmentDataSet.ShipmentTable.AcceptChanges();

                foreach (PackageDataSet.PackageTableRow packageTableRow in dsBase.PackageDataSet.PackageTable)
                {
                    packageTableRow.ShipmentHandlingCharge = handlingCharge.CalculationValue;
                    packageTableRow.GrandTotalPubRate = packageTableRow.GrandTotalPubRate + handlingCharge.CalculationValue;
                    packageTableRow.GrandTotalNegRate = packageTableRow.GrandTotalNegRate + handlingCharge.CalculationValue;
                }
                dsBase.PackageDataSet.PackageTable.AcceptChanges();
            }
            // This block runs independently of the one above, so both can add to the same rows.
            // For example, CalculationValue 5 and a prior charge of 2 raise each shipment row's
            // grand totals by 7 in all.
            if (handlingCharge.Applied && handlingCharge.Level == HandlingChargeLeveloption.PerShip && priorHandlingCharge > decimal.Zero)
            {
                // PackageNumber is stored as text, so the current package number is compared as a
                // string. Status matches "SHIP" or "HOLD" in any letter case, because the third
                // argument to string.Compare ignores case.
                var package = dsBase.PackageDataSet.PackageTable
                    .FirstOrDefault(x => x.PackageNumber == dsBase.CurrentPackage.ToString() && (string.Compare(x.Status, "SHIP", true) == 0 || string.Compare(x.Status, "HOLD", true) == 0));
                if (package != null)
                {
                    package.GrandTotalNegRate += dsBase.PackageHandlingCharge;
                    package.GrandTotalPubRate += dsBase.PackageHandlingCharge;
                    package.PackageHandlingCharge = dsBase.PackageHandlingCharge;
                    package.AcceptChanges();
                }

                foreach (ShipmentDataSet.ShipmentTableRow shipmentTableRow in dsBase.ShipmentDataSet.ShipmentTable)
                {
                    shipmentTableRow.PackageHandlingCharge = dsBase.PackageHandlingCharge;
                    shipmentTableRow.GrandTotalPubRate = shipmentTableRow.GrandTotalPubRate + dsBase.PackageHandlingCharge;
                    shipmentTableRow.GrandTotalNegRate = shipmentTableRow.GrandTotalNegRate + dsBase.PackageHandlingCharge;
                }
                dsBase.ShipmentDataSet.ShipmentTable.AcceptChanges();

                dsBase.PackageTotalPubAmount = dsBase.PackageTotalPubAmount + dsBase.PackageHandlingCharge;
                dsBase.PackageTotalNegAmount = dsBase.PackageTotalNegAmount + dsBase.PackageHandlingCharge;
            }
            // Per-package charge: CalculationValue goes onto the current package row (when one is
            // found), onto every shipment row's package charge and onto the running package
            // totals.
            if (handlingCharge.Applied && handlingCharge.Level == HandlingChargeLeveloption.PerPackage)
            {
                var package = dsBase.PackageDataSet.PackageTable
                    .FirstOrDefault(x => x.PackageNumber == dsBase.CurrentPackage.ToString() && (string.Compare(x.Status, "SHIP", true) == 0 || string.Compare(x.Status, "HOLD", true) == 0));
                if (package != null)
                {
                    package.GrandTotalNegRate += handlingCharge.CalculationValue;
                    package.GrandTotalPubRate += handlingCharge.CalculationValue;
                    package.PackageHandlingCharge = handlingCharge.CalculationValue;
                    package.AcceptChanges();
                }

                foreach (ShipmentDataSet.ShipmentTableRow shipmentTableRow in dsBase.ShipmentDataSet.ShipmentTable)
                {
                    shipmentTableRow.PackageHandlingCharge = handlingCharge.CalculationValue;
                    shipmentTableRow.GrandTotalPubRate = shipmentTableRow.GrandTotalPubRate + handlingCharge.CalculationValue;
                    shipmentTableRow.GrandTotalNegRate = shipmentTableRow.GrandTotalNegRate + handlingCharge.CalculationValue;
                }
                dsBase.ShipmentDataSet.ShipmentTable.AcceptChanges();

                dsBase.PackageTotalPubAmount = dsBase.PackageTotalPubAmount + handlingCharge.CalculationValue;
                dsBase.PackageTotalNegAmount = dsBase.PackageTotalNegAmount + handlingCharge.CalculationValue;
            }
            // The shipment-level handling charge is added to the package totals only once the last
            // package has shipped.
            if (dsBase.AllPackagesShipped)
            {
                dsBase.PackageTotalPubAmount = dsBase.PackageTotalPubAmount + dsBase.ShipmentHandlingCharge;
                dsBase.PackageTotalNegAmount = dsBase.PackageTotalNegAmount + dsBase.ShipmentHandlingCharge;
            }
            // Both totals are passed through AmountAsTotalMoney. The commonSettings flag then
            // decides whether PackageTotalAmount takes the negotiated or the published figure.
            dsBase.PackageTotalPubAmount = TotalsHelper.AmountAsTotalMoney(dsBase.PackageTotalPubAmount);
            dsBase.PackageTotalNegAmount = TotalsHelper.AmountAsTotalMoney(dsBase.PackageTotalNegAmount);
            dsBase.PackageTotalAmount = commonSettings.UseNegRateForPackageTotalAmt ? dsBase.PackageTotalNegAmount : dsBase.PackageTotalPubAmount;
            #endregion

            dsBase.BillingType = GetBillingOptionsType(dsBase.SpecialServicesDataSet);
            // COD totals are computed before the On_Shipment_Totals hook. The final COD amount is
            // saved afterwards, so any change the plugin makes to CodAmount is included.
            TotalizeSpecialServiceCodAmount(dsBase);
            RatingHelper.SetPackageAlternateRate(dsBase);

            // The plugin returns a dsBaseClass, and every later step uses that returned object
            // instead of the one passed in.
            dsBase = shipmentPlugin.On_Shipment_Totals(dsBase);
            SetFinalCodAmount(dsBase);

            string extLabelNameLocal = null;
            FindLabelPrinterAndPrintLabel(dsBase, out extLabelNameLocal);
            extendedLabelName = extLabelNameLocal;

            // The package is recorded before the After_Ship hook runs.
            shipmentRecorderPlugin.ShipPackage(dsBase);
            dsBase = shipmentPlugin.After_Ship(dsBase);

            if (dsBase.IsHazmat)
            {
                // The flag is cleared before the shipping paper is printed.
                dsBase.IsHazmat = false; // reset the hazmat flag
                PrintHazmatShippingPaper(dsBase);
            }

            LabelIsPdf(dsBase);
            StampsDotComPerPackageCommercialInvoice(dsBase);
            ResetShippingNotes();


            // The order totals come from the first shipment row and stay at zero when the table is
            // empty.
            decimal pubOrderTotal = 0.00M;
            decimal negOrderTotal = 0.00M;

            var shipmentInfo = dsBase.ShipmentDataSet.ShipmentTable.FirstOrDefault();
            if (shipmentInfo != null)
            {
                pubOrderTotal = shipmentInfo.GrandTotalPubRate;
                negOrderTotal = shipmentInfo.GrandTotalNegRate;
            }

            // Adds an entry to the recent-shipments list, stamped with the local current time as
            // LastAccess.
            recent.Add(new RecentShipmentInfo()
            {
                SiteName = dsBase.SiteName,
                OrderNumber = dsBase.OrderNumber,
                ShipmentNumber = dsBase.ShipmentNumber,
                CarrierAbbreviation = dsBase.CarrierAbbrev,
                ServiceCode = dsBase.ActualService,
                TotalPackages = dsBase.TotalPackages,
                LastAccess = DateTime.Now,
                CurrentPackage = dsBase.CurrentPackage,
                TotalPubRate = pubOrderTotal,
                TotalNegRate = negOrderTotal,
                BillingType = dsBase.BillingType.ToString()
            });

            // Last-package path: ends any packing session, records the whole shipment, runs the
            // last-package hook, sends host output, saves the address if requested, prints reports
            // and clears the form and session state.
            if (dsBase.AllPackagesShipped)
            {
                if (Session["IsPacking"] != null)
                {
                    // The "SetShipped" call runs only when a packing session flag exists. The flag
                    // is set to false first.
                    Session["IsPacking"] = false;

                    dataServices.SavePackageContentsHold(
                        "SetShipped",
                        dsBase.SiteName,
                        dsBase.OrderNumber,
                        dsBase.ShipmentNumber,
                        string.Empty);
                }

                shipmentRecorderPlugin.ShipShipment(dsBase);
                dsBase = shipmentPlugin.After_Last_Package(dsBase);
                DsHostConnectorOutput(dsBase);

                if (chkAddressBook.Checked) AddGlobalAddress(dsBase);

                // Stores the ship date in the Session only when the UseLastShipDate setting is on.
                if (commonSettings.UseLastShipDate) Session["LastShipDate"] = dsBase.ShipDate;

                if (Session["UnlockControls"] as string == true.ToString())
                {
                    unlockedControlsReload = true;
                }

                PrintReports(dsBase);
                ClearTextBoxes();
                ResetSessions();
                DisplayOrderPackagesInfo(false);
            }
            else
            {
                // More packages remain. Reprocess or Reset sends the form back to package 1 and
                // clears it; otherwise the carrier selection is kept and the next package number
                // is chosen.
                dsBase.IsFirstPackage = false;
                if (chkReprocess.Checked || dsBase.Reset)
                {
                    if (Session["UnlockControls"] as string == true.ToString())
                    {
                        unlockedControlsReload = true;
                    }
                    dsBase.CurrentPackage = 1;
                    ClearTextBoxes();
                    ResetSessions();
                }
                else
                {
                    // Reselects the carrier and repopulates the service and account lists before
                    // per-package values are cleared. Weight and dimensions are reset separately
                    // by ResetWeightAndDims.
                    SetListSelectionByText(ddlCarrier, dsBase.CarrierAbbrev);
                    PopulateServiceAndAccount();

                    ResetShippingAttributes(dsBase);
                    ResetWeightAndDims();
                    dsBase.CurrentPackage = SelectNextPackageNumber(dsBase);
                    txtCurrentPackage.Text = dsBase.CurrentPackage.ToString();

                    SetFocusForNextPackage();
                }

                // Saved to the Session only on this branch, because the last-package branch clears
                // the sessions instead.
                Session["dsBase"] = dsBase;
                LoadExtensionForm(dsBase);
            }
        }

        /// <summary>
        /// Sends order updates to a client-side host connector. It only runs when the client
        /// setting is the string "True", and never for address-book or non-order shipments.
        /// </summary>
        private void DsHostConnectorOutput(dsBaseClass dsBase)
        {
            if (!SettingsHelper.ClientSettingEquals("UseDsClientManagerForHostMesssages", true.ToString())) return;
            if (dsBase.AddressBookShipment || dsBase.NonOrderShipment) return;

            string out_data = DsHostConnectorHelper.GetUpdateOrderContent(dsBase);
            // JavaScriptStringEncode escapes quotes and control characters so the content fits
            // inside the single-quoted literal. The call is wrapped in a document-ready handler so
            // DoShipAction runs after the page loads.
            string script = "$(document).ready(function(){" + "DoShipAction('" + HttpUtility.JavaScriptStringEncode(out_data) + "');" + "});";
            // The script is registered under the key "dscli_shipout" with type Page. ASP.NET
            // writes each type-and-key pair at most once per response.
            ClientScript.RegisterClientScriptBlock(typeof(Page), "dscli_shipout", script, addScriptTags: true);
        }

        // ------------------------------------------------------------------
        // METHODS
        // ------------------------------------------------------------------
        private int SelectNextPackageNumber(dsBaseClass dsBase)
        {
            // Returns the lowest number from 1 to TotalPackages that no shipment row already uses.
            // If every number is taken it returns CurrentPackage + 1, and once all packages are
            // shipped it returns 1. For example, with 3 packages and rows for packages 1 (SHIP)
            // and 3 (HOLD), it returns 2.
            if (dsBase.AllPackagesShipped == false)
            {
                // For "FSD", rows with status OPEN also count as taken. The other carriers count
                // only SHIP, HOLD and CLOSE.
                if (dsBase.CarrierAbbrev == "FSD")
                {
                    // Int32.Parse throws if a PackageNumber is not numeric. ToDictionary throws
                    // ArgumentException if two matching rows share a package number.
                    var shippedPackages = dsBase.ShipmentDataSet.ShipmentTable
                        .Where(x => string.Compare(x.Status, "OPEN", true) == 0 || string.Compare(x.Status, "SHIP", true) == 0 || string.Compare(x.Status, "HOLD", true) == 0 || string.Compare(x.Status, "CLOSE", true) == 0)
                        .ToDictionary(x => Int32.Parse(x.PackageNumber), x => x.PackageNumber);
                    for (int i = 1; i <= dsBase.TotalPackages; i++)
                    {
                        if (!shippedPackages.ContainsKey(i))
                        {
                            return i;
                        }
                    }
                    return dsBase.CurrentPackage + 1; // all packages should have been shipped, just return the next package number
                }
                else
                {
                    var shippedPackages = dsBase.ShipmentDataSet.ShipmentTable
                        .Where(x => string.Compare(x.Status, "SHIP", true) == 0 || string.Compare(x.Status, "HOLD", true) == 0 || string.Compare(x.Status, "CLOSE", true) == 0)
                        .ToDictionary(x => Int32.Parse(x.PackageNumber), x => x.PackageNumber);
                    for (int i = 1; i <= dsBase.TotalPackages; i++)
                    {
                        if (!shippedPackages.ContainsKey(i))
                        {
                            return i;
                        }
                    }
                    return dsBase.CurrentPackage + 1; // all packages should have been shipped, just return the next package number
                }
            }
            else
            {
                return 1;
            }
        }

        /// <summary>
        /// Overload for callers that do not need the label name; the name is discarded.
        /// </summary>
        private void FindLabelPrinterAndPrintLabel(dsBaseClass dsBase)
        {
            string name;
            FindLabelPrinterAndPrintLabel(dsBase, out name);
        }

        /// <summary>
        /// Looks up the label printer for the site and workstation. When one is configured, the
        /// peripheral name and port are copied to dsBase and the After_Peripherals hook runs before
        /// printing.
        /// </summary>
        private void FindLabelPrinterAndPrintLabel(dsBaseClass dsBase, out string extendedLabelName)
        {
            var ws = WorkstationPeripheralHelper.GetLabelPrinter(dsBase.SiteName, dsBase.WorkstationName);
            if (ws.PeripheralAdded)
            {
                dsBase.PeripheralName = ws.PeripheralName;
                dsBase.PeripheralPort = ws.Port;
                dsBase = shipmentPlugin.After_Peripherals(dsBase);
            }

            // When the label is only a commercial invoice, no shipping label is printed and the
            // name comes back empty.
            if (LabelIsCommercialInvoiceOnly(dsBase))
            {
                extendedLabelName = string.Empty;
                return;
            }

            ShippingLabelHelper helper = new ShippingLabelHelper(this);
            // Printing is skipped when label printing is unchecked, but CustomPrefix is still
            // returned as the label name.
            if (dsBase.LabelPrintEnabled)
            {
                helper.Print(dsBase);
            }

            extendedLabelName = dsBase.CustomPrefix;
        }

        /// <summary>
        /// Uses the first row named "Billing Options" or "International Billing Options", matched
        /// in any letter case, in table order. R gives Receiver, T gives ThirdParty, C gives
        /// Prepaid and any other value gives Sender. If no such row exists, the result is None.
        /// </summary>
        private BillingTypeOptions GetBillingOptionsType(SpecialServicesDataSet assigned)
        {
            foreach (var row in assigned.SpecialServicesTable)
            {
                if (row.SpecialServiceName.Equals("Billing Options", StringComparison.InvariantCultureIgnoreCase))
                {
                    if (row.SpecialServiceTypeValue.Equals("R", StringComparison.InvariantCultureIgnoreCase))
                    {
                        return BillingTypeOptions.Receiver;
                    }

                    if (row.SpecialServiceTypeValue.Equals("T", StringComparison.InvariantCultureIgnoreCase))
                    {
                        return BillingTypeOptions.ThirdParty;
                    }

                    if (row.SpecialServiceTypeValue.Equals("C", StringComparison.InvariantCultureIgnoreCase))
                    {
                        return BillingTypeOptions.Prepaid;
                    }

                    return BillingTypeOptions.Sender;
                }

                if (row.SpecialServiceName.Equals("International Billing Options", StringComparison.InvariantCultureIgnoreCase))
                {
                    if (row.SpecialServiceTypeValue.Equals("R", StringComparison.InvariantCultureIgnoreCase))
                    {
                        return BillingTypeOptions.Receiver;
                    }

                    if (row.SpecialServiceTypeValue.Equals("T", StringComparison.InvariantCultureIgnoreCase))
                    {
                        return BillingTypeOptions.ThirdParty;
                    }

                    if (row.SpecialServiceTypeValue.Equals("C", StringComparison.InvariantCultureIgnoreCase))
                    {
                        return BillingTypeOptions.Prepaid;
                    }

                    return BillingTypeOptions.Sender;
                }
            }
            return BillingTypeOptions.None;
        }

        /// <summary>
        /// Clears the values that belong to the package just shipped, so the next package starts
        /// empty.
        /// </summary>
        private void ResetShippingAttributes(dsBaseClass dsBase)
        {
            dsBase.TrackingNumber = string.Empty;
            dsBase.ShipWeight = decimal.Zero;
            dsBase.NegRate = decimal.Zero;
            dsBase.PubRate = decimal.Zero;
            dsBase.AltNegRate = decimal.Zero;
            dsBase.AltPubRate = decimal.Zero;
            dsBase.ReferenceP1 = string.Empty;
            dsBase.ReferenceP2 = string.Empty;
            dsBase.ReferenceP3 = string.Empty;
            dsBase.ReferenceP4 = string.Empty;
            dsBase.ReferenceP5 = string.Empty;
            dsBase.ReferenceP6 = string.Empty;
            dsBase.ReferenceP7 = string.Empty;
            dsBase.ReferenceP8 = string.Empty;
            dsBase.SensorID = string.Empty;
            dsBase.IsUnboxed = false;

            // Each ID must match both a control ID and a dsBase property name, because
            // SetControlValue looks up the property by the control's ID. ShipWeight is cleared
            // above but is not refreshed through this set.
            var controlIDs = new HashSet<string>() { "TrackingNumber", "NegRate", "PubRate", "AltNegRate", "AltPubRate", "ReferenceP1", "ReferenceP2", "ReferenceP3","ReferenceP4", "ReferenceP5", "ReferenceP6", "ReferenceP7", "ReferenceP8", "SensorID", "IsUnboxed" };
            SetControlValueByID(controlIDs);
        }

        /// <summary>
        /// Walks only the direct WebControl children of each WebControl inside Panel1. Controls
        /// placed directly in Panel1, or nested deeper, are not visited. Returns at once for a null
        /// or empty ID list.
        /// </summary>
        private void SetControlValueByID(IEnumerable<string> controlIDs)
        {
            if (controlIDs == null || controlIDs.Count() == 0) return;

            var role = AppHelper.ConvertToLoginRole(dsBase.UserGroup);

            foreach (var control in Panel1.Controls.OfType<WebControl>())
            {
                if (control.Controls != null && control.Controls.Count > 0)
                {
                    foreach (var child in control.Controls.OfType<WebControl>())
                    {
                        SetControlValue(child, controlIDs, role);
                    }
                }
            }
        }

        /// <summary>
        /// Reads the page-level dsBase field, not an argument. TextBoxes get the property text,
        /// CheckBoxes get its value converted by GetBoolean, and DropDownLists are repopulated
        /// through PopulateCustomDDL.
        /// </summary>
        private void SetControlValue(WebControl ctl, IEnumerable<string> controlIDs, LoginRole role)
        {
            if (controlIDs.Contains(ctl.ID))
            {
                if (ctl == null) return;
                if (ctl is TextBox)
                {
                    ((TextBox)ctl).Text = BindingHelper.FindPropertyValue<dsBaseClass>(dsBase, ctl.ID);
                }
                else if (ctl is CheckBox)
                {
                    ((CheckBox)ctl).Checked = GetBoolean(BindingHelper.FindPropertyValue<dsBaseClass>(dsBase, ctl.ID));
                }
                else if (ctl is DropDownList)
                {
                    DropDownList ddl = (DropDownList)ctl as DropDownList;
                    PopulateCustomDDL(dsBase, ctl.ID, ddl);
                }
            }
        }

        /// <summary>
        /// Finds the current package's COD row, under either of the two exact, case-sensitive
        /// names, and adds TotalizeCOD to its Amount. For example, 10 + 15 = 25, which then becomes
        /// dsBase.CodAmount. Nothing happens when there is no COD row.
        /// </summary>
        private void TotalizeSpecialServiceCodAmount(dsBaseClass dsBase)
        {
            var soup = dsBase.SpecialServicesDataSet.SpecialServicesTable
                .FirstOrDefault(x => x.CurrentPackage == dsBase.CurrentPackage && (x.SpecialServiceName == "Electronic Collect On Delivery" || x.SpecialServiceName == "Collect On Delivery"));
            if (soup == null) return;

            soup.Amount = soup.Amount + TotalizeCOD(dsBase);
            dsBase.CodAmount = soup.Amount;
            dsBase.CodCharge = GetCodPubCharge(dsBase);
        }

        /// <summary>
        /// Reads the stored special services for this site, order and shipment, and parses the
        /// matching COD row's PubCharge money text. Returns zero when no row matches.
        /// </summary>
        private decimal GetCodPubCharge(dsBaseClass dsBase)
        {
            var service = ShipmentSpecialServiceFinder
                .Get(dsBase.SiteName, dsBase.OrderNumber, dsBase.ShipmentNumber)
                .FirstOrDefault(x => x.PackageNumber == dsBase.CurrentPackage.ToString() && (x.Name == "Electronic Collect On Delivery" || x.Name == "Collect On Delivery"));
            if (service != null) return InputHelper.FromMoneyString(service.PubCharge);

            return decimal.Zero;
        }

        /// <summary>
        /// Looks up each COD service name for the current package by the table's name-and-package
        /// lookup.
        /// </summary>
        private bool HasCOD(dsBaseClass dsBase)
        {
            if (dsBase.SpecialServicesDataSet.SpecialServicesTable.FindBySpecialServiceNameCurrentPackage("Electronic Collect On Delivery", dsBase.CurrentPackage) != null) return true;
            if (dsBase.SpecialServicesDataSet.SpecialServicesTable.FindBySpecialServiceNameCurrentPackage("Collect On Delivery", dsBase.CurrentPackage) != null) return true;
            return false;
        }

        /// <summary>
        /// Saves the larger of dsBase.CodAmount and the row amount. For example, 30 after the
        /// plugin against a row amount of 25 saves 30. Nothing is saved when the package has no COD
        /// row.
        /// </summary>
        private void SetFinalCodAmount(dsBaseClass dsBase)
        {
            var soup = dsBase.SpecialServicesDataSet.SpecialServicesTable
                .FirstOrDefault(x => x.CurrentPackage == dsBase.CurrentPackage && (x.SpecialServiceName == "Electronic Collect On Delivery" || x.SpecialServiceName == "Collect On Delivery"));
            if (soup == null) return;
            decimal finalAmount = dsBase.CodAmount >= soup.Amount ? dsBase.CodAmount : soup.Amount;

            dsSpecialServices services = new dsSpecialServices();
            services.UpdateCODAmountSetTotal(dsBase.SiteName, dsBase.OrderNumber, dsBase.ShipmentNumber, dsBase.CurrentPackage.ToString(), finalAmount);
        }

        /// <summary>
        /// Copies every bound control into the dsBase property that has the same name as the
        /// control's ID. The explicit assignments after the loop overwrite those values, so they
        /// take precedence.
        /// </summary>
        private void BindToBaseClass()
        {
            foreach (var control in Panel1.Controls.OfType<WebControl>())
            {
                if (control.Controls != null && control.Controls.Count > 0)
                {
                    foreach (var child in control.Controls.OfType<WebControl>())
                    {
                        SetControlProperties(child);
                    }
                }
            }

            SetDimensions();

            dsBase.ActualWeight = ParseWeightField(false);
            dsBase.CurrentPackage = GetNumericOrOne(txtCurrentPackage);
            dsBase.TotalPackages = GetNumeric(txtTotalPackages, 1, 99999, "Total Packages");
            dsBase.LabelQuantity = GetNumericOrOne(txtTotalNumLabels);
            dsBase.LabelPrintEnabled = chkPrintLabel.Checked;
            dsBase.LabelPrintToFile = this.commonSettings.PrintToFile;
            dsBase.DuplicateBoxCount = GetNumericOrZero(txtMultiBox);
            dsBase.AddressBookShipment = chkAddressBook.Checked;
            dsBase.NonOrderShipment = chkNonOrder.Checked;
            dsBase.RequestedService = ServiceList1.GetSelected();

            // The carrier abbreviation is set before ResolveRequestedService, which receives the
            // whole dsBase.
            dsBase.CarrierAbbrev = ServiceList1.SelectedCarrierAbbreviation;
            ShipmentPluginController.ResolveRequestedService(dsBase);
            dsBase.ShipDate = GetShipDate(txtShipDate.Text);
            // Uppercases the ship-to ZIP, leaving null or empty values as they are.
            dsBase.ShipToZip = !string.IsNullOrEmpty(dsBase.ShipToZip) ? dsBase.ShipToZip.ToUpper() : dsBase.ShipToZip;
            dsBase.BoxSizeName = ddlBoxSizes.SelectedItem == null ? string.Empty : ddlBoxSizes.SelectedItem.Text;

            // Runs last, so the dates checked are the ones bound above. It throws
            // ArgumentException when a date is invalid.
            ValidateDates(dsBase);
        }

        /// <summary>
        /// TextBox text is cleaned first, checkbox state is passed as "True" or "False", and
        /// dropdowns pass their SelectedValue.
        /// </summary>
        private void SetControlProperties(WebControl ctl)
        {
            if (ctl is TextBox)
            {
                BindingHelper.SetPropertyValue(dsBase, CleanInput((TextBox)ctl), ctl.ID);
            }
            else if (ctl is CheckBox)
            {
                CheckBox c = (CheckBox)ctl;
                BindingHelper.SetPropertyValue(dsBase, c.Checked.ToString(), ctl.ID);
            }
            else if (ctl is DropDownList)
            {
                DropDownList l = (DropDownList)ctl;
                BindingHelper.SetPropertyValue(dsBase, l.SelectedValue, ctl.ID);
            }
        }

        private void ValidateDates(dsBaseClass dsBase)
        {
            DateTime ship = BindingHelper.GetDateTimeValue(dsBase.ShipDate, "ShipDate");
            // DateTime.Today is midnight, so any time on today's date passes and only earlier days
            // are rejected.
            if (DateTime.Compare(ship, DateTime.Today) < 0)
            {
                throw new ArgumentException("Ship Date must be today or a future date");
            }

            if (dsBase.InHandDate.HasValue)
            {
                // The in-hand date must be strictly later than the ship date, so equal dates are
                // rejected. For example, ship date 10:00 and in-hand 10:00 on the same day throws.
                if (DateTime.Compare(dsBase.InHandDate.Value, ship) <= 0)
                {
                    throw new ArgumentException("Inhand date must be greater than the ship date");
                }
            }
        }

        private string CleanInput(TextBox t)
        {
            // Returns null for a missing TextBox or missing text. The text is trimmed both before
            // and after normalization.
            if (t == null || t.Text == null) return null;
            string cleaned = CleanInput(t.Text.Trim());
            return string.IsNullOrEmpty(cleaned) ? cleaned : cleaned.Trim();
        }

        private string CleanInput(string input)
        {
            return InputHelper.Normalize(input);
        }

        private void SetDimensions()
        {
            dsBase.Length = GetValueForDimension(txtLength);
            dsBase.Width = GetValueForDimension(txtWidth);
            dsBase.Height = GetValueForDimension(txtHeight);
            // The dimensions string is rebuilt only when at least one dimension is positive. When
            // all three are zero, the Dimensions value already on dsBase is left unchanged.
            if (dsBase.Length > 0 || dsBase.Width > 0 || dsBase.Height > 0)
            {
                dsBase.Dimensions = DimensionInfo.ConvertToDimensionsString(dsBase.Length, dsBase.Width, dsBase.Height);
            }
        }
    }
}
