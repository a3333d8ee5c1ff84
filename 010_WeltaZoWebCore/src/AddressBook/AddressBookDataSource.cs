/*
 * Stores and reads shipping address-book rows in the rstGlobalAddressBook table over OLE DB. Every
 * method opens its own connection from the same connection string, runs one statement, batch or
 * stored procedure, and disposes everything before returning, so no state is kept between calls.
 * Writes bind AddressBookInfo properties to positional `?` markers, so the order of the
 * AddWithValue calls must match the order of the markers in the SQL text. Reads turn each row back
 * into an AddressBookInfo, and database NULLs come back as empty strings. A row whose SiteName is
 * NULL or blank acts as a shared entry: site-name lookups include it, and lookup-ID searches fall
 * back to it.
 */
using System;
using System.Data.OleDb;
using System.Collections.Generic;
using System.Data;

namespace WeltaZo.Web.Core.AddressBook
{
    /// <summary>
    /// Static-only data-access class. Callers use it through its static methods, and each method is
    /// self-contained, so calls can run in any order.
    /// </summary>
    internal sealed class AddressBookDataSource
    {
        // Static constructor tells C# compiler not to mark type as beforefieldinit
        static AddressBookDataSource() { }
        /// <summary>
        /// The private constructor stops instances from being created, because every member is
        /// static.
        /// </summary>
        private AddressBookDataSource() { }

