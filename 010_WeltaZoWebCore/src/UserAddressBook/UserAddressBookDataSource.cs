/*
 * Reads and writes a per-user shipping address book through OLE DB, using the rstUserAddressBook
 * entry table and the rstUserAddressBookHeader table, whose rows are keyed by UserName. Every
 * method is static, opens its own connection from DataSources.WeltaZo, runs one command or batch,
 * and disposes everything before returning, so calls share no state and no transaction. InitUser
 * writes a header row and GetUABHeaderID reads its UABHeaderID. Insert stores the HeaderID it is
 * given on each entry, and Delete's cleanup joins headers to entries on that column. The readers
 * turn rows into UserAddressBookInfo objects, including a paged variant backed by a stored
 * procedure and a lookup that falls back to rstGlobalAddressBook.
 */
#region


using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using WeltaZo.Integration.Resources;
using WeltaZo.Plugins.Models;
using WeltaZo.Plugins.Models.Common;


#endregion

namespace WeltaZo.Web.Core.UserAddressBook
{
    /// <summary>
    /// Holds no instance state, and the private constructor keeps it from being created, so callers
    /// use the static methods directly.
    /// </summary>
    internal sealed class UserAddressBookDataSource
    {
        // Static Methods
        static UserAddressBookDataSource()
        {
        }

        // Private constructor to prevent instantiation
        private UserAddressBookDataSource()
        {
        }

        #region ADO.NET

        /// <summary>
        /// Adds one entry row from the fields of address, including UserName and HeaderID.
        /// UserAddressBookID is not read back, so a caller that needs the new id has to fetch the
        /// row again, for example with GetDataByLookupID.
        /// </summary>
        public static void Insert(UserAddressBookInfo address)
        {
            // LEFT cuts each value to its column width before storing: a Carrier of ABCD is stored
            // as ABC, and a 40-character city keeps its first 35. NULLIF turns an empty string
            // into NULL for the optional columns. UserName, UABHeaderID, UABLookupID,
            // UABShipToAddress1, UABShipToCity and UABShipToCountry have no NULLIF, so they keep
            // an empty string as empty.
            string strSql = @"
                            INSERT INTO rstUserAddressBook
                            (
	                            UserName,
                                UABHeaderID,
	                            UABLookupID,
	                            UABShipToCustomer,
	                            UABShipToCompany,
	                            UABShipToContact,
	                            UABShipToAddress1,
	                            UABShipToAddress2,
	                            UABShipToAddress3,
	                            UABShipToCity,
	                            UABShipToState,
	                            UABShipToZip,
	                            UABShipToCountry,
	                            UABShipToPhone,
	                            UABShipToReference,
	                            UABFromCompany,
	                            UABFromContact,
	                            UABFromAddress1,
	                            UABFromCity,
	                            UABFromState,
	                            UABFromZip,
	                            UABFromPhone,
	                            UABFromReference,
	                            UABCarrier,
	                            UABService,
	                            UABSiteAccount,
	                            UABPreferenceCode,
                                UABShipToEmail,
                                UABShipToIsResidential
                            )
                            VALUES
                            (
                                LEFT(?,50),
                                LEFT(?,15),
                                LEFT(?,50),
                                NULLIF(LEFT(?,35),''),
                                NULLIF(LEFT(?,35),''),
                                NULLIF(LEFT(?,35),''),
                                LEFT(?,35),
                                NULLIF(LEFT(?,35),''),
                                NULLIF(LEFT(?,35),''),
                                LEFT(?,35),
                                NULLIF(LEFT(?,15),''),
                                NULLIF(LEFT(?,15),''),
                                LEFT(?,100),
                                NULLIF(LEFT(?,20),''),
                                NULLIF(LEFT(?,50),''),
                                NULLIF(LEFT(?,35),''),
                                NULLIF(LEFT(?,35),''),
                                NULLIF(LEFT(?,35),''),
                                NULLIF(LEFT(?,35),''),
                                NULLIF(LEFT(?,10),''),
                                NULLIF(LEFT(?,10),''),
                                NULLIF(LEFT(?,20),''),
                                NULLIF(LEFT(?,50),''),
                                NULLIF(LEFT(?,3),''),
                                NULLIF(LEFT(?,20),''),
                                NULLIF(LEFT(?,50),''),
                                NULLIF(LEFT(?,50),''),
                                NULLIF(LEFT(?,255),''),
                                NULLIF(LEFT(?,1),'')
                            )
                            ";

            // The using block closes the connection even when opening it or running the insert
            // throws.
            using (var conn = new OleDbConnection(DataSources.WeltaZo))
            {
                conn.Open();

                // OLE DB binds ? placeholders by position, not by the names given below. These 29
                // AddWithValue calls must therefore stay in the same order as the column list, and
                // a new column needs its parameter added at the matching spot.
                using (var cmd = new OleDbCommand(strSql, conn))
                {
                    // A null UserName is sent as an empty string, and because that column has no
                    // NULLIF it is stored as empty rather than NULL.
                    cmd.Parameters.AddWithValue("@UserName", address.UserName ?? string.Empty);
                    // HeaderID passes through LEFT(?,15), so at most 15 characters of its value
                    // are stored. Delete later matches this column against the header table.
                    cmd.Parameters.AddWithValue("@UABHeaderID", address.HeaderID);
                    cmd.Parameters.AddWithValue("@UABLookupID", address.LookupID);
                    cmd.Parameters.AddWithValue("@UABShipToCustomer", address.ShipToCustomer);
                    cmd.Parameters.AddWithValue("@UABShipToCompany", address.ShipToCompany);
                    cmd.Parameters.AddWithValue("@UABShipToContact", address.ShipToContact);
                    cmd.Parameters.AddWithValue("@UABShipToAddress1", address.ShipToAddress1);
                    cmd.Parameters.AddWithValue("@UABShipToAddress2", address.ShipToAddress2);
                    cmd.Parameters.AddWithValue("@UABShipToAddress3", address.ShipToAddress3);
                    cmd.Parameters.AddWithValue("@UABShipToCity", address.ShipToCity);
                    cmd.Parameters.AddWithValue("@UABShipToState", address.ShipToState);
                    cmd.Parameters.AddWithValue("@UABShipToZip", address.ShipToZip);
                    cmd.Parameters.AddWithValue("@UABShipToCountry", address.ShipToCountry);
                    cmd.Parameters.AddWithValue("@UABShipToPhone", address.ShipToPhone);
                    cmd.Parameters.AddWithValue("@UABShipToReference", address.ShipToReference);
                    cmd.Parameters.AddWithValue("@UABFromCompany", address.FromCompany);
                    cmd.Parameters.AddWithValue("@UABFromContact", address.FromContact);
                    cmd.Parameters.AddWithValue("@UABFromAddress1", address.FromAddress1);
                    cmd.Parameters.AddWithValue("@UABFromCity", address.FromCity);
                    cmd.Parameters.AddWithValue("@UABFromState", address.FromState);
                    cmd.Parameters.AddWithValue("@UABFromZip", address.FromZip);
                    cmd.Parameters.AddWithValue("@UABFromPhone", address.FromPhone);
                    cmd.Parameters.AddWithValue("@UABFromReference", address.FromReference);
                    cmd.Parameters.AddWithValue("@UABCarrier", address.Carrier);
                    cmd.Parameters.AddWithValue("@UABService", address.Service);
                    cmd.Parameters.AddWithValue("@UABSiteAccount", address.SiteAccount);
                    cmd.Parameters.AddWithValue("@UABPreferenceCode", address.PreferenceCode);
                    cmd.Parameters.AddWithValue("@UABShipToEmail", address.ShipToEmail);
                    // ShipToIsResidential keeps only its first character, so a two-character value
                    // loses its second one, and an empty value becomes NULL.
                    cmd.Parameters.AddWithValue("@UABShipToIsResidential", address.ShipToIsResidential);

                    // The affected row count is ignored. A database error surfaces as an exception
                    // from this call, and nothing has been written by this method before it.
                    cmd.ExecuteNonQuery();
                }
            }
        }

