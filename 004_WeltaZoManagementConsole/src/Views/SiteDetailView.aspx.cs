/*
 * Shows one site's details and its top-level carriers, and lets an operator edit the site and
 * switch each carrier between active and inactive. On the first request GetData reads the site
 * name from the "name" request value and loads the site. It keeps the site in ViewState, fills
 * both the read-only labels and the edit popup's fields, then binds the carrier grid. Later
 * postbacks read the stored site back from ViewState. Saving sends only the changed fields as JSON
 * and reloads, and a carrier row command changes that carrier's status and reloads. The popup
 * opens and closes through registered client script.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using WeltaZo.ManagementConsole.Components;
using WeltaZo.Integration.DataObjects.Management;

namespace WeltaZo.ManagementConsole.Views
{
    public class SiteDetailView : BasePage
    {
        #region Construction
        public SiteDetailView()
            : base(TabNames.Sites)
        {
        }
        #endregion

        #region Data members
        /// <summary>
        /// Site being shown. Each request gets a new page instance, so this starts null and
        /// handlers read it back from ViewState before use.
        /// </summary>
        Site _site;
        #endregion


        #region Controls
        protected HtmlForm form1;
        protected Label Label5;
        protected Label lblSiteName;
        protected Label lblAlias;
        protected Label lblContact;
        protected Label lblAddress1;
        protected Label lblAddress2;
        protected Label lblAddress3;
        protected Label lblCityStateZip;
        protected Label lblPhone;
        protected Label lblEmail;
        protected Label lblTimezone;
        protected Label lblLocationID;
        protected Label lblLocationRef1;
        protected Label lblLocationRef2;
        protected Button btnOpenSiteEdit;
        protected TextBox txtAlias;
        protected TextBox txtContact;
        protected TextBox txtAddress1;
        protected TextBox txtAddress2;
        protected TextBox txtAddress3;
        protected TextBox txtCity;
        protected RequiredFieldValidator valCityRequired;
        protected TextBox txtPhone;
        protected TextBox txtEmail;
        protected DropDownList ddlTimezone;
        protected TextBox txtLocationID;
        protected TextBox txtLocationRef1;
        protected TextBox txtLocationRef2;
        protected Panel SavePanel;
        protected Button btnEditCancel;
        protected Button btnSaveSiteInfo;
        protected Label Label8;
        protected GridView GridView1;
        #endregion


        #region Event Handlers

        protected void Page_Load(object sender, EventArgs e)
        {
            // Loads only on the first request. On postbacks the labels, textboxes and grid keep
            // their view-state values, and handlers call GetData themselves when they need fresh
            // data.
            if (!IsPostBack)
            {
                GetData();
            }
        }


        protected void GetData()
        {
            // get site name passed in
            string SiteName = Request["name"];
            _site = ServiceHelper.GetSite(SiteName);
            // Stored so the edit and save handlers can prefill from, and compare against, the
            // values originally shown without fetching the site again.
            ViewState["Site"] = _site;
            DisplaySiteProperties();

            // get list of carriers for this site
            GridView1.DataSource = ServiceHelperDB.GetSiteCarriersTopLevelOnly(SiteName);
            // Binding raises GridView1_RowDataBound for each row, which fills the status text,
            // button text and edit link.
            GridView1.DataBind();
        }


        protected void GridView1_RowDataBound(object sender, GridViewRowEventArgs e)
        {

            // Header, footer and pager rows carry no Carrier, so only data rows are cast.
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                // change the text based on the status
                Carrier carrier = (Carrier)e.Row.DataItem;
                var lblStatus = e.Row.FindControl("CarrierStatus") as Label;
                if (lblStatus != null)
                    lblStatus.Text = carrier.IsActive ? "Active" : "Inactive";

                // Takes the first control in the fourth cell as the status button, so this depends
                // on the column order in the markup. The button names the action that would flip
                // the current state.
                var lnkButton = e.Row.Controls[3].Controls[0] as LinkButton;
                {
                    if ( lnkButton != null)  lnkButton.Text = carrier.IsActive ? "Inactivate" : "Activate";
                }

                // create a link to edit
                var link = e.Row.FindControl("EditCarrierLink") as HyperLink;
                if (link != null)
                {
                    // Both values are URL-encoded so that names containing spaces or & keep the
                    // query string intact.
                    link.NavigateUrl = string.Format("CarrierDetailView.aspx?CarrierAbbreviation={0}&SiteName={1}", Server.UrlEncode(carrier.CarrierAbbreviation), Server.UrlEncode(Request["name"]));
                }
            }
        }


        protected void GridView1_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            // Sorting is handled by GridView1_Sorting. Every other command is treated as a status
            // toggle whose argument is the row index.
            if (e.CommandName == "Sort")
                return;

            int index = Convert.ToInt32(e.CommandArgument);
            // DataKeys holds the carrier abbreviation for each row index.
            string carrierAbbreviation = GridView1.DataKeys[index].Value.ToString();

            Label lblMsg = GridView1.Rows[index].FindControl("CarrierStatus") as Label;
            if (lblMsg == null) throw new ArgumentNullException("CarrierStatus");

            // The new state is the opposite of the label: "Active" sends false, and any other text
            // sends true.
            ServiceHelper.ChangeCarrierStatus(Request["name"], carrierAbbreviation, lblMsg.Text != "Active");

            // Reloads so the labels and button texts match the stored status.
            GetData();
        }


        protected void GridView1_Sorting(object sender, GridViewSortEventArgs e)
        {
            // Fetches the list again instead of reusing the bound one, then hands it to
            // SortAndBind together with the sort event.
            var sites = ServiceHelperDB.GetSiteCarriersTopLevelOnly( Request["name"]);
            SortAndBind(GridView1, sites, e);
        }


        protected void btnSaveSiteInfo_Click(object sender, EventArgs e)
        {
            // The name label is empty when no site was displayed.
            if (lblSiteName.Text == "") // site is null
                return;

            if (ViewState["Site"] == null)
                return;

            _site = ViewState["Site"] as Site;
            // Compares the popup's current textbox values with the site as it was loaded.
            string siteAsJson = GenerateUpdateJson();

            // Nothing changed, so the service call, the reload and the notification are all
            // skipped.
            if (string.IsNullOrEmpty(siteAsJson))
                return;

            ServiceHelper.SetSiteProperties(_site.Name, siteAsJson);
            GetData();
            // Registered under the key notifyS. It runs in the browser only once the document is
            // ready.
            Page.ClientScript.RegisterClientScriptBlock(typeof(Page), "notifyS", "$(document).ready(function(){$.dsNotification('success', 'Site Information saved.');});", true);
        }


        protected void btnOpenSiteEdit_Click(object sender, EventArgs e)
        {
            // Resets the popup fields to the stored site, so editing starts from the values last
            // loaded rather than whatever the textboxes held.
            _site = (ViewState["Site"] as Site);
            if (_site != null)
            {
                txtAlias.Text = _site.Alias;
                txtCity.Text = _site.City;
                txtContact.Text = _site.ContactName;
                txtPhone.Text = _site.PhoneNumber;
                txtEmail.Text = _site.EmailAddress;
                txtAddress1.Text = _site.AddressLine1;
                txtAddress2.Text = _site.AddressLine2;
                txtAddress3.Text = _site.AddressLine3;
                ddlTimezone.Text = _site.Timezone;

                txtLocationID.Text = _site.LocationID;
                txtLocationRef1.Text = _site.LocationRef1;
                txtLocationRef2.Text = _site.LocationRef2;
            }

            string script = "$(document).ready(function(){ editSiteInfoForm.open();});";
            // Open and cancel share the key opedt. Each request runs only one of these handlers,
            // so the two scripts never compete for the key.
            Page.ClientScript.RegisterClientScriptBlock(typeof(Page), "opedt", script, true);        
        }


        protected void btnEditCancel_Click(object sender, EventArgs e)
        {
            // close the dialog since no changes were made
            string script = "$(document).ready(function(){ editSiteInfoForm.close();});";
            Page.ClientScript.RegisterClientScriptBlock(typeof(Page), "opedt", script, true);            
        }
        #endregion


        #region Private Methods

        /// <summary>
        /// Builds a map holding only the fields whose textbox differs from the stored site, keyed
        /// by the names sent to SetSiteProperties. Example: if only the city changed to Reno, the
        /// map has the single entry SiteCity=Reno. Returns an empty string when nothing differs,
        /// which the caller treats as no update. _site must be set before this is called.
        /// </summary>
        private string GenerateUpdateJson()
        {
            Dictionary<string, string> fieldValues = new Dictionary<string, string>();

            if (txtAlias.Text != _site.Alias)
                fieldValues.Add("SiteAlias", txtAlias.Text);

            if (txtCity.Text != _site.City)
                fieldValues.Add("SiteCity", txtCity.Text);

            if (txtContact.Text != _site.ContactName)
                fieldValues.Add("SiteContact", txtContact.Text);
            
            if (txtPhone.Text != _site.PhoneNumber)
                fieldValues.Add("SitePhone", txtPhone.Text);

            if (txtEmail.Text != _site.EmailAddress)
                fieldValues.Add("SiteEmail", txtEmail.Text);

            if (txtAddress1.Text != _site.AddressLine1)
                fieldValues.Add("SiteAddress1", txtAddress1.Text);

            if (txtAddress2.Text != _site.AddressLine2)
                fieldValues.Add("SiteAddress2", txtAddress2.Text);

            if (txtAddress3.Text != _site.AddressLine3)
                fieldValues.Add("SiteAddress3", txtAddress3.Text);

            if (ddlTimezone.Text != _site.Timezone)
                fieldValues.Add("Timezone", ddlTimezone.Text);

            if (txtLocationID.Text != _site.LocationID)
                fieldValues.Add("LocationID", txtLocationID.Text);

            if (txtLocationRef1.Text != _site.LocationRef1)
                fieldValues.Add("LocationRef1", txtLocationRef1.Text);

            if (txtLocationRef2.Text != _site.LocationRef2)
                fieldValues.Add("LocationRef2", txtLocationRef2.Text);

            if (fieldValues.Count == 0)
                return string.Empty;

            // DataContractJsonSerializer writes a dictionary as an array of Key/Value objects, for
            // example [{"Key":"SiteCity","Value":"Reno"}], not as a flat JSON object.
            return Serialize(fieldValues);
        }


        private string Serialize<T>(T obj)
        {
            // The serializer is built from the runtime type, so obj must not be null.
            System.Runtime.Serialization.Json.DataContractJsonSerializer serializer = new System.Runtime.Serialization.Json.DataContractJsonSerializer(obj.GetType());
            using (System.IO.MemoryStream ms = new System.IO.MemoryStream())
            {
                serializer.WriteObject(ms, obj);
                // WriteObject emits UTF-8 bytes, so decoding them as UTF-8 gives back the JSON
                // text.
                return Encoding.UTF8.GetString(ms.ToArray());
            }
        }


        /// <summary>
        /// Writes the site to the display labels and also to the popup fields, so the popup holds
        /// the current values after every load.
        /// </summary>
        private void DisplaySiteProperties()
        {
            lblSiteName.Text = _site.Name;
            lblAlias.Text = _site.Alias;
            lblContact.Text = _site.ContactName;
            lblAddress1.Text = _site.AddressLine1;
            lblAddress2.Text = _site.AddressLine2;
            lblAddress3.Text = _site.AddressLine3;

            // Example: Reno, NV and 89501 give "Reno, NV 89501". Empty parts still leave the comma
            // and spaces in place.
            lblCityStateZip.Text = string.Format("{0}, {1} {2}", _site.City, _site.State, _site.PostalCode);
            lblPhone.Text = _site.PhoneNumber;
            lblEmail.Text = _site.EmailAddress;
            lblTimezone.Text = _site.Timezone;
            lblLocationID.Text = _site.LocationID;
            lblLocationRef1.Text = _site.LocationRef1;
            lblLocationRef2.Text = _site.LocationRef2;

            // set values in the popup form
            txtAlias.Text = _site.Alias;
            txtCity.Text = _site.City;
            txtContact.Text = _site.ContactName;
            txtPhone.Text = _site.PhoneNumber;
            txtEmail.Text = _site.EmailAddress;
            txtAddress1.Text = _site.AddressLine1;
            txtAddress2.Text = _site.AddressLine2;
            txtAddress3.Text = _site.AddressLine3;
            ddlTimezone.Text = _site.Timezone;

            txtLocationID.Text = _site.LocationID;
            txtLocationRef1.Text = _site.LocationRef1;
            txtLocationRef2.Text = _site.LocationRef2;
        }
        #endregion
    }
}
