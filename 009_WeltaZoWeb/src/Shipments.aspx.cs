/*
 * Code-behind for the shipments page. Page_Init loads the common settings and plugin references
 * and subscribes to service selection changes. Page_Load then restores recent shipments from a
 * cookie and rebuilds the carrier list. On a first request it reads query parameters (quick rate,
 * batch import, address book lookups, ship-link messages, total order rate shop) to fill the
 * shared dsBase shipment object and push it into the controls. On every request it reloads dsBase
 * from the session and shows the compliance notice, notes and recent history. Removing a row from
 * the order packages grid renumbers both package rows and commodity rows, so that data stays
 * consistent with TotalPackages and CurrentPackage.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using ClosedXML.Excel;
using WeltaZo.Web.Controls;
using WeltaZo.Web.Core;
using WeltaZo.Web.Core.Configuration;
using WeltaZo.Web.Core.Engine;
using WeltaZo.Web.Core.Engine.dsPeripherals;
using WeltaZo.Web.CustomControls;
using WeltaZo.Web.Menu;
using WeltaZo.Plugins;
using WeltaZo.Integration;
using WeltaZo.Plugins.dsBaseClass;
using WeltaZo.Plugins.Settings;
using WeltaZo.Web.Components.ServiceSelection;
using WeltaZo.Annotations;
using WeltaZo.Web.Components;
using WeltaZo.Web.Components.ShipLink;
using WeltaZo.Plugins.Helpers;
using WeltaZo.Plugins.Printing;
using WeltaZo.Web.Errors;
using WeltaZo.Web.Features.EDI;
using WeltaZo.Web.Logging;

namespace WeltaZo.Web
{
	[ViewableForm("Shipments", "Shipments")]
	public partial class Shipments : BasePage
	{
		private Core.Engine.dsPeripherals.dsWorkstation scale;
		private Core.Engine.dsPeripherals.dsWorkstation dimmer;
		/// <summary>
		/// Shipment being edited. It is taken from Session["dsBase"] on each load, or built by
		/// MakeBaseClass when the session holds none. Most methods below read and write it
		/// directly.
		/// </summary>
		private dsBaseClass dsBase = null;
		private CommonSettings commonSettings = null;
		private DailyPickupPluginControler dailyPickupPlugin = null;
		private IShipmentsPlugin shipmentPlugin = null;
		private ISpecialServicePlugin specialServicePlugin = null;
		private IShipmentRecorderPlugin shipmentRecorderPlugin = null;
		private IIdocPlugin idocPlugin = null;
		private ILabelPlugin labelPlugin = null;
		/// <summary>
		/// Never null once Page_Load has passed the cookie check, because an empty RecentShipments
		/// is used as a fallback; BindRecentHistory relies on that.
		/// </summary>
		private RecentShipments recent = null;

		protected HtmlForm Form1;
		protected ScriptManager ShipmentsScriptManager;
		protected dsHeaderLite DsHeader1;
		protected CheckBox chkAddressBook;
		protected HtmlAnchor addressBookLink;
		protected CheckBox chkNonOrder;
		protected HtmlButton UnlockControlsButton;
		protected Panel Panel1;
		protected HtmlGenericControl ErrorPanel;
		protected Panel ErrorToggle;
		protected Label ErrorPreviewLabel;
		protected Panel ErrorPanelContent;
		protected Label ErrorMessage;
		protected Label ErrorSource;
		protected TextBox txtShipDate;
		protected DropDownList ddlCarrier;
		protected DropDownList ddlAccount;
		protected ServiceListView ServiceList1;
		protected LinkButton lnkBillOfLading;
		protected LinkButton lnkbtnInternational;
		protected LinkButton btnSpecialServices;
		protected HtmlGenericControl divOrderPackagesInfo;
		protected GridView OrderPackagesGridView;
		protected HtmlGenericControl divPackageInfo;
		protected TextBox txtCurrentPackage;
		protected TextBox txtTotalPackages;
		protected CheckBox chkReprocess;
		protected TextBox txtWeight;
		protected HtmlButton WeighButton;
		protected HiddenField rawWeight;
		protected HiddenField boxWeight;
		protected DropDownList ddlBoxSizes;
		protected TextBox txtLength;
		protected TextBox txtWidth;
		protected TextBox txtHeight;
		protected HtmlButton ReadDimsButton;
		protected CheckBox chkPrintLabel;
		protected Label PrintToFileIndicator;
		protected LinkButton lnkPackageHazmat;
		protected LinkButton lnkPackageContents;
		protected LinkButton btnSwog;
		protected TextBox txtTotalNumLabels;
		protected HtmlGenericControl divBoxCount;
		protected TextBox txtMultiBox;
		protected Button ResetButton;
		protected Button btnRate;
		protected Button ShipButton;
		protected RecentShipmentsWidget RecentShipmentsPanel;
		protected System.Web.UI.WebControls.Image CarrierLogo;
		protected Label ComplianceNoticeLabel;
		protected TextBox unlockReason;
		protected TextBox unlockUserName;
		protected TextBox unlockPassword;
		protected HtmlInputHidden AllowPrintLabel1;

		#region Page Init and Load Stuff

		/// <summary>
		/// Runs before Page_Load, which dereferences commonSettings without a null check, so the
		/// settings must be initialised here first.
		/// </summary>
		protected void Page_Init() {
			SettingsHelper.PreloadCommon();

			this.commonSettings = new Shipments.CommonSettings();
			this.commonSettings.Init();

			if (this.commonSettings.DisableShipmentPageBrowserAutocomplete) {
				Form1.Attributes.Add("autocomplete", "off");
			}

			dailyPickupPlugin = AppHelper.DailyPickupPluginController;
			shipmentPlugin = AppHelper.ShipmentsPlugin;
			specialServicePlugin = AppHelper.SpecialServicePlugin;
			shipmentRecorderPlugin = AppHelper.ShipmentRecorderPlugin;
			idocPlugin = AppHelper.IdocPlugin;
			labelPlugin = AppHelper.LabelPlugin;
			
			// Handlers are not kept across postbacks, so the subscription is made again on every
			// request.
			this.ServiceList1.ServiceSelectionChanged += ServiceList1_ServiceSelectionChanged;
		}

		protected void Page_Load(object sender, EventArgs e)
		{
			SetHotKeys();

			SetDimsRequired();

			AllowPrintLabel1.Value = "true";

            // The cookie's "data" value is decoded with FromBase64; a missing cookie or empty
            // value leaves recent null until the fallback below.
            if (Request.Cookies["PELRETO.RecentShpmts"] != null)
			{
                // retrieve the recent shipments stored in the cookie
                string recentShipmentJSON = Request.Cookies["PELRETO.RecentShpmts"]["data"];
				if (!string.IsNullOrEmpty(recentShipmentJSON))
				{
					recent = RecentShipments.FromBase64(recentShipmentJSON);
				}
			}

			if (recent == null)
			{
				recent = new RecentShipments();
			}

			if (commonSettings.OnlyPowerUsersCanShipHazmat)
			{
				// Only the "Power User" and "Administrator" groups (compared case-insensitively)
				// see the hazmat link; when the setting is off, Visible keeps whatever the markup
				// or view state gives it.
				lnkPackageHazmat.Visible = CurrentUserGroup.Equals("Power User", StringComparison.OrdinalIgnoreCase) || CurrentUserGroup.Equals("Administrator", StringComparison.OrdinalIgnoreCase);
			}

            // Index 0 counts as no selection, so an empty string is passed. Capturing the value
            // before repopulating lets a posted carrier survive the rebuild of the list.
            string selectedCarrier = (ddlCarrier.SelectedIndex > 0) ? ddlCarrier.SelectedValue : string.Empty;

            PopulateCarrierComboBox(selectedCarrier);
	
			if (!this.Page.IsPostBack)
			{
				// The Referer header may be absent, so it is coalesced to an empty string before
				// EndsWith is called.
				if ((Request.Headers["Referer"] ?? string.Empty).EndsWith("Features.aspx"))
				{
					FeatureNotifier.Notify("shipmentspage");
				}

				// Coming back from batch import with ba=1 queues a client call that runs once the
				// document is ready.
				if ((Request.Headers["Referer"] ?? string.Empty).EndsWith("BatchFileImport.aspx") && Request.Params["ba"] != null && Request.Params["ba"] == "1")
				{
					Page.ClientScript.RegisterClientScriptBlock(typeof(Page), "CheckCanBatchAddressStart", "$(document).ready(function(){CheckBatchAddressCanStart();});", true);
				}		
				
				// The first qrid seen is kept: a later qrid in the URL does not replace one
				// already in the session. SetFocusForPageLoad reads this value.
				if (this.Session["qrid"] == null && !String.IsNullOrEmpty(this.Request.Params["qrid"])) {
					// remember the quick rate id from the URI params in the session
					this.Session["qrid"] = this.Request.Params["qrid"];
				}

				string addressBookMode = (this.Session["addressBookMode"] as string) ?? string.Empty;

				// Address book modes "1" and "2" point the link at the user address book page; any
				// other value leaves the markup's link.
				if (addressBookMode == "1" || addressBookMode == "2")
				{
					addressBookLink.HRef = "CustomerService/UserAddressBookContent.aspx";
				}

				// A fresh visit starts with controls locked again, so no unlock state from an
				// earlier visit carries over.
				Session.Remove("UnlockControls");

				dsBase = MakeBaseClass();

				chkAddressBook.Checked = commonSettings.AddressBookSelected;

				PopulateBoxSizes();

				AddControls();

				SetShipDateText();

				chkPrintLabel.Checked = commonSettings.PrintLabel;
				PrintToFileIndicator.Visible = commonSettings.PrintToFile;

				InitScale();
				InitDimmer();

				lnkPackageContents.Visible = commonSettings.ShowPackageContents;

				if (commonSettings.HideQuickRate)
				{
					btnRate.Visible = false;
				}

				// Quick rate fill-in needs both qr=1 and a non-empty req. Carrier and rate shop
				// group are cleared so the requested service decides, and act optionally overrides
				// the account number.
				if (Request.Params["qr"] != null && Request.Params["qr"] == "1") // quick rate fill-in
				{
					string reqSvc = Request.Params["req"];

					if (!string.IsNullOrEmpty(reqSvc))
					{
						chkAddressBook.Checked = dsBase.AddressBookShipment;
						chkNonOrder.Checked = dsBase.NonOrderShipment;

						dsBase.CarrierAbbrev = string.Empty;
						dsBase.RateShopGroup = string.Empty;
						dsBase.RequestedService = reqSvc;

						if (!string.IsNullOrEmpty(Request.Params["act"]))
						{
							dsBase.AccountNumber = Request.Params["act"];
						}

						DoSetData(dsBase);
					}
				}

				// The packed-shipment note is dropped before any of the fill-ins below push dsBase
				// into the controls.
				ShipNotes.Remove(this.dsBase, "Packed Shipment®");

				if (this.Session["IsPacking"] != null && (bool)this.Session["IsPacking"])
				{
					this.DoSetData(dsBase);
				}

				if (this.Request.Params["ac"] != null && this.Request.Params["ac"] == "1")
				{
					this.DoSetData(this.dsBase);
				}

				// Batch-imported addresses are looked up by the baid parameter and loaded into
				// dsBase before it is pushed to the page.
				if (this.Request.Params["ba"] != null && this.Request.Params["ba"] == "1") // from batch import...
				{
					this.chkNonOrder.Checked = true; // batch imported items are always non-order shipments
					this.BindBatchAddresses(this.dsBase, this.Request.Params["baid"]);
					this.DoSetData(this.dsBase);
				}

				ReloadShippingNotes();

				SetFocusForPageLoad();

				// The global and user address book IDs use the same lookup path; if both are
				// present, both lookups run in this order.
				if (!string.IsNullOrEmpty(Request.Params["GABLookupID"]))
				{
					LookupButton_Click(this, new AddressBookLookupEventArgs{AddressBookLookupId = Request.Params["GABLookupID"]});
				}

				if (!string.IsNullOrEmpty(Request.Params["UABLookupID"]))
				{
					LookupButton_Click(this, new AddressBookLookupEventArgs{AddressBookLookupId = Request.Params["UABLookupID"]});
				}

				// DoHostLookupCmd only decides whether the client-side lookup window is triggered;
				// the ship-link lookup itself runs in both cases.
				if (!string.IsNullOrEmpty(Request.Params["msg"]))
				{
					if (DoHostLookupCmd(Request.Params["msg"], SettingsHelper.GetClientSetting("UseDsClientManagerForHostMesssages")))
					{
						// delay the link button trigger for launching host lookup html window until after the current page is done rendering..
						Page.ClientScript.RegisterClientScriptBlock(typeof(Page), "hostlookup", "$(document).ready(function() {DoLookupAction();})", true);
					}

					LookupButton_Click(this, new ShipLinkLookupEventArgs { Message = Request.Params["msg"]});
				}

				//From Total Order Rate Shop, redirect to Shipments Page
				if (!string.IsNullOrEmpty(Request.Params["tors"]))
				{
					// This local shadows the field. The order prepared by total order rate shop
					// moves from Session["Order"] to Session["dsBase"], and it becomes the page's
					// shipment at the assignment below.
					dsBaseClass dsBase = Session["Order"] as dsBaseClass;
					if (dsBase != null)
					{
						dsBase.IsPlanning = false;

						// When Shipping a package from total order ship in table, Dims and Weights need to be cleared so that a new package is recorded
						dsBase.IsFirstPackage = true;
						dsBase.AllPackagesShipped = false;

						if (dsBase.RateShopGroupNames == null)
						{
							// This uses the site of the freshly made this.dsBase, because the
							// field is replaced with the session order only a few lines later.
							dsBase.RateShopGroupNames = SiteCarrierHelper.ListRateShopGroups(this.dsBase.SiteName);
						}
						Session.Remove("Order");
						Session["dsBase"] = dsBase;
						this.dsBase = dsBase;
						
						if (string.IsNullOrEmpty(dsBase.ShipmentNumber))
						{
							dsBase.ShipmentNumber = this.MakeShipmentNumber(dsBase.SiteName, dsBase.OrderNumber, dsBase.ShipmentNumber);

							if (string.IsNullOrEmpty(dsBase.ShipmentNumber))
							{
								// If no shipment number can be generated, it falls back to "1".
								dsBase.ShipmentNumber = "1";
							}
						}

						DoSetData(dsBase);

						AfterLookupSetNextInput();

						//Populate Recent Shipments Info
						BindRecentHistory();
						DisplayOrderPackagesInfo(true);
			
						// Returning here skips the unlock autocomplete attributes and the
						// per-request code below, such as the session reload and the compliance
						// notice; recent history is bound just above for that reason.
						return;
					}
				}
				
				
				// Turns off browser autocomplete for the unlock credentials on first load.
				unlockPassword.Attributes.Add("autocomplete", "off");
				unlockReason.Attributes.Add("autocomplete", "off");
				unlockUserName.Attributes.Add("autocomplete", "off");

				DisplayOrderPackagesInfo();
			}

			// On postbacks this is the only source of dsBase. On a first load it replaces the
			// instance built above whenever the session already holds one.
			dsBase = this.Session["dsBase"] as dsBaseClass;

			if (dsBase == null)
			{
				dsBase = MakeBaseClass();
			}

			// The notice and logo are looked up from the carrier's display text. They are only
			// switched on here, never hidden.
			string complianceNotice = CompliantServiceDescriptions.ComplianceNotice(ddlCarrier.Text);

			if (!string.IsNullOrEmpty(complianceNotice))
			{
				ComplianceNoticeLabel.Text = complianceNotice;
				ComplianceNoticeLabel.Visible = true;
			}

			string carrierLogoImgURL = CompliantServiceDescriptions.ComplianceLogo(ddlCarrier.Text);

			if (!string.IsNullOrEmpty(carrierLogoImgURL))
			{
				CarrierLogo.ImageUrl = carrierLogoImgURL;
				CarrierLogo.Visible = true;
			}

			ReloadShippingNotes();

			//Populate Recent Shipments Info
			BindRecentHistory();
		}

		/// <summary>
		/// Returns true only when msg is non-blank, the setting equals bool.TrueString exactly
		/// ("True"; for example "true" gives false), and the parsed message is not a valid recall
		/// request.
		/// </summary>
		private bool DoHostLookupCmd(string msg, string setting)
		{
			if (string.IsNullOrWhiteSpace(msg))
			{
				return false;
			}

			if (string.IsNullOrEmpty(setting))
			{
				return false;
			}

			if (setting != bool.TrueString)
			{
				return false;
			}

			ShipLinkRequest shipLinkRequest = ShipLinkRequestHelper.FromMessage(msg);

			if (shipLinkRequest.IsValid && shipLinkRequest.IsRecall)
			{
				return false;
			}

			return true;
		}

		/// <summary>
		/// The bitwise | evaluates both sides, so packing settings are always looked up even when
		/// coming from total order rate shop. Either case swaps the single-package inputs for the
		/// order packages grid.
		/// </summary>
		private void DisplayOrderPackagesInfo(bool fromTotalOrderRateShop = false)
		{
			if (PackingSettingsHelper.GetSettings(dsBase.WorkstationName).IsPackingStation | fromTotalOrderRateShop) //Packing or Rate Shop (from Order)
			{
				divPackageInfo.Style.Add("display", "none");
				divOrderPackagesInfo.Style.Add("display", "inline-block");
				divBoxCount.Style.Add("display", "none");

				// Each grid row shows its dimensions as one string; for example length 10, width 8
				// and height 4 become "10x8x4".
				var orderPackages = dsBase.OrderPackagesDataSet.OrderPackagesTable.Select(x => new { PackageNumber = x.PackageNumber, Weight = x.Weight, Dimensions = x.Length + "x" + x.Width + "x" + x.Height }).ToList();
				OrderPackagesGridView.DataSource = orderPackages;
				OrderPackagesGridView.DataBind();

				if (fromTotalOrderRateShop)
				{
					//Remove Last Action column so a user CANNOT remove selected package
					OrderPackagesGridView.Columns[OrderPackagesGridView.Columns.Count - 1].Visible = false;
				}
			}
			else
			{
				divPackageInfo.Style.Add("display", "inline-block");
				divOrderPackagesInfo.Style.Add("display", "none");
				// Removing the inline style hands the box count display back to the stylesheet.
				divBoxCount.Style.Remove("display");
			}
		}

		/// <summary>
		/// Only "Remove" commands with an integer argument act. Package rows are renumbered first,
		/// because ReArrangeCommodities takes the new totals from the package row count. The packed
		/// note is then rewritten with the updated TotalPackages.
		/// </summary>
		protected void OrderPackagesGridView_RowCommand(object sender, GridViewCommandEventArgs e)
		{
			int packageNumber;

			if (e.CommandName == "Remove" && e.CommandArgument != null && int.TryParse(e.CommandArgument.ToString(), out packageNumber))
			{
				// delete package
				DeleteOrderPackageDataSetRows(packageNumber);

				// delete commodities
				ReArrangeCommodities(packageNumber);

				DisplayOrderPackagesInfo();

				ShipNotes.Remove(this.dsBase, "Packed Shipment®");
				ShipNotes.Add(this.dsBase, "Packed Shipment®", "Shipping " + dsBase.TotalPackages + " packages");
			}
		}

		/// <summary>
		/// 9999 marks the row to delete, and higher package numbers move down one place. For
		/// example, removing 2 from packages 1, 2, 3 gives 1, 9999, 2, and then the 9999 row is
		/// removed. Only the first row marked 9999 is removed.
		/// </summary>
		private void DeleteOrderPackageDataSetRows(int packageNumber)
		{
			foreach (var orderPackage in dsBase.OrderPackagesDataSet.OrderPackagesTable)
			{
				if (orderPackage.PackageNumber == packageNumber) // just need to delete the row that has the same package number
				{
					orderPackage.PackageNumber = 9999;
				}
				else if (orderPackage.PackageNumber > packageNumber)
				{
					orderPackage.PackageNumber--;
				}
			}

			var orderPackageRow = dsBase.OrderPackagesDataSet.OrderPackagesTable.FirstOrDefault(x => x.PackageNumber == 9999);

			if (orderPackageRow != null)
			{
				dsBase.OrderPackagesDataSet.OrderPackagesTable.RemoveOrderPackagesTableRow(orderPackageRow);
			}

			dsBase.OrderPackagesDataSet.AcceptChanges();
		}

		/// <summary>
		/// Commodities in the removed package are moved to marker package 9999 with zero quantity,
		/// and those with nothing left are dropped. Remaining package numbers are then compacted,
		/// and TotalPackages and CurrentPackage are reset from the package row count.
		/// </summary>
		private void ReArrangeCommodities(int packageNoToRemove)
		{
			// first need to move commodities from the package being deleted into the commodies that have remaining quantities
			List<PackageCommoditiesDataSet.PackageCommoditiesTableRow> itemsToRemove = new List<PackageCommoditiesDataSet.PackageCommoditiesTableRow>();
			foreach (var item in dsBase.PackageCommoditiesDataSet.PackageCommoditiesTable.Where(x => x.PackageNumber == packageNoToRemove))
			{
				// need to get total remaining before deleting in order to take that commodity into account when looking for other commodities with remaining...
				int remainingQty = GetTotalRemaingForLine(item.PartNumber, item.InvoiceLineNumber, item.PackageNumber);

				item.PackageNumber = 9999;
				item.CommodityQuantity = 0;
				item.RemainingQuantity = remainingQty;

				// nothing remains for this item, so the old line can be removed
				if (remainingQty == 0)
				{
					itemsToRemove.Add(item);
				}
			}

			// find out how many packages there are presently (after removing this package)
			int totalNoPackages = dsBase.OrderPackagesDataSet.OrderPackagesTable.Count();

			// The count includes marker 9999. For example, 3 packages plus commodities in 1, 2, 3
			// and 9999 give 4 − 3 = 1, so the combining step is skipped; it runs only when the
			// difference exceeds 1.
			int curCountOfPackages = dsBase.PackageCommoditiesDataSet.PackageCommoditiesTable.Select(x => x.PackageNumber).Distinct().Count();

			// if there are multiple packages, need to see if there are commodities to be combined
			if (curCountOfPackages - totalNoPackages > 1)
			{
				// loop through your remaining commodities that have items remaining whose lines exist in the commodity list to be left
				foreach (var item in dsBase.PackageCommoditiesDataSet.PackageCommoditiesTable.Where(x => x.PackageNumber != 9999 && x.RemainingQuantity > 0))
				{
					// Finds the first row for the same order, invoice line and part. That row
					// keeps the larger remaining quantity, and the current row is queued for
					// removal.
					var leftOverItem = dsBase.PackageCommoditiesDataSet.PackageCommoditiesTable.Where(x => x.OrderNumber == item.OrderNumber && x.InvoiceLineNumber == item.InvoiceLineNumber && x.PartNumber == item.PartNumber).FirstOrDefault();

					if (leftOverItem == null)
					{
						// this item wasn't found in the packed commodities, so remove this left over from base data set...
						item.PackageNumber = 9999;
						continue;
					}

					if (itemsToRemove.Contains(leftOverItem))
					{ // make sure to remove from delete list if this item is reused...
						// A row reused as the holder of leftovers must not be deleted with the
						// removed package's rows.
						itemsToRemove.Remove(leftOverItem);
					}

					leftOverItem.RemainingQuantity = Math.Max(item.RemainingQuantity, leftOverItem.RemainingQuantity);

					itemsToRemove.Add(item);
				}
			}

			foreach (var item in itemsToRemove)
			{ // remove items that either don't apply or are duplicated
				// Removal happens after the loops so that the tables are not changed while they
				// are being enumerated.
				dsBase.PackageCommoditiesDataSet.PackageCommoditiesTable.Rows.Remove(item);
			}

			// need to change package numbers on remaining commodities to match the new count
			int pkgNo = 0;
			int lastOldPackageNo = 0;
			// Old numbers are ranked in order and given consecutive numbers. For example, 1, 3, 3,
			// 9999 become 1, 2, 2, 3, so marker rows end up in the last package.
			foreach (var item in dsBase.PackageCommoditiesDataSet.PackageCommoditiesTable.OrderBy(x => x.PackageNumber))
			{
				if (lastOldPackageNo != item.PackageNumber)
				{
					pkgNo++;
					lastOldPackageNo = item.PackageNumber;
				}

				item.PackageNumber = pkgNo;
			}
			// end change package numbers on remaining commodities

			dsBase.PackageCommoditiesDataSet.AcceptChanges();

			// CurrentPackage points past the last existing package; for example, 2 package rows
			// give CurrentPackage 3.
			dsBase.TotalPackages = totalNoPackages;
			dsBase.CurrentPackage = totalNoPackages + 1;
		}

		/// <summary>
		/// Looks at rows with the same part and invoice line in packages other than packageNumber,
		/// grouped by order, line, part and description. Only the first group counts. The result is
		/// its largest sales order quantity minus the summed packed quantities, floored at 0; for
		/// example 10 − (4 + 3) = 3. It returns -1 when no row matches.
		/// </summary>
		private int GetTotalRemaingForLine(string partnumber, string invoiceLineNumber, int packageNumber = 0)
		{
			var remaingForLines = dsBase.PackageCommoditiesDataSet.PackageCommoditiesTable
				.Where(x =>
					x.PartNumber == partnumber &&
					x.InvoiceLineNumber == invoiceLineNumber &&
					x.PackageNumber != packageNumber
					)
				.GroupBy(x => new
				{
					OrderNumber = x.OrderNumber,
					InvoiceLineNumber = x.InvoiceLineNumber,
					PartNumber = x.PartNumber,
					Descr = x.CommodityDescription
				})
				.Select(g => new
				{
					TotalRemaining = Math.Max(0, (g.Max(x => x.SalesOrderQuantity) - g.Sum(x => x.CommodityQuantity)))
				})
				.FirstOrDefault();

			if (remaingForLines == null) return -1;

			return remaingForLines.TotalRemaining;
		}

		private void BindRecentHistory()
		{
			if (!commonSettings.RecentSettingsEnabled)
			{
				RecentShipmentsPanel.Visible = false;
				return;
			}

			RecentShipmentsPanel.Visible = true;
			List<RecentShipmentInfo> frozenItems = recent.Items(dsBase.SiteName).ToList();

			// Expects the user group's menu data to contain an item headed "Shipment History";
			// First throws InvalidOperationException otherwise.
			bool isShipmentHistoryLinkEnabled = MenuDataFinder.GetData(dsBase.UserGroup).First(x => x.Header.Text == "Shipment History").Header.LinkEnabled;

			// Only recent shipments for the current site are shown, and the list is materialised
			// before it is handed to the widget.
			RecentShipmentsPanel.Refresh(frozenItems, commonSettings.RecentSettingsTemplate, commonSettings.ShowRecallAndReturnsOptions, isShipmentHistoryLinkEnabled);
		}

		/// <summary>
		/// With a quick rate id in the session, focus goes to the input that follows a lookup;
		/// otherwise it goes to the order number.
		/// </summary>
		private void SetFocusForPageLoad() {
			if (this.Session["qrid"] != null) {
				AfterLookupSetNextInput();
			}
			else {
				SetFocusToOrderNumber();
			}
		}

		/// <summary>
		/// This runs in Page_Load before the carrier list is rebuilt, so it uses the posted
		/// selection. The first rule that matches wins: no carrier gives optional; a licensed
		/// parcel carrier with its setting on gives required; a generic carrier with its setting on
		/// gives required; anything else gives optional.
		/// </summary>
		private void SetDimsRequired()
		{
			if (ddlCarrier.SelectedIndex <= 0)
			{
				txtLength.CssClass = "domain-dim";
				txtWidth.CssClass = "domain-dim";
				txtHeight.CssClass = "domain-dim";
				return;
			}

			if (commonSettings.RequireDimensionsForParcelCarriers && SimpleCarrierInfoHelper.IsLicensedParcelCarrier(ddlCarrier.SelectedValue))
			{
				txtLength.CssClass = "domain-req-dim";
				txtWidth.CssClass = "domain-req-dim";
				txtHeight.CssClass = "domain-req-dim";
				return;
			}

			if (commonSettings.RequireDimensionsForGenericCarriers)
			{
				var isGeneric = SimpleCarrierInfoHelper.IsGenericCarrier(ddlCarrier.SelectedValue);

				if (isGeneric == true)
				{
					txtLength.CssClass = "domain-req-dim";
					txtWidth.CssClass = "domain-req-dim";
					txtHeight.CssClass = "domain-req-dim";

					return;
				}
			}

			txtLength.CssClass = "domain-dim";
			txtWidth.CssClass = "domain-dim";
			txtHeight.CssClass = "domain-dim";
		}

		#endregion

	}
}
