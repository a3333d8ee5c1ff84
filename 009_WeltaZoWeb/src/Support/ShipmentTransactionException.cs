using System;
using System.Runtime.Serialization;

namespace WeltaZo.Web.Support {
    /// <summary>
    /// Wraps a failed shipping step with the site, order, shipment and package it concerned, so
    /// staff can trace the failure. All four identifiers are plain strings, kept as given and still
    /// writable after construction.
    /// </summary>
    [Serializable]
    public class ShipmentTransactionException : TransactionException, ISerializable {
        /// <summary>
        /// Initializes a new instance of the <see cref="ShipmentTransactionException"/> class.
        /// </summary>
        /// <param name="siteName">Name of the site.</param>
        /// <param name="orderNumber">The order number.</param>
        /// <param name="shipmentNumber">The shipment number.</param>
        /// <param name="packageNumber">The package number.</param>
        /// <param name="innerException">The inner exception.</param>
        public ShipmentTransactionException(string siteName, string orderNumber, string shipmentNumber, string packageNumber, Exception innerException)
            : base(innerException) {
            // None of these values is checked here. Null or empty identifiers are stored as they
            // are, so code reading them must allow for that.
            SiteName = siteName;
            OrderNumber = orderNumber;
            ShipmentNumber = shipmentNumber;
            PackageNumber = packageNumber;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ShipmentTransactionException"/> class.
        /// </summary>
        /// <param name="siteName">Name of the site.</param>
        /// <param name="orderNumber">The order number.</param>
        /// <param name="shipmentNumber">The shipment number.</param>
        /// <param name="packageNumber">The package number.</param>
        /// <param name="sourceType">Type of the source.</param>
        /// <param name="sourceMethod">The source method.</param>
        /// <param name="innerException">The inner exception.</param>
        public ShipmentTransactionException(string siteName, string orderNumber, string shipmentNumber, string packageNumber, TransactionExceptionSourceType sourceType, string sourceMethod, Exception innerException)
            : base(sourceType, sourceMethod, innerException) {
            // Same as the shorter constructor, except the source type and method go to
            // TransactionException so the failure's origin travels with it. The identifiers are
            // again stored unchecked.
            SiteName = siteName;
            OrderNumber = orderNumber;
            ShipmentNumber = shipmentNumber;
            PackageNumber = packageNumber;
        }


        /// <summary>
        /// Initializes a new instance of the <see cref="ShipmentTransactionException"/> class.
        /// </summary>
        /// <param name="info">The info.</param>
        /// <param name="context">The context.</param>
        protected ShipmentTransactionException(SerializationInfo info, StreamingContext context) :
            base(info, context) { }

        /// <summary>
        /// Gets or sets the name of the site.
        /// </summary>
        /// <value>The name of the site.</value>
        public string SiteName { get; set; }
        /// <summary>
        /// Gets or sets the order number.
        /// </summary>
        /// <value>The order number.</value>
        public string OrderNumber { get; set; }
        /// <summary>
        /// Gets or sets the shipment number.
        /// </summary>
        /// <value>The shipment number.</value>
        public string ShipmentNumber { get; set; }
        /// <summary>
        /// Gets or sets the package number.
        /// </summary>
        /// <value>The package number.</value>
        public string PackageNumber { get; set; }
    }
}