        // MergeById
        //  Updates an rstUserAddressBook row based on the identity field
        public static void MergeById(int id, UserAddressBookInfo address)
        {
            // Unlike UpdateById, this statement leaves UserName, UABHeaderID, UABCarrier,
            // UABService, UABSiteAccount and UABPreferenceCode untouched. Apart from
            // UABShipToIsResidential it neither truncates values nor turns empty strings into
            // NULL. So an empty ShipToAddress2 is stored as an empty string here, but as NULL
            // through Insert or UpdateById.
            string strSql = @"
                            UPDATE rstUserAddressBook SET
	                            UABLookupID = ?,
	                            UABShipToCustomer = ?,
	                            UABShipToCompany = ?,
	                            UABShipToContact = ?,
	                            UABShipToAddress1 = ?,
	                            UABShipToAddress2 = ?,
	                            UABShipToAddress3 = ?,
	                            UABShipToCity = ?,
	                            UABShipToState = ?,
	                            UABShipToZip = ?,
	                            UABShipToCountry = ?,
	                            UABShipToPhone = ?,
	                            UABShipToReference = ?,
	                            UABFromCompany = ?,
	                            UABFromContact = ?,
	                            UABFromAddress1 = ?,
	                            UABFromCity = ?,
	                            UABFromState = ?,
	                            UABFromZip = ?,
	                            UABFromPhone = ?,
	                            UABFromReference = ?,
                                UABShipToEmail = ?,
                                UABShipToIsResidential =  NULLIF(LEFT(?,1),'')
                            WHERE
                                UserAddressBookID = ?
                            ";
            using (var conn = new OleDbConnection(DataSources.WeltaZo))
            {
                conn.Open();

                using (var cmd = new OleDbCommand(strSql, conn))
                {
                    // The 23 SET values are bound by position, so this order must match the SET
                    // list exactly; the names are only labels.
                    cmd.Parameters.AddWithValue("@UABLookupID", address.LookupID);
                    cmd.Parameters.AddWithValue("@UABShipToCustomer", address.ShipToCustomer);
                    cmd.Parameters.AddWithValue("@UABShipToCompany", address.ShipToCompany);
                    cmd.Parameters.AddWithValue("@UABShipToContact", address.ShipToContact);
                    cmd.Parameters.AddWithValue("@UABShipToAddress1", address.ShipToAddress1);
                    cmd.Parameters.AddWithValue("@UABShipToAddress2", address.ShipToAddress2);
                    cmd.Parameters.AddWithValue("@UABShipToAddress3", address.ShipToAddress3);
                    cmd.Parameters.AddWithValue("@UABShipToCity", address.ShipToCity);
                    cmd.Parameters.AddWithValue("@UABShipToState", address.ShipToState);
                    cmd.Parameters.AddWithValue("@UABShipToZip", address.ShipToZip);
                    cmd.Parameters.AddWithValue("@UABShipToCountry", address.ShipToCountry);
                    cmd.Parameters.AddWithValue("@UABShipToPhone", address.ShipToPhone);
                    cmd.Parameters.AddWithValue("@UABShipToReference", address.ShipToReference);
                    cmd.Parameters.AddWithValue("@UABFromCompany", address.FromCompany);
                    cmd.Parameters.AddWithValue("@UABFromContact", address.FromContact);
                    cmd.Parameters.AddWithValue("@UABFromAddress1", address.FromAddress1);
                    cmd.Parameters.AddWithValue("@UABFromCity", address.FromCity);
                    cmd.Parameters.AddWithValue("@UABFromState", address.FromState);
                    cmd.Parameters.AddWithValue("@UABFromZip", address.FromZip);
                    cmd.Parameters.AddWithValue("@UABFromPhone", address.FromPhone);
                    cmd.Parameters.AddWithValue("@UABFromReference", address.FromReference);
                    cmd.Parameters.AddWithValue("@UABShipToEmail", address.ShipToEmail);
                    cmd.Parameters.AddWithValue("@UABShipToIsResidential", address.ShipToIsResidential);
                    // The id is added last because the WHERE placeholder comes after every SET
                    // placeholder. An id that matches no row updates nothing and raises no error.
                    cmd.Parameters.AddWithValue("@UserAddressBookID", id);

                    cmd.ExecuteNonQuery();
                }
            }
        }

