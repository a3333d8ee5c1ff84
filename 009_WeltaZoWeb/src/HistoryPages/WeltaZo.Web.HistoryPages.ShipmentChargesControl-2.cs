/*
 * Builds a three-column charges table (label, published, negotiated) for one shipment when the
 * control loads. Page_Load reads a user group and the site, order and shipment numbers from
 * session, creates the RateViewer from the group, then calls ShowDetail. ShowDetail takes the
 * shipment table from the hosting ShipmentDetailMain page and fetches package-level and
 * shipment-level special services through History. It then adds a header row, a block per active
 * package, and shipment-level rows to a Table placed in MainPanel. Every amount passes through
 * rateViewer's ViewablePub or ViewableNeg before it is formatted as currency, so rateViewer must
 * exist before any row is built.
 */
namespace WeltaZo.Web.HistoryPages
{
    using System;
    using System.Data;
    using System.Web.Security.AntiXss;
    using System.Web.UI;
    using System.Web.UI.WebControls;

    public class ShipmentChargesControl : UserControl
    {
        /// <summary>
        /// Source of the special-service datasets read by GetPackageAccessorials and
        /// GetShipmentAccessorials.
        /// </summary>
        protected WeltaZo.Web.Core.History history = new WeltaZo.Web.Core.History();
        protected WeltaZo.Web.Core.DataServices dataServices = new WeltaZo.Web.Core.DataServices();
        /// <summary>
        /// Created afresh on each load in Page_Load; every amount cell depends on it.
        /// </summary>
        protected RateViewer rateViewer;
        protected System.Web.UI.WebControls.Panel MainPanel;

        protected void Page_Load(object sender, EventArgs e)
        {
            // A missing or non-string session value becomes null through the as cast and is passed
            // to RateViewer unchanged.
            this.rateViewer = new RateViewer(Session["UserGroup"] as string);
            // Missing session keys become empty strings, so ShowDetail and the History queries
            // never receive null identifiers from here.
            this.ShowDetail(Session["SiteName"] as string ?? string.Empty, Session["HistoryOrderNumber"] as string ?? string.Empty, Session["HistoryShipmentNumber"] as string ?? string.Empty);
        }

        private void AddHeaderRow(Table t, DataTable data)
        {
            // The first cell stays blank so the two amount column headings line up over the
            // published and negotiated cells.
            TableRow dr = this.GetTableRow();
            dr.Cells[0].Controls.Add(this.MakeLabel(" "));
            dr.Cells[0].CssClass = "ChargesTableHeaderLabel";
            dr.Cells[1].Controls.Add(this.MakeLabel("Published"));
            dr.Cells[1].CssClass = "ChargesTableHeaderAmount";
            dr.Cells[2].Controls.Add(this.MakeLabel("Negotiated"));
            dr.Cells[2].CssClass = "ChargesTableHeaderAmount";
            t.Rows.Add(dr);
        }

