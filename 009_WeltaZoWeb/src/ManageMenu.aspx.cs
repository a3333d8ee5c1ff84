namespace WeltaZo.Web
{
    using System;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using WeltaZo.Web.Components;

    /// <summary>
    /// Manage Page provides a collection of links to distinct tasks related to managing plug-ins
    /// </summary>
    public class ManageMenu : BasePage
    {
        protected HtmlForm Main;
        protected dsHeader DsHeader1;
        protected Repeater Repeater1;

        /// <summary>
        /// OnPageLoad Event Handler, checks whether the request is not a postback.
        /// If not, calls procedure to load the links into the repeater
        /// </summary>
        protected void Page_Load(object sender, System.EventArgs e)
        {
            if (!IsPostBack)
            {
                LoadLinks();
            }
        }

        /// <summary>
        /// Loads the 'ManageMenu' menu links for the user's group and binds them to the repeater
        /// </summary>
        private void LoadLinks()
        {
            // With no group in the session, the default group is used, so the menu always loads.
            string userGroup = (Session["UserGroup"] == null) ? AppHelper.DefaultUserGroup : Session["UserGroup"].ToString();
            Web.Management.MenuHelper menuHelper = new Web.Management.MenuHelper(Request);
            // Unlike the main page, the full "ManageMenu" list is bound and no entries are
            // filtered out.
            Repeater1.DataSource = menuHelper.GetMenuLinks("ManageMenu", CurrentSiteName, userGroup);
            Repeater1.DataBind();


        }

        /// <summary>
        /// Event Handler for Repeater1 control's ItemDataBound Event. Adds the HyperLink control(s) for each distinct or alternating item to the placeholder control in the table
        /// </summary>
        protected void Repeater1_ItemDataBound(object sender, RepeaterItemEventArgs e)
        {
            RepeaterItem item = e.Item;
            // Header, footer and separator rows have no data item, so only item and alternating
            // rows are handled.
            if (item.ItemType == ListItemType.Item || item.ItemType == ListItemType.AlternatingItem)
            {
                {
                    HyperLink lnk = (HyperLink)item.DataItem;
                    PlaceHolder ph = item.FindControl("HyperLinkPlaceholder") as PlaceHolder;
                    if (ph != null)
                    {
                        ph.Controls.Add(lnk);
                    }

                    // Only links whose target is "_blank" get the new-window marker image.
                    if (lnk.Target == "_blank")
                    {
                        Image img = new Image();
                        // The image path is relative to the page, not app-rooted with "~", so it
                        // depends on where this page sits.
                        img.ImageUrl = "../Content/images/link2.png";
                        img.AlternateText = "Opens link in a new window";
                        ph.Controls.Add(img);
                    }
                }
            }

        }
        /// <summary>
        /// Calls InitializeComponent before the base initialization.
        /// </summary>
        /// <param name="e">Arguments to base called</param>
        protected override void OnInit(EventArgs e) 
        {
            // InitializeComponent is called before base.OnInit, as on the main page.
            InitializeComponent();
            base.OnInit(e);
        }

        /// <summary>
        /// Designer initialization; nothing to set up.
        /// </summary>
        private void InitializeComponent()
        {
        }
    }

}