        // UpdateById
        //  Updates all fields of the rstUserAddressBook row with the given identity
        //  by the passed in function arguments.
        public static void UpdateById(int id, UserAddressBookInfo address)
        {
            // Rewrites every data column of the entry, including UserName, UABCarrier, UABService,
            // UABSiteAccount and UABPreferenceCode, which MergeById skips. UABHeaderID is never
            // changed, so the row stays linked to its original header. Widths and NULLIF rules
            // match Insert: an empty ShipToState becomes NULL, and a 300-character email keeps
            // 255.
            string strSql = @"
                            UPDATE rstUserAddressBook SET
	                            UserName = LEFT(?,50),
                                UABLookupID = LEFT(?,50),
                                UABShipToCustomer = NULLIF(LEFT(?,35),''),
                                UABShipToCompany = NULLIF(LEFT(?,35),''),
                                UABShipToContact = NULLIF(LEFT(?,35),''),
                                UABShipToAddress1 = LEFT(?,35),
                                UABShipToAddress2 = NULLIF(LEFT(?,35),''),
                                UABShipToAddress3 = NULLIF(LEFT(?,35),''),
                                UABShipToCity = LEFT(?,35),
                                UABShipToState = NULLIF(LEFT(?,15),''),
                                UABShipToZip = NULLIF(LEFT(?,15),''),
                                UABShipToCountry = LEFT(?,100),
                                UABShipToPhone = NULLIF(LEFT(?,20),''),
                                UABShipToReference = NULLIF(LEFT(?,50),''),
                                UABFromCompany = NULLIF(LEFT(?,35),''),
                                UABFromContact = NULLIF(LEFT(?,35),''),
                                UABFromAddress1 = NULLIF(LEFT(?,35),''),
                                UABFromCity = NULLIF(LEFT(?,35),''),
                                UABFromState = NULLIF(LEFT(?,10),''),
                                UABFromZip = NULLIF(LEFT(?,10),''),
                                UABFromPhone = NULLIF(LEFT(?,20),''),
                                UABFromReference = NULLIF(LEFT(?,50),''),
                                UABCarrier = NULLIF(LEFT(?,3),''),
                                UABService = NULLIF(LEFT(?,20),''),
                                UABSiteAccount = NULLIF(LEFT(?,50),''),
                                UABPreferenceCode = NULLIF(LEFT(?,50),''),
                                UABShipToEmail = NULLIF(LEFT(?,255),''),
                                UABShipToIsResidential =  NULLIF(LEFT(?,1),'')
                            WHERE
                                UserAddressBookID = ?
                            ";

            using (var conn = new OleDbConnection(DataSources.WeltaZo))
            {
                conn.Open();

                using (var cmd = new OleDbCommand(strSql, conn))
                {
                    // A null UserName becomes an empty string, so the stored owner becomes empty
                    // and GetDataByUserName no longer finds the row under its old name. The
                    // remaining 27 values follow the SET order by position.
                    cmd.Parameters.AddWithValue("@UserName", address.UserName ?? string.Empty);
                    cmd.Parameters.AddWithValue("@UABLookupID", address.LookupID);
                    cmd.Parameters.AddWithValue("@UABShipToCustomer", address.ShipToCustomer);
                    cmd.Parameters.AddWithValue("@UABShipToCompany", address.ShipToCompany);
                    cmd.Parameters.AddWithValue("@UABShipToContact", address.ShipToContact);
                    cmd.Parameters.AddWithValue("@UABShipToAddress1", address.ShipToAddress1);
                    cmd.Parameters.AddWithValue("@UABShipToAddress2", address.ShipToAddress2);
                    cmd.Parameters.AddWithValue("@UABShipToAddress3", address.ShipToAddress3);
                    cmd.Parameters.AddWithValue("@UABShipToCity", address.ShipToCity);
                    cmd.Parameters.AddWithValue("@UABShipToState", address.ShipToState);
                    cmd.Parameters.AddWithValue("@UABShipToZip", address.ShipToZip);
                    cmd.Parameters.AddWithValue("@UABShipToCountry", address.ShipToCountry);
                    cmd.Parameters.AddWithValue("@UABShipToPhone", address.ShipToPhone);
                    cmd.Parameters.AddWithValue("@UABShipToReference", address.ShipToReference);
                    cmd.Parameters.AddWithValue("@UABFromCompany", address.FromCompany);
                    cmd.Parameters.AddWithValue("@UABFromContact", address.FromContact);
                    cmd.Parameters.AddWithValue("@UABFromAddress1", address.FromAddress1);
                    cmd.Parameters.AddWithValue("@UABFromCity", address.FromCity);
                    cmd.Parameters.AddWithValue("@UABFromState", address.FromState);
                    cmd.Parameters.AddWithValue("@UABFromZip", address.FromZip);
                    cmd.Parameters.AddWithValue("@UABFromPhone", address.FromPhone);
                    cmd.Parameters.AddWithValue("@UABFromReference", address.FromReference);
                    cmd.Parameters.AddWithValue("@UABCarrier", address.Carrier);
                    cmd.Parameters.AddWithValue("@UABService", address.Service);
                    cmd.Parameters.AddWithValue("@UABSiteAccount", address.SiteAccount);
                    cmd.Parameters.AddWithValue("@UABPreferenceCode", address.PreferenceCode);
                    cmd.Parameters.AddWithValue("@UABShipToEmail", address.ShipToEmail);
                    cmd.Parameters.AddWithValue("@UABShipToIsResidential", address.ShipToIsResidential);
                    // The id fills the trailing WHERE placeholder and must stay the last
                    // parameter.
                    cmd.Parameters.AddWithValue("@UserAddressBookID", id);

                    cmd.ExecuteNonQuery();
                }
            }
        }

