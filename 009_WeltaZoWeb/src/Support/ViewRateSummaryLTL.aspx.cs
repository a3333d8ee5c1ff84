/*
 * Support page that, on first load, runs stored procedure pelreto_RateSummaryLtl and binds its
 * first result set to the RateSummary grid. Postbacks do not query again and rely on the grid's
 * view state.
 */
using System;
using System.Data;
using System.Data.OleDb;
using WeltaZo.Plugins;


namespace WeltaZo.Web.Support
{
    public partial class ViewRateSummaryLtl : SupportBasePage
    {
        #region Page Events
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                // Binds only on the first request, so the procedure runs once per visit rather
                // than on every postback.
                BindGrid();
            }
        }
        #endregion // Page Events

        #region Public Methods
        protected void BindGrid()
        {
            // A null result is allowed in the using block. The table is disposed after DataBind,
            // once the grid has read its rows.
            using (DataTable results = GetRateSummary())
            {
                RateSummary.DataSource = results;
                RateSummary.DataBind();
            }
        }

        /// <summary>
        /// Returns the first result set of pelreto_RateSummaryLtl, or null when there is none; the grid
        /// treats null as no rows.
        /// </summary>
        protected DataTable GetRateSummary()
        {
            using (OleDbConnection cn = new OleDbConnection(Connections.WeltaZo))
            {
                cn.Open();
                using (OleDbCommand cm = new OleDbCommand("pelreto_RateSummaryLtl", cn))
                {
                    cm.CommandType = CommandType.StoredProcedure;
                    // The timeout comes from SupportMain, shared with the other support queries.
                    cm.CommandTimeout = SupportMain.SupportCommandTimeout;
                    using (DataSet ds = new DataSet())
                    {
                        using (OleDbDataAdapter da = new OleDbDataAdapter(cm))
                        {
                            da.Fill(ds);
                        }

                        if (ds.Tables.Count > 0)
                        {
                            return ds.Tables[0];
                        }

                        return null;
                    }
                }
            }
        }
        #endregion // Public Methods
    }
}
