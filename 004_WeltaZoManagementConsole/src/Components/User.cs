/*
 * Reads and writes management-console users through stored procedures in the WeltaZo database over
 * OLE DB. ManagementUser is the data carrier, and UserHelper opens a new connection for each call.
 * The read methods fold several result rows per user, one per workstation, into a single object
 * with a WorkstationNames array. Passwords reach the database only through HashedPassword, which
 * hashes whatever Password currently holds. ToDBNullableValue turns null strings into database
 * nulls for the optional name and email columns.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Web.Helpers;
using WeltaZo.Integration.Resources;

// ReSharper disable once CheckNamespace
namespace WeltaZo.ManagementConsole.Components
{
    /// <summary>
    /// Filled either by callers before AddUser, UpdateUser or ChangeUserPassword, or by the read
    /// methods, which copy the stored Password column into Password.
    /// </summary>
    public class ManagementUser
    {
        public string UserName { get; set; }
        public string Password { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string EmailAddress { get; set; }
        public bool IsActive { get; set; }
        public bool MustChangePassword { get; set; }
        public string UserGroup { get; set; }
        public string[] WorkstationNames { get; set; }

        /// <summary>
        /// Crypto.HashPassword uses a random salt, so each read of this property returns a
        /// different string; each write method reads it once.
        /// </summary>
        public string HashedPassword
        {
            get { return Crypto.HashPassword(Password); }
        }
    }

    public class Role
    {
        public string Name { get; set; }
    }

    /// <summary>
    /// Each method opens and disposes its own connection. With OLE DB, stored-procedure parameters
    /// are bound by position, not by name, so the order of the AddWithValue calls must match the
    /// procedure's parameter list.
    /// </summary>
    public class UserHelper
    {
        public static void AddUser(ManagementUser user)
        {
            const string spName = "pelreto_UserAdd";
            using (OleDbConnection conn = new OleDbConnection(DataSources.WeltaZo))
            {
                conn.Open();
                using (OleDbCommand cmd = new OleDbCommand(spName, conn))
                {
                    cmd.CommandType = CommandType.StoredProcedure;
                    // The company ID is fixed at 1 for every new user.
                    cmd.Parameters.AddWithValue("@CompanyID", 1);
                    cmd.Parameters.AddWithValue("@UserName", user.UserName);
                    cmd.Parameters.AddWithValue("@Password", user.HashedPassword);
                    // A null first name, last name or email becomes a database null; an empty
                    // string stays an empty string.
                    cmd.Parameters.AddWithValue("@FirstName", ToDBNullableValue(user.FirstName));
                    cmd.Parameters.AddWithValue("@LastName", ToDBNullableValue(user.LastName));
                    cmd.Parameters.AddWithValue("@EmailAddress", ToDBNullableValue(user.EmailAddress));
                    cmd.Parameters.AddWithValue("@Active", user.IsActive);
                    cmd.Parameters.AddWithValue("@UserGroupName", user.UserGroup);
                    cmd.Parameters.AddWithValue("@MustChangePassword", user.MustChangePassword);
                    cmd.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Returns one object per matching user, and an empty list when no rows come back. Rows are
        /// grouped by watching for a change in UserName, so all rows of a user must be adjacent.
        /// Rows (a,W1),(a,W2),(b,W1) give a with [W1,W2] and b with [W1], while
        /// (a,W1),(b,W1),(a,W2) give two separate entries for a.
        /// </summary>
        public static List<ManagementUser> GetUsersFiltered(int searchType, string searchValue, int activeType)
        {
            List<ManagementUser> users = new List<ManagementUser>();
            const string spName = "pelreto_FindUsers";
            using (OleDbConnection conn = new OleDbConnection(DataSources.WeltaZo))
            {
                conn.Open();
                using (OleDbCommand cmd = new OleDbCommand(spName, conn))
                {
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.Parameters.AddWithValue("@searchType", searchType);
                    cmd.Parameters.AddWithValue("@searchValue", searchValue);
                    cmd.Parameters.AddWithValue("@activeType", activeType);
                    using (OleDbDataReader dr = cmd.ExecuteReader())
                    {
                        ManagementUser currUser = null;
                        List<String> workstationNames = new List<String>();
                        while (dr.Read())
                        {
                            var curUserName = dr["UserName"].ToString();
                            // A new name closes off the previous user, adding it with the
                            // workstation names gathered so far, and starts a fresh list.
                            if (currUser == null || curUserName != currUser.UserName)
                            {
                                if (currUser != null)
                                {
                                    currUser.WorkstationNames = workstationNames.ToArray();
                                    users.Add(currUser);
                                }
                                workstationNames = new List<String>();
                                currUser = new ManagementUser();
                                currUser.UserName = curUserName;
                                currUser.Password = dr["Password"].ToString();
                                currUser.FirstName = dr["FirstName"].ToString();
                                currUser.LastName = dr["LastName"].ToString();
                                currUser.EmailAddress = dr["EmailAddress"].ToString();
                                // Active and MustChangePassword are unboxed straight to bool, so a
                                // null in either column makes the cast throw.
                                currUser.IsActive = (bool)dr["Active"];
                                currUser.MustChangePassword = (bool)dr["MustChangePassword"];
                                currUser.UserGroup = dr["UserGroupName"].ToString();
                                // The first row's workstation is recorded even when empty, since a
                                // null column reads as an empty string.
                                workstationNames.Add(dr["WorkstationName"].ToString());
                            }
                            else
                            {
                                //The ManagementUser.Name already exists, yet we have another result;
                                //Must be multiple workstations (and we've used the same ManagementUser);
                                //Just record the name of the additional workstation 
                                var curWorkstationName = dr["WorkstationName"].ToString();
                                // Skips a workstation already listed for this user.
                                if (!workstationNames.Contains(curWorkstationName))
                                    workstationNames.Add(dr["WorkstationName"].ToString());
                            }
                        }

                        //Make sure final user gets added;
                        if (currUser != null)
                        {
                            // The loop adds a user only when the next one starts, so the last user
                            // is added here.
                            currUser.WorkstationNames = workstationNames.ToArray();
                            users.Add(currUser);
                        }
                    }
                }
            }
            return users;
        }

        /// <summary>
        /// Returns null when the procedure yields no rows. Otherwise UserName is taken from the
        /// argument rather than the row. Reading stops at the first row whose UserName differs from
        /// the argument, compared case-sensitively.
        /// </summary>
        public static ManagementUser GetUser(string userName)
        {
            const string spName = "pelreto_GetUser";
            ManagementUser user = null;
            using (OleDbConnection conn = new OleDbConnection(DataSources.WeltaZo))
            {
                conn.Open();
                using (OleDbCommand cmd = new OleDbCommand(spName, conn))
                {
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.Parameters.AddWithValue("@UserName", userName);
                    using (OleDbDataReader dr = cmd.ExecuteReader())
                    {
                        List<String> workstationNames = new List<String>();
                        while (dr.Read())
                        {
                            if (user == null)
                            {
                                user = new ManagementUser();
                                user.UserName = userName;
                                user.Password = dr["Password"].ToString();
                                user.FirstName = dr["FirstName"].ToString();
                                user.LastName = dr["LastName"].ToString();
                                user.EmailAddress = dr["EmailAddress"].ToString();
                                user.IsActive = (bool)dr["Active"];
                                user.MustChangePassword = (bool)dr["MustChangePassword"];
                                user.UserGroup = dr["UserGroupName"].ToString();
                                var curWorkstationName = dr["WorkstationName"].ToString();
                                // An empty first workstation is not recorded, so a user without
                                // workstations gets an empty array.
                                if (!string.IsNullOrEmpty(curWorkstationName))
                                    workstationNames.Add(curWorkstationName.ToString());
                            }
                            else
                            {
                                var curUserName = dr["UserName"].ToString();
                                if (curUserName != user.UserName)
                                    break;
                                else
                                {
                                    //The ManagementUser.Name already exists, yet we have another result;
                                    //Must be multiple workstations (and we've used the same ManagementUser);
                                    //Just record the name of the additional workstation 
                                    var curWorkstationName = dr["WorkstationName"].ToString();
                                    // Unlike the first row, later rows are added even when the
                                    // name is empty, unless that name is already listed.
                                    if (!workstationNames.Contains(curWorkstationName))
                                        workstationNames.Add(dr["WorkstationName"].ToString());
                                }
                            }
                        }
                        if (user != null)
                            user.WorkstationNames = workstationNames.ToArray();
                    }
                }
            }
            return user;
        }

        public static void ChangeUserPassword(ManagementUser user, bool storeInHistory)
        {
            const string spName = "pelreto_UserChangePassword";
            using (OleDbConnection conn = new OleDbConnection(DataSources.WeltaZo))
            {
                conn.Open();
                using (OleDbCommand cmd = new OleDbCommand(spName, conn))
                {
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.Parameters.AddWithValue("@UserName", user.UserName);
                    cmd.Parameters.AddWithValue("@Password", user.HashedPassword);
                    cmd.Parameters.AddWithValue("@History", storeInHistory);
                    cmd.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Updates names, email, flags and group for the user identified by UserName, and leaves
        /// the password unchanged. UserName sits at a different position here than in AddUser, and
        /// that position must match the parameter order of pelreto_UserEdit.
        /// </summary>
        public static void UpdateUser(ManagementUser user)
        {
            const string spName = "pelreto_UserEdit";
            using (OleDbConnection conn = new OleDbConnection(DataSources.WeltaZo))
            {
                conn.Open();
                using (OleDbCommand cmd = new OleDbCommand(spName, conn))
                {
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.Parameters.AddWithValue("@FirstName", ToDBNullableValue(user.FirstName));
                    cmd.Parameters.AddWithValue("@LastName", ToDBNullableValue(user.LastName));
                    cmd.Parameters.AddWithValue("@EmailAddress", ToDBNullableValue(user.EmailAddress));
                    cmd.Parameters.AddWithValue("@Active", user.IsActive);
                    cmd.Parameters.AddWithValue("@MustChangePassword", user.MustChangePassword);                    
                    cmd.Parameters.AddWithValue("@UserName", user.UserName);
                    cmd.Parameters.AddWithValue("@UserGroupName", user.UserGroup);
                    cmd.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Returned as object so it can hold either DBNull.Value or the string itself.
        /// </summary>
        public static object ToDBNullableValue(string value)
        {
            if (value == null) return DBNull.Value;
            return value;
        }

        /// <summary>
        /// Removes the user by name; nothing here checks that the user existed.
        /// </summary>
        public static void DeleteUser(string userName)
        {
            const string spName = "pelreto_UserDelete";
            using (OleDbConnection conn = new OleDbConnection(DataSources.WeltaZo))
            {
                conn.Open();
                using (OleDbCommand cmd = new OleDbCommand(spName, conn))
                {
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.Parameters.AddWithValue("@UserName", userName);
                    cmd.ExecuteNonQuery();
                }
            }
        }
    }
}