        // Delete
        //  removes a row from the rstUserAddressBook by id
        public static void Delete(int userAddressBookID, string userName, out string hasUAB)
        {
            // The batch first deletes the entry. It then checks whether a header with this
            // UserName still shares its UABHeaderID with any entry row. If none does, every header
            // row for that name is deleted and the batch selects 0; otherwise it selects 1. For
            // example, removing the last of a user's entries drops the header and yields 0, while
            // removing one of three yields 1.
            string strSql = @"
                        DELETE FROM rstUserAddressBook WHERE UserAddressBookID = ?;
                        if not exists(select 1 from rstUserAddressBookHeader t1 inner join rstUserAddressBook t2 on t1.UABHeaderID = t2.UABHeaderID and t1.UserName = ?) begin 
                            delete from rstUserAddressBookHeader where UserName = ?;
                            select 0 as HasUAB 
                        end else begin 
                            select 1 as HasUAB
                        end
                        ";

            using (var conn = new OleDbConnection(DataSources.WeltaZo))
            {
                conn.Open();

                using (var cmd = new OleDbCommand(strSql, conn))
                {
                    // The three parameters fill the three ? marks in order: the entry id, then the
                    // name for the join test, then the same name for the header delete. The name
                    // is added twice because a positional marker cannot be reused.
                    cmd.Parameters.AddWithValue("@UserAddressBookID", userAddressBookID);
                    cmd.Parameters.AddWithValue("@HeaderUserName", userName);
                    cmd.Parameters.AddWithValue("@UserName", userName);

                    // hasUAB receives the string form of ExecuteScalar's value. The batch's two
                    // SELECT branches produce 0 when the header was removed and 1 when entries
                    // remain.
                    hasUAB = cmd.ExecuteScalar().ToString();
                }
            }
        }

        // GetDataByUserName 
        //  Gets all the addressbook rows by userName
        public static IEnumerable<UserAddressBookInfo> GetDataByUserName(string userName)
        {
            // Matches UserName exactly and sorts by UABLookupID. An unknown name yields an empty
            // list, not null.
            string strSql = @"SELECT * FROM rstUserAddressBook WHERE UserName = ? ORDER BY UABLookupID";

            using (var conn = new OleDbConnection(DataSources.WeltaZo))
            {
                conn.Open();

                using (var cmd = new OleDbCommand(strSql, conn))
                {
                    // A null name is sent as an empty string. It then matches only entries whose
                    // UserName was stored empty, such as those inserted with a null UserName.
                    cmd.Parameters.AddWithValue("@UserName", userName ?? string.Empty);

                    using (OleDbDataReader reader = cmd.ExecuteReader())
                    {
                        var result = new List<UserAddressBookInfo>();

                        while (reader.Read())
                        {
                            // Columns are read by name, and a NULL column comes back as an empty
                            // string because DBNull's ToString is empty, so callers cannot tell
                            // NULL from a stored empty value. GetDataByUserNameFiltered and
                            // GetDataByID repeat this mapping, so a new column must be added in
                            // each of them.
                            var addressBook = new UserAddressBookInfo
                            {
                                UserAddressBookID = Convert.ToInt32(reader["UserAddressBookID"]),
                                UserName = reader["UserName"].ToString(),
                                LookupID = reader["UABLookupID"].ToString(),
                                ShipToCustomer = reader["UABShipToCustomer"].ToString(),
                                ShipToCompany = reader["UABShipToCompany"].ToString(),
                                ShipToContact = reader["UABShipToContact"].ToString(),
                                ShipToAddress1 = reader["UABShipToAddress1"].ToString(),
                                ShipToAddress2 = reader["UABShipToAddress2"].ToString(),
                                ShipToAddress3 = reader["UABShipToAddress3"].ToString(),
                                ShipToCity = reader["UABShipToCity"].ToString(),
                                ShipToState = reader["UABShipToState"].ToString(),
                                ShipToZip = reader["UABShipToZip"].ToString(),
                                ShipToCountry = reader["UABShipToCountry"].ToString(),
                                ShipToPhone = reader["UABShipToPhone"].ToString(),
                                ShipToReference = reader["UABShipToReference"].ToString(),
                                FromCompany = reader["UABFromCompany"].ToString(),
                                FromContact = reader["UABFromContact"].ToString(),
                                FromAddress1 = reader["UABFromAddress1"].ToString(),
                                FromCity = reader["UABFromCity"].ToString(),
                                FromState = reader["UABFromState"].ToString(),
                                FromZip = reader["UABFromZip"].ToString(),
                                FromPhone = reader["UABFromPhone"].ToString(),
                                FromReference = reader["UABFromReference"].ToString(),
                                Carrier = reader["UABCarrier"].ToString(),
                                Service = reader["UABService"].ToString(),
                                SiteAccount = reader["UABSiteAccount"].ToString(),
                                PreferenceCode = reader["UABPreferenceCode"].ToString(),
                                ShipToEmail = reader["UABShipToEmail"].ToString(),
                                ShipToIsResidential = reader["UABShipToIsResidential"].ToString()
                            };

                            result.Add(addressBook);
                        }

                        // The whole list is built before returning, so the reader and connection
                        // are already closed when the caller enumerates it.
                        return result;
                    }
                }
            }
        }

