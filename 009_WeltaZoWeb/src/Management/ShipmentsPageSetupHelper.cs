/*
 * Loads, caches, lists, saves and deletes shipments page templates, which are rows of
 * rstShipmentsPageSetup with their field rows in rstShipmentsPageSetupFields, through OleDb.
 * GetShipmentsPageTemplate goes through CacheManager with a key per site and workstation, and on a
 * miss it resolves the most specific matching template or falls back to a built-in default field
 * set. SaveTemplate and DeleteTemplate clear the cache by rewriting a control file; the cache
 * key's dependency watches that file, so entries built with it expire. ShipmentsPageSetupSearcher
 * pages the template list through a stored procedure and reuses the total count within one HTTP
 * request.
 */
using System;
using System.Collections.Generic;
using System.Data.OleDb;
using System.IO;
using System.Linq;
using System.Web.Caching;
using WeltaZo.Integration.Resources;
using WeltaZo.Web.Components;
using WeltaZo.Web.Components.DomainControls;

namespace WeltaZo.Web.Management
{
    public class ShipmentsPageSetupHelper
    {
        
        
        /// <summary>
        /// The cache key is built from the site and workstation names, and Load is the loader used
        /// on a miss.
        /// </summary>
        public static ShipmentPageTemplate GetShipmentsPageTemplate(string siteName, string workstationName)
        {
            return CacheManager.Get(new ShipmentsPageSetupCacheKey(siteName, workstationName), Load);
        }

        /// <summary>
        /// Load only handles ShipmentsPageSetupCacheKey; the key is cast with "as" and its names
        /// are passed on to FindTemplate.
        /// </summary>
        static ShipmentPageTemplate Load(CacheKey key)
        {
            if (key == null)
            {
                return null;
            }

            ShipmentsPageSetupCacheKey cacheKey = key as ShipmentsPageSetupCacheKey;

            return FindTemplate(cacheKey.SiteName, cacheKey.WorkstationName);
        }

        /// <summary>
        /// The three UNION branches rank matches by pos: 1 is an exact site and workstation, 2 is
        /// the site with workstation '--ALL--', and 3 is any row with site '--ALL--'. Only the
        /// first row is read, so the most specific match wins. For example, if both (S1, W1) and
        /// (S1, '--ALL--') exist, a request for (S1, W1) gets the pos 1 row.
        /// </summary>
        static ShipmentPageTemplate FindTemplate(string siteName, string workstationName)
        {

            string stringSqlSelect = @"
                            SELECT 1 as pos,
                            *
                            FROM rstShipmentsPageSetup
                            WHERE SiteName = ?
                            AND WorkstationName = ?
                            UNION
                            SELECT 2 as pos,
                            *
                            FROM rstShipmentsPageSetup
                            WHERE SiteName = ?
                            AND WorkstationName = '--ALL--'
                            UNION
                            SELECT 3 as pos,
                            *
                            FROM rstShipmentsPageSetup
                            WHERE SiteName = '--ALL--'
                            ORDER BY pos
                        ";

            string stringSqlSelectFields = "select * from rstShipmentsPageSetupFields WHERE ShipmentsPageSetup_ID = ?";

            using (OleDbConnection connection = new OleDbConnection(DataSources.WeltaZo))
            {
                ShipmentPageTemplate result = new ShipmentPageTemplate();

                connection.Open();

                using (OleDbCommand command = new OleDbCommand(stringSqlSelect, connection))
                {
                    // OleDb binds "?" placeholders by position, not by name, so the site name is
                    // added twice in the order the placeholders appear.
                    command.Parameters.AddWithValue("@siteName", siteName);
                    command.Parameters.AddWithValue("@workstationName", workstationName);
                    command.Parameters.AddWithValue("@siteName2", siteName);

                    using (OleDbDataReader reader = command.ExecuteReader())
                    {
                        if (!reader.Read())
                        {
                            // With no match at any level, a template with the requested names and
                            // the default fields is returned without reading fields; its ID is
                            // left unset.
                            return new ShipmentPageTemplate() { SiteName = siteName, WorkstationName = workstationName, inputItems = new List<ShipmentPageInputItem>(GetDefaultShipmentsPageItems()) };
                        }

                        result.ID = (int)reader["ShipmentsPageSetupID"];
                        result.Name = reader["Name"].ToString();
                        result.SiteName = reader["SiteName"].ToString();
                        result.WorkstationName = reader["WorkstationName"].ToString();
                        result.LockCarrierFields = (bool)reader["LockCarrierFields"];
                    }
                }

                using (OleDbCommand command = new OleDbCommand(stringSqlSelectFields, connection))
                {
                    // Field rows belong to the matched template's ID, which is not necessarily an
                    // exact site and workstation match.
                    command.Parameters.AddWithValue("@id", result.ID);
                    using (OleDbDataReader reader = command.ExecuteReader())
                    {
                        List<ShipmentPageInputItem> shipmentPageInputItems = new List<ShipmentPageInputItem>();

                        while (reader.Read())
                        {
                            shipmentPageInputItems.Add(new ShipmentPageInputItem()
                            {
                                Bold = (bool)reader["Bold"],
                                Field = reader["field"].ToString(),
                                FieldType = (DomainType)Enum.Parse(typeof(DomainType), reader["Domain"].ToString()),
                                Name = reader["label"].ToString(),
                                Position = (int)reader["position"],
                                Readonly = (bool)reader["Readonly"],
                                Required = (bool)reader["Required"]
                            });
                        }
                        result.inputItems = shipmentPageInputItems;
                    }
                }

                // HasReadOnly is true if at least one field is marked read-only; it is false for
                // an empty field list.
                result.HasReadOnly = result.inputItems.Any(x => x.Readonly);

                return result;
            }
        }

