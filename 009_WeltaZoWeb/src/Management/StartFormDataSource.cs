/*
 * Reads and maintains rstStartForm, which maps a user and workstation pair to a start form name.
 * StartFormDataSource pages that table in two steps: GetResults returns a count table and a page
 * table, and GetPageData caches the count in HttpContext.Current.Items for a following GetCount in
 * the same request. Static helpers list active users and a user's workstations, and they insert or
 * update, delete, or rename entries. Every method opens its own OleDb connection. All SQL takes
 * values through positional ? markers, so the order of the Parameters.AddWithValue calls must
 * follow the order of the markers in the text.
 */
namespace WeltaZo.Web.Management
{
    using System;
    using System.Data;
    using System.Data.OleDb;
    using System.Collections.Generic;
    using System.Linq;
    using System.Web;
    using WeltaZo.Plugins;

    public class StartFormDataSource
    {
        public int GetCount(int startRowIndex, int maximumRows)
        {
            // This is a hit only when GetPageData already ran in this request and stored an Int32
            // under this key; otherwise the whole batch runs just for its first table.
            object count = HttpContext.Current.Items["StartFormDataSource.GetPageData"];

            if (count is Int32 == true)
            {
                return (Int32)count;
            }

            using (DataSet results = GetResults(startRowIndex, maximumRows))
            {
                return GetCountFromResults(results);
            }
        }

        public DataTable GetPageData(int startRowIndex, int maximumRows)
        {
            using (DataSet results = GetResults(startRowIndex, maximumRows))
            {
                // The count is stored before returning, so a count request that follows can skip
                // the query.
                HttpContext.Current.Items["StartFormDataSource.GetPageData"] =
                    GetCountFromResults(results);

                return GetDataFromResults(results);
            }
        }

        private static Int32 GetCountFromResults(DataSet results)
        {
            if (results != null &&
                results.Tables.Count > 0 &&
                results.Tables[0].Rows.Count > 0)
            {
                // count(StartFormID) returns an int in SQL Server, which matches the unboxing
                // cast. No table or no rows gives 0.
                return (Int32)(results.Tables[0]).Rows[0][0];
            }

            return 0;
        }

        private static DataTable GetDataFromResults(DataSet results)
        {
            if (results != null &&
                results.Tables.Count >= 2)
            {
                // The second table holds the page. The method returns null when fewer than two
                // tables came back.
                return results.Tables[1];
            }

            return null;
        }

        private static DataSet GetResults(int startRowIndex, int maximumRows)
        {
            // Rows are numbered by UserName ascending, then WorkstationName descending, because
            // desc binds only to the last key. The count covers the whole table with no cap, and
            // the page keeps RowNum from the first parameter to the second.
            const string CommandString = @"
select 
	count(StartFormID)
from 
(
select 
	ROW_NUMBER() OVER
			(ORDER BY 
				t1.[UserName], t1.[WorkstationName] desc
			) as RowNum,
	t1.StartFormID,
	t1.UserName,
	t1.WorkstationName,
	t1.StartFormName
from 
	rstStartForm (nolock) t1
) v
;
select 
	*
from 
(
select 
	ROW_NUMBER() OVER
			(ORDER BY 
				t1.[UserName], t1.[WorkstationName] desc
			) as RowNum,
	t1.StartFormID,
	t1.UserName,
	t1.WorkstationName,
	t1.StartFormName
from 
	rstStartForm (nolock) t1
) v
where
    v.RowNum BETWEEN ? AND ?";

            using (OleDbConnection connection = new OleDbConnection(Connections.WeltaZo))
            {
                connection.Open();

                DataSet results = new DataSet();

                using (OleDbDataAdapter adapter = new OleDbDataAdapter(CommandString, connection))
                {
                    adapter.SelectCommand.CommandType =
                        CommandType.Text;

                    // The zero-based startRowIndex becomes one-based RowNum bounds. For example,
                    // startRowIndex 0 with maximumRows 25 selects rows 1 through 25.
                    adapter.SelectCommand.Parameters.AddWithValue("@pageBegin", startRowIndex + 1);
                    adapter.SelectCommand.Parameters.AddWithValue("@pageEnd", startRowIndex + maximumRows);

                    adapter.Fill(results);

                    return results;
                }
            }
        }

        public static IEnumerable<string> GetWorkstations(string userName)
        {
            // A null or empty user returns an empty sequence without touching the database.
            if (string.IsNullOrEmpty(userName)) return Enumerable.Empty<string>();

            // A workstation is listed only when the user is tied to it and to a site that holds
            // it, with user, site and workstation all active. Group by removes duplicates reached
            // through several sites, and the result is sorted by name.
            const string commandString = @"select
	WorkstationName
from 
	rstSites 
	inner join rstSiteWorkstations on SiteID = rstSiteWorkstations.Site_Id 
	inner join rstWorkstations on WorkstationID = rstSiteWorkstations.Workstation_Id
	inner join rstUserSites on SiteID = rstUserSites.Site_ID 
	inner join rstUserWorkstations on WorkstationID = rstUserWorkstations.Workstation_ID
	inner join rstUsers on rstUsers.UserID = rstUserWorkstations.[User_ID] and rstUsers.UserID = rstUserSites.[User_ID]
WHERE 
	UserName = ? and 
	rstWorkstations.Active = 1 and 
	rstUsers.Active = 1 and
	rstSites.Active = 1 
group by 
	WorkstationName 
order by 
	WorkstationName";

            using (var connection = new OleDbConnection(Connections.WeltaZo))
            {
                connection.Open();
                using (var command = new OleDbCommand(commandString, connection))
                {
                    command.CommandType = CommandType.Text;
                    command.Parameters.AddWithValue("@userName", userName);
                    using (var reader = command.ExecuteReader())
                    {
                        // Rows are copied into a list before the reader and connection close, so
                        // the returned sequence does not depend on them.
                        var list = new List<string>();

                        while (reader.Read())
                        {
                            list.Add(reader["WorkstationName"].ToString());
                        }

                        return list;
                    }
                }
            }
        }

