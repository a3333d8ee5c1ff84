/*
 * Renders a quick-rate result grid for the shipment held in the session's dsBase, doing all its
 * work in an overridden Render that writes only the grid or a one-line message.
 * ProcessCurrentRateFromSession picks a rating source: a rate-shop group, a zero rate replaced by
 * freight or external plugin rates for a CarrierID of 9000 or more, or standard rating.
 * ConvertTableToRateResult turns the first table into RateResult objects, optionally swapping in
 * freight-out amounts. Both methods set the flags that DataGrid1_ItemDataBound reads during
 * DataBind to enable each Select link, so they must run first. AdjustGridContents then hides
 * columns according to QuickRateSettings and appends a footnote row.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.Security;
using WeltaZo.Plugins;
using WeltaZo.Plugins.FreightOut;
using WeltaZo.Web.CustomerService;
using WeltaZo.Plugins.dsBaseClass;
using WeltaZo.Web.Components;
using WeltaZo.Plugins.Settings;
using WeltaZo.Web.Core;
using WeltaZo.Web.Support;
using Newtonsoft.Json;
using WeltaZo.Plugins.Helpers;
using WeltaZo.Plugins.DataOut;

namespace WeltaZo.Web
{
    public class RateResultView : BasePage
    {
        protected DataGrid DataGrid1;

        /// <summary>
        /// Index of each grid column that AdjustGridContents shows or hides. Each must match the
        /// position of that column in DataGrid1.Columns, or the wrong column is toggled.
        /// </summary>
        public abstract class QuickRateGridMapping
        {
            public static int ShowSelectLinks = 0;
            public static int ShowPubRate = 5;
            public static int ShowNegRate = 6;
            public static int ShowDims = 8;
            public static int ShowFreightClass = 9;
            public static int ShowZone = 10;
            public static int ShowServiceLevel = 11;

            protected QuickRateGridMapping() { }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// base.Render is never called, so this page's output is only what is written here: the
        /// grid, "No results found." for an empty or missing result, or an error message.
        /// </summary>
        protected override void Render(HtmlTextWriter writer)
        {
            try
            {
                // Rating runs here at render time, so the flags it sets are in place before
                // DataBind raises DataGrid1_ItemDataBound for each row.
                var results = ProcessCurrentRateFromSession();
                if (results == null || results.Count == 0)
                {
                    WriteSimpleMessage(writer, "No results found.");
                    return;
                }

                DataGrid1.DataSource = results;
                DataGrid1.DataBind();

                // Column visibility and the footnote row are applied after DataBind, because the
                // footnotes need the bound results and the grid's inner table.
                AdjustGridContents(results);

                DataGrid1.RenderControl(writer);
            }
            catch (Exception ex)
            {
                // An exception that is already a TransactionException is logged as it is; any
                // other is wrapped first. The text shown is the exception message passed through
                // StringsAndNumbers.StringOfWords and then HTML-encoded.
                var pelreto = ex as TransactionException;
                if (pelreto == null)
                {
                    pelreto = new TransactionException(ex);
                }
                new TransactionExceptionLogger().Log(pelreto);

                var firstAlertLine = StringsAndNumbers.StringOfWords(ex.Message);
                var message = System.Web.Security.AntiXss.AntiXssEncoder.HtmlEncode(firstAlertLine, false);
                WriteSimpleMessage(writer, message);
            }
        }

        /// <summary>
        /// Hides the Select column when the session's LockedCarrierFields is "true" in any letter
        /// case and UnlockControls is missing or not "true". The other six column toggles follow
        /// QuickRateSettings directly.
        /// </summary>
        private void AdjustGridContents(List<RateResult> results)
        {
            var settings = new QuickRateSettingManager().Find<QuickRateSettings>();
            var locked = Session["LockedCarrierFields"];

            if (locked != null && String.Compare(locked.ToString(), Boolean.TrueString, true) == 0)
            {
                var unlock = Session["UnlockControls"];
                if (unlock == null || String.Compare(unlock.ToString(), Boolean.TrueString, true) != 0)
                {
                    DataGrid1.Columns[QuickRateGridMapping.ShowSelectLinks].Visible = false;
                }
            }

            DataGrid1.Columns[QuickRateGridMapping.ShowDims].Visible = settings.ShowDims;
            DataGrid1.Columns[QuickRateGridMapping.ShowFreightClass].Visible = settings.ShowFreightClass;
            DataGrid1.Columns[QuickRateGridMapping.ShowNegRate].Visible = settings.ShowNegRate;
            DataGrid1.Columns[QuickRateGridMapping.ShowPubRate].Visible = settings.ShowPubRate;
            DataGrid1.Columns[QuickRateGridMapping.ShowServiceLevel].Visible = settings.ShowServiceDays;
            DataGrid1.Columns[QuickRateGridMapping.ShowZone].Visible = settings.ShowZones;

            // Finds the first visible column so the notes cell can start there. For example, with
            // column 0 (Select) hidden and column 1 visible, notesStartIndex is 1. If no column is
            // visible, it ends equal to Columns.Count.
            var notesStartIndex = 0;
            for (; notesStartIndex < DataGrid1.Columns.Count; notesStartIndex++)
            {
                if (DataGrid1.Columns[notesStartIndex].Visible)
                {
                    break;
                }
            }

            SetFootNotes(settings, results, notesStartIndex, DataGrid1.Columns.Count);
        }

        /// <summary>
        /// Builds a list of footnote controls and, when the list is not empty, appends one extra
        /// row to the grid's inner table. The row holds notesStartIndex empty cells, then one cell
        /// spanning columnsCount columns that contains the notes. columnsCount is the total column
        /// count, hidden columns included.
        /// </summary>
        private void SetFootNotes(QuickRateSettings settings, List<RateResult> results, int notesStartIndex, int columnsCount)
        {
            var controlsToAdd = new List<Control>();

            // The "no data" note appears when any result has "*" as its service level while
            // service days are shown, or "*" as its zone while zones are shown. Rows built from
            // the freight calculator always carry a "*" zone.
            if ((results.Any(x => x.ServiceLevel == "*") && settings.ShowServiceDays)
                || (results.Any(x => x.Zone == "*") && settings.ShowZones))
            {
                controlsToAdd.AddRange(NoDataNote);
            }

            // The service days note is added whenever that column is shown, even if no result has
            // a "*" value. Its leading <br/> is emitted even when it is the first note.
            if (settings.ShowServiceDays)
            {
                controlsToAdd.Add(new LiteralControl("<br/>"));
                controlsToAdd.AddRange(ServiceDaysNote);
            }

            // FreightClass is never null for results built by ConvertTableToRateResult, since
            // SelectFreightClass returns the row value, a density class or an empty string.
            if (results.Any(x => x.FreightClass.Contains('*')) && settings.ShowFreightClass)
            {
                controlsToAdd.Add(new LiteralControl("<br/>"));
                controlsToAdd.AddRange(FreightClassNote);
            }

            if (controlsToAdd.Count > 0)
            {
                // The grid's first child control is cast to Table; if it is not a Table, the notes
                // are dropped.
                var innerTable = DataGrid1.Controls[0] as Table;
                if (innerTable != null)
                {
                    var cell = new TableCell { ColumnSpan = columnsCount };

                    foreach (var ctrl in controlsToAdd)
                    {
                        // Only the Labels get the smaller-font style; the <br/> literals carry no
                        // attributes.
                        if (ctrl is WebControl)
                        {
                            ((WebControl)ctrl).Attributes.Add("Style", "font-size: smaller;margin-top: 5px;");
                        }
                        cell.Controls.Add(ctrl);
                    }

                    // The notes row is an Item whose index is the current row count. It is added
                    // after DataBind, so DataGrid1_ItemDataBound never runs for it and it gets no
                    // Select link.
                    var notesRow = new DataGridItem(innerTable.Rows.Count, innerTable.Rows.Count, ListItemType.Item);
                    for (var i = 0; i < notesStartIndex; i++)
                    {
                        notesRow.Cells.Add(new TableCell());
                    }

                    notesRow.Cells.Add(cell);
                    innerTable.Rows.Add(notesRow);
                }
            }
        }

        /// <summary>
        /// Writes the message as the inner text of a lone div. Render uses it for both the
        /// empty-result case and the error case.
        /// </summary>
        protected void WriteSimpleMessage(HtmlTextWriter writer, string message)
        {
            using (var msg = new HtmlGenericControl("div"))
            {
                msg.InnerText = message;
                msg.RenderControl(writer);
            }
        }

        /// <summary>
        /// Header, footer and separator rows are skipped. Cells 2, 3 and 4 are read as the service
        /// code, the description and the act value, so those columns must stay in those positions.
        /// </summary>
        protected void DataGrid1_ItemDataBound(object sender, DataGridItemEventArgs e)
        {
            if ((e.Item.ItemType == ListItemType.Item)
                || (e.Item.ItemType == ListItemType.AlternatingItem))
            {
                var siteServiceCode = e.Item.Cells[2].Text.Trim();
                var serviceDescription = e.Item.Cells[3].Text.Trim();
                var actCode = e.Item.Cells[4].Text.Trim();
                var link = e.Item.FindControl("SelectServiceLink") as HyperLink;

                if (link != null)
                {
                    // The service code and act value are URL-escaped into a link back to
                    // Shipments.aspx with qr=1 and a new random qrid each time a row binds.
                    link.NavigateUrl = String.Format("~/Shipments.aspx?qr=1&req={0}&act={1}&qrid={2}",
                        Uri.EscapeDataString(siteServiceCode),
                        Uri.EscapeDataString(actCode),
                        AppHelper.GetRandomNumber());
                    link.Text = "Select";
                    link.ToolTip = String.Format("Select {0} for this shipment", serviceDescription);
                    // Whether the link is active depends only on the page flags set during rating,
                    // not on the row itself.
                    link.Enabled = SelectServiceLinkEnabled(e.Item);
                }
            }
        }

        /// <summary>
        /// Set by ConvertTableToRateResult when the rating table has more than one row.
        /// </summary>
        protected bool HasMoreThanOneRate { get; set; }

        /// <summary>
        /// True when any package in the session's package table has status SHIP, CLOSE or HOLD.
        /// </summary>
        protected bool HasShippedPackage { get; set; }

        /// <summary>
        /// True when the session's dsBase has a rate-shop group.
        /// </summary>
        protected bool IsRateShop { get; set; }

        /// <summary>
        /// True for a recall on a carrier that SimpleCarrierInfoHelper reports as generic.
        /// </summary>
        protected bool IsRecallGenericCarrier { get; set; }

        /// <summary>
        /// The checks run in order. A recall on a generic carrier always enables the link.
        /// Otherwise, any shipped, closed or held package disables it. Otherwise, it is enabled for
        /// rate shopping or when there is more than one rate. For example, a single standard rate
        /// with nothing shipped gives false.
        /// </summary>
        protected bool SelectServiceLinkEnabled(DataGridItem dataRowItem)
        {
            if (IsRecallGenericCarrier)
            {
                return true;
            }

            if (HasShippedPackage)
            {
                return false;
            }

            return IsRateShop || HasMoreThanOneRate;
        }

        private List<RateResult> ProcessCurrentRateFromSession()
        {
            // Without a dsBase in session, an empty list is returned, which Render shows as "No
            // results found."
            var currentDsBase = Session["dsBase"] as dsBaseClass;
            if (currentDsBase == null)
            {
                return new List<RateResult>();
            }

            bool isGeneric;
            // A null answer from IsGenericCarrier counts as not generic.
            var result = WeltaZo.Plugins.Helpers.SimpleCarrierInfoHelper.IsGenericCarrier(currentDsBase.CarrierAbbrev);
            if (result != null)
                isGeneric = result.GetValueOrDefault();
            else
                isGeneric = false;

            if (currentDsBase.IsRecall && isGeneric)
            {
                IsRecallGenericCarrier = true;
            }

            // Counts PackageNumber over packages whose status is SHIP, CLOSE or HOLD. Any such
            // package disables the Select links unless this is a recall on a generic carrier.
            var shippedByPackageStatus = (int)currentDsBase.PackageDataSet.PackageTable
                .Compute("Count(PackageNumber)", "Status = 'SHIP' OR Status = 'CLOSE' OR Status= 'HOLD'");
            HasShippedPackage = shippedByPackageStatus > 0;

            // A rate-shop group takes precedence over carrier rating. The rate-shop DataSet is
            // disposed once its first table has been converted into RateResult objects.
            if (!String.IsNullOrEmpty(currentDsBase.RateShopGroup))
            {
                IsRateShop = true;

                using (var rateResults = RatingHelper.GetRateShopArray(currentDsBase))
                {
                    return ConvertTableToRateResult(currentDsBase, rateResults.Tables[0]);
                }
            }
            else
            {
                DataSet resultSet = new DataSet();

                // Freight company and discount are cleared on the session object itself before
                // rating, so they stay cleared after this request.
                currentDsBase.FreightCompany = string.Empty;
                currentDsBase.FreightDiscount = Decimal.Zero;

                DataSet ds = (new DataServices()).ListSiteCarrierRating(CurrentSiteName, currentDsBase.CarrierAbbrev, currentDsBase.AccountNumber);

                // This path is taken only when the carrier rating lookup returns a first row whose
                // CarrierID is at least 9000. Otherwise, including when the lookup returns
                // nothing, standard rating is used.
                if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0 && Convert.ToInt32(ds.Tables[0].Rows[0]["CarrierID"]) >= 9000)
                {
                    // The zero rate is the fallback result and also supplies the table schema that
                    // the freight and external rows are cloned from.
                    resultSet = RatingHelper.GetZeroRate(currentDsBase);
                    if (Convert.ToBoolean(ds.Tables[0].Rows[0]["IsRated"]))
                    {
                        if (Convert.ToBoolean(ds.Tables[0].Rows[0]["IsFreightRated"].ToString()))
                        {
                            // Clone copies the zero-rate table's columns without its rows. If the
                            // calculator does not support this shipment, or any step throws, the
                            // zero-rate result is kept.
                            try
                            {
                                DataTable tbl = resultSet.Tables[0].Clone();
                                tbl.Rows.Clear();
                                FreightRateCalculator frc = new FreightRateCalculator(currentDsBase, false);
                                if (frc.IsFreightRateSupported())
                                {
                                    FreightRate fr = frc.GetFreightRate();
                                    DataRow row = tbl.NewRow();
                                    row["NegRate"] = fr.NegRateAsDecimal;
                                    row["PubRate"] = fr.PubRateAsDecimal;
                                    // The cast truncates the total weight, so 12.7 becomes 12.
                                    row["ShipWeight"] = (int)fr.TotalWeightAsDecimal;
                                    row["SiteServiceCode"] = currentDsBase.RequestedService;
                                    row["ServiceDescription"] = fr.ServiceDescription;
                                    row["FreightClass"] = fr.FreightClass;
                                    row["AccountNumber"] = currentDsBase.AccountNumber;
                                    row["AccountName"] = currentDsBase.AccountName;
                                    row["CarrierAbbreviation"] = currentDsBase.CarrierAbbrev;
                                    row["RequestedService"] = currentDsBase.RequestedService;
                                    row["Zone"] = "*";
                                    row["ServiceLevel"] = fr.ServiceLevel;

                                    tbl.Rows.Add(row);
                                    resultSet.Tables.Clear();
                                    resultSet.Tables.Add(tbl);
                                }
                            }
                            catch { }
                        }
                        else
                        {
                            resultSet = RatingHelper.GetRate(currentDsBase);
                        }
                    }
                    else
                    {
                        // Carriers not marked as rated get rates from the external rate plugin for
                        // this carrier's services at the site. One row is built per returned
                        // result, and a null or empty answer leaves the zero rate in place.
                        IEnumerable<SiteServiceInfo> carrierServices = SiteCarrierHelper.ListSiteCarrierServiceInfo(currentDsBase.SiteName, currentDsBase.CarrierAbbrev);
                        IEnumerable<ExternalRateResult> externalRateResults = AppHelper.ExternalRatePlugin.On_QuickRate(currentDsBase, carrierServices);
                        if (externalRateResults != null && externalRateResults.Count() > 0)
                        {
                            DataTable tbl = resultSet.Tables[0].Clone();
                            tbl.Rows.Clear();
                            foreach (ExternalRateResult e in externalRateResults)
                            {
                                DataRow row = tbl.NewRow();
                                row["NegRate"] = e.NegRate;
                                row["PubRate"] = e.PubRate;
                                row["ShipWeight"] = e.ShipWeight;
                                row["SiteServiceCode"] = e.SiteServiceCode;
                                row["ServiceDescription"] = e.ServiceDescription;
                                // A null freight class becomes empty so SelectFreightClass can
                                // fall back to density.
                                row["FreightClass"] = e.FreightClass ?? string.Empty;
                                row["AccountNumber"] = currentDsBase.AccountNumber;
                                row["AccountName"] = currentDsBase.AccountName;
                                row["CarrierAbbreviation"] = currentDsBase.CarrierAbbrev;
                                row["RequestedService"] = currentDsBase.RequestedService;
                                row["Zone"] = e.Zone;
                                row["ServiceLevel"] = e.ServiceLevel;

                                tbl.Rows.Add(row);
                            }

                            resultSet.Tables.Clear();
                            resultSet.Tables.Add(tbl);
                        }
                    }
                }
                else
                {
                    resultSet = RatingHelper.GetRate(currentDsBase);
                }

                return ConvertTableToRateResult(currentDsBase, resultSet.Tables[0]);
            }
        }

        /// <summary>
        /// Copies each row into a RateResult, taking the carrier, service, account, rates, zone and
        /// service level from the row, but the destination, weight and dimensions from dsBase. A
        /// table with no rows gives an empty list.
        /// </summary>
        private List<RateResult> ConvertTableToRateResult(dsBaseClass dsBase, DataTable t)
        {
            var results = new List<RateResult>();

            HasMoreThanOneRate = t.Rows.Count > 1;

            if (t != null && t.Rows.Count > 0)
            {
                foreach (DataRow row in t.Rows)
                {
                    var rate = new RateResult();
                    rate.CarrierAbbreviation = row["CarrierAbbreviation"].ToString();
                    rate.SiteServiceCode = row["SiteServiceCode"].ToString();
                    // The description is reformatted by
                    // CompliantServiceDescriptions.FormatDescription from the carrier and service
                    // code.
                    rate.ServiceDescription = CompliantServiceDescriptions.FormatDescription(rate.CarrierAbbreviation,
                                                                    rate.SiteServiceCode,
                                                                    row["ServiceDescription"].ToString());
                    rate.AccountName = row["AccountName"].ToString();
                    rate.AccountNumber = row["AccountNumber"].ToString();
                    rate.CountryName = dsBase.ShipToCountry;
                    rate.PostalCode = dsBase.ShipToZip;
                    // ShipWeight goes through its string form before conversion, while the rates
                    // are converted from the column values directly.
                    rate.ShipWeight = Convert.ToDecimal(row["ShipWeight"].ToString());
                    rate.PubRate = Convert.ToDecimal(row["PubRate"]);
                    rate.NegRate = Convert.ToDecimal(row["NegRate"]);
                    rate.PackageWeight = dsBase.ActualWeight.ToString();
                    rate.FreightClass = SelectFreightClass(row["FreightClass"].ToString(),
                                                    dsBase.ActualWeight,
                                                    dsBase.Length,
                                                    dsBase.Width,
                                                    dsBase.Height);
                    rate.DimLength = dsBase.Length.ToString();
                    rate.DimWidth = dsBase.Width.ToString();
                    rate.DimHeight = dsBase.Height.ToString();
                    rate.Zone = row["Zone"].ToString();
                    rate.ServiceLevel = row["ServiceLevel"].ToString();

                    // With freight-out on, each rate is recomputed on a JSON copy of dsBase that
                    // is given this rate's carrier, service and amounts, so those assignments
                    // never touch the session object. The displayed pub and neg rates then become
                    // the calculated freight-out amounts.
                    if (ApplyFreightOutToRateResult())
                    {
                        dsBaseClass dsBaseClone = MakeCopyOf(dsBase);
                        dsBaseClone.CarrierAbbrev = rate.CarrierAbbreviation;
                        dsBaseClone.RequestedService = rate.SiteServiceCode;
                        dsBaseClone.ActualService = rate.SiteServiceCode;
                        dsBaseClone.PubRate = rate.PubRate;
                        dsBaseClone.NegRate = rate.NegRate;
                        dsBaseClone.PackageTotalPubAmount = rate.PubRate;
                        dsBaseClone.PackageTotalNegAmount = rate.NegRate;

                        // Map PackageDataOut
                        PackageDataOut packageDataOut = DataOutMapper.MapPackage(dsBaseClone);

                        // Calculate FreightOut
                        FreightOutCalculator.CalculatePackageFreightOut(dsBaseClone, packageDataOut);

                        rate.PubRate = packageDataOut.FreightOutAmountPub;
                        rate.NegRate = packageDataOut.FreightOutAmountNeg;
                    }

                    results.Add(rate);
                }
            }

            return results;
        }

        protected override void OnInit(EventArgs e)
        {
            InitializeComponent();
            base.OnInit(e);
        }

        #region Web Form Designer generated code
        private void InitializeComponent()
        {
        }
        #endregion

        /// <summary>
        /// True only when the ApplyFreightOutToQuickRate shipping setting equals
        /// Boolean.TrueString.
        /// </summary>
        private bool ApplyFreightOutToRateResult()
        {
            if (SettingsHelper.ShippingSettingEquals("ApplyFreightOutToQuickRate", 
				Boolean.TrueString))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Copies dsBase by a Json.NET serialize and deserialize round trip, so the result is a
        /// separate object holding whatever members Json.NET writes and reads.
        /// </summary>
        private dsBaseClass MakeCopyOf(dsBaseClass dsBase)
        {
            var copy = JsonConvert.SerializeObject(dsBase);
            return JsonConvert.DeserializeObject<dsBaseClass>(copy);
        }

        /// <summary>
        /// Returns the first non-empty value of the row's freight class and the class
        /// FreightClassCalculator derives from weight and dimensions, else an empty string, so the
        /// result is never null. For example, an empty row value with weight 100 and dimensions 10
        /// by 10 by 10 uses the density class.
        /// </summary>
        private string SelectFreightClass(string fc, decimal actualWeight,
            int length, int width, int height)
        {

            if (!string.IsNullOrEmpty(fc))
            {
                return fc;
            }

            string fromDensity = FreightClassCalculator.FromDensity(actualWeight, length, width, height);
            if (!string.IsNullOrEmpty(fromDensity))
            {
                return fromDensity;
            }

            return string.Empty;
        }

        /// <summary>
        /// Each access builds new Label instances, so every footnote row gets its own controls. The
        /// first label, the marker, is bold.
        /// </summary>
        private List<Label> NoDataNote
        {
            get
            {
                var boldStar = new Label
                {
                    Text = "* ",
                    Visible = true
                };
                boldStar.Font.Bold = true;

                return new List<Label>
                {
                    boldStar,
                    new Label
                    {
                        Text = "No data available or not applicable",
                        Visible = true
                    }
                };
            }
        }

        /// <summary>
        /// Freight class footnote, built fresh on each access like NoDataNote.
        /// </summary>
        private List<Label> FreightClassNote
        {
            get
            {
                var boldStar = new Label
                {
                    Text = "Freight Class* ",
                    Visible = true
                };
                boldStar.Font.Bold = true;

                return new List<Label>
                {
                    boldStar,
                    new Label
                    {
                        Text = "mutli-class freight rating applied",
                        Visible = true
                    }
                };
            }
        }

        /// <summary>
        /// Service days footnote, built fresh on each access like NoDataNote.
        /// </summary>
        private List<Label> ServiceDaysNote
        {
            get
            {
                var boldStar = new Label
                {
                    Text = "Service Days ",
                    Visible = true
                };
                boldStar.Font.Bold = true;

                return new List<Label>
                {
                    boldStar,
                    new Label
                    {
                        Text = "the number of shipping days to arrive at the destination. Does not include cut-off time, weekends, or holidays",
                        Visible = true
                    }
                };
            }
        }
    }
}
