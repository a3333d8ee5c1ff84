/*
 * Shows the results of a total order rate shop for the order kept in session under "Order": a grid
 * of candidate carrier rates, a summary of the ship-to address and chosen rate, and buttons to
 * update the order or go on to shipping. TotalOrderRateShop stores a random state id in ViewState
 * and hands it to a client script. A later postback with the argument "RenderRateResults" makes
 * Page_Load call BindGrid, which loads the stored rates for that id, keeps them in session under
 * "Rates", binds them sorted by negotiated rate and adds legend notes. GetSummary then copies the
 * first row into the summary labels and into the order. InitializeRateRequest builds either a
 * single-service RateRequest or a group RateShopRequest from the order and leaves only that one in
 * session, and selecting a grid row rewrites the summary and the order's carrier, account, service
 * and rates.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data;
using System.Linq;
using System.Net.Http;
using System.Web;
using System.Web.Mvc;
using System.Web.Security.AntiXss;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.WebPages;
using WeltaZo.Integration.DataObjects.Rating;
using WeltaZo.Integration.Resources;
using WeltaZo.Plugins;
using WeltaZo.Plugins.DailyPickup;
using WeltaZo.Plugins.DataObjects;
using WeltaZo.Plugins.DataOut;
using WeltaZo.Plugins.dsBaseClass;
using WeltaZo.Plugins.FreightOut;
using WeltaZo.Plugins.Helpers;
using WeltaZo.Plugins.MessageState;
using WeltaZo.Plugins.PickupTimeSetting;
using WeltaZo.Plugins.Settings;
using WeltaZo.Web.Components;
using WeltaZo.Web.Core.Engine;
using WeltaZo.Web.DailyPickup;
using WeltaZo.Web.Models;
using WeltaZo.Web.Services;
using WeltaZo.Web.Support;
using Newtonsoft.Json;

namespace WeltaZo.Web.TotalOrderRateShop
{
    public class RateDetails : System.Web.UI.UserControl
    {
        protected LinkButton printTORS;
        protected Label Contact;
        protected Label Company;
        protected Label Phone;
        protected Label AddressLine1;
        protected Label AddressLine2;
        protected Label Addressline3;
        protected Label CityState;
        protected Label PostalCode;
        protected Label Country;
        protected Label Residential;
        protected Label ShipDate;
        protected Label InhandDate;
        protected Label SaturdayDelivery;
        protected Label RateShopGroup;
        protected Label Carrier;
        protected Label Account;
        protected Label Service;
        protected Label PubRate;
        protected Label NegRate;
        protected Label PackageCount;
        protected Label UpdateSuccess;
        protected System.Web.UI.WebControls.Image UpdateFailed;
        protected Button Update;
        protected Button Ship;
        protected GridView RateResultsGrid;
        protected Label notesLabel;

        /// <summary>
        /// Zero-based index of the grid column that shows the daily pickup time, so it is the
        /// eleventh column. RateResultsGrid_RowDataBound writes into this cell and makes the column
        /// visible, so reordering the grid columns in markup means changing this value.
        /// </summary>
        private const int DailyPickupTimeColumn = 10;

        /// <summary>
        /// Reads stored rate state by id in GetData; the id is the "StateID" ViewState entry
        /// written by TotalOrderRateShop.
        /// </summary>
        private MessageStateController stateController = new MessageStateController();
            
        /// <summary>
        /// Script text that posts this control back with the argument "RenderRateResults", the
        /// exact value Page_Load checks before rebinding the grid and summary.
        /// </summary>
        protected string ClientPostBack
        {
            get { return this.Page.ClientScript.GetPostBackEventReference(this, "RenderRateResults"); }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            // Ship is hidden on the first request only, for user groups that UserCanShip rejects;
            // on postbacks the button keeps the visibility restored from view state.
            if (!this.Page.IsPostBack && !UserCanShip())
            {
                Ship.Visible = false;
            }

            if (this.Page.IsPostBack)
            {
                // __EVENTARGUMENT is the hidden field filled by the client postback call. The
                // comparison ignores case, and other postbacks such as button clicks and row
                // commands skip the rebinding below.
                string eventArgument = this.Request.Params.Get("__EVENTARGUMENT");
                if (!String.IsNullOrEmpty(eventArgument) && String.Compare(eventArgument, "RenderRateResults", true) == 0)
                {
                    // Clears the status from an earlier Update click so it is not shown beside
                    // freshly rendered rates.
                    this.UpdateSuccess.Visible = false;
                    this.UpdateFailed.Visible = false;

                    // BindGrid must run before GetSummary, because GetSummary reads the first grid
                    // row and that row exists only after data binding.
                    BindGrid();
                    GetSummary();
                }
            }
            
        }
        
        private void OpenPrettyPrint()
        {
            // Registers a script that opens the print page in a new window when the response
            // loads; the "openPrettyPrint" key keeps the block from being added twice in one
            // response.
            this.Page.ClientScript.RegisterClientScriptBlock(typeof(Page), "openPrettyPrint",
                  "window.open(\"../TotalOrderRateShop/TotalOrderRateShopPrint.aspx\", \"_blank\")", true);
        }
        
        /// <summary>
        /// HTML-encodes a value for a label that renders its text as markup, optionally followed by
        /// a line break. Null, empty or whitespace input gives an empty string with no break, so
        /// blank address lines leave no empty line; for example "Suite 5" with appendBreak true
        /// gives "Suite 5&lt;br /&gt;".
        /// </summary>
        private static string DisplayItem(string content, bool appendBreak)
        {
            if (string.IsNullOrWhiteSpace(content))
                return string.Empty;
            return appendBreak ? AntiXssEncoder.HtmlEncode(content, false) + "<br />" : AntiXssEncoder.HtmlEncode(content, false);
        }

        /// <summary>
        /// Fills the summary panel from the session order and the first grid row, then writes that
        /// row's carrier, account, service and rates back into the order. It returns with nothing
        /// changed when there is no order in session.
        /// </summary>
        public void GetSummary()
        {
            dsBaseClass dsBase = HttpContext.Current.Session["Order"] as dsBaseClass;
            if (dsBase == null)
                return;

            Contact.Text = DisplayItem(dsBase.ShipToContact, true);
            Company.Text = DisplayItem(dsBase.ShipToCompany, true);
            Phone.Text = DisplayItem(dsBase.ShipToPhone, true);
            AddressLine1.Text = DisplayItem(dsBase.ShipToAddress1, true);
            AddressLine2.Text = DisplayItem(dsBase.ShipToAddress2, true);
            Addressline3.Text = DisplayItem(dsBase.ShipToAddress3, true);
            // Joins city and state with a comma, then trims spaces and commas so a missing part
            // leaves no stray separator: city "Austin" with an empty state gives "Austin," and
            // then "Austin". When both are empty the result is empty and no break is added below.
            CityState.Text = (DisplayItem(dsBase.ShipToCity, false) + "," + DisplayItem(dsBase.ShipToState, false)).Trim(' ', ',');
            if (!string.IsNullOrEmpty(CityState.Text))
            {
                CityState.Text += "<br/>";
            }
            PostalCode.Text = DisplayItem(dsBase.ShipToZip, true);
            Country.Text = DisplayItem(dsBase.ShipToCountry, true);

            Residential.Text = dsBase.IsResidential ? "Residential Address" : string.Empty;
            ShipDate.Text = "Ship Date: " + DisplayItem(dsBase.ShipDate, true);
            // The in-hand date is shown as month/day/year; without one the line reads "NA", so
            // this label is set in both cases.
            InhandDate.Text = dsBase.InHandDate.HasValue ? string.Format("Inhand Date: {0}<br />", dsBase.InHandDate.Value.ToString("MM/dd/yyyy")) : "Inhand Date: NA<br />";
            SaturdayDelivery.Text = dsBase.PlanForSaturdayDelivery ? "Saturday Delivery<br/>" : string.Empty;

            // Util.FormMessage is applied to the group name before it is placed in the label text.
            if (!string.IsNullOrEmpty(dsBase.RateShopGroup))
            {
                RateShopGroup.Text = string.Format("Rate Shop Group: {0}<br />", Util.FormMessage(dsBase.RateShopGroup));
            }
            else {
                RateShopGroup.Text = string.Empty;
            }

            // Row 0 holds the lowest negotiated rate, because BindGrid sorts ascending by NegRate
            // before binding. That row becomes the default choice copied into the summary and the
            // order.
            if (RateResultsGrid.Rows != null && RateResultsGrid.Rows.Count > 0)
            {
                GridViewRow row = RateResultsGrid.Rows[0];
                if (row != null)
                {
                    var carrier = row.FindControl("Carrier") as Label;
                    Carrier.Text = carrier == null ? string.Empty : string.Format("Carrier: {0}<br />", Util.FormMessage(carrier.Text));

                    var account = row.FindControl("Account") as Label;
                    Account.Text = account == null ? string.Empty : string.Format("Account: {0}<br />", Util.FormMessage(account.Text));

                    var service = row.FindControl("Service") as Label;
                    var description = row.FindControl("Description") as Label;
                    // Service and description are encoded separately and joined with " - ".
                    // Trimming spaces and dashes removes the separator when either side is empty,
                    // so service "GND" with an empty description gives "GND".
                    var serviceText = DisplayItem(service.Text, false) + " - " + DisplayItem(description.Text, false);
                    serviceText = serviceText.Trim(' ', '-');
                    Service.Text = string.IsNullOrEmpty(serviceText) ? string.Empty : "Service: " + serviceText;

                    var pubRate = row.FindControl("PubRate") as Label;
                    PubRate.Text = pubRate == null ? string.Empty : string.Format("Pub Rate: {0}<br/>", Util.FormMessage(pubRate.Text));

                    var negRate = row.FindControl("NegRate") as Label;
                    NegRate.Text = negRate == null ? string.Empty : string.Format("Neg Rate: {0}", Util.FormMessage(negRate.Text));

                    // The order takes the carrier, account, service and rates of this first row as
                    // read back from its labels. They stay the order's selection until
                    // RateResultsGrid_RowCommand picks another row.
                    dsBase.NegRate = decimal.Parse(negRate.Text ?? "-1");
                    dsBase.PubRate = decimal.Parse(pubRate.Text ?? "-1");
                    dsBase.CarrierAbbrev = carrier.Text;
                    dsBase.AccountNumber = account.Text;
                    dsBase.RequestedService = service.Text;
                }
            }

            // Empty when the order has no package data set or the package table has no rows.
            PackageCount.Text = dsBase.OrderPackagesDataSet != null && dsBase.OrderPackagesDataSet.OrderPackagesTable.Count > 0
                ? string.Format("Number of Packages: {0}", dsBase.OrderPackagesDataSet.OrderPackagesTable.Count()) : string.Empty;

            // Pub and Neg summary labels follow the per-user-group settings; when no settings
            // record is found, both stay visible.
            var settings = new TotalOrderRateShopRateManager().Find<TotalOrderRateShopRateSettings>();
            if (settings != null)
            {
                PubRate.Visible = UserCanViewRate(false, settings);
                NegRate.Visible = UserCanViewRate(true, settings);
            }
            else
            {
                PubRate.Visible = true;
                NegRate.Visible = true;
            }
        }

        /// <summary>
        /// Loads the rates for the current state id and keeps the unsorted list in session under
        /// "Rates". It binds the grid sorted ascending by negotiated rate, then sets column
        /// visibility and the notes legend from the same list.
        /// </summary>
        public void BindGrid()
        {
            List<TotalOrderRate> rates = GetData();

            // Adding a key that already exists replaces the session value, so each render leaves
            // only the latest rate list.
            Page.Session.Add("Rates", rates);
            // The rates are "0.00" strings, so they are converted to decimal for a numeric sort;
            // ordered as text, "100.00" would come before "9.50".
            RateResultsGrid.DataSource = rates.OrderBy(x => Convert.ToDecimal(x.NegRate));
            RateResultsGrid.DataBind();

            RefineDataGrid(rates);
        }

        
        /// <summary>
        /// Runs after DataBind, because SetNotes checks the table the grid has just rendered.
        /// </summary>
        protected void RefineDataGrid(List<TotalOrderRate> rates)
        {
            SetGridVisibility();
            SetNotes(rates);
        }

        /// <summary>
        /// Sets the negotiated and published rate columns, found through
        /// TotalOrderRateShopGridMapping, from the flags for the session's user group, compared
        /// without regard to case. If there is no settings record, or the group matches none of the
        /// four names, the columns keep their markup visibility.
        /// </summary>
        protected void SetGridVisibility()
        {
            var settings = new TotalOrderRateShopRateManager().Find<TotalOrderRateShopRateSettings>();
            if (settings != null)
            {
                string usergroup = Session["UserGroup"] as string;

                if (usergroup.Equals("Standard User", StringComparison.InvariantCultureIgnoreCase))
                {
                    RateResultsGrid.Columns[TotalOrderRateShopGridMapping.ShowNegRate].Visible = settings.STD_View_Neg;
                    RateResultsGrid.Columns[TotalOrderRateShopGridMapping.ShowPubRate].Visible = settings.STD_View_Pub;
                }

                if (usergroup.Equals("Power User", StringComparison.InvariantCultureIgnoreCase))
                {
                    RateResultsGrid.Columns[TotalOrderRateShopGridMapping.ShowNegRate].Visible = settings.PWR_View_Neg;
                    RateResultsGrid.Columns[TotalOrderRateShopGridMapping.ShowPubRate].Visible = settings.PWR_View_Pub;
                }

                if (usergroup.Equals("CSR", StringComparison.InvariantCultureIgnoreCase))
                {
                    RateResultsGrid.Columns[TotalOrderRateShopGridMapping.ShowNegRate].Visible = settings.CSR_View_Neg;
                    RateResultsGrid.Columns[TotalOrderRateShopGridMapping.ShowPubRate].Visible = settings.CSR_View_Pub;
                }

                if (usergroup.Equals("Administrator", StringComparison.InvariantCultureIgnoreCase))
                {
                    RateResultsGrid.Columns[TotalOrderRateShopGridMapping.ShowNegRate].Visible = settings.ADM_View_Neg;
                    RateResultsGrid.Columns[TotalOrderRateShopGridMapping.ShowPubRate].Visible = settings.ADM_View_Pub;
                }
            }
        }

        /// <summary>
        /// Neg picks the negotiated-rate flag, otherwise the published-rate flag, for the session's
        /// user group, compared without regard to case. For example "csr" with Neg true returns
        /// CSR_View_Neg. A group matching none of the four names returns false, which hides the
        /// label.
        /// </summary>
        protected bool UserCanViewRate(bool Neg, TotalOrderRateShopRateSettings settings)
        {
            string usergroup = Session["UserGroup"] as string;
            if (usergroup.Equals("Standard User", StringComparison.InvariantCultureIgnoreCase))
            {
                if (!Neg) return settings.STD_View_Pub;
                else return settings.STD_View_Neg;
            }

            if (usergroup.Equals("Power User", StringComparison.InvariantCultureIgnoreCase))
            {
                if (!Neg) return settings.PWR_View_Pub;
                else return settings.PWR_View_Neg;
            }

            if (usergroup.Equals("CSR", StringComparison.InvariantCultureIgnoreCase))
            {
                if (!Neg) return settings.CSR_View_Pub;
                else return settings.CSR_View_Neg;
            }

            if (usergroup.Equals("Administrator", StringComparison.InvariantCultureIgnoreCase))
            {
                if (!Neg) return settings.ADM_View_Pub;
                else return settings.ADM_View_Neg;
            }

            return false;
        }

        /// <summary>
        /// Only the CSR group, in any letter case, is denied. A missing group falls back to "User",
        /// which is allowed.
        /// </summary>
        protected bool UserCanShip()
        {
            var userGroup = Session["UserGroup"] as string ?? "User";

            if (userGroup.Equals("CSR", StringComparison.InvariantCultureIgnoreCase))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Builds the legend shown under the grid. A no-data note is added if any row has "*" for
        /// service level or zone, and the service days note is added whenever there are rates. A
        /// freight class note is added when the order's packages carry more than one distinct
        /// non-empty freight class, or, when the order has no package rows, when some rate's class
        /// contains '*'.
        /// </summary>
        protected void SetNotes(List<TotalOrderRate> rates)
        {
            notesLabel.Text = string.Empty;

            // Null or empty rates leave the legend blank.
            if (rates == null || rates.Count() == 0)
            {
                return;
            }

            List<List<Label>> notes = new List<List<Label>>();

            // "*" is the placeholder GetDataSource writes for a missing zone or a service level of
            // zero or below.
            if (rates.Any(x => x.ServiceLevel == "*") || rates.Any(x => x.Zone == "*"))
            {
                notes.Add(NoDataNote);
            }

            notes.Add(ServiceDaysNote);
            
            var dsBase = HttpContext.Current.Session["Order"] as dsBaseClass;
            if (dsBase != null && dsBase.OrderPackagesDataSet != null && dsBase.OrderPackagesDataSet.OrderPackagesTable.Count > 0)
            {
                // For example, package classes "50", "50" and "70" give two distinct classes and
                // the note is added; packages with no class give zero and no note.
                if (dsBase.OrderPackagesDataSet.OrderPackagesTable
                    .Where(x => !string.IsNullOrEmpty(x.FreightClass))
                    .Select(x => x.FreightClass).Distinct().Count() > 1)
                {
                    notes.Add(FreightClassNote);
                }
            } 
            else if (rates.Any(x => x.Class.Contains('*')))
            {
                notes.Add(FreightClassNote);
            }

            // A rendered GridView's first child control is its Table. Notes are written only when
            // that table has at least one row.
            if (notes.Count > 0 && RateResultsGrid.Controls.Count > 0 && (RateResultsGrid.Controls[0] as Table)?.Rows.Count > 0)
            {
                foreach (var note in notes)
                {
                    foreach (var item in note)
                    {
                        // Each note is a bold heading label followed by plain text; bold labels
                        // become bold spans and each note ends with a line break.
                        if (item.Font.Bold)
                        {
                            notesLabel.Text += string.Format("<span style='font-weight: bold;'>{0}</span>", item.Text);
                        }
                        else
                        {
                            notesLabel.Text += item.Text;
                        }
                    }

                    notesLabel.Text += "<br />";
                }
            }
        }

        /// <summary>
        /// Turns every order package into a PackageInfo and builds one of two request types. With
        /// no rate shop group it builds a RateRequest for the order's own site, carrier, account
        /// and requested service; with a group it builds a RateShopRequest that rates all services
        /// of that group. If the order or its packages are missing it returns early, leaving any
        /// previously stored request in session.
        /// </summary>
        public void InitializeRateRequest()
        {
            var dsBase = HttpContext.Current.Session["Order"] as dsBaseClass;

            if (dsBase == null || dsBase.OrderPackagesDataSet == null || dsBase.OrderPackagesDataSet.OrderPackagesTable.Count == 0)
                return;

            var pi = new List<WeltaZo.Integration.DataObjects.Rating.PackageInfo>();

            foreach (var p in dsBase.OrderPackagesDataSet.OrderPackagesTable)
            {
                pi.Add(new WeltaZo.Integration.DataObjects.Rating.PackageInfo
                {
                    ActualWeight = p.Weight,
                    DeclaredValue = p.DeclaredValue,
                    DimHeight = p.Height,
                    DimLength = p.Length,
                    DimWidth = p.Width,
                    IsUnboxed = p.Unboxed,
                    FreightClass = p.FreightClass
                });
            }

            using (var ratingService = ServiceLocator.GetRatingService())
            {
                if (string.IsNullOrEmpty(dsBase.RateShopGroup))
                {
                    // Ship-to fields pass through Util.FormMessage, the country type is left
                    // Unknown, the ship date string goes through RatingHelper.GetDateOrToday, and
                    // the in-hand date stays null when the order has none.
                    RateRequest rateReq = new RateRequest
                    {
                        ShipTo = new AddressInfo
                        {
                            StreetAddress = Util.FormMessage(dsBase.ShipToAddress1),
                            City = Util.FormMessage(dsBase.ShipToCity),
                            State = Util.FormMessage(dsBase.ShipToState),
                            Zip = Util.FormMessage(dsBase.ShipToZip),
                            Country = Util.FormMessage(dsBase.ShipToCountry),
                            CountryIsoType = CountryIsoType.Unknown,
                            IsResidential = dsBase.IsResidential,
                            IsSaturdayDelivery = dsBase.PlanForSaturdayDelivery
                        },

                        Dates = new RateShopDates
                        {
                            ShipDate = new RateShopDate { Date = RatingHelper.GetDateOrToday(dsBase.ShipDate) },
                            InhandDate = dsBase.InHandDate == null ? null : new RateShopDate { Date = dsBase.InHandDate.Value }
                        },

                        ServiceInfo = new ServiceInfo[]
                        {
                            new ServiceInfo
                            {
                                // The carrier and site also appear on the ServiceInfo itself,
                                // beside this account identifier.
                                AccountIdentifier = new AccountIdentifier
                                {
                                    SiteName = Util.FormMessage(dsBase.SiteName),
                                    CarrierAbbreviation = Util.FormMessage(dsBase.CarrierAbbrev),
                                    SiteAccountNumber = Util.FormMessage(dsBase.AccountNumber)
                                },
                                CarrierAbbreviation = Util.FormMessage(dsBase.CarrierAbbrev),
                                RequestedService = Util.FormMessage(dsBase.RequestedService),
                                SiteName = Util.FormMessage(dsBase.SiteName)
                            }
                        },
                        PackageInfo = pi.ToArray()
                    };

                    // Both keys are removed first, so only the request type built here stays in
                    // session.
                    Session.Remove("RateShopRequest");
                    Session.Remove("RateRequest");
                    Session.Add("RateRequest", rateReq);
                }
                else
                {
                    // For group rating, the ship date string is read by DateTime.Parse with the
                    // current culture, and RateShopRateAll requests rates for all services in the
                    // group.
                    RateShopRequest rateShopReq = new RateShopRequest
                    {
                        SiteName = Util.FormMessage(dsBase.SiteName),
                        RateShopGroup = Util.FormMessage(dsBase.RateShopGroup),
                        RateShopDates = new RateShopDates
                        {
                            ShipDate = new RateShopDate { Date = DateTime.Parse(dsBase.ShipDate) },
                            InhandDate = dsBase.InHandDate == null ? null : new RateShopDate { Date = dsBase.InHandDate.Value }
                        },
                        ShipTo = new AddressInfo
                        {
                            StreetAddress = Util.FormMessage(dsBase.ShipToAddress1),
                            City = Util.FormMessage(dsBase.ShipToCity),
                            State = Util.FormMessage(dsBase.ShipToState),
                            Zip = Util.FormMessage(dsBase.ShipToZip),
                            Country = Util.FormMessage(dsBase.ShipToCountry),
                            CountryIsoType = CountryIsoType.Unknown,
                            IsResidential = dsBase.IsResidential,
                            IsSaturdayDelivery = dsBase.PlanForSaturdayDelivery
                        },
                        PackageInfo = pi.ToArray(),
                        RateShopType = RateShopType.RateShopRateAll
                    };

                    // Clears the single-service request so only this group request stays in
                    // session.
                    Session.Remove("RateShopRequest");
                    Session.Remove("RateRequest");
                    Session.Add("RateShopRequest", rateShopReq);
                }
            }
        }

        /// <summary>
        /// Creates a new random state id on each call and stores it in ViewState so later postbacks
        /// of this control can read the same state in GetData. It then registers a document-ready
        /// script that passes the id to TotalOrderRateShopInit; the id is the digits of a long,
        /// with a possible minus sign, so it fits inside the quoted literal as is.
        /// </summary>
        public void TotalOrderRateShop()
        {
            string stateID = SecureRandom.NextLong().ToString();
            this.ViewState.Add("StateID", stateID);

            this.Page.ClientScript.RegisterClientScriptBlock(typeof(System.Web.UI.Page), "TotalOrderRateShop",
            "$(document).ready(function() { TotalOrderRateShopInit('" + stateID + "'); });", true);
        }

        /// <summary>
        /// Reads the stored bytes for the ViewState id and turns them into a TORSState. Missing
        /// state or missing rates give an empty list, which yields an empty grid and an empty
        /// legend.
        /// </summary>
        protected List<TotalOrderRate> GetData()
        {
            string state = (string)this.ViewState["StateID"];
            var rateState = stateController.Get(state);
            TORSState messState = ByteArrayConverter.ConvertByteArrayToObj<TORSState>(rateState);

            if (messState == null || messState.Rates == null) return new List<TotalOrderRate>();
            return GetDataSource(messState.Rates);
        }

        /// <summary>
        /// Maps each PackageRate to a display row of strings. Rates use "0.00", ship weight uses
        /// "#,###" (1234 gives "1,234" and 0 gives an empty string), class is the rate's own class
        /// or one derived from density, and zone and service level fall back to "*". When the
        /// freight-out setting is on, the row's rates are replaced by freight-out amounts.
        /// </summary>
        protected List<TotalOrderRate> GetDataSource(PackageRate[] rates)
        {
            List<TotalOrderRate> datasource = new List<TotalOrderRate>();

            if (rates != null)
            {
                foreach (var rate in rates)
                {
                    // The density-based class is computed for each rate but is only shown when the
                    // rate itself carries no freight class.
                    var freightClass = FreightClassCalculator.FromDensity(
                        rate.PackageWeight.ActualWeight,
                        rate.PackageWeight.DimLength,
                        rate.PackageWeight.DimWidth,
                        rate.PackageWeight.DimHeight);
                    TotalOrderRate totalOrderRate = new TotalOrderRate
                    {
                        Carrier = rate.CarrierAbbreviation,
                        Service = rate.SiteServiceCode,
                        Description = rate.SiteServiceDescription,
                        Account = rate.AccountIdentifier.SiteAccountNumber,
                        PubRate = rate.PubRate.ToString("0.00"),
                        NegRate = rate.NegRate.ToString("0.00"),
                        ShipWeight = rate.PackageWeight.ShipWeight.ToString("#,###"),
                        Class = string.IsNullOrEmpty(rate.FreightClass) ? freightClass : rate.FreightClass,
                        Zone = rate.Zone == null ? "*" : rate.Zone.ZoneNumber.ToString(),
                        ServiceLevel = rate.ServiceLevel <= 0 ? "*" : $"{rate.ServiceLevel}"
                    };

                    // The setting is read again for each rate in the loop.
                    if (ApplyFreightOut())
                    {
                        ApplyFreightOutToRateResult(totalOrderRate);
                    }

                    datasource.Add(totalOrderRate);
                }
            }

            return datasource;
        }

        /// <summary>
        /// Computes freight-out on a copy of the session order, so the real order's carrier,
        /// service and rate amounts stay untouched. The copy takes this row's carrier, service and
        /// rates, is mapped to a package data-out record, and FreightOutCalculator fills in the
        /// freight-out amounts that replace the row's rates, formatted "0.00". Without an order in
        /// session the row keeps its original rates.
        /// </summary>
        private void ApplyFreightOutToRateResult(TotalOrderRate rate)
        {
            var dsBase = HttpContext.Current.Session["Order"] as dsBaseClass;
            if (dsBase == null) return;

            var copy = MakeCopyOf(dsBase);
            copy.CarrierAbbrev = rate.Carrier;
            copy.RequestedService = rate.Service;
            copy.ActualService = rate.Service;
            copy.PubRate = rate.PubRate.GetDecimalOrZero();
            copy.NegRate = rate.NegRate.GetDecimalOrZero();
            copy.PackageTotalPubAmount = rate.PubRate.GetDecimalOrZero();
            copy.PackageTotalNegAmount = rate.NegRate.GetDecimalOrZero();

            var packageDataOut = DataOutMapper.MapPackage(copy);

            FreightOutCalculator.CalculatePackageFreightOut(copy, packageDataOut);
            rate.PubRate = packageDataOut.FreightOutAmountPub.ToString("0.00");
            rate.NegRate = packageDataOut.FreightOutAmountNeg.ToString("0.00");
        }

        /// <summary>
        /// True only when the shipping setting equals bool.TrueString.
        /// </summary>
        private bool ApplyFreightOut()
        {
            return SettingsHelper.ShippingSettingEquals("ApplyFreightOutToTotalOrderRateShop", bool.TrueString);
        }

        /// <summary>
        /// A Json.NET serialize and deserialize round trip yields a separate object graph; members
        /// that Json.NET does not serialize keep their default values in the copy.
        /// </summary>
        private dsBaseClass MakeCopyOf(dsBaseClass dsBase)
        {
            return JsonConvert.DeserializeObject<dsBaseClass>(JsonConvert.SerializeObject(dsBase));
        }

        /// <summary>
        /// Handles the grid's Select command. The clicked button's NamingContainer is the
        /// GridViewRow, so the row's labels can be looked up by id. The summary is rewritten from
        /// that row, and the row then becomes the order's selected carrier, account, service and
        /// rates.
        /// </summary>
        protected void RateResultsGrid_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            if (e.CommandName == "Select")
            {
                GridViewRow row = ((Control)e.CommandSource).NamingContainer as GridViewRow;
                if (row != null)
                {
                    var carrier = row.FindControl("Carrier") as Label;
                    Carrier.Text = carrier == null ? string.Empty : string.Format("Carrier: {0}<br />", carrier.Text);

                    var account = row.FindControl("Account") as Label;
                    Account.Text = account == null ? string.Empty : string.Format("Account: {0}<br />", account.Text);

                    var service = row.FindControl("Service") as Label;
                    var description = row.FindControl("Description") as Label;
                    var serviceComponents = new List<string>();
                    if(service != null)
                    {
                        serviceComponents.Add(service.Text);
                    }
                    if (description != null)
                    {
                        serviceComponents.Add(description.Text);
                    }
                    // Service "GND" with description "Ground" gives "GND - Ground"; only one
                    // present gives just that value; neither clears the Service label.
                    var serviceText = string.Join(" - ", serviceComponents);
                    Service.Text = string.IsNullOrEmpty(serviceText) ? string.Empty : string.Format("Service: {0}<br />", serviceText);

                    var pubRate = row.FindControl("PubRate") as Label;
                    PubRate.Text = pubRate == null ? string.Empty : string.Format("Pub Rate: {0}<br/>", pubRate.Text);

                    var negRate = row.FindControl("NegRate") as Label;
                    NegRate.Text = negRate == null ? string.Empty : string.Format("Neg Rate: {0}", negRate.Text);

                    // The summary labels are already updated at this point, so without an order in
                    // session the panel shows the picked row while the order and label visibility
                    // stay as they were.
                    dsBaseClass dsBase = HttpContext.Current.Session["Order"] as dsBaseClass;
                    if (dsBase == null)
                        return;

                    dsBase.NegRate = decimal.Parse(negRate.Text ?? "-1");
                    dsBase.PubRate = decimal.Parse(pubRate.Text ?? "-1");
                    dsBase.CarrierAbbrev = carrier.Text;
                    dsBase.AccountNumber = account.Text;
                    dsBase.RequestedService = service.Text;
                    // Clearing the group makes a later InitializeRateRequest build a
                    // single-service RateRequest for the picked carrier, account and service
                    // instead of a group request.
                    dsBase.RateShopGroup = "";
                    
                    var settings = new TotalOrderRateShopRateManager().Find<TotalOrderRateShopRateSettings>();
                    if (settings != null)
                    { 
                        PubRate.Visible = UserCanViewRate(false, settings);
                        NegRate.Visible = UserCanViewRate(true, settings);
                    }
                    else
                    {
                        PubRate.Visible = true;
                        NegRate.Visible = true;
                    }       
                }

                // Status indicators are cleared for every Select command, even when the row lookup
                // fails.
                this.UpdateSuccess.Visible = false;
                this.UpdateFailed.Visible = false;
            }
        }

        /// <summary>
        /// Legend entry for "*" cells. Each get builds new labels, and SetNotes renders the bold
        /// first label as the heading.
        /// </summary>
        private List<Label> NoDataNote
        {
            get
            {
                Label label = new Label
                {
                    Text = "* ",
                    Visible = true
                };
                label.Font.Bold = true;

                return new List<Label>
                {
                    label,
                    new Label
                    {
                        Text = "No data available or not applicable",
                        Visible = true
                    }
                };
            }
        }

        /// <summary>
        /// Legend entry added when packages mix freight classes; each get builds new labels.
        /// </summary>
        private List<Label> FreightClassNote
        {
            get
            {
                Label label = new Label
                {
                    Text = "Freight Class ",
                    Visible = true
                };
                label.Font.Bold = true;

                return new List<Label>
                {
                    label,
                    new Label
                    {
                        Text = "mutli-class freight rating applied",
                        Visible = true
                    }
                };
            }
        }

        /// <summary>
        /// Legend entry explaining the service days column; SetNotes adds it whenever there are
        /// rates.
        /// </summary>
        private List<Label> ServiceDaysNote
        {
            get
            {
                Label label = new Label
                {
                    Text = "Service Days ",
                    Visible = true
                };
                label.Font.Bold = true;

                return new List<Label>
                {
                    label,
                    new Label
                    {
                        Text = "the number of shipping days to arrive at the destination. Does not include cut-off time, weekends, or holidays",
                        Visible = true
                    }
                };
            }
        }

        /// <summary>
        /// With an EmptyShipmentsPlugin it reports failure with the default "Order number not
        /// found." message and calls nothing. Otherwise it marks the session order as planning and
        /// passes it to After_RateShop, reporting success even when no order is in session.
        /// OrderNotFoundException gives the default message; any other exception is logged as a
        /// TransactionException, wrapped if needed, and a general failure message is shown.
        /// </summary>
        protected void Update_Click(object sender, EventArgs e)
        {
            if (AppHelper.ShipmentsPlugin is EmptyShipmentsPlugin)
            {
                ShowUpdateMessage(false);
                return;
            }
            try
            {
                var dsBase = HttpContext.Current.Session["Order"] as dsBaseClass;
                if (dsBase != null)
                {
                    dsBase.IsPlanning = true;
                    AppHelper.ShipmentsPlugin.After_RateShop(dsBase);
                }
                ShowUpdateMessage(true);                
            }
            catch (OrderNotFoundException)
            {
                ShowUpdateMessage(false);
            }
            catch (Exception ex)
            {
                TransactionExceptionLogger logger = new TransactionExceptionLogger();
                TransactionException tex = ex as TransactionException;
                if (tex != null)
                {
                    logger.Log(tex);
                }
                else
                {
                    logger.Log(new TransactionException(ex));
                }
                ShowUpdateMessage(false, "There was a problem updating the order.");
            }
        }

        /// <summary>
        /// Uses the "Order number not found." text as the failure message.
        /// </summary>
        protected void ShowUpdateMessage(bool success)
        {
            ShowUpdateMessage(success, "Order number not found.");
        }
        /// <summary>
        /// Exactly one of the success label and the failure image ends up visible, and the message
        /// appears as the failure image's tooltip.
        /// </summary>
        protected void ShowUpdateMessage(bool success, String message)
        {
            if (success)
            {
                this.UpdateSuccess.Visible = true;
                this.UpdateFailed.Visible = false;
            }

            if (!success)
            {
                this.UpdateFailed.Visible = true;
                this.UpdateFailed.ToolTip = message;
                this.UpdateSuccess.Visible = false;
            }
        }

        /// <summary>
        /// Gives the order the next shipment number for its site and order number if it has none,
        /// then redirects to the shipments page with the order number as the "tors" query value.
        /// The redirect happens only when the built URL is local to this host; without an order in
        /// session nothing happens.
        /// </summary>
        protected void Ship_Click(object sender, EventArgs e)
        {
            dsBaseClass dsbase = HttpContext.Current.Session["Order"] as dsBaseClass;

            if (dsbase != null)
            {
                if (string.IsNullOrEmpty(dsbase.ShipmentNumber))
                {
                    dsbase.ShipmentNumber = ShipmentNumberHelper.GetNext(dsbase.SiteName, dsbase.OrderNumber).ToString();
                }

                var parameters = new NameValueCollection { { "tors", Util.FormMessage(dsbase.OrderNumber) } };
                var rUrl = "~/Shipments.aspx" + parameters.ToQueryString();
                if (new HttpRequestWrapper(Request).IsUrlLocalToHost(rUrl))
                {
                    Response.Redirect(rUrl);
                }
            }
        }

        protected void printTORS_Click(object sender, EventArgs e)
        {
            OpenPrettyPrint();
        }

        /// <summary>
        /// Fills the daily pickup time cell of each bound row. It looks up the site service for the
        /// row's Service value, works out its service group, and asks for the pickup time on the
        /// ship date's weekday. If none is found it tries the all-domestic group, and shows "*"
        /// when that also fails; any row given a time or "None" makes the column visible.
        /// </summary>
        protected void RateResultsGrid_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            var order = HttpContext.Current.Session["Order"] as dsBaseClass;
            if (order == null)
            {
                return;
            }

            // A missing SiteName session value is passed on as an empty string.
            var siteName = (Session["SiteName"] ?? "").ToString();
            var siteServiceSummary = SiteCarrierHelper.GetSiteServiceSummary(siteName, Convert.ToString(DataBinder.Eval(e.Row.DataItem, "Service")));
            if (siteServiceSummary == null)
            {
                return;
            }

            var pickupDate = DateTime.Parse(order.ShipDate);
            var serviceGroup = CarrierServiceTypeEvaluator.GetServiceType(siteServiceSummary.CarrierAbbreviation, siteServiceSummary.ServiceIsInternational, siteServiceSummary.ServiceLevel);
            var pickupTimeInfo = DailyPickupHelper.GetPickupTimeForDayOfWeek(siteName, siteServiceSummary.CarrierAbbreviation, serviceGroup, pickupDate.DayOfWeek);
            if (pickupTimeInfo == null)
            {
                pickupTimeInfo = DailyPickupHelper.GetPickupTimeForDayOfWeek(siteName, siteServiceSummary.CarrierAbbreviation, ServiceGroup.ForAllDomesticServiceLevels, pickupDate.DayOfWeek);
                if (pickupTimeInfo == null)
                {
                    e.Row.Cells[DailyPickupTimeColumn].Text = "*";
                    return;
                }
            }

            // A stored time of midnight is shown as "None"; any other time is shown as hours and
            // minutes, so 16:30 shows "16:30".
            if (pickupTimeInfo.Time.TimeOfDay.ToString(@"hh\:mm").Equals("00:00"))
            {
                e.Row.Cells[DailyPickupTimeColumn].Text = "None";
            }
            else
            {
                e.Row.Cells[DailyPickupTimeColumn].Text = pickupTimeInfo.Time.TimeOfDay.ToString(@"hh\:mm");
            }
            RateResultsGrid.Columns[DailyPickupTimeColumn].Visible = true;
        }
    }
}