        /// <summary>
        /// Inserts the specified address.
        /// </summary>
        public static void Insert(AddressBookInfo address)
        {
            // Each value is cut to its column width with LEFT before insertion, and most are
            // wrapped in NULLIF, so an empty string is stored as NULL. For example, a ShipToState
            // of "" becomes NULL, and a 20-character ShipToZip keeps only its first 15 characters.
            // SiteName, GABLookupID, GABShipToAddress1, GABShipToCity and GABShipToCountry have no
            // NULLIF, so an empty value for any of them is stored as an empty string rather than
            // NULL.
            string sqlInsert = @"
                            INSERT INTO rstGlobalAddressBook
                            (
	                            SiteName,
	                            GABLookupID,
	                            GABShipToCustomer,
	                            GABShipToCompany,
	                            GABShipToContact,
	                            GABShipToAddress1,
	                            GABShipToAddress2,
	                            GABShipToAddress3,
	                            GABShipToCity,
	                            GABShipToState,
	                            GABShipToZip,
	                            GABShipToCountry,
	                            GABShipToPhone,
	                            GABShipToReference,
	                            GABFromCompany,
	                            GABFromContact,
	                            GABFromAddress1,
	                            GABFromCity,
	                            GABFromState,
	                            GABFromZip,
	                            GABFromPhone,
	                            GABFromReference,
	                            GABCarrier,
	                            GABService,
	                            GABSiteAccount,
	                            GABPreferenceCode,
                                GABShipToEmail,
                                GABShipToIsResidential
                            )
                            VALUES
                            (
                                LEFT(?,50),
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

            // A fresh connection is created and opened for this one insert. The using block closes
            // it even when the command throws.
            using (OleDbConnection connection = new OleDbConnection(Integration.Resources.DataSources.WeltaZo))
            {
                connection.Open();

                // OLE DB binds `?` markers by position, not by name. The names passed to
                // AddWithValue below are only labels, and the calls must keep the same order as
                // the column list above.
                using (OleDbCommand cmd = new OleDbCommand(sqlInsert, connection))
                {
                    // A null SiteName is replaced by an empty string. Because SiteName has no
                    // NULLIF, it is stored as '' rather than NULL, and the read queries treat such
                    // a blank-site row as shared by every site.
                    cmd.Parameters.AddWithValue("@SiteName", address.SiteName ?? string.Empty);
                    // The lookup ID is passed as is. Its column is truncated to 50 characters but
                    // not converted to NULL, so an empty ID stays empty.
                    cmd.Parameters.AddWithValue("@GABLookupID", address.LookupID);
                    cmd.Parameters.AddWithValue("@GABShipToCustomer", address.ShipToCustomer);
                    cmd.Parameters.AddWithValue("@GABShipToCompany", address.ShipToCompany);
                    cmd.Parameters.AddWithValue("@GABShipToContact", address.ShipToContact);
                    // ShipToAddress1 and ShipToCity are bound like the others, but their SQL has
                    // no NULLIF. An empty string therefore stays an empty string in these two
                    // columns.
                    cmd.Parameters.AddWithValue("@GABShipToAddress1", address.ShipToAddress1);
                    cmd.Parameters.AddWithValue("@GABShipToAddress2", address.ShipToAddress2);
                    cmd.Parameters.AddWithValue("@GABShipToAddress3", address.ShipToAddress3);
                    cmd.Parameters.AddWithValue("@GABShipToCity", address.ShipToCity);
                    cmd.Parameters.AddWithValue("@GABShipToState", address.ShipToState);
                    cmd.Parameters.AddWithValue("@GABShipToZip", address.ShipToZip);
                    cmd.Parameters.AddWithValue("@GABShipToCountry", address.ShipToCountry);
                    cmd.Parameters.AddWithValue("@GABShipToPhone", address.ShipToPhone);
                    cmd.Parameters.AddWithValue("@GABShipToReference", address.ShipToReference);
                    cmd.Parameters.AddWithValue("@GABFromCompany", address.FromCompany);
                    cmd.Parameters.AddWithValue("@GABFromContact", address.FromContact);
                    cmd.Parameters.AddWithValue("@GABFromAddress1", address.FromAddress1);
                    cmd.Parameters.AddWithValue("@GABFromCity", address.FromCity);
                    cmd.Parameters.AddWithValue("@GABFromState", address.FromState);
                    cmd.Parameters.AddWithValue("@GABFromZip", address.FromZip);
                    cmd.Parameters.AddWithValue("@GABFromPhone", address.FromPhone);
                    cmd.Parameters.AddWithValue("@GABFromReference", address.FromReference);
                    // Carrier is cut to 3 characters by the SQL. For example, "ABCD" would be
                    // stored as "ABC", and an empty value becomes NULL.
                    cmd.Parameters.AddWithValue("@GABCarrier", address.Carrier);
                    cmd.Parameters.AddWithValue("@GABService", address.Service);
                    cmd.Parameters.AddWithValue("@GABSiteAccount", address.SiteAccount);
                    cmd.Parameters.AddWithValue("@GABPreferenceCode", address.PreferenceCode);
                    // The email column allows up to 255 characters, the widest limit applied in
                    // the insert.
                    cmd.Parameters.AddWithValue("@GABShipToEmail", address.ShipToEmail);
                    // This must stay the last parameter, because it feeds the final `?`. The SQL
                    // keeps only its first character, so "Yes" would be stored as "Y" and "" as
                    // NULL.
                    cmd.Parameters.AddWithValue("@GABShipToIsResidential", address.ShipToIsResidential);

                    // The affected-row count is discarded. Any database error propagates to the
                    // caller after the using blocks dispose the command and connection.
                    cmd.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Merges the by id.
        /// </summary>
        public static void MergeById(int id, AddressBookInfo address)
        {
            // Rewrites a row with no LEFT truncation and no NULLIF, except on the residential
            // flag. Empty strings are therefore stored as empty strings, and overlong values reach
            // the database unchanged. SiteName, GABCarrier, GABService, GABSiteAccount and
            // GABPreferenceCode are absent from the SET list, so those columns keep their stored
            // values.
            string sqlUpdate = @"
                            UPDATE rstGlobalAddressBook SET
	                            GABLookupID = ?,
	                            GABShipToCustomer = ?,
	                            GABShipToCompany = ?,
	                            GABShipToContact = ?,
	                            GABShipToAddress1 = ?,
	                            GABShipToAddress2 = ?,
	                            GABShipToAddress3 = ?,
	                            GABShipToCity = ?,
	                            GABShipToState = ?,
	                            GABShipToZip = ?,
	                            GABShipToCountry = ?,
	                            GABShipToPhone = ?,
	                            GABShipToReference = ?,
	                            GABFromCompany = ?,
	                            GABFromContact = ?,
	                            GABFromAddress1 = ?,
	                            GABFromCity = ?,
	                            GABFromState = ?,
	                            GABFromZip = ?,
	                            GABFromPhone = ?,
	                            GABFromReference = ?,
                                GABShipToEmail = ?,
                                GABShipToIsResidential =  NULLIF(LEFT(?,1),'')
                            WHERE
                                GlobalAddressBookID = ?
                            ";

            // Opens a dedicated connection for this single update.
            using (OleDbConnection connection = new OleDbConnection(Integration.Resources.DataSources.WeltaZo))
            {
                connection.Open();
                using (OleDbCommand cmd = new OleDbCommand(sqlUpdate, connection))
                {
                    // Parameters follow the SET list from top to bottom. No entries exist for the
                    // five columns this statement leaves alone, because adding one would shift
                    // every later value onto the wrong column.
                    cmd.Parameters.AddWithValue("@GABLookupID", address.LookupID);
                    cmd.Parameters.AddWithValue("@GABShipToCustomer", address.ShipToCustomer);
                    cmd.Parameters.AddWithValue("@GABShipToCompany", address.ShipToCompany);
                    cmd.Parameters.AddWithValue("@GABShipToContact", address.ShipToContact);
                    cmd.Parameters.AddWithValue("@GABShipToAddress1", address.ShipToAddress1);
                    cmd.Parameters.AddWithValue("@GABShipToAddress2", address.ShipToAddress2);
                    cmd.Parameters.AddWithValue("@GABShipToAddress3", address.ShipToAddress3);
                    cmd.Parameters.AddWithValue("@GABShipToCity", address.ShipToCity);
                    cmd.Parameters.AddWithValue("@GABShipToState", address.ShipToState);
                    cmd.Parameters.AddWithValue("@GABShipToZip", address.ShipToZip);
                    cmd.Parameters.AddWithValue("@GABShipToCountry", address.ShipToCountry);
                    cmd.Parameters.AddWithValue("@GABShipToPhone", address.ShipToPhone);
                    cmd.Parameters.AddWithValue("@GABShipToReference", address.ShipToReference);
                    cmd.Parameters.AddWithValue("@GABFromCompany", address.FromCompany);
                    cmd.Parameters.AddWithValue("@GABFromContact", address.FromContact);
                    cmd.Parameters.AddWithValue("@GABFromAddress1", address.FromAddress1);
                    cmd.Parameters.AddWithValue("@GABFromCity", address.FromCity);
                    cmd.Parameters.AddWithValue("@GABFromState", address.FromState);
                    cmd.Parameters.AddWithValue("@GABFromZip", address.FromZip);
                    cmd.Parameters.AddWithValue("@GABFromPhone", address.FromPhone);
                    cmd.Parameters.AddWithValue("@GABFromReference", address.FromReference);
                    cmd.Parameters.AddWithValue("@GABShipToEmail", address.ShipToEmail);
                    // This is the only value here that goes through NULLIF(LEFT(?,1),''), so ""
                    // becomes NULL and longer text keeps its first character.
                    cmd.Parameters.AddWithValue("@GABShipToIsResidential", address.ShipToIsResidential);
                    // The row ID comes last because its `?` is in the WHERE clause, after all the
                    // SET markers.
                    cmd.Parameters.AddWithValue("@GlobalAddressBookID", id);

                    // When no row has this ID, nothing is changed and no error is raised, because
                    // the row count is not checked.
                    cmd.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Updates the by id.
        /// </summary>
        public static void UpdateById(int id, AddressBookInfo address)
        {
            // Overwrites every editable column, including SiteName and the carrier, service,
            // account and preference fields. It applies the same LEFT widths and NULLIF rules as
            // Insert, so a row written here is stored the same way a freshly inserted one would
            // be. There are 28 SET markers followed by the ID in the WHERE clause.
            string sqlUpdate = @"
                            UPDATE rstGlobalAddressBook SET
	                            SiteName = LEFT(?,50),
                                GABLookupID = LEFT(?,50),
                                GABShipToCustomer = NULLIF(LEFT(?,35),''),
                                GABShipToCompany = NULLIF(LEFT(?,35),''),
                                GABShipToContact = NULLIF(LEFT(?,35),''),
                                GABShipToAddress1 = LEFT(?,35),
                                GABShipToAddress2 = NULLIF(LEFT(?,35),''),
                                GABShipToAddress3 = NULLIF(LEFT(?,35),''),
                                GABShipToCity = LEFT(?,35),
                                GABShipToState = NULLIF(LEFT(?,15),''),
                                GABShipToZip = NULLIF(LEFT(?,15),''),
                                GABShipToCountry = LEFT(?,100),
                                GABShipToPhone = NULLIF(LEFT(?,20),''),
                                GABShipToReference = NULLIF(LEFT(?,50),''),
                                GABFromCompany = NULLIF(LEFT(?,35),''),
                                GABFromContact = NULLIF(LEFT(?,35),''),
                                GABFromAddress1 = NULLIF(LEFT(?,35),''),
                                GABFromCity = NULLIF(LEFT(?,35),''),
                                GABFromState = NULLIF(LEFT(?,10),''),
                                GABFromZip = NULLIF(LEFT(?,10),''),
                                GABFromPhone = NULLIF(LEFT(?,20),''),
                                GABFromReference = NULLIF(LEFT(?,50),''),
                                GABCarrier = NULLIF(LEFT(?,3),''),
                                GABService = NULLIF(LEFT(?,20),''),
                                GABSiteAccount = NULLIF(LEFT(?,50),''),
                                GABPreferenceCode = NULLIF(LEFT(?,50),''),
                                GABShipToEmail = NULLIF(LEFT(?,255),''),
                                GABShipToIsResidential =  NULLIF(LEFT(?,1),'')
                            WHERE
                                GlobalAddressBookID = ?
                            ";

            // Each update gets its own connection, released by the using block.
            using (OleDbConnection connection = new OleDbConnection(Integration.Resources.DataSources.WeltaZo))
            {
                connection.Open();
                using (OleDbCommand cmd = new OleDbCommand(sqlUpdate, connection))
                {
                    // As in Insert, a null SiteName becomes '', which can turn a site-specific row
                    // into a blank-site row that is shared by all sites.
                    cmd.Parameters.AddWithValue("@SiteName", address.SiteName ?? string.Empty);
                    cmd.Parameters.AddWithValue("@GABLookupID", address.LookupID);
                    cmd.Parameters.AddWithValue("@GABShipToCustomer", address.ShipToCustomer);
                    cmd.Parameters.AddWithValue("@GABShipToCompany", address.ShipToCompany);
                    cmd.Parameters.AddWithValue("@GABShipToContact", address.ShipToContact);
                    cmd.Parameters.AddWithValue("@GABShipToAddress1", address.ShipToAddress1);
                    cmd.Parameters.AddWithValue("@GABShipToAddress2", address.ShipToAddress2);
                    cmd.Parameters.AddWithValue("@GABShipToAddress3", address.ShipToAddress3);
                    cmd.Parameters.AddWithValue("@GABShipToCity", address.ShipToCity);
                    cmd.Parameters.AddWithValue("@GABShipToState", address.ShipToState);
                    cmd.Parameters.AddWithValue("@GABShipToZip", address.ShipToZip);
                    cmd.Parameters.AddWithValue("@GABShipToCountry", address.ShipToCountry);
                    cmd.Parameters.AddWithValue("@GABShipToPhone", address.ShipToPhone);
                    cmd.Parameters.AddWithValue("@GABShipToReference", address.ShipToReference);
                    cmd.Parameters.AddWithValue("@GABFromCompany", address.FromCompany);
                    cmd.Parameters.AddWithValue("@GABFromContact", address.FromContact);
                    cmd.Parameters.AddWithValue("@GABFromAddress1", address.FromAddress1);
                    cmd.Parameters.AddWithValue("@GABFromCity", address.FromCity);
                    cmd.Parameters.AddWithValue("@GABFromState", address.FromState);
                    cmd.Parameters.AddWithValue("@GABFromZip", address.FromZip);
                    cmd.Parameters.AddWithValue("@GABFromPhone", address.FromPhone);
                    cmd.Parameters.AddWithValue("@GABFromReference", address.FromReference);
                    // These four fields are updated here but are left out of MergeById's
                    // statement. Their position between FromReference and ShipToEmail matches the
                    // SET order.
                    cmd.Parameters.AddWithValue("@GABCarrier", address.Carrier);
                    cmd.Parameters.AddWithValue("@GABService", address.Service);
                    cmd.Parameters.AddWithValue("@GABSiteAccount", address.SiteAccount);
                    cmd.Parameters.AddWithValue("@GABPreferenceCode", address.PreferenceCode);
                    cmd.Parameters.AddWithValue("@GABShipToEmail", address.ShipToEmail);
                    cmd.Parameters.AddWithValue("@GABShipToIsResidential", address.ShipToIsResidential);
                    // The ID is bound last to fill the WHERE marker that follows the 28 SET
                    // markers.
                    cmd.Parameters.AddWithValue("@GlobalAddressBookID", id);

                    // The number of updated rows is ignored, so an unknown ID passes silently.
                    cmd.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Deletes the specified global address book ID.
        /// </summary>
        public static void Delete(int GlobalAddressBookID)
        {
            // Removes at most the rows carrying this ID. The statement touches nothing else.
            string sqlDelete = "DELETE FROM rstGlobalAddressBook WHERE GlobalAddressBookID = ?";

            using (OleDbConnection connection = new OleDbConnection(Integration.Resources.DataSources.WeltaZo))
            {
                connection.Open();

                using (OleDbCommand cmd = new OleDbCommand(sqlDelete, connection))
                {
                    // The ID fills the single positional marker.
                    cmd.Parameters.AddWithValue("@GlobalAddressBookID", GlobalAddressBookID);

                    // If no row matches, the command succeeds with zero rows affected, and the
                    // caller is not told.
                    cmd.ExecuteNonQuery();
                }
            }
        }
        /// <summary>
        /// Gets the data by site name.
        /// </summary>
        public static System.Collections.Generic.IEnumerable<AddressBookInfo> GetDataBySiteName(string siteName)
        {
            // Returns the site's own rows plus every shared row, sorted by lookup ID. A row counts
            // as shared when its SiteName is NULL, empty or only spaces. For example, with
            // siteName "North", rows with SiteName "North", NULL and "  " are returned, but
            // "South" is not.
            string sqlSelect = "SELECT * FROM rstGlobalAddressBook WHERE (NullIf(LTRIM(RTRIM(SiteName)),'') IS NULL OR SiteName = ?) ORDER BY GABLookupID";

            using (OleDbConnection connection = new OleDbConnection(Integration.Resources.DataSources.WeltaZo))
            {
                connection.Open();
                using (OleDbCommand cmd = new OleDbCommand(sqlSelect, connection))
                {
                    // A null siteName is sent as ''. The first half of the predicate already
                    // covers blank names, so the result is then the set of shared rows only.
                    cmd.Parameters.AddWithValue("@SiteName", siteName ?? string.Empty);

                    using (OleDbDataReader reader = cmd.ExecuteReader())
                    {
                        // Rows are copied into a list while the reader is open. The caller
                        // receives a fully built collection that stays valid after the connection
                        // closes.
                        List<AddressBookInfo> addresses = new List<AddressBookInfo>();

                        while (reader.Read())
                        {
                            AddressBookInfo address = new AddressBookInfo();
                            // The integer key is converted from the column's boxed value, and the
                            // remaining columns are copied as strings.
                            address.GlobalAddressBookID = Convert.ToInt32(reader["GlobalAddressBookID"]);
                            // Calling ToString on a DBNull value yields "". NULLs written through
                            // NULLIF therefore come back as empty strings, and a NULL and an empty
                            // value look the same to callers.
                            address.SiteName = reader["SiteName"].ToString();
                            address.LookupID = reader["GABLookupID"].ToString();

                            // This column-to-property mapping is repeated in the other read
                            // methods. A new column needs the same line added to each of them, and
                            // to the write statements, to round-trip.
                            address.ShipToCustomer = reader["GABShipToCustomer"].ToString();
                            address.ShipToCompany = reader["GABShipToCompany"].ToString();
                            address.ShipToContact = reader["GABShipToContact"].ToString();
                            address.ShipToAddress1 = reader["GABShipToAddress1"].ToString();
                            address.ShipToAddress2 = reader["GABShipToAddress2"].ToString();
                            address.ShipToAddress3 = reader["GABShipToAddress3"].ToString();
                            address.ShipToCity = reader["GABShipToCity"].ToString();
                            address.ShipToState = reader["GABShipToState"].ToString();
                            address.ShipToZip = reader["GABShipToZip"].ToString();
                            address.ShipToCountry = reader["GABShipToCountry"].ToString();
                            address.ShipToPhone = reader["GABShipToPhone"].ToString();
                            address.ShipToReference = reader["GABShipToReference"].ToString();

                            address.FromCompany = reader["GABFromCompany"].ToString();
                            address.FromContact = reader["GABFromContact"].ToString();
                            address.FromAddress1 = reader["GABFromAddress1"].ToString();
                            address.FromCity = reader["GABFromCity"].ToString();
                            address.FromState = reader["GABFromState"].ToString();
                            address.FromZip = reader["GABFromZip"].ToString();
                            address.FromPhone = reader["GABFromPhone"].ToString();
                            address.FromReference = reader["GABFromReference"].ToString();

                            address.Carrier = reader["GABCarrier"].ToString();
                            address.Service = reader["GABService"].ToString();
                            address.SiteAccount = reader["GABSiteAccount"].ToString();
                            address.PreferenceCode = reader["GABPreferenceCode"].ToString();

                            address.ShipToEmail = reader["GABShipToEmail"].ToString();
                            // The residential flag is read back as text, so the caller sees the
                            // one-character value or "" for NULL.
                            address.ShipToIsResidential = reader["GABShipToIsResidential"].ToString();

                            addresses.Add(address);
                        }

                        // Returning from inside the using blocks still disposes the reader,
                        // command and connection. The list is already complete by then.
                        return addresses;
                    }
                }
            }
        }

        /// <summary>
        /// Fills the specified results.
        /// </summary>
        public static void FillDataBySiteNameFiltered(DataTable results, string siteName, string filterText, int currentPage, int endPage)
        {
            // Loads one filtered page from the stored procedure into a caller-owned DataTable. It
            // runs the same procedure as GetDataBySiteNameFiltered, but reads only the row data.
            string sqlStoredProcedure = "pelreto_FilterAddressBook";

            using (OleDbConnection connection = new OleDbConnection(Integration.Resources.DataSources.WeltaZo))
            {
                // The connection is opened explicitly. Fill then leaves it open, and the
                // surrounding using block closes it afterwards.
                connection.Open();

                using (OleDbDataAdapter adapter = new OleDbDataAdapter(sqlStoredProcedure, connection))
                {
                    // The command text is the procedure name, and CommandType.StoredProcedure
                    // makes OLE DB execute it as a procedure call instead of as SQL text.
                    adapter.SelectCommand.CommandType = CommandType.StoredProcedure;
                    // Parameters bind by position, so this order must match the procedure's
                    // declared parameter order. The @ names do not drive the binding. A null
                    // siteName is sent as ''. The filter text and page numbers are passed
                    // unchanged, and their meaning is left to the procedure.
                    adapter.SelectCommand.Parameters.AddWithValue("@siteName", siteName ?? string.Empty);
                    adapter.SelectCommand.Parameters.AddWithValue("@criteria", filterText);
                    adapter.SelectCommand.Parameters.AddWithValue("@pageBegin", currentPage);
                    adapter.SelectCommand.Parameters.AddWithValue("@pageEnd", endPage);

                    // Fill adds the returned rows to whatever the table already holds, so callers
                    // that want a fresh page must clear it first. Filling a DataTable loads only
                    // the first result set, so the procedure's total-count result is not read
                    // here.
                    adapter.Fill(results);
                }
            }
        }

        /// <summary>
        /// Gets the data by site name filtered.
        /// </summary>
        public static AddressBookPagedData GetDataBySiteNameFiltered(string siteName, string filterText, int currentPage, int endPage)
        {
            // Same procedure as FillDataBySiteNameFiltered, but the result is read with a data
            // reader so that both result sets can be used.
            string sqlStoredProcedure = "pelreto_FilterAddressBook";

            using (OleDbConnection connection = new OleDbConnection(Integration.Resources.DataSources.WeltaZo))
            {
                connection.Open();

                using (OleDbCommand command = new OleDbCommand(sqlStoredProcedure, connection))
                {
                    // The call is made as a stored procedure. The four parameters below must stay
                    // in the same positional order as in the fill method.
                    command.CommandType = CommandType.StoredProcedure;
                    command.Parameters.AddWithValue("@siteName", siteName ?? string.Empty);
                    command.Parameters.AddWithValue("@criteria", filterText);
                    command.Parameters.AddWithValue("@pageBegin", currentPage);
                    command.Parameters.AddWithValue("@pageEnd", endPage);

                    // The reader is consumed in two stages. First come the page rows, then the
                    // second result set, which holds the total.
                    using (OleDbDataReader reader = command.ExecuteReader())
                    {
                        // The container returned to the caller. It pairs the page's rows with the
                        // overall record count.
                        AddressBookPagedData addressBookPagedData = new AddressBookPagedData();

                        List<AddressBookInfo> addresses = new List<AddressBookInfo>();

                        // Every row of the first result set becomes an AddressBookInfo, using the
                        // same column mapping as the other read methods.
                        while (reader.Read())
                        {
                            AddressBookInfo address = new AddressBookInfo();
                            address.GlobalAddressBookID = Convert.ToInt32(reader["GlobalAddressBookID"]);
                            address.SiteName = reader["SiteName"].ToString();
                            address.LookupID = reader["GABLookupID"].ToString();

                            address.ShipToCustomer = reader["GABShipToCustomer"].ToString();
                            address.ShipToCompany = reader["GABShipToCompany"].ToString();
                            address.ShipToContact = reader["GABShipToContact"].ToString();
                            address.ShipToAddress1 = reader["GABShipToAddress1"].ToString();
                            address.ShipToAddress2 = reader["GABShipToAddress2"].ToString();
                            address.ShipToAddress3 = reader["GABShipToAddress3"].ToString();
                            address.ShipToCity = reader["GABShipToCity"].ToString();
                            address.ShipToState = reader["GABShipToState"].ToString();
                            address.ShipToZip = reader["GABShipToZip"].ToString();
                            address.ShipToCountry = reader["GABShipToCountry"].ToString();
                            address.ShipToPhone = reader["GABShipToPhone"].ToString();
                            address.ShipToReference = reader["GABShipToReference"].ToString();

                            address.FromCompany = reader["GABFromCompany"].ToString();
                            address.FromContact = reader["GABFromContact"].ToString();
                            address.FromAddress1 = reader["GABFromAddress1"].ToString();
                            address.FromCity = reader["GABFromCity"].ToString();
                            address.FromState = reader["GABFromState"].ToString();
                            address.FromZip = reader["GABFromZip"].ToString();
                            address.FromPhone = reader["GABFromPhone"].ToString();
                            address.FromReference = reader["GABFromReference"].ToString();

                            address.Carrier = reader["GABCarrier"].ToString();
                            address.Service = reader["GABService"].ToString();
                            address.SiteAccount = reader["GABSiteAccount"].ToString();
                            address.PreferenceCode = reader["GABPreferenceCode"].ToString();

                            address.ShipToEmail = reader["GABShipToEmail"].ToString();
                            address.ShipToIsResidential = reader["GABShipToIsResidential"].ToString();

                            addresses.Add(address);
                        }

                        //2nd resultset contains the total number of records
                        reader.NextResult();
                        // After moving to the second result set, this positions the reader on its
                        // single row. The count is read from that row's first column.
                        reader.Read();

                        // The page list is attached before the count is read. The list holds only
                        // the rows the procedure returned for this page, not the full filtered
                        // set.
                        addressBookPagedData.data = addresses;
                        // The value is unboxed directly with a cast. This requires the procedure
                        // to return a 32-bit integer, because any other numeric type throws
                        // InvalidCastException, and the row must exist for reader[0] to be
                        // readable.
                        addressBookPagedData.TotalRecords = (int)reader[0];

                        // The reader and connection are disposed as this return leaves the using
                        // blocks. The returned object holds no reference to them.
                        return addressBookPagedData;
                    }
                }
            }
        }

        /// <summary>
        /// Gets the data by lookup ID.
        /// </summary>
        public static AddressBookInfo GetDataByLookupID(string siteName, string lookupId)
        {
            // Two SELECT statements are sent in one batch and produce two result sets. The first
            // finds the site's own entry for the lookup ID. The second finds the shared blank-site
            // entry for the same ID, so the caller can prefer the site-specific row and fall back
            // to the shared one.
            string sqlSelect = @"
                            SELECT TOP(1) * FROM rstGlobalAddressBook WHERE SiteName = ? AND GABLookupID = ?
                            SELECT TOP(1) * FROM rstGlobalAddressBook WHERE NullIf(LTRIM(RTRIM(SiteName)),'') IS NULL AND GABLookupID = ?
                            ";

            using (OleDbConnection connection = new OleDbConnection(Integration.Resources.DataSources.WeltaZo))
            {
                connection.Open();
                using (OleDbCommand cmd = new OleDbCommand(sqlSelect, connection))
                {
                    // Three positional markers appear in the order site name, lookup ID and lookup
                    // ID again. The lookup ID is therefore added twice, once for each SELECT.
                    cmd.Parameters.AddWithValue("@SiteName", siteName ?? string.Empty);
                    cmd.Parameters.AddWithValue("@GABLookupID", lookupId);
                    cmd.Parameters.AddWithValue("@GABLookupID2", lookupId);

                    // A data adapter is used instead of a reader, so both result sets can be
                    // loaded at once and inspected in whatever order is needed.
                    using (OleDbDataAdapter adapter = new OleDbDataAdapter(cmd))
                    {
                        using (DataSet ds = new DataSet())
                        {
                            // Fill on a DataSet creates one table per result set. Table 0 holds
                            // the site-specific match and table 1 the shared match, each with zero
                            // or one row because of TOP(1).
                            adapter.Fill(ds);

                            AddressBookInfo address = new AddressBookInfo();

                            // The tables are taken by index, in the same order as the SELECT
                            // statements in the batch.
                            DataTable siteNameAddressTable = ds.Tables[0];
                            DataTable globalNameAddressTable = ds.Tables[1];

                            //site has an address lookup entry?
                            if (siteNameAddressTable != null && siteNameAddressTable.Rows.Count > 0)
                            {
                                // A site-specific match wins. Its first row is copied with the
                                // same column mapping used elsewhere, and NULL text columns become
                                // "".
                                address.GlobalAddressBookID = Convert.ToInt32(siteNameAddressTable.Rows[0]["GlobalAddressBookID"]);
                                address.SiteName = siteNameAddressTable.Rows[0]["SiteName"].ToString();
                                address.LookupID = siteNameAddressTable.Rows[0]["GABLookupID"].ToString();

                                address.ShipToCustomer = siteNameAddressTable.Rows[0]["GABShipToCustomer"].ToString();
                                address.ShipToCompany = siteNameAddressTable.Rows[0]["GABShipToCompany"].ToString();
                                address.ShipToContact = siteNameAddressTable.Rows[0]["GABShipToContact"].ToString();
                                address.ShipToAddress1 = siteNameAddressTable.Rows[0]["GABShipToAddress1"].ToString();
                                address.ShipToAddress2 = siteNameAddressTable.Rows[0]["GABShipToAddress2"].ToString();
                                address.ShipToAddress3 = siteNameAddressTable.Rows[0]["GABShipToAddress3"].ToString();
                                address.ShipToCity = siteNameAddressTable.Rows[0]["GABShipToCity"].ToString();
                                address.ShipToState = siteNameAddressTable.Rows[0]["GABShipToState"].ToString();
                                address.ShipToZip = siteNameAddressTable.Rows[0]["GABShipToZip"].ToString();
                                address.ShipToCountry = siteNameAddressTable.Rows[0]["GABShipToCountry"].ToString();
                                address.ShipToPhone = siteNameAddressTable.Rows[0]["GABShipToPhone"].ToString();
                                address.ShipToReference = siteNameAddressTable.Rows[0]["GABShipToReference"].ToString();

                                address.FromCompany = siteNameAddressTable.Rows[0]["GABFromCompany"].ToString();
                                address.FromContact = siteNameAddressTable.Rows[0]["GABFromContact"].ToString();
                                address.FromAddress1 = siteNameAddressTable.Rows[0]["GABFromAddress1"].ToString();
                                address.FromCity = siteNameAddressTable.Rows[0]["GABFromCity"].ToString();
                                address.FromState = siteNameAddressTable.Rows[0]["GABFromState"].ToString();
                                address.FromZip = siteNameAddressTable.Rows[0]["GABFromZip"].ToString();
                                address.FromPhone = siteNameAddressTable.Rows[0]["GABFromPhone"].ToString();
                                address.FromReference = siteNameAddressTable.Rows[0]["GABFromReference"].ToString();

                                address.Carrier = siteNameAddressTable.Rows[0]["GABCarrier"].ToString();
                                address.Service = siteNameAddressTable.Rows[0]["GABService"].ToString();
                                address.SiteAccount = siteNameAddressTable.Rows[0]["GABSiteAccount"].ToString();
                                address.PreferenceCode = siteNameAddressTable.Rows[0]["GABPreferenceCode"].ToString();

                                address.ShipToEmail = siteNameAddressTable.Rows[0]["GABShipToEmail"].ToString();
                                address.ShipToIsResidential = siteNameAddressTable.Rows[0]["GABShipToIsResidential"].ToString();

                                // The shared entry is ignored whenever a site-specific one exists.
                                // For example, for site "North" and lookup "A1", rows with
                                // SiteName "North" and "" both match, and only the "North" row is
                                // returned.
                                return address;
                            }
                            else if (globalNameAddressTable != null && globalNameAddressTable.Rows.Count > 0) //no? default to site-id-is-empty entry
                            {
                                // This fallback is reached only when the site has no row for this
                                // lookup ID. It maps the shared row, whose SiteName is returned as
                                // stored, typically "" or whitespace.
                                address.GlobalAddressBookID = Convert.ToInt32(globalNameAddressTable.Rows[0]["GlobalAddressBookID"]);
                                address.SiteName = globalNameAddressTable.Rows[0]["SiteName"].ToString();
                                address.LookupID = globalNameAddressTable.Rows[0]["GABLookupID"].ToString();

                                address.ShipToCustomer = globalNameAddressTable.Rows[0]["GABShipToCustomer"].ToString();
                                address.ShipToCompany = globalNameAddressTable.Rows[0]["GABShipToCompany"].ToString();
                                address.ShipToContact = globalNameAddressTable.Rows[0]["GABShipToContact"].ToString();
                                address.ShipToAddress1 = globalNameAddressTable.Rows[0]["GABShipToAddress1"].ToString();
                                address.ShipToAddress2 = globalNameAddressTable.Rows[0]["GABShipToAddress2"].ToString();
                                address.ShipToAddress3 = globalNameAddressTable.Rows[0]["GABShipToAddress3"].ToString();
                                address.ShipToCity = globalNameAddressTable.Rows[0]["GABShipToCity"].ToString();
                                address.ShipToState = globalNameAddressTable.Rows[0]["GABShipToState"].ToString();
                                address.ShipToZip = globalNameAddressTable.Rows[0]["GABShipToZip"].ToString();
                                address.ShipToCountry = globalNameAddressTable.Rows[0]["GABShipToCountry"].ToString();
                                address.ShipToPhone = globalNameAddressTable.Rows[0]["GABShipToPhone"].ToString();
                                address.ShipToReference = globalNameAddressTable.Rows[0]["GABShipToReference"].ToString();

                                address.FromCompany = globalNameAddressTable.Rows[0]["GABFromCompany"].ToString();
                                address.FromContact = globalNameAddressTable.Rows[0]["GABFromContact"].ToString();
                                address.FromAddress1 = globalNameAddressTable.Rows[0]["GABFromAddress1"].ToString();
                                address.FromCity = globalNameAddressTable.Rows[0]["GABFromCity"].ToString();
                                address.FromState = globalNameAddressTable.Rows[0]["GABFromState"].ToString();
                                address.FromZip = globalNameAddressTable.Rows[0]["GABFromZip"].ToString();
                                address.FromPhone = globalNameAddressTable.Rows[0]["GABFromPhone"].ToString();
                                address.FromReference = globalNameAddressTable.Rows[0]["GABFromReference"].ToString();

                                address.Carrier = globalNameAddressTable.Rows[0]["GABCarrier"].ToString();
                                address.Service = globalNameAddressTable.Rows[0]["GABService"].ToString();
                                address.SiteAccount = globalNameAddressTable.Rows[0]["GABSiteAccount"].ToString();
                                address.PreferenceCode = globalNameAddressTable.Rows[0]["GABPreferenceCode"].ToString();

                                address.ShipToEmail = globalNameAddressTable.Rows[0]["GABShipToEmail"].ToString();
                                address.ShipToIsResidential = globalNameAddressTable.Rows[0]["GABShipToIsResidential"].ToString();

                                // The shared entry is returned only because the site-specific
                                // table was empty.
                                return address;
                            }
                        }
                    }
                }
            }

            // Reached when neither result set has a row, so callers must handle null for an
            // unknown lookup ID.
            return null;
        }

        /// <summary>
        /// Gets the data by ID.
        /// </summary>
        public static AddressBookInfo GetDataByID(int id)
        {
            // Selects a single row by its integer key.
            string sqlSelect = "SELECT TOP(1) * FROM rstGlobalAddressBook WHERE GlobalAddressBookID = ?";

            using (OleDbConnection connection = new OleDbConnection(Integration.Resources.DataSources.WeltaZo))
            {
                connection.Open();
                using (OleDbCommand cmd = new OleDbCommand(sqlSelect, connection))
                {
                    // The parameter name lacks the @ used elsewhere. Binding is positional, so it
                    // still fills the one marker.
                    cmd.Parameters.AddWithValue("GlobalAddressBookID", id);

                    using (OleDbDataReader reader = cmd.ExecuteReader())
                    {
                        // Returns null when the ID does not exist, rather than an empty object.
                        if (!reader.Read())
                        {
                            return null;
                        }
                        AddressBookInfo address = new AddressBookInfo();

                        // Only the first row is read. The same column-to-property mapping as the
                        // list methods applies, with DBNull text columns becoming "".
                        address.GlobalAddressBookID = Convert.ToInt32(reader["GlobalAddressBookID"]);
                        address.SiteName = reader["SiteName"].ToString();
                        address.LookupID = reader["GABLookupID"].ToString();

                        address.ShipToCustomer = reader["GABShipToCustomer"].ToString();
                        address.ShipToCompany = reader["GABShipToCompany"].ToString();
                        address.ShipToContact = reader["GABShipToContact"].ToString();
                        address.ShipToAddress1 = reader["GABShipToAddress1"].ToString();
                        address.ShipToAddress2 = reader["GABShipToAddress2"].ToString();
                        address.ShipToAddress3 = reader["GABShipToAddress3"].ToString();
                        address.ShipToCity = reader["GABShipToCity"].ToString();
                        address.ShipToState = reader["GABShipToState"].ToString();
                        address.ShipToZip = reader["GABShipToZip"].ToString();
                        address.ShipToCountry = reader["GABShipToCountry"].ToString();
                        address.ShipToPhone = reader["GABShipToPhone"].ToString();
                        address.ShipToReference = reader["GABShipToReference"].ToString();

                        address.FromCompany = reader["GABFromCompany"].ToString();
                        address.FromContact = reader["GABFromContact"].ToString();
                        address.FromAddress1 = reader["GABFromAddress1"].ToString();
                        address.FromCity = reader["GABFromCity"].ToString();
                        address.FromState = reader["GABFromState"].ToString();
                        address.FromZip = reader["GABFromZip"].ToString();
                        address.FromPhone = reader["GABFromPhone"].ToString();
                        address.FromReference = reader["GABFromReference"].ToString();

                        address.Carrier = reader["GABCarrier"].ToString();
                        address.Service = reader["GABService"].ToString();
                        address.SiteAccount = reader["GABSiteAccount"].ToString();
                        address.PreferenceCode = reader["GABPreferenceCode"].ToString();

                        address.ShipToEmail = reader["GABShipToEmail"].ToString();
                        address.ShipToIsResidential = reader["GABShipToIsResidential"].ToString();

                        // Returning inside the using blocks disposes the reader, command and
                        // connection before the caller receives the object.
                        return address;
                    }

                }

            }
        }
    }
}
