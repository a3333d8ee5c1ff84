/*
 * Shows one shipment's packages, ship-to address, totals and weights in a history view, and lets
 * the user reprint labels, void single packages or the whole shipment, hold or release it, and
 * start a recall or return. Page_Load copies the shipment object from the hosting
 * ShipmentDetailMain page into mappedShipment, which every handler reads and several change. On
 * the first request, LoadDataGrid binds the grid and sets button states from the package statuses
 * SHIP, HOLD, CLOSE and VOID. Void, hold and release call the plugins first, then update local
 * history unless a host exception asks to abort, and rethrow any error afterwards. Errors become a
 * number through PrepareVoidException, which stores the error in Session; the number goes back to
 * ShipmentDetailMain.aspx as the vid query value.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web.Security.AntiXss;
using WeltaZo.Plugins;
using WeltaZo.Plugins.Helpers;
using WeltaZo.Plugins.Settings;
using WeltaZo.Plugins.dsBaseClass;
using WeltaZo.Web.Batch;
using WeltaZo.Web.Components;
using WeltaZo.Web.Components.ShipLink;
using WeltaZo.Web.Core.Engine.dsPeripherals;
using WeltaZo.Web.EvsaDex;
using WeltaZo.Web.Support;

namespace WeltaZo.Web.HistoryPages
{
    public partial class ShipmentDetailControl : System.Web.UI.UserControl
    {
        private Core.DataServices dataServices = new Core.DataServices();
        private Core.History history = new Core.History();
        private dsWorkstation workstation = new dsWorkstation();
        private Core.Rating rating = new Core.Rating();
        private Core.dsSecurity securityService = new Core.dsSecurity();

        /// <summary>
        /// Shared shipment state for all handlers. Page_Load assigns it, and postback event
        /// handlers run after Load, so it is set before they use it. The print, void and hold paths
        /// write package and session fields into it before calling plugins.
        /// </summary>
        private dsBaseClass mappedShipment;
        /// <summary>
        /// Read again on every request, so a postback uses the current setting both for label
        /// printing and for the per-row print-to-file indicator.
        /// </summary>
        private bool printLabelsToFile;
        /// <summary>
        /// Sentinel meaning "no error". Handlers start with vid set to this value and redirect
        /// without a vid query value only while it is unchanged.
        /// </summary>
        private static readonly int VOID_NO_ERROR = (int)ShippingPackageError.VoidNoError;

        protected void Page_Load(object sender, EventArgs e)
        {
            // The cast requires the control to sit on a ShipmentDetailMain page; any other host
            // page throws InvalidCastException here.
            this.mappedShipment = ((ShipmentDetailMain)Page).MappedShipment;
            this.printLabelsToFile = SettingsHelper.ApplicationSettingEquals("PrintLabelsToFile", bool.TrueString);

            if (!this.Page.IsPostBack)
            {
                // The grid is bound only on the first request; on postbacks the grid rows and the
                // button states set by LoadDataGrid come back from view state. This keeps grid
                // events such as ItemCommand matched to the rows the user saw.
                LoadDataGrid();
            }

            // handle confirm
            SetConfirmState();
        }

        /// <summary>
        /// Runs on every request, postbacks included, because client script blocks are not kept in
        /// view state and must be registered again each time.
        /// </summary>
        private void SetConfirmState()
        {
            // Set Page.ClientScript for Void confirm
            if (!UserCanVoid(Session["UserName"].ToString()))
            {
                // Requires UserName in Session; ToString on a missing entry throws. UserCanVoid
                // decides from the session's user group.
                VoidShipment.Visible = false;
            }

            // The confirm script is registered only when the setting equals "False"
            // (bool.FalseString), so disabling the warning means setting it to "True".
            if (SettingsHelper.ApplicationSettingEquals("DisableWarnOnHold", bool.FalseString))
            {
                Page.ClientScript.RegisterClientScriptBlock(typeof(System.Web.UI.Page), "holdConfirm", "$(document).ready(function() { InitHoldConfirm();});", true);
            }

            if (SettingsHelper.ApplicationSettingEquals("DisableWarnOnVoid", bool.FalseString))
            {
                Page.ClientScript.RegisterClientScriptBlock(typeof(System.Web.UI.Page), "voidConfirm", "$(document).ready(function() { InitVoidConfirm();});", true);
            }
        }

        /// <summary>
        /// InitializeComponent attaches the ItemCommand and DeleteCommand handlers before
        /// base.OnInit, so they are in place before postback events are raised.
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            //
            // CODEGEN: This call is required by the ASP.NET Web Form Designer.
            //
            this.InitializeComponent();
            base.OnInit(e);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.DataGrid1.ItemCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.DataGrid1_ItemCommand);
            this.DataGrid1.DeleteCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.DataGrid1_DeleteCommand);
        }

        /// <summary>
        /// Builds the grid rows from the shipment table, one DetailRow per table row. The rows are
        /// sorted by status text and then by numeric package number, so the groups appear as CLOSE,
        /// HOLD, SHIP, VOID, and package "10" sorts after "2".
        /// </summary>
        private DetailRow[] GetDetailRows()
        {
            var detailRows = new List<DetailRow>();
            // Computed once before the loop, because it scans the whole table and its answer is
            // the same for every row.
            var hasMixedStatus = HasMixedStatus();

            foreach (var row in this.mappedShipment.ShipmentDataSet.ShipmentTable)
            {
                var detailRow = new DetailRow();
                // When live and voided packages are mixed, the voided rows show no carrier or
                // service. A shipment where every package is VOID keeps those columns filled.
                if (hasMixedStatus && row.Status == "VOID")
                {
                    detailRow.ActualService = string.Empty;
                    detailRow.CarrierAbbreviation = string.Empty;
                    detailRow.ServiceName = string.Empty;
                }
                else
                {
                    detailRow.ActualService = row.ActualService;
                    detailRow.CarrierAbbreviation = this.mappedShipment.CarrierAbbrev;
                    detailRow.ServiceName = row.Description;
                }
                // Parsed to int so the sort below is numeric rather than by text.
                detailRow.PackageNumber = SortablePackageNumber(row.PackageNumber);
                detailRow.Status = row.Status;
                // Null dates become DateTime.MinValue, so DetailRow always holds a value and the
                // column binding never sees DBNull.
                detailRow.ShipDateTime = row.IsShipDateTimeNull() ? DateTime.MinValue : row.ShipDateTime;
                detailRow.TrackingNumber = row.TrackingNumber;
                detailRow.CloseDateTime = row.IsCloseDateTimeNull() ? DateTime.MinValue : row.CloseDateTime;
                detailRows.Add(detailRow);
            }

            return detailRows.OrderBy(x => x.Status).ThenBy(x => x.PackageNumber).ToArray();
        }

        /// <summary>
        /// Turns package-number text into a sort key: "007" gives 7, while "A1", an empty string or
        /// null give 0, so those rows sort first within their status.
        /// </summary>
        private static int SortablePackageNumber(string packageNumber)
        {
            int result;
            return int.TryParse(packageNumber, out result) ? result : 0;
        }

        /// <summary>
        /// Binds the grid, hides the Track and Void Package columns when they don't apply, sets the
        /// shipment-level Void and Hold/Release buttons, then fills the address fields and totals.
        /// Columns are matched by header text, so renaming a header in the markup stops the hiding.
        /// </summary>
        private void LoadDataGrid()
        {
            try
            {
                this.DataGrid1.DataSource = GetDetailRows();
                this.DataGrid1.DataBind();

                if (!PackageHasTracking(this.mappedShipment))
                {
                    foreach (var gridColumn in this.DataGrid1.Columns.Cast<System.Web.UI.WebControls.DataGridColumn>())
                    {
                        if (gridColumn.HeaderText == "Track")
                            gridColumn.Visible = false;
                    }
                }

                if (!UserCanVoid(Session["UserName"].ToString()))
                {
                    foreach (var gridColumn in this.DataGrid1.Columns.Cast<System.Web.UI.WebControls.DataGridColumn>())
                    {
                        if (gridColumn.HeaderText == "Void Package")
                            gridColumn.Visible = false;
                    }
                }

                // The chain of Enabled checks only narrows the markup state. Void is disabled once
                // any package is CLOSE or every package is VOID, and the tooltip is set only if
                // the button is still enabled.
                if (VoidShipment.Enabled)
                {
                    if (HasClose())
                    {
                        VoidShipment.Enabled = false;
                    }
                }

                if (VoidShipment.Enabled)
                {
                    if (AllVoid())
                    {
                        VoidShipment.Enabled = false;
                    }
                }

                if (VoidShipment.Enabled)
                {
                    VoidShipment.ToolTip = string.Format("Void order: {0} shipment: {1}", mappedShipment.OrderNumber, mappedShipment.ShipmentNumber);
                }

                LoadStaticData();
                BindTotals();

                // Determine if HoldReleaseShipment
                HoldReleaseShipment.Enabled = false;
                if (CanHoldShipment())
                {
                    HoldReleaseShipment.Enabled = true;
                    HoldReleaseShipment.CommandName = "Hold";
                    HoldReleaseShipment.Text = "Hold Shipment";
                    HoldReleaseShipment.ToolTip = string.Format("Hold order: {0} shipment: {1}", mappedShipment.OrderNumber, mappedShipment.ShipmentNumber);
                }
                if (CanReleaseShipment())
                {
                    HoldReleaseShipment.Enabled = true;
                    HoldReleaseShipment.CommandName = "Release";
                    HoldReleaseShipment.Text = "Release Shipment";
                    HoldReleaseShipment.ToolTip = string.Format("Release order: {0} shipment: {1}", mappedShipment.OrderNumber, mappedShipment.ShipmentNumber);
                }
            }
            catch (Exception ex)
            {
                // Any failure during binding surfaces as ArgumentException carrying only the
                // original message.
                throw new ArgumentException(ex.Message);
            }
        }

        private bool HasClose()
        {
            // Status compares are exact and case-sensitive here, unlike BindTotals, which ignores
            // case.
            return this.mappedShipment.ShipmentDataSet.ShipmentTable.Any(x => x.Status == "CLOSE");
        }

        private bool AllVoid()
        {
            // All returns true for an empty table, so a shipment with no rows also disables Void.
            return this.mappedShipment.ShipmentDataSet.ShipmentTable.All(x => x.Status == "VOID");
        }

        /// <summary>
        /// True only when at least one VOID row exists together with at least one SHIP, CLOSE or
        /// HOLD row. For example, statuses VOID and SHIP give true; VOID alone gives false; SHIP
        /// and CLOSE give false. Each lookup runs only if the previous one found nothing.
        /// </summary>
        private bool HasMixedStatus()
        {
            var anyVoid = this.mappedShipment.ShipmentDataSet.ShipmentTable.Any(x => x.Status == "VOID");
            if (anyVoid)
            {
                var anyOpen = this.mappedShipment.ShipmentDataSet.ShipmentTable.Any(x => x.Status == "SHIP");
                if (!anyOpen)
                    anyOpen = this.mappedShipment.ShipmentDataSet.ShipmentTable.Any(x => x.Status == "CLOSE");
                if (!anyOpen)
                    anyOpen = this.mappedShipment.ShipmentDataSet.ShipmentTable.Any(x => x.Status == "HOLD");
                return anyVoid & anyOpen;
            }
            return false;
        }

        /// <summary>
        /// Compute with Count(Status) and a filter returns the number of matching rows as a boxed
        /// int, which is why the casts work. Statuses SHIP, SHIP, VOID allow Hold; SHIP and CLOSE
        /// do not.
        /// </summary>
        private bool CanHoldShipment()
        {
            // Must have at least one SHIP and no CLOSE
            if ((int)
                this.mappedShipment.ShipmentDataSet.ShipmentTable.Compute("Count(Status)", "Status='SHIP'") > 0
                && (int)
                    this.mappedShipment.ShipmentDataSet.ShipmentTable.Compute("Count(Status)", "Status='CLOSE'") == 0)
                return true;
            else
                return false;
        }

        /// <summary>
        /// Statuses HOLD and VOID allow Release. HOLD and SHIP do not, which keeps Release
        /// exclusive with Hold.
        /// </summary>
        private bool CanReleaseShipment()
        {
            // Must have at least one HOLD and no SHIP
            if ((int)
                this.mappedShipment.ShipmentDataSet.ShipmentTable.Compute("Count(Status)", "Status='HOLD'") > 0
            &&
                (int)
                    this.mappedShipment.ShipmentDataSet.ShipmentTable.Compute("Count(Status)", "Status='SHIP'") == 0)
                return true;
            else
                return false;
        }

        /// <summary>
        /// Copies the ship-to fields into text boxes as-is. Null properties leave the box empty.
        /// </summary>
        private void LoadStaticData()
        {
            this.txtShipToCompany.Text = this.mappedShipment.ShipToCompany;
            this.txtShipToContact.Text = this.mappedShipment.ShipToContact;
            this.txtShipToAddress1.Text = this.mappedShipment.ShipToAddress1;
            this.txtShipToAddress2.Text = this.mappedShipment.ShipToAddress2;
            this.txtShipToAddress3.Text = this.mappedShipment.ShipToAddress3;
            this.txtShipToCity.Text = this.mappedShipment.ShipToCity;
            this.txtShipToState.Text = this.mappedShipment.ShipToState;
            this.txtShipToZip.Text = this.mappedShipment.ShipToZip;
            this.txtShipToPhone.Text = this.mappedShipment.ShipToPhone;
            this.txtShipToCountry.Text = this.mappedShipment.ShipToCountry;
            this.txtShipToEmail.Text = this.mappedShipment.ShipToEmailAddress;
        }

        /// <summary>
        /// Resets every total to zero first, so a shipment with missing data sets or no non-void
        /// rows shows zeros rather than stale values. Zone, account and service labels are set only
        /// when both a non-void package row and a non-void shipment row exist.
        /// </summary>
        private void BindTotals()
        {
            TotalFreightPub.Text = "$0.00";
            TotalFreightNeg.Text = "$0.00";
            TotalPackageSpecialServicesPub.Text = "$0.00";
            TotalPackageSpecialServicesNeg.Text = "$0.00";
            TotalPackageHandlingPub.Text = "$0.00";
            TotalPackageHandlingNeg.Text = "$0.00";
            TotalShipmentSpecialServicesPub.Text = "$0.00";
            TotalShipmentSpecialServicesNeg.Text = "$0.00";
            TotalShipmentHandlingPub.Text = "$0.00";
            TotalShipmentHandlingNeg.Text = "$0.00";
            GrandTotalPub.Text = "$0.00";
            GrandTotalNeg.Text = "$0.00";
            TotalActualWeight.Text = "0";
            TotalShipWeight.Text = "0";

            if (this.mappedShipment.PackageDataSet == null || this.mappedShipment.ShipmentDataSet == null)
            {
                return;
            }

            // Takes the first package and shipment rows whose status is not VOID, ignoring case.
            // Per-shipment totals are read from these single rows, while package handling is
            // summed separately below.
            PackageDataSet.PackageTableRow packageRow =
                this.mappedShipment.PackageDataSet.PackageTable.FirstOrDefault(x => string.Compare(x.Status, "VOID", true) != 0);
            ShipmentDataSet.ShipmentTableRow shipmentRow =
                this.mappedShipment.ShipmentDataSet.ShipmentTable.FirstOrDefault(x => string.Compare(x.Status, "VOID", true) != 0);
            decimal packageHandling = SumOfPackageHandlingCharge(this.mappedShipment);

            // RateViewer receives the session's user group, and its ViewablePub and ViewableNeg
            // calls pick what each label shows from the pub/neg pair.
            RateViewer rateViewer = new RateViewer(Session["UserGroup"] as string);

            // it is possible to have no PKG or SPMT rows of void status
            if (packageRow != null && shipmentRow != null)
            {
                TotalFreightPub.Text = ConvertToCurrency(rateViewer.ViewablePub(shipmentRow.TotalShipPubRate, shipmentRow.TotalShipNegRate));
                TotalFreightNeg.Text = ConvertToCurrency(rateViewer.ViewableNeg(shipmentRow.TotalShipPubRate, shipmentRow.TotalShipNegRate));
                TotalPackageSpecialServicesPub.Text = ConvertToCurrency(rateViewer.ViewablePub(packageRow.TotalPkgSSPubRate, packageRow.TotalPkgSSNegRate));
                TotalPackageSpecialServicesNeg.Text = ConvertToCurrency(rateViewer.ViewableNeg(packageRow.TotalPkgSSPubRate, packageRow.TotalPkgSSNegRate));
                // Handling charges have one value, so it is passed as both the pub and neg
                // argument.
                TotalPackageHandlingPub.Text = ConvertToCurrency(rateViewer.ViewablePub(packageHandling, packageHandling));
                TotalPackageHandlingNeg.Text = ConvertToCurrency(rateViewer.ViewableNeg(packageHandling, packageHandling));
                TotalShipmentSpecialServicesPub.Text = ConvertToCurrency(rateViewer.ViewablePub(packageRow.SpmtSSPubRate, packageRow.SpmtSSNegRate));
                TotalShipmentSpecialServicesNeg.Text = ConvertToCurrency(rateViewer.ViewableNeg(packageRow.SpmtSSPubRate, packageRow.SpmtSSNegRate));
                TotalShipmentHandlingPub.Text = ConvertToCurrency(rateViewer.ViewablePub(mappedShipment.ShipmentHandlingCharge, mappedShipment.ShipmentHandlingCharge));
                TotalShipmentHandlingNeg.Text = ConvertToCurrency(rateViewer.ViewableNeg(mappedShipment.ShipmentHandlingCharge, mappedShipment.ShipmentHandlingCharge));
                GrandTotalPub.Text = ConvertToCurrency(rateViewer.ViewablePub(shipmentRow.GrandTotalPubRate, shipmentRow.GrandTotalNegRate));
                GrandTotalNeg.Text = ConvertToCurrency(rateViewer.ViewableNeg(shipmentRow.GrandTotalPubRate, shipmentRow.GrandTotalNegRate));

                // Weight format depends on the shipment's service code; see ConvertToWeight.
                TotalActualWeight.Text = ConvertToWeight(mappedShipment.ActualService, shipmentRow.TotalActualWeight);
                TotalShipWeight.Text = ConvertToWeight(mappedShipment.ActualService, shipmentRow.TotalShipWeight);

                // These values end up in Label.Text, which renders as raw HTML, so they are
                // encoded through FormatText.
                DestinationZone.Text = FormatText(packageRow.Zone_ID.ToString());
                AccountNumber.Text = FormatText(mappedShipment.AccountNumber);

                ServiceSelection.Text = string.Format("{0} - {1}", FormatText(mappedShipment.CarrierAbbrev), FormatText(mappedShipment.ActualService));
                ServiceSelectionName.Text = mappedShipment.CarrierAbbrev.FormatDescription(mappedShipment.ActualService, mappedShipment.ShipMethod);
            }
        }

        /// <summary>
        /// HTML-encodes with AntiXssEncoder, mapping null to an empty string first. The false
        /// argument leaves spaces as-is.
        /// </summary>
        private string FormatText(string value)
        {
            return AntiXssEncoder.HtmlEncode(value ?? string.Empty, false);
        }

        /// <summary>
        /// Adds PackageHandlingCharge over shipment rows in SHIP, HOLD or CLOSE status, ignoring
        /// case, so VOID rows and any other status are left out. Rows charging 1.50, 2.00 and a
        /// voided 3.00 give 3.50.
        /// </summary>
        private decimal SumOfPackageHandlingCharge(dsBaseClass mappedShipment)
        {
            var result =
                mappedShipment.ShipmentDataSet.ShipmentTable
                    .Where(x =>
                        string.Compare(x.Status, "SHIP", true) == 0 ||
                        string.Compare(x.Status, "HOLD", true) == 0 ||
                        string.Compare(x.Status, "CLOSE", true) == 0);

            return result == null ? 0 : result.Sum(x => x.PackageHandlingCharge);
        }

        private decimal GetGrandTotalPub(DataTable shipment)
        {
            return GetAmount(shipment.Rows[0]["GrandTotalPubRate"]);
        }

        private decimal GetGrandTotalNeg(DataTable shipment)
        {
            return GetAmount(shipment.Rows[0]["GrandTotalNegRate"]);
        }

        private decimal GetAmount(object value)
        {
            decimal result;
            return decimal.TryParse(value.ToString(), out result) ? result : decimal.Zero;
        }

        /// <summary>
        /// Parses the value's text and formats it with the current culture's currency format ("C").
        /// Unparseable text gives the zero amount, for example "$0.00" under an en-US culture. A
        /// null value throws on ToString.
        /// </summary>
        private string ConvertToCurrency(object value)
        {
            decimal result;
            return decimal.TryParse(value.ToString(), out result) ? result.ToString("C") : decimal.Zero.ToString("C");
        }

        /// <summary>
        /// Formats a weight with two to six decimals. Service codes in the list below drop the
        /// thousands separator, so 1234.5 shows as "1234.50" for them and "1,234.50" otherwise.
        /// </summary>
        private string ConvertToWeight(string serviceCode, object value)
        {
            var decimalValues = new string[]
            {
                "DHLSMFCI", "DHLSMFCM",
                "ENDPOS1F", "ENDPOS1L", "ENDPOS1P", "ENDPOSIFCL",
                "EX1POS1", "EX1POS1LE",
                "MOVPOS1", "MOVPOS1LE",
                "PBEFCMF", "PBEFCML", "PBSPSLW",
                "POS1", "POS1L", "POS1LE", "POSI1L", "POSPSLW",
                "PWTFCPS",
                "STPPOS1", "STPPOS1LE",
                "UMII",
                "UPSMI1",
                "UPSMII2F", "UPSMII2L",
                "UPSMII3F", "UPSMII3L",
                "UPSMIPSLWI", "UPSMIPSLWM",
                "UPSMISF",
                "UPSSP"
            };

            decimal result;
            // Parsing uses the current culture and default number style, which has no exponent, so
            // a float whose text is exponent form fails here and falls to the float branch below.
            if (decimal.TryParse(value.ToString(), out result))
            {
                if (decimalValues.Contains(serviceCode))
                    return string.Format("{0:##0.00####}", result);
                return string.Format("{0:#,##0.00####}", result);
            }

            if (value is float)
            {
                try
                {
                    return string.Format("{0:#,##0.00####}", Convert.ToDouble((float)value));
                }
                catch { }
            }

            // Fallback for values that are neither parseable text nor a float.
            return string.Format("{0:#,##0.00####}", decimal.Zero);
        }

        /// <summary>
        /// Voids the single package of the clicked row. The package number comes from cell 3 of the
        /// row. Plugins run first, in order: recorder, shipments, history. A HostVoidException with
        /// AbortVoid stops the local history update; any other error still lets the local void
        /// proceed. The error is rethrown at the end, so the outer catch can turn it into a vid for
        /// the redirect.
        /// </summary>
        private void DataGrid1_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
        {
            int vid = VOID_NO_ERROR;
            try
            {
                if (e.CommandName == "Delete")
                {
                    WeltaZo.Plugins.Helpers.History.SetPackageFields(this.mappedShipment, Convert.ToInt32(e.Item.Cells[3].Text.Trim()));

                    // Handle the returned error from host
                    Exception exceptionToAlert = null;
                    bool continueVoid = true;
                    try
                    {
                        // If the recorder plugin throws, the two later plugin calls are skipped.
                        AppHelper.ShipmentRecorderPlugin.VoidPackage(mappedShipment);
                        AppHelper.ShipmentsPlugin.On_VoidPackage(mappedShipment);
                        AppHelper.ShipmentHistoryPlugin.On_VoidPackage(mappedShipment);
                    }
                    catch (HostVoidException hvex)
                    {
                        continueVoid = !hvex.AbortVoid;
                        exceptionToAlert = hvex;
                    }
                    catch (Exception ex)
                    {
                        exceptionToAlert = ex;
                    }
                    if (continueVoid)
                    {
                        // by package number
                        history.VoidPackageByPackageNumber(
                            this.mappedShipment.SiteName
                            , this.mappedShipment.OrderNumber
                            , this.mappedShipment.ShipmentNumber
                            , this.mappedShipment.CurrentPackage.ToString());

                        // 07/05/2011 Batch Order Shipping - Update the state of the batch order to void as well
                        if (BatchOrderShippingSettings.IsLicensed() && !string.IsNullOrEmpty(this.mappedShipment.InternalShipmentNumber))
                            BatchActivityDataSource.VoidBatchOrderData(
                                this.mappedShipment.InternalShipmentNumber
                                , this.mappedShipment.OrderNumber
                                , this.mappedShipment.ShipmentNumber
                                , this.mappedShipment.TrackingNumber);
                    }
                    if (exceptionToAlert != null)
                    {
                        // The grid is rebound before rethrowing, so the rethrow happens after the
                        // local void has been applied.
                        LoadDataGrid();
                        throw exceptionToAlert;
                    }
                }
            }
            catch (Exception ex)
            {
                vid = PrepareVoidException(ex);
                new TransactionExceptionLogger().Log(new TransactionException(ex));
            }
            // Redirect(url) ends the response, so nothing after it runs. A vid is appended only
            // when an error was recorded.
            Response.Redirect("ShipmentDetailMain.aspx" + GetQueryStringForVoidError(vid));
        }

        /// <summary>
        /// Reprints the label for the clicked row. It fills mappedShipment from the session (site
        /// address, user, workstation, peripheral) and from the row cells: 2 tracking number, 3
        /// package number, 4 carrier abbreviation, 5 service. It asks the history plugin for the
        /// label, then prints either a PDF report for DHL or a standard reprint.
        /// </summary>
        private void DataGrid1_ItemCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
        {
            if (e.CommandName == "PrintLabel")
            {
                int packageNumber = Convert.ToInt32(e.Item.Cells[3].Text.Trim());

                WeltaZo.Plugins.Helpers.History.SetPackageFields(this.mappedShipment, packageNumber);

                // Site fields are copied only when a SiteAddress exists in Session. Otherwise
                // mappedShipment keeps whatever site values it already had.
                Core.SiteAddress siteAddress = Session["SiteAddress"] as Core.SiteAddress;
                if (siteAddress != null)
                {
                    this.mappedShipment.SiteAddressLine1 = siteAddress.AddressLine1;
                    this.mappedShipment.SiteAddressLine2 = siteAddress.AddressLine2;
                    this.mappedShipment.SiteAddressLine3 = siteAddress.AddressLine3;
                    this.mappedShipment.SiteAlias = siteAddress.CompanyName;
                    this.mappedShipment.SiteCity = siteAddress.City;
                    this.mappedShipment.SiteContact = siteAddress.ContactName;
                    this.mappedShipment.SiteCountryName = siteAddress.CountryName;
                    this.mappedShipment.SiteEmailAddress = siteAddress.EmailAddress;
                    this.mappedShipment.SitePhoneNumber = siteAddress.PhoneNumber;
                    this.mappedShipment.SitePostalCode = siteAddress.PostalCode;
                    this.mappedShipment.SiteState = siteAddress.State;
                    this.mappedShipment.SiteTimezone = siteAddress.Timezone;
                    this.mappedShipment.SiteLocationID = siteAddress.LocationID;
                    this.mappedShipment.SiteLocationRef1 = siteAddress.LocationRef1;
                    this.mappedShipment.SiteLocationRef2 = siteAddress.LocationRef2;
                }

                this.mappedShipment.UserName = Session["UserName"] as string ?? string.Empty;
                this.mappedShipment.UserGroup = Session["UserGroup"] as string ?? string.Empty;
                this.mappedShipment.WorkstationName = Session["WorkstationName"] as string ?? string.Empty;
                this.mappedShipment.PeripheralName = Session["PeripheralName"] as string ?? string.Empty;
                this.mappedShipment.PeripheralPort = Session["PeripheralPort"] as string ?? string.Empty;
                this.mappedShipment.OrderNumber = this.mappedShipment.OrderNumber;
                this.mappedShipment.ShipmentNumber = this.mappedShipment.ShipmentNumber;
                this.mappedShipment.CurrentPackage = Convert.ToInt32(e.Item.Cells[3].Text.Trim());
                this.mappedShipment.TrackingNumber = e.Item.Cells[2].Text.Trim();
                this.mappedShipment.CarrierAbbrev = e.Item.Cells[4].Text.Trim();
                this.mappedShipment.ActualService = e.Item.Cells[5].Text.Trim();
                // The requested service is set to the same service cell as the actual service.
                this.mappedShipment.RequestedService = e.Item.Cells[5].Text.Trim();
                this.mappedShipment.LabelPrintEnabled = true;
                this.mappedShipment.LabelPrintToFile = printLabelsToFile;
                // One copy, sent to file instead of the printer when PrintLabelsToFile is set.
                this.mappedShipment.LabelQuantity = 1;

                int vid = VOID_NO_ERROR;
                try
                {
                    Components.AppHelper.ShipmentHistoryPlugin.On_LabelPrint(this.mappedShipment);
                }
                catch (Exception ex)
                {
                    vid = PrepareVoidException(ex);
                    new TransactionExceptionLogger().Log(new TransactionException(ex));
                }

                // Printing goes ahead only if On_LabelPrint succeeded. A failure redirects with
                // its vid instead.
                if (vid == VOID_NO_ERROR)
                {
                    // print a DHL label
                    if ((this.LabelIsPdf(this.mappedShipment)))
                    {
                        // does not print packing list
                        string script = Components.ReportHelper.ScriptToOpenReport("DHL Shipping Label Report", this.mappedShipment);
                        // Registers script that opens the report on the client when the page
                        // renders, so no server-side printing happens on this path.
                        this.Page.ClientScript.RegisterClientScriptBlock(typeof(System.Web.UI.Page), "openslr", script, false);
                    }
                    else
                    {
                        // all other reprints
                        ShippingLabelHelper slh = new ShippingLabelHelper(this.Page, true);
                        try
                        {
                            this.mappedShipment.GenericFormName = "Reprint";
                            slh.Print(this.mappedShipment);
                        }
                        catch (Exception ex)
                        {
                            vid = PrepareVoidException(ex);
                            new TransactionExceptionLogger().Log(new TransactionException(ex));
                            // Redirect inside the catch ends the response. The finally block below
                            // still runs first.
                            Response.Redirect("ShipmentDetailMain.aspx" + GetQueryStringForVoidError(vid));
                        }
                        finally
                        {
                            // Clears the "Reprint" form name whether printing succeeded or failed,
                            // so it does not carry over to later uses of mappedShipment.
                            this.mappedShipment.GenericFormName = null;
                        }
                    }
                }
                else
                {
                    Response.Redirect("ShipmentDetailMain.aspx" + GetQueryStringForVoidError(vid));
                }
            }
        }

        /// <summary>
        /// True only for carrier "DHL" with a PDF shipping document on record for the shipment. The
        /// data lookup runs only after the carrier check passes.
        /// </summary>
        private bool LabelIsPdf(dsBaseClass dsBase)
        {
            return
                dsBase.CarrierAbbrev == "DHL" &&
                this.dataServices.HasPdfShippingDocument(
                    dsBase.SiteName,
                    dsBase.OrderNumber,
                    dsBase.ShipmentNumber);
        }

        private bool LabelIsCommercialInvoice(dsBaseClass current)
        {
            var candidates = new List<string> { "END", "EX1", "MOV", "STP" };
            return candidates.Contains(current.CarrierAbbrev) &&
                dataServices.HasMultiPdfShippingDocument(
                    current.SiteName,
                    current.OrderNumber,
                    current.ShipmentNumber,
                    current.PackageNumber);
        }

        private bool DestinationIsMilitaryStateOrTerritory(string shipToState, string shipToZip)
        {
            StandardPostalServiceStateZipCodeInfo stateZipCode;
            return StandardPostalServiceStateZipCodeInfo.TryParse(shipToState, shipToZip, out stateZipCode)
                && (stateZipCode.StateCategory == StandardPostalServiceStateZipCodeInfo.Category.MilitaryControl || stateZipCode.StateCategory == StandardPostalServiceStateZipCodeInfo.Category.MilitaryOverseas);
        }

        /// <summary>
        /// Puts the shipment on hold: the recorder plugin first, then the history plugin, then
        /// local history. A HostHoldException with AbortHold set keeps local history unchanged. Any
        /// caught error is rethrown after the local update so the caller can report it.
        /// </summary>
        private void HoldShipment(string orderNumber, string shipmentNumber)
        {
            // Handle the returned error from host
            Exception exceptionToAlert = null;
            bool continueVoid = true;
            try
            {
                AppHelper.ShipmentRecorderPlugin.HoldShipment(mappedShipment);
                AppHelper.ShipmentHistoryPlugin.On_HoldShipment(mappedShipment);
            }
            catch (HostHoldException hhex)
            {
                continueVoid = !hhex.AbortHold;
                exceptionToAlert = hhex;
            }
            catch (Exception ex)
            {
                exceptionToAlert = ex;
            }
            if (continueVoid)
                history.HoldShipment(mappedShipment.SiteName, orderNumber, shipmentNumber);

            if (exceptionToAlert != null)
            {
                throw exceptionToAlert;
            }
        }

        /// <summary>
        /// Same sequence as HoldShipment, for release: an AbortRelease flag on HostReleaseException
        /// skips the local update, and any error is rethrown afterwards.
        /// </summary>
        private void ReleaseShipment(string orderNumber, string shipmentNumber)
        {
            // Handle the returned error from host
            Exception exceptionToAlert = null;
            bool continueVoid = true;
            try
            {
                AppHelper.ShipmentRecorderPlugin.ReleaseShipment(mappedShipment);
                AppHelper.ShipmentHistoryPlugin.On_ReleaseShipment(mappedShipment);
            }
            catch (HostReleaseException hrex)
            {
                continueVoid = !hrex.AbortRelease;
                exceptionToAlert = hrex;
            }
            catch (Exception ex)
            {
                exceptionToAlert = ex;
            }
            if (continueVoid)
                history.ReleaseShipment(mappedShipment.SiteName, orderNumber, shipmentNumber);

            if (exceptionToAlert != null)
            {
                throw exceptionToAlert;
            }
        }

        /// <summary>
        /// Sends the shipment to Shipments.aspx as a recall that returns only if the shipment has
        /// not been picked up; ReturnsShipment_Click differs only in using returnAlways.
        /// </summary>
        protected void RecallShipment_Click(object sender, EventArgs e)
        {
            var request = new ShipLinkRequest()
            {
                SiteName = this.mappedShipment.SiteName,
                OrderNumber = this.mappedShipment.OrderNumber,
                ShipmentNumber = this.mappedShipment.ShipmentNumber,
                IsRecall = true,
                RecallOption = RecallOption.returnIfNotPickedUp
            };

            // Create the URI to ShipLink, building a message with parameters and encoding it as compressed and base64 string
            string url = string.Format("{0}?{1}", this.ResolveUrl("~/Shipments.aspx"), request.ToMessage());

            // Redirect to ShipLink
            Response.Redirect(url);
        }

        protected void ReturnsShipment_Click(object sender, EventArgs e)
        {
            var request = new ShipLinkRequest()
            {
                SiteName = this.mappedShipment.SiteName,
                OrderNumber = this.mappedShipment.OrderNumber,
                ShipmentNumber = this.mappedShipment.ShipmentNumber,
                IsRecall = true,
                RecallOption = RecallOption.returnAlways
            };

            // Create the URI to ShipLink, building a message with parameters and encoding it as compressed and base64 string
            string url = string.Format("{0}?{1}", this.ResolveUrl("~/Shipments.aspx"), request.ToMessage());

            // Redirect to ShipLink
            Response.Redirect(url);
        }
        /// <summary>
        /// Voids the whole shipment. Plugins run first; the local history void, the batch order
        /// void and the packing-station hold record follow unless the host asked to abort. Any
        /// error is rethrown after the grid rebind, caught below, and turned into a vid. Session
        /// data for the host message is saved only on success.
        /// </summary>
        protected void VoidShipmentCommand_Click(object sender, EventArgs e)
        {
            int vid = VOID_NO_ERROR;
            try
            {
                // Handle the returned error from host
                Exception exceptionToAlert = null;
                bool continueVoid = true;
                try
                {
                    AppHelper.ShipmentRecorderPlugin.VoidShipment(mappedShipment);
                    AppHelper.ShipmentsPlugin.On_VoidShipment(mappedShipment);
                    AppHelper.ShipmentHistoryPlugin.On_VoidShipment(mappedShipment);
                }
                catch (HostVoidException hvex)
                {
                    continueVoid = !hvex.AbortVoid;
                    exceptionToAlert = hvex;
                }
                catch (ShipmentTransactionException stex)
                {
                    // A transaction exception that wraps a HostVoidException keeps that inner
                    // exception's abort choice. Without one, the local void still proceeds.
                    var inner = stex.InnerException as HostVoidException;
                    if (inner != null)
                    {
                        continueVoid = !inner.AbortVoid;
                    }
                    exceptionToAlert = stex;
                }
                catch (Exception ex)
                {
                    exceptionToAlert = ex;
                }
                if (continueVoid)
                {
                    history.VoidShipment(
                        this.mappedShipment.SiteName
                        , this.mappedShipment.OrderNumber
                        , this.mappedShipment.ShipmentNumber);

                    // 08/11/2010 Batch Order Shipping - Update the state of the batch order to void as well
                    if (BatchOrderShippingSettings.IsLicensed() && !string.IsNullOrEmpty(this.mappedShipment.InternalShipmentNumber))
                        BatchActivityDataSource.VoidBatchOrderData(
                            this.mappedShipment.InternalShipmentNumber
                            , this.mappedShipment.OrderNumber
                            , this.mappedShipment.ShipmentNumber
                            , this.mappedShipment.TrackingNumber);

                    // Packing stations also get a "Void" package-contents hold entry for the
                    // shipment, with an empty final argument.
                    if (PackingSettingsHelper.GetSettings(mappedShipment.WorkstationName).IsPackingStation)
                    {
                        new Core.DataServices().SavePackageContentsHold("Void", this.mappedShipment.SiteName, this.mappedShipment.OrderNumber, this.mappedShipment.ShipmentNumber, string.Empty);
                    }
                }
                if (exceptionToAlert != null)
                {
                    LoadDataGrid();
                    throw exceptionToAlert;
                }
            }
            catch (Exception ex)
            {
                vid = PrepareVoidException(ex);
            }

            // Runs before the redirect, because Redirect(url) ends the response.
            SetSessionDataForDsHostVoidCommand(vid);

            Response.Redirect("ShipmentDetailMain.aspx" + GetQueryStringForVoidError(vid));
        }

        /// <summary>
        /// Saves the void order content in Session under "VoidCommandData", but only after a
        /// successful void and when the client setting UseDsClientManagerForHostMesssages is
        /// "True". It reads the shipment from the page again rather than from the field.
        /// </summary>
        private void SetSessionDataForDsHostVoidCommand(int vid)
        {
            if (vid == VOID_NO_ERROR)
            {
                dsBaseClass mappedShipment = ((ShipmentDetailMain)Page).MappedShipment;

                if (SettingsHelper.ClientSettingEquals("UseDsClientManagerForHostMesssages", bool.TrueString))
                {
                    Session["VoidCommandData"] = DsHostConnectorHelper.GetVoidOrderContent(mappedShipment);
                }
            }
        }

        /// <summary>
        /// An error number of 4821 gives "?vid=4821"; no error gives an empty string, so the
        /// redirect goes to the bare page.
        /// </summary>
        private string GetQueryStringForVoidError(int vid)
        {
            return vid == VOID_NO_ERROR ? String.Empty : String.Format("?vid={0}", vid);
        }

        /// <summary>
        /// Wraps non-transaction exceptions in TransactionException, logs it, and stores it in
        /// Session under "VoidError" followed by a random number. That number is returned so
        /// ShipmentDetailMain.aspx can find the error from the vid query value.
        /// </summary>
        private int PrepareVoidException(Exception ex)
        {
            if (ex == null)
                return (int)ShippingPackageError.VoidNoError;

            var tex = ex as TransactionException;
            if (tex == null)
                tex = new TransactionException(ex);
            new TransactionExceptionLogger().Log(tex);

            // Place the error in a spot the LabelsPrint pagecan find it. We will redirects there
            int vid = AppHelper.GetRandomNumber();
            Session[string.Format("{0}{1}", "VoidError", vid)] = tex;

            return vid;
        }

        private string FormatReportLink(string value)
        {
            if (value == null || value.Length == 0)
            {
                return string.Empty;
            }

            if (value.StartsWith("http://") || value.StartsWith("https://"))
            {
                return value;
            }
            else
            {
                return "../" + value;
            }
        }

        /// <summary>
        /// Decides from the session's user group, compared case-insensitively. A missing group
        /// counts as "User", so both it and "CSR" are denied, and any other group may void.
        /// </summary>
        public bool UserCanVoid(string userName)
        {
            string userGroup = this.Session["UserGroup"] as string ?? "User";
            if (userGroup.Equals("CSR", StringComparison.InvariantCultureIgnoreCase))
            {
                return false;
            }
            else if (userGroup.Equals("User", StringComparison.InvariantCultureIgnoreCase))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Returns false when HidePackageTrackingLinks is "True". Otherwise the tracking helper
        /// decides from the shipment-level carrier and service, so the whole Track column shows or
        /// hides together.
        /// </summary>
        public bool PackageHasTracking(dsBaseClass dsBase)
        {
            if (SettingsHelper.ApplicationSettingEquals("HidePackageTrackingLinks", bool.TrueString))
                return false;

            return PackageTrackingLinkHelper.IsSupported(dsBase.CarrierAbbrev, dsBase.ActualService);
        }

        /// <summary>
        /// Sets up each data row's buttons and links from its status. Cell 4 holds the carrier, 5
        /// the service, 6 the service name, 8 the status, 2 the tracking number, 3 the package
        /// number and 11 the close time. The footer branch shows the carrier compliance notice and
        /// logo.
        /// </summary>
        protected void DataGrid1_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
        {
            if (e.Item.ItemType == System.Web.UI.WebControls.ListItemType.Item
                || e.Item.ItemType == System.Web.UI.WebControls.ListItemType.AlternatingItem)
            {
                // Conform the service description
                e.Item.Cells[6].Text = e.Item.Cells[4].Text.FormatDescription(e.Item.Cells[5].Text, e.Item.Cells[6].Text);

                // The status is upper-cased and written back, so later exact comparisons such as
                // status == "CLOSE" match regardless of the stored case.
                string status = e.Item.Cells[8].Text.Trim().ToUpper();
                e.Item.Cells[8].Text = status;

                System.Web.UI.WebControls.LinkButton linkButtonControl = e.Item.FindControl("PrintLabelButton") as System.Web.UI.WebControls.LinkButton;
                if (linkButtonControl != null)
                {
                    // Only CLOSE rows are tested for reprint; VOID rows are always disabled, and
                    // other statuses keep the button's markup state.
                    if (status.Equals("CLOSE", StringComparison.InvariantCultureIgnoreCase))
                        linkButtonControl.Enabled = AllowLabelReprint(e.Item.Cells[4].Text, status, e.Item.Cells[11].Text);

                    if (status.Equals("VOID", StringComparison.InvariantCultureIgnoreCase))
                        linkButtonControl.Enabled = false;

                    // For disabled reprint buttons.  Remove link and tooltip, also change link color
                    if (!linkButtonControl.Enabled)
                    {
                        // Disabled link buttons get a no-op client click and the "noaction" class,
                        // so they look and act inert in the browser.
                        linkButtonControl.OnClientClick = "javascript:void(0);";
                        linkButtonControl.CssClass = "noaction";
                    }

                    // 05/18/2016 - printing a label to file turns on labels. Let's show users that label print is enabled but to file.
                    if (linkButtonControl.Enabled)
                    {
                        var printToFileIndicator = e.Item.FindControl("PrintToFileIndicator") as System.Web.UI.WebControls.Label;
                        if (printToFileIndicator != null)
                        {
                            printToFileIndicator.Visible = this.printLabelsToFile;
                        }
                    }
                }

                // Tracking Link
                var trackingLink = e.Item.FindControl("TrackPackage") as System.Web.UI.WebControls.HyperLink;
                if (trackingLink != null)
                {
                    // A null result means the carrier and service have no tracking link, so the
                    // link gets no text or icon.
                    var trackingItem = PackageTrackingLinkHelper.GetPackageTrackingLinkItem(e.Item.Cells[4].Text, e.Item.Cells[5].Text, e.Item.Cells[2].Text);
                    if (trackingItem != null)
                    {
                        // The link only navigates for CLOSE packages; other statuses show the
                        // carrier text as a disabled link.
                        if (status == "CLOSE")
                        {
                            // Enable the link
                            trackingLink.NavigateUrl = trackingItem.TrackingLink.ToString();
                        }
                        else
                        {
                            // Disable the link
                            trackingLink.CssClass = "noaction";
                            trackingLink.Enabled = false;
                        }

                        var span = new System.Web.UI.HtmlControls.HtmlGenericControl("span");
                        // InnerText HTML-encodes its value, so the &reg; and &copy; entities are
                        // replaced with the actual characters to keep them from showing literally.
                        span.InnerText = trackingItem.DisplayName.Replace("&reg;", "®").Replace("&copy;", "©");
                        trackingLink.Controls.Add(span);

                        // add an icon after the text content
                        var icon = new System.Web.UI.HtmlControls.HtmlGenericControl("span");
                        icon.Attributes.Add("class", "fa fa-external-link-alt");
                        icon.Style.Add("margin-left", " 4px");
                        trackingLink.Controls.Add(icon);
                    }
                }

                // Void Package LinkButton
                System.Web.UI.WebControls.LinkButton voidPackageButton = e.Item.FindControl("VoidPackage") as System.Web.UI.WebControls.LinkButton;
                if (voidPackageButton != null)
                {
                    // A package can be voided individually only while it is neither VOID nor
                    // CLOSE, for example SHIP or HOLD.
                    voidPackageButton.Enabled = (
                        !status.Equals("VOID", StringComparison.InvariantCultureIgnoreCase) &&
                        !status.Equals("CLOSE", StringComparison.InvariantCultureIgnoreCase));

                    if (!voidPackageButton.Enabled)
                        voidPackageButton.CssClass = "noaction";

                    voidPackageButton.ToolTip = string.Format(
                        "Void PKG# {0} in order: {1} shipment: {2}",
                        e.Item.Cells[3].Text.Trim(),
                        this.mappedShipment.OrderNumber,
                        this.mappedShipment.ShipmentNumber);
                }

                System.Web.UI.WebControls.Button holdReleaseButton = e.Item.FindControl("HoldReleasePackage") as System.Web.UI.WebControls.Button;
                if (holdReleaseButton != null)
                {
                    // SHIP rows offer Hold and HOLD rows offer Release; other statuses keep the
                    // button's markup state. The returns end the handler for that row, as nothing
                    // follows in this branch.
                    if (status.Equals("SHIP", StringComparison.InvariantCultureIgnoreCase))
                    {
                        holdReleaseButton.Enabled = true;
                        holdReleaseButton.Text = " Hold ";
                        holdReleaseButton.CommandName = "Hold";
                        return;
                    }
                    else if (status.Equals("HOLD", StringComparison.InvariantCultureIgnoreCase))
                    {
                        holdReleaseButton.Enabled = true;
                        holdReleaseButton.Text = "Release";
                        holdReleaseButton.CommandName = "Release";
                        return;
                    }
                }
            }
            else if (e.Item.ItemType == System.Web.UI.WebControls.ListItemType.Footer)
            {
                // The footer makes its own history query and reads the carrier from the first row.
                // It stops when no table or no row comes back.
                DataSet dataset = history.ShipmentDetail(
                    this.mappedShipment.SiteName,
                    this.mappedShipment.OrderNumber,
                    this.mappedShipment.ShipmentNumber);

                if (dataset.Tables.Count == 0 || dataset.Tables[0].Rows.Count == 0)
                    return;

                string complianceText = dataset.Tables[0].Rows[0]["CarrierAbbreviation"].ToString().ComplianceNotice();
                if (!string.IsNullOrEmpty(complianceText))
                {
                    var noticeLabel = e.Item.FindControl("ComplianceNoticeLabel") as System.Web.UI.WebControls.Label;
                    // Returning here also skips the logo step below.
                    if (noticeLabel == null)
                        return;

                    noticeLabel.Text = complianceText;
                    noticeLabel.Visible = true;
                }

                if (!string.IsNullOrEmpty(dataset.Tables[0].Rows[0]["CarrierAbbreviation"].ToString().ComplianceLogo()))
                {
                    var compliantImage = e.Item.FindControl("CarrierLogo") as System.Web.UI.WebControls.Image;
                    if (compliantImage == null)
                        return;

                    compliantImage.Visible = true;
                    compliantImage.ImageUrl = "~/Content/Images/FedExLogo.png"; //We have Fedex work as DHL and have hard coded for now.
                }
            }
        }

        /// <summary>
        /// Returns true for any status other than Close, ignoring case, and for Close when
        /// EnableLabelForClosedPackage is "True". Otherwise reprint is allowed only until 23:59:59
        /// of the close day. For example, a package closed at 14:30 can be reprinted until one
        /// second before the next midnight, local time, and an unparseable close time blocks
        /// reprint.
        /// </summary>
        public static bool AllowLabelReprint(string carrierAbbreviation, string status, string closeDateTime)
        {
            if (string.IsNullOrEmpty(status) || !status.Equals("Close", StringComparison.CurrentCultureIgnoreCase))
            {
                return true;
            }

            if (EnableLabelForClosedPackage)
            {
                return true;
            }

            if (IsDate(closeDateTime))
            {
                DateTime end;
                // Parsing uses the current culture, the same one IsDate used, so this parse
                // succeeds whenever IsDate returned true.
                DateTime start = DateTime.Parse(closeDateTime);
                start = start.Date;
                start = start.AddDays(1);
                end = start.AddSeconds(-1);
                if (end.CompareTo(DateTime.Now) > 0)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Null and empty strings return false before TryParse is tried.
        /// </summary>
        private static bool IsDate(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return false;
            }

            DateTime dummy;
            return DateTime.TryParse(value, out dummy);
        }

        private static bool EnableLabelForClosedPackage
        {
            get
            {
                return SettingsHelper.ApplicationSettingEquals("EnableLabelForClosedPackage", bool.TrueString);
            }
        }

        /// <summary>
        /// Runs the action named by the CommandName that LoadDataGrid stored on the
        /// HoldReleaseShipment button, which survives postback in view state. A missing button does
        /// nothing. Errors redirect with a vid, and success redirects with a random rid value, so
        /// each redirect URL differs.
        /// </summary>
        protected void HoldReleaseShipmentCommand_Click(object sender, EventArgs e)
        {
            var holdReleaseShipmentButton = this.FindControl("HoldReleaseShipment") as System.Web.UI.WebControls.Button;
            if (holdReleaseShipmentButton == null)
                return;

            int vid = VOID_NO_ERROR;
            try
            {
                if (holdReleaseShipmentButton.CommandName == "Hold")
                {
                    HoldShipment(this.mappedShipment.OrderNumber, this.mappedShipment.ShipmentNumber);
                }
                if (holdReleaseShipmentButton.CommandName == "Release")
                {
                    ReleaseShipment(this.mappedShipment.OrderNumber, this.mappedShipment.ShipmentNumber);
                }
            }
            catch (Exception ex)
            {
                vid = PrepareVoidException(ex);
            }

            if (vid != VOID_NO_ERROR)
            {
                Response.Redirect("ShipmentDetailMain.aspx" + GetQueryStringForVoidError(vid));
                return;
            }

            // Redirect back to parent page
            Response.Redirect(string.Format("ShipmentDetailMain.aspx?rid={0}", AppHelper.GetRandomNumber()));
        }

        /// <summary>
        /// Merges the footer into two cells. With 12 cells, count is 11: cells 11 down to 2 are
        /// removed, and cell 0 spans 11 columns, so together with cell 1 the footer covers all 12
        /// columns.
        /// </summary>
        protected void DataGrid1_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
        {
            if (e.Item.ItemType == System.Web.UI.WebControls.ListItemType.Footer)
            {
                int count = e.Item.Cells.Count - 1;
                for (int i = count; i > 1; i--)
                {
                    e.Item.Cells.RemoveAt(i);
                }

                e.Item.Cells[0].ColumnSpan = count;
            }
        }
    }
}
