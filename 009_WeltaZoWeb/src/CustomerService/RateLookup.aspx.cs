/*
 * Serves a customer-service rate lookup page that quotes shipping prices in one of two ways: for
 * every service in a chosen rate shop group, or for one carrier, account and service. On first
 * load, InitLists fills the drop-downs and InitResultsGrid sets which grid columns show. The two
 * selection handlers reset each other so that only one mode is active at a time. GetRate_Click
 * validates the input and calls ProcessRateRequests, which rebuilds earlier results from JSON
 * strings kept in the RateResults list box, adds the new rates, removes repeats, sorts the list
 * and binds it to DataGrid1.
 */
using System;

using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Globalization;
using System.Linq;

using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.Services;

using WeltaZo.Web.Components;
using WeltaZo.Web.Core;


namespace WeltaZo.Web.CustomerService
{
    public partial class RateLookup : BasePage
    {
        /// <summary>
        /// Both service objects are created with each page instance, so a new pair exists for every
        /// request.
        /// </summary>
        DataServices dataServices = new DataServices();
        Rating rating = new Rating();
        protected void Page_Load(object sender, System.EventArgs e)
        {

            // Put user code to initialize the page here
            if (!Page.IsPostBack)
            {
                // Runs only on the first GET. After that, list contents and selections come back
                // with the postback instead of being rebuilt, which keeps the user's choices.
                InitLists();
                InitResultsGrid();
                ServiceList.Attributes.Add("onfocus", "'style=width:auto;'");
                ServiceList.Attributes.Add("onblur", "'style=width:330px;'");
            }
        }

        /// <summary>
        /// Fills every input list. The "-- Select --" and "-- n/a --" entries at index 0 act as
        /// "nothing chosen", and the other handlers depend on that: they treat SelectedIndex 0 as
        /// no rate shop group, no carrier, or the default freight class.
        /// </summary>
        protected void InitLists()
        {

            System.Data.DataSet ds1 = dataServices.ListRateShopGroups(CurrentSiteName);
            if (ds1 != null && ds1.Tables.Count > 0)
            {
                RateShopGroupList.DataSource = ds1.Tables[0];
                RateShopGroupList.DataTextField = "GroupName";
                RateShopGroupList.DataMember = "GroupName";
                RateShopGroupList.DataBind();
            }
            // The placeholder is inserted even when the data set is null or empty, so index 0
            // always means "none".
            RateShopGroupList.Items.Insert(0, "-- Select --");

            System.Data.DataSet ds2 = dataServices.ListCarrierAbbreviationBySite(CurrentSiteName);
            if (ds2 != null && ds2.Tables.Count > 0)
            {
                CarrierList.DataSource = ds2.Tables[0];
                CarrierList.DataTextField = "CarrierAbbreviation";
                CarrierList.DataMember = "CarrierAbbreviation";
                CarrierList.DataBind();
            }
            CarrierList.Items.Insert(0, "-- Select --");

            CountryList.Items.Clear();
            ListItem[] items = ListOfCountryNames.ToListItems();
            CountryList.Items.AddRange(items);
            // Preselects the application's default country by display text. If no item has that
            // text, no item is explicitly selected.
            SetListSelectionByText(CountryList, AppHelper.DefaultCountryName);

            ListOfBoxSizes b = new ListOfBoxSizes(CurrentSiteName);
            BoxSizeList.Visible = true;
            BoxSizeList.Items.Clear();
            BoxSizeList.Items.AddRange(b.ToListItems());
            if (BoxSizeList.Items.Count == 0)
            {
                BoxSizeList.Enabled = false;
            }
            if (BoxSizeList.Items.Count > 0)
            {
                BoxSizeList.SelectedIndex = 0;
                // Calls the change handler directly so the dimension boxes (and possibly the
                // weight) start out filled from the first box size.
                BoxSizeList_SelectedIndexChanged(this, new System.EventArgs());
            }

            FreightClassList.DataSource = FreightClasses;
            FreightClassList.DataBind();
            FreightClassList.Items.Insert(0, "-- n/a --");
        }

