using Bx;
using WeltaZo.Integration;
using WeltaZo.Integration.DataObjects.Rating;

namespace Fz
{
    /// <summary>
    /// Holds a carrier id and abbreviation together with one account.
    /// </summary>
    internal class CarrierInfo
    {
        /// <summary>
        /// Id of the carrier.
        /// </summary>
        private int carrierId = 0;

        /// <summary>
        /// Abbreviation of the carrier.
        /// </summary>
        private string carrierAbbreviation = null;

        /// <summary>
        /// Accountnumber for the carrier.
        /// </summary>
        private string accountNumber = null;

        /// <summary>
        /// Accountname for the carrier.
        /// </summary>
        private string accountName = null;


        /// <summary>
        /// All fields start empty, with id 0 and null strings, until they are set.
        /// </summary>
        public CarrierInfo() { }

        /// <summary>
        /// Gets or sets the carrier id.
        /// </summary>
        public int CarrierId { get { return carrierId; } set { carrierId = value; } }

        /// <summary>
        /// Gets or sets carrier abbreviation.
        /// </summary>
        public string CarrierAbbreviation { get { return carrierAbbreviation; } set { carrierAbbreviation = value; } }

        /// <summary>
        /// Gets or sets the account number for the carrier.
        /// </summary>
        public string AccountNumber { get { return accountNumber; } set { accountNumber = value; } }

        /// <summary>
        /// Gets or sets the account name for the carrier.
        /// </summary>
        public string AccountName { get { return accountName; } set { accountName = value; } }
    }
}
