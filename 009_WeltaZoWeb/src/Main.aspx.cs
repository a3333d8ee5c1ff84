namespace WeltaZo.Web
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Web.UI.WebControls;
    using WeltaZo.Web.Components;

    /// <summary>
    /// Page that provides a collection of links to distinct tasks in the WeltaZo application
    /// </summary>
    public class Main : BasePage
    {
        protected dsHeader DsHeader1;
        protected Repeater Repeater1;

        /// <summary>
        /// Whether shipment history links keep opening in a new window, read from the application setting 'OpenShipmentHistoryInNewWindow'.
        /// </summary>
        private readonly bool openHistoryPageInNewWindow = Web.Components.SettingsHelper.ApplicationSettingEquals("OpenShipmentHistoryInNewWindow", bool.TrueString);
        
        /// <summary>
        /// OnPageLoad Event Handler, checks whether the request is not a postback.
        /// If not, calls procedure to load the links into the repeater
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                // Links are bound only on the first request; on postback the repeater rebuilds its
                // items from view state.
                LoadLinks();
            }
        }

        /// <summary>
        /// Loads the 'main' menu links for the user's group and binds them to the repeater
        /// </summary>
        private void LoadLinks()
        {
            // A missing session group falls back to the application default, so an anonymous or
            // expired session still gets a menu instead of failing.
            string userGroup = (Session["UserGroup"] == null) ? AppHelper.DefaultUserGroup : Session["UserGroup"].ToString();
            Web.Management.MenuHelper menuHelper = new Web.Management.MenuHelper(Request);

            List<HyperLink> items = menuHelper.GetMenuLinks("main", CurrentSiteName, userGroup);
            // The main page is in the "main" menu, but a link back to itself is dropped; the match
            // ignores case and only checks the end of the URL.
            items.RemoveAll(x => x.NavigateUrl.EndsWith("main.aspx", System.StringComparison.InvariantCultureIgnoreCase)); // Remove "main" which is the Main page URL
            Repeater1.DataSource = items;
            Repeater1.DataBind();
        }

        /// <summary>
        /// Calls InitializeComponent before the base initialization.
        /// </summary>
        /// <param name="e">arguments to base</param>
        protected override void OnInit(System.EventArgs e) {
            // InitializeComponent runs before base.OnInit, so anything it wires up is in place
            // when the base page initializes.
            InitializeComponent();
            base.OnInit(e);
        }

        /// <summary>
        /// Designer initialization; nothing to set up.
        /// </summary>
        private void InitializeComponent()
        {
        }

        /// <summary>
        /// Event Handler for Repeater1 control's ItemDataBound Event. Adds the HyperLink control(s) for each distinct or alternating item to the placeholder control in the table
        /// </summary>
        protected void Repeater1_ItemDataBound(object sender, RepeaterItemEventArgs e)
        {
            RepeaterItem item = e.Item;
            if (item.ItemType == ListItemType.Item || item.ItemType == ListItemType.AlternatingItem)
            {
                HyperLink lnk = (HyperLink)item.DataItem;
                PlaceHolder ph = item.FindControl("HyperLinkPlaceholder") as PlaceHolder;
                if (ph != null)
                {
                    ph.Controls.Add(lnk);
                }

                // Only links that open a new window get special handling; all other links are
                // added as they are.
                if (lnk.Target == "_blank")
                {
                    // With the setting off, both shipment history pages lose their new-window
                    // target and get no icon, so they open in the same window.
                    if (lnk.NavigateUrl.EndsWith("ShipmentHistoryView.aspx", StringComparison.InvariantCultureIgnoreCase)
                        && !this.openHistoryPageInNewWindow)
                    {
                        lnk.Target = string.Empty;
                    }
                    else if (lnk.NavigateUrl.EndsWith("ShipmentHistory.aspx", StringComparison.InvariantCultureIgnoreCase)
                        && !this.openHistoryPageInNewWindow)
                    {
                        lnk.Target = string.Empty;
                    }
                    else
                    {
                        // Every other new-window link gets a marker image after it in the same
                        // placeholder.
                        Image img = new Image();
                        img.ImageUrl = "~/Content/Images/link2.png";
                        img.AlternateText = "Opens link in a new window";
                        // This line does not check ph for null, unlike the Add call above it.
                        ph.Controls.Add(img);
                    }

                }

            }
        }
    }

}