        /// <summary>
        /// For each package row: a heading with number and weight, a freight row, that package's
        /// special services, a handling row, then a package total. pub and neg start as freight
        /// plus handling and grow by each special service's viewable amount. For example,
        /// ShipPubRate 10, ShipNegRate 8 and handling 2 start pub as ViewablePub(12, 10) and neg as
        /// ViewableNeg(12, 10).
        /// </summary>
        private void AddPackageRows(Table table, DataView view, DataTable accessorials)
        {
            foreach (DataRowView drv in view)
            {
                decimal pub = this.rateViewer.ViewablePub(this.GetAmount(drv["ShipPubRate"]) + this.GetAmount(drv["PackageHandlingCharge"]), this.GetAmount(drv["ShipNegRate"]) + this.GetAmount(drv["PackageHandlingCharge"]));
                decimal neg = this.rateViewer.ViewableNeg(this.GetAmount(drv["ShipPubRate"]) + this.GetAmount(drv["PackageHandlingCharge"]), this.GetAmount(drv["ShipNegRate"]) + this.GetAmount(drv["PackageHandlingCharge"]));
                TableRow tableRow = this.GetTableRow();
                tableRow.Cells[0].Controls.Add(this.MakeLabel($"Package #{drv["PackageNumber"]} - {drv["ShipWeight"]} lbs", "ChargesTableLabelIndent1"));
                table.Rows.Add(tableRow);
                TableRow dr = this.GetTableRow();
                dr.Cells[0].Controls.Add(this.MakeLabel("Freight Charges", "ChargesTableLabelIndent2"));
                dr.Cells[1].Controls.Add(this.MakeLabel(this.rateViewer.ViewablePub(this.GetAmount(drv["ShipPubRate"]), this.GetAmount(drv["ShipNegRate"])).ToString("C")));
                dr.Cells[2].Controls.Add(this.MakeLabel(this.rateViewer.ViewableNeg(this.GetAmount(drv["ShipPubRate"]), this.GetAmount(drv["ShipNegRate"])).ToString("C")));
                table.Rows.Add(dr);
                if (accessorials != null)
                {
                    // Keeps only current special-service rows whose PackageNumber and Status equal
                    // this package row's, so each service is listed under its own package.
                    DataView rows = new DataView(accessorials, $"PackageNumber= {drv["PackageNumber"]} and Status = '{drv["Status"]}'", string.Empty, DataViewRowState.CurrentRows);
                    foreach (DataRowView drv2 in rows)
                    {
                        pub += this.rateViewer.ViewablePub(this.GetAmount(drv2["PubCharge"]), this.GetAmount(drv2["NegCharge"]));
                        neg += this.rateViewer.ViewableNeg(this.GetAmount(drv2["PubCharge"]), this.GetAmount(drv2["NegCharge"]));
                        TableRow r = this.GetTableRow();
                        r.Cells[0].Controls.Add(this.MakeLabel(drv2["SpecialServiceName"].ToString(), "ChargesTableLabelIndent3"));
                        r.Cells[1].Controls.Add(this.MakeLabel(this.rateViewer.ViewablePub(this.GetAmount(drv2["PubCharge"]), this.GetAmount(drv2["NegCharge"])).ToString("C")));
                        r.Cells[2].Controls.Add(this.MakeLabel(this.rateViewer.ViewableNeg(this.GetAmount(drv2["PubCharge"]), this.GetAmount(drv2["NegCharge"])).ToString("C")));
                        table.Rows.Add(r);
                    }
                }
                TableRow tableRow2 = this.GetTableRow();
                tableRow2.Cells[0].Controls.Add(this.MakeLabel("Package Handling Charge", "ChargesTableLabelIndent2"));
                // The handling charge is one amount, so it is given as both the published and
                // negotiated value.
                tableRow2.Cells[1].Controls.Add(this.MakeLabel(this.rateViewer.ViewablePub(this.GetAmount(drv["PackageHandlingCharge"]), this.GetAmount(drv["PackageHandlingCharge"])).ToString("C")));
                tableRow2.Cells[2].Controls.Add(this.MakeLabel(this.rateViewer.ViewableNeg(this.GetAmount(drv["PackageHandlingCharge"]), this.GetAmount(drv["PackageHandlingCharge"])).ToString("C")));
                table.Rows.Add(tableRow2);
                TableRow tableRow3 = this.GetTableRow();
                tableRow3.Cells[0].Controls.Add(this.MakeLabel("Package Total", "ChargesTableLabelIndent1"));
                tableRow3.Cells[1].CssClass = "ChargesTablePubT";
                // The accumulated pub and neg are passed through ViewablePub and ViewableNeg once
                // more before display.
                tableRow3.Cells[1].Controls.Add(this.MakeLabel(this.rateViewer.ViewablePub(pub, neg).ToString("C")));
                tableRow3.Cells[2].CssClass = "ChargesTableNegT";
                tableRow3.Cells[2].Controls.Add(this.MakeLabel(this.rateViewer.ViewableNeg(pub, neg).ToString("C")));
                table.Rows.Add(tableRow3);
            }
        }