        /// <summary>
        /// Loads a filtered set of a user's entries into the caller's DataTable instead of building
        /// objects. Fill adds the rows to the table as passed in, so a caller reusing a table must
        /// clear it first to avoid mixing in older rows.
        /// </summary>
        public static void FillDataByUserNameFiltered(DataTable results, string userName, string filterText,
            int currentPage, int
                endPage)
        {
            // The command text is the name of a stored procedure, run with the same four arguments
            // that GetDataByUserNameFiltered passes.
            string strSql = @"pelreto_FilterUserAddressBook";

            using (var conn = new OleDbConnection(DataSources.WeltaZo))
            {
                conn.Open();

                using (var adapter = new OleDbDataAdapter(strSql, conn))
                {
                    // With StoredProcedure the provider calls the procedure by name, and its
                    // parameters are bound by position in the order they are added below.
                    adapter.SelectCommand.CommandType = CommandType.StoredProcedure;

                    // A null user name becomes empty, and filterText is passed unchanged.
                    // currentPage and endPage go to @pageBegin and @pageEnd, whose meaning is
                    // decided by the procedure.
                    adapter.SelectCommand.Parameters.AddWithValue("@userName", userName ?? string.Empty);
                    adapter.SelectCommand.Parameters.AddWithValue("@criteria", filterText);
                    adapter.SelectCommand.Parameters.AddWithValue("@pageBegin", currentPage);
                    adapter.SelectCommand.Parameters.AddWithValue("@pageEnd", endPage);

                    // Fill runs on the connection that is already open and leaves it open, so the
                    // outer using block closes it.
                    adapter.Fill(results);
                }
            }
        }

        /// <summary>
        /// Runs the same filter procedure but reads two result sets in order: first the entry rows,
        /// then a single row whose first column is stored as TotalRecords. Both are returned
        /// together in one UserAddressBookPagedData.
        /// </summary>
        public static UserAddressBookPagedData GetDataByUserNameFiltered(string userName, string filterText,
           int currentPage, int
               endPage)
        {
            string strSql = @"pelreto_FilterUserAddressBook";

            using (var conn = new OleDbConnection(DataSources.WeltaZo))
            {
                conn.Open();

                using (var cmd = new OleDbCommand(strSql, conn))
                {
                    cmd.CommandType = CommandType.StoredProcedure;

                    cmd.Parameters.AddWithValue("@userName", userName ?? string.Empty);
                    cmd.Parameters.AddWithValue("@criteria", filterText);
                    cmd.Parameters.AddWithValue("@pageBegin", currentPage);
                    cmd.Parameters.AddWithValue("@pageEnd", endPage);

                    // A data reader moves forward only, so every entry row must be read before
                    // NextResult can reach the count.
                    using (var reader = cmd.ExecuteReader())
                    {
                        var result = new UserAddressBookPagedData();
                        var data = new List<UserAddressBookInfo>();

                        while (reader.Read())
                        {
                            // Same column mapping as GetDataByUserName: NULL columns become empty
                            // strings, and the id goes through Convert.ToInt32.
                            var addressBook = new UserAddressBookInfo
                            {
                                UserAddressBookID = Convert.ToInt32(reader["UserAddressBookID"]),
                                UserName = reader["UserName"].ToString(),
                                LookupID = reader["UABLookupID"].ToString(),
                                ShipToCustomer = reader["UABShipToCustomer"].ToString(),
                                ShipToCompany = reader["UABShipToCompany"].ToString(),
                                ShipToContact = reader["UABShipToContact"].ToString(),
                                ShipToAddress1 = reader["UABShipToAddress1"].ToString(),
                                ShipToAddress2 = reader["UABShipToAddress2"].ToString(),
                                ShipToAddress3 = reader["UABShipToAddress3"].ToString(),
                                ShipToCity = reader["UABShipToCity"].ToString(),
                                ShipToState = reader["UABShipToState"].ToString(),
                                ShipToZip = reader["UABShipToZip"].ToString(),
                                ShipToCountry = reader["UABShipToCountry"].ToString(),
                                ShipToPhone = reader["UABShipToPhone"].ToString(),
                                ShipToReference = reader["UABShipToReference"].ToString(),
                                FromCompany = reader["UABFromCompany"].ToString(),
                                FromContact = reader["UABFromContact"].ToString(),
                                FromAddress1 = reader["UABFromAddress1"].ToString(),
                                FromCity = reader["UABFromCity"].ToString(),
                                FromState = reader["UABFromState"].ToString(),
                                FromZip = reader["UABFromZip"].ToString(),
                                FromPhone = reader["UABFromPhone"].ToString(),
                                FromReference = reader["UABFromReference"].ToString(),
                                Carrier = reader["UABCarrier"].ToString(),
                                Service = reader["UABService"].ToString(),
                                SiteAccount = reader["UABSiteAccount"].ToString(),
                                PreferenceCode = reader["UABPreferenceCode"].ToString(),
                                ShipToEmail = reader["UABShipToEmail"].ToString(),
                                ShipToIsResidential = reader["UABShipToIsResidential"].ToString()
                            };

                            data.Add(addressBook);
                        }

                        // NextResult moves to the procedure's second result set, and Read
                        // positions on its first row. Neither return value is checked, so the
                        // procedure must emit that second set with at least one row before
                        // reader[0] is read.
                        reader.NextResult();
                        reader.Read();
                        result.data = data;
                        // The cast unboxes the first column directly, so the value there must be
                        // an Int32. For example, a total of 125 with 25 rows in this page gives
                        // data.Count 25 and TotalRecords 125.
                        result.TotalRecords = (int)reader[0];

                        return result;
                    }
                }
            }
        }

