/*
 * Resets the shipment page, opens its side panels and moves data between the shared dsBase object
 * and the form controls. A reset clears the plugin's page state, several session keys, the
 * drop-downs and the text boxes, then rebuilds dsBase from defaults and restores the ship date and
 * focus. Most button and link handlers first copy the form into dsBase with BindToBaseClass, check
 * it, and then register a jQuery ready script that opens a named side panel; any error goes to
 * ExceptionHandler. Address-book loaders overwrite dsBase from a user or site entry and store it
 * in Session, while the box-size and weight helpers move values between dsBase and the controls.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web.UI;
using System.Web.UI.WebControls;
using WeltaZo.Plugins;
using WeltaZo.Plugins.dsBaseClass;
using WeltaZo.Plugins.Helpers;
using WeltaZo.Plugins.Settings;
using WeltaZo.Web.Components;
using WeltaZo.Web.Core.AddressBook;
using WeltaZo.Web.Core.UserAddressBook;
using WeltaZo.Web.Management;
using WeltaZo.Web.Support;



namespace WeltaZo.Web
{
    public partial class Shipments : BasePage
    {
        /// <summary>
        /// Returns the form to a blank state for a new shipment. ResetButton_Click calls it after
        /// ResetSessions has rebuilt dsBase, so the steps here change only the controls.
        /// </summary>
        private void ClearTextBoxes()
        {
            // Index 0 of the carrier list is the "no carrier" entry; other handlers treat
            // SelectedIndex 0 as "carrier not chosen".
            ddlCarrier.SelectedIndex = 0;
            ddlAccount.Items.Clear();
            ServiceList1.ClearList();

            // The package counters restart at package 1 of 1.
            this.txtCurrentPackage.Text = "1"; // DSHC-493
            this.txtTotalPackages.Text = "1";

            // The address book checkbox stays checked if the user had already checked it. The
            // setting can only turn it on, never off.
            this.chkAddressBook.Checked = commonSettings.AddressBookSelected || this.chkAddressBook.Checked;
            this.chkNonOrder.Checked = false;
            this.chkReprocess.Checked = false;
            this.PrintToFileIndicator.Visible = commonSettings.PrintToFile;
            txtTotalNumLabels.Text = "1";
            txtMultiBox.Text = "1";
            // Clear the weight
            this.ResetWeightAndDims();
            // Clear the text boxes
            foreach (var widget in Panel1.Controls.OfType<WebControl>())
            {
                // Only the children of WebControls inside Panel1 are cleared. A TextBox placed
                // directly in Panel1 has no child controls, so this check skips it. Because this
                // loop runs after ResetWeightAndDims, any weight or dimension box inside such a
                // container ends up empty rather than "0".
                if (widget.Controls != null && widget.Controls.Count > 0)
                {
                    foreach (var textBox in widget.Controls.OfType<TextBox>())
                    {
                        textBox.Text = string.Empty;
                    }
                }
            }
            

            //DSHC-1354: Set today's date upon shipment page being displayed.
            SetShipDateText();

            // Focus is set last, after every control has been reset.
            SetFocusToOrderNumber();
        }

        /// <summary>
        /// Fills the ship date from Session["LastShipDate"] when the UseLastShipDate setting is on
        /// and that value parses to a date. In every other case, including an unparsable session
        /// value, it falls back to today. Both paths use ToShortDateString, so the text follows the
        /// current culture.
        /// </summary>
        private void SetShipDateText()
        {
            if (commonSettings.UseLastShipDate && Session["LastShipDate"] != null)
            {
                var lastShipDate = GetOptionalDate(Session["LastShipDate"].ToString());
                if (lastShipDate.HasValue)
                {
                    this.txtShipDate.Text = lastShipDate.Value.ToShortDateString();
                    return;
                }
            }

            this.txtShipDate.Text = System.DateTime.Today.ToShortDateString();
        }


        /// <summary>
        /// Blanks the weight, puts 0 in each dimension and returns the box-size list to its first
        /// entry. It also resets the dimension boxes' CSS class.
        /// </summary>
        private void ResetWeightAndDims()
        {
            this.txtWeight.Text = string.Empty;
            this.txtHeight.Text = "0";
            this.txtLength.Text = "0";
            this.txtWidth.Text = "0";
            // The hidden rawWeight field is cleared along with the visible weight box, so no old
            // weight remains after the reset.
            this.rawWeight.Value = string.Empty;


            // The guard stops the code from setting an index on an empty list when no box sizes
            // were loaded.
            if (this.ddlBoxSizes.Items.Count > 0)
            {
                this.ddlBoxSizes.SelectedIndex = 0;
            }

            this.txtLength.CssClass = "domain-dim";
            this.txtWidth.CssClass = "domain-dim";
            this.txtHeight.CssClass = "domain-dim";
        }

        /// <summary>
        /// Does nothing while dsBase is null; otherwise it reloads the shipping notes from it.
        /// </summary>
        private void ResetShippingNotes()
        {
            if (this.dsBase == null)
            {
                return;
            }

            this.ReloadShippingNotes();
        }


        /// <summary>
        /// Clears the per-shipment session keys and drop-downs, then replaces dsBase with a freshly
        /// built object that carries the defaults.
        /// </summary>
        private void ResetSessions()
        {
            // qrid is set to null, while the keys below are removed outright.
            Session["qrid"] = null;

            Session.Remove("UnlockControls");
            Session.Remove("PkgCntItemNumber");
            Session.Remove("DSHC-GetOrder");
            Session.Remove("IsPacking");

            // Clear out drop downs
            foreach (var widget in Panel1.Controls.OfType<WebControl>())
            {
                if (widget.Controls != null && widget.Controls.Count > 0)
                {
                    foreach (var ddl in widget.Controls.OfType<DropDownList>())
                    {
                        if (ddl.Items.Count > 0)
                        {
                            // ShipToCountry is set by value, not by index. If no item has that
                            // value, the SelectedValue setter throws ArgumentOutOfRangeException.
                            // Every other non-empty list goes back to its first item.
                            if (ddl.ID.Equals("ShipToCountry"))
                            {
                                ddl.SelectedValue = "UNITED STATES";
                            }
                            else
                            {
                                // DSHC-231
                                ddl.SelectedIndex = 0;
                            }
                        }
                    }
                }
            }

            // Get and load dsBase a second time to get the defaults
            this.dsBase = this.MakeBaseClass();
            // The defaults are loaded after the drop-downs are cleared, so DoSetData's values
            // replace the index-0 choices made above.
            this.DoSetData(this.dsBase, false);
        }


        /// <summary>
        /// Resets the page while keeping going after a plugin failure. The exception from ResetPage
        /// is held until the local reset is done, and only then reported.
        /// </summary>
        protected void ResetButton_Click(object sender, EventArgs e)
        {
            // This reads the order number before ResetSessions replaces dsBase. The last ship date
            // is dropped only when no order was loaded.
            if (string.IsNullOrEmpty(this.dsBase.OrderNumber))
            {
                Session["LastShipDate"] = null;
            }

            Exception error = null;
            try
            {
                this.shipmentPlugin.ResetPage();
            }
            catch (Exception ex)
            {
                error = ex;
            }

            // Order matters: sessions and dsBase are reset first, then the controls are cleared,
            // and then any error is shown.
            this.ResetSessions();
            this.ClearTextBoxes();
            this.HideErrorMessage();
            this.DisplayOrderPackagesInfo(false);

            // The batch request is dropped whether or not the plugin reset succeeded.
            Session["BatchShipRequest"] = null;

            // A held plugin error is reported instead of redirecting. The redirect happens only
            // when there was no error and the session flag holds the text "True".
            if (error != null)
            {
                this.ExceptionHandler(error);
            }
            else if ((Session["UnlockControls"] as string ?? string.Empty) == bool.TrueString)
            {
                Response.Redirect("Shipments.aspx");
            }
            
            SetFocusToOrderNumber();
        }// End protected void ResetButton_Click(object sender, EventArgs e)


        /// <summary>
        /// Opens the special services side panel. It needs a carrier, because index 0 means none
        /// was picked. The form is bound to dsBase first so the panel sees the current values.
        /// </summary>
        protected void btnSpecialServices_Click(object sender, EventArgs e)
        {
            try
            {
                if (this.ddlCarrier.SelectedIndex == 0)
                {
                    throw new ArgumentException("Please choose a carrier and service");
                }

                this.BindToBaseClass();



                string startup_script = "$(document).ready(function(){openSidePanel('SpecialServicesSidePanel',true);});";

                ClientScript.RegisterClientScriptBlock(typeof(Page), "opensscont", startup_script, true);
            }
            catch (Exception err)
            {
                ExceptionHandler(err);
            }
        }


        /// <summary>
        /// Opens SpecialService.aspx in a centred 525 by 525 window for the given level. Unlike the
        /// click handlers, it does not catch exceptions, so the caller must handle the "choose a
        /// carrier" error.
        /// </summary>
        protected void OpenSpecialServices(string scope)
        {
            if (this.ddlCarrier.SelectedIndex == 0)
            {
                throw new ArgumentException("Please choose a carrier and service");
            }

            this.BindToBaseClass();

            string startup_script = string.Format("openWindowCenter('SpecialService.aspx?level={0}','',window,{1},{2},'width=525,height=525,scrollbars=1');",
                scope, 525, 525);
            // The script key includes the scope, so requests for different levels on one postback
            // each register their own block.
            ClientScript.RegisterClientScriptBlock(typeof(Page), "openfor" + scope, startup_script, true);
        }

        /// <summary>
        /// Binds the form first, then requires both an order number and a shipment number in dsBase
        /// before opening the package panel.
        /// </summary>
        protected void btnSwog_Click(object sender, EventArgs e)
        {
            try
            {
                this.BindToBaseClass();

                if (string.IsNullOrEmpty(this.dsBase.OrderNumber))
                {
                    throw new ArgumentException("Please enter an order number");
                }

                if (string.IsNullOrEmpty(this.dsBase.ShipmentNumber))
                {
                    throw new ArgumentException("Please enter a shipment number");
                }

                string startup_script = "$(document).ready(function(){openSidePanel('PackageSwogSidePanel',true);});";
                ClientScript.RegisterClientScriptBlock(typeof(Page), "openpkgswog", startup_script, true);
            }
            catch (Exception err)
            {
                this.ExceptionHandler(err);
            }
        }

        /// <summary>
        /// Forwards the fields of the given dsBase to the named-argument overload below.
        /// </summary>
        private void PrintHazmatShippingPaper(dsBaseClass dsBase)
        {
            this.PrintHazmatShippingPaper(
				siteName: dsBase.SiteName,
				orderNumber: dsBase.OrderNumber,
				shipmentNumber: dsBase.ShipmentNumber,
				packageNumber: dsBase.CurrentPackage,
				carrierAbbreviation: dsBase.CarrierAbbrev,
				serviceCode: dsBase.ActualService
			);
        }

        /// <summary>
        /// Only DALSALOR, FDX and SDD get a hazmat paper; any other carrier returns silently. The report
        /// name is built from the abbreviation, for example "DALSALOR Hazardous Materials Shipping
        /// Paper".
        /// </summary>
        private void PrintHazmatShippingPaper(string siteName, string orderNumber, string shipmentNumber, int packageNumber, string carrierAbbreviation, string serviceCode)
		{
			var supportedCarriers = new List<string>(new[] { "DALSALOR", "FDX", "SDD" });
            if (!supportedCarriers.Contains(carrierAbbreviation))
			{
				return;
			}

            // The report script is built from this.dsBase, not from the other arguments passed in.
            var report = ReportHelper.ScriptToOpenReport(string.Format("{0} Hazardous Materials Shipping Paper", carrierAbbreviation), this.dsBase, false);
            // The key carries the current package number. ASP.NET ignores a second block with the
            // same type and key, so each package gets one hazmat script per request.
            var key = string.Concat("DoShowHazRpt", this.dsBase.CurrentPackage);
            ClientScript.RegisterClientScriptBlock(typeof(Page), key, "$(document).ready(function() { " + report + ";});", true);
        }// End private void PrintHazmatShippingPaper(dsBaseClass dsBase)

        /// <summary>
        /// Registers the "Bill Of Lading" report script for this.dsBase. Passing false for
        /// addScriptTags makes ASP.NET emit the returned text as it is.
        /// </summary>
        private void PrintBillOfLading(string sSiteName, string sOrderNumber, string sShipmentNumber, string sPackageNumber)
        {
            string Script = ReportHelper.ScriptToOpenReport("Bill Of Lading", this.dsBase);
            ClientScript.RegisterClientScriptBlock(typeof(Page), "openbol", Script, false);
        }


        /// <summary>
        /// Opens the DHL shipping label report only when the carrier is DHL and the data service
        /// reports a stored PDF document for this site, order and shipment. Otherwise it returns
        /// without registering anything.
        /// </summary>
        private void LabelIsPdf(dsBaseClass dsBase)
        {
            if (dsBase.CarrierAbbrev != "DHL" || this.dataServices.HasPdfShippingDocument(dsBase.SiteName, dsBase.OrderNumber, dsBase.ShipmentNumber) == false)
            {
                return;
            }

            string Script = ReportHelper.ScriptToOpenReport("DHL Shipping Label Report", dsBase);
            ClientScript.RegisterClientScriptBlock(typeof(Page), "openslr", Script, false);
        }


        private void StampsDotComPerPackageCommercialInvoice(dsBaseClass dsBase)
        {
        }

        private bool LabelIsCommercialInvoiceOnly(dsBaseClass dsBase)
        {
            return false;
        }// End private bool LabelIsCommercialInvoiceOnly(dsBaseClass dsBase)

        /// <summary>
        /// Returns true when the ship-to state and zip parse to an APO or territory category. If
        /// TryParse fails, the result is false.
        /// </summary>
        private bool DestinationIsMilitaryStateOrTerritory()
        {
            StandardPostalServiceStateZipCodeInfo stateZipCodeInfo;
            if (StandardPostalServiceStateZipCodeInfo.TryParse(dsBase.ShipToState, dsBase.ShipToZip, out stateZipCodeInfo))
            {
                return stateZipCodeInfo.StateCategory == StandardPostalServiceStateZipCodeInfo.Category.APO ||
                        stateZipCodeInfo.StateCategory == StandardPostalServiceStateZipCodeInfo.Category.Territory;
            }

            return false;
        }

        /// <summary>
        /// The service selected in ServiceList1 is checked first. If nothing is selected, or the
        /// selection is domestic, it looks up dsBase.RequestedService for the site instead. A null
        /// summary from that lookup counts as not international.
        /// </summary>
        private bool CurrentServiceIsInternational()
        {
			if (this.ServiceList1.HasSelected() && this.ServiceList1.SelectedServiceIsInternational)
			{
				return true;
			}

			var serviceSummary = SiteCarrierHelper.ListServiceData(dsBase.SiteName, dsBase.RequestedService);
            return serviceSummary != null && serviceSummary.ServiceIsInternational;
        }// End private bool CurrentServiceIsInternational()

        /// <summary>
        /// Prepares export data and opens the international side panel. When no carrier is set but
        /// the shipment is rate-shopped, it first works out which carrier export info should
        /// expect.
        /// </summary>
        protected void lnkbtnInternational_Click(object sender, EventArgs e)
        {
            try
            {
                this.BindToBaseClass();

                // This runs only if CarrierAbbrev is empty and either a rate-shop group is set or
                // the service list itself is a rate-shop list.
                if (string.IsNullOrEmpty(this.dsBase.CarrierAbbrev)
                    && (!string.IsNullOrEmpty(this.dsBase.RateShopGroup) || this.ServiceList1.IsRateShopServiceList))
                {
                    using (DataSet groupServices = SiteCarrierHelper.ListServicesInRateShopGroup(this.dsBase.SiteName, this.dsBase.RateShopGroup))
                    {
                        if (AppHelper.HasRows(groupServices))
                        {
                            // This counts distinct carriers in the group. For example, rows FDX,
                            // FDX, FDX give 1, so that carrier is used directly; rows FDX and UPS
                            // give 2, so the group is rated instead.
                            int carrierCount = groupServices.Tables[0].AsEnumerable()
                                .Select(row => row["CarrierAbbreviation"].ToString())
                                .Distinct()
                                .Count();

                            if (carrierCount == 1)
                            {
                                string carrierAbbreviation = groupServices.Tables[0].Rows[0]["CarrierAbbreviation"].ToString();
                                // ExportInfo is created on demand so that only the expected
                                // carrier needs to be set on it.
                                if (this.dsBase.ExportInfo == null)
                                {
                                    this.dsBase.ExportInfo = new SimpleExportInfo();
                                }

                                this.dsBase.ExportInfo.ExpectedCarrierAbbreviation = carrierAbbreviation;
                            }
                            else
                            {
                                // With several carriers, the expected carrier comes from the first
                                // row of the rate-shop result. If that result has no rows,
                                // ExpectedCarrierAbbreviation stays as it was.
                                using (DataSet rates = RatingHelper.GetRateShopArray(this.dsBase))
                                {
                                    if (AppHelper.HasRows(rates))
                                    {
                                        string carrierAbbreviation = rates.Tables[0].Rows[0]["CarrierAbbreviation"].ToString();
                                        if (this.dsBase.ExportInfo == null)
                                        {
                                            this.dsBase.ExportInfo = new SimpleExportInfo();
                                        }

                                        this.dsBase.ExportInfo.ExpectedCarrierAbbreviation = carrierAbbreviation;
                                    }
                                }
                            }
                        }
                    }
                }

                // The plugin returns the dsBase the page keeps. This happens before the panel
                // opens, so the panel shows the plugin's changes.
                this.dsBase = this.shipmentPlugin.Before_International(this.dsBase);

                string startup_script = "$(document).ready(function(){openSidePanel('InternationalSidePanel',true);});";
                ClientScript.RegisterClientScriptBlock(typeof(Page), "openpkgcom", startup_script, true);
            }
            catch (Exception err)
            {
                this.ExceptionHandler(err);
            }
        }

        /// <summary>
        /// Opens the package contents side panel. It picks the packing version of the panel when
        /// this workstation's packing settings mark it as a packing station.
        /// </summary>
        protected void lnkPackageContents_Click(object sender, EventArgs e)
        {
            try
            {
                // The item number is set to empty before binding, so the panel starts with no item
                // chosen.
                Session["PkgCntItemNumber"] = string.Empty;
                this.BindToBaseClass();

                try
                {
                    AppHelper.PackageContentsPlugin.Before_PackageContents(this.dsBase);
                }
                catch (TransactionException ex)
                {
                    // A TransactionException that wraps OrderNotFoundException is swallowed so
                    // that contents can still be entered without a known order. Any other inner
                    // cause is rethrown to the outer catch.
                    if (!(ex.InnerException is OrderNotFoundException))
                    {
                        throw;
                    }
                }

                string startup_script;
                if (PackingSettingsHelper.GetSettings(this.dsBase.WorkstationName).IsPackingStation)
                {
                    startup_script = "$(document).ready(function(){openSidePanel('PackageContentsPackingSidePanel',true);});";
                }
                else
                {
                    startup_script = "$(document).ready(function(){openSidePanel('PackageContentsSidePanel',true);});";
                }

                ClientScript.RegisterClientScriptBlock(typeof(Page), "openpkgcon", startup_script, true);
            }
            catch (Exception err)
            {
                this.ExceptionHandler(err);
            }
        }

        /// <summary>
        /// Opens the hazmat side panel only when a carrier is chosen and the requested service
        /// offers one of the hazardous special services.
        /// </summary>
        protected void lnkPackageHazmat_Click(object sender, EventArgs e)
        {
            try
            {
                if (this.ddlCarrier.SelectedIndex == 0)
                {
                    throw new ArgumentException("Please choose a carrier and service");
                }

                this.BindToBaseClass();

                if (!this.ServiceHasHazSpecialService(this.dsBase.SiteName, this.dsBase.RequestedService))
                {
                    throw new ArgumentException("Hazardous Materials not available for carrier service");
                }

                string startup_script = "$(document).ready(function(){openSidePanel('PackageHazmatSidePanel',true);});";
                ClientScript.RegisterClientScriptBlock(typeof(Page), "openpkgcon", startup_script, true);
            }
            catch (Exception err)
            {
                this.ExceptionHandler(err);
            }
        }

        /// <summary>
        /// Returns true if any special service available for the site and service matches one of
        /// the three names below, ignoring case. With no rows, the result is false.
        /// </summary>
        private bool ServiceHasHazSpecialService(string siteName, string requestedService)
        {
            DataSet availableServices = SpecialServiceContent.GetAvailable(siteName, requestedService);
            if (!AppHelper.HasRows(availableServices))
            {
                return false;
            }

            var hazardousServiceNames = new[] { "Hazardous Materials", "Accessible Dangerous Goods", "Inaccessible Dangerous Goods" };
            foreach (var serviceName in hazardousServiceNames)
            {
                if (availableServices.Tables[0].AsEnumerable().Any(row => row["SpecialServiceName"].ToString().Equals(serviceName, StringComparison.OrdinalIgnoreCase)))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Copies the published and negotiated rates from the first row of the first table only.
        /// Other rows are ignored, and an empty result leaves both values unchanged.
        /// Convert.ToDecimal throws if either column holds DBNull.
        /// </summary>
        private void SetAlternateRate(DataSet dsRate)
        {
            if (dsRate.Tables.Count > 0 && dsRate.Tables[0].Rows.Count > 0)
            {
                this.dsBase.AltPubRate = Convert.ToDecimal(dsRate.Tables[0].Rows[0]["PubRate"]);
                this.dsBase.AltNegRate = Convert.ToDecimal(dsRate.Tables[0].Rows[0]["NegRate"]);
            }
        }

        /// <summary>
        /// Picks the sender name in this order: CompanyAlias, CompanyName, SiteAlias, then siteName
        /// itself. For example, a row with an empty alias and CompanyName "Acme" returns "Acme". A
        /// missing site or empty table also returns siteName.
        /// </summary>
        protected string GetFromCompanyName(string siteName)
        {
            DataSet site = this.dataServices.ListSiteByName(siteName);
            if (site == null || site.Tables.Count == 0 || site.Tables[0].Rows.Count == 0)
            {
                return siteName;
            }

            DataRow row = site.Tables[0].Rows[0];
            if (row["CompanyAlias"].ToString().Length > 0)
            {
                return row["CompanyAlias"].ToString();
            }

            if (row["CompanyName"].ToString().Length > 0)
            {
                return row["CompanyName"].ToString();
            }

            if (row["SiteAlias"].ToString().Length > 0)
            {
                return row["SiteAlias"].ToString();
            }

            return siteName;
        }

        /// <summary>
        /// Fills the box-size list for the session's site and the selected carrier, then makes the
        /// list and the dimension boxes agree with dsBase.
        /// </summary>
        private void PopulateBoxSizes()
        {
			
			// With no site in session, the list is emptied and the dimension boxes are left as
			// they are.
			string sSiteName = Session["SiteName"] as string ?? string.Empty;			
			if(sSiteName.Length == 0)
			{
				this.ddlBoxSizes.Items.Clear();
				return;
			}

			// The carrier is taken from the item's display text, not its value, and is null when
			// nothing is selected.
			string CarrierAbbreviation = (this.ddlCarrier.SelectedItem == null ? null : this.ddlCarrier.SelectedItem.Text);
			var boxSizes = new ListOfBoxSizes(sSiteName, CarrierAbbreviation);

			this.ddlBoxSizes.Visible = true;
			this.ddlBoxSizes.Items.Clear();
			this.ddlBoxSizes.Items.AddRange(boxSizes.ToListItems());

			// Each branch below is chosen by whether dsBase.Dimensions parses to non-zero
			// dimensions.
			var dimensionInfo = DimensionInfo.Parse(this.dsBase.Dimensions);
			// When the list is empty it is disabled, but any stored dimensions are still shown as
			// whole numbers.
			if (this.ddlBoxSizes.Items.Count == 0)
			{
				this.ddlBoxSizes.Enabled = false;
				if (dimensionInfo.HasDimensions)
				{
					this.txtLength.Text = dimensionInfo.LengthInt.ToString();
					this.txtWidth.Text = dimensionInfo.WidthInt.ToString();
					this.txtHeight.Text = dimensionInfo.HeightInt.ToString();
				}
				
				return;
			}

			// A "0x0x0" entry is added at the top unless one already exists, so index 0 always has
			// something to fall back to.
			if (this.ddlBoxSizes.Items.FindByText("0x0x0") == null)
			{
				var blankItem = new ListItem("0x0x0", "0x0x0x0x0");
				this.ddlBoxSizes.Items.Insert(0, blankItem);
			}

			if (dimensionInfo.HasDimensions)
			{
				// 	then search for dims			
				if (!string.IsNullOrEmpty(dsBase.BoxSizeName))
				{
					// The saved box name is selected only when that box's decimal dimensions equal
					// the stored ones exactly.
					var selectedBoxSize = boxSizes.FindByBoxSizeName(dsBase.BoxSizeName);
					if (selectedBoxSize != null 
						&& selectedBoxSize.Length == dimensionInfo.LengthDecimal 
						&& selectedBoxSize.Width == dimensionInfo.WidthDecimal 
						&& selectedBoxSize.Height == dimensionInfo.HeightDecimal)
					{
						SetListSelectionByText(this.ddlBoxSizes, dsBase.BoxSizeName);
					}
				}
				
				// A box whose dimensions match takes priority. For example, dims 12x10x8 with
				// BoxSizeName "small" and a box "Medium" of 12x10x8 changes dsBase.BoxSizeName to
				// "Medium" and selects it. Names that differ only in case are left alone.
				var matchingBoxSize = boxSizes.FindByDimensions(dimensionInfo.LengthDecimal, dimensionInfo.WidthDecimal, dimensionInfo.HeightDecimal);
				if (matchingBoxSize != null && string.Compare(this.dsBase.BoxSizeName, matchingBoxSize.Description, true) != 0)
				{
					this.dsBase.BoxSizeName = matchingBoxSize.Description;
					SetListSelectionByText(this.ddlBoxSizes, matchingBoxSize.Description);
				}				

				// The stored dimensions are written as whole numbers whichever box, if any, was
				// selected.
				this.txtLength.Text = dimensionInfo.LengthInt.ToString();
				this.txtWidth.Text = dimensionInfo.WidthInt.ToString();
				this.txtHeight.Text = dimensionInfo.HeightInt.ToString();
			}
			// DSHC-897: Do not overwrite dbase - set controls based on dbase
			else if(!string.IsNullOrEmpty(dsBase.BoxSizeName))
			{
				// Without stored dimensions, dsBase is not changed; the named box fills the
				// controls instead. If the name is not found, the list falls back to its first
				// entry.
				SetListSelectionByText(this.ddlBoxSizes, dsBase.BoxSizeName);
				if(this.ddlBoxSizes.SelectedIndex < 0)
				{
					this.ddlBoxSizes.SelectedIndex = 0;
				}
				var selectedBoxSize = boxSizes.FromListItem(this.ddlBoxSizes.SelectedItem);
				if(selectedBoxSize != null)
				{
					// These are written with the box's decimal ToString, not as whole numbers like
					// the branch above.
					this.txtLength.Text = selectedBoxSize.Length.ToString();
					this.txtWidth.Text = selectedBoxSize.Width.ToString();
					this.txtHeight.Text = selectedBoxSize.Height.ToString();
					// A box weight of zero or less leaves the weight box unchanged.
					if (selectedBoxSize.Weight > decimal.Zero)
					{
						this.txtWeight.Text = selectedBoxSize.Weight.ToString();
					}
				}
				
			}


        }// End private void PopulateBoxSizes()

        /// <summary>
        /// Passes dsBase to CustomerPreferenceHelper.BindToBaseClass.
        /// </summary>
        private void SetCustomerPreference(dsBaseClass dsBase)
        {
            CustomerPreferenceHelper.BindToBaseClass(dsBase);
        }

        /// <summary>
        /// Chooses the address book from Session["addressBookMode"]. "1" uses only the user book;
        /// "2" tries the user book and falls back to the site book when the entry is not found. Any
        /// other value, or no value, uses the site book.
        /// </summary>
        private dsBaseClass LoadAddressBook(string LookupID)
        {
            string property = Session["addressBookMode"] as string ?? "0";
            if (property == "1")
            {
                return this.LoadUserAddressBook(LookupID);
            }

            if (property == "2")
            {
                // Address Book 2.0
                
                // 1. Check user mode
                // 2. If not found, then check general mode
                // 3. If not found, error

                dsBaseClass response;
                try
                {
                    response = this.LoadUserAddressBook(LookupID);
                }
                catch (AddressBookItemNotFoundException)
                {
                    // Only the not-found exception triggers the fallback. Other errors from the
                    // user book, and a not-found error from the site book, go up to the caller.
                    response = this.LoadGlobalAddressBook(LookupID);
                }
                return response;
            }

            return this.LoadGlobalAddressBook(LookupID);
         
        }

        /// <summary>
        /// Looks up the entry by the user name and overwrites the ship-to, from, carrier and
        /// preference fields of this.dsBase. Fields the entry does not carry, such as the second
        /// and third from-address lines, keep their old values.
        /// </summary>
        private dsBaseClass LoadUserAddressBook(string LookupID)
        {
            var item = UserAddressBookModifier.GetAddressByLookupId(this.dsBase.UserName, LookupID);
            if (item == null)
            {
                throw new AddressBookItemNotFoundException(LookupID + " not found");
            }

            // The lookup ID becomes the order number.
            this.dsBase.OrderNumber = item.LookupID;
            this.dsBase.ShipToCustomer = item.ShipToCustomer;
            this.dsBase.ShipToCompany = item.ShipToCompany;
            this.dsBase.ShipToContact = item.ShipToContact;
            this.dsBase.ShipToAddress1 = item.ShipToAddress1;
            this.dsBase.ShipToAddress2 = item.ShipToAddress2;
            this.dsBase.ShipToAddress3 = item.ShipToAddress3;
            this.dsBase.ShipToCity = item.ShipToCity;
            this.dsBase.ShipToState = item.ShipToState;
            this.dsBase.ShipToZip = item.ShipToZip;
            this.dsBase.ShipToCountry = item.ShipToCountry;
            this.dsBase.ShipToPhone = item.ShipToPhone;
            this.dsBase.ShipToEmailAddress = item.ShipToEmail;
            this.dsBase.IsResidential = StringsAndNumbers.GetIndicator(item.ShipToIsResidential);
            this.dsBase.ShipToReference = item.ShipToReference;

            this.dsBase.FromCompany = item.FromCompany;
            this.dsBase.FromContact = item.FromContact;
            this.dsBase.FromAddress1 = item.FromAddress1;
            this.dsBase.FromCity = item.FromCity;
            this.dsBase.FromState = item.FromState;
            this.dsBase.FromZip = item.FromZip;
            this.dsBase.FromPhone = item.FromPhone;
            this.dsBase.FromReference = item.FromReference;

            this.dsBase.CarrierAbbrev = item.Carrier;
            this.dsBase.RequestedService = item.Service;
            this.dsBase.AccountNumber = item.SiteAccount;
            this.dsBase.CustomerPreference = item.PreferenceCode;

            // re-query plugin, in case they select an order number
            if (!string.IsNullOrEmpty(this.dsBase.RequestedService))
            {
                // The requested service is resolved through the plugin controller only when the
                // entry names one.
                ShipmentPluginController.ResolveRequestedService(this.dsBase);
            }

            // dsBase is stored back in session so that later postbacks see the loaded address.
            Session["dsBase"] = this.dsBase;
            return this.dsBase;
        }

        /// <summary>
        /// Does the same copy as LoadUserAddressBook, but the entry is keyed by site name and comes
        /// from the site-wide book. It throws AddressBookItemNotFoundException when no entry
        /// exists.
        /// </summary>
        private dsBaseClass LoadGlobalAddressBook(string LookupID)
        {
            var item = AddressBookModifier.GetAddressByLookupId(this.dsBase.SiteName, LookupID);
            if(item == null)
            {
                throw new AddressBookItemNotFoundException(LookupID + " not found");
            }

            this.dsBase.OrderNumber = item.LookupID;
            this.dsBase.ShipToCustomer = item.ShipToCustomer;
            this.dsBase.ShipToCompany = item.ShipToCompany;
            this.dsBase.ShipToContact = item.ShipToContact;
            this.dsBase.ShipToAddress1 = item.ShipToAddress1;
            this.dsBase.ShipToAddress2 = item.ShipToAddress2;
            this.dsBase.ShipToAddress3 = item.ShipToAddress3;
            this.dsBase.ShipToCity = item.ShipToCity;
            this.dsBase.ShipToState = item.ShipToState;
            this.dsBase.ShipToZip = item.ShipToZip;
            this.dsBase.ShipToCountry = item.ShipToCountry;
            this.dsBase.ShipToPhone = item.ShipToPhone;
            this.dsBase.ShipToEmailAddress = item.ShipToEmail;
            this.dsBase.IsResidential = StringsAndNumbers.GetIndicator(item.ShipToIsResidential);
            this.dsBase.ShipToReference = item.ShipToReference;

            this.dsBase.FromCompany = item.FromCompany;
            this.dsBase.FromContact = item.FromContact;
            this.dsBase.FromAddress1 = item.FromAddress1;
            this.dsBase.FromCity = item.FromCity;
            this.dsBase.FromState = item.FromState;
            this.dsBase.FromZip = item.FromZip;
            this.dsBase.FromPhone = item.FromPhone;
            this.dsBase.FromReference = item.FromReference;
            this.dsBase.CarrierAbbrev = item.Carrier;
            this.dsBase.RequestedService = item.Service;
            this.dsBase.AccountNumber = item.SiteAccount;
            this.dsBase.CustomerPreference = item.PreferenceCode;

            // re-query plugin, in case they select an order number
            if (!string.IsNullOrEmpty(this.dsBase.RequestedService))
            {
                ShipmentPluginController.ResolveRequestedService(this.dsBase);
            }

            Session["dsBase"] = this.dsBase;
            return this.dsBase;
        }

        /// <summary>
        /// Saves the current dsBase addresses, carrier, service and account as a site-wide entry
        /// keyed by the order number. Failures are reported through ExceptionHandler and not
        /// rethrown, so the caller carries on.
        /// </summary>
        private void AddGlobalAddress(dsBaseClass dsBase)
        {
            try
            {
                // The residential flag is stored as "Y" when true and as an empty string
                // otherwise.
                AddressBookInfo item = new AddressBookInfo()
                {
                    SiteName = dsBase.SiteName,
                    LookupID = dsBase.OrderNumber,
                    ShipToCustomer = dsBase.ShipToCustomer,
                    ShipToCompany = dsBase.ShipToCompany,
                    ShipToContact = dsBase.ShipToContact,
                    ShipToAddress1 = dsBase.ShipToAddress1,
                    ShipToAddress2 = dsBase.ShipToAddress2,
                    ShipToAddress3 = dsBase.ShipToAddress3,
                    ShipToCity = dsBase.ShipToCity,
                    ShipToState = dsBase.ShipToState,
                    ShipToZip = dsBase.ShipToZip,
                    ShipToCountry = dsBase.ShipToCountry,
                    ShipToPhone = dsBase.ShipToPhone,
                    ShipToEmail = dsBase.ShipToEmailAddress,
                    ShipToIsResidential = dsBase.IsResidential ? "Y" : "",
                    ShipToReference = dsBase.ShipToReference,
                    FromCompany = dsBase.FromCompany,
                    FromContact = dsBase.FromContact,
                    FromAddress1 = dsBase.FromAddress1,
                    FromCity = dsBase.FromCity,
                    FromState = dsBase.FromState,
                    FromZip = dsBase.FromZip,
                    FromPhone = dsBase.FromPhone,
                    FromReference = dsBase.FromReference,
                    PreferenceCode = dsBase.CustomerPreference,
                    Carrier = dsBase.CarrierAbbrev,
                    Service = dsBase.RequestedService,
                    SiteAccount = dsBase.AccountNumber
                };

                AddressBookModifier.AddShip(null, item.SiteName, item);
            }
            catch (Exception err)
            {
                this.ExceptionHandler(err);
            }
        }

        /// <summary>
        /// Checks that an order number and a shipment number were entered before opening the bill
        /// of lading panel. A non-numeric weight is taken as 0 instead of raising an error.
        /// </summary>
        protected void lnkBillOfLading_Click(object sender, EventArgs e)
        {
            try
            {
                dsBase.ActualWeight = this.ParseWeightField(required: false);

                // Both numbers are read straight from Panel1's text boxes before binding. If
                // either is missing, the error is raised before BindToBaseClass runs.
                var orderNumber = this.Panel1.FindControl("OrderNumber") as TextBox;
                if (orderNumber == null || orderNumber.Text == string.Empty)
                {
                    throw new ArgumentException("Please enter an Order Number");
                }

                dsBase.OrderNumber = orderNumber.Text;
                
                
                
                TextBox shipmentnumber = Panel1.FindControl("ShipmentNumber") as TextBox;
                if (shipmentnumber == null || shipmentnumber.Text == "")
                {
                    throw new ArgumentException("Please enter a Shipment Number");
                }
                dsBase.ShipmentNumber = shipmentnumber.Text;
                BindToBaseClass();

                // The account is read from the drop-down after binding. With no selection, the
                // account number is an empty string.
                dsBase.AccountName = this.GetSelectedAccountName();
                dsBase.AccountNumber = ddlAccount.SelectedItem != null ? ddlAccount.SelectedItem.Value : string.Empty;

                string startup_script;
                startup_script = "$(document).ready(function(){openSidePanel('BillOfLadingSidePanel',true);});";
                ClientScript.RegisterClientScriptBlock(typeof(Page), "openbol", startup_script, true);
            }
            catch (Exception err)
            {
                ExceptionHandler(err);
            }
        }

        /// <summary>
        /// Reads txtWeight using the current culture's number format. When required, text that is
        /// not a number fails with "numeric value" and a value of 0 or less fails with "greater
        /// than zero". When not required, non-numeric text gives 0 and any parsed value, even a
        /// negative one, is returned as it is.
        /// </summary>
        private decimal ParseWeightField(bool required)
        {
            decimal weight;

            if (decimal.TryParse(this.txtWeight.Text, out weight))
            {
                if (required && weight <= 0)
                {
                    throw new FormValidationException("Weight must be greater than zero");
                }

                return weight;
            }

            if (required)
            {
                throw new FormValidationException("Weight must be a numeric value");
            }

            return 0;
        }

    } // End class
} // End namespace
