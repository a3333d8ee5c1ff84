/*
 * A close transmitter whose constructors, Close and Transmit all have empty bodies, so it ignores
 * its site name, EDI directory, account and close number arguments.
 */
using WeltaZo.Integration.DataObjects.Management;

namespace Pelreto.Carrier.QuateTo
{
    internal class CloseDocumentRule : ShippingServices.CloseTransmitter
    {
        #region Constructors and Destructors

        public CloseDocumentRule() : this(null, null)
        {
        }

        public CloseDocumentRule(string siteName, string ediDirectory)
        {
        }

        #endregion

        #region Methods

        public void Close(Account account, string closeNumber)
        {
        }

        public override void Transmit(Account account, string closeNumber)
        {
        }

        #endregion
    }
}
