/*
 * Runs one stored procedure over an OLE DB connection to fetch a page of shipment history for the
 * given search criteria. It fills a DataSet and wraps it in a result object whose type depends on
 * whether a recent count was requested.
 */
using System.Data;
using System.Data.OleDb;
using WeltaZo.Plugins;

namespace WeltaZo.Web;

public class StoredProcedureSearcher : Searcher {
    protected const string sp_name = "pelreto_FetchShipmentHistory";
    protected const int cmd_timeout = 80;

    public StoredProcedureSearcher(SearchCriteria criteria) : base(criteria) { }
    public override SearchResult GetData(int startPage, int maximumRows) {
        using var cn = new OleDbConnection(Connections.WeltaZo);
        cn.Open();

        var ds = new DataSet();
        using (var da = new OleDbDataAdapter(sp_name, cn)) {
            da.SelectCommand.CommandType = CommandType.StoredProcedure;
            // The timeout is in seconds and comes from the virtual property, so subclasses can
            // change it.
            da.SelectCommand.CommandTimeout = CommandTimeout;

            // OLE DB binds stored procedure parameters by position, so this order must match the
            // procedure's parameter order. Missing strings become empty, and missing filters
            // become DBNull.
            da.SelectCommand.Parameters.AddWithValue("@siteName", criteria.SiteName ?? string.Empty);
            da.SelectCommand.Parameters.AddWithValue("@beginDate", criteria.BeginDate);
            da.SelectCommand.Parameters.AddWithValue("@endDate", criteria.EndDate);
            da.SelectCommand.Parameters.AddWithValue("@orderTypeFilter", (object)criteria.OrderTypeFilter ?? System.DBNull.Value);
            da.SelectCommand.Parameters.AddWithValue("@shipmentTypeFilter", (object)criteria.ShipmentTypeFilter ?? System.DBNull.Value);
            da.SelectCommand.Parameters.AddWithValue("@carrierTypeFilter", (object)criteria.CarrierTypeFilter ?? System.DBNull.Value);

            // For startPage 20 and maximumRows 10, the bounds sent are 21 and 30.
            da.SelectCommand.Parameters.AddWithValue("@pageBegin", startPage + 1);
            da.SelectCommand.Parameters.AddWithValue("@pageEnd", startPage + maximumRows);
            da.SelectCommand.Parameters.AddWithValue("@searchCriteria", criteria.Criterion1Value ?? string.Empty);
            da.SelectCommand.Parameters.AddWithValue("@searchField", criteria.Criterion1 ?? string.Empty);

            da.Fill(ds);

            // A recent count, when present, selects the RecentSearchResult wrapper.
            if (criteria.RecentCount.HasValue) {
                return new RecentSearchResult(ds, criteria.RecentCount.Value);
            }
            else {
                return new SearchResult(ds);
            }
        }
    }
    /// <summary>
    /// Defaults to 80 seconds.
    /// </summary>
    protected virtual int CommandTimeout {
        get { return cmd_timeout; }
    }
}
