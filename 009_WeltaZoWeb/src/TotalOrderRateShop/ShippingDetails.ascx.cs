/*
 * Collects the ship date, the in-hand date, Saturday delivery and the rating choice: either a
 * rate-shop group, or a specific carrier, account and service. The first load fills the dates and
 * the group and carrier lists for the site of the session order. A later postback reloads the
 * account and service lists only when the chosen carrier differs from the one remembered in
 * session under "TotalOrderRateShopCarrier". The RateOption choice decides on every load which of
 * the two sections is visible. ValidateFields and the two ServerValidate handlers flag bad input,
 * and MapToSession writes the choices onto the session "Order" object. The order must already be
 * in session, or SiteName is empty and the lists stay unfilled.
 */
using WeltaZo.Plugins.dsBaseClass;
using WeltaZo.Web.Components;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI.WebControls;

namespace WeltaZo.Web.TotalOrderRateShop
{
    public partial class ShippingDetails : System.Web.UI.UserControl
    {
        #region Web control event handlers

        /// <summary>
        /// Order matters: the lists are built before visibility is set. The account and service
        /// lists are rebuilt whenever the carrier changes, which drops any earlier selection in
        /// them.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                InitializeContents();
            }
            if (Page.IsPostBack && CarrierChanged())
            {
                InitializeAccounts();
                InitializeServices();
            }
            SetRateOptionVisibility();
        }

        #endregion Web control event handlers

        #region Selection and visibility methods

        /// <summary>
        /// Has a side effect: it stores the current carrier when reporting a change, so a second
        /// call in the same request returns false. The comparison ignores case, so "ABC" against
        /// "abc" is no change. An empty stored value counts as a change every time, so until a
        /// carrier is chosen each postback rebuilds the account and service lists.
        /// </summary>
        protected bool CarrierChanged()
        {
            string oldCarrier = Session["TotalOrderRateShopCarrier"] as string;
            if (string.IsNullOrEmpty(oldCarrier) || oldCarrier.ToUpper() != Carrier.SelectedItem.Value.ToUpper())
            {
                Session.Remove("TotalOrderRateShopCarrier");
                Session.Add("TotalOrderRateShopCarrier", Carrier.SelectedItem.Value);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Returns early when nothing is selected. "RateShop" and "ServiceSelection" are matched
        /// ignoring case. An empty value hides both sections, and any other value leaves visibility
        /// as it was.
        /// </summary>
        protected void SetRateOptionVisibility()
        {
            if (RateOption == null || RateOption.Items == null || RateOption.SelectedIndex < 0)
            {
                return;
            }

            if (string.Compare(RateOption.SelectedItem.Value, "RateShop", true) == 0)
            {
                RateShopSection.Visible = true;
                ServiceSelectionSection.Visible = false;
            }
            if (string.Compare(RateOption.SelectedItem.Value, "ServiceSelection", true) == 0)
            {
                RateShopSection.Visible = false;
                ServiceSelectionSection.Visible = true;
            }
            if (RateOption.SelectedItem.Value == string.Empty)
            {
                RateShopSection.Visible = false;
                ServiceSelectionSection.Visible = false;
            }
        }

        #endregion Selection and visibility methods

        #region Initialization methods

        /// <summary>
        /// Default dates are today and seven days later, written as MM/dd/yyyy. Without a site name
        /// the lists are not filled and no carrier is stored in session.
        /// </summary>
        protected void InitializeContents()
        {
            ShipDate.Text = DateTime.Today.ToString("MM/dd/yyyy");
            InhandDate.Text = DateTime.Today.AddDays(7).ToString("MM/dd/yyyy");

            if (string.IsNullOrEmpty(SiteName))
            {
                return;
            }

            IEnumerable<string> sortedRateShopGroups = SiteCarrierHelper.ListRateShopGroups(SiteName);
            RateShopGroup.Items.Clear();
            foreach (string rsGroup in sortedRateShopGroups)
            {
                // Added by text alone, so each group item's value equals its FormMessage text.
                RateShopGroup.Items.Add(Util.FormMessage(rsGroup));
            }
            RateShopGroup.Items.Insert(0, new ListItem("-- Select --", string.Empty));

            Carrier.Items.Clear();
            // Carriers are sorted by key, and only the key is used, as both text and value.
            foreach (KeyValuePair<string, string> carrier in SiteCarrierHelper.ListSiteCarrierAbbreviations(SiteName).OrderBy(x => x.Key))
            {
                Carrier.Items.Add(carrier.Key);
            }
            Carrier.Items.Insert(0, new ListItem("-- Select --", string.Empty));
            // Records the carrier selected once the placeholder is inserted. A DropDownList with
            // items and no explicit selection reports index 0, so this is normally the
            // placeholder's empty value.
            Session.Add("TotalOrderRateShopCarrier", Carrier.SelectedItem.Value);
        }

        /// <summary>
        /// The placeholder is added before the early returns, so the list always has at least the
        /// "-- Select --" item.
        /// </summary>
        protected void InitializeAccounts()
        {
            Account.Items.Clear();
            Account.Items.Insert(0, new ListItem("-- Select --", string.Empty));

            if (string.IsNullOrEmpty(SiteName))
            {
                return;
            }
            if (string.IsNullOrWhiteSpace(Carrier.SelectedItem.Value))
            {
                return;
            }

            System.Data.DataSet siteAccounts = SiteCarrierHelper.ListSiteAccounts(SiteName, Carrier.SelectedItem.Value);

            SortedDictionary<string, string> accounts = new SortedDictionary<string, string>();
            foreach (System.Data.DataRow row in siteAccounts.Tables[0].Rows)
            {
                // Only rows whose Active column converts to true are listed.
                if (System.Convert.ToBoolean(row["Active"]))
                {
                    // A row with number 123, name Main and DefaultAccount false gives "123 - Main
                    // " and is trimmed to "123 - Main". With DefaultAccount true it reads "123 -
                    // Main (default)".
                    string text = row["AccountNumber"] + " - " + row["AccountName"] + " " + (Convert.ToBoolean(row["DefaultAccount"]) ? "(default)" : string.Empty);
                    // The SortedDictionary orders the accounts by number string. A second active
                    // row with the same number makes Add throw ArgumentException.
                    accounts.Add(row["AccountNumber"].ToString(), text.TrimEnd());
                }
            }

            foreach (KeyValuePair<string, string> account in accounts)
            {
                Account.Items.Add(new ListItem(account.Value, account.Key));
            }
        }

        /// <summary>
        /// Without a site name it returns before clearing, leaving the Service list as it was.
        /// Otherwise it lists "code - description" items whose value is the code, with the
        /// placeholder inserted on top.
        /// </summary>
        protected void InitializeServices()
        {
            if (string.IsNullOrEmpty(SiteName))
            {
                return;
            }

            Service.Items.Clear();
            if (!string.IsNullOrWhiteSpace(Carrier.SelectedItem.Value))
            {
                System.Data.DataSet serviceCodes = SiteCarrierHelper.ListSiteServiceCodesBySiteCarrier(SiteName, Carrier.SelectedItem.Value);
                foreach (System.Data.DataRow row in serviceCodes.Tables[0].Rows)
                {
                    Service.Items.Add(new ListItem(row["SiteServiceCode"] + " - " + row["Description"], row["SiteServiceCode"].ToString()));
                }
            }
            Service.Items.Insert(0, new ListItem("-- Select --", string.Empty));
        }

        /// <summary>
        /// Index 0 of each drop-down is the "-- Select --" placeholder, so an index below 1 means
        /// nothing was chosen. The ship date must be present and parse. The in-hand date may be
        /// empty, but it must parse if given.
        /// </summary>
        public void ValidateFields()
        {
            DateTime dtTest;
            if (string.IsNullOrEmpty(ShipDate.Text) || !(DateTime.TryParse(ShipDate.Text, out dtTest)))
            {
                ShipDateValidator.IsValid = false;
            }

            if (!string.IsNullOrEmpty(InhandDate.Text) && !(DateTime.TryParse(InhandDate.Text, out dtTest)))
            {
                InhandDateValidator.IsValid = false;
            }
            if (RateOption.Items == null || RateOption.SelectedIndex < 1)
            {
                RateOptionValidator.IsValid = false;
            }
            // Which sub-lists are required depends on the option: a group for RateShop, and
            // carrier, account and service for ServiceSelection.
            if (RateOption != null && RateOption.SelectedIndex > 0)
            {
                if (string.Compare(RateOption.SelectedItem.Value, "RateShop", true) == 0)
                {
                    if (RateShopGroup.Items == null || RateShopGroup.SelectedIndex < 1)
                    {
                        RateShopGroupValidator.IsValid = false;
                    }
                }
                if (string.Compare(RateOption.SelectedItem.Value, "ServiceSelection", true) == 0)
                {
                    if (Carrier.Items == null || Carrier.SelectedIndex < 1)
                    {
                        CarrierValidator.IsValid = false;
                    }
                    if (Account.Items == null || Account.SelectedIndex < 1)
                    {
                        AccountValidator.IsValid = false;
                    }
                    if (Service.Items == null || Service.SelectedIndex < 1)
                    {
                        ServiceValidator.IsValid = false;
                    }
                }
            }
        }

        #endregion Initialization methods

        #region Control Mapping Methods


        /// <summary>
        /// Also makes sure the order has an OrderPackagesDataSet, so later steps find one.
        /// RateOption must have a selected item here, or SelectedItem.Value throws.
        /// </summary>
        public void MapToSession()
        {
            dsBaseClass dsBase = HttpContext.Current.Session["Order"] as dsBaseClass;
            if (dsBase == null)
            {
                dsBase = new dsBaseClass();
            }
            if (dsBase.OrderPackagesDataSet == null)
            {
                dsBase.OrderPackagesDataSet = new OrderPackagesDataSet();
            }

            // The ship date is stored as the raw text. An empty or unparseable in-hand date
            // becomes null rather than an error.
            dsBase.ShipDate = ShipDate.Text;
            DateTime pIHD = new DateTime();
            dsBase.InHandDate = (string.IsNullOrEmpty(InhandDate.Text) || (false == DateTime.TryParse(InhandDate.Text, out pIHD))) ? null : (DateTime?)pIHD;
            dsBase.PlanForSaturdayDelivery = SaturdayDelivery.Checked;
            string rateOption = RateOption.SelectedItem.Value;
            // Each option blanks the fields of the other option, so the order carries only one way
            // of rating. An option value other than these two leaves all four fields unchanged.
            if (string.Compare(rateOption, "RateShop", true) == 0)
            {
                dsBase.RateShopGroup = RateShopGroup.SelectedItem.Value;
                dsBase.CarrierAbbrev = string.Empty;
                dsBase.AccountNumber = string.Empty;
                dsBase.RequestedService = string.Empty;
            }
            if (string.Compare(rateOption, "ServiceSelection", true) == 0)
            {
                dsBase.RateShopGroup = string.Empty;
                dsBase.CarrierAbbrev = Carrier.SelectedItem.Value;
                dsBase.AccountNumber = Account.SelectedItem.Value;
                dsBase.RequestedService = Service.SelectedItem.Value;
            }

            // Puts the order object back as the single "Order" session entry.
            HttpContext.Current.Session.Remove("Order");
            HttpContext.Current.Session.Add("Order", dsBase);
        }


        #endregion Control Mapping Methods

        #region Session mapping properties

        protected string SiteName
        {
            get
            {
                // The site comes from the session order, not from the "SiteName" session key that
                // ShipmentDetails reads.
                dsBaseClass dsBase = HttpContext.Current.Session["Order"] as dsBaseClass;
                if (dsBase == null)
                {
                    return string.Empty;
                }
                return dsBase.SiteName;
            }
        }

        #endregion Session mapping properties

        #region Date range validation methods

        /// <summary>
        /// An unparseable date leaves shipDate at DateTime.MinValue, whose difference from now is
        /// negative, so it fails. TimeSpan.Days truncates toward zero, so today's date is accepted.
        /// At noon, today's midnight minus now is -0.5 days, giving Days 0. Yesterday gives -1.5
        /// days, Days -1, and fails.
        /// </summary>
        protected void ShipDateValidator_ServerValidate(object source, ServerValidateEventArgs args)
        {
            if (!string.IsNullOrEmpty(ShipDate.Text))
            {
                DateTime shipDate;
                DateTime.TryParse(ShipDate.Text, out shipDate);
                if (shipDate.Subtract(DateTime.Now).Days >= 0)
                {
                    args.IsValid = true;
                    return;
                }
            }
            args.IsValid = false;
        }

        /// <summary>
        /// The in-hand date may equal the ship date, which gives Days 0, but may not come before
        /// it: one day earlier gives -1. If the ship date does not parse it stays at MinValue, so
        /// any parsed in-hand date passes.
        /// </summary>
        protected void InhandDateValidator_ServerValidate(object source, ServerValidateEventArgs args)
        {
            if (string.IsNullOrEmpty(InhandDate.Text))
            {
                args.IsValid = true;
                return;
            }

            DateTime inhandDate;
            DateTime.TryParse(InhandDate.Text, out inhandDate);

            DateTime shipDate;
            DateTime.TryParse(ShipDate.Text, out shipDate);

            if (inhandDate.Subtract(shipDate).Days >= 0)
            {
                args.IsValid = true;
                return;
            }
            args.IsValid = false;
        }

        #endregion Date range validation methods
    }
}
