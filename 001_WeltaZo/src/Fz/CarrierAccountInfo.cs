using Bx;
using WeltaZo.Integration;
using WeltaZo.Integration.DataObjects;
using WeltaZo.Integration.DataObjects.Rating;
#if UNBUILT_NAMESPACES // no built file declares the namespaces of these using lines
using WeltaZo.Integration.DataObjects.Tracking;
#endif

namespace Fz
{
    /// <summary>
    /// Encapsulates carrier account info.
    /// </summary>
    internal class CarrierAccountInfo
    {
        /// <summary>
        /// See property.
        /// </summary>
        private string accountName = null;

        /// <summary>
        /// See property.
        /// </summary>
        private string accountNumber = null;

        /// <summary>
        /// See property.
        /// </summary>
        private string freightAccountName = null;

        /// <summary>
        /// See property.
        /// </summary>
        private string freightAccountNumber = null;

        /// <summary>
        /// All four values start as null; the freight values are separate from the carrier account
        /// itself.
        /// </summary>
        public CarrierAccountInfo() { }

        /// <summary>
        /// Gets or sets the account name of the carrier account.
        /// </summary>
        public string AccountName { get { return accountName; } set { accountName = value; } }

        /// <summary>
        /// Gets or sets the account number of the carrier account.
        /// </summary>
        public string AccountNumber { get { return accountNumber; } set { accountNumber = value; } }

        /// <summary>
        /// Gets or sets the freight company account name of the carrier account.
        /// </summary>
        public string FreightAccountName { get { return freightAccountName; } set { freightAccountName = value; } }

        /// <summary>
        /// Gets or sets the freight company account number of the carrier account.
        /// </summary>
        public string FreightAccountNumber { get { return freightAccountNumber; } set { freightAccountNumber = value; } }
    }
}
