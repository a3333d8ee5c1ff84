/*
 * Reads and edits which forms each user group can reach, using OleDb queries against the
 * Connections.WeltaZo database, and hands report settings on to DataServices. Each method opens
 * its own connection, runs one statement or adapter fill and disposes it, so no state is kept
 * between calls. AddFormsList ties the pieces together: it reads the whole form list through
 * GetFormList. If the form name already exists, it grants the group through AddFormToUserGroup and
 * rewrites the form's fields with UpdateFormList; otherwise it inserts a new form row together
 * with its group link.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Linq;
using WeltaZo.Plugins;

namespace WeltaZo.Web.Core.Engine
{
    class dsSecurity
    {
        public dsSecurity() { }

        /// <summary>
        /// Returns every row and column of rstUserGroups as table 0 of a new DataSet.
        /// </summary>
        public DataSet GetUserGroups()
        {
            using (OleDbConnection dbcon = new OleDbConnection(Connections.WeltaZo))
            {
                dbcon.Open();

                using (OleDbDataAdapter db = new OleDbDataAdapter("SELECT * FROM rstUserGroups", dbcon))
                {
                    DataSet data = new DataSet();

                    db.Fill(data);

                    return data;
                }
            }
        }


        public DataSet GetReportSettings()
        {
            return new DataServices().GetReportSettings();
        }

        public void AddReportSetting(string siteName, string siteServiceCode, string reportName)
        {
            new DataServices().AddReportSetting(siteName, siteServiceCode, reportName);
        }

        public void DeleteReportSetting(int id)
        {
            new DataServices().DeleteReportSetting(id);
        }

        public DataSet GetMenus()
        {
            // The inner joins keep only forms linked to at least one existing user group, and no
            // group filter is applied. The group by collapses the duplicate rows a form gets when
            // several groups share it, so each menu entry appears once. For example, a form linked
            // to groups 1 and 2 gives one row, not two.
            string sql = @"
                            select
	                        MenuName,
	                        ViewName,
	                        FormName,
	                        FormType
                        from
	                        rstFormList
	                        inner join rstFormsUserGroups on rstFormList.FormListID = rstFormsUserGroups.FormList_ID
	                        inner join rstUserGroups on rstFormsUserGroups.UserGroup_ID = rstUserGroups.UserGroupID
                        group by MenuName, ViewName, FormName, FormType
                        order by FormName
                            ";

            using (OleDbConnection dbcon = new OleDbConnection(Connections.WeltaZo))
            {
                dbcon.Open();

                using (OleDbDataAdapter db = new OleDbDataAdapter(sql, dbcon))
                {
                    DataSet data = new DataSet();

                    db.Fill(data);

                    return data;
                }
            }
        }

        /// <summary>
        /// Add form to user group.
        /// </summary>
        /// <param name="formListID">Form to add.</param>
        /// <param name="userGroupID">User access level.</param>
        public int AddFormToUserGroup(int formListID, int userGroupID)
        {
            // The select reads from rstFormList, so nothing is inserted for a formListID that does
            // not exist. The left join with the is-null test skips the insert when the pair is
            // already present, which makes repeated calls harmless. For example, if form 5 is
            // already in group 2, the join finds that row, FormUserGroupID is not null, and zero
            // rows are inserted.
            string insert_formsUserGroup = @"
                            insert into rstFormsUserGroups
							(
								FormList_ID, 
								UserGroup_ID
							)
							select 
								FormListID,
								?
							from 
								rstFormList
								left join rstFormsUserGroups on FormListID = FormList_ID and UserGroup_ID = ?
							where 
								FormListID = ? and
								rstFormsUserGroups.FormUserGroupID is null
                ";

            using (OleDbConnection dbcon = new OleDbConnection(Connections.WeltaZo))
            {
                dbcon.Open();

                using (OleDbCommand storedProcedure = new OleDbCommand(insert_formsUserGroup, dbcon))
                {
                    // OleDb placeholders are positional, so these names are ignored. The values
                    // must be added in the order the ? marks appear: the group id for the select
                    // list, the group id again for the join, then the form id.
                    storedProcedure.Parameters.AddWithValue("@UserGroupId", userGroupID);
                    storedProcedure.Parameters.AddWithValue("@UserGroupIdTest", userGroupID);
                    storedProcedure.Parameters.AddWithValue("@FormListID", formListID);
                    storedProcedure.ExecuteNonQuery();

                    // Returns 1 whether or not a row was actually inserted.
                    return 1;
                }
            }
        }

        /// <summary>
        /// Removes every group link of the form and returns the number of link rows deleted, which
        /// is 0 if the form had none.
        /// </summary>
        public int Delete_FormsUserGroups(int FormList_ID)
        {
            string query =
@"DELETE FROM rstFormsUserGroups WHERE FormList_ID = ?";

            using (OleDbConnection dbcon = new OleDbConnection(Connections.WeltaZo))
            {
                dbcon.Open();

                using (OleDbCommand storedProcedure = new OleDbCommand(query, dbcon))
                {
                    storedProcedure.Parameters.AddWithValue("@FormList_ID", FormList_ID);
                    return storedProcedure.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Removes the link between one form and one group. It returns 1 whatever the number of
        /// rows matched, including none.
        /// </summary>
        public int Delete_FormsUserGroups(int FormList_ID, int UserGroup_ID)
        {
            string delete_query = "delete from rstFormsUserGroups where FormList_Id = ? and UserGroup_Id = ?";
            using (OleDbConnection dbcon = new OleDbConnection(Connections.WeltaZo))
            {
                dbcon.Open();

                using (OleDbCommand delete = new OleDbCommand(delete_query, dbcon))
                {
                    delete.Parameters.AddWithValue("@FormList_ID", FormList_ID);
                    delete.Parameters.AddWithValue("@UserGroup_ID", UserGroup_ID);
                    delete.ExecuteNonQuery();
                    return 1;
                }
            }
        }

        public DataSet GetFormList()
        {
            // The left joins keep forms that have no group; for those rows UserGroupName is null
            // and UserGroupID reads -1. A form linked to three groups yields three rows, so each
            // row stands for a form-group pair rather than a form.
            string sql =
                            @"select 
									FormListID,
									FormName,
									ViewName,
									Show,
									SetStartPage,
									UserGroupName,
									case when UserGroupId is null then -1 else UserGroupID end as UserGroupID,
                                    MenuName
								FROM 
									rstFormList 
									left join rstFormsUserGroups on FormListID = FormList_ID
									left join rstUserGroups on UserGroupId = UserGroup_ID
								Order By 
									FormListID
								";

            using (OleDbConnection con = new OleDbConnection(Connections.WeltaZo))
            {
                con.Open();

                using (OleDbDataAdapter vd = new OleDbDataAdapter(sql, con))
                {
                    DataSet ds = new DataSet();

                    vd.Fill(ds);

                    return ds;
                }
            }
        }

        public int AddFormsList(string formName, string viewName, bool show, bool setStartPage, int userGroupID, string menuName, string formType)
        {
            DataSet data = GetFormList();
            // An empty or missing form list skips the lookup and goes straight to inserting a new
            // form.
            if (data != null && data.Tables.Count > 0 && data.Tables[0].Rows.Count > 0)
            {
                // Single quotes in the name are doubled so the DataTable.Select filter stays a
                // valid literal; for example, O'Neil becomes 'O''Neil'. A null name is matched as
                // an empty string. Taking rows[0] is enough because all rows of one form share its
                // FormListID.
                DataRow[] rows = data.Tables[0].Select("FormName='" + (formName ?? string.Empty).Replace("'", "''") + "'");
                if (rows.Length > 0)
                {
                    AddFormToUserGroup((int)rows[0]["FormListID"], userGroupID);
                    // formType is not passed on here, so an existing form keeps its stored
                    // FormType.
                    UpdateFormList(formName, viewName, show, setStartPage, menuName);

                    return 1;
                }
            }

            // The new id is computed inside the statement as the current maximum FormListID plus
            // one. The second statement reads the maximum again, which picks up the row the first
            // statement just added, and links it to the given group.
            string sql =
                @"
							insert into rstFormList 
							(
								FormListID,
								FormName,
								ViewName,
								Show,
								SetStartPage,
								FormType,
								MenuName
							) 
                            select 
								(select max(FormListId) + 1 from rstFormList) as FormListId,
								? as FormName,
								? as ViewName,
								? as Show,
								? as SetStartPage,
								? as FormType,
								? as MenuName
							;
							insert into rstFormsUserGroups
							(
								FormList_ID, 
								UserGroup_ID
							)
							select 
								(select max(FormListID) from rstFormList),
								?
                            
							";

            using (OleDbConnection con = new OleDbConnection(Connections.WeltaZo))
            {
                con.Open();

                using (OleDbCommand sp = new OleDbCommand(sql, con))
                {
                    // The order of these parameters follows the ? marks: the six form columns
                    // first, then the group id used by the second insert.
                    sp.Parameters.AddWithValue("@FormName", formName);
                    sp.Parameters.AddWithValue("@ViewName", viewName);
                    sp.Parameters.AddWithValue("@Show", show);
                    sp.Parameters.AddWithValue("@SetStartPage", setStartPage);
                    sp.Parameters.AddWithValue("@FormType", formType);
                    sp.Parameters.AddWithValue("@MenuName", menuName);
                    sp.Parameters.AddWithValue("@UserGroupId", userGroupID);

                    sp.ExecuteNonQuery();

                    return 1;
                }
            }
        }

        public void UpdateFormList(string formName, string viewName, bool show, bool start, string menu)
        {
            // The statement updates every row whose FormName matches. If nothing matches, no row
            // changes and no error is raised.
            string sql =
                            @"
							update rstFormList set
								ViewName = ?,
								Show = ?,
								SetStartPage = ?,
								MenuName = ?
							from 
                                rstFormList 
                            where 
                                FormName = ?
 							";

            using (OleDbConnection con = new OleDbConnection(Connections.WeltaZo))
            {
                con.Open();

                using (OleDbCommand sp = new OleDbCommand(sql, con))
                {
                    // The parameters are added in ? order, so the name comes last because it fills
                    // the where clause.
                    sp.Parameters.AddWithValue("@ViewName", viewName);
                    sp.Parameters.AddWithValue("@Show", show);
                    sp.Parameters.AddWithValue("@SetStartPage", start);
                    sp.Parameters.AddWithValue("@MenuName", menu);
                    sp.Parameters.AddWithValue("@FormName", formName);

                    sp.ExecuteNonQuery();
                }
            }
        }
    }
}