        /// <summary>
        /// Hides every grid column whose header is "Neg Rate" when ShowNegRate returns false.
        /// Matching is by exact header text, so renaming the column in markup stops it from being
        /// hidden.
        /// </summary>
        private void InitResultsGrid()
        {
            if (!ShowNegRate(Session["UserName"].ToString()))
            {
                foreach (DataGridColumn col in DataGrid1.Columns)
                {
                    if (col.HeaderText == "Neg Rate")
                    {
                        col.Visible = false;
                    }
                }
            }
        }

        private bool ShowNegRate(string userName)
        {
            // Returns false for every user, so InitResultsGrid always hides the Neg Rate column.
            return false;
        }

        /// <summary>
        /// Selects the first item whose text equals the given text. ClearSelection runs first so
        /// that at most one item stays selected. When the text is null, the list is left with no
        /// explicit selection.
        /// </summary>
        private void SetListSelectionByText(DropDownList list, string text)
        {
            if (list == null || list.Items == null | list.Items.Count == 0)
            {
                return;
            }

            list.ClearSelection();

            if (text == null)
            {
                return;
            }

            ListItem listItem = list.Items.FindByText(text);
            if (listItem != null)
            {
                listItem.Selected = true;
            }
        }


        override protected void OnInit(EventArgs e)
        {
            // CODEGEN: This call is required by the ASP.NET Web Form Designer.
            InitializeComponent();
            // InitializeComponent runs before base.OnInit so any handlers wired there exist before
            // the Init event is raised.
            base.OnInit(e);
        }

        /// <summary>
        ///		Required method for Designer support - do not modify
        ///		the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {

        }

        /// <summary>
        /// Copies the chosen box size's length, width and height into the dimension boxes. The
        /// weight is copied only when it is zero or more, so a negative weight leaves the user's
        /// entry alone. When no box size matches the selected item, the dimensions become "0" and
        /// the weight is left as it was.
        /// </summary>
        protected void BoxSizeList_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            ListOfBoxSizes sizes = new ListOfBoxSizes(CurrentSiteName);
            BoxSize selectedBoxSize = sizes.FromListItem(BoxSizeList.SelectedItem);

