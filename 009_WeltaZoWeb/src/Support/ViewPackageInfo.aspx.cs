/*
 * Support page that looks up a package by tracking number and shows it in a DetailsView. On the
 * shown package it can void it, redirect to its label data as Zebra200dpi or PDF, or stream a
 * saved Amz Mws automation XML log. The action handlers read identifying values from the
 * DetailsView's DataKey, so they depend on the view having been bound to a row. After every bind,
 * BindDetailsView disables the void buttons when the package is already VOID, CLOSE or HOLD. The
 * log file name is built the same way in ShowAmzLinkButton and GetAmzMwsAutomation_Click, so a
 * file the link shows for is the one the click streams.
 */
using System;
using System.Data;
using System.IO;
using WeltaZo.Web.Core;

namespace WeltaZo.Web.Support
{
    public partial class ViewPackageInfo : SupportBasePage
    {
        /// <summary>
        /// Amz Mws automation log directory
        /// </summary>
        private static string AmzMwsLogDirectory = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Log\\AmazonMws");

        #region Page Events
        protected void Page_Load(object sender, EventArgs e)
        {

        }
        //*********************************************************************
        //
        // LookupButton_Click Event
        //
        // This handler is called when the Lookup Button is clicked
        //
        //*********************************************************************
        protected void LookpuButton_Click(object sender, EventArgs e)
        {
            //Bind the Details View 
            BindDetailsView(TrackingNumber.Text);
        }
        //*********************************************************************
        //
        // Void_Click Event
        //
        // This handler is called when the Void Button is clicked.
        //
        //*********************************************************************
        protected void Void_Click(object sender, EventArgs e)
        {
            // A new History instance is created for each void click.
            History history = new History();
            
            // Key values are trimmed so any padding in the stored values is not passed to the void
            // call.
            string siteName = PackageDetailsView.DataKey["SiteName"].ToString().Trim();
            string orderNumber = PackageDetailsView.DataKey["OrderNumber"].ToString().Trim();
            string shipmentNumber = PackageDetailsView.DataKey["ShipmentNumber"].ToString().Trim();
            string packageNumber = PackageDetailsView.DataKey["PackageNumber"].ToString().Trim();

            // After voiding, the view is rebound by the row's tracking number, so the new status
            // is shown and the void buttons get disabled.
            history.VoidPackageByPackageNumber(siteName, orderNumber, shipmentNumber, packageNumber);
            //Bind the Details View 
            BindDetailsView(PackageDetailsView.DataKey["TrackingNumber"].ToString());
        }

        protected void BindDetailsView(string trackingNumber)
        {
            //Bind the Details View 
            PackageDetailsView.DataSource = ViewPackageInfoDataSource.GetData(trackingNumber);
            // After DataBind, DataKey holds the keys of the bound row, and the status check below
            // reads them.
            PackageDetailsView.DataBind();

            //Disable Buttons based on data returned from TrackingNumber
            object statusCodeObject = PackageDetailsView.DataKey["PackageStatus"];
            // With no status value the buttons keep their default state.
            if (statusCodeObject != null)
            {
                string statusCode = statusCodeObject.ToString().Trim();
                // The third argument makes the comparison ignore case, so for example "Void" after
                // trimming also disables the buttons.
                if (string.Compare(statusCode, "VOID", true) == 0 ||
                    string.Compare(statusCode, "CLOSE", true) == 0 ||
                    string.Compare(statusCode, "HOLD", true) == 0)
                {				
                    // Each button is looked up by ID inside the DetailsView and disabled only if
                    // it is found, so a template with just one of them still works.
                    System.Web.UI.WebControls.Button buttonVoid =
                        PackageDetailsView.FindControl("Void") as System.Web.UI.WebControls.Button;
                    if (buttonVoid != null)
                    { 
                        buttonVoid.Enabled = false;
                    }
                    System.Web.UI.WebControls.Button commandVoid = 
                        PackageDetailsView.FindControl("VoidCommand") as System.Web.UI.WebControls.Button;
                    if (commandVoid != null)
                    { 
                        commandVoid.Enabled = false;
                    }
                }
            }
        }

