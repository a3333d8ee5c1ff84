/*
 * Looks up workstation data in the WeltaZo database over OLE DB by overriding three query methods
 * of DataServicesWorker. Each method opens its own connection and disposes it before returning.
 * One method confirms a single user, workstation and site triple, and the other two return whole
 * result sets filtered by site or by user. OLE DB binds the "?" placeholders by position, so the
 * parameter names are ignored and only the order of the AddWithValue calls matters.
 */
using System;
using System.Data;
using System.Data.OleDb;
using WeltaZo.Plugins;

namespace WeltaZo.Web.Core.Engine {

	internal class Ds4DataServicesWorker : DataServicesWorker {

		public Ds4DataServicesWorker() {
		}

		/// <summary>
		/// Returns the workstation name only when the user is assigned to that workstation and the
		/// workstation belongs to that site. Otherwise it returns an empty string, so callers can
		/// treat an empty result as "not allowed here".
		/// </summary>
		public override string ListWorkstationNameBySite(string SiteName, string UserName, string ComputerName) {
			if (string.IsNullOrEmpty(SiteName))
				throw new ArgumentException("ListWorkstationName - Site Name is blank");
			if (string.IsNullOrEmpty(UserName))
				throw new ArgumentException("ListWorkstationName - User Name is blank");
			if (string.IsNullOrEmpty(ComputerName))
				throw new ArgumentException("ListWorkstationName - Workstion/Computer Name is blank");
			string commandText = @"
                            select 
                                WorkstationName 
                            from 
                                rstUsers
                                inner join rstUserWorkstations uw on UserId = User_Id and UserName = ?
                                inner join rstWorkstations on uw.Workstation_Id = WorkstationId and WorkstationName = ?
                                inner join rstSiteWorkstations sw on WorkstationId = sw.Workstation_Id 
                                inner join rstSites on Site_Id = SiteId and SiteName = ?
                            ";
			using (OleDbConnection connection = new OleDbConnection(Connections.WeltaZo)) {
				connection.Open();

				using (OleDbCommand command = new OleDbCommand(commandText, connection)) {
					// These three values must be added in the order User, Workstation, Site to
					// match the placeholders in the joins.
					command.Parameters.AddWithValue("@UserName", UserName);
					command.Parameters.AddWithValue("@ComputerName", ComputerName);
					command.Parameters.AddWithValue("@SiteName", SiteName);

					// ExecuteScalar reads only the first column of the first row and gives null
					// when no row matches.
					object o = command.ExecuteScalar();

					if (o == null || o == DBNull.Value)
						return string.Empty;

					return o.ToString();
				}
			}
		}

		/// <summary>
		/// Unlike the lookup above, the site name is not checked, and an unknown site yields a
		/// DataSet with one empty table. Rows come back sorted by WorkstationName.
		/// </summary>
		public override DataSet ListWorkStationsBySite(string siteName) {
			string SQL = @"
                            select 
                                WorkstationName,
	                            WorkstationID,
                                ClientManagerPort
                            from 
	                            rstSites
	                            inner join rstSiteWorkstations  on Site_Id = SiteId and SiteName = ?
	                            inner join rstWorkstations on Workstation_Id = WorkstationId 
                            Order by WorkstationName
                            ";
			using (OleDbConnection connection = new OleDbConnection(Connections.WeltaZo)) {
				connection.Open();
				using (OleDbDataAdapter adapter = new OleDbDataAdapter(SQL, connection)) {
					adapter.SelectCommand.Parameters.AddWithValue("@SiteName", siteName);
					DataSet ds = new DataSet();
					adapter.Fill(ds);
					return ds;
				}
			}
		}

		/// <summary>
		/// Lists every site and workstation pair for the user. Site, user and workstation must all
		/// be Active = 1, and the workstation must be linked to both the user and that same site.
		/// </summary>
		public override DataSet ListUserSiteWorkstation(string userName) {
			string sql = @"
                            select 
	                            UserName,
	                            SiteName,
	                            WorkstationName
                            from 
	                            rstSites s
	                            inner join rstUserSites us on s.SiteId = us.Site_Id  and s.Active = 1
	                            inner join rstUsers u on us.User_Id = u.UserId and u.Active = 1 
	                            inner join rstUserWorkstations uw on  u.UserId = uw.User_Id 
	                            inner join rstWorkstations w on uw.Workstation_Id = w.WorkstationId and w.Active = 1
                                inner join rstSiteWorkstations sw on s.SiteId = sw.Site_Id and w.WorkstationId = sw.Workstation_ID
                            where 
	                            u.UserName = ?
                    ";

			using (OleDbConnection connection = new OleDbConnection(Connections.WeltaZo)) {
				connection.Open();
				using (OleDbDataAdapter adapter = new OleDbDataAdapter(sql, connection)) {
					adapter.SelectCommand.Parameters.AddWithValue("@userName", userName);
					DataSet ds = new DataSet();
					adapter.Fill(ds);
					return ds;
				}
			}
		}
	}
}
