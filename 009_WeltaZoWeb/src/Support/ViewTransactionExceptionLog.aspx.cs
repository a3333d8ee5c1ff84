/*
 * Support page that lists TransactionExceptionLog rows in the AdminLog grid through
 * ObjectDataSource1, filtered by the source chosen in AvailableSourceList. The list entries come
 * from TransactionExceptionsDatasource.GetErrorSources on first load.
 */
using System;
using System.Linq;
using System.Web.UI.WebControls;

namespace WeltaZo.Web.Support
{
    /// <summary>
    /// This is a support function to view TransactionExceptionLog table
    /// </summary>
    public partial class ViewTransactionExceptionLog : SupportBasePage
    {
        #region Page Events

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                TransactionExceptionsDatasource dataSource = new TransactionExceptionsDatasource();
                System.Collections.Generic.IEnumerable<ListItem> items = dataSource.GetErrorSources();
                // Entries are added only once; the drop-down keeps them across postbacks through
                // view state.
                AvailableSourceList.Items.AddRange(items.ToArray());
            }
        }

        protected void ObjectDataSource1_Selecting(object sender, ObjectDataSourceSelectingEventArgs e)
        {
            // With nothing selected, an empty string is sent. The query matches it like '*Not
            // Specified', against rows with a null or empty source.
            if (AvailableSourceList.SelectedIndex < 0)
            {
                e.InputParameters["source"] = string.Empty;
            }
            else
            {
                e.InputParameters["source"] = AvailableSourceList.SelectedValue;
            }
        }

        protected void AvailableSourceList_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Resets to the first page so a new filter does not start on a page past its rows.
            // DataBind runs Selecting again with the new source.
            AdminLog.PageIndex = 0;
            AdminLog.DataBind();
        }
        #endregion // Page Events
    }
}
