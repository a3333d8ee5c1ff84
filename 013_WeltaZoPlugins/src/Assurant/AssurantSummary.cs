/*
 * Records one package's transaction: its site, order, shipment and package number, declared value,
 * tracking number, bundle, rate, references and void state.
 */
using System;

namespace WeltaZo.Plugins.Assurant {
    public class AssurantSummary {
        public int AssurantSummaryID { get; set; }
        public string SiteName { get; set; }
        public string OrderNumber { get; set; }
        public string ShipmentNumber { get; set; }
        public int PackageNumber { get; set; }
        public decimal TotalDeclaredValue { get; set; }
        public string TrackingNumber { get; set; }
        public string BundleId { get; set; }
        public string TransactionID { get; set; }
        public DateTime TransactionDateTime { get; set; }
        public bool IsVoid { get; set; }
        /// <summary>
        /// Nullable, unlike TransactionDateTime, so a record can carry no void time.
        /// </summary>
        public DateTime? VoidDateTime { get; set; }
        public string Reference1 { get; set; }
        public string Reference2 { get; set; }
        public decimal Rate { get; set; }
    }
}
