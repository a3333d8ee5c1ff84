/*
 * Reads batch shipping options from a named connection string in the application configuration.
 * OleDbConnectionStringBuilder splits that string into key/value pairs, and the five keys token,
 * to, tt, mc and av are copied as raw strings into a read-only object. A blank name, a missing
 * entry or an empty connection string gives an instance whose values are all empty, so HasValues
 * is false. No value is parsed or checked here; callers convert them.
 */
using System.Data.OleDb;
using System.Configuration;

namespace WeltaZo.Web.Batch
{
    public class BatchOrderShippingInfo
    {

        /// <summary>
        /// Entry name used by the parameterless FromConnectionString, which is the overload the
        /// settings class calls.
        /// </summary>
        private static readonly string DEFAULT_CON_NAME = "Ds.BatchOrderShipping";
        public BatchOrderShippingInfo() : this(string.Empty, string.Empty, string.Empty, string.Empty, string.Empty) { }
        public BatchOrderShippingInfo(string token, string to, string tt, string mc, string av)
        {
            Token = token;
            Timeout = to;
            TimeTaken = tt;
            MaxColErrorCount = mc;
            AvContinue = av;
        }

        /// <summary>
        /// Only Token decides this, so an entry holding just "to=30" still counts as having no
        /// values.
        /// </summary>
        public bool HasValues { get { return !string.IsNullOrEmpty(Token); } }

        public static BatchOrderShippingInfo FromConnectionString()
        {
            return FromConnectionString(DEFAULT_CON_NAME);
        }

        public static BatchOrderShippingInfo FromConnectionString(string connectionName)
        {
            if (string.IsNullOrWhiteSpace(connectionName))
                return new BatchOrderShippingInfo();
            ConnectionStringSettings conSettings = ConfigurationManager.ConnectionStrings[connectionName];
            if (conSettings == null || string.IsNullOrEmpty(conSettings.ConnectionString))
                return new BatchOrderShippingInfo();


            // For example "token=abc;to=30;tt=true" yields Token "abc", Timeout "30" and TimeTaken
            // "true", while MaxColErrorCount and AvContinue stay empty.
            OleDbConnectionStringBuilder builder = new OleDbConnectionStringBuilder(conSettings.ConnectionString);
            string token = GetValue(builder, "token");
            string to = GetValue(builder, "to");
            string tt = GetValue(builder, "tt");
            string mc = GetValue(builder, "mc");
            string av = GetValue(builder, "av");
            return new BatchOrderShippingInfo(token, to, tt, mc, av);
        }

        public string Token { get; private set; }
        public string Timeout { get; private set; }
        public string TimeTaken { get; private set; }
        public string MaxColErrorCount { get; private set; }
        public string AvContinue { get; private set; }

        private static string GetValue(OleDbConnectionStringBuilder b, string property)
        {
            // Absent keys become empty strings rather than null, so the properties are never null
            // when built through this method.
            if (b.TryGetValue(property, out object ret))
            {
                return ret.ToString();
            }
            return string.Empty;
        }
    }
}