        public static IEnumerable<string> GetUsers()
        {
            // These are the same joins as GetWorkstations without the user filter: each active
            // user having at least one active workstation on an active site they belong to, listed
            // once each and sorted.
            const string commandString = @"select
	UserName
from 
	rstSites 
	inner join rstSiteWorkstations on SiteID = rstSiteWorkstations.Site_Id 
	inner join rstWorkstations on WorkstationID = rstSiteWorkstations.Workstation_Id
	inner join rstUserSites on SiteID = rstUserSites.Site_ID 
	inner join rstUserWorkstations on WorkstationID = rstUserWorkstations.Workstation_ID
	inner join rstUsers on rstUsers.UserID = rstUserWorkstations.[User_ID] and rstUsers.UserID = rstUserSites.[User_ID]
WHERE 
	rstWorkstations.Active = 1 and 
	rstUsers.Active = 1 and
	rstSites.Active = 1 
group by 
	UserName 
order by 
	UserName";

            using (var connection = new OleDbConnection(Connections.WeltaZo))
            {
                connection.Open();
                using (var command = new OleDbCommand(commandString, connection))
                {
                    command.CommandType = CommandType.Text;

                    using (var reader = command.ExecuteReader())
                    {
                        var list = new List<string>();

                        while (reader.Read())
                        {
                            list.Add(reader["UserName"].ToString());
                        }

                        return list;
                    }
                }
            }
        }

        public static void Add(string userName, string workstationName, string startFormName)
        {
            // Upsert keyed on UserName plus WorkstationName: it inserts a row when none exists,
            // otherwise it replaces that row's StartFormName. The text holds eight markers: two
            // for the check, three for the insert and three for the update.
            const string commandString = @"if not exists(select 1 from rstStartForm t where t.UserName = ? and t.WorkstationName = ?) begin 
	insert into rstStartForm (UserName,WorkstationName,StartFormName) values (?,?,?);
end else begin 
	update rstStartForm set StartFormName = ? where UserName = ? and WorkstationName = ?; 
end ";

            using (var connection = new OleDbConnection(Connections.WeltaZo))
            {
                connection.Open();
                using (var command = new OleDbCommand(commandString, connection))
                {
                    command.CommandType = CommandType.Text;
                    // The parameter names are only labels. The values repeat in marker order, so
                    // reordering these calls would swap user, workstation and form.
                    command.Parameters.AddWithValue("@existsUserName", userName);
                    command.Parameters.AddWithValue("@existsWorkstationName", workstationName);
                    command.Parameters.AddWithValue("@insertUserName", userName);
                    command.Parameters.AddWithValue("@insertWorkstationName", workstationName);
                    command.Parameters.AddWithValue("@insertStartFormName", startFormName);
                    command.Parameters.AddWithValue("@updateStartFormName", startFormName);
                    command.Parameters.AddWithValue("@updateUserName", userName);
                    command.Parameters.AddWithValue("@updateWorkstationName", workstationName);

                    command.ExecuteNonQuery();
                }
            }
        }

        public static void Remove(string id)
        {
            // Deletes by StartFormID. When no row matches, the table is left unchanged and no
            // error is raised.
            const string commandString = @"delete from rstStartForm where StartFormID = ?";

            using (var connection = new OleDbConnection(Connections.WeltaZo))
            {
                connection.Open();
                using (var command = new OleDbCommand(commandString, connection))
                {
                    command.CommandType = CommandType.Text;
                    command.Parameters.AddWithValue("@id", id);
                    command.ExecuteNonQuery();
                }
            }
        }

        public static void Update(string id, string startForm)
        {
            // A null or empty id or form name makes the call a silent no-op.
            if (string.IsNullOrEmpty(id)) return;
            if (string.IsNullOrEmpty(startForm)) return;

            const string commandString = @"update rstStartForm set StartFormName = ? where StartFormID = ?";

            using (var connection = new OleDbConnection(Connections.WeltaZo))
            {
                connection.Open();
                using (var command = new OleDbCommand(commandString, connection))
                {
                    command.CommandType = CommandType.Text;
                    // Both parameters share the name "@id", which OleDb ignores. The first binds
                    // StartFormName and the second binds StartFormID.
                    command.Parameters.AddWithValue("@id", startForm);
                    command.Parameters.AddWithValue("@id", id);

                    command.ExecuteNonQuery();
                }
            }
        }

    }

}