        /// <summary>
        /// Lists every shipment-level special service without filtering, then a shipment handling
        /// row and a grand total row. Shipment-level values come from the first row of details
        /// rather than being summed across packages.
        /// </summary>
        private void AddShipmentRows(Table table, DataTable details, DataTable accessorials)
        {
            if (accessorials != null)
            {
                foreach (DataRow dr in accessorials.Rows)
                {
                    TableRow tableRow = this.GetTableRow();
                    tableRow.Cells[0].Controls.Add(this.MakeLabel(dr["SpecialServiceName"].ToString()));
                    tableRow.Cells[1].Controls.Add(this.MakeLabel(this.rateViewer.ViewablePub(this.GetAmount(dr["PubCharge"]), this.GetAmount(dr["NegCharge"])).ToString("C")));
                    tableRow.Cells[2].Controls.Add(this.MakeLabel(this.rateViewer.ViewableNeg(this.GetAmount(dr["PubCharge"]), this.GetAmount(dr["NegCharge"])).ToString("C")));
                    table.Rows.Add(tableRow);
                }
            }
            TableRow r = this.GetTableRow();
            r.Cells[0].Controls.Add(this.MakeLabel("Shipment Handling Charge"));
            // When no row is non-voided, zero is shown instead of reading the first row; this also
            // keeps Rows[0] from being read on an empty table.
            if (this.NotVoidedPackageCount(details) == 0)
            {
                r.Cells[1].Controls.Add(this.MakeLabel(decimal.Zero.ToString("C")));
                r.Cells[2].Controls.Add(this.MakeLabel(decimal.Zero.ToString("C")));
            }
            else
            {
                r.Cells[1].Controls.Add(this.MakeLabel(this.rateViewer.ViewablePub(this.GetAmount(details.Rows[0]["ShipmentHandlingCharge"]), this.GetAmount(details.Rows[0]["ShipmentHandlingCharge"])).ToString("C")));
                r.Cells[2].Controls.Add(this.MakeLabel(this.rateViewer.ViewableNeg(this.GetAmount(details.Rows[0]["ShipmentHandlingCharge"]), this.GetAmount(details.Rows[0]["ShipmentHandlingCharge"])).ToString("C")));
            }
            table.Rows.Add(r);
            TableRow tableRow2 = this.GetTableRow();
            tableRow2.Cells[0].Controls.Add(this.MakeLabel("Grand Total"));
            tableRow2.Cells[1].CssClass = "ChargesTablePubGT";
            // Grand totals are read as stored values, not added up from the package totals shown
            // above.
            tableRow2.Cells[1].Controls.Add(this.MakeLabel(this.rateViewer.ViewablePub(this.GetGrandTotalPub(details), this.GetGrandTotalNeg(details)).ToString("C")));
            tableRow2.Cells[2].CssClass = "ChargesTableNegGT";
            tableRow2.Cells[2].Controls.Add(this.MakeLabel(this.rateViewer.ViewableNeg(this.GetGrandTotalPub(details), this.GetGrandTotalNeg(details)).ToString("C")));
            table.Rows.Add(tableRow2);
        }

        /// <summary>
        /// Counts rows whose Status is not VOID, using a DataTable expression; an empty table gives
        /// 0.
        /// </summary>
        private int NotVoidedPackageCount(DataTable shipment)
        {
            return (int)shipment.Compute("Count(Status)", "Status <> 'VOID'");
        }

        private decimal GetGrandTotalPub(DataTable shipment)
        {
            // Returns zero when no row is non-voided, which also keeps Rows[0] from being read on
            // an empty table.
            return (this.NotVoidedPackageCount(shipment) == 0) ? decimal.Zero : GetAmount(shipment.Rows[0]["GrandTotalPubRate"]);
        }

        private decimal GetGrandTotalNeg(DataTable shipment)
        {
            return (this.NotVoidedPackageCount(shipment) == 0) ? decimal.Zero : GetAmount(shipment.Rows[0]["GrandTotalNegRate"]);
        }

        private void NoData(string orderNumber, string shipmentNumber)
        {
            base.Response.Write($"No data found for Order Number: {orderNumber} Shipment Number: {shipmentNumber}</br>");
        }

        private TableRow GetTableRow()
        {
            return this.GetTableRow("ChargesTableLabel");
        }

