/*
 * Holds one condition rule: the site, carrier and service it applies to, a condition compared by
 * an operator against a value, a minimum declared value, a bundle id and references, an enabled
 * flag and a declared-value type.
 */
namespace WeltaZo.Plugins.Assurant {
    public class AssurantCondition {
        public int AssurantConditionID { get; set; }
        public string SiteName { get; set; }
        public string Carrier { get; set; }
        public string Service { get; set; }
        public string Condition { get; set; }
        public ConditionOperators Operator { get; set; }
        public string Value { get; set; }
        public decimal MinimumDeclaredValue { get; set; }
        public string BundleId { get; set; }
        public string TransactionReference { get; set; }
        public string ReportingReference { get; set; }
        public bool Enabled { get; set; }
        public string Description { get; set; }
        public DeclaredValueType DeclaredValueType { get; set; }
    }
}
