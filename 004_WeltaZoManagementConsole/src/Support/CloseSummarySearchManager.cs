/*
 * Pages through close summary records for a chosen carrier, day range and transmit state, sorted
 * with the newest close first. GetPageData runs DoSearch for one page and stores the total row
 * count in HttpContext.Current.Items, which lives only for the current request. GetCount returns
 * that stored value when it is present, and otherwise runs its own search just to read the count.
 * DoSearch sends two statements in one batch, and CloseSummarySearchResult takes the first result
 * table as the page and the single value of the second as the total.
 */
using WeltaZo.ManagementConsole.DatabaseHelpers;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.Web;

namespace WeltaZo.ManagementConsole.Support
{
    public class CloseSummarySearchManager
    {
        public int GetCount(string carrierAbbreviation, string beginDate, string endDate, string transmitStatus)
        {

            // The key is shared with GetPageData, so a stored count exists only if GetPageData
            // already ran in this request.
            var value = HttpContext.Current.Items["CloseSummarySearchManager.GetPageData"];
            if (value is int) return (int)value;

            // The row bounds passed here do not change TotalCount, because the counting statement
            // ignores RowNum.
            var result = DoSearch(carrierAbbreviation, beginDate, endDate, transmitStatus, 1, 50);
            return result.TotalCount;
        }

        public DataTable GetPageData(string carrierAbbreviation, string beginDate, string endDate, string transmitStatus, int startRowIndex, int maximumRows)
        {
            var result = DoSearch(carrierAbbreviation, beginDate, endDate, transmitStatus, startRowIndex, maximumRows);
            HttpContext.Current.Items["CloseSummarySearchManager.GetPageData"] = result.TotalCount;
            return result.DataPage;
        }


        /// <summary>
        /// startPage is a zero-based row offset, not a page number: with startPage 20 and
        /// maximumRows 10 the query returns RowNum 21 through 30.
        /// </summary>
        private CloseSummarySearchResult DoSearch(string carrierAbbreviation, string beginDate, string endDate, string transmitStatus, int startPage, int maximumRows)
        {
            // A '*' in @CarrierAbbreviation or @TransmitStatus turns that filter off. NullIf turns
            // '*' into null so coalesce falls back to the row's own column, and the case
            // expression compares the column with itself. The datediff tests count whole days, so
            // any time on the begin or end day falls inside the range. The second statement
            // repeats the same filters without the RowNum bound and returns one count.
            const string Query = @"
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
		t.CloseDateTime
	from 
		rstCloseSummary t
	where 
		t.CarrierAbbreviation = coalesce(NullIf(@CarrierAbbreviation,'*'),t.CarrierAbbreviation) and 
		(datediff(d,@PageBeginDate,t.CloseDateTime) >= 0 and datediff(d,@PageEndDate,t.CloseDateTime) <= 0) and 
        t.IsTransmitted = case when @TransmitStatus = '*' then t.IsTransmitted else @TransmitStatus end 
) v
where 
    v.RowNum BETWEEN @betweenA AND @betweenB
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
		t.CarrierAbbreviation = coalesce(NullIf(@CarrierAbbreviation,'*'),t.CarrierAbbreviation) and 
		(datediff(d,@PageBeginDate,t.CloseDateTime) >= 0 and datediff(d,@PageEndDate,t.CloseDateTime) <= 0) and 
        t.IsTransmitted = case when @TransmitStatus= '*' then t.IsTransmitted else @TransmitStatus end 
) v
";

            // The named connection string is passed through ConnectionStringHelper before
            // SqlConnection receives it.
            var settings = ConfigurationManager.ConnectionStrings["dsConnection0101"].ConnectionString;
            settings = ConnectionStringHelper.ToSqlConnectionString(settings);

            using (var connection = new SqlConnection(settings))
            {
                connection.Open();

                var dataSet = new DataSet();
                using (var data = new SqlDataAdapter(Query, connection))
                {
                    data.SelectCommand.Parameters.AddWithValue("@CarrierAbbreviation", carrierAbbreviation);
                    data.SelectCommand.Parameters.AddWithValue("@PageBeginDate", beginDate);
                    data.SelectCommand.Parameters.AddWithValue("@PageEndDate", endDate);
                    data.SelectCommand.Parameters.AddWithValue("@TransmitStatus", transmitStatus);
                    data.SelectCommand.Parameters.AddWithValue("@betweenA", startPage + 1);
                    data.SelectCommand.Parameters.AddWithValue("@betweenB", startPage + maximumRows);
                    // Fill loads both result sets into dataSet in statement order, as Table and
                    // Table1.
                    data.Fill(dataSet);
                }
                return new CloseSummarySearchResult(dataSet);

            }
        }


    }

    public class CloseSummarySearchResult
    {
        private readonly DataTable dataPageField;

        private readonly int totalCountField;

        public CloseSummarySearchResult(System.Data.DataSet data)
        {
            // A null DataSet, or one with no tables, leaves DataPage null and TotalCount zero.
            if (data != null && data.Tables.Count > 0)
            {
                dataPageField = data.Tables[0];
                totalCountField =  (int)data.Tables[1].Rows[0][0];
            }
        }

        public virtual DataTable DataPage
        {
            get
            {
                return dataPageField;
            }
        }

        public virtual int TotalCount
        {
            get
            {
                return totalCountField;
            }
        }
    }
}
