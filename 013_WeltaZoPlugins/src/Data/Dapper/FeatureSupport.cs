using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace WeltaZo.Plugins.Data.Dapper
{
    /// <summary>
    /// Information about individual DBMS support for specific features
    /// </summary>
    public class FeatureSupport
    {
        private static readonly Dictionary<string, FeatureSupport> FeatureList = new Dictionary<string, FeatureSupport>
        {
            {"sqlserverconnection", new FeatureSupport {Arrays = false}},
            {"npgsqlconnection", new FeatureSupport {Arrays = true}}
        };

        /// <summary>
        /// Dictionary-like access to feature list for specified connection type
        /// </summary>
        public static FeatureSupport Get(IDbConnection connection)
        {
            // The lookup key is the connection's lowercased runtime type name, not the provider
            // name.
            var name = connection.GetType().Name.ToLower();

            FeatureSupport features;
            // Unrecognised connection types get the dictionary's first entry instead of an error.
            return FeatureList.TryGetValue(name, out features) ? features : FeatureList.First().Value;
        }
        /// <summary>
        /// True if the db supports array columns e.g. Int[]
        /// </summary>
        public bool Arrays { get; set; }
    }
}