        protected void GetLabel_Click(object sender, EventArgs e)
        {
            string siteName = PackageDetailsView.DataKey["SiteName"].ToString().Trim();
            string orderNumber = PackageDetailsView.DataKey["OrderNumber"].ToString().Trim();
            string shipmentNumber = PackageDetailsView.DataKey["ShipmentNumber"].ToString().Trim();
            string packageNumber = PackageDetailsView.DataKey["PackageNumber"].ToString().Trim();

            // Same target page as the label lookup page, with the peripheral fixed to Zebra200dpi.
            Response.Redirect(string.Format(
                "~/GetLabelData.aspx?SiteName={0}&OrderNumber={1}&ShipmentNumber={2}&PackageNumber={3}&PeripheralName={4}",
                siteName, orderNumber, shipmentNumber, packageNumber, "Zebra200dpi"));
        }

        protected void GetLabelPdf_Click(object sender, EventArgs e)
        {
            string siteName = PackageDetailsView.DataKey["SiteName"].ToString().Trim();
            string orderNumber = PackageDetailsView.DataKey["OrderNumber"].ToString().Trim();
            string shipmentNumber = PackageDetailsView.DataKey["ShipmentNumber"].ToString().Trim();
            string packageNumber = PackageDetailsView.DataKey["PackageNumber"].ToString().Trim();

            // Same redirect as GetLabel_Click, but with the peripheral fixed to PDF for a PDF
            // label.
            Response.Redirect(string.Format(
                "~/GetLabelData.aspx?SiteName={0}&OrderNumber={1}&ShipmentNumber={2}&PackageNumber={3}&PeripheralName={4}", 
                siteName, orderNumber, shipmentNumber, packageNumber, "PDF"));
        }
        #endregion // Page Events

        #region Support Useful methods

        /// <summary>
        /// To check if file exist for Amz MWS automation
        /// </summary>
        /// <param name="siteName"></param>
        /// <param name="orderNumber"></param>
        /// <param name="shipmentNumber"></param>
        /// <returns></returns>
        public bool ShowAmzLinkButton(object siteName, object orderNumber, object shipmentNumber)
        {
            // A null argument returns false without checking the disk.
            if (siteName != null && orderNumber != null && shipmentNumber != null)
            {
                // This local variable hides the static field of the same name and builds the same
                // path.
                string AmzMwsLogDirectory = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Log\\AmazonMws");
                if (System.IO.Directory.Exists(AmzMwsLogDirectory))
                {
                    // For site "S1", order "100" and shipment "2", the name is
                    // "Amz.Mws.Automation.S1.100.2.xml" before CleanFileName runs.
                    string amzMwsfilename = Core.Engine.PeripheralObjects.ShippingLabel.CleanFileName(string.Format("Amz.Mws.Automation.{0}.{1}.{2}.xml",
                        siteName.ToString(), orderNumber.ToString(), shipmentNumber.ToString()));
                    FileInfo fInfo = new FileInfo(Path.Combine(AmzMwsLogDirectory, amzMwsfilename));
                    if (fInfo.Exists) return true;
                }
            }

            return false;
        }

        protected void GetAmzMwsAutomation_Click(object sender, EventArgs e)
        {
            string siteName = PackageDetailsView.DataKey["SiteName"].ToString().Trim();
            string orderNumber = PackageDetailsView.DataKey["OrderNumber"].ToString().Trim();
            string shipmentNumber = PackageDetailsView.DataKey["ShipmentNumber"].ToString().Trim();
            PackageDetailsView.DataKey["PackageNumber"].ToString().Trim();

            // If the directory or the file is missing, the click falls through to normal page
            // rendering.
            if (System.IO.Directory.Exists(AmzMwsLogDirectory))
            {
                string amzMwsfilename = Core.Engine.PeripheralObjects.ShippingLabel.CleanFileName(string.Format("Amz.Mws.Automation.{0}.{1}.{2}.xml",
                    siteName.ToString(), orderNumber.ToString(), shipmentNumber.ToString()));
                FileInfo fInfo = new FileInfo(Path.Combine(AmzMwsLogDirectory, amzMwsfilename));
                if (fInfo.Exists)
                {
                    using (StreamWriter sw = new StreamWriter(Response.OutputStream, System.Text.Encoding.UTF8))
                    {
                        // Clear discards page output buffered so far, so the response holds only
                        // the file's XML. Response.End then ends the request, so the page does not
                        // render after it.
                        Response.Clear();
                        sw.Write(System.IO.File.ReadAllText(fInfo.FullName));
                        Response.ContentType = "text/xml";
                        Response.End();
                    }
                }
            }
        }
        #endregion // Support Useful methods
    }
}