        /// <summary>
        /// Every row has exactly three cells: the label cell with the given CSS class, then the
        /// published and negotiated cells. Callers index Cells[0] to Cells[2] on this basis.
        /// </summary>
        private TableRow GetTableRow(string lableCssClass)
        {
            TableRow tableRow = new TableRow();
            TableCell item = new TableCell
            {
                CssClass = lableCssClass
            };
            TableCell cell = new TableCell
            {
                CssClass = "ChargesTablePub"
            };
            TableCell cell2 = new TableCell
            {
                CssClass = "ChargesTableNeg"
            };
            tableRow.Cells.Add(item);
            tableRow.Cells.Add(cell);
            tableRow.Cells.Add(cell2);
            return tableRow;
        }

        private Label MakeLabel(string value)
        {
            return this.MakeLabel(value, string.Empty);
        }

        /// <summary>
        /// Text is HTML-encoded using numeric rather than named entities, so database values and
        /// session values are not rendered as markup.
        /// </summary>
        private Label MakeLabel(string value, string cssClass)
        {
            return new Label
            {
                Text = AntiXssEncoder.HtmlEncode(value, useNamedEntities: false),
                CssClass = cssClass
            };
        }

        /// <summary>
        /// Converts through ToString and parses with the current culture. Anything that does not
        /// parse becomes 0: for example "12.50" gives 12.50, while DBNull gives an empty string and
        /// so 0.
        /// </summary>
        private decimal GetAmount(object value)
        {
            decimal result = default(decimal);
            if (decimal.TryParse(value.ToString(), out result))
            {
                return result;
            }

            return decimal.Zero;
        }

        private void ShowDetail(string siteName, string orderNumber, string shipmentNumber)
        {
            // The cast requires this control to sit on a ShipmentDetailMain page; on any other
            // page it throws InvalidCastException.
            WeltaZo.Plugins.dsBaseClass.dsBaseClass mappedShipment = ((ShipmentDetailMain)this.Page).MappedShipment;
            // Returns early only when the shipment table exists and has no rows.
            if (mappedShipment != null && mappedShipment.ShipmentDataSet != null && mappedShipment.ShipmentDataSet.ShipmentTable != null && mappedShipment.ShipmentDataSet.ShipmentTable.Rows.Count == 0)
            {
                return;
            }
            Table table = new Table();
            table.CssClass = "ChargesTable";
            this.AddHeaderRow(table, mappedShipment.ShipmentDataSet.ShipmentTable);
            // Only SHIP, HOLD and CLOSE packages get a block, while the shipment rows and grand
            // totals below still read the full table, including VOID rows.
            DataView view = new DataView(mappedShipment.ShipmentDataSet.ShipmentTable, "Status in ('SHIP','HOLD','CLOSE')", string.Empty, DataViewRowState.CurrentRows);
            DataTable packageAccessorials = this.GetPackageAccessorials(siteName, orderNumber, shipmentNumber);
            this.AddPackageRows(table, view, packageAccessorials);
            DataTable shipmentAccessorials = this.GetShipmentAccessorials(siteName, orderNumber, shipmentNumber);
            this.AddShipmentRows(table, mappedShipment.ShipmentDataSet.ShipmentTable, shipmentAccessorials);
            // The table is attached only after all rows are built.
            this.MainPanel.Controls.Add(table);
        }

        private DataTable GetPackageAccessorials(string siteName, string orderNumber, string shipmentNumber)
        {
            DataSet ds = this.history.PackageSpecialServices(siteName, orderNumber, shipmentNumber);
            // Returns null when there is no dataset, no table, or no rows; AddPackageRows and
            // AddShipmentRows then skip the special-service rows.
            return (ds != null && ds.Tables.Count != 0 && ds.Tables[0].Rows.Count != 0) ? ds.Tables[0] : null;
        }

        private DataTable GetShipmentAccessorials(string siteName, string orderNumber, string shipmentNumber)
        {
            DataSet ds = this.history.ShipmentSpecialServices(siteName, orderNumber, shipmentNumber);
            return (ds != null && ds.Tables.Count != 0 && ds.Tables[0].Rows.Count != 0) ? ds.Tables[0] : null;
        }
    }
}
