using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using WeltaZo.Web.Components;

namespace WeltaZo.Web.Reports
{
    public partial class BolReportsList : System.Web.UI.Page
    {
        /// <summary>
        /// List all applicable bill of lading reports for the requested shipment
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Keeps bill-of-lading plugins named "Bill Of Lading" that are either for any carrier
            // or whose abbreviation appears in the request. The check is a substring test, so
            // "DALSALOR" would also match "UPSF". A missing CarrierAbbreviation throws unless every
            // plugin is for any carrier.
            var reportPlugins =
                from x in AppHelper.ReportPlugins
                let id = x.GetIdentifier()
                where id.ReportType == Plugins.ReportType.BillOfLading && 
                    id.Name.Contains("Bill Of Lading") && 
                    (id.CarrierAbbreviation == ReportHelper.AnyCarrier || Request["CarrierAbbreviation"].Contains(id.CarrierAbbreviation))
                orderby id.Name
                select id;
            
            HtmlGenericControl allLinks = new HtmlGenericControl("ul");
            foreach (var rep in reportPlugins)
            {
                string name = rep.Name;
                // The site, order and shipment values are escaped, but CurrentPackage and
                // CarrierAbbreviation are inserted raw. A missing site, order or shipment throws
                // in EscapeDataString.
                string url = string.Format("{0}/Reports/ReportViewer.aspx?ReportName={1}&SiteName={2}&OrderNumber={3}&ShipmentNumber={4}&PackageNumber={5}&CarrierAbbreviation={6}",
                    VirtualPathUtility.ToAbsolute("~"), 
                    Uri.EscapeDataString(name), 
                    Uri.EscapeDataString(Request["SiteName"]),
                    Uri.EscapeDataString(Request["OrderNumber"]),
                    Uri.EscapeDataString(Request["ShipmentNumber"]),
                    Request["CurrentPackage"],
                    Request["CarrierAbbreviation"]);

                HyperLink link = new HyperLink
                {
                    NavigateUrl = url, Target = "_blank", Text = Util.FormMessage(name)
                };
                Image image = new Image
                {
                    ImageUrl = "../Content/Images/link3.png", BorderStyle = BorderStyle.None,
                    AlternateText = "Opens a new window"
                };
                // Each item holds the link plus an icon that marks the link as opening a new
                // window.
                HtmlGenericControl li = new HtmlGenericControl("li");
                li.Controls.Add(link);
                li.Controls.Add(image);
                allLinks.Controls.Add(li);
            }
            // add to the page
            Controls.Add(allLinks);
        }
    }
}
