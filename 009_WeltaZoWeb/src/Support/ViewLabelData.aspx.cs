/*
 * Support page that collects site, order, shipment, package and peripheral values and redirects to
 * GetLabelData.aspx with them as a query string. On first load the site box is prefilled from the
 * session.
 */
using System;
using System.Collections.Specialized;
using System.Data.OleDb;
using System.Web;
using System.Web.WebPages;
using WeltaZo.Web.Components;

namespace WeltaZo.Web.Support
{
    /// <summary>
    /// This support function is to retrieve shipping label(s)
    /// </summary>
    public partial class ViewLabelData : SupportBasePage
    {
        #region Page Events

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                // Runs only on the first request, so a postback keeps what the user typed. A
                // missing session value leaves the box empty.
                SiteName.Text = Session["SiteName"] as string ?? string.Empty;
            }
        }

        #endregion // Page Events

        /// <summary>
        /// To redirect to URL
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void LookpuButton_Click(object sender, EventArgs e)
        {
            // Text boxes are trimmed; the peripheral comes straight from the drop-down's selected
            // value.
            NameValueCollection nvp = new NameValueCollection
                {
                    {"SiteName", SiteName.Text.Trim()},
                    {"OrderNumber", OrderNumber.Text.Trim()},
                    {"ShipmentNumber", ShipmentNumber.Text.Trim()},
                    {"PackageNumber", PackageNumber.Text.Trim()},
                    {"PeripheralName", PeripheralName.SelectedValue}
                };
            string getLabelDataUrl = "~/GetLabelData.aspx" + nvp.ToQueryString();
            // Redirects only when the built URL is local to this host; otherwise the click leaves
            // the page as it is.
            if (new HttpRequestWrapper(Request).IsUrlLocalToHost(getLabelDataUrl))
            {
                Response.Redirect(getLabelDataUrl);
            }
        }
    }
}
