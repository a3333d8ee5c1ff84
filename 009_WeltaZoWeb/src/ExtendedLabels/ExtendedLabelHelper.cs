/*
 * Reads and writes rows of the rstExtendedLabels table through OleDb and maps them onto
 * ExtendedLabel objects. Each method opens its own connection from Plugins.Connections.WeltaZo and
 * disposes it before returning, so no connection or reader is shared between calls. The reads map
 * columns by name onto the same ExtendedLabel properties. The three writes end by calling
 * BatchOrderService.ResetExtendedLabelsCache once their command has run. GetFiltered backs paging
 * through a stored procedure that returns a page of rows followed by a total count, and
 * ExtendedLabelData carries both back to ExtendedLabelSearcher.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using WeltaZo.Web.Batch;

namespace WeltaZo.Web.ExtendedLabels
{
    class ExtendedLabelHelper
    {
        public static ExtendedLabelData GetFiltered(string siteName, string filterText, int firstItem, int lastItem)
        {
            ExtendedLabelData AData = new ExtendedLabelData();

            string stmt = "pelreto_FilterExtendedLabels";

            using (OleDbConnection conn = new OleDbConnection(Plugins.Connections.WeltaZo))
            {
                conn.Open();

                using (var cmd = new OleDbCommand(stmt, conn))
                {
                    // OleDb binds stored procedure parameters by position in the order they are
                    // added, so the four calls below must follow the procedure's parameter order.
                    cmd.CommandType = CommandType.StoredProcedure;

                    cmd.Parameters.AddWithValue("@siteName", siteName);
                    cmd.Parameters.AddWithValue("@criteria", filterText);
                    cmd.Parameters.AddWithValue("@pageBegin", firstItem);
                    cmd.Parameters.AddWithValue("@pageEnd", lastItem);

                    using (var reader = cmd.ExecuteReader())
                    {
                        var foundData = new List<ExtendedLabel>();

                        while (reader.Read())
                        {
                            ExtendedLabel label = new ExtendedLabel();
                            // Each column is read through its text form and then parsed, so
                            // ExtendedLabelID and Layout must hold values whose text is an
                            // integer.
                            label.ID = Int32.Parse(reader["ExtendedLabelID"].ToString());
                            label.SiteName = reader["SiteName"].ToString();
                            label.Name = reader["LabelName"].ToString();
                            label.BannerText = reader["LabelText"].ToString();
                            label.QRContent = reader["LabelQR"].ToString();
                            label.layout = Int32.Parse((reader["Layout"] ?? 0).ToString());
                            label.ConditionWhen = reader["ConditionWhen"].ToString();
                            label.ConditionValue = reader["ConditionValue"].ToString();
                            // A bit column becomes "True" or "False" as text, which Boolean.Parse
                            // accepts.
                            label.Enabled = Boolean.Parse(reader["Enabled"].ToString());

                            // The cast needs LabelImage to come back as binary data; any other
                            // value makes it throw.
                            label.Image = (byte[])reader["LabelImage"];
                            foundData.Add(label);
                        }

                        // The procedure's second result set carries one row whose first column is
                        // the total count of matching labels, and it must arrive as an Int32 for
                        // the cast to succeed.
                        reader.NextResult();
                        reader.Read();
                        AData.TotalRecords = (int)reader[0];
                        AData.data = foundData;
                    }
                }
            }

            return AData;
        }

        public static void AddLabel(ExtendedLabel label)
        {
            // OleDb binds '?' placeholders by position and ignores the parameter names, so the
            // AddWithValue calls below must stay in the same order as the column list.
            string query = "INSERT INTO rstExtendedLabels(SiteName, LabelName, LabelImage, LabelQR, LabelText, Layout, ConditionWhen, ConditionValue, [Enabled]) VALUES(?,?,?,?,?,?,?,?, ?);";

            using (OleDbConnection conn = new OleDbConnection(Plugins.Connections.WeltaZo))
            {
                conn.Open();

                using (var cmd = new OleDbCommand(query, conn))
                {
                    cmd.Parameters.AddWithValue("@SiteName", label.SiteName);
                    cmd.Parameters.AddWithValue("@LabelName", label.Name);
                    cmd.Parameters.AddWithValue("@LabelImage", label.Image);
                    cmd.Parameters.AddWithValue("@LabelQR", label.QRContent);
                    cmd.Parameters.AddWithValue("@LabelText", label.BannerText);
                    cmd.Parameters.AddWithValue("@Layout", label.layout);                    
                    cmd.Parameters.AddWithValue("@ConditionWhen", label.ConditionWhen);
                    cmd.Parameters.AddWithValue("@ConditionValue", label.ConditionValue);
                    cmd.Parameters.AddWithValue("@Enabled", label.Enabled);

                    cmd.ExecuteNonQuery();
                }
            }

            // Runs only after the insert has succeeded, using the new row's site name; an
            // exception from the insert skips it.
            BatchOrderService.ResetExtendedLabelsCache(label.SiteName);
        }

        public static void DeleteLabel(int ID)
        {
            string query = "DELETE FROM rstExtendedLabels WHERE ExtendedLabelID = ?";

            using (OleDbConnection conn = new OleDbConnection(Plugins.Connections.WeltaZo))
            {
                conn.Open();

                using (var cmd = new OleDbCommand(query, conn))
                {                    
                    cmd.Parameters.AddWithValue("@ExtendedLabelID", ID);                    

                    cmd.ExecuteNonQuery();
                }
            }

            // Only the ID is known here, so the overload without a site name is called.
            BatchOrderService.ResetExtendedLabelsCache();
        }

        /// <summary>
        /// Returns every row for the site whose Enabled column is 1, in whatever order the database
        /// returns them, since the query has no ORDER BY; an unknown site gives an empty list.
        /// </summary>
        public static List<ExtendedLabel> GetEnabledLabels(string siteName)
        {
            var labels = new List<ExtendedLabel>();

            string query = "select * from rstExtendedLabels where SiteName = ? and [Enabled] = 1";

            using (OleDbConnection conn = new OleDbConnection(Plugins.Connections.WeltaZo))
            {
                conn.Open();
                using (var cmd = new OleDbCommand(query, conn))
                {
                    cmd.Parameters.AddWithValue("@SiteName", siteName);                    

                    using (var reader = cmd.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            ExtendedLabel label = new ExtendedLabel();
                            label.ID = Int32.Parse(reader["ExtendedLabelID"].ToString());
                            label.SiteName = reader["SiteName"].ToString();
                            label.Name = reader["LabelName"].ToString();
                            label.BannerText = reader["LabelText"].ToString();
                            label.QRContent = reader["LabelQR"].ToString();
                            label.layout = Int32.Parse((reader["Layout"] ?? 0).ToString());
                            label.ConditionWhen = reader["ConditionWhen"].ToString();
                            label.ConditionValue = reader["ConditionValue"].ToString();
                            label.Enabled = Boolean.Parse(reader["Enabled"].ToString());
                            label.Image = (byte[])reader["LabelImage"];

                            labels.Add(label);
                        }
                        reader.NextResult();
                        reader.Read();                        
                    }
                }
            }

            return labels;
        }

        public static void UpdateLabel(ExtendedLabel label)
        {
            // The ID placeholder comes last in the statement, so @ExtendedLabelID is added last.
            // SiteName is not in the SET list, so an update never moves a label to another site.
            string query = @"UPDATE rstExtendedLabels
                            SET LabelName = ?, LabelImage = ?, LabelQR = ?, LabelText = ?, Layout = ?, ConditionWhen = ?, ConditionValue = ?, [Enabled] = ?
                            WHERE ExtendedLabelID = ?";

            using (OleDbConnection conn = new OleDbConnection(Plugins.Connections.WeltaZo))
            {
                conn.Open();

                using (var cmd = new OleDbCommand(query, conn))
                {                    
                    cmd.Parameters.AddWithValue("@LabelName", label.Name);                    
                    cmd.Parameters.AddWithValue("@LabelImage", label.Image);                    
                    cmd.Parameters.AddWithValue("@LabelQR", label.QRContent);
                    cmd.Parameters.AddWithValue("@LabelText", label.BannerText);
                    cmd.Parameters.AddWithValue("@Layout", label.layout);
                    cmd.Parameters.AddWithValue("@ConditionWhen", label.ConditionWhen);
                    cmd.Parameters.AddWithValue("@ConditionValue", label.ConditionValue);
                    cmd.Parameters.AddWithValue("@Enabled", label.Enabled);
                    cmd.Parameters.AddWithValue("@ExtendedLabelID", label.ID);

                    cmd.ExecuteNonQuery();
                }
            }

            BatchOrderService.ResetExtendedLabelsCache(label.SiteName);
        }

        /// <summary>
        /// Returns null when no row has this ID; otherwise ID is taken from the argument rather
        /// than from the column.
        /// </summary>
        public static ExtendedLabel GetLabel(int id)
        {
            string query = "SELECT * from rstExtendedLabels WHERE ExtendedLabelID = ?";

            ExtendedLabel label = null;

            using (OleDbConnection conn = new OleDbConnection(Plugins.Connections.WeltaZo))
            {
                conn.Open();
                using (var cmd = new OleDbCommand(query, conn))
                {
                    cmd.Parameters.AddWithValue("@ExtendedLabelID", id);                    

                    using (var reader = cmd.ExecuteReader())
                    {
                        if (reader.Read())
                        {
                            label = new ExtendedLabel();
                            label.ID = id;
                            label.SiteName = reader["SiteName"].ToString();
                            label.Name = reader["LabelName"].ToString();
                            label.BannerText = reader["LabelText"].ToString();
                            label.QRContent = reader["LabelQR"].ToString();
                            label.layout = Int32.Parse(reader["Layout"].ToString());
                            label.ConditionWhen = reader["ConditionWhen"].ToString();
                            label.ConditionValue = reader["ConditionValue"].ToString();
                            label.Image = (byte[])reader["LabelImage"];
                            label.Enabled = Boolean.Parse(reader["Enabled"].ToString());
                        }
                    }
                }
            }

            return label;
        }
    }

    /// <summary>
    /// Holds one label row. ConditionWhen names the record field that ExtendedLabelEvaluator tests,
    /// such as "Product Code", and ConditionValue holds the text that field must equal; Image holds
    /// the raw LabelImage bytes.
    /// </summary>
    public class ExtendedLabel
    {
        public int ID { get; set; }
        public byte[] Image { get; set; }
        public string SiteName { get; set; }
        public string Name { get; set; }
        public string BannerText { get; set; }
        public string QRContent { get; set; }
        public int layout { get; set; }
        public string ConditionWhen { get; set; }
        public string ConditionValue { get; set; }
        public bool Enabled { get; set; }
    }
}