        /// <summary>
        /// Counts header rows for the name in rstUserAddressBookHeader, not entries. It therefore
        /// returns true whenever a header exists, such as one written by InitUser, even when the
        /// user has no entries.
        /// </summary>
        public static bool HasAddresses(string userName)
        {
            string strSql = @"Select count(1)
                            From rstUserAddressBookHeader
                            Where UserName = ?
                            ";

            using (var conn = new OleDbConnection(DataSources.WeltaZo))
            {
                conn.Open();

                using (var cmd = new OleDbCommand(strSql, conn))
                {
                    cmd.Parameters.AddWithValue("@userName", userName);

                    var result = cmd.ExecuteScalar();

                    // COUNT without GROUP BY returns one row. The null and DBNull checks still map
                    // a missing value to false, and the cast needs the count returned as an Int32.
                    if (result != null && result != DBNull.Value)
                    {
                        return ((int)result) > 0;
                    }

                    return false;
                }
            }
        }

        /// <summary>
        /// Returns the user's UABHeaderID as text, or "0" when no usable value is found.
        /// </summary>
        public static string GetUABHeaderID(string userName)
        {
            string strSql = @"
                            select 
                                UABHeaderID 
                            from 
                                rstUserAddressBookHeader
                            where 
                                UserName = ?
                            ";

            using (var conn = new OleDbConnection(DataSources.WeltaZo))
            {
                conn.Open();

                using (var cmd = new OleDbCommand(strSql, conn))
                {
                    // The label reads @SiteName, but only position matters: it fills the single
                    // UserName placeholder, and a null name is sent as empty.
                    cmd.Parameters.AddWithValue("@SiteName", userName ?? string.Empty);

                    var obj = cmd.ExecuteScalar();

                    // No row (null), a NULL column and an empty string all fall through to "0".
                    // When several headers share the name, ExecuteScalar takes the first row
                    // returned, and the query sets no order.
                    if (obj != null && obj != DBNull.Value && obj.ToString().Length > 0)
                    {
                        return obj.ToString();
                    }

                    return "0";

                }
            }
        }

