/*
 * Static data-access helpers that move bill-of-lading, commodity and hazmat items between OLE DB
 * tables, DataTables and ASP.NET drop-down lists. Items flow as follows: FillList shows one site's
 * items by lookup id, FindItem or GetItem read a full row back, GetItemTable returns an empty
 * table of the right shape, and SaveItem writes row 0 through a type-specific insert or update.
 * The item methods choose their SQL from the ManageItemEnum value in a switch, open a fresh
 * connection on the shared connection string, and bind values to positional ? placeholders, so
 * parameter order must match the SQL text. Other helpers fill lists from the form list table or
 * the country data service, and reorder list items while keeping a placeholder first or moving
 * currencies to the top.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.OleDb;

namespace WeltaZo.Web.ManageItems
{
    /// <summary>
    /// Holds only static members behind a private constructor, so it is used without an instance;
    /// its only state is the static readonly fields below, which every call in the process shares.
    /// </summary>
    internal class ManageItemHelper
    {
        /// <summary>
        /// Private so no code outside the class can create an instance; every public entry point is
        /// static.
        /// </summary>
        private ManageItemHelper() { }
        /// <summary>
        /// Sentinel id with two uses: FillList gives it to the placeholder item as the value "-1",
        /// and GetItemTable queries with it to get the item table's columns without any row. A page
        /// can compare SelectedValue with "-1" to tell the placeholder from a real item.
        /// </summary>
        private static readonly Int32 ItemNotFoundId = -1;

        /// <summary>
        /// Text of the placeholder that the item overload of FillList inserts at index 0; its value
        /// is ItemNotFoundId.
        /// </summary>
        private static readonly String DefaultListItemText = "-- Select an item --";
        /// <summary>
        /// Read once when the type is initialized; each database method opens its own
        /// OleDbConnection with this string, and the connection is disposed at the end of that
        /// method's using block.
        /// </summary>
        private static readonly String dsConnection = WeltaZo.Plugins.Connections.WeltaZo;
        /// <summary>
        /// A single DataServices instance that all callers share; only FillCountryList uses it,
        /// through ListCountries.
        /// </summary>
        private static readonly WeltaZo.Web.Core.DataServices dataHelper = new WeltaZo.Web.Core.DataServices();

        /// <summary>
        /// Searches for an exact item in the list contols, case insensitive, on the text property.
        /// </summary>
        /// <param name="ctl"></param>
        /// <param name="text"></param>
        /// <returns></returns>
        public static System.Boolean ListItemTextExists(System.Web.UI.WebControls.DropDownList ctl, String text)
        {
            // A null control, a null Items collection or an empty list returns false before any
            // comparison is made, so callers can pass a list that has not been filled yet.
            if (ctl == null || ctl.Items == null || ctl.Items.Count == 0) return false;

            // Returns at the first match, so the loop runs over the whole list only when no item
            // matches.
            for (Int32 i = 0; i < ctl.Items.Count; i++)
            {
                // The comparison ignores case and is exact, so "solmeren" matches "SOLMEREN" but leading or
                // trailing spaces prevent a match. A null text matches only an item whose Text is
                // null.
                if (String.Compare(ctl.Items[i].Text, text, true) == 0) // Case Insensitive
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Populates the provided list control with managed items
        /// </summary>
        /// <param name="siteName"></param>
        /// <param name="list"></param>
        /// <param name="item"></param>
        public static void FillList(String siteName, System.Web.UI.WebControls.DropDownList list, ManageItemEnum item)
        {
            // The list is cleared before the item type is checked. An unknown ManageItemEnum
            // therefore leaves it empty when the exception escapes, and a database failure leaves
            // it empty or partly filled with no placeholder.
            list.Items.Clear();

            String strSelect = String.Empty;
            // Each case selects a table's numeric id and its lookup id for one site. The clause
            // "order by 2" sorts by the second selected column, the lookup id, so the list shows
            // items in ascending lookup-id order.
            switch (item)
            {
                case ManageItemEnum.BOL:
                    strSelect = "select globalbolid, gbolitemlookupid from rstGlobalBOL where sitename = ? order by 2";
                    break;

                case ManageItemEnum.Commodity:
                    strSelect = "select globalcommodityid, gcitemlookupid from rstGlobalCommodities where sitename = ? order by 2";
                    break;

                case ManageItemEnum.Hazmat:
                    strSelect = "select globalhazmatid, ghitemlookupid from rstGlobalHazmat where sitename = ? order by 2";
                    break;

                default:
                    // Reached by any value other than BOL, Commodity and Hazmat, for example an
                    // integer cast to the enum.
                    throw new System.Exception("Unknown manage item type");
            }

            // The connection lives only for this call, and the using block closes it even when the
            // reader throws.
            using (OleDbConnection conn = new OleDbConnection(dsConnection))
            {
                conn.Open();

                using (OleDbCommand comm = new OleDbCommand(strSelect, conn))
                {
                    // OLE DB binds parameters by position, not by name, so this value fills the
                    // single ? placeholder; "@sitename" is only a label.
                    comm.Parameters.AddWithValue("@sitename", siteName);

                    using (var rdr = comm.ExecuteReader())
                    {
                        while (rdr.Read())
                        {
                            // Column 1 (the lookup id) becomes the visible text and column 0 (the
                            // numeric id) becomes the value, so SelectedValue yields the id that
                            // GetItem and DeleteItem(Int32, ...) expect. ToString turns a DBNull
                            // column into an empty string.
                            list.Items.Add(new System.Web.UI.WebControls.ListItem(rdr[1].ToString(), rdr[0].ToString()));
                        }
                    }
                    // The placeholder is added after the reader is exhausted and inserted at index
                    // 0, ahead of the sorted rows. Its value is "-1", produced by
                    // ItemNotFoundId.ToString().
                    list.Items.Insert(0, new System.Web.UI.WebControls.ListItem(DefaultListItemText, ItemNotFoundId.ToString()));
                }
            }
	}

        /// <summary>
        /// Finds a managed item
        /// </summary>
        /// <param name="siteName"></param>
        /// <param name="itemlookupId"></param>
        /// <param name="item"></param>
        /// <returns></returns>
        public static System.Data.DataTable FindItem(String siteName, String itemlookupId, ManageItemEnum item)
        {
            String strSelect = String.Empty;
            // The query filters on lookup id and site name together, so a lookup id used at two
            // sites returns only this site's rows. The select * returns every column, giving the
            // same table shape as GetItem for the same item type.
            switch (item)
            {
                case ManageItemEnum.BOL:
                    strSelect = "select *  from rstGlobalBOL where gbolitemlookupid = ? and sitename = ?";
                    break;

                case ManageItemEnum.Commodity:
                    strSelect = "select *  from rstGlobalCommodities where gcitemlookupid = ? and sitename = ?";
                    break;

                case ManageItemEnum.Hazmat:
                    strSelect = "select *  from rstGlobalHazmat where GHItemLookupID = ? and sitename = ?";
                    break;

                default:
                    throw new System.Exception("Unknown manage item type");
            }

            // FindItem opens its own connection. DeleteItem(String, ...) depends on that, since it
            // calls this method and then opens a second connection for the delete.
            using (OleDbConnection conn = new OleDbConnection(dsConnection))
            {
                conn.Open();

                using (OleDbDataAdapter da = new OleDbDataAdapter(strSelect, conn))
                {
                    // The two parameters are added in placeholder order: lookup id first, then
                    // site name. If the two lines were swapped, the site name would be compared
                    // with the lookup-id column and the other way round.
                    da.SelectCommand.Parameters.AddWithValue("@id", itemlookupId);
                    da.SelectCommand.Parameters.AddWithValue("@sitename", siteName);

                    System.Data.DataTable tbl = new System.Data.DataTable();
                    // The connection is already open, so Fill uses it and leaves it for the using
                    // block to close. Fill loads every matching row, and no match yields a table
                    // that has columns but zero rows.
                    da.Fill(tbl);

                    // The DataTable is returned without being disposed, so the caller owns it;
                    // DeleteItem(String, ...) wraps it in a using block.
                    return tbl;
                }
            }
        }

        /// <summary>
        /// Loads a managed item 
        /// </summary>
        /// <param name="itemId"></param>
        /// <param name="item"></param>
        /// <returns></returns>
        public static System.Data.DataTable GetItem(Int32 itemId, ManageItemEnum item)
        {
            String strSelect = String.Empty;
            // The lookup is by numeric id alone, with no site filter, so a row with that id comes
            // back whatever its site.
            switch (item)
            {
                case ManageItemEnum.BOL:
                    strSelect = "select *  from rstGlobalBOL where globalbolid = ?";
                    break;

                case ManageItemEnum.Commodity:
                    strSelect = "select *  from rstGlobalCommodities where globalcommodityid = ?";
                    break;

                case ManageItemEnum.Hazmat:
                    strSelect = "select *  from rstGlobalHazmat where globalhazmatid = ?";
                    break;

                default:
                    throw new System.Exception("Unknown manage item type");
            }

            using (OleDbConnection conn = new OleDbConnection(dsConnection))
            {
                conn.Open();

                using (OleDbDataAdapter da = new OleDbDataAdapter(strSelect, conn))
                {
                    // itemId is boxed as an Int32, so AddWithValue gives the parameter an integer
                    // OLE DB type.
                    da.SelectCommand.Parameters.AddWithValue("@id", itemId);

                    System.Data.DataTable tbl = new System.Data.DataTable();
                    // An id that has no row, including ItemNotFoundId passed from GetItemTable,
                    // yields a zero-row table that still carries every column of the item table.
                    da.Fill(tbl);

                    return tbl;
                }
            }
        }


        /// <summary>
        /// Loads an empty item table
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        public static System.Data.DataTable GetItemTable(ManageItemEnum item)
        {
            // Queries with id -1, so as long as no stored row has that id the result is an empty
            // table whose columns match the item table. A caller can add a row to it, fill the
            // fields and pass it to SaveItem. With the id column left DBNull, that row is
            // inserted.
            return GetItem(ItemNotFoundId, item);
        }

        /// <summary>
        /// Saved the managed item along with its detail table.  If the item id is empty an insert is performed, 
        /// otherwise the values are updated.
        /// </summary>
        /// <param name="table"></param>
        /// <param name="item"></param>
        public static void SaveItem(System.Data.DataTable table, ManageItemEnum item)
        {
            // A null table or a table with no rows is ignored without error. The insert and update
            // methods read only Rows[0], so any further rows are not saved.
            if (table == null || table.Rows.Count == 0) return;

            // The choice between update and insert depends on column 0 of row 0, whichever column
            // select * returned first. An empty string, or a DBNull turned into "" by ToString,
            // gives an insert; anything else gives an update. For example, a row from GetItem
            // whose first column holds 42 yields "42", length 2, and goes to UpdateBOLItem. A new
            // row whose first column is still DBNull yields "", length 0, and goes to
            // InsertBOLItem.
            switch (item)
            {
                case ManageItemEnum.BOL:
                    if (table.Rows[0][0].ToString().Length > 0)
                        UpdateBOLItem(table);
                    else
                        InsertBOLItem(table);
                    break;

                case ManageItemEnum.Commodity:
                    if (table.Rows[0][0].ToString().Length > 0)
                        UpdateCommodityItem(table);
                    else
                        InsertCommodityItem(table);
                    break;

                case ManageItemEnum.Hazmat:
                    if (table.Rows[0][0].ToString().Length > 0)
                        UpdateHazmatItem(table);
                    else
                        InsertHazmatItem(table);
                    break;

                default:
                    // The other switches in this class throw a plain Exception, but this one
                    // throws NotSupportedException, so callers that catch by type see a different
                    // exception here.
                    throw new System.NotSupportedException("Unknown managed item table");
            }            
        }

        /// <summary>
        /// Deletes the specified item along with any detail row(s).
        /// </summary>
        /// <param name="itemLookupId"></param>
        public static void DeleteItem(String siteName, String itemLookupId, ManageItemEnum item)
        {            
            // The lookup runs on FindItem's connection and the delete runs on another; no
            // transaction covers both steps.
            using (System.Data.DataTable tbl = FindItem(siteName, itemLookupId, item))
            {
                // If no row has this site and lookup id there is nothing to delete, and the method
                // returns without error.
                if (tbl == null || tbl.Rows.Count == 0)
                    return;

                // Column 0 of the first matching row is unboxed as an Int32, so that column must
                // hold an Int32; a DBNull or another numeric type throws InvalidCastException.
                // Only the first matching row's id is passed on.
                DeleteItem((Int32)tbl.Rows[0][0], item);
            }
        }

        /// <summary>
        /// Deletes the specified record from the database along with any detail rows. 
        /// </summary>
        /// <param name="itemId"></param>
        /// <param name="item"></param>
        public static void DeleteItem(Int32 itemId, ManageItemEnum item)
        {
            String strDelete = String.Empty;
            // The delete is by numeric id alone, without a site filter, on the table that the enum
            // value selects.
            switch (item)
            {
                case ManageItemEnum.BOL:
                    strDelete = "delete from rstGlobalBOL where globalbolid = ?";
                    break;

                case ManageItemEnum.Commodity:
                    strDelete = "delete from rstGlobalCommodities where globalcommodityid = ?";
                    break;

                case ManageItemEnum.Hazmat:
                    strDelete = "delete from rstGlobalHazmat where globalhazmatid = ?";
                    break;

                default:
                    throw new System.Exception("Unknown manage item type");
            }

            using (OleDbConnection conn = new OleDbConnection(dsConnection))
            {
                conn.Open();

                using (OleDbCommand comm = new OleDbCommand(strDelete, conn))
                {
                    comm.Parameters.AddWithValue("@id", itemId);

                    // The affected-row count is not checked, so deleting an id that does not exist
                    // completes silently.
                    comm.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Loads a list control with the available country list on records.
        /// </summary>
        /// <param name="list"></param>
        public static void FillCountryList(System.Web.UI.WebControls.DropDownList list)
        {
            // Cleared first so that repeated calls, for example on postback, do not append
            // duplicate countries.
            list.Items.Clear();

            // ListCountries is called on the shared dataHelper, and the DataSet it returns is
            // disposed when this block ends.
            using (System.Data.DataSet ds = dataHelper.ListCountries())
            {
                // A null DataSet or one with no tables skips straight to the placeholder, leaving
                // a list that holds only "-- Select --".
                if (ds != null && ds.Tables.Count > 0 && ds.Tables[0] != null)
                {
                    System.Data.DataView view = new System.Data.DataView(ds.Tables[0]);
                    // The DataView orders rows by CountryName without reordering the source table.
                    // The table must have CountryName and CountryID columns for this sort and the
                    // indexers below.
                    view.Sort = "CountryName ASC";

                    foreach (System.Data.DataRowView rowView in view)
                    {
                        // CountryName is the visible text and CountryID is the value.
                        list.Items.Add(new System.Web.UI.WebControls.ListItem(rowView["CountryName"].ToString(),
                                                                              rowView["CountryID"].ToString()));
                    }
                }
            }
            // Inserted after the using block so it appears even when no countries were loaded. Its
            // value "-1" equals ItemNotFoundId but is written here as a literal.
            list.Items.Insert(0, new System.Web.UI.WebControls.ListItem("-- Select --", "-1"));
        }

        /// <summary>
        /// Returns the long text value for the list value and name.
        /// </summary>
        /// <param name="carrierAbbreviation"></param>
        /// <param name="subject"></param>
        /// <param name="listName"></param>
        /// <param name="listValue"></param>
        /// <returns></returns>
        public static String GetListLongText(String carrierAbbreviation, String subject, String listName, String listValue)
        {
            // Four positional placeholders, filled below in the same order: carrier abbreviation,
            // subject, list name and list value.
            String strSelect = "select ListTextLong from rstFormListData where  carrierAbbreviation= ? and subject = ? and ListName= ? and ListValue = ?";

            using (OleDbConnection conn = new OleDbConnection(dsConnection))
            {
                conn.Open();

                using (OleDbCommand comm = new OleDbCommand(strSelect, conn))
                {
                    comm.Parameters.AddWithValue("@carrierAbbreviation", carrierAbbreviation);
                    comm.Parameters.AddWithValue("@subject", subject);
                    comm.Parameters.AddWithValue("@listName", listName);
                    comm.Parameters.AddWithValue("@listValue", listValue);

                    // ExecuteScalar returns the first column of the first row: null when no row
                    // matches, and DBNull when ListTextLong is null. The query has no order by, so
                    // if several rows match, the database decides which one comes back.
                    Object obj = comm.ExecuteScalar();

                    // The no-row case and the null-column case both become an empty string, so
                    // callers cannot tell them apart from a stored empty text.
                    if (obj == null || obj == System.DBNull.Value)
                        return string.Empty;

                    return obj.ToString();
                }
            }

        }

        /// <summary>
        /// Populates the specified list from the value for carriers/subject/listname.
        /// </summary>
        /// <param name="carrierAbbreviation"></param>
        /// <param name="subject"></param>
        /// <param name="listName"></param>
        /// <param name="list"></param>
        public static void FillList(String carrierAbbreviation, String subject, String listName, System.Web.UI.WebControls.DropDownList list)
        {
            // A new "-- Select --" item with value "-1" is built on each call, so no ListItem
            // instance is shared between lists.
            FillList(carrierAbbreviation, subject, listName, list, new System.Web.UI.WebControls.ListItem("-- Select --", "-1"));
        }

        /// <summary>
        /// Loads a drop down list with the correct values from the Form List table.  
        /// </summary>		
        /// <param name="carrierAbbreviation"></param>
        /// <param name="subject"></param>        
        /// <param name="listName"></param>
        /// <param name="list"></param>
        /// <param name="firstItem">The value to add to the list as the first item</param>
        public static void FillList(String carrierAbbreviation, String subject, String listName, System.Web.UI.WebControls.DropDownList list, System.Web.UI.WebControls.ListItem firstItem)
        {
            // Clearing before the query means that a failing query leaves the list empty.
            list.Items.Clear();

            // Rows come back sorted by ListText, the displayed text. The third column, IsDefault,
            // decides which item is selected in advance.
            String strSelect = "select ListValue, ListText, IsDefault from rstFormListData where  carrierAbbreviation=? and subject = ? and ListName=? order by ListText";

            using (OleDbConnection conn = new OleDbConnection(dsConnection))
            {
                conn.Open();

                using (OleDbCommand comm = new OleDbCommand(strSelect, conn))
                {
                    comm.Parameters.AddWithValue("@carrierAbbreviation", carrierAbbreviation);
                    comm.Parameters.AddWithValue("@subject", subject);
                    comm.Parameters.AddWithValue("@listName", listName);

                    using (var rdr = comm.ExecuteReader())
                    {
                        while (rdr.Read())
                        {
                            // ListText (column 1) is what the user sees, and ListValue (column 0)
                            // is the value posted back.
                            System.Web.UI.WebControls.ListItem item = new System.Web.UI.WebControls.ListItem(rdr[1].ToString(), rdr[0].ToString());
                            // GetBoolean requires IsDefault to be a non-null boolean, and a null
                            // there throws. A DropDownList allows only a single selected item, so
                            // at most one row in a list should be marked as default.
                            if (rdr.GetBoolean(2))
                            {
                                item.Selected = true;
                            }
                            list.Items.Add(item);
                        }
                    }

                    // Passing null for firstItem leaves the list without a placeholder. Otherwise
                    // the given item goes to index 0, above the sorted rows.
                    if (firstItem != null)
                        list.Items.Insert(0, firstItem);
                }
            }
        }

        /// <summary>
        /// Insert a new BOL detail item.
        /// </summary>
        /// <param name="table"></param>
        private static void InsertBOLItem(System.Data.DataTable table)
        {
            // The column list and the ? list must match in count and order, and the parameters
            // added below must follow that order, because OLE DB fills placeholders by position.
            // GlobalBOLID is not among the columns written.
            String strInsert
                    = @"insert into rstGlobalBOL (SiteName,GBOLItemLookupID,GBOLShippingUnits,GBOLDescriptionOfGoods,GBOLNmfcItem,GBOLWeight,GBOLFreightClass,GBOLHazmatContact,GBOLHazmatPhone,GBOLShippingUnitsUOM,GBOLSubUnits,GBOLSubUnitsUOM,GBOLItemReference,GBOLHazmatFlag) values(?,?,?,?,?,?,?,?,?,?,?,?,?,?)";
            using (OleDbConnection conn = new OleDbConnection(dsConnection))
            {
                conn.Open();

                using (OleDbCommand comm = new OleDbCommand(strInsert, conn))
                {
                    // Text columns go through ToString, so a DBNull in the row is stored as an
                    // empty string, not as null.
                    comm.Parameters.AddWithValue("@SiteName", table.Rows[0]["SiteName"].ToString());
                    comm.Parameters.AddWithValue("@GBOLItemLookupID", table.Rows[0]["GBOLItemLookupID"].ToString());

                    // Numeric and flag columns are added with an explicit OleDbType and the row's
                    // value as it is, without ToString, so the provider converts it to that type.
                    comm.Parameters.Add(new OleDbParameter("@GBOLShippingUnits", OleDbType.Integer) { Value = table.Rows[0]["GBOLShippingUnits"] ?? (Object)System.DBNull.Value });
                    comm.Parameters.AddWithValue("@GBOLDescriptionOfGoods", table.Rows[0]["GBOLDescriptionOfGoods"].ToString());
                    comm.Parameters.AddWithValue("@GBOLNmfcItem", table.Rows[0]["GBOLNmfcItem"].ToString());
                    comm.Parameters.Add(new OleDbParameter("@GBOLWeight", OleDbType.Integer) { Value = table.Rows[0]["GBOLWeight"] ?? (Object)System.DBNull.Value });
                    comm.Parameters.AddWithValue("@GBOLFreightClass", table.Rows[0]["GBOLFreightClass"].ToString());
                    comm.Parameters.AddWithValue("@GBOLHazmatContact", table.Rows[0]["GBOLHazmatContact"].ToString());
                    comm.Parameters.AddWithValue("@GBOLHazmatPhone", table.Rows[0]["GBOLHazmatPhone"].ToString());
                    comm.Parameters.AddWithValue("@GBOLShippingUnitsUOM", table.Rows[0]["GBOLShippingUnitsUOM"].ToString());
                    comm.Parameters.Add(new OleDbParameter("@GBOLSubUnits", OleDbType.Integer) { Value = table.Rows[0]["GBOLSubUnits"] ?? (Object)System.DBNull.Value });
                    comm.Parameters.AddWithValue("@GBOLSubUnitsUOM", table.Rows[0]["GBOLSubUnitsUOM"].ToString());
                    comm.Parameters.AddWithValue("@GBOLItemReference", table.Rows[0]["GBOLItemReference"].ToString());
                    comm.Parameters.Add(new OleDbParameter("@GBOLHazmatFlag", OleDbType.Boolean) { Value = table.Rows[0]["GBOLHazmatFlag"] ?? (Object)System.DBNull.Value });

                    // Nothing is read back after the insert, so the table passed in still has an
                    // empty id column after saving.
                    comm.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Updates an existing BOL detail item.
        /// </summary>
        /// <param name="table"></param>
        private static void UpdateBOLItem(System.Data.DataTable table)
        {
			// Every column is rewritten from row 0, including SiteName, and the target row is
			// found by GlobalBOLID and SiteName together. The filter uses the new SiteName, so a
			// row stored under a different site matches nothing, and the update changes zero rows
			// without raising an error.
			String strUpdate = @"update rstGlobalBOL set 
SiteName = ?,
GBOLItemLookupID = ?,
GBOLShippingUnits = ?,
GBOLDescriptionOfGoods = ?,
GBOLNmfcItem = ?,
GBOLWeight = ?,
GBOLFreightClass = ?,
GBOLHazmatContact = ?,
GBOLHazmatPhone = ?,
GBOLShippingUnitsUOM = ?,
GBOLSubUnits = ?,
GBOLSubUnitsUOM = ?,
GBOLItemReference = ?,
GBOLHazmatFlag = ?
where 
    GlobalBOLID= ? and SiteName=?
";
            using (OleDbConnection conn = new OleDbConnection(dsConnection))
            {
                conn.Open();

                using (OleDbCommand comm = new OleDbCommand(strUpdate, conn))
                {
                    // The parameters follow the SET order first and then the two WHERE values. The
                    // site name is added twice because each ? needs its own parameter.
                    comm.Parameters.AddWithValue("@SiteName", table.Rows[0]["SiteName"].ToString());
                    comm.Parameters.AddWithValue("@GBOLItemLookupID", table.Rows[0]["GBOLItemLookupID"].ToString());

                    comm.Parameters.Add(new OleDbParameter("@GBOLShippingUnits", OleDbType.Integer) { Value = table.Rows[0]["GBOLShippingUnits"] ?? (Object)System.DBNull.Value });
                    comm.Parameters.AddWithValue("@GBOLDescriptionOfGoods", table.Rows[0]["GBOLDescriptionOfGoods"].ToString());
                    comm.Parameters.AddWithValue("@GBOLNmfcItem", table.Rows[0]["GBOLNmfcItem"].ToString());
                    comm.Parameters.Add(new OleDbParameter("@GBOLWeight", OleDbType.Integer) { Value = table.Rows[0]["GBOLWeight"] ?? (Object)System.DBNull.Value });
                    comm.Parameters.AddWithValue("@GBOLFreightClass", table.Rows[0]["GBOLFreightClass"].ToString());
                    comm.Parameters.AddWithValue("@GBOLHazmatContact", table.Rows[0]["GBOLHazmatContact"].ToString());
                    comm.Parameters.AddWithValue("@GBOLHazmatPhone", table.Rows[0]["GBOLHazmatPhone"].ToString());
                    comm.Parameters.AddWithValue("@GBOLShippingUnitsUOM", table.Rows[0]["GBOLShippingUnitsUOM"].ToString());
                    comm.Parameters.Add(new OleDbParameter("@GBOLSubUnits", OleDbType.Integer) { Value = table.Rows[0]["GBOLSubUnits"] ?? (Object)System.DBNull.Value });
                    comm.Parameters.AddWithValue("@GBOLSubUnitsUOM", table.Rows[0]["GBOLSubUnitsUOM"].ToString());
                    comm.Parameters.AddWithValue("@GBOLItemReference", table.Rows[0]["GBOLItemReference"].ToString());
                    comm.Parameters.Add(new OleDbParameter("@GBOLHazmatFlag", OleDbType.Boolean) { Value = table.Rows[0]["GBOLHazmatFlag"] ?? (Object)System.DBNull.Value });
                    // The id is passed as the row's raw object, so its OLE DB type is inferred
                    // from the column's .NET type, not set explicitly.
                    comm.Parameters.AddWithValue("@GlobalBOLID", table.Rows[0]["GlobalBOLID"]); //Generated Parameter for Where Clause
                    // Fills the second SiteName placeholder, the one in the WHERE clause; the "2"
                    // only keeps the labels distinct.
                    comm.Parameters.AddWithValue("@SiteName2", table.Rows[0]["SiteName"].ToString());

                    comm.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Inserts a new Hazmat detail item.
        /// </summary>
        /// <param name="table"></param>
        private static void InsertHazmatItem(System.Data.DataTable table)
        {
            // Follows the same pattern as InsertBOLItem, on the hazmat table. The column list, the
            // placeholder list and the Add calls below must line up one for one, so adding or
            // removing a column means editing all three at the same position. GlobalHazmatID is
            // not written.
            String strInsert
            = @"insert into rstGlobalHazmat 
(
SiteName,
GHItemLookupID,
GHRegulationIndicator,
GHProperShippingName,
GHTechnicalName,
GHClassDivisionNumber,
GHSubriskClass,
GHUNIDNumber,
GHADRItemNumber,
GHQuantity,
GHUnitOfMeasure,
GHReportableQuantity,
GHPackingType,
GHPackingGroup,
GHPackingInstructions,
GHPackagingType,
GHLabelsRequired,
GHTransportationMode,
GHHandlingInformation,
GHAuthorizedContactName,
GHAuthorizedContactTitle,
GHEmergencyPhone,
GHPlaceOfSignature,
GHDGPackagesInShipment,
GHCargoAircraftOnlyFlag,
GHConcentrationPercent,
GHAllPackedInOneFlag,
GHOverpackFlag,
GHNumberOfOverpacks,
GHConsignOfOverpacks,
GHOuterContPackingType,
GHDGAuthorization,
GHRARadionuclideName,
GHRAActivity,
GHRAActivityMeasurement,
GHTransportIndex,
GHSurfaceReading,
GHDimUnits,
GHPhysicalForm,
GHChemicalFormFormula,
GHRAMaterialsIndicator,
GHResponsibleParty,
GHInfectiousPhone,
GHA81Flag,
GHDGPackageLength,
GHDGPackageWidth,
GHDGPackageHeight,
GHEmergencyPhoneContact,
GHQValue,
GHPackagingTypeQuantity,
GHRegulatoryQuantityCode
)
values
(
?,
?,
?,
?,
?,
?,
?,
?,
?,
?,
?,
?,
?,
?,
?,
?,
?,
?,
?,
?,
?,
?,
?,
?,
?,
?,
?,
?,
?,
?,
?,
?,
?,
?,
?,
?,
?,
?,
?,
?,
?,
?,
?,
?,
?,
?,
?,
?,
?,
?,
?
);";

            using (OleDbConnection conn = new OleDbConnection(dsConnection))
            {
                conn.Open();

                using (OleDbCommand comm = new OleDbCommand(strInsert, conn))
                {
                    // Text fields are sent through ToString; quantities, counts, dimensions and
                    // flags are sent with explicit Decimal, Integer or Boolean types. The order
                    // here mirrors the column list above.
                    comm.Parameters.AddWithValue("@SiteName", table.Rows[0]["SiteName"].ToString());
                    comm.Parameters.AddWithValue("@GHItemLookupID", table.Rows[0]["GHItemLookupID"].ToString());
                    comm.Parameters.AddWithValue("@GHRegulationIndicator", table.Rows[0]["GHRegulationIndicator"].ToString());
                    comm.Parameters.AddWithValue("@GHProperShippingName", table.Rows[0]["GHProperShippingName"].ToString());
                    comm.Parameters.AddWithValue("@GHTechnicalName", table.Rows[0]["GHTechnicalName"].ToString());
                    comm.Parameters.AddWithValue("@GHClassDivisionNumber", table.Rows[0]["GHClassDivisionNumber"].ToString());
                    comm.Parameters.AddWithValue("@GHSubriskClass", table.Rows[0]["GHSubriskClass"].ToString());
                    comm.Parameters.AddWithValue("@GHUNIDNumber", table.Rows[0]["GHUNIDNumber"].ToString());
                    comm.Parameters.AddWithValue("@GHADRItemNumber", table.Rows[0]["GHADRItemNumber"].ToString());
                    // GHQuantity is bound as Decimal, as are GHRAActivity, GHTransportIndex and
                    // GHQValue further down.
                    comm.Parameters.Add(new OleDbParameter("@GHQuantity", OleDbType.Decimal) { Value = table.Rows[0]["GHQuantity"] ?? (Object)System.DBNull.Value });
                    comm.Parameters.AddWithValue("@GHUnitOfMeasure", table.Rows[0]["GHUnitOfMeasure"].ToString());
                    comm.Parameters.AddWithValue("@GHReportableQuantity", table.Rows[0]["GHReportableQuantity"].ToString());
                    comm.Parameters.AddWithValue("@GHPackingType", table.Rows[0]["GHPackingType"].ToString());
                    comm.Parameters.AddWithValue("@GHPackingGroup", table.Rows[0]["GHPackingGroup"].ToString());
                    comm.Parameters.AddWithValue("@GHPackingInstructions", table.Rows[0]["GHPackingInstructions"].ToString());
                    comm.Parameters.AddWithValue("@GHPackagingType", table.Rows[0]["GHPackagingType"].ToString());
                    comm.Parameters.AddWithValue("@GHLabelsRequired", table.Rows[0]["GHLabelsRequired"].ToString());
                    comm.Parameters.AddWithValue("@GHTransportationMode", table.Rows[0]["GHTransportationMode"].ToString());
                    comm.Parameters.AddWithValue("@GHHandlingInformation", table.Rows[0]["GHHandlingInformation"].ToString());
                    comm.Parameters.AddWithValue("@GHAuthorizedContactName", table.Rows[0]["GHAuthorizedContactName"].ToString());
                    comm.Parameters.AddWithValue("@GHAuthorizedContactTitle", table.Rows[0]["GHAuthorizedContactTitle"].ToString());
                    comm.Parameters.AddWithValue("@GHEmergencyPhone", table.Rows[0]["GHEmergencyPhone"].ToString());
                    comm.Parameters.AddWithValue("@GHPlaceOfSignature", table.Rows[0]["GHPlaceOfSignature"].ToString());
                    comm.Parameters.Add(new OleDbParameter("@GHDGPackagesInShipment", OleDbType.Integer) { Value = table.Rows[0]["GHDGPackagesInShipment"] ?? (Object)System.DBNull.Value });
                    // The flag columns such as GHCargoAircraftOnlyFlag are bound as Boolean, so
                    // the row must hold a value the provider can convert to a boolean.
                    comm.Parameters.Add(new OleDbParameter("@GHCargoAircraftOnlyFlag", OleDbType.Boolean) { Value = table.Rows[0]["GHCargoAircraftOnlyFlag"] ?? (Object)System.DBNull.Value });
                    comm.Parameters.Add(new OleDbParameter("@GHConcentrationPercent", OleDbType.Integer) { Value = table.Rows[0]["GHConcentrationPercent"] ?? (Object)System.DBNull.Value });
                    comm.Parameters.Add(new OleDbParameter("@GHAllPackedInOneFlag", OleDbType.Boolean) { Value = table.Rows[0]["GHAllPackedInOneFlag"] ?? (Object)System.DBNull.Value });
                    comm.Parameters.Add(new OleDbParameter("@GHOverpackFlag", OleDbType.Boolean) { Value = table.Rows[0]["GHOverpackFlag"] ?? (Object)System.DBNull.Value });
                    comm.Parameters.Add(new OleDbParameter("@GHNumberOfOverpacks", OleDbType.Integer) { Value = table.Rows[0]["GHNumberOfOverpacks"] ?? (Object)System.DBNull.Value });
                    comm.Parameters.AddWithValue("@GHConsignOfOverpacks", table.Rows[0]["GHConsignOfOverpacks"].ToString());
                    comm.Parameters.AddWithValue("@GHOuterContPackingType", table.Rows[0]["GHOuterContPackingType"].ToString());
                    comm.Parameters.AddWithValue("@GHDGAuthorization", table.Rows[0]["GHDGAuthorization"].ToString());
                    comm.Parameters.AddWithValue("@GHRARadionuclideName", table.Rows[0]["GHRARadionuclideName"].ToString());
                    comm.Parameters.Add(new OleDbParameter("@GHRAActivity", OleDbType.Decimal) { Value = table.Rows[0]["GHRAActivity"] ?? (Object)System.DBNull.Value });
                    comm.Parameters.AddWithValue("@GHRAActivityMeasurement", table.Rows[0]["GHRAActivityMeasurement"].ToString());
                    comm.Parameters.Add(new OleDbParameter("@GHTransportIndex", OleDbType.Decimal) { Value = table.Rows[0]["GHTransportIndex"] ?? (Object)System.DBNull.Value });
                    comm.Parameters.AddWithValue("@GHSurfaceReading", table.Rows[0]["GHSurfaceReading"].ToString());
                    comm.Parameters.AddWithValue("@GHDimUnits", table.Rows[0]["GHDimUnits"].ToString());
                    comm.Parameters.AddWithValue("@GHPhysicalForm", table.Rows[0]["GHPhysicalForm"].ToString());
                    comm.Parameters.AddWithValue("@GHChemicalFormFormula", table.Rows[0]["GHChemicalFormFormula"].ToString());
                    comm.Parameters.AddWithValue("@GHRAMaterialsIndicator", table.Rows[0]["GHRAMaterialsIndicator"].ToString());
                    comm.Parameters.AddWithValue("@GHResponsibleParty", table.Rows[0]["GHResponsibleParty"].ToString());
                    comm.Parameters.AddWithValue("@GHInfectiousPhone", table.Rows[0]["GHInfectiousPhone"].ToString());
                    comm.Parameters.Add(new OleDbParameter("@GHA81Flag", OleDbType.Boolean) { Value = table.Rows[0]["GHA81Flag"] ?? (Object)System.DBNull.Value });
                    comm.Parameters.Add(new OleDbParameter("@GHDGPackageLength", OleDbType.Integer) { Value = table.Rows[0]["GHDGPackageLength"] ?? (Object)System.DBNull.Value });
                    comm.Parameters.Add(new OleDbParameter("@GHDGPackageWidth", OleDbType.Integer) { Value = table.Rows[0]["GHDGPackageWidth"] ?? (Object)System.DBNull.Value });
                    comm.Parameters.Add(new OleDbParameter("@GHDGPackageHeight", OleDbType.Integer) { Value = table.Rows[0]["GHDGPackageHeight"] ?? (Object)System.DBNull.Value });
                    comm.Parameters.AddWithValue("@GHEmergencyPhoneContact", table.Rows[0]["GHEmergencyPhoneContact"].ToString());
                    comm.Parameters.Add(new OleDbParameter("@GHQValue", OleDbType.Decimal) { Value = table.Rows[0]["GHQValue"] ?? (Object)System.DBNull.Value });
                    comm.Parameters.Add(new OleDbParameter("@GHPackagingTypeQuantity", OleDbType.Integer) { Value = table.Rows[0]["GHPackagingTypeQuantity"] ?? (Object)System.DBNull.Value });
                    comm.Parameters.AddWithValue("@GHRegulatoryQuantityCode", table.Rows[0]["GHRegulatoryQuantityCode"].ToString());

                    comm.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Updates an existing Hazmat detail item.
        /// </summary>
        /// <param name="table"></param>
        private static void UpdateHazmatItem(System.Data.DataTable table)
        {
			// Rewrites every hazmat column of the row matched by GlobalHazmatID and SiteName. As
			// in UpdateBOLItem, the SiteName filter uses the new value, so a row cannot be moved
			// to another site by this method.
			String strUpdate = @"update rstGlobalHazmat set 
SiteName = ?,
GHItemLookupID = ?,
GHRegulationIndicator = ?,
GHProperShippingName = ?,
GHTechnicalName = ?,
GHClassDivisionNumber = ?,
GHSubriskClass = ?,
GHUNIDNumber = ?,
GHADRItemNumber = ?,
GHQuantity = ?,
GHUnitOfMeasure = ?,
GHReportableQuantity = ?,
GHPackingType = ?,
GHPackingGroup = ?,
GHPackingInstructions = ?,
GHPackagingType = ?,
GHLabelsRequired = ?,
GHTransportationMode = ?,
GHHandlingInformation = ?,
GHAuthorizedContactName = ?,
GHAuthorizedContactTitle = ?,
GHEmergencyPhone = ?,
GHPlaceOfSignature = ?,
GHDGPackagesInShipment = ?,
GHCargoAircraftOnlyFlag = ?,
GHConcentrationPercent = ?,
GHAllPackedInOneFlag = ?,
GHOverpackFlag = ?,
GHNumberOfOverpacks = ?,
GHConsignOfOverpacks = ?,
GHOuterContPackingType = ?,
GHDGAuthorization = ?,
GHRARadionuclideName = ?,
GHRAActivity = ?,
GHRAActivityMeasurement = ?,
GHTransportIndex = ?,
GHSurfaceReading = ?,
GHDimUnits = ?,
GHPhysicalForm = ?,
GHChemicalFormFormula = ?,
GHRAMaterialsIndicator = ?,
GHResponsibleParty = ?,
GHInfectiousPhone = ?,
GHA81Flag = ?,
GHDGPackageLength = ?,
GHDGPackageWidth = ?,
GHDGPackageHeight = ?,
GHEmergencyPhoneContact = ?,
GHQValue = ?,
GHPackagingTypeQuantity = ?,
GHRegulatoryQuantityCode = ?
where 
    GlobalHazmatID= ? and SiteName=?
";
            using (OleDbConnection conn = new OleDbConnection(dsConnection))
            {
                conn.Open();

                using (OleDbCommand comm = new OleDbCommand(strUpdate, conn))
                {
                    // SET values are added in SET-clause order. Any column added to or removed
                    // from the SQL text must be added or removed here at the same position.
                    comm.Parameters.AddWithValue("@SiteName", table.Rows[0]["SiteName"].ToString());
                    comm.Parameters.AddWithValue("@GHItemLookupID", table.Rows[0]["GHItemLookupID"].ToString());
                    comm.Parameters.AddWithValue("@GHRegulationIndicator", table.Rows[0]["GHRegulationIndicator"].ToString());
                    comm.Parameters.AddWithValue("@GHProperShippingName", table.Rows[0]["GHProperShippingName"].ToString());
                    comm.Parameters.AddWithValue("@GHTechnicalName", table.Rows[0]["GHTechnicalName"].ToString());
                    comm.Parameters.AddWithValue("@GHClassDivisionNumber", table.Rows[0]["GHClassDivisionNumber"].ToString());
                    comm.Parameters.AddWithValue("@GHSubriskClass", table.Rows[0]["GHSubriskClass"].ToString());
                    comm.Parameters.AddWithValue("@GHUNIDNumber", table.Rows[0]["GHUNIDNumber"].ToString());
                    comm.Parameters.AddWithValue("@GHADRItemNumber", table.Rows[0]["GHADRItemNumber"].ToString());
                    comm.Parameters.Add(new OleDbParameter("@GHQuantity", OleDbType.Decimal) { Value = table.Rows[0]["GHQuantity"] ?? (Object)System.DBNull.Value });
                    comm.Parameters.AddWithValue("@GHUnitOfMeasure", table.Rows[0]["GHUnitOfMeasure"].ToString());
                    comm.Parameters.AddWithValue("@GHReportableQuantity", table.Rows[0]["GHReportableQuantity"].ToString());
                    comm.Parameters.AddWithValue("@GHPackingType", table.Rows[0]["GHPackingType"].ToString());
                    comm.Parameters.AddWithValue("@GHPackingGroup", table.Rows[0]["GHPackingGroup"].ToString());
                    comm.Parameters.AddWithValue("@GHPackingInstructions", table.Rows[0]["GHPackingInstructions"].ToString());
                    comm.Parameters.AddWithValue("@GHPackagingType", table.Rows[0]["GHPackagingType"].ToString());
                    comm.Parameters.AddWithValue("@GHLabelsRequired", table.Rows[0]["GHLabelsRequired"].ToString());
                    comm.Parameters.AddWithValue("@GHTransportationMode", table.Rows[0]["GHTransportationMode"].ToString());
                    comm.Parameters.AddWithValue("@GHHandlingInformation", table.Rows[0]["GHHandlingInformation"].ToString());
                    comm.Parameters.AddWithValue("@GHAuthorizedContactName", table.Rows[0]["GHAuthorizedContactName"].ToString());
                    comm.Parameters.AddWithValue("@GHAuthorizedContactTitle", table.Rows[0]["GHAuthorizedContactTitle"].ToString());
                    comm.Parameters.AddWithValue("@GHEmergencyPhone", table.Rows[0]["GHEmergencyPhone"].ToString());
                    comm.Parameters.AddWithValue("@GHPlaceOfSignature", table.Rows[0]["GHPlaceOfSignature"].ToString());
                    comm.Parameters.Add(new OleDbParameter("@GHDGPackagesInShipment", OleDbType.Integer) { Value = table.Rows[0]["GHDGPackagesInShipment"] ?? (Object)System.DBNull.Value });
                    comm.Parameters.Add(new OleDbParameter("@GHCargoAircraftOnlyFlag", OleDbType.Boolean) { Value = table.Rows[0]["GHCargoAircraftOnlyFlag"] ?? (Object)System.DBNull.Value });
                    comm.Parameters.Add(new OleDbParameter("@GHConcentrationPercent", OleDbType.Integer) { Value = table.Rows[0]["GHConcentrationPercent"] ?? (Object)System.DBNull.Value });
                    comm.Parameters.Add(new OleDbParameter("@GHAllPackedInOneFlag", OleDbType.Boolean) { Value = table.Rows[0]["GHAllPackedInOneFlag"] ?? (Object)System.DBNull.Value });
                    comm.Parameters.Add(new OleDbParameter("@GHOverpackFlag", OleDbType.Boolean) { Value = table.Rows[0]["GHOverpackFlag"] ?? (Object)System.DBNull.Value });
                    comm.Parameters.Add(new OleDbParameter("@GHNumberOfOverpacks", OleDbType.Integer) { Value = table.Rows[0]["GHNumberOfOverpacks"] ?? (Object)System.DBNull.Value });
                    comm.Parameters.AddWithValue("@GHConsignOfOverpacks", table.Rows[0]["GHConsignOfOverpacks"].ToString());
                    comm.Parameters.AddWithValue("@GHOuterContPackingType", table.Rows[0]["GHOuterContPackingType"].ToString());
                    comm.Parameters.AddWithValue("@GHDGAuthorization", table.Rows[0]["GHDGAuthorization"].ToString());
                    comm.Parameters.AddWithValue("@GHRARadionuclideName", table.Rows[0]["GHRARadionuclideName"].ToString());
                    comm.Parameters.Add(new OleDbParameter("@GHRAActivity", OleDbType.Decimal) { Value = table.Rows[0]["GHRAActivity"] ?? (Object)System.DBNull.Value });
                    comm.Parameters.AddWithValue("@GHRAActivityMeasurement", table.Rows[0]["GHRAActivityMeasurement"].ToString());
                    comm.Parameters.Add(new OleDbParameter("@GHTransportIndex", OleDbType.Decimal) { Value = table.Rows[0]["GHTransportIndex"] ?? (Object)System.DBNull.Value });
                    comm.Parameters.AddWithValue("@GHSurfaceReading", table.Rows[0]["GHSurfaceReading"].ToString());
                    comm.Parameters.AddWithValue("@GHDimUnits", table.Rows[0]["GHDimUnits"].ToString());
                    comm.Parameters.AddWithValue("@GHPhysicalForm", table.Rows[0]["GHPhysicalForm"].ToString());
                    comm.Parameters.AddWithValue("@GHChemicalFormFormula", table.Rows[0]["GHChemicalFormFormula"].ToString());
                    comm.Parameters.AddWithValue("@GHRAMaterialsIndicator", table.Rows[0]["GHRAMaterialsIndicator"].ToString());
                    comm.Parameters.AddWithValue("@GHResponsibleParty", table.Rows[0]["GHResponsibleParty"].ToString());
                    comm.Parameters.AddWithValue("@GHInfectiousPhone", table.Rows[0]["GHInfectiousPhone"].ToString());
                    comm.Parameters.Add(new OleDbParameter("@GHA81Flag", OleDbType.Boolean) { Value = table.Rows[0]["GHA81Flag"] ?? (Object)System.DBNull.Value });
                    comm.Parameters.Add(new OleDbParameter("@GHDGPackageLength", OleDbType.Integer) { Value = table.Rows[0]["GHDGPackageLength"] ?? (Object)System.DBNull.Value });
                    comm.Parameters.Add(new OleDbParameter("@GHDGPackageWidth", OleDbType.Integer) { Value = table.Rows[0]["GHDGPackageWidth"] ?? (Object)System.DBNull.Value });
                    comm.Parameters.Add(new OleDbParameter("@GHDGPackageHeight", OleDbType.Integer) { Value = table.Rows[0]["GHDGPackageHeight"] ?? (Object)System.DBNull.Value });
                    comm.Parameters.AddWithValue("@GHEmergencyPhoneContact", table.Rows[0]["GHEmergencyPhoneContact"].ToString());
                    comm.Parameters.Add(new OleDbParameter("@GHQValue", OleDbType.Decimal) { Value = table.Rows[0]["GHQValue"] ?? (Object)System.DBNull.Value });
                    comm.Parameters.Add(new OleDbParameter("@GHPackagingTypeQuantity", OleDbType.Integer) { Value = table.Rows[0]["GHPackagingTypeQuantity"] ?? (Object)System.DBNull.Value });
                    comm.Parameters.AddWithValue("@GHRegulatoryQuantityCode", table.Rows[0]["GHRegulatoryQuantityCode"].ToString());

                    // The two WHERE values come last: the raw GlobalHazmatID object, then the site
                    // name again for the second SiteName placeholder.
                    comm.Parameters.AddWithValue("@GlobalHazmatID", table.Rows[0]["GlobalHazmatID"]);
                    comm.Parameters.AddWithValue("@SiteName2", table.Rows[0]["SiteName"].ToString());

                    comm.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Inserts a new Commodity detail item.
        /// </summary>
        /// <param name="table"></param>
        private static void InsertCommodityItem(System.Data.DataTable table)
        {
            // Writes a new commodity row from row 0. As with the other inserts, the column list,
            // the ? list and the Add calls below correspond by position, and GlobalCommodityID is
            // not written.
            String strInsert
            = @"insert into rstGlobalCommodities 
(
SiteName,
GCItemLookupID,
GCPartNumber,
GCInvoiceLineNumber,
GCCommodityDesc,
GCCommodityQuantity,
GCCommodityUOM,
GCCommodityWeight,
GCCommodityValue,
GCCommodityRemarks,
GCCommodityCurrencyType,
GCCommodityCONumber,
GCCommodityCOType,
GCMfrCountry_ID,
GCHarmonizedCode,
GCMarksAndNumbers,
GCEECAgreement,
GCEFTAAgreement,
GCNAFTAAgreement,
GCLicenseExceptionSymbol,
GCLicenseExportNumber,
GCLicenseExpirationDate,
GCECCN,
GCSEDRequired,
GCSEDLineAmount,
GCScheduleBCode,
GCScheduleB1UOM,
GCScheduleB1Quantity,
GCScheduleB2UOM,
GCScheduleB2Quantity,
GCNAFTAPrefCriterion,
GCNAFTAProducer,
GCNAFTANetCost,
GCProducerOfGoods,
GCNetCostRVCBegDate,
GCNetCostRVCEndDate
)
values
(
?,
?,
?,
?,
?,
?,
?,
?,
?,
?,
?,
?,
?,
?,
?,
?,
?,
?,
?,
?,
?,
?,
?,
?,
?,
?,
?,
?,
?,
?,
?,
?,
?,
?,
?,
?
);";
            using (OleDbConnection conn = new OleDbConnection(dsConnection))
            {
                conn.Open();

                using (OleDbCommand comm = new OleDbCommand(strInsert, conn))
                {
                    // Site name and lookup id fill the first two columns; FindItem and the item
                    // overload of FillList later locate the row by this pair.
                    comm.Parameters.AddWithValue("@SiteName", table.Rows[0]["SiteName"].ToString());
                    comm.Parameters.AddWithValue("@GCItemLookupID", table.Rows[0]["GCItemLookupID"].ToString());
                    comm.Parameters.AddWithValue("@GCPartNumber", table.Rows[0]["GCPartNumber"].ToString());
                    comm.Parameters.Add(new OleDbParameter("@GCInvoiceLineNumber", OleDbType.Integer) { Value = table.Rows[0]["GCInvoiceLineNumber"] ?? (Object)System.DBNull.Value });
                    comm.Parameters.AddWithValue("@GCCommodityDesc", table.Rows[0]["GCCommodityDesc"].ToString());
                    comm.Parameters.Add(new OleDbParameter("@GCCommodityQuantity", OleDbType.Integer) { Value = table.Rows[0]["GCCommodityQuantity"] ?? (Object)System.DBNull.Value });
                    comm.Parameters.AddWithValue("@GCCommodityUOM", table.Rows[0]["GCCommodityUOM"].ToString());
                    // GCCommodityWeight is sent as text, while GCCommodityValue on the next typed
                    // line is bound as Decimal.
                    comm.Parameters.AddWithValue("@GCCommodityWeight", table.Rows[0]["GCCommodityWeight"].ToString());
                    comm.Parameters.Add(new OleDbParameter("@GCCommodityValue", OleDbType.Decimal) { Value = table.Rows[0]["GCCommodityValue"] ?? (Object)System.DBNull.Value });
                    comm.Parameters.AddWithValue("@GCCommodityRemarks", table.Rows[0]["GCCommodityRemarks"].ToString());
                    comm.Parameters.AddWithValue("@GCCommodityCurrencyType", table.Rows[0]["GCCommodityCurrencyType"].ToString());
                    comm.Parameters.AddWithValue("@GCCommodityCONumber", table.Rows[0]["GCCommodityCONumber"].ToString());
                    comm.Parameters.AddWithValue("@GCCommodityCOType", table.Rows[0]["GCCommodityCOType"].ToString());
                    // GCMfrCountry_ID is bound as Integer, so the row must hold a value the
                    // provider can convert to an integer.
                    comm.Parameters.Add(new OleDbParameter("@GCMfrCountry_ID", OleDbType.Integer) { Value = table.Rows[0]["GCMfrCountry_ID"] ?? (Object)System.DBNull.Value });
                    comm.Parameters.AddWithValue("@GCHarmonizedCode", table.Rows[0]["GCHarmonizedCode"].ToString());
                    comm.Parameters.AddWithValue("@GCMarksAndNumbers", table.Rows[0]["GCMarksAndNumbers"].ToString());
                    comm.Parameters.Add(new OleDbParameter("@GCEECAgreement", OleDbType.Boolean) { Value = table.Rows[0]["GCEECAgreement"] ?? (Object)System.DBNull.Value });
                    comm.Parameters.Add(new OleDbParameter("@GCEFTAAgreement", OleDbType.Boolean) { Value = table.Rows[0]["GCEFTAAgreement"] ?? (Object)System.DBNull.Value });
                    comm.Parameters.Add(new OleDbParameter("@GCNAFTAAgreement", OleDbType.Boolean) { Value = table.Rows[0]["GCNAFTAAgreement"] ?? (Object)System.DBNull.Value });
                    comm.Parameters.AddWithValue("@GCLicenseExceptionSymbol", table.Rows[0]["GCLicenseExceptionSymbol"].ToString());
                    comm.Parameters.AddWithValue("@GCLicenseExportNumber", table.Rows[0]["GCLicenseExportNumber"].ToString());
                    // Date columns, this one and the two net-cost period dates at the end, are
                    // bound as OleDbType.Date, so the row must hold values the provider can
                    // convert to a date.
                    comm.Parameters.Add(new OleDbParameter("@GCLicenseExpirationDate", OleDbType.Date) { Value = table.Rows[0]["GCLicenseExpirationDate"] ?? (Object)System.DBNull.Value });
                    comm.Parameters.AddWithValue("@GCECCN", table.Rows[0]["GCECCN"].ToString());
                    comm.Parameters.Add(new OleDbParameter("@GCSEDRequired", OleDbType.Boolean) { Value = table.Rows[0]["GCSEDRequired"] ?? (Object)System.DBNull.Value });
                    comm.Parameters.Add(new OleDbParameter("@GCSEDLineAmount", OleDbType.Decimal) { Value = table.Rows[0]["GCSEDLineAmount"] ?? (Object)System.DBNull.Value });
                    comm.Parameters.AddWithValue("@GCScheduleBCode", table.Rows[0]["GCScheduleBCode"].ToString());
                    comm.Parameters.AddWithValue("@GCScheduleB1UOM", table.Rows[0]["GCScheduleB1UOM"].ToString());
                    comm.Parameters.Add(new OleDbParameter("@GCScheduleB1Quantity", OleDbType.Integer) { Value = table.Rows[0]["GCScheduleB1Quantity"] ?? (Object)System.DBNull.Value });
                    comm.Parameters.AddWithValue("@GCScheduleB2UOM", table.Rows[0]["GCScheduleB2UOM"].ToString());
                    comm.Parameters.Add(new OleDbParameter("@GCScheduleB2Quantity", OleDbType.Integer) { Value = table.Rows[0]["GCScheduleB2Quantity"] ?? (Object)System.DBNull.Value });
                    comm.Parameters.AddWithValue("@GCNAFTAPrefCriterion", table.Rows[0]["GCNAFTAPrefCriterion"].ToString());
                    comm.Parameters.AddWithValue("@GCNAFTAProducer", table.Rows[0]["GCNAFTAProducer"].ToString());
                    comm.Parameters.AddWithValue("@GCNAFTANetCost", table.Rows[0]["GCNAFTANetCost"].ToString());
                    comm.Parameters.AddWithValue("@GCProducerOfGoods", table.Rows[0]["GCProducerOfGoods"].ToString());
                    comm.Parameters.Add(new OleDbParameter("@GCNetCostRVCBegDate", OleDbType.Date) { Value = table.Rows[0]["GCNetCostRVCBegDate"] ?? (Object)System.DBNull.Value });
                    comm.Parameters.Add(new OleDbParameter("@GCNetCostRVCEndDate", OleDbType.Date) { Value = table.Rows[0]["GCNetCostRVCEndDate"] ?? (Object)System.DBNull.Value });

                    comm.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Updates a Commodity detail row.
        /// </summary>
        /// <param name="table"></param>
        private static void UpdateCommodityItem(System.Data.DataTable table)
        {
            // Rewrites every commodity column for the row matched by GlobalCommodityID and
            // SiteName. The SET list followed by the two WHERE values must match the Add order
            // below, and, as in the other updates, the SiteName filter uses the new value.
            String strUpdate = @"update rstGlobalCommodities set 
SiteName = ?,
GCItemLookupID = ?,
GCPartNumber = ?,
GCInvoiceLineNumber = ?,
GCCommodityDesc = ?,
GCCommodityQuantity = ?,
GCCommodityUOM = ?,
GCCommodityWeight = ?,
GCCommodityValue = ?,
GCCommodityRemarks = ?,
GCCommodityCurrencyType = ?,
GCCommodityCONumber = ?,
GCCommodityCOType = ?,
GCMfrCountry_ID = ?,
GCHarmonizedCode = ?,
GCMarksAndNumbers = ?,
GCEECAgreement = ?,
GCEFTAAgreement = ?,
GCNAFTAAgreement = ?,
GCLicenseExceptionSymbol = ?,
GCLicenseExportNumber = ?,
GCLicenseExpirationDate = ?,
GCECCN = ?,
GCSEDRequired = ?,
GCSEDLineAmount = ?,
GCScheduleBCode = ?,
GCScheduleB1UOM = ?,
GCScheduleB1Quantity = ?,
GCScheduleB2UOM = ?,
GCScheduleB2Quantity = ?,
GCNAFTAPrefCriterion = ?,
GCNAFTAProducer = ?,
GCNAFTANetCost = ?,
GCProducerOfGoods = ?,
GCNetCostRVCBegDate = ?,
GCNetCostRVCEndDate = ?
where 
    GlobalCommodityID= ? and SiteName=?
";
            using (OleDbConnection conn = new OleDbConnection(dsConnection))
            {
                conn.Open();

                using (OleDbCommand comm = new OleDbCommand(strUpdate, conn))
                {
                    comm.Parameters.AddWithValue("@SiteName", table.Rows[0]["SiteName"].ToString());
                    comm.Parameters.AddWithValue("@GCItemLookupID", table.Rows[0]["GCItemLookupID"].ToString());
                    comm.Parameters.AddWithValue("@GCPartNumber", table.Rows[0]["GCPartNumber"].ToString());
                    comm.Parameters.Add(new OleDbParameter("@GCInvoiceLineNumber", OleDbType.Integer) { Value = table.Rows[0]["GCInvoiceLineNumber"] ?? (Object)System.DBNull.Value });
                    comm.Parameters.AddWithValue("@GCCommodityDesc", table.Rows[0]["GCCommodityDesc"].ToString());
                    comm.Parameters.Add(new OleDbParameter("@GCCommodityQuantity", OleDbType.Integer) { Value = table.Rows[0]["GCCommodityQuantity"] ?? (Object)System.DBNull.Value });
                    comm.Parameters.AddWithValue("@GCCommodityUOM", table.Rows[0]["GCCommodityUOM"].ToString());
                    comm.Parameters.AddWithValue("@GCCommodityWeight", table.Rows[0]["GCCommodityWeight"].ToString());
                    comm.Parameters.Add(new OleDbParameter("@GCCommodityValue", OleDbType.Decimal) { Value = table.Rows[0]["GCCommodityValue"] ?? (Object)System.DBNull.Value });
                    comm.Parameters.AddWithValue("@GCCommodityRemarks", table.Rows[0]["GCCommodityRemarks"].ToString());
                    comm.Parameters.AddWithValue("@GCCommodityCurrencyType", table.Rows[0]["GCCommodityCurrencyType"].ToString());
                    comm.Parameters.AddWithValue("@GCCommodityCONumber", table.Rows[0]["GCCommodityCONumber"].ToString());
                    comm.Parameters.AddWithValue("@GCCommodityCOType", table.Rows[0]["GCCommodityCOType"].ToString());
                    comm.Parameters.Add(new OleDbParameter("@GCMfrCountry_ID", OleDbType.Integer) { Value = table.Rows[0]["GCMfrCountry_ID"] ?? (Object)System.DBNull.Value });
                    comm.Parameters.AddWithValue("@GCHarmonizedCode", table.Rows[0]["GCHarmonizedCode"].ToString());
                    comm.Parameters.AddWithValue("@GCMarksAndNumbers", table.Rows[0]["GCMarksAndNumbers"].ToString());
                    comm.Parameters.Add(new OleDbParameter("@GCEECAgreement", OleDbType.Boolean) { Value = table.Rows[0]["GCEECAgreement"] ?? (Object)System.DBNull.Value });
                    comm.Parameters.Add(new OleDbParameter("@GCEFTAAgreement", OleDbType.Boolean) { Value = table.Rows[0]["GCEFTAAgreement"] ?? (Object)System.DBNull.Value });
                    comm.Parameters.Add(new OleDbParameter("@GCNAFTAAgreement", OleDbType.Boolean) { Value = table.Rows[0]["GCNAFTAAgreement"] ?? (Object)System.DBNull.Value });
                    comm.Parameters.AddWithValue("@GCLicenseExceptionSymbol", table.Rows[0]["GCLicenseExceptionSymbol"].ToString());
                    comm.Parameters.AddWithValue("@GCLicenseExportNumber", table.Rows[0]["GCLicenseExportNumber"].ToString());
                    comm.Parameters.Add(new OleDbParameter("@GCLicenseExpirationDate", OleDbType.Date) { Value = table.Rows[0]["GCLicenseExpirationDate"] ?? (Object)System.DBNull.Value });
                    comm.Parameters.AddWithValue("@GCECCN", table.Rows[0]["GCECCN"].ToString());
                    comm.Parameters.Add(new OleDbParameter("@GCSEDRequired", OleDbType.Boolean) { Value = table.Rows[0]["GCSEDRequired"] ?? (Object)System.DBNull.Value });
                    comm.Parameters.Add(new OleDbParameter("@GCSEDLineAmount", OleDbType.Decimal) { Value = table.Rows[0]["GCSEDLineAmount"] ?? (Object)System.DBNull.Value });
                    comm.Parameters.AddWithValue("@GCScheduleBCode", table.Rows[0]["GCScheduleBCode"].ToString());
                    comm.Parameters.AddWithValue("@GCScheduleB1UOM", table.Rows[0]["GCScheduleB1UOM"].ToString());
                    comm.Parameters.Add(new OleDbParameter("@GCScheduleB1Quantity", OleDbType.Integer) { Value = table.Rows[0]["GCScheduleB1Quantity"] ?? (Object)System.DBNull.Value });
                    comm.Parameters.AddWithValue("@GCScheduleB2UOM", table.Rows[0]["GCScheduleB2UOM"].ToString());
                    comm.Parameters.Add(new OleDbParameter("@GCScheduleB2Quantity", OleDbType.Integer) { Value = table.Rows[0]["GCScheduleB2Quantity"] ?? (Object)System.DBNull.Value });
                    comm.Parameters.AddWithValue("@GCNAFTAPrefCriterion", table.Rows[0]["GCNAFTAPrefCriterion"].ToString());
                    comm.Parameters.AddWithValue("@GCNAFTAProducer", table.Rows[0]["GCNAFTAProducer"].ToString());
                    comm.Parameters.AddWithValue("@GCNAFTANetCost", table.Rows[0]["GCNAFTANetCost"].ToString());
                    comm.Parameters.AddWithValue("@GCProducerOfGoods", table.Rows[0]["GCProducerOfGoods"].ToString());
                    comm.Parameters.Add(new OleDbParameter("@GCNetCostRVCBegDate", OleDbType.Date) { Value = table.Rows[0]["GCNetCostRVCBegDate"] ?? (Object)System.DBNull.Value });
                    comm.Parameters.Add(new OleDbParameter("@GCNetCostRVCEndDate", OleDbType.Date) { Value = table.Rows[0]["GCNetCostRVCEndDate"] ?? (Object)System.DBNull.Value });
                    comm.Parameters.AddWithValue("@GlobalCommodityID", table.Rows[0]["GlobalCommodityID"]); //Generated Parameter for Where Clause
                    // Second site-name value, for the SiteName placeholder in the WHERE clause.
                    comm.Parameters.AddWithValue("@SiteName2", table.Rows[0]["SiteName"].ToString());

                    comm.ExecuteNonQuery();

                }
            }
        }

        /// <summary>
        /// Sorts the items in a list control modifying the list.
        /// </summary>
        /// <param name="list"></param>
        public static void SortListItems(System.Web.UI.WebControls.DropDownList list)
        {
            // A null list is ignored. With fewer than two items there is nothing past index 0 to
            // sort, so the list is left as it is.
            if (list == null || list.Items.Count < 2)
                return;

            // The items are copied into an array so that Array.Sort can reorder a range of them in
            // place.
            System.Web.UI.WebControls.ListItem[] items = new System.Web.UI.WebControls.ListItem[list.Items.Count];

            for (Int32 i = 0; i < list.Items.Count; i++)
            {
                items[i] = list.Items[i];
            }

            // Sorting starts at 1 and covers count minus one items.
            // That way if the list already has "-- Select --" or "None" the sort does not interfere.
            System.Array.Sort(items, 1, list.Items.Count - 1, new SimpleListItemComparer());

            // For example, with items ["-- Select --", "b", "a"], the sort covers indexes 1 and 2
            // only, using SimpleListItemComparer, and index 0 stays first whatever it holds. The
            // list is then rebuilt from the same ListItem objects, so each item keeps its Selected
            // state.
            list.Items.Clear();
            list.Items.AddRange(items); 
        }

        /// <summary>
        /// Sorts the items in a currency list control modifying the list.
        /// </summary>
        /// <param name="list"></param>
		public static void SortListItemsCurrency(System.Web.UI.WebControls.DropDownList list)
		{
			// A null list is ignored, and with fewer than two items the method returns before
			// anything else, so a lone "-1" item stays in place.
			if (list == null || list.Items.Count < 2)
				return;

			// Always add Dollars/Euro first
			System.Web.UI.WebControls.ListItem item = list.Items.FindByValue("-1");
			// The item whose value is "-1" is removed and not put back, so after this call the
			// list has no such placeholder.
			if (item != null)
				list.Items.Remove(item);

            // The database stores the euro currency value as EUR.
			System.Web.UI.WebControls.ListItem itemEUR = list.Items.FindByValue("EUR");
			if (itemEUR != null)
			{
                // Remove followed by Insert(0) moves EUR to the top without duplicating it.
                list.Items.Remove(itemEUR);
				list.Items.Insert(0, itemEUR);
			}
			// USD is moved after EUR, so it ends up above EUR. For example, [-1, CAD, EUR, USD]
			// becomes [CAD, EUR, USD], then [EUR, CAD, USD], then [USD, EUR, CAD]. The other items
			// keep their existing relative order; nothing else is sorted.
			System.Web.UI.WebControls.ListItem itemUSD = list.Items.FindByValue("USD");
			if (itemUSD != null)
			{
                list.Items.Remove(itemUSD);
				list.Items.Insert(0, itemUSD);
			}
		}
    }
}
