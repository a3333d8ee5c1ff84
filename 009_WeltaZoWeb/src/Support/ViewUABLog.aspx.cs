using System;
using System.Web.UI.WebControls;

namespace WeltaZo.Web.Support
{
    /// <summary>
    /// Add the count of records to the title
    /// </summary>
    public partial class ViewUABLog : SupportBasePage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// GetPageData stores the count in Items before the grid raises DataBound. Because the
        /// query caps it at 500, the title shows at most "Last 500".
        /// </summary>
        protected void UABLog_DataBound(object sender, EventArgs e)
        {
            // add the count as part of the title
            object value = System.Web.HttpContext.Current.Items["UABLogDataSource.GetPageData"];
            if (value is int && (int) value > 0)
            {
                UABLogTitle.Text = "User Address Book Log - Last " + ((int) value) + " entries (newest to oldest)";
            }
            else
            {
                UABLogTitle.Text = string.Empty;
            }
        }
    }
}