        /// <summary>
        /// Finds an entry by lookup id, preferring the user's own book and falling back to a row in
        /// rstGlobalAddressBook. Returns null when neither table has a match.
        /// </summary>
        public static UserAddressBookInfo GetDataByLookupID(string userName, string lookupId)
        {
            // Both SELECTs run in one batch, so one round trip returns both candidates. The global
            // query accepts rows whose SiteName is NULL, empty or only spaces: trimming a blank
            // name leaves an empty string, which NULLIF turns into NULL. A SiteName of three
            // spaces therefore qualifies, and one of A does not.
            string strSql = @"
                            SELECT TOP(1) * FROM rstUserAddressBook WHERE UserName = ? AND UABLookupID = ?
                            SELECT TOP(1) * FROM rstGlobalAddressBook WHERE NullIf(LTRIM(RTRIM(SiteName)),'') IS NULL AND GABLookupID = ?
                            ";

            using (var conn = new OleDbConnection(DataSources.WeltaZo))
            {
                conn.Open();

                using (var cmd = new OleDbCommand(strSql, conn))
                {
                    // A null user name is sent as empty, so the first query can then match only
                    // entries stored with an empty UserName.
                    cmd.Parameters.AddWithValue("@UserName", userName ?? string.Empty);
                    cmd.Parameters.AddWithValue("@UABLookupID", lookupId);
                    // lookupId is added twice because each ? is a separate positional slot. The
                    // second copy feeds the GABLookupID test in the global query.
                    cmd.Parameters.AddWithValue("@UABLookupID2", lookupId);

                    using (var adapter = new OleDbDataAdapter(cmd))
                    {
                        using (var dataSet = new DataSet())
                        {
                            // Filling a DataSet creates one table per result set. Tables[0] holds
                            // the user match and Tables[1] the global match, each with at most one
                            // row because of TOP(1).
                            adapter.Fill(dataSet);

                            var address = new UserAddressBookInfo();
                            DataTable userAddresses = dataSet.Tables[0];
                            DataTable globalAddresses = dataSet.Tables[1];

                            // A user entry wins whenever one exists, and the global table is
                            // consulted only when the first table has no row.
                            if (userAddresses != null && userAddresses.Rows.Count > 0)
                            {
                                address.UserAddressBookID = Convert.ToInt32(userAddresses.Rows[0]["UserAddressBookID"]);
                                address.UserName = userAddresses.Rows[0]["UserName"].ToString();
                                address.LookupID = userAddresses.Rows[0]["UABLookupID"].ToString();
                                address.ShipToCustomer = userAddresses.Rows[0]["UABShipToCustomer"].ToString();
                                address.ShipToCompany = userAddresses.Rows[0]["UABShipToCompany"].ToString();
                                address.ShipToContact = userAddresses.Rows[0]["UABShipToContact"].ToString();
                                address.ShipToAddress1 = userAddresses.Rows[0]["UABShipToAddress1"].ToString();
                                address.ShipToAddress2 = userAddresses.Rows[0]["UABShipToAddress2"].ToString();
                                address.ShipToAddress3 = userAddresses.Rows[0]["UABShipToAddress3"].ToString();
                                address.ShipToCity = userAddresses.Rows[0]["UABShipToCity"].ToString();
                                address.ShipToState = userAddresses.Rows[0]["UABShipToState"].ToString();
                                address.ShipToZip = userAddresses.Rows[0]["UABShipToZip"].ToString();
                                address.ShipToCountry = userAddresses.Rows[0]["UABShipToCountry"].ToString();
                                address.ShipToPhone = userAddresses.Rows[0]["UABShipToPhone"].ToString();
                                address.ShipToReference = userAddresses.Rows[0]["UABShipToReference"].ToString();
                                address.FromCompany = userAddresses.Rows[0]["UABFromCompany"].ToString();
                                address.FromContact = userAddresses.Rows[0]["UABFromContact"].ToString();
                                address.FromAddress1 = userAddresses.Rows[0]["UABFromAddress1"].ToString();
                                address.FromCity = userAddresses.Rows[0]["UABFromCity"].ToString();
                                address.FromState = userAddresses.Rows[0]["UABFromState"].ToString();
                                address.FromZip = userAddresses.Rows[0]["UABFromZip"].ToString();
                                address.FromPhone = userAddresses.Rows[0]["UABFromPhone"].ToString();
                                address.FromReference = userAddresses.Rows[0]["UABFromReference"].ToString();
                                address.Carrier = userAddresses.Rows[0]["UABCarrier"].ToString();
                                address.Service = userAddresses.Rows[0]["UABService"].ToString();
                                address.SiteAccount = userAddresses.Rows[0]["UABSiteAccount"].ToString();
                                address.PreferenceCode = userAddresses.Rows[0]["UABPreferenceCode"].ToString();
                                address.ShipToEmail = userAddresses.Rows[0]["UABShipToEmail"].ToString();
                                address.ShipToIsResidential = userAddresses.Rows[0]["UABShipToIsResidential"].ToString();
                                return address;
                            }

                            // The global row is read through the same column names used for user
                            // entries, so the returned object has the same shape whichever table
                            // supplied it.
                            if (globalAddresses != null && globalAddresses.Rows.Count > 0)
                            {
                                address.UserAddressBookID = Convert.ToInt32(globalAddresses.Rows[0]["UserAddressBookID"]);
                                address.UserName = globalAddresses.Rows[0]["UserName"].ToString();
                                address.LookupID = globalAddresses.Rows[0]["UABLookupID"].ToString();
                                address.ShipToCustomer = globalAddresses.Rows[0]["UABShipToCustomer"].ToString();
                                address.ShipToCompany = globalAddresses.Rows[0]["UABShipToCompany"].ToString();
                                address.ShipToContact = globalAddresses.Rows[0]["UABShipToContact"].ToString();
                                address.ShipToAddress1 = globalAddresses.Rows[0]["UABShipToAddress1"].ToString();
                                address.ShipToAddress2 = globalAddresses.Rows[0]["UABShipToAddress2"].ToString();
                                address.ShipToAddress3 = globalAddresses.Rows[0]["UABShipToAddress3"].ToString();
                                address.ShipToCity = globalAddresses.Rows[0]["UABShipToCity"].ToString();
                                address.ShipToState = globalAddresses.Rows[0]["UABShipToState"].ToString();
                                address.ShipToZip = globalAddresses.Rows[0]["UABShipToZip"].ToString();
                                address.ShipToCountry = globalAddresses.Rows[0]["UABShipToCountry"].ToString();
                                address.ShipToPhone = globalAddresses.Rows[0]["UABShipToPhone"].ToString();
                                address.ShipToReference = globalAddresses.Rows[0]["UABShipToReference"].ToString();
                                address.FromCompany = globalAddresses.Rows[0]["UABFromCompany"].ToString();
                                address.FromContact = globalAddresses.Rows[0]["UABFromContact"].ToString();
                                address.FromAddress1 = globalAddresses.Rows[0]["UABFromAddress1"].ToString();
                                address.FromCity = globalAddresses.Rows[0]["UABFromCity"].ToString();
                                address.FromState = globalAddresses.Rows[0]["UABFromState"].ToString();
                                address.FromZip = globalAddresses.Rows[0]["UABFromZip"].ToString();
                                address.FromPhone = globalAddresses.Rows[0]["UABFromPhone"].ToString();
                                address.FromReference = globalAddresses.Rows[0]["UABFromReference"].ToString();
                                address.Carrier = globalAddresses.Rows[0]["UABCarrier"].ToString();
                                address.Service = globalAddresses.Rows[0]["UABService"].ToString();
                                address.SiteAccount = globalAddresses.Rows[0]["UABSiteAccount"].ToString();
                                address.PreferenceCode = globalAddresses.Rows[0]["UABPreferenceCode"].ToString();
                                address.ShipToEmail = globalAddresses.Rows[0]["UABShipToEmail"].ToString();
                                address.ShipToIsResidential = globalAddresses.Rows[0]["UABShipToIsResidential"].ToString();
                                return address;
                            }
                        }
                        // Reached only when both queries returned no row.
                        return null;
                    }
                }
            }
        }

