/*
 * Sends a UMI close only for accounts in TransParcels mode, through a package level detail
 * transmitter created once per processor with the same carrier abbreviation; other modes transmit
 * nothing. File naming and close logging are passed on to the base class.
 */
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.DataObjects.Shipping;
using System;

namespace bqc
{
    internal class UmiCloseProcessor : WeltaZo.Component.System.EdiCloseDocumentBase
    {
        protected UmiPackageLevelDetailTransmitter mrcToShpTransmitter;

        public UmiCloseProcessor(string carrierAbbreviation)
            : base(carrierAbbreviation)
        {
            mrcToShpTransmitter = new UmiPackageLevelDetailTransmitter(carrierAbbreviation);
        }

        protected override String GetCloseFileName(Account account, string closeNumber)
        {
            var output = base.GetCloseFileName(account, closeNumber);
            return output;
        }

        public override void Transmit(Account account, string closeNumber)
        {
            if (GetUmiAccountProperties(account).TransactionMode == UmiTransactionMode.TransParcels)
            {
                mrcToShpTransmitter.Transmit(account, closeNumber);
            }
        }

        protected override void WriteCloseLog(Account account, string closeNumber, DateTime closeDateTime, Boolean sucess)
        {
            base.WriteCloseLog(account, closeNumber, closeDateTime, sucess);
        }

        /// <summary>
        /// Prefers the properties already attached to the account, and loads them from the data
        /// layer only when they are missing or of another type.
        /// </summary>
        protected UmiAccountProperties GetUmiAccountProperties(Account account)
        {
            var accProps = account.AccountProperties.Item as UmiAccountProperties;

            if (accProps != null) { return accProps; }

            return UmiAccountManager.GetAccountProperties(account);
        }
    }
}
