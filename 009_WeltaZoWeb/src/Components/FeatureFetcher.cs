/*
 * Loads enabled rows from the Features table and keeps those the current product may use. It
 * returns them either as a flat list or grouped by Y, with each group ordered by X. Each public
 * getter fixes one AppType. GetAllFeatures passes null, which the SQL turns into a fixed set of
 * four AppTypes. Every call opens a new connection and runs the query; no result is kept in this
 * class.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using WeltaZo.Plugins;
using WeltaZo.Plugins.Data;
using WeltaZo.Web.Batch;
using WeltaZo.Web.Core.Repositories.Sharding;

namespace WeltaZo.Web.Components
{
    public sealed class FeatureFetcher
    {
        private FeatureFetcher()
        {
        }

        static FeatureFetcher()
        {
        }

        /// <summary>
        /// A null feature, or any other feature code, returns false. The license is checked only
        /// when the code matches "batchordershipping" exactly, including case.
        /// </summary>
        public static bool RequiresLicense(Feature f)
        {
            return f != null
                   && f.FeatureCode == "batchordershipping"
                   && false == BatchOrderShippingSettings.IsLicensed();
        }

        public static Dictionary<int, List<Feature>> GetProductivityFeaturesSorted()
        {
            return GetFeaturesSorted("PELRETO Productivity");
        }

        public static Dictionary<int, List<Feature>> GetIntegrationFeaturesSorted()
        {
            return GetFeaturesSorted("PELRETO Integration");
        }

        public static Dictionary<int, List<Feature>> GetHostIntegrationFeaturesSorted()
        {
            return GetFeaturesSorted("PELRETO Host Integration");
        }

        public static Dictionary<int, List<Feature>> GetFutureHostIntegrationFeaturesSorted()
        {
            return GetFeaturesSorted("PELRETO Future Host Integration");
        }

        public static Dictionary<int, List<Feature>> GetSystemFeaturesSorted()
        {
            return GetFeaturesSorted("PELRETO System");
        }

        public static Dictionary<int, List<Feature>> GetStandardFeaturesSorted()
        {
            return GetFeaturesSorted("PELRETO Standard");
        }
		
        public static List<Feature> GetProductivityFeatures()
        {
            return GetFeatures("PELRETO Productivity");
        }

        public static List<Feature> GetIntegrationFeatures()
        {
            return GetFeatures("PELRETO Integration");
        }

        public static List<Feature> GetHostIntegrationFeatures()
        {
            return GetFeatures("PELRETO Host Integration");
        }

        public static List<Feature> GetFutureHostIntegrationFeatures()
        {
            return GetFeatures("PELRETO Future Host Integration");
        }
		
        public static List<Feature> GetSystemFeatures()
        {
            return GetFeatures("PELRETO System");
        }

        public static List<Feature> GetStandardFeatures()
        {
            return GetFeatures("PELRETO Standard");
        }

        /// <summary>
        /// Host Integration and Future Host Integration features are not among the four AppTypes
        /// the null branch selects.
        /// </summary>
        public static List<Feature> GetAllFeatures()
        {
            return GetFeatures(null);
        }

        /// <summary>
        /// Features at (X=2,Y=1), (X=0,Y=1) and (X=5,Y=3) give key 1 holding X=0 then X=2, and key
        /// 3 holding X=5. List.Sort is not stable, so the order of features with equal X is not
        /// fixed.
        /// </summary>
        private static Dictionary<int, List<Feature>> GetFeaturesSorted(string appCode)
        {
            Dictionary<int, List<Feature>> answer = new Dictionary<int, List<Feature>>();
            List<Feature> features = GetFeatures(appCode);
            foreach (Feature f in features)
            {
                if (!answer.ContainsKey(f.Y))
                {
                    answer.Add(f.Y, new List<Feature>());
                }
                answer[f.Y].Add(f);
            }
            foreach (List<Feature> list in answer.Values)
            {
                list.Sort(delegate(Feature a, Feature b) { return a.X.CompareTo(b.X); });
            }
            return answer;
        }

        private static List<Feature> GetFeatures(string appCode)
        {
            // The product number is looked up once, before the query, and used to filter every
            // row. It comes from the cached product lookup.
            int productCode = CurrentProductLookup.GetCodeNumber();

            List<Feature> answer = new List<Feature>();
            // NullIf turns an empty @AppType into NULL, so both a null and an empty appCode take
            // the first branch.
            const string sql = @"if NullIf(@AppType,'') is null begin 
	select * from Features where [Enabled] = 1 and AppType in ('PELRETO Standard','PELRETO Productivity','PELRETO Integration','PELRETO System')
end else begin 
	select * from Features where AppType = @AppType and [Enabled] = 1;
end 
";
            using (SqlConnection conn = new SqlConnection(ConnectionStringHelper.ToSqlConnectionString(Connections.WeltaZo)))
            {
                conn.Open();
                using (SqlCommand cmd = new SqlCommand(sql, conn))
                {
                    // A null appCode is sent as an empty string, which the SQL then treats as no
                    // AppType.
                    cmd.Parameters.AddWithValue("@AppType", appCode ?? string.Empty);
                    using (SqlDataReader r = cmd.ExecuteReader())
                    {
                        while (r.Read())
                        {
                            Feature f = new Feature()
                            {
                                Title = r["Title"].ToString(),
                                Description = r["Description"].ToString(),
                                Link = r["Link"].ToString(),
                                X = (int)r["X"],
                                Y = (int)r["Y"],
                                FeatureCode = r["FeatureCode"].ToString(),
                                AppType = r["AppType"].ToString(),
                                FeatureFlags = (int)r["FeatureFlags"],
                                FeatureHash = r["FeatureHash"].ToString()
                            };
                            // The null test uses column position 6, while the value is read by
                            // name. This only works while Updated is the seventh column returned
                            // by select *.
                            if (!r.IsDBNull(6)) // Updated date
                            {
                                f.Updated = (DateTime)r["Updated"];
                            }
                            // These casts, like those of X, Y and FeatureFlags, need non-null
                            // values of the matching types. Only Updated is checked for null.
                            f.Administrator = (bool)r["Administrator"];
                            f.PowerUser = (bool)r["Power User"];
                            f.StandardUser = (bool)r["Standard User"];
                            f.CSR = (bool)r["CSR"];
                            
                            // The title match ignores case. The replacement adds the registered
                            // mark.
                            if (string.Compare(f.Title, "Total Order Rate Shop", true) == 0)
                            {
                                f.Title = "Total Order Rate Shop®";
                            }

                            // Every row is fully read and built before IsAvailable decides, using
                            // the product number, whether to keep it.
                            if (f.IsAvailable(productCode))
                            {
                                answer.Add(f);
                            }
                        }
                    }
                }
            }
            return answer;
        }
    }
}
