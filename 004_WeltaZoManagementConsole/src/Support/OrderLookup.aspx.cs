namespace WeltaZo.ManagementConsole.Support
{
    using System;
    using System.Web.Security.AntiXss;
    using System.Web.UI.WebControls;
    using WeltaZo.ManagementConsole.Components;

    /// <summary>
    /// OrderLookup class.
    /// </summary>
    public partial class OrderLookup : BasePage
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="OrderLookup"/> class.
        /// </summary>
        public OrderLookup()
            : base(string.Empty)
        {
        }

        /// <summary>
        /// Page_Loads the specified sender.
        /// </summary>
        /// <param name="sender">The sender</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        protected void Page_Load(object sender, EventArgs e)
        {
            Response.Cache.SetCacheability(System.Web.HttpCacheability.NoCache);
        }

        /// <summary>
        /// Lookpus the button_ click.
        /// </summary>
        /// <param name="sender">The sender</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        protected void LookpuButton_Click(object sender, EventArgs e)
        {
            // Making the grid visible before binding matters because the Selecting handler hides
            // it again when no order number was entered.
            OrderInfoResults.Visible = true;
            OrderInfoResults.DataBind();
        }

        /// <summary>
        /// Handles the Click event of the PackageLookupCmd control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        protected void PackageLookupCmd_Click(object sender, EventArgs e)
        {
            // The handler is only acted on for the PackageLookupCmd link inside a grid row, whose
            // naming container is that row.
            var button = sender as LinkButton;
            if (button != null && button.ID == "PackageLookupCmd")
            {
                var row = (GridViewRow)button.NamingContainer;
                var label = row.FindControl("TrackingNumber") as Label;
                if (label != null && !string.IsNullOrEmpty(label.Text))
                {
                    // The tracking number is URL encoded because it is copied from grid text into
                    // a query string; PackageLookup reads it as "Trk", which matches since query
                    // string keys are case-insensitive.
                    Response.Redirect(string.Format("../Support/PackageLookup.aspx?trk={0}", AntiXssEncoder.UrlEncode(label.Text)));
                }
            }
        }

        /// <summary>
        /// Handles the Selecting event of the ObjectDataSource1 control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Web.UI.WebControls.ObjectDataSourceSelectingEventArgs"/> instance containing the event data.</param>
        protected void ObjectDataSource1_Selecting(object sender, ObjectDataSourceSelectingEventArgs e)
        {
            // Cancelling the select when the order number is missing or blank stops the stored
            // procedure from running on an empty search and hides the empty grid.
            if (!e.InputParameters.Contains("orderNumber"))
            {
                e.Cancel = true;
                OrderInfoResults.Visible = false;
                return;
            }

            var orderNumberValue = e.InputParameters["orderNumber"];
            if (orderNumberValue == null || orderNumberValue.ToString().Trim().Length == 0)
            {
                e.Cancel = true;
                OrderInfoResults.Visible = false;
            }
        }
    }
}
