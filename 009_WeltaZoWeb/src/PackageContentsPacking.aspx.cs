/*
 * Runs a packing side panel in which an operator assigns the units of each order line to numbered
 * packages, by scanning a barcode or with plus and minus buttons on the item grid, and then closes
 * each package by giving its weight and dimensions. All state lives in the dsBase object taken
 * from Session on every request. Its package commodities table holds one row per line per package,
 * with packed and remaining counts. Its order packages table holds one saved row per package, and
 * that row's weight and three dimensions decide whether the package counts as closed. Handlers
 * change these rows, write dsBase back to Session and call BindPackingGrid, which regroups the
 * rows per line, computes totals and sets the done indicator that the close and finish handlers
 * read later. Dialogs and notifications are opened in the browser by registering jQuery startup
 * scripts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WeltaZo.Plugins.DeliveryVerification;
using WeltaZo.Plugins.dsBaseClass;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Drawing;
using System.Web;
using System.Data;
using Newtonsoft.Json;
using WeltaZo.Plugins.Settings;
using WeltaZo.Plugins.Components;
using WeltaZo.Web.Components;
using WeltaZo.Web.ManageItems;

namespace WeltaZo.Web
{
  public partial class PackageContentsPacking : SidePanelBasePage
  {
    /// <summary>
    /// Used only by the hold handler, to store the lines packed so far.
    /// </summary>
    private readonly WeltaZo.Web.Core.DataServices dataServices = new Core.DataServices();
    /// <summary>
    /// Read from Session at the start of every request. Handlers that change its tables store it
    /// back in Session["dsBase"].
    /// </summary>
    private dsBaseClass dsBase;
    /// <summary>
    /// This field is static, so one UOM list is shared by every instance of this page in the
    /// process. GetCommodityUOMValueList fills it on first use, and each grid row's dropdown gets
    /// copies of its items.
    /// </summary>
    private static List<ListItem> commodityUOMDropDownData;

    protected void Page_Load(object sender, EventArgs e)
    {
      // Every other member reads this field, so it must be set before any handler runs. It is null
      // when the session entry is missing or holds another type.
      dsBase = Session["dsBase"] as dsBaseClass;

      if (!Page.IsPostBack)
      {
        // Counts the distinct package numbers among the commodity rows. When the rows already span
        // several packages, packing resumes with CurrentPackage set to that count. For example,
        // rows in packages 1, 2 and 3 give 3. The count equals the highest package number only
        // while the numbers run consecutively from 1.
        int p = dsBase.PackageCommoditiesDataSet.PackageCommoditiesTable.Select(x => x.PackageNumber).Distinct().Count();

        if (p > 1)
        {
          dsBase.TotalPackages = p;
          dsBase.CurrentPackage = p;
          Session["IsPacking"] = true;
        }

        // Runs only on the first request. PrepareForNext may add a package and move
        // CurrentPackage, and it runs before the grid is first bound so that the grid shows the
        // right current-package totals.
        PopulateBoxSizes();
        GetCommodityUOMValueList();
        txtBarcode.Attributes.Add("onkeypress", "handleKeyPress(event)");
        btnBarcodeSubmit.Click += new EventHandler(btnBarcodeSubmit_Click);
        PrepareForNext();
        BindPackingGrid("PartNumber", "");
      }
      // Page_Load runs before postback event handlers, so handlers that move CurrentPackage set
      // CurrentPackage.Text again themselves.
      CurrentPackage.Text = dsBase.CurrentPackage.ToString();
      ClosePackCurrentPackage.Text = dsBase.CurrentPackage.ToString();

      txtBarcode.Focus();

      // Registered on every request, so the packing notes list is reloaded in the browser after
      // each postback.
      Page.ClientScript.RegisterStartupScript(GetType(), "LoadShippingNotes", "<script type='text/javascript'>LoadShippingNotes('PackingNotesList');</script>");
    }

    /// <summary>
    /// Starts a new package only when every package is closed and some units are still unassigned.
    /// The carried-over rows are placed in CurrentPackage + 1 before the counters are raised,
    /// because UpdatePackageContentsForNewPackage reads CurrentPackage as the package being left.
    /// </summary>
    protected void PrepareForNext()
    {
      if (IsAllPackagesClosed() && HasItemsToPack())
      {
        UpdatePackageContentsForNewPackage(dsBase);
        dsBase.TotalPackages++;
        dsBase.CurrentPackage++;
        CurrentPackage.Text = dsBase.CurrentPackage.ToString();
      }
    }

    /// <summary>
    /// Uses the same per-line grouping as BindPackingGrid, but only TotalRemaining matters: the
    /// largest SalesOrderQuantity minus the units packed in all packages, floored at 0. Example:
    /// ordered 10 with 4 and 3 packed gives 3, so the method returns true; 12 packed is floored to
    /// 0. Rows whose SalesOrderQuantity is 0 or less are ignored. InvoiceLineNumber must parse as
    /// an int for the ordering.
    /// </summary>
    private bool HasItemsToPack()
    {
      return dsBase.PackageCommoditiesDataSet.PackageCommoditiesTable
        .Where(x => x.SalesOrderQuantity > 0)
        .GroupBy(x => new { x.OrderNumber, x.InvoiceLineNumber, x.PartNumber, x.CommodityDescription, x.CommodityRemarks })
        .OrderBy(x => int.Parse(x.Key.InvoiceLineNumber))
        .Select(g => new
        {
          g.Key.OrderNumber,
          g.Key.InvoiceLineNumber,
          g.Key.PartNumber,
          g.Key.CommodityDescription,
          g.Key.CommodityRemarks,
          TotalQuantityToPack = g.Where(x => x.PackageNumber == dsBase.CurrentPackage).Sum(x => x.CommodityQuantity),
          TotalPacked = g.Sum(x => x.CommodityQuantity),
          TotalQuantity = g.Max(x => x.SalesOrderQuantity),
          TotalRemaining = Math.Max(0, g.Max(x => x.SalesOrderQuantity) - g.Sum(x => x.CommodityQuantity)),
          PackageList = string.Join(",", g.Where(x => x.CommodityQuantity > 0).Select(x => x.PackageNumber).Distinct())
        })
      .Sum(x => x.TotalRemaining) > 0;
    }

    protected void ItemGridView_RowCommand(object sender, GridViewCommandEventArgs e)
    {
      if (e.CommandName == "Plus" && e.CommandArgument != null)
      {
        // Plus carries "invoiceLine,totalRemaining" from the grid row, such as "5,2".
        // ReadSpecificItem parses both parts and ignores the command if either is not an integer.
        var args = e.CommandArgument.ToString().Split(',');
        ReadSpecificItem(args[0], args[1]);
      }

      if (e.CommandName == "Minus" && e.CommandArgument != null)
      {
        // Minus carries only the invoice line number. The unit is taken from that line's row in
        // the current package.
        UnReadSpecificItem(e.CommandArgument.ToString());
      }
    }

    protected void ItemGridView_RowDataBound(object sender, GridViewRowEventArgs e)
    {
      if (e.Row.RowType == DataControlRowType.DataRow)
      {
        // The data item is the anonymous per-line object built in BindPackingGrid, read through
        // dynamic.
        dynamic data = e.Row.DataItem;
        Control editingLabel = e.Row.FindControl("lblLineEditing");
        // Highlights the line changed last by a scan or a plus or minus. ViewState keeps that line
        // number across postbacks until an action in the package summary clears it.
        if (ViewState["LastLineNumber"] != null && data.InvoiceLineNumber == ViewState["LastLineNumber"].ToString())
        {
          e.Row.BackColor = Color.LightGoldenrodYellow;
          if (editingLabel != null)
            editingLabel.Visible = true;
        }
        else if (editingLabel != null)
          editingLabel.Visible = false;


        Control doneLabel = e.Row.FindControl("lblLineDone");
        // Checked after the highlight, so a line with nothing left to pack is always shown green
        // with the done label, even when it was the line edited last.
        if (data.TotalRemaining == 0)
        {
          e.Row.BackColor = Color.DarkSeaGreen;
          if (doneLabel != null)
            doneLabel.Visible = true;
          if (editingLabel != null)
            editingLabel.Visible = false;
        }
        else if (doneLabel != null)
          doneLabel.Visible = false;

        DropDownList UOMDropDown = e.Row.FindControl("ddlCommodityUOM") as DropDownList;

        if (UOMDropDown != null)
        {
          // Each row gets new ListItem copies instead of the cached objects, so setting the
          // selection in one row's dropdown cannot change the shared items used by the other rows.
          UOMDropDown.Items.Clear();
          UOMDropDown.Items.AddRange(
            commodityUOMDropDownData.Select(x => new ListItem(x.Text, x.Value)).ToArray()
            );

          // ddlCommodityUOM_SelectedIndexChanged receives only the dropdown, so it uses these
          // attributes to find the table row to update.
          UOMDropDown.Attributes["InvoiceLineNumber"] = data.InvoiceLineNumber;
          UOMDropDown.Attributes["PartNumber"] = data.PartNumber;

          // A line without a unit gets "EA" stored on its first matching row. dsBase is then
          // written back to Session, so later binds and the hold data see the unit.
          if (string.IsNullOrEmpty(data.CommodityUOM))
          {
            var item = dsBase.PackageCommoditiesDataSet.PackageCommoditiesTable.FirstOrDefault(x => x.PartNumber == data.PartNumber && x.InvoiceLineNumber == data.InvoiceLineNumber);
            if (item is not null)
            {
              item.CommodityUnitOfMeasure = "EA";
              dsBase.PackageCommoditiesDataSet.AcceptChanges();
              Session["dsBase"] = dsBase;
            }
          }

          // Falls back to "EA" when the row's unit is not one of the cached list values.
          UOMDropDown.SelectedValue = UOMDropDown.Items.FindByValue(data.CommodityUOM) is null ? "EA" : data.CommodityUOM;
        }
      }
    }

    protected void ItemGridView_PageIndexChanging1(object sender, GridViewPageEventArgs e)
    {
      ItemGridView.PageIndex = e.NewPageIndex;
      // Rebinds with the current search field and text, so paging stays within the filtered
      // results.
      BindPackingGrid(FindByList.SelectedValue, FindItem.Text);
    }

    protected void btnBarcodeSubmit_Click(object sender, EventArgs e)
    {
      // A blank or whitespace-only scan is ignored without a message.
      if (String.IsNullOrWhiteSpace(txtBarcode.Text))
        return;
      ReadOneItem(txtBarcode.Text);
    }

    protected void btnClosePackage_Click(object sender, EventArgs e)
    {
      // The close dialog is filled from the current package's saved row if one exists, so a
      // reopened package shows its earlier reference values. Reopening zeroes weight and
      // dimensions, so those fields show 0.
      var package = dsBase.OrderPackagesDataSet.OrderPackagesTable.FirstOrDefault(x => x.PackageNumber == dsBase.CurrentPackage);

      if (package is null)
      {
        txtClosePackWeight.Text = "";
        txtClosePackLength.Text = "";
        txtClosePackWidth.Text = "";
        txtClosePackHeight.Text = "";
        txtClosePackRefP1.Text = "";
        txtClosePackRefP2.Text = "";
        ddlClosePackBoxSizes.SelectedIndex = 0;
      }
      else
      {
        txtClosePackWeight.Text = package.Weight.ToString();
        txtClosePackLength.Text = package.Length.ToString();
        txtClosePackWidth.Text = package.Width.ToString();
        txtClosePackHeight.Text = package.Height.ToString();
        txtClosePackRefP1.Text = package.ReferenceP1;
        txtClosePackRefP2.Text = package.ReferenceP2;
        // Box sizes are matched by their display text. For example, length 12, width 10 and height
        // 8 select the "12x10x8" item. If nothing matches, the previous selection stays.
        string boxsizeString = string.Format("{0}x{1}x{2}", package.Length, package.Width, package.Height);
        var listitem = ddlClosePackBoxSizes.Items.FindByText(boxsizeString);
        if (listitem != null)
          listitem.Selected = true;
      }


      bool preventClosingWithUnpackedItems = PackingSettingsHelper.GetSettings(dsBase.WorkstationName).PreventShippingWithUnpackedItems;
      // The last BindPackingGrid set DoneIndicatorLabel.Visible, and it is true only when no units
      // remain unassigned on any line.
      bool allItemsAssigned = DoneIndicatorLabel.Visible;
      bool allowOverPack = PackingSettingsHelper.GetSettings(dsBase.WorkstationName).AllowOverpack;
      SetNewPackageQuestionDefaults(preventClosingWithUnpackedItems, allItemsAssigned, allowOverPack);
      // The dialog opens in the browser after the page reloads. Saving it posts back to
      // btnClosePackSave_Click.
      Page.ClientScript.RegisterClientScriptBlock(typeof(Page), "openclosepack", @"$(document).ready(function() {OpenClosePack();})", true);
    }

    protected void btnPackageSummary_Click(object sender, EventArgs e)
    {
      DisplayOrderPackagesInfo();
      Page.ClientScript.RegisterClientScriptBlock(typeof(Page), "openpacksummary", @"$(document).ready(function() {OpenPackageSummary();})", true);
    }

    protected void btnClosePackSave_Click(object sender, EventArgs e)
    {
      // Only checks that the four fields are not empty. Their format is checked when
      // SaveToOrderPackages parses them.
      if (string.IsNullOrEmpty(txtClosePackWeight.Text) || string.IsNullOrEmpty(txtClosePackLength.Text) || string.IsNullOrEmpty(txtClosePackWidth.Text) || string.IsNullOrEmpty(txtClosePackHeight.Text))
      {
        Page.ClientScript.RegisterClientScriptBlock(typeof(Page), "notifyS", @"$(document).ready(function(){$.dsNotification('error', 'Please set weight and dimensions');});", true);
        return;
      }

      // Saving gives the package nonzero weight and dimensions when the entered values parse that
      // way, and that is what marks the package closed.
      SaveToOrderPackages(dsBase.CurrentPackage);

      // When the closed package is the highest one, the dialog's radio buttons decide whether a
      // new package follows or the unpacked rows are dropped. Otherwise packing moves to the next
      // package that is still open.
      if (dsBase.TotalPackages == dsBase.CurrentPackage)
      {
        // we have closed the last package
        if (rdbClosePackNewPackYes.Checked)
        {
          // Start new package
          UpdatePackageContentsForNewPackage(dsBase);
          dsBase.TotalPackages++;
          dsBase.CurrentPackage++;
          CurrentPackage.Text = dsBase.CurrentPackage.ToString();
        }
        if (rdbClosePackNewPackNo.Checked)
        {
          // Drops every row with zero units. A line with no units packed in any package leaves the
          // grid. A partly packed line still shows its remaining count through its packed rows.
          RemoveUnpackedItemsFromCommodities(dsBase);
        }
      }
      else
      {
        // Example: with packages 1 to 3 and package 2 reopened, closing package 1 moves to 2. If
        // no higher package is open, GetNextOpenPackage returns the highest package number among
        // the commodity rows.
        dsBase.CurrentPackage = GetNextOpenPackage(dsBase.CurrentPackage);
      }

      CurrentPackage.Text = dsBase.CurrentPackage.ToString();

      Session["dsBase"] = dsBase;
      Session["IsPacking"] = true;
      // Rebinding recomputes the done indicator and the close button state for the package that is
      // now current.
      BindPackingGrid(FindByList.SelectedValue, FindItem.Text);

      txtBarcode.Focus();
    }

    protected void btnFinishPacking_Click(object sender, EventArgs e)
    {
      // With this setting on, finishing requires the done indicator from the last grid bind,
      // meaning no units are left on any line.
      var preventShippingWithUnpackedItems = PackingSettingsHelper.GetSettings(dsBase.WorkstationName).PreventShippingWithUnpackedItems;
      if (preventShippingWithUnpackedItems)
      {
        if (!DoneIndicatorLabel.Visible)
        {
          Page.ClientScript.RegisterClientScriptBlock(typeof(Page), "notifyS", @"$(document).ready(function(){$.dsNotification('error', 'All items should be packed');});", true);
          return;
        }
      }

      // Every package that holds commodity rows must also have a saved row with nonzero weight and
      // dimensions.
      if (!IsAllPackagesClosed())
      {
        Page.ClientScript.RegisterClientScriptBlock(typeof(Page), "notifyS", @"$(document).ready(function(){$.dsNotification('error', 'Please close all packages');});", true);
        return;
      }

      // remove extra rows
      RemoveUnpackedItemsFromCommodities(dsBase);
      // The browser closes the side panel once the page reloads.
      Page.ClientScript.RegisterClientScriptBlock(typeof(Page), "closeclick", @"$(document).ready(function() {CloseSidePanel();})", true);
    }

    protected void btnHold_Click(object sender, EventArgs e)
    {
      if (dsBase == null || dsBase.PackageCommoditiesDataSet == null)
      {
        Page.ClientScript.RegisterClientScriptBlock(typeof(Page), "closeclick", @"$(document).ready(function() {CloseSidePanelAndReset();})", true);
        return;
      }
      List<dynamic> lines = dsBase.PackageCommoditiesDataSet.PackageCommoditiesTable
          .Where(x => x.CommodityQuantity > 0)
          .GroupBy(x => new { x.OrderNumber, x.InvoiceLineNumber, x.PartNumber, x.PackageNumber })
          .Select(g => new
          {
            OrderWorkstationName = dsBase.SiteName,
            g.Key.OrderNumber,
            dsBase.ShipmentNumber,
            g.Key.PackageNumber,
            PackageWeight = dsBase.OrderPackagesDataSet.OrderPackagesTable.FirstOrDefault(x => x.PackageNumber == g.Key.PackageNumber)?.Weight ?? 0,
            OrderPackageLength = dsBase.OrderPackagesDataSet.OrderPackagesTable.FirstOrDefault(x => x.PackageNumber == g.Key.PackageNumber)?.Length ?? 0,
            OrderPackageWidth = dsBase.OrderPackagesDataSet.OrderPackagesTable.FirstOrDefault(x => x.PackageNumber == g.Key.PackageNumber)?.Width ?? 0,
            OrderPackageHeight = dsBase.OrderPackagesDataSet.OrderPackagesTable.FirstOrDefault(x => x.PackageNumber == g.Key.PackageNumber)?.Height ?? 0,
            g.Key.InvoiceLineNumber,
            g.Key.PartNumber,
            CommodityQuantity = g.Sum(x => x.CommodityQuantity)
          }).ToList<dynamic>();

      // If no units are packed at all, nothing is saved and the panel is closed the same way as
      // for missing data.
      if (lines.Count == 0)
      {
        Page.ClientScript.RegisterClientScriptBlock(typeof(Page), "closeclick", @"$(document).ready(function() {CloseSidePanelAndReset();})", true);
        return;
      }

      // Serialized as a JSON array, using the property names written in the projection above.
      var linesJson = JsonConvert.SerializeObject(lines);

      // The tables are cleared only when the save succeeds. On failure all packing state stays, so
      // the operator can retry.
      if (dataServices.SavePackageContentsHold("Save", dsBase.SiteName, dsBase.OrderNumber, dsBase.ShipmentNumber, linesJson))
      {
        Page.ClientScript.RegisterClientScriptBlock(typeof(Page), "notifyS", @"$(document).ready(function(){$.dsNotification('success', 'Items on hold');});", true);

        dsBase.PackageCommoditiesDataSet.PackageCommoditiesTable.Clear();
        dsBase.OrderPackagesDataSet.OrderPackagesTable.Clear();
        Session["dsBase"] = dsBase;
        Session["IsPacking"] = false;
        Page.ClientScript.RegisterClientScriptBlock(typeof(Page), "closeclick", @"$(document).ready(function() {CloseSidePanelAndReset();})", true);
      }
      else
      {
        Page.ClientScript.RegisterClientScriptBlock(typeof(Page), "notifyS", @"$(document).ready(function(){$.dsNotification('error', 'Error occured while holding items');});", true);
      }
    }

    protected void Search_Click(object sender, EventArgs e)
    {
      // Returns to the first page, because the filtered list may have fewer pages than the current
      // page index.
      ItemGridView.PageIndex = 0;
      BindPackingGrid(FindByList.SelectedValue, FindItem.Text);
    }

    protected void ShowAll_Click(object sender, EventArgs e)
    {
      // With the text cleared, BindPackingGrid skips filtering whatever field is selected.
      FindItem.Text = "";
      ItemGridView.PageIndex = 0;
      BindPackingGrid(FindByList.SelectedValue, FindItem.Text);
    }

    protected void OrderPackagesGridView_RowCommand(object sender, GridViewCommandEventArgs e)
    {
      int tempInt;
      // Both commands pass the package number. A non-numeric argument skips the command, but the
      // grids below are still refreshed.
      if (e.CommandName == "Remove" && e.CommandArgument != null && Int32.TryParse(e.CommandArgument.ToString(), out tempInt))
      {
        // Order matters here. The saved package rows are renumbered first, so ReArrangeCommodities
        // counts the saved packages that remain when it renumbers the commodity rows to match.
        DeleteOrderPackageDataSetRows(tempInt);
        ReArrangeCommodities(tempInt);

        // get the package that we will be in after the deletion
        int packNoToShow = GetNextOpenPackage(tempInt);
        // Replaces the CurrentPackage that ReArrangeCommodities set. The search runs over the
        // renumbered rows but uses the removed package's old number.
        dsBase.CurrentPackage = packNoToShow;
      }

      if (e.CommandName == "Reopen" && e.CommandArgument != null && Int32.TryParse(e.CommandArgument.ToString(), out tempInt))
      {
        // Reopening zeroes the package's weight and dimensions so it counts as open, and it
        // becomes the current package.
        SetOrderPackageUnclosed(tempInt);
        ViewState["LastLineNumber"] = null;
        dsBase.CurrentPackage = tempInt;
      }

      // Cleared after both commands, because the line highlight belonged to the package being
      // left.
      ViewState["LastLineNumber"] = null;
      CurrentPackage.Text = dsBase.CurrentPackage.ToString();
      DisplayOrderPackagesInfo();
      BindPackingGrid(FindByList.SelectedValue, FindItem.Text);
      // The summary dialog opens again after the postback, so the operator sees the updated list.
      Page.ClientScript.RegisterClientScriptBlock(typeof(Page), "openpacksummary", @"$(document).ready(function() {OpenPackageSummary();})", true);
    }

    protected void OrderPackagesGridView_RowDataBound(object sender, GridViewRowEventArgs e)
    {

      if (e.Row.RowType == DataControlRowType.DataRow)
      {
        dynamic data = e.Row.DataItem;
        // The data item comes from DisplayOrderPackagesInfo. Reopening applies only to closed
        // packages, so the button is disabled on open rows.
        if (data.Status == "Open")
        {
          var button = e.Row.FindControl("btnReopenPackage") as Button;
          if (button != null)
          {
            button.Enabled = false;
          }
        }

        // Highlights the row of the current package in the summary grid.
        e.Row.BackColor = data.PackageNumber == dsBase.CurrentPackage ? System.Drawing.Color.LightGoldenrodYellow : Color.White;
      }
    }

    protected void ddlCommodityUOM_SelectedIndexChanged(object sender, EventArgs e)
    {
      var dropdown = sender as DropDownList;
      if (dropdown == null)
        return;
      var partNumber = dropdown.Attributes["PartNumber"];
      var invoiceLineNumber = dropdown.Attributes["InvoiceLineNumber"];
      var selectedUOM = dropdown.SelectedValue;

      // Only the first row for this part and line gets the new unit. Rows of the same line in
      // other packages keep theirs, and BindPackingGrid shows the largest of them by string
      // comparison.
      var item = dsBase.PackageCommoditiesDataSet.PackageCommoditiesTable.FirstOrDefault(x => x.PartNumber == partNumber && x.InvoiceLineNumber == invoiceLineNumber);
      if (item is not null)
      {
        item.CommodityUnitOfMeasure = selectedUOM;
        dsBase.PackageCommoditiesDataSet.AcceptChanges();
        Session["dsBase"] = dsBase;
      }
    }

    private List<ListItem> GetCommodityUOMValueList()
    {
      // Fills the cache once through a throwaway DropDownList, because FillList writes into a list
      // control. Later calls return the same list for the life of the application domain, so
      // changes to the stored UOM values are not picked up.
      if (commodityUOMDropDownData == null)
      {
        DropDownList ddl = new DropDownList();
        ManageItemHelper.FillList("GEN", "International", "UOM", ddl);
        commodityUOMDropDownData = ddl.Items.Cast<ListItem>().ToList();
      }
      return commodityUOMDropDownData;
    }

    /// <summary>
    /// Returns the first saved package row, in table order, that is numbered above packageNo and is
    /// not closed. Because FirstOrDefault over ints returns 0 when nothing matches, 0 means no such
    /// package.
    /// </summary>
    private int GetNextOpenPackage(int packageNo)
    {
      // see if we have any OrderPackage that is not closed has larger packageno
      int next = dsBase.OrderPackagesDataSet.OrderPackagesTable.Where(x => x.PackageNumber > packageNo && !IsOrderPackageClosed(x.PackageNumber)).Select(x => x.PackageNumber).FirstOrDefault();
      if (next != 0)
        return next;

      // Get Max of total package count
      return dsBase.PackageCommoditiesDataSet.PackageCommoditiesTable.Max(x => x.PackageNumber);
    }

    /// <summary>
    /// Builds one summary row per package number found among the commodity rows, so a package with
    /// a saved row but no commodity rows is not listed. Dimensions is "LxWxH" from the saved row,
    /// or null when there is none. PartNumbers lists parts in order with their units, such as
    /// "A1(3); B2(1)", and leaves out rows with zero units.
    /// </summary>
    private void DisplayOrderPackagesInfo()
    {
      var items = dsBase.PackageCommoditiesDataSet.PackageCommoditiesTable
        .OrderBy(x => x.PackageNumber)
        .GroupBy(x => x.PackageNumber)
        .Select(x => new
        {
          PackageNumber = x.Key,
          Status = (IsOrderPackageClosed(x.Key) ? "Closed" : "Open"),
          Weight = dsBase.OrderPackagesDataSet.OrderPackagesTable.FirstOrDefault(y => y.PackageNumber == x.Key)?.Weight ?? 0,
          Dimensions = dsBase.OrderPackagesDataSet.OrderPackagesTable.Where(y => y.PackageNumber == x.Key).Select(y => y.Length + "x" + y.Width + "x" + y.Height).FirstOrDefault(),
          TotalItems = x.Sum(y => y.CommodityQuantity),
          PartNumbers = string.Join("; ", x.Where(x => x.CommodityQuantity > 0).OrderBy(x => x.PartNumber).GroupBy(x => x.PartNumber).Select((y, index) => y.Key + "(" + y.Sum(z => z.CommodityQuantity).ToString() + ")"))
        }).ToList();

      OrderPackagesGridView.DataSource = items;
      OrderPackagesGridView.DataBind();
    }

    /// <summary>
    /// Removes one package's saved row and closes the gap by moving higher rows down one. Example:
    /// with packages 1 to 4 and packageNumber 2, package 2 is marked 9999 and removed, 3 becomes 2
    /// and 4 becomes 3. The 9999 marker works only while no real package has that number, and only
    /// the first marked row is removed.
    /// </summary>
    private void DeleteOrderPackageDataSetRows(int packageNumber)
    {
      foreach (var row in dsBase.OrderPackagesDataSet.OrderPackagesTable)
      {
        if (row.PackageNumber == packageNumber)
          row.PackageNumber = 9999;
        else if (row.PackageNumber > packageNumber)
          row.PackageNumber = row.PackageNumber - 1;
      }
      var orderSingleToRemove = dsBase.OrderPackagesDataSet.OrderPackagesTable.FirstOrDefault(x => x.PackageNumber == 9999);
      if (orderSingleToRemove is not null)
        dsBase.OrderPackagesDataSet.OrderPackagesTable.RemoveOrderPackagesTableRow(orderSingleToRemove);
      dsBase.OrderPackagesDataSet.AcceptChanges();
    }

    /// <summary>
    /// Takes the commodity rows of a removed package out of packing and renumbers the rest to line
    /// up with DeleteOrderPackageDataSetRows.
    /// </summary>
    private void ReArrangeCommodities(int packageNoToRemove)
    {
      var itemsToRemove = new List<WeltaZo.Plugins.dsBaseClass.PackageCommoditiesDataSet.PackageCommoditiesTableRow>();

      foreach (var item in dsBase.PackageCommoditiesDataSet.PackageCommoditiesTable.Where(x => x.PackageNumber == packageNoToRemove))
      {
        // Each row of the removed package is emptied and parked under 9999. Its RemainingQuantity
        // becomes what its line still needs outside this package. Example: a line ordered 10 with
        // 6 packed elsewhere stores 4. A line fully covered elsewhere gives 0, and that row is
        // queued for removal. If GetRemaingForLine finds no other row for the line, it returns -1
        // and the row is kept.
        var remaining = GetRemaingForLine(item.PartNumber, item.InvoiceLineNumber, item.PackageNumber);
        item.PackageNumber = 9999;
        item.CommodityQuantity = 0;
        item.RemainingQuantity = remaining;
        if (remaining == 0)
          itemsToRemove.Add(item);
      }

      // Taken after DeleteOrderPackageDataSetRows ran, so this is the number of saved packages
      // that remain.
      var packageCount = dsBase.OrderPackagesDataSet.OrderPackagesTable.Count();
      var curCountOfPackages = dsBase.PackageCommoditiesDataSet.PackageCommoditiesTable.Select(x => x.PackageNumber).Distinct().Count();
      // in case total package count is off by more than one, does it happens?
      if (curCountOfPackages - packageCount > 1)
      {
        // Runs only when the commodity rows, counting the 9999 group, span more than one package
        // beyond the saved ones. Rows in the package numbered curCountOfPackages then join the
        // 9999 group. A row is moved there if its line has no parked row yet. Otherwise the parked
        // row keeps the larger remaining count and this row is dropped.
        foreach (var item in dsBase.PackageCommoditiesDataSet.PackageCommoditiesTable.Where(x => x.PackageNumber == curCountOfPackages))
        {
          // if item.PackageNumber != 9999 and its the same partnumber and line just delete it, it has already been added
          var packedItem = dsBase.PackageCommoditiesDataSet.PackageCommoditiesTable.Where(x => x.PackageNumber == 9999 && x.InvoiceLineNumber == item.InvoiceLineNumber && x.PartNumber == item.PartNumber).FirstOrDefault();
          if (packedItem == null)
            item.PackageNumber = 9999;
          else
          {
            // The parked row now survives even if it was queued for removal, because it carries
            // the merged remaining count.
            if (itemsToRemove.Contains(packedItem))
              itemsToRemove.Remove(packedItem);
            packedItem.RemainingQuantity = Math.Max(item.RemainingQuantity, packedItem.RemainingQuantity);
            itemsToRemove.Add(item);
          }
        }
      }

      // Removal waits until here so the table is not changed while the loops above enumerate it.
      foreach (var item in itemsToRemove)
      {
        dsBase.PackageCommoditiesDataSet.PackageCommoditiesTable.Rows.Remove(item);
      }

      // Renumbers packages consecutively from 1 in ascending order, so the 9999 group becomes the
      // last package. Example: packages 1, 3 and 9999 become 1, 2 and 3. OrderBy buffers the rows,
      // so changing PackageNumber inside the loop does not disturb the order.
      var tracker = 0;
      var packNo = 0;
      foreach (var item in dsBase.PackageCommoditiesDataSet.PackageCommoditiesTable.OrderBy(x => x.PackageNumber))
      {
        if (packNo != item.PackageNumber)
        {
          tracker++;
          packNo = item.PackageNumber;
        }
        item.PackageNumber = tracker;
      }

      dsBase.PackageCommoditiesDataSet.AcceptChanges();
      // TotalPackages is at least 1. CurrentPackage points one past the saved packages, and the
      // remove handler then replaces it with GetNextOpenPackage.
      dsBase.TotalPackages = packageCount == 0 ? 1 : packageCount;
      dsBase.CurrentPackage = packageCount + 1;
    }

    /// <summary>
    /// Returns the units still needed for one part and line, counted over every package except
    /// packageNumber: the largest SalesOrderQuantity minus the units packed there, floored at 0.
    /// Example: ordered 10 with 6 packed in the other packages gives 4. Only the first group is
    /// used. -1 means no row matched.
    /// </summary>
    private int GetRemaingForLine(string partnumber, string invoiceLineNumber, int packageNumber = 0)
    {
      var remaingForLine = dsBase.PackageCommoditiesDataSet.PackageCommoditiesTable
        .Where(x => x.PartNumber == partnumber && x.InvoiceLineNumber == invoiceLineNumber && x.PackageNumber != packageNumber)
        .GroupBy(x => new { x.OrderNumber, x.InvoiceLineNumber, x.PartNumber, x.CommodityDescription })
        .Select(g => new
        {
          TotalRemaining = Math.Max(0, g.Max(x => x.SalesOrderQuantity) - g.Sum(x => x.CommodityQuantity))
        })
        .FirstOrDefault();
      if (remaingForLine == null)
        return -1;
      return remaingForLine.TotalRemaining;
    }

    /// <summary>
    /// Returns the total remaining over every line whose part number or marks-and-numbers equals
    /// the scan, across all packages. Example: two lines of one part ordered 5 and 3, with 5 and 1
    /// packed, give 0 + 2 = 2. -1 means nothing matched; ReadOneItem only compares the result with
    /// 0.
    /// </summary>
    private int GetRemaingForBarcode(string barcode)
    {
      //Select the lines I want to work with
      var linesIwant = dsBase.PackageCommoditiesDataSet.PackageCommoditiesTable
        .Where(x => x.PartNumber == barcode || x.MarksAndNumbers == barcode);
      //First test to see if anything is even returned at all.
      if (linesIwant == null || linesIwant.Count() == 0)
        return -1;

      return linesIwant.GroupBy(x => new { x.OrderNumber, x.InvoiceLineNumber, x.PartNumber, x.CommodityDescription })
        .Select(g => new
        {
          TotalRemaining = Math.Max(0, g.Max(x => x.SalesOrderQuantity) - g.Sum(x => x.CommodityQuantity))
        }).Sum(x => x.TotalRemaining);
    }

    /// <summary>
    /// Sets the close dialog's answer to starting a new package. btnClosePackSave_Click reads these
    /// buttons only when the highest package is closed, which is also the only case where the
    /// question is shown.
    /// </summary>
    private void SetNewPackageQuestionDefaults(bool preventShippingWithUnpackedItems, bool allItemsAssigned, bool allowOverPack)
    {
      //Only shows the question to user if we are closing the last package - Otherwise we just don't do anything.

      if (dsBase.CurrentPackage < dsBase.TotalPackages)
      {
        divCreatePackQuestion.Visible = false;
      }
      else
      {
        divCreatePackQuestion.Visible = true;
      }
      // The cases work as follows. With the setting on and units unassigned, Yes is forced. With
      // the setting on and everything assigned, No is the default, and it stays editable only when
      // overpacking is allowed. With the setting off, No is forced when everything is assigned;
      // otherwise Yes is the default and editable.
      if (preventShippingWithUnpackedItems)
      {
        //If you prevent shipping with unpacked shipments, you can check to see all the items are packed or not
        if (!allItemsAssigned)
        {
          rdbClosePackNewPackYes.Checked = true;
          rdbClosePackNewPackNo.Checked = false;
          rdbClosePackNewPackYes.Enabled = false;
          rdbClosePackNewPackNo.Enabled = false;
        }
        else
        {
          //If allow Overpack is turn on, you can create new package again
          if (allowOverPack)
          {
            rdbClosePackNewPackYes.Checked = false;
            rdbClosePackNewPackNo.Checked = true;
            rdbClosePackNewPackYes.Enabled = true;
            rdbClosePackNewPackNo.Enabled = true;
          }
          else
          {
            rdbClosePackNewPackYes.Checked = false;
            rdbClosePackNewPackNo.Checked = true;
            rdbClosePackNewPackYes.Enabled = false;
            rdbClosePackNewPackNo.Enabled = false;
          }
        }
      }
      else
      {
        if (allItemsAssigned)
        {
          rdbClosePackNewPackYes.Checked = false;
          rdbClosePackNewPackNo.Checked = true;
          rdbClosePackNewPackYes.Enabled = false;
          rdbClosePackNewPackNo.Enabled = false;
        }
        else
        {
          rdbClosePackNewPackYes.Checked = true;
          rdbClosePackNewPackNo.Checked = false;
          rdbClosePackNewPackYes.Enabled = true;
          rdbClosePackNewPackNo.Enabled = true;
        }
      }
    }

    private void PopulateBoxSizes()
    {
      // Box sizes depend on the site and carrier. The close dialog selects among them by their
      // "LxWxH" text.
      ListOfBoxSizes ListOfBoxSizes = new ListOfBoxSizes(dsBase.SiteName, dsBase.CarrierAbbrev);
      ddlClosePackBoxSizes.Visible = true;

      ddlClosePackBoxSizes.Items.Clear();
      ddlClosePackBoxSizes.Items.AddRange(ListOfBoxSizes.ToListItems());
    }

    /// <summary>
    /// Updates or creates the saved row for a package from the close dialog. Weight uses
    /// Decimal.Parse with the current culture and throws on text that is not a number. Dimensions
    /// go through GetValueForDimension, which returns 0 instead of throwing.
    /// </summary>
    private void SaveToOrderPackages(int packageNumber)
    {
      var itemsPackage = dsBase.OrderPackagesDataSet.OrderPackagesTable.FirstOrDefault(x => x.PackageNumber == packageNumber);
      if (itemsPackage is not null)
      {
        itemsPackage.Weight = Decimal.Parse(txtClosePackWeight.Text);
        itemsPackage.Length = GetValueForDimension(txtClosePackLength);
        itemsPackage.Width = GetValueForDimension(txtClosePackWidth);
        itemsPackage.Height = GetValueForDimension(txtClosePackHeight);
        itemsPackage.ReferenceP1 = txtClosePackRefP1.Text;
        itemsPackage.ReferenceP2 = txtClosePackRefP2.Text;
      }
      else
      {
        var newOpTableRow = dsBase.OrderPackagesDataSet.OrderPackagesTable.NewOrderPackagesTableRow();
        newOpTableRow.Weight = Decimal.Parse(txtClosePackWeight.Text);
        newOpTableRow.Length = GetValueForDimension(txtClosePackLength);
        newOpTableRow.Width = GetValueForDimension(txtClosePackWidth);
        newOpTableRow.Height = GetValueForDimension(txtClosePackHeight);
        newOpTableRow.PackageNumber = packageNumber;
        newOpTableRow.ReferenceP1 = txtClosePackRefP1.Text;
        newOpTableRow.ReferenceP2 = txtClosePackRefP2.Text;

        dsBase.OrderPackagesDataSet.OrderPackagesTable.AddOrderPackagesTableRow(newOpTableRow);
      }

      // Commits the change before dsBase is stored back in Session.
      dsBase.OrderPackagesDataSet.AcceptChanges();
      Session["dsBase"] = dsBase;
    }

    /// <summary>
    /// Converts a dimension to a whole number. Empty or unparsable text gives 0, which leaves the
    /// package open. Other values round half away from zero, and any nonzero value that rounds to 0
    /// or below becomes 1. Examples: "12.5" gives 13, "0.4" gives 1, "-3" gives 1, "abc" gives 0.
    /// </summary>
    private int GetValueForDimension(TextBox ctl)
    {
      try
      {
        decimal ret = GetDecimalOrZero(ctl.Text);
        if (ret == 0)
          return 0;

        int retint = Convert.ToInt32(Math.Round(ret, MidpointRounding.AwayFromZero));
        if (retint <= 0)
          return 1;

        return retint;
      }
      catch
      {
        // Also covers values too large for Convert.ToInt32, returning 0.
        return 0;
      }
    }

    /// <summary>
    /// Parses with the invariant culture and any number style, so "1,234.5" reads as 1234.5. Empty
    /// or unparsable text gives 0.
    /// </summary>
    private decimal GetDecimalOrZero(string value)
    {
      if (string.IsNullOrEmpty(value))
        return decimal.Zero;

      decimal outValue;
      if (decimal.TryParse(value, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out outValue))
      {
        return outValue;
      }
      return decimal.Zero;
    }

    /// <summary>
    /// Prepares rows for package CurrentPackage + 1 from the current package, so it must run before
    /// the caller raises CurrentPackage. It does nothing if the next package already has rows,
    /// which keeps a repeated call from duplicating them. The parameter hides the field of the same
    /// name.
    /// </summary>
    private void UpdatePackageContentsForNewPackage(dsBaseClass dsBase)
    {
      if (dsBase.PackageCommoditiesDataSet.PackageCommoditiesTable.Any(x => x.PackageNumber == dsBase.CurrentPackage + 1))
      {
        return;
      }

      // ToList takes a snapshot, because new rows are added to the same table inside the loop.
      foreach (var item in dsBase.PackageCommoditiesDataSet.PackageCommoditiesTable.Where(x => x.PackageNumber == dsBase.CurrentPackage).ToList())
      {
        // Fully packed rows (units packed and RemainingQuantity 0) stay untouched. Unpacked rows
        // move to the next package. A partly packed row keeps its units here and gets a
        // zero-quantity copy in the next package with the same remaining count. Example: ordered
        // 10 with 6 packed and 4 remaining gives a new row with quantity 0 and remaining 4.
        if (item.CommodityQuantity <= 0 || item.RemainingQuantity != 0)
        {
          if (item.CommodityQuantity == 0)
          {
            //Item has not been packed yet, so we just change packagenumber
            item.PackageNumber = dsBase.CurrentPackage + 1;
          }
          else if (item.CommodityQuantity > 0 && item.RemainingQuantity > 0)
          {
            //We have a new package with this
            var newItem = dsBase.PackageCommoditiesDataSet.PackageCommoditiesTable.NewPackageCommoditiesTableRow();
            newItem.PackageNumber = dsBase.CurrentPackage + 1;
            newItem.CommodityQuantity = 0;
            newItem.SalesOrderQuantity = item.SalesOrderQuantity;
            newItem.RemainingQuantity = item.RemainingQuantity;
            newItem.Added = item.Added;
            newItem.OrderNumber = item.OrderNumber;
            newItem.PartNumber = item.PartNumber;
            newItem.InvoiceLineNumber = item.InvoiceLineNumber;
            // Optional columns are copied only when set, because a typed row's getter throws on a
            // null column.
            if (!item.IsLicenseExceptionSymbolNull())
              newItem.LicenseExceptionSymbol = item.LicenseExceptionSymbol;
            if (!item.IsLicenseExpirationDateNull())
              newItem.LicenseExpirationDate = item.LicenseExpirationDate; ;
            if (!item.IsLicenseExportNumberNull())
              newItem.LicenseExportNumber = item.LicenseExportNumber;
            if (!item.IsCommodityCOTypeNull())
              newItem.CommodityCOType = item.CommodityCOType;
            if (!item.IsCommodityCONumberNull())
              newItem.CommodityCONumber = item.CommodityCONumber;
            if (!item.IsCommodityDescriptionNull())
              newItem.CommodityDescription = item.CommodityDescription;
            if (!item.IsCountryOfManufactureNull())
              newItem.CountryOfManufacture = item.CountryOfManufacture;
            if (!item.IsCommodityValueNull())
              newItem.CommodityValue = item.CommodityValue;
            if (!item.IsCommodityUnitOfMeasureNull())
              newItem.CommodityUnitOfMeasure = item.CommodityUnitOfMeasure;
            if (!item.IsCommodityWeightNull())
              newItem.CommodityWeight = item.CommodityWeight;
            if (!item.IsECCNNull())
              newItem.ECCN = item.ECCN;
            if (!item.IsHarmonizedCodeNull())
              newItem.HarmonizedCode = item.HarmonizedCode;
            if (!item.IsCommodityCurrencyTypeNull())
              newItem.CommodityCurrencyType = item.CommodityCurrencyType;
            if (!item.IsCommodityRemarksNull())
              newItem.CommodityRemarks = item.CommodityRemarks;
            if (!item.IsMarksAndNumbersNull())
              newItem.MarksAndNumbers = item.MarksAndNumbers;
            if (!item.IsSEDLineAmountNull())
              newItem.SEDLineAmount = item.SEDLineAmount;
            if (!item.IsEECAgreementNull())
              newItem.EECAgreement = item.EECAgreement;
            if (!item.IsEFTAAgreementNull())
              newItem.EFTAAgreement = item.EFTAAgreement;
            if (!item.IsNAFTAAgreementNull())
              newItem.NAFTAAgreement = item.NAFTAAgreement;
            if (!item.IsSEDRequiredNull())
              newItem.SEDRequired = item.SEDRequired;
            if (!item.IsScheduleB1QuantityNull())
              newItem.ScheduleB1Quantity = item.ScheduleB1Quantity;
            if (!item.IsScheduleB1UOMNull())
              newItem.ScheduleB1UOM = item.ScheduleB1UOM;
            if (!item.IsScheduleB2QuantityNull())
              newItem.ScheduleB2Quantity = item.ScheduleB2Quantity;
            if (!item.IsScheduleB2UOMNull())
              newItem.ScheduleB2UOM = item.ScheduleB2UOM ?? string.Empty;
            if (!item.IsScheduleBCodeNull())
              newItem.ScheduleBCode = item.ScheduleBCode ?? string.Empty;

            dsBase.PackageCommoditiesDataSet.PackageCommoditiesTable.AddPackageCommoditiesTableRow(newItem);
          }
        }
      }
      // Commits the moved and added rows. The caller raises the package counters afterwards.
      dsBase.PackageCommoditiesDataSet.AcceptChanges();
    }

    private void RemoveUnpackedItemsFromCommodities(dsBaseClass daBase)
    {
      // Removes every zero-quantity row in any package. ToList snapshots the rows so the table can
      // be changed inside the loop.
      foreach (var item in dsBase.PackageCommoditiesDataSet.PackageCommoditiesTable.Where(x => x.CommodityQuantity == 0).ToList())
      {
        dsBase.PackageCommoditiesDataSet.PackageCommoditiesTable.Rows.Remove(item);
      }

      dsBase.PackageCommoditiesDataSet.AcceptChanges();
    }

    private void ReadOneItem(string barcode)
    {
      //Does Barcode exist in current order? We're assumping here it is part number or UPC, what else could it be?
      var barcodeFound = dsBase.PackageCommoditiesDataSet.PackageCommoditiesTable.Any(x => x.PartNumber == barcode || x.MarksAndNumbers == barcode);
      if (!barcodeFound)
      {
        Page.ClientScript.RegisterClientScriptBlock(typeof(Page), "notifyS", @"$(document).ready(function(){$.dsNotification('warning', 'Item not found');});", true);
        txtBarcode.Text = "";
        txtBarcode.Focus();
        return;
      }

      // The scan matched PartNumber or MarksAndNumbers on at least one row of the order.
      bool allowOverpack = PackingSettingsHelper.GetSettings(dsBase.WorkstationName).AllowOverpack;
      // MatchBarcodeToOrderLine searches only the current package, so a barcode found only in
      // other packages gives null here.
      var item = MatchBarcodeToOrderLine(barcode);
      if (item == null)
      {
        if (!allowOverpack)
        {
          Page.ClientScript.RegisterClientScriptBlock(typeof(Page), "notifyS", @"$(document).ready(function(){$.dsNotification('warning', 'All items assigned');});", true);
          return;
        }
        else
        {
          // With overpacking allowed, the last matching row of the order is cloned into the
          // current package with zero units and added, so the new unit has a row to go on.
          var partNumber = dsBase.PackageCommoditiesDataSet.PackageCommoditiesTable.Where(x => x.PartNumber == barcode || x.MarksAndNumbers == barcode).LastOrDefault()?.PartNumber;
          item = CreateOverpackCommodity(partNumber, "");
          dsBase.PackageCommoditiesDataSet.PackageCommoditiesTable.Rows.Add(item);
          dsBase.PackageCommoditiesDataSet.AcceptChanges();
        }
      }

      // Remaining is checked over all matching lines and packages, not just the chosen row. At 0,
      // an overpack adds a unit without changing RemainingQuantity. Otherwise the row gains a unit
      // and its RemainingQuantity drops by one.
      if (GetRemaingForBarcode(barcode) == 0)
      {
        if (allowOverpack)
        {
          Page.ClientScript.RegisterClientScriptBlock(typeof(Page), "notifyS", @"$(document).ready(function(){$.dsNotification('informational', 'Item Overpacked', 1.25);});", true);
          item.CommodityQuantity++;
        }
        else
        {
          Page.ClientScript.RegisterClientScriptBlock(typeof(Page), "notifyS", @"$(document).ready(function(){$.dsNotification('warning', 'All items assigned');});", true);
          return;
        }
      }
      else
      {
        item.CommodityQuantity++;
        item.RemainingQuantity--;
      }
      // Any change to a package's contents zeroes its saved weight and dimensions, so it must be
      // closed again.
      SetOrderPackageUnclosed(dsBase.CurrentPackage);

      ViewState["LastLineNumber"] = item.InvoiceLineNumber;

      dsBase.PackageCommoditiesDataSet.AcceptChanges();
      // Passing the line number makes BindPackingGrid move to the grid page that holds it.
      BindPackingGrid(FindByList.SelectedValue, FindItem.Text, ViewState["LastLineNumber"].ToString());
      txtBarcode.Text = "";
      txtBarcode.Focus();
    }

    private WeltaZo.Plugins.dsBaseClass.PackageCommoditiesDataSet.PackageCommoditiesTableRow MatchBarcodeToOrderLine(string barcode)
    {
      var items = dsBase.PackageCommoditiesDataSet.PackageCommoditiesTable.Where(x => x.PackageNumber == dsBase.CurrentPackage && (x.PartNumber == barcode || x.MarksAndNumbers == barcode)).OrderBy(x => int.Parse(x.InvoiceLineNumber));
      //First test to see if anything is even returned at all.
      if (items == null || items.Count() == 0)
        return null;

      var firstItem = items.FirstOrDefault();

      if (firstItem.RemainingQuantity > 0)
        return firstItem;
      else
      {
        if (firstItem.RemainingQuantity == 0)
        {
          var skipFirst = items.Skip(1).Where(x => x.RemainingQuantity > 0).FirstOrDefault();
          if (skipFirst is not null)
            return skipFirst;
        }
      }
      return firstItem;
    }

    /// <summary>
    /// totalRemaining is the line total the grid showed when it was bound; it is not recomputed
    /// here. The row used is the line's first row in the current package. If there is none,
    /// overpacking clones the first row of that line from any package.
    /// </summary>
    private void ReadSpecificItem(string invoiceLineNumber, string totalRemaining)
    {
      int remainingInt;
      if (!int.TryParse(totalRemaining, out remainingInt))
        return;

      int invoiceInt;
      if (!int.TryParse(invoiceLineNumber, out invoiceInt))
        return;

      bool allowOverpack = PackingSettingsHelper.GetSettings(dsBase.WorkstationName).AllowOverpack;

      var item = dsBase.PackageCommoditiesDataSet.PackageCommoditiesTable
        .Where(x => x.PackageNumber == dsBase.CurrentPackage && x.InvoiceLineNumber == invoiceLineNumber).FirstOrDefault();

      if (item == null)
      {
        if (!allowOverpack)
        {
          Page.ClientScript.RegisterClientScriptBlock(typeof(Page), "notifyS", @"$(document).ready(function(){$.dsNotification('warning', 'All items assigned');});", true);
          return;
        }
        else
        {
          item = CreateOverpackCommodity("", invoiceLineNumber);
          dsBase.PackageCommoditiesDataSet.PackageCommoditiesTable.Rows.Add(item);
          dsBase.PackageCommoditiesDataSet.AcceptChanges();
        }
      }

      // Follows the same unit rules as a scan: at 0 remaining only an overpack adds a unit, and
      // otherwise the unit comes off RemainingQuantity.
      if (remainingInt == 0)
      {
        if (allowOverpack)
        {
          Page.ClientScript.RegisterClientScriptBlock(typeof(Page), "notifyS", @"$(document).ready(function(){$.dsNotification('informational', 'Item Overpacked',1.25);});", true);
          item.CommodityQuantity++;
        }
        else
        {
          Page.ClientScript.RegisterClientScriptBlock(typeof(Page), "notifyS", @"$(document).ready(function(){$.dsNotification('warning', 'All items assigned');});", true);
          return;
        }
      }
      else
      {
        item.CommodityQuantity++;
        item.RemainingQuantity--;
      }
      ViewState["LastLineNumber"] = item.InvoiceLineNumber;

      dsBase.PackageCommoditiesDataSet.AcceptChanges();
      SetOrderPackageUnclosed(dsBase.CurrentPackage);
      BindPackingGrid(FindByList.SelectedValue, FindItem.Text);
    }

    /// <summary>
    /// Takes one unit of a line back out of the current package.
    /// </summary>
    private void UnReadSpecificItem(string invoiceLineNumber)
    {
      var item = dsBase.PackageCommoditiesDataSet.PackageCommoditiesTable
        .Where(x => x.PackageNumber == dsBase.CurrentPackage && x.InvoiceLineNumber == invoiceLineNumber).FirstOrDefault();

      if (item == null)
        return;
      if (item.CommodityQuantity == 0)
      {
        Page.ClientScript.RegisterClientScriptBlock(typeof(Page), "notifyS", @"$(document).ready(function(){$.dsNotification('warning', 'No items to remove');});", true);
        return;
      }

      ViewState["LastLineNumber"] = item.InvoiceLineNumber;

      // RemainingQuantity is raised only while the row holds no more than its ordered quantity, so
      // removing overpacked units does not increase it. Example: ordered 5, going from 7 to 6
      // leaves remaining unchanged, while going from 5 to 4 adds one back.
      if (item.SalesOrderQuantity >= item.CommodityQuantity)
        item.RemainingQuantity++;
      item.CommodityQuantity--;

      dsBase.PackageCommoditiesDataSet.AcceptChanges();
      SetOrderPackageUnclosed(dsBase.CurrentPackage);
      BindPackingGrid(FindByList.SelectedValue, FindItem.Text);
      txtBarcode.Focus();
    }

    /// <summary>
    /// Reopens a package by zeroing its weight and dimensions. The row is kept, so its number and
    /// reference values remain. A package without a saved row is left alone.
    /// </summary>
    private void SetOrderPackageUnclosed(int packageNumber)
    {
      var package = dsBase.OrderPackagesDataSet.OrderPackagesTable.FirstOrDefault(x => x.PackageNumber == packageNumber);

      if (package is not null)
      {
        package.Weight = Decimal.Zero;
        package.Length = 0;
        package.Width = 0;
        package.Height = 0;
      }
    }

    /// <summary>
    /// A package counts as closed only when it has a saved row with nonzero weight, length, width
    /// and height.
    /// </summary>
    private bool IsOrderPackageClosed(int packageNumber)
    {
      var package = dsBase.OrderPackagesDataSet.OrderPackagesTable.FirstOrDefault(x => x.PackageNumber == packageNumber);

      if (package is null)
      {
        return false;
      }

      if (package.Weight == Decimal.Zero || package.Length == 0 || package.Width == 0 || package.Height == 0)
      {
        return false;
      }

      return true;
    }

    /// <summary>
    /// Returns true when every saved row has all four values nonzero, which includes the case of no
    /// saved rows.
    /// </summary>
    private bool IsAllOrderPackagesClosed()
    {
      foreach (var item in dsBase.OrderPackagesDataSet.OrderPackagesTable)
      {
        if (item.Weight == Decimal.Zero || item.Length == 0 || item.Width == 0 || item.Height == 0)
        {
          return false;
        }
      }
      return true;
    }

    /// <summary>
    /// The counts of distinct package numbers must match before any row is checked, so a package
    /// with commodity rows but no saved row keeps this false. Example: commodity rows in packages 1
    /// and 2 with a saved row only for 1 gives false. Both tables empty gives true.
    /// </summary>
    private bool IsAllPackagesClosed()
    {
      if (dsBase.PackageCommoditiesDataSet.PackageCommoditiesTable.Select(x => x.PackageNumber).Distinct().Count() != dsBase.OrderPackagesDataSet.OrderPackagesTable.Select(x => x.PackageNumber).Distinct().Count())
        return false;


      if (!IsAllOrderPackagesClosed())
        return false;

      return true;
    }

    /// <summary>
    /// Builds, but does not add, a zero-quantity row in the current package, copied from an
    /// existing row. The source is the first row of the given line, or the last row of the given
    /// part, and the part wins if both are passed. Returns null when no source is found. Copying
    /// ItemArray copies every column, including RemainingQuantity.
    /// </summary>
    private WeltaZo.Plugins.dsBaseClass.PackageCommoditiesDataSet.PackageCommoditiesTableRow CreateOverpackCommodity(string partNumber, string invoiceLineNumber)
    {
      var newItem = dsBase.PackageCommoditiesDataSet.PackageCommoditiesTable.NewPackageCommoditiesTableRow();
      WeltaZo.Plugins.dsBaseClass.PackageCommoditiesDataSet.PackageCommoditiesTableRow commodityRow = null;
      if (!string.IsNullOrEmpty(invoiceLineNumber))
        commodityRow = dsBase.PackageCommoditiesDataSet.PackageCommoditiesTable.Where(x => x.InvoiceLineNumber == invoiceLineNumber).FirstOrDefault();
      if (!string.IsNullOrEmpty(partNumber))
        commodityRow = dsBase.PackageCommoditiesDataSet.PackageCommoditiesTable.Where(x => x.PartNumber == partNumber).LastOrDefault();

      if (commodityRow == null) return null;

      newItem.ItemArray = commodityRow.ItemArray.Clone() as object[];
      newItem.PackageNumber = dsBase.CurrentPackage;
      newItem.CommodityQuantity = 0;
      return newItem;
    }

    private void SetClosePackageButtonEnabled()
    {
      // The close button is enabled only when the current package holds at least one unit.
      var quantityPacked = dsBase.PackageCommoditiesDataSet.PackageCommoditiesTable.Where(x => x.PackageNumber == dsBase.CurrentPackage).Sum(x => x.CommodityQuantity); ;
      btnClosePackage.Enabled = quantityPacked > 0;
    }

    /// <summary>
    /// Groups the commodity rows of all packages per order, line, part, description and remarks,
    /// leaving out rows whose SalesOrderQuantity is 0 or less, and binds the groups to the item
    /// grid. TotalQuantityToPack counts units in the current package only and TotalPacked counts
    /// all packages. PackageList names the packages holding units, such as "1,3".
    /// </summary>
    private void BindPackingGrid(string searchField = "PartNumber", string searchValue = "", string selectedLineNumber = "")
    {
      if (dsBase == null || dsBase.PackageCommoditiesDataSet == null)
        return;

      //Lets do the Grouping and summing
      var items = dsBase.PackageCommoditiesDataSet.PackageCommoditiesTable
        .Where(x => x.SalesOrderQuantity > 0)
        .GroupBy(x => new { x.OrderNumber, x.InvoiceLineNumber, x.PartNumber, x.CommodityDescription, x.CommodityRemarks })
        .OrderBy(x => int.Parse(x.Key.InvoiceLineNumber))
        .Select(g => new
        {
          g.Key.OrderNumber,
          g.Key.InvoiceLineNumber,
          g.Key.PartNumber,
          g.Key.CommodityDescription,
          g.Key.CommodityRemarks,
          CommodityUOM = g.Max(x => x.CommodityUnitOfMeasure ?? "EA"),
          TotalQuantityToPack = g.Where(x => x.PackageNumber == dsBase.CurrentPackage).Sum(x => x.CommodityQuantity),
          TotalPacked = g.Sum(x => x.CommodityQuantity),
          TotalQuantity = g.Max(x => x.SalesOrderQuantity),
          TotalRemaining = Math.Max(0, g.Max(x => x.SalesOrderQuantity) - g.Sum(x => x.CommodityQuantity)),
          PackageList = string.Join(",", g.Where(x => x.CommodityQuantity > 0).Select(x => x.PackageNumber).Distinct())
        });

      var totalRemaining = items.Sum(x => x.TotalRemaining);

      // Computed before any search filter, so the done indicator always reflects the whole order.
      // The close and finish handlers read it later.
      DoneIndicatorLabel.Visible = (totalRemaining == 0);

      //If search is entered
      if (searchValue != "")
      {
        // Part and line searches match exactly. Description and remarks searches match a
        // case-sensitive substring. An unknown field leaves the list unfiltered.
        switch (searchField)
        {
          case "PartNumber":
            items = items.Where(x => x.PartNumber == searchValue);
            break;
          case "InvoiceLineNumber":
            items = items.Where(x => x.InvoiceLineNumber == searchValue);
            break;
          case "CommodityDescription":
            items = items.Where(x => x.CommodityDescription.Contains(searchValue));
            break;
          case "CommodityRemarks":
            items = items.Where(x => x.CommodityRemarks.Contains(searchValue));
            break;
          default:
            break;
        }
      }

      // Materialized once, so the index lookup and the data binding below do not each rerun the
      // grouping query.
      items = items.ToList();

      if (!string.IsNullOrEmpty(selectedLineNumber))
      {
        var selectedLine = items.FirstOrDefault(x => x.InvoiceLineNumber == selectedLineNumber);
        if (selectedLine != null)
        {
          var selectedIndex = items.ToList().IndexOf(selectedLine);
          // Moves to the page holding the selected line. Example: with PageSize 10 and the line at
          // index 23, the page index becomes 2.
          ItemGridView.PageIndex = selectedIndex / ItemGridView.PageSize;
        }
      }


      ItemGridView.DataSource = items;
      ItemGridView.DataBind();

      // Runs after binding, so the button follows the package that is current now.
      SetClosePackageButtonEnabled();

    }
  }
}