        /// <summary>
        /// Returns a new array on each call, and callers copy it into their own list. The entries
        /// set only Field, FieldType and Name.
        /// </summary>
        public static ShipmentPageInputItem[] GetDefaultShipmentsPageItems()
        {
            ShipmentPageInputItem[] pageItems = new ShipmentPageInputItem[]{
            new ShipmentPageInputItem { Field = "OrderNumber", FieldType = DomainType.Text, Name = "Order Number" },
            new ShipmentPageInputItem { Field = "ShipmentNumber", FieldType = DomainType.Text, Name = "Shipment Number" },
            new ShipmentPageInputItem { Field = "ShipToCompany", FieldType = DomainType.Text, Name = "Company" },
            new ShipmentPageInputItem { Field = "ShipToContact", FieldType = DomainType.Text, Name = "Contact" },
            new ShipmentPageInputItem { Field = "ShipToAddress1", FieldType = DomainType.TextAddress, Name = "Address 1" },
            new ShipmentPageInputItem { Field = "ShipToAddress2", FieldType = DomainType.TextAddress, Name = "Address 2" },
            new ShipmentPageInputItem { Field = "ShipToAddress3", FieldType = DomainType.TextAddress, Name = "Address 3" },
            new ShipmentPageInputItem { Field = "ShipToCity", FieldType = DomainType.Text, Name = "City" },
            new ShipmentPageInputItem { Field = "ShipToState", FieldType = DomainType.Text, Name = "State" },
            new ShipmentPageInputItem { Field = "ShipToZip", FieldType = DomainType.Text, Name = "Zip" },
            new ShipmentPageInputItem { Field = "ShipToCountry", FieldType = DomainType.CountryList, Name = "Country" },
            new ShipmentPageInputItem { Field = "ShipToPhone", FieldType = DomainType.TextPhone, Name = "Phone" },
            new ShipmentPageInputItem { Field = "ShipToEmailAddress", FieldType = DomainType.TextEmail, Name = "E-mail" }
            };

            return pageItems;
        }