        /// <summary>
        /// Fetches one entry by its identity value, or null when no row has that id. Unlike
        /// GetDataByLookupID, it ignores the user name and never looks at the global book.
        /// </summary>
        public static UserAddressBookInfo GetDataByID(int id)
        {
            string strSql = @"SELECT TOP(1) * FROM rstUserAddressBook WHERE UserAddressBookID = ?";

            using (var conn = new OleDbConnection(DataSources.WeltaZo))
            {
                conn.Open();

                using (var cmd = new OleDbCommand(strSql, conn))
                {
                    // The label lacks an @, which does not matter because the single ? is bound by
                    // position.
                    cmd.Parameters.AddWithValue("UserAddressBookID", id);

                    using (OleDbDataReader reader = cmd.ExecuteReader())
                    {
                        // An unknown id is signalled by returning null rather than by throwing.
                        if (!reader.Read())
                            return null;

                        return new UserAddressBookInfo
                        {
                            UserAddressBookID = Convert.ToInt32(reader["UserAddressBookID"]),
                            UserName = reader["UserName"].ToString(),
                            LookupID = reader["UABLookupID"].ToString(),
                            ShipToCustomer = reader["UABShipToCustomer"].ToString(),
                            ShipToCompany = reader["UABShipToCompany"].ToString(),
                            ShipToContact = reader["UABShipToContact"].ToString(),
                            ShipToAddress1 = reader["UABShipToAddress1"].ToString(),
                            ShipToAddress2 = reader["UABShipToAddress2"].ToString(),
                            ShipToAddress3 = reader["UABShipToAddress3"].ToString(),
                            ShipToCity = reader["UABShipToCity"].ToString(),
                            ShipToState = reader["UABShipToState"].ToString(),
                            ShipToZip = reader["UABShipToZip"].ToString(),
                            ShipToCountry = reader["UABShipToCountry"].ToString(),
                            ShipToPhone = reader["UABShipToPhone"].ToString(),
                            ShipToReference = reader["UABShipToReference"].ToString(),
                            FromCompany = reader["UABFromCompany"].ToString(),
                            FromContact = reader["UABFromContact"].ToString(),
                            FromAddress1 = reader["UABFromAddress1"].ToString(),
                            FromCity = reader["UABFromCity"].ToString(),
                            FromState = reader["UABFromState"].ToString(),
                            FromZip = reader["UABFromZip"].ToString(),
                            FromPhone = reader["UABFromPhone"].ToString(),
                            FromReference = reader["UABFromReference"].ToString(),
                            Carrier = reader["UABCarrier"].ToString(),
                            Service = reader["UABService"].ToString(),
                            SiteAccount = reader["UABSiteAccount"].ToString(),
                            PreferenceCode = reader["UABPreferenceCode"].ToString(),
                            ShipToEmail = reader["UABShipToEmail"].ToString(),
                            ShipToIsResidential = reader["UABShipToIsResidential"].ToString()
                        };
                    }
                }
            }
        }

        /// <summary>
        /// Creates a header row for userName. Nothing here checks for an existing header, so a
        /// second call for the same name attempts a second insert.
        /// </summary>
        public static void InitUser(string userName, int mode)
        {
            // UserName is cut to 50 characters, the same width used for entries. mode is bound as
            // an integer, and LEFT(?,2) keeps the first two characters of its text form, so 3
            // stays 3 and 123 becomes 12.
            string strSql = @"
                            INSERT INTO rstUserAddressBookHeader
                            (
	                            UserName,
                                Mode
                            )
                            VALUES
                            (
                                LEFT(?,50),
                                LEFT(?,2)
                            )
                            ";

            using (var conn = new OleDbConnection(DataSources.WeltaZo))
            {
                conn.Open();

                using (var cmd = new OleDbCommand(strSql, conn))
                {
                    cmd.Parameters.AddWithValue("@UserName", userName);
                    cmd.Parameters.AddWithValue("@Mode", mode);

                    cmd.ExecuteNonQuery();
                }
            }
        }
        #endregion
        
    }
}
