using System;

namespace WeltaZo.Web.Support
{
    /// <summary>
    /// this is to support collecting data related to shipment
    /// </summary>
    public partial class ViewShipmentData : SupportBasePage
    {
        #region Page Events

        /// <summary>
        /// No load or click logic yet; the page only shows its inputs.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {

        }

        protected void GetShipmentData_Click(object sender, EventArgs e)
        {

        }
        #endregion // Page Events

    }
}