        /// <summary>
        /// The stored procedure returns two result sets: first the template rows from position
        /// firstItem to lastItem, then one row whose first column is the total count. Rows are
        /// returned with empty field lists. siteName is not passed to the procedure.
        /// </summary>
        public static ShipmentPageSetupData GetFiltered(string siteName, string filterText, int firstItem, int lastItem)
        {
            ShipmentPageSetupData result = new ShipmentPageSetupData();
            string stringSqlSelect = "pelreto_FilterShipmentsPageSetup";

            using (OleDbConnection connection = new OleDbConnection(DataSources.WeltaZo))
            {
                connection.Open();

                using (OleDbCommand command = new OleDbCommand(stringSqlSelect, connection))
                {
                    command.CommandType = System.Data.CommandType.StoredProcedure;
                    command.Parameters.AddWithValue("@searchCriteria", filterText);
                    command.Parameters.AddWithValue("@pageBegin", firstItem);
                    command.Parameters.AddWithValue("@pageEnd", lastItem);

                    using (OleDbDataReader reader = command.ExecuteReader())
                    {
                        List<ShipmentPageTemplate> templateList = new List<ShipmentPageTemplate>();

                        while (reader.Read())
                        {
                            int templateID = (int)reader["ShipmentsPageSetupID"];
                            // "as string" turns a DBNull column into null instead of throwing.
                            string templateName = reader["Name"] as string;

                            string templateSiteName = reader["SiteName"] as string;
                            string templateWorkstationName = reader["WorkstationName"] as string;

                            templateList.Add(new ShipmentPageTemplate() { ID = templateID, Name = templateName, inputItems = new List<ShipmentPageInputItem>(), SiteName = templateSiteName, WorkstationName = templateWorkstationName });
                        }
                        // The reader moves to the second result set to read the single total-count
                        // row.
                        reader.NextResult();
                        reader.Read();

                        result.data = templateList;
                        result.TotalRecords = (int)reader[0];
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Loads one template by ID with its fields sorted by position, for editing rather than for
        /// runtime lookup, so the cache is not used.
        /// </summary>
        public static ShipmentPageTemplate Get(int id)
        {
            string getTemplate = @"
select
    *
from
    rstShipmentsPageSetup
where
    ShipmentsPageSetupID = ?
";

            string getTemplateFields = @"
select
    *
from
    rstShipmentsPageSetupFields
where
    ShipmentsPageSetup_ID = ?
order by position asc";

            ShipmentPageTemplate shipmentPageTemplate = new ShipmentPageTemplate();

            using (OleDbConnection conn = new OleDbConnection(DataSources.WeltaZo))
            {
                conn.Open();

                using (OleDbCommand command = new OleDbCommand(getTemplate, conn))
                {
                    command.Parameters.AddWithValue("@ShipmentsPageSetupID", id);


                    using (OleDbDataReader reader = command.ExecuteReader())
                    {
                        if (!reader.Read())
                        {
                            // An unknown ID returns a template with ID 0, null names and the
                            // default fields.
                            shipmentPageTemplate.inputItems = new List<ShipmentPageInputItem>(GetDefaultShipmentsPageItems());
                            return shipmentPageTemplate;
                        }

                        shipmentPageTemplate.ID = (int)reader["ShipmentsPageSetupID"];
                        shipmentPageTemplate.Name = reader["Name"] as string;
                        shipmentPageTemplate.SiteName = reader["SiteName"] as string;
                        shipmentPageTemplate.WorkstationName = reader["WorkstationName"] as string;
                        shipmentPageTemplate.LockCarrierFields = (bool)reader["LockCarrierFields"];
                        shipmentPageTemplate.inputItems = new List<ShipmentPageInputItem>();
                    }
                }

                using (OleDbCommand command = new OleDbCommand(getTemplateFields, conn))
                {
                    command.Parameters.AddWithValue("@ShipmentsPageSetup_ID", shipmentPageTemplate.ID);

                    using (OleDbDataReader reader = command.ExecuteReader())
                    {

                        while (reader.Read())
                        {
                            ShipmentPageInputItem inputItem = new ShipmentPageInputItem();

                            inputItem.Field = reader["field"] as string;
                            inputItem.Name = reader["label"] as string;

                            DomainType fieldType;
                            // Unlike FindTemplate, an unrecognised or null Domain does not throw
                            // here; TryParse leaves fieldType at the enum's default value.
                            Enum.TryParse(reader["Domain"] as string, out fieldType);
                            inputItem.FieldType = fieldType;

                            inputItem.Bold = (bool)reader["Bold"];
                            inputItem.Required = (bool)reader["Required"];
                            inputItem.Readonly = (bool)reader["Readonly"];

                            shipmentPageTemplate.inputItems.Add(inputItem);
                        }
                    }
                }
            }

            return shipmentPageTemplate;
        }

        /// <summary>
        /// Returns true, with that template's name, when a different template (any ID except
        /// currentTemplateID) already uses this exact site and workstation pair. Only the first
        /// such row is reported.
        /// </summary>
        public static bool SiteWorkstation(string currentTemplateID, string siteName, string workstationName, out string templateName)
        {
            templateName = null;
            string siteWorkstationSql = "select * from rstShipmentsPageSetup where SiteName = ? and WorkstationName = ? and ShipmentsPageSetupID != ?";

            using (OleDbConnection conn = new OleDbConnection(DataSources.WeltaZo))
            {
                conn.Open();

                using (OleDbCommand command = new OleDbCommand(siteWorkstationSql, conn))
                {
                    command.Parameters.AddWithValue("@SiteName", siteName);
                    command.Parameters.AddWithValue("@WorkstationName", workstationName);
                    command.Parameters.AddWithValue("@ShipmentsPageSetupID", currentTemplateID);

                    using (OleDbDataReader reader = command.ExecuteReader())
                    {
                        if (reader.Read())
                        {
                            templateName = reader["Name"] as string;
                            return true;
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// A single stored procedure call saves the template header and its field list, which is
        /// passed as XML.
        /// </summary>
        public static void SaveTemplate(int ID, string Name, string SiteName, string WorkstationName, bool LockCarrierFields, string xml)
        {
            string stringSqlSelect = "pelreto_ShipmentsPageTemplates_Save";

            using (OleDbConnection connection = new OleDbConnection(DataSources.WeltaZo))
            {
                connection.Open();

                using (OleDbCommand command = new OleDbCommand(stringSqlSelect, connection))
                {
                    command.CommandType = System.Data.CommandType.StoredProcedure;
                    command.Parameters.AddWithValue("@TemplateID", ID);
                    command.Parameters.AddWithValue("@TemplateName", Name);
                    command.Parameters.AddWithValue("@SiteName", SiteName);
                    command.Parameters.AddWithValue("@WorkstationName", WorkstationName);
                    command.Parameters.AddWithValue("@LockCarrierFields", LockCarrierFields);
                    command.Parameters.AddWithValue("@ShipmentsPageFields", xml);

                    command.ExecuteNonQuery();

                    // The cache is cleared only after ExecuteNonQuery returns; if the save throws,
                    // cached templates stay in place.
                    ClearCache();
                }
            }
        }

        /// <summary>
        /// Field rows are deleted before the template row, so no field rows are left pointing at a
        /// removed template ID. The two deletes run as separate commands.
        /// </summary>
        public static void DeleteTemplate(int ID)
        {
            string deleteFromFields = @"
delete from rstShipmentsPageSetupFields
where ShipmentsPageSetup_ID = ?;
";

            string deleteFromTemplate = @"
delete from rstShipmentsPageSetup
where ShipmentsPageSetupID = ?";

            using (OleDbConnection conn = new OleDbConnection(DataSources.WeltaZo))
            {
                conn.Open();

                using (OleDbCommand command = new OleDbCommand(deleteFromFields, conn))
                {
                    command.Parameters.AddWithValue("@ShipmentsPageSetup_ID", ID);
                    command.ExecuteNonQuery();
                }

                using (OleDbCommand command = new OleDbCommand(deleteFromTemplate, conn))
                {
                    command.Parameters.AddWithValue("@ShipmentsPageSetupID", ID);
                    command.ExecuteNonQuery();
                }
            }

            ClearCache();
        }

        /// <summary>
        /// Rewriting the control file changes it on disk, which expires every cache entry created
        /// with a CacheDependency on that file. The written timestamp only makes sure the content
        /// changes.
        /// </summary>
        static void ClearCache()
        {
            File.WriteAllText(ShipmentsPageSetupCacheKey.controlFile.FullName, DateTime.Now.ToString());
        }
    }

    public class ShipmentsPageSetupCacheKey : CacheKey
    {
        /// <summary>
        /// The control file is shared by every key, so one write expires the cached templates for
        /// all sites and workstations.
        /// </summary>
        public static FileInfo controlFile = new FileInfo(System.IO.Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "ShipmentsPageSetup.dep"));

        /// <summary>
        /// The prefix and both names go to the base CacheKey. The names are also kept as properties
        /// so Load can read them back.
        /// </summary>
        public ShipmentsPageSetupCacheKey(string siteName, string workstationName) :
            base("ShipmentsPageSetup", siteName, workstationName)
        {
            SiteName = siteName;
            WorkstationName = workstationName;
        }

        public override CacheDependency Dependency()
        {
            return FileDependency;
        }

        public static CacheDependency FileDependency
        {
            get
            {
                // Interning the path gives a single lock object per process, so concurrent
                // requests cannot race to create the file. The file must exist before
                // CacheDependency watches it, which is why it is created empty when missing.
                lock (string.Intern(controlFile.FullName))
                {
                    if (!controlFile.Exists)
                    {
                        //if file not exisists then create it
                        using (FileStream fs = controlFile.Create())
                        {
                        }
                    }

                    return new CacheDependency(controlFile.FullName);
                }
            }
        }

        public String SiteName { get; private set; }
        public String WorkstationName { get; private set; }
    }

    public class ShipmentsPageSetupSearcher
    {
        /// <summary>
        /// Reuses the total that GetPageData stored in the current request's Items. Without it, the
        /// method runs a full query for rows 1 to 50 just to read the count.
        /// </summary>
        public int GetCount(string siteName, string filterText)
        {
            object totalRecords = System.Web.HttpContext.Current.Items["ShipmentsPageSearcher.GetPageData"];

            if (totalRecords is int)
            {
                return (int)totalRecords;
            }

            ShipmentPageSetupData setupData = ShipmentsPageSetupHelper.GetFiltered(siteName, filterText, 1, 50);
            return setupData.TotalRecords;
        }

        public List<ShipmentPageTemplate> GetPageData(string siteName, string filterText, int startRowIndex, int maximumRows)
        {
            // startRowIndex is zero-based while the procedure uses an inclusive one-based range.
            // For example, startRowIndex 20 with maximumRows 10 requests items 21 to 30.
            ShipmentPageSetupData result = ShipmentsPageSetupHelper.GetFiltered(siteName, filterText, startRowIndex + 1, startRowIndex + maximumRows);

            // The total is cached for this HTTP request only, so a later GetCount in the same
            // request avoids a second query.
            System.Web.HttpContext.Current.Items["ShipmentsPageSearcher.GetPageData"] = result.TotalRecords;

            return result.data;
        }
    }

    /// <summary>
    /// Holds one page of templates together with the total number of matching records across all
    /// pages.
    /// </summary>
    public class ShipmentPageSetupData
    {
        public List<ShipmentPageTemplate> data;
        public int TotalRecords;
    }
}
