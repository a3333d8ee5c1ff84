/*
 * Wraps a service drop-down that lists either a carrier's services for the current session site or
 * the services of a rate-shop group. LoadServices picks the source and fills items whose labels
 * show the code, padded to a common width, followed by the description. When the selection
 * changes, or SetSelected picks an item in code, Services_SelectedIndexChanged looks up the
 * service summary. It stores that summary's carrier service code, level, international flag and
 * type code in ViewState, then raises ServiceSelectionChanged. The Selected* getters fall back to
 * defaults whenever nothing is selected.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using WeltaZo.Web.Components;

using DataRow = System.Data.DataRow;

namespace WeltaZo.Web.Controls
{
    /// <summary>
    /// Summary description for ServiceListView.
    /// </summary>
    public class ServiceListView : System.Web.UI.UserControl
    {
        protected System.Web.UI.WebControls.DropDownList Services;

        protected void Page_Load(object sender, System.EventArgs e)
        {
            // Added only on the first request; a web control's attribute collection is kept in
            // view state across postbacks.
            if (!Page.IsPostBack)
            {
                Services.Attributes.Add("onfocus", "'style=width:auto;'");
                Services.Attributes.Add("onblur", "'style=width:330px;'");
            }
        }


        public virtual string SiteName
        {
            // Empty when the session holds no site, which makes LoadServices leave the list empty
            // and RateShopGroupsContains return false.
            get { return (Session["SiteName"] as string) ?? String.Empty; }
        }

        public virtual void ClearList()
        {
            // clear servie list
            if (Services.Items != null)
            {
                Services.Items.Clear();
            }
        }

        public virtual int ServicesCount()
        {
            if (Services.Items == null)
            {
                return 0;
            }
            else
            {
                return Services.Items.Count;
            }
        }

        public virtual bool HasSelected()
        {
            return (GetSelected() != null);
        }

        /// <summary>
        /// Null when the list is empty or nothing is selected, otherwise the selected site service
        /// code; HasSelected and each Selected* getter rely on this.
        /// </summary>
        public virtual string GetSelected()
        {
            if (ServicesCount() == 0)
            {
                return null;
            }
            if (Services.SelectedItem == null)
            {
                return null;
            }
            else
            {
                return Services.SelectedValue;
            }
        }

        /// <summary>
        /// Matching ignores case and stops at the first hit; an empty or unmatched value leaves
        /// nothing selected. Changing the selection in code raises no SelectedIndexChanged, so the
        /// handler is called directly to keep the cached details and the event in step. An empty
        /// list returns before any of this.
        /// </summary>
        public virtual void SetSelected(string value)
        {
            if (Services.Items == null || Services.Items.Count == 0)
            {
                return;
            }
            Services.ClearSelection();
            if (!String.IsNullOrEmpty(value))
            {
                foreach (System.Web.UI.WebControls.ListItem item in Services.Items)
                {
                    // check
                    if (String.Compare(item.Value, value, true) == 0)
                    {
                        item.Selected = true;
                        break;
                    }
                }
            }
            // raise selection changed event
            Services_SelectedIndexChanged(this, new EventArgs());
        }

        public bool Enabled
        {
            get
            {
                if (Services == null || Services.Attributes == null)
                {
                    return false;
                }
                // get disabled attribute
                string value = Services.Attributes["disabled"];
                // Only the exact strings "1", "true" and "enabled" in the disabled attribute give
                // true; any other value, or no attribute, gives false.
                if (value == "1" || value == "true" || value == "enabled")
                {
                    return true;
                }
                return false;
            }
            set
            {
                if (Services == null || Services.Attributes == null)
                {
                    return;
                }
                Services.Attributes.Add("disabled", value.ToString());
            }
        }

        /// <summary>
        /// Owner counts as a rate-shop group name when the site's group list contains it, and
        /// otherwise as a carrier abbreviation. Loading does not refresh the cached selection
        /// details.
        /// </summary>
        public virtual void LoadServices(string owner)
        {
            ClearList();
            // check if the site has been set
            if (String.IsNullOrEmpty(SiteName))
            {
                return;
            }

            IsRateShopServiceList = RateShopGroupsContains(owner);
            // check services
            if (IsRateShopServiceList)
            {
                SelectedCarrierAbbreviation = string.Empty;
                AddRateShopServices(owner);
            }
            else
            {
                SelectedCarrierAbbreviation = owner;
                AddSiteServices(owner);
            }
        }

        public bool IsRateShopServiceList { get; protected set; }

        /// <summary>
        /// Null rather than empty when nothing is selected, unlike the other Selected* values.
        /// </summary>
        public string SelectedCarrierServiceCode
        {
            get
            {
                if (!HasSelected())
                {
                    this.ViewState["SelectedCarrierServiceCode"] = null;
                }
                return (string) this.ViewState["SelectedCarrierServiceCode"];
            }
            protected set
            {
                this.ViewState["SelectedCarrierServiceCode"] = value;
            }
        }

        public string SelectedCarrierAbbreviation
        {
            get
            {
                if (!HasSelected())
                {
                    // clear
                    this.ViewState["SelectedCarrierAbbreviation"] = String.Empty;
                }
                // Never returns null: a missing entry becomes String.Empty.
                if (this.ViewState["SelectedCarrierAbbreviation"] == null)
                {
                    this.ViewState["SelectedCarrierAbbreviation"] = String.Empty;
                }
                return (string) this.ViewState["SelectedCarrierAbbreviation"];
            }
            protected set
            {
                this.ViewState["SelectedCarrierAbbreviation"] = value;
            }
        }

        public int SelectedServiceLevel
        {
            get
            {
                // Reports 0 when nothing is selected, even though the change handler stores -1 in
                // that case.
                if (!HasSelected())
                {
                    this.ViewState["SelectedServiceLevel"] = 0;
                }
                if (this.ViewState["SelectedServiceLevel"] == null)
                {
                    this.ViewState["SelectedServiceLevel"] = 0;
                }
                return (int) this.ViewState["SelectedServiceLevel"];
            }
            protected set
            {
                this.ViewState["SelectedServiceLevel"] = value;
            }
        }

        public bool SelectedServiceIsInternational
        {
            get
            {
                if (!HasSelected())
                {
                    this.ViewState["SelectedServiceIsInternational"] = false;
                }
                if (this.ViewState["SelectedServiceIsInternational"] == null)
                {
                    this.ViewState["SelectedServiceIsInternational"] = false;
                }
                return (bool) this.ViewState["SelectedServiceIsInternational"];
            }
            protected set
            {
                this.ViewState["SelectedServiceIsInternational"] = value;
            }
        }

        public string SelectedServiceTypeCode
        {
            get
            {
                if (!HasSelected())
                {
                    this.ViewState["SelectedServiceTypeCode"] = String.Empty;
                }
                if (this.ViewState["SelectedServiceTypeCode"] == null)
                {
                    this.ViewState["SelectedServiceTypeCode"] = String.Empty;
                }
                return (string) this.ViewState["SelectedServiceTypeCode"];
            }
            protected set
            {
                this.ViewState["SelectedServiceTypeCode"] = value;
            }
        }

        protected void AddSiteServices(string owner)
        {
            // Try To Fetch Compliant List first
            var compliantItems = CompliantServiceDescriptions.GetCompliantListItems(owner);
            // A non-null compliant list replaces the site's own services entirely and gets a 550px
            // box in a smaller font; the site service codes are then not read at all.
            if(compliantItems!=null)
            {
                Services.Width = new Unit(550, UnitType.Pixel);
                Services.Font.Size = new FontUnit(FontSize.Smaller);
                Services.Items.AddRange(compliantItems);
                return;
            }
            // get carrier services
            DataSet ds = SiteCarrierHelper.ListSiteServiceCodesBySiteCarrier(SiteName, owner);
            // Rows are keyed by SiteServiceCode, so a code that appears twice throws from
            // Dictionary.Add.
            if (AppHelper.HasRows(ds))
            {
                Dictionary<string, string> DicListService = new Dictionary<string, string>();
                // length space
                int max;
                // process rows
                foreach (DataRow row in ds.Tables[0].Rows)
                {
                    if (!HideSiteService(owner, row["SiteServiceCode"].ToString()))
                    {
                        DicListService.Add(row["SiteServiceCode"].ToString(), row["Description"].ToString());
                    }
                }

                // get length max id to align
                max = DicListService.Max(x => x.Key.Length);

                // Example: codes "GND" and "2DAY" give a max of 4, so each code is padded to 6
                // characters, "GND" with three and "2DAY" with two non-breaking spaces, and the
                // descriptions line up. Non-breaking spaces are used because browsers collapse
                // repeated ordinary spaces.
                foreach (KeyValuePair<string, string> item in DicListService)
                {
                    Services.Items.Add(new ListItem
                    {
                        Value = item.Key,
                        Text = string.Format("{0}{1}", item.Key.PadRight(max + 2, '\u00A0'), item.Value)
                    });
                }
            }
        }

        /// <summary>
        /// Only the LTLMANUAL service of owner BAN is hidden, with both compared without regard to
        /// case.
        /// </summary>
        protected bool HideSiteService(string owner, string siteServiceCode)
        {
            bool flag = false;

            if (string.Compare(owner, "BAN", true) == 0)
            {
                if (string.Compare(siteServiceCode, "LTLMANUAL", true) == 0)
                {
                    flag = true;
                }
            }
            return flag;
        }

        /// <summary>
        /// Labels items the same way as AddSiteServices but with no compliant list and no hiding;
        /// the DataSet is disposed afterwards.
        /// </summary>
        protected void AddRateShopServices(string owner)
        {
            using (DataSet ds = SiteCarrierHelper.ListServicesInRateShopGroup(SiteName, owner))
            {
                if (AppHelper.HasRows(ds))
                {
                    Dictionary<string, string> DicListService = new Dictionary<string, string>();

                    // length space
                    int max;
                    // process rows
                    foreach (DataRow row in ds.Tables[0].Rows)
                    {
                        DicListService.Add(row["SiteServiceCode"].ToString(), row["Description"].ToString());
                    }

                    // get length max id to align
                    max = DicListService.Max(x => x.Key.Length);

                    foreach (KeyValuePair<string, string> item in DicListService)
                    {
                        Services.Items.Add(new ListItem
                        {
                            Value = item.Key,
                            Text = string.Format("{0}{1}", item.Key.PadRight(max + 2, '\u00A0'), item.Value)
                        });
                    }
                }
            }
        }

        /// <summary>
        /// Membership follows the group list's own Contains; an empty site or owner returns false
        /// without a lookup.
        /// </summary>
        protected bool RateShopGroupsContains(string item)
        {
            // check if the site has been set
            if (string.IsNullOrEmpty(SiteName))
            {
                return false;
            }
            if (string.IsNullOrEmpty(item))
            {
                return false;
            }
            SiteRateShopGroupsCacheKey cacheKey = new SiteRateShopGroupsCacheKey(SiteName);
            return SiteCarrierHelper.ListRateShopGroups(SiteName).Contains(item);
        }

        /// <summary>
        /// Handlers are forwarded to the protected selectionChanged event, which
        /// OnServiceSelectionChanged invokes with no arguments.
        /// </summary>
        public virtual event ServiceSelectionChanged ServiceSelectionChanged
        {
            add
            {
                selectionChanged += value;
            }
            remove
            {
                selectionChanged -= value;
            }
        }

        protected event ServiceSelectionChanged selectionChanged;

        protected virtual void OnServiceSelectionChanged()
        {
            if (selectionChanged != null)
            {
                selectionChanged();
            }
        }

        protected void Services_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (HasSelected())
            {
                // The summary is looked up by site and by the selected site service code.
                SiteCarrierHelper.SiteServiceSummary summary = SiteCarrierHelper.GetSiteServiceSummary(SiteName, GetSelected());
                if (summary == null)
                {
                    // An unknown code clears the details and returns without raising the event,
                    // unlike the no-selection branch below.
                    this.SelectedCarrierServiceCode = string.Empty;
                    this.SelectedServiceLevel = -1;
                    this.SelectedServiceIsInternational = false;
                    this.SelectedServiceTypeCode = string.Empty;
                    return;
                }
                else
                {
                    // Rate-shop lists leave the carrier service code empty; level, international
                    // flag and type code come from the summary either way.
                    this.SelectedCarrierServiceCode = (IsRateShopServiceList ? string.Empty : summary.CarrierServiceCode);
                    this.SelectedServiceLevel = summary.ServiceLevel;
                    this.SelectedServiceIsInternational = summary.ServiceIsInternational;
                    this.SelectedServiceTypeCode = summary.ServiceTypeCode;
                }
            }
            else
            {
                // No selection clears the details and still raises the event.
                this.SelectedCarrierServiceCode = string.Empty;
                this.SelectedServiceLevel = -1;
                this.SelectedServiceIsInternational = false;
                this.SelectedServiceTypeCode = string.Empty;
            }

            OnServiceSelectionChanged();
        }

        public string CssClass
        {
            get
            {
                return Services.CssClass;
            }
            set
            {
                Services.CssClass = value;
            }
        }
    }
}