            if (selectedBoxSize != null)
            {
                DimLength.Text = selectedBoxSize.Length.ToString();
                DimWidth.Text = selectedBoxSize.Width.ToString();
                DimHeight.Text = selectedBoxSize.Height.ToString();
                if (selectedBoxSize.Weight >= 0m)
                {
                    PackageWeight.Text = selectedBoxSize.Weight.ToString();
                }
            }
            else
            {
                DimLength.Text = "0";
                DimWidth.Text = "0";
                DimHeight.Text = "0";
            }
        }

        protected void GetRate_Click(object sender, System.EventArgs e)
        {
            // Nothing to rate when neither a rate shop group nor a carrier is chosen, so the click
            // does nothing.
            if (RateShopGroupList.SelectedIndex == 0 && CarrierList.SelectedIndex == 0)
            {
                return;
            }

            if (!IsValidWeight(PackageWeight.Text))
            {
                // Marks the weight's required-field validator invalid by hand, so a weight that
                // won't parse shows the same error as an empty one. This must come before the
                // Page.IsValid check.
                PackageWeightRequired.IsValid = false;
            }

            if (!Page.IsValid)
            {
                return;
            }

            if (!AppendToResults.Checked)
            {
                // Without "append", earlier stored results are cleared, and ProcessRateRequests
                // then starts from an empty list.
                RateResults.Items.Clear();
            }

            ProcessRateRequests();

            // Controls that code adds at run time are not recreated on postback. Calling the
            // handler again rebuilds the group details table and link. It returns at once when no
            // group is selected.
            RateShopGroupList_SelectedIndexChanged(this, new System.EventArgs());    
        }

        /// <summary>
        /// Checks only that the text parses as a decimal under invariant culture with
        /// NumberStyles.Any. "12.5" and "1,200" pass, while "abc" and "" fail. The value itself is
        /// not range-checked.
        /// </summary>
        private bool IsValidWeight(string input)
        {
            if (string.IsNullOrEmpty(input))
            {
                return false;
            }

            decimal weight = 0;
            if (decimal.TryParse(
                    input, 
                    NumberStyles.Any,
                    CultureInfo.InvariantCulture, out weight))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Results already shown are deserialized from the list box so that new rates can be merged
        /// with them. Each stored entry is the JSON form of one RateResult, written by
        /// AppendRateResult.
        /// </summary>
        private void ProcessRateRequests()
        {
            List<RateResult> results = new List<RateResult>();

            foreach (ListItem item in RateResults.Items)
            {
                results.Add(JsonHelper.Deserialize<RateResult>(item.Text));
            }

            // Asks the rate shop for negotiated rates ("NEG") only when the RateShopOnNegRates
            // shipping setting equals "True". Any other value, or no value, gives published rates
            // ("PUB").
            string rateflag = SettingsHelper.ShippingSettingEquals("RateShopOnNegRates", bool.TrueString) ? "NEG" : "PUB";

            // Both branches can run if both lists have a selection. The selection handlers
            // normally keep one of them at index 0.
            if (RateShopGroupList.SelectedIndex > 0)
            {
                RateShopRequest request = new RateShopRequest()
                {
                    RateShop = RateShopGroupList.SelectedItem.Text,
                    CountryName = CountryList.Text,
                    City = City.Text,
                    State = State.Text,
                    PostalCode = PostalCode.Text,
                    PackageWeight = PackageWeight.Text,
                    DimLength = TextOrZero(DimLength),
                    DimWidth = TextOrZero(DimWidth),
                    DimHeight = TextOrZero(DimHeight),
                    IsResidential = IsResidential.Checked,
                    DeclaredValue = Core.InputHelper.FromMoneyString(DeclaredValue.Text)
                };

                DataSet ds = rating.RateShopArray(
                        CurrentSiteName,
                        string.Empty, //Site Service
                        request.City,
                        request.State,
                        request.PostalCode,
                        request.CountryName,
                        "0", //CarrierConfigIndex
                        request.PackageWeight,
                        request.DimHeight,
                        request.DimLength,
                        request.DimWidth,
                        request.RateShop,
                        rateflag,
                        request.IsResidential,
                        request.DeclaredValue,
                        DateTime.Now.ToString(), //date sent as string from UI        
                        null, //DateTime - Saturday Delivery
                        FreightClassOrDefaultValue(),
                        null, //Freight Details
                        false
                    );

                // Only the first table of the returned data set is read. The rate shop call is not
                // wrapped in try/catch, so an exception from it ends the request.
                AppendResult(results, ds.Tables[0]);
            }

            // The account list's Value holds the account name and its Text holds the account
            // number, because CarrierList_SelectedIndexChanged binds it that way.
            if (CarrierList.SelectedIndex > 0)
            {
                CarrierRateRequest request = new CarrierRateRequest()
                {
                    CarrierAbbreviation = CarrierList.SelectedItem.Text,
                    AccountName = AccountList.SelectedItem.Value,
                    AccountNumber = AccountList.SelectedItem.Text,
                    SiteServiceCode = ServiceList.SelectedItem.Value,
                    CountryName = CountryList.Text,
                    City = City.Text,
                    State = State.Text,
                    PostalCode = PostalCode.Text,
                    PackageWeight = PackageWeight.Text,
                    DimLength = TextOrZero(DimLength),
                    DimWidth = TextOrZero(DimWidth),
                    DimHeight = TextOrZero(DimHeight),
                    IsResidential = IsResidential.Checked,
                    DeclaredValue = Core.InputHelper.FromMoneyString(DeclaredValue.Text)
                };

                try
                {
                    DataSet ds = 
                        rating.GetRate(
                            CurrentSiteName,
                            request.AccountName,
                            request.AccountNumber,
                            string.Empty,
                            request.City,
                            request.State,
                            request.PostalCode,
                            request.CountryName,
                            "0",
                            request.PackageWeight,
                            request.DimHeight,
                            request.DimLength,
                            request.DimWidth,
                            request.SiteServiceCode,
                            request.CarrierAbbreviation,
                            FreightClassOrDefault(),
                            string.Empty,
                            "0",
                            request.PackageWeight,
                            request.IsResidential,
                            request.DeclaredValue,
                            DateTime.Now,
                            0m,
                            null, false);

                    // Each row of the first table becomes one RateResult.
                    AppendResult(results, ds.Tables[0]);
                }
                catch (WeltaZo.Plugins.WeltaZoException pelreTo)
                {
                    // A failed carrier rate still adds a row: the error message appears as the
                    // service description, and every rate is zero.
                    AppendNoRateResult(results, request, pelreTo.Message);
                }
                catch (System.Exception ex)
                {
                    AppendNoRateResult(results, request, ex.Message);
                }
            }

            // Sorts cheapest first by RateResultComparision. Zero-rate error rows therefore come
            // before any priced row.
            results.Sort(new RateResultComparision());

            DataGrid1.DataSource = results;
            DataGrid1.DataBind();
        }

        /// <summary>
        /// Builds a placeholder result for a carrier call that threw. It uses the request's
        /// carrier, service and account, the current form values for location, weight and
        /// dimensions, and the effective freight class.
        /// </summary>
        private void AppendNoRateResult(List<RateResult> results, CarrierRateRequest request, string reason)
        {
            RateResult result = new RateResult();
            result.CarrierAbbreviation = request.CarrierAbbreviation;
            result.SiteServiceCode = request.SiteServiceCode;
            result.ServiceDescription = reason;
            result.AccountName = request.AccountName;
            result.AccountNumber = request.AccountNumber;
            result.CountryName = CountryList.Text;
            result.PostalCode = PostalCode.Text;
            result.ShipWeight = 0m;
            result.PubRate = 0m;
            result.NegRate = 0m;
            result.PackageWeight = PackageWeight.Text;
            result.FreightClass = FreightClassOrDefault();
            result.DimLength = DimLength.Text;
            result.DimWidth = DimWidth.Text;
            result.DimHeight = DimHeight.Text;

            AppendRateResult(results, result);
        }

        /// <summary>
        /// Turns each returned row into a RateResult. Carrier, service, account, rates, ship weight
        /// and freight class come from the row, while country, postal code, weight and dimensions
        /// come from the current form. Convert.ToDecimal throws if a rate column holds non-numeric
        /// text.
        /// </summary>
        private void AppendResult(List<RateResult> results, DataTable t)
        {
            foreach (DataRow d in t.Rows)
            {
                RateResult result = new RateResult();
                result.CarrierAbbreviation = d["CarrierAbbreviation"].ToString();
                result.SiteServiceCode = d["SiteServiceCode"].ToString();
                result.ServiceDescription = d["ServiceDescription"].ToString();
                result.AccountName = d["AccountName"].ToString();
                result.AccountNumber = d["AccountNumber"].ToString();
                result.CountryName = CountryList.Text;
                result.PostalCode = PostalCode.Text;
                result.ShipWeight = Convert.ToDecimal(d["ShipWeight"].ToString());
                result.PubRate = Convert.ToDecimal(d["PubRate"].ToString());
                result.NegRate = Convert.ToDecimal(d["NegRate"].ToString());
                result.PackageWeight = PackageWeight.Text;
                result.FreightClass = d["FreightClass"].ToString();
                result.DimLength = DimLength.Text;
                result.DimWidth = DimWidth.Text;
                result.DimHeight = DimHeight.Text;

                AppendRateResult(results, result);
            }
        }

        /// <summary>
        /// Skips a result when an existing one has the same service code and matches the current
        /// form's country, postal code, weight, dimensions and effective freight class. Only the
        /// new result's service code is compared; its other fields are not. For example, rating the
        /// same service twice with unchanged inputs keeps only the first row.
        /// </summary>
        private void AppendRateResult(List<RateResult> results, RateResult result)
        {
            //Remove duplicates
            if (results.Exists(x => x.SiteServiceCode.Equals(result.SiteServiceCode) && 
                                x.CountryName.Equals(CountryList.Text) && 
                                x.PostalCode.Equals(PostalCode.Text) && 
                                x.PackageWeight.Equals(PackageWeight.Text) && 
                                x.DimLength.Equals(DimLength.Text) && x.DimWidth.Equals(DimWidth.Text) && x.DimHeight.Equals(DimHeight.Text) && 
                                x.FreightClass.Equals(FreightClassOrDefault())))
            {
                return;
            }

            results.Add(result);
            // Every added result is also stored as JSON in the list box, so it returns on the next
            // postback and can be appended to.
            RateResults.Items.Add(JsonHelper.Serialize(result));
        }

        /// <summary>
        /// Resets the dimensions to zero and then, if box sizes exist, reselects the first one.
        /// That may fill the dimensions again with that box's values.
        /// </summary>
        protected void ClearDimensions_Click(object sender, System.EventArgs e)
        {
            DimLength.Text = "0";
            DimWidth.Text = "0";
            DimHeight.Text = "0";

            if (BoxSizeList.Enabled && BoxSizeList.Items.Count > 0)
            {
                BoxSizeList.SelectedIndex = 0;
                BoxSizeList_SelectedIndexChanged(this, new System.EventArgs());
            }
        }

        /// <summary>
        /// Switching to rate shop mode first resets the carrier list to index 0 and calls its
        /// handler, which clears the account and service lists and returns. Because each handler
        /// sets the other list to 0 before calling it, the two handlers do not call each other in a
        /// loop.
        /// </summary>
        protected void RateShopGroupList_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (RateShopGroupList.SelectedIndex == 0)
            {
                return;
            }
            CarrierList.SelectedIndex = 0;
            CarrierList_SelectedIndexChanged(sender, e);

            // Lists the group's service codes and descriptions in a table inside a div with id
            // "rsg-detail". The "(details)" link targets that div.
            DataSet ds = dataServices.ListServicesInRateShopGroup(CurrentSiteName, RateShopGroupList.SelectedItem.Text);

            HtmlGenericControl div = new HtmlGenericControl("div");
            div.Attributes.Add("id", "rsg-detail");
            HtmlTable table = new HtmlTable();
            table.Border = 0; table.CellPadding = 2; table.CellSpacing = 2;
            foreach (DataRow d in ds.Tables[0].Rows)
            {
                HtmlTableRow tr = new HtmlTableRow();
                tr.Cells.Add(new HtmlTableCell { InnerText = d["SiteServiceCode"].ToString() });
                tr.Cells.Add(new HtmlTableCell { InnerText = d["Description"].ToString() });
                table.Rows.Add(tr);
            }
            div.Controls.Add(table);
            RateShopGroupDetails.Controls.Add(div);

            HyperLink link = new HyperLink() { Text = "(details)" };
            link.Attributes.Add("id", "load-local");
            link.Attributes.Add("class", "load-local");
            link.Attributes.Add("href", "#rsg-detail");
            link.Attributes.Add("rel", "#rsg-detail");
            link.Attributes.Add("title", string.Format("Rate Shop Group: {0}", RateShopGroupList.SelectedItem.Text));

            RateShopGroupDetailLink.Controls.Add(link);

            // Attaches the jQuery cluetip plugin to links with class "load-local". Clicking one
            // shows the local #rsg-detail content in a sticky tooltip 500 pixels wide. The fixed
            // key means the block is registered only once per page.
            string scripttext = "$(document).ready(function() {" +
                                "$('a.load-local').cluetip({ local: true, cursor: 'pointer', sticky: true, closePosition: 'title', arrows: false," +
                                "width: 500,activation: 'click' });" +
                                "});";
            ClientScript.RegisterClientScriptBlock(typeof(Page), "rsg-detail-tip", scripttext, true);
        }

        /// <summary>
        /// Index 0 means no carrier. The account and service lists are emptied so that no stale
        /// selections remain.
        /// </summary>
        protected void CarrierList_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (CarrierList.SelectedIndex == 0)
            {
                AccountList.Items.Clear();
                ServiceList.Items.Clear();
                return;
            }
            // Resetting the group list to 0 makes its handler return at once, so carrier mode is
            // the only active one.
            RateShopGroupList.SelectedIndex = 0;
            RateShopGroupList_SelectedIndexChanged(sender, e);

            DataSet accts = dataServices.ListSiteAccounts(CurrentSiteName, CarrierList.SelectedItem.Text);
            AccountList.DataSource = accts.Tables[0];
            AccountList.DataTextField = "AccountNumber";
            AccountList.DataValueField = "AccountName";
            AccountList.DataBind();

            // Preselects the first account flagged DefaultAccount = 1. It matches by account
            // number, because the account list shows numbers as text.
            DataRow[] defAccts = accts.Tables[0].Select("DefaultAccount = 1");
            if (defAccts != null && defAccts.Length > 0)
            {
                SetListSelectionByText(AccountList, defAccts[0]["AccountNumber"].ToString());
            }

            ServiceList.Items.Clear();
            DataSet services = dataServices.ListSiteServiceCodesBySiteCarrier(CurrentSiteName, CarrierList.SelectedItem.Text);
            Dictionary<string, string> sCodes = new Dictionary<string, string>();
            foreach (DataRow d in services.Tables[0].Rows)
            {
                sCodes.Add(d["SiteServiceCode"].ToString(), d["Description"].ToString());
            }

            // The longest service code sets the column width for the options. With the codes "G1"
            // and "GND2D", max is 5, so "G1" is padded to 7 characters before its description.
            int max = sCodes.Max(x => x.Key.Length);
            foreach (KeyValuePair<string, string> sc in sCodes)
            {
                // Padding uses non-breaking spaces because browsers collapse ordinary repeated
                // spaces in option text. Descriptions then line up in a column after the codes.
                ServiceList.Items.Add(new ListItem() { Value = sc.Key, Text = string.Format("{0}{1}", sc.Key.PadRight(max + 2, '\u00A0'), sc.Value) });
            }
        }

        /// <summary>
        /// The freight classes offered in FreightClassList. FreightClassOrDefault also uses this
        /// list to check whether the configured default class is allowed.
        /// </summary>
        readonly List<string> FreightClasses = new List<string>(new string[] { "50", "55", "60", "65", "70", "77.5", "85", "92.5", "100", "110", "125", "150", "175", "200", "250", "300", "400", "500" });

        /// <summary>
        /// Numeric form of the effective freight class for the rate shop call. TryParse uses the
        /// current culture, and 70 is returned whenever parsing fails.
        /// </summary>
        private decimal FreightClassOrDefaultValue()
        {
            decimal freightClass;
            if (decimal.TryParse(FreightClassOrDefault(), out freightClass))
            {
                return freightClass;
            }
            return 70m;
        }

        /// <summary>
        /// Returns the chosen class when one is selected. Otherwise it returns the DefaultClass
        /// setting if that value is one of FreightClasses, or else "70". A setting of "77.5" is
        /// used as is, while "72" falls back to "70".
        /// </summary>
        private string FreightClassOrDefault()
        {
            if (FreightClassList.SelectedIndex > 0)
            {
                return FreightClassList.SelectedItem.Text;
            }
            
            if (!string.IsNullOrEmpty(DefaultClass) && FreightClasses.Exists(x => x.Equals(DefaultClass)))
            {
                return DefaultClass;
            }
            
            return "70";
        }

        /// <summary>
        /// Read from shipping settings each time the page is constructed, before any event handler
        /// runs.
        /// </summary>
        string DefaultClass = SettingsHelper.GetShippingSetting("DefaultClass");
        /// <summary>
        /// Turns an empty dimension box into "0" for rate requests. The stored results keep the raw
        /// text.
        /// </summary>
        private static string TextOrZero(TextBox t)
        {
            return string.IsNullOrEmpty(t.Text) ? "0" : t.Text;
        }
    }

    /// <summary>
    /// Holds the form values for one rate shop request before they are passed as separate arguments
    /// to RateShopArray.
    /// </summary>
    [Serializable]
    internal class RateShopRequest
    {
        public RateShopRequest() { }

        public string RateShop { get; set; }
        public string CountryName { get; set; }
        public string City { get; set; }
        public string State { get; set; }
        public string PostalCode { get; set; }
        public string PackageWeight { get; set; }
        public string DimLength { get; set; }
        public string DimWidth { get; set; }
        public string DimHeight { get; set; }
        public bool IsResidential { get; set; }
        public decimal DeclaredValue { get; set; }
    }

    /// <summary>
    /// Holds the form values for one carrier rate request. Its carrier, service and account fields
    /// are reused when a failed call has to be recorded as a result.
    /// </summary>
    [Serializable]
    internal class CarrierRateRequest
    {
        public CarrierRateRequest() { }

        public string CarrierAbbreviation { get; set; }
        public string AccountName { get; set; }
        public string AccountNumber { get; set; }
        public string SiteServiceCode { get; set; }
        public string CountryName { get; set; }
        public string City { get; set; }
        public string State { get; set; }
        public string PostalCode { get; set; }
        public string PackageWeight { get; set; }
        public string DimLength { get; set; }
        public string DimWidth { get; set; }
        public string DimHeight { get; set; }
        public bool IsResidential { get; set; }
        public decimal DeclaredValue { get; set; }
    }

    /// <summary>
    /// One row of the results grid. The JSON form of each row is also kept in the RateResults list
    /// box between postbacks.
    /// </summary>
    [Serializable]
    internal class RateResult
    {
        public RateResult() { }

        public string CarrierAbbreviation { get; set; }
        public string SiteServiceCode { get; set; }
        public string ServiceDescription { get; set; }
        public string AccountName { get; set; }
        public string AccountNumber { get; set; }
        public string CountryName { get; set; }
        public string PostalCode { get; set; }
        public decimal PubRate { get; set; }
        public decimal NegRate { get; set; }
        public decimal ShipWeight { get; set; }
        public string FreightClass { get; set; }
        public string PackageWeight { get; set; }
        public string DimLength { get; set; }
        public string DimWidth { get; set; }
        public string DimHeight { get; set; }
        public string Zone { get; set; }
        public string ServiceLevel { get; set; }

        /// <summary>
        /// Formats the dimensions as "L x W x H" and shows "0" for any null part. For example, 12,
        /// 10 and null give "12 x 10 x 0".
        /// </summary>
        public string Dimensions
        {
            get { return string.Format("{0} x {1} x {2}", DimLength ?? "0", DimWidth ?? "0", DimHeight ?? "0"); }
        }
    }

    /// <summary>
    /// Orders results by ascending negotiated rate, then published rate, then carrier abbreviation,
    /// then service code. Rows equal in all four return 0, and their relative order after List.Sort
    /// is not guaranteed.
    /// </summary>
    internal class RateResultComparision : Comparer<RateResult>
    {
        public override int Compare(RateResult x, RateResult y)
        {
            if (x.NegRate > y.NegRate)
            {
                return 1;
            }
            if (x.NegRate < y.NegRate)
            {
                return -1;
            }
            if (x.PubRate > y.PubRate)
            {
                return 1;
            }
            if (x.PubRate < y.PubRate)
            {
                return -1;
            }

            // Carrier and service strings are compared with string.CompareTo, which is
            // culture-sensitive. A null CarrierAbbreviation on x would throw here.
            int returnValue = x.CarrierAbbreviation.CompareTo(y.CarrierAbbreviation);
            if (returnValue != 0)
            {
                return returnValue;
            }

            returnValue = x.SiteServiceCode.CompareTo(y.SiteServiceCode);
            if (returnValue != 0)
            {
                return returnValue;
            }

            return 0;
        }
    }
}
