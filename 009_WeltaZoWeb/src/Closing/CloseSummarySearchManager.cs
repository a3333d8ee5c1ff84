/*
 * Pages through close summary records for one site, for one or all carriers, within a date range,
 * newest close first. GetPageData runs a two-statement query that returns one page of rows and the
 * total match count. It stores that count in the per-request HttpContext.Items, so a later
 * GetCount in the same request reuses it instead of querying again. CloseSummarySearchResult takes
 * the first result table as the page and the single value of the second as the count.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Web;
using WeltaZo.Plugins;

namespace WeltaZo.Web.Closing
{
    
    /// <summary>
    /// CarrierAbbreviation "*" matches every carrier; the dates are compared as whole days, so the
    /// BeginDate and EndDate days are both included whatever their time of day.
    /// </summary>
    [Serializable()]
    public class CloseSummarySearchCriteria
    {
        public CloseSummarySearchCriteria()
        {
        }
        public string SiteName { get; set; }
        public string CarrierAbbreviation { get; set; }
        public DateTime BeginDate { get; set; }
        public DateTime EndDate { get; set; }
    }
    public class CloseSummarySearchManager
    {
        /// <summary>
        /// Without a count cached by GetPageData in this request, a search for rows 2 to 51 runs
        /// just to read its total, which does not depend on the page bounds.
        /// </summary>
        public int GetCount(CloseSummarySearchCriteria SearchCriteria)
        {
            object cachedResult = HttpContext.Current.Items["CloseSummarySearchManager.GetPageData"];
            if ((cachedResult is int))
            {
                return (int)(cachedResult);
            }
            return this.DoSearch(SearchCriteria, 1, 50).TotalCount;
        }
        /// <summary>
        /// startRowIndex is a zero-based offset: startRowIndex 20 with maximumRows 10 selects
        /// RowNum 21 through 30.
        /// </summary>
        public DataTable GetPageData(CloseSummarySearchCriteria SearchCriteria, int startRowIndex, int maximumRows)
        {
            CloseSummarySearchResult searchResults = this.DoSearch(SearchCriteria, startRowIndex, maximumRows);
            HttpContext.Current.Items["CloseSummarySearchManager.GetPageData"] = searchResults.TotalCount;
            return searchResults.DataPage;
        }
        private CloseSummarySearchResult DoSearch(CloseSummarySearchCriteria SearchCriteria, int startPage, int maximumRows)
        {
            // The first statement numbers matching rows by CloseDateTime descending, keeps those
            // within the page bounds, and joins the server timezone period that contains each
            // close time. The LEFT JOIN keeps closes with no matching period, giving a null
            // CloseTimezone. The second statement counts the same filtered rows without paging.
            string sql =
@"
select 
	* 
from 
(
	select 
		ROW_NUMBER() OVER
			(ORDER BY 
				t.CloseDateTime desc
			) as RowNum,
		t.SiteName,
		t.CarrierAbbreviation,
        t.AccountNumber,
		t.PackageCount,
		t.CloseNumber,
		convert(varchar(12),t.LastPackageDateTime,107) as LastShippedDay,
		convert(varchar(8),t.LastPackageDateTime,108) as LastShippedTime,
		convert(varchar(12),t.CloseDateTime,107) as CloseDay,
		convert(varchar(8),t.CloseDateTime,108) as CloseTime,
		case when t.IsTransmitted = 1 then 'Sent' else 'Not Sent' end as TransmitStatus,
        t.LastPackageDateTime,
		t.CloseDateTime,
        TZ.TimezoneID AS CloseTimezone
	from 
		rstCloseSummary t
        LEFT JOIN rstServerTimezoneHistory TZ ON t.CloseDateTime >= TZ.StartDate AND (TZ.EndDate IS NULL OR t.CloseDateTime < TZ.EndDate)
	where 
		t.SiteName = ? and 
		t.CarrierAbbreviation = case when ? = '*' then t.CarrierAbbreviation else ? end and 
		(datediff(d,?,t.CloseDateTime) >= 0 and datediff(d,?,t.CloseDateTime) <= 0)
) v
where 
    v.RowNum BETWEEN ? AND ?
;
select 
	COUNT(1) 
from 
(
	select 
		ROW_NUMBER() OVER
			(ORDER BY 
				t.CloseDateTime desc
			) as RowNum,
		t.SiteName,
		t.CarrierAbbreviation,
        t.AccountNumber,
		t.PackageCount,
		t.CloseNumber,
		convert(varchar(12),t.LastPackageDateTime,107) as LastShippedDay,
		convert(varchar(8),t.LastPackageDateTime,108) as LastShippedTime,
		convert(varchar(12),t.CloseDateTime,107) as CloseDay,
		convert(varchar(8),t.CloseDateTime,108) as CloseTime,
		case when t.IsTransmitted = 1 then 'Sent' else 'Not Sent' end as TransmitStatus,
		t.CloseDateTime
	from 
		rstCloseSummary t
	where 
		t.SiteName = ? and 
		t.CarrierAbbreviation = case when ? = '*' then t.CarrierAbbreviation else ? end and 
		(datediff(d,?,t.CloseDateTime) >= 0 and datediff(d,?,t.CloseDateTime) <= 0)
) v
";
            using (OleDbConnection conn = new OleDbConnection(Connections.WeltaZo))
            {
                conn.Open();
                DataSet ds = new DataSet();
                using (OleDbDataAdapter da = new OleDbDataAdapter(sql, conn))
                {
                    // OLE DB binds ? placeholders by position and ignores these names, so the Add
                    // calls must follow the placeholder order in the SQL; the carrier is added
                    // twice because the CASE expression uses it twice.
                    da.SelectCommand.Parameters.AddWithValue("@PageSiteName", SearchCriteria.SiteName);
                    da.SelectCommand.Parameters.AddWithValue("@PageCarrierA", SearchCriteria.CarrierAbbreviation);
                    da.SelectCommand.Parameters.AddWithValue("@PageCarrierB", SearchCriteria.CarrierAbbreviation);
                    da.SelectCommand.Parameters.AddWithValue("@PageBeginDate", SearchCriteria.BeginDate);
                    da.SelectCommand.Parameters.AddWithValue("@PageEndDate", SearchCriteria.EndDate);
                    // RowNum starts at 1, hence the +1 on the zero-based offset.
                    da.SelectCommand.Parameters.AddWithValue("@betweenA", startPage + 1);
                    da.SelectCommand.Parameters.AddWithValue("@betweenB", startPage + maximumRows);

                    // The count statement repeats the filter, so its five values are added again
                    // in the same order.
                    da.SelectCommand.Parameters.AddWithValue("@CountSiteName", SearchCriteria.SiteName);
                    da.SelectCommand.Parameters.AddWithValue("@CountCarrierA", SearchCriteria.CarrierAbbreviation);
                    da.SelectCommand.Parameters.AddWithValue("@CountCarrierB", SearchCriteria.CarrierAbbreviation);
                    da.SelectCommand.Parameters.AddWithValue("@CountBeginDate", SearchCriteria.BeginDate);
                    da.SelectCommand.Parameters.AddWithValue("@CountEndDate", SearchCriteria.EndDate);
                    da.Fill(ds);
                }
                return new CloseSummarySearchResult(ds);
            }
        }
    }
    public class CloseSummarySearchResult
    {
        private readonly DataTable dataPageField;

        private readonly int totalCountField;

        /// <summary>
        /// Both fields keep their defaults, null and 0, when no DataSet or no tables come back.
        /// </summary>
        public CloseSummarySearchResult(DataSet data)
        {
            if ((((data != null) 
                        && (data.Tables.Count > 0))))
            {
                this.dataPageField = data.Tables[0];
                this.totalCountField = ((int)(data.Tables[1].Rows[0][0]));
            }
        }
        public virtual DataTable DataPage
        {
            get
            {
                return this.dataPageField;
            }
        }
        public virtual int TotalCount
        {
            get
            {
                return this.totalCountField;
            }
        }
    }
}
