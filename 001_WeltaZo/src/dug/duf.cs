/*
 * Sends the close to ASC for one account. It takes the account's ASC properties from the account
 * object, or loads them from the repository when absent, and posts a close-dispatch request. A
 * missing or non-2xx reply becomes a ShipperFaultException.
 */
using Bx;
using WeltaZo.Integration.Resources;

namespace dug
{
    internal class duf : WeltaZo.Component.System.EdiCloseDocumentBase
    {
        public duf(string carrierAbbreviation) : base(carrierAbbreviation)
        {
        }

        public override void Transmit(WeltaZo.Integration.DataObjects.Management.Account account, string closeNumber)
        {
            WeltaZo.Integration.DataObjects.Management.AscAccountProperties ascAccountProperties = account.AccountProperties.Item as WeltaZo.Integration.DataObjects.Management.AscAccountProperties;
            // Properties not already attached to the account are loaded from the ASC account
            // repository.
            if (ascAccountProperties == null)
            {
                ascAccountProperties = AscAccounts.AscAccountRepository.LoadAscAccountProperties(account);
            }

            WeltaZo.Carriers.Asc.Api.CloseDispatchRequest carrierApiRequest = new WeltaZo.Carriers.Asc.Api.CloseDispatchRequest
            {
                AccountNumber = ascAccountProperties.ShipperNumber,
                DispatchNumber = new System.Collections.Generic.List<string> { "0" },
                SubAccountNumber = ascAccountProperties.SubaccountNumber
            };

            // The account's TransactionMode selects how the client is set up.
            WeltaZo.Carriers.Asc.Api.CloseDispatchResponse carrierApiResults = new WeltaZo.Carriers.Asc.Api.AscShipClient(ascAccountProperties.TransactionMode).CloseDispatch(carrierApiRequest);

            if (carrierApiResults == null || carrierApiResults.ResponseStatus == null)
            {
                throw new ShippingIntegration.ShipperFaultException("Close Dispatch failed. Response form ASC is not valid");
            }

            // Any status outside 200 through 299 throws with the carrier's message appended;
            // success returns nothing.
            if (carrierApiResults.ResponseStatus.ResponseStatusCode < 200 || carrierApiResults.ResponseStatus.ResponseStatusCode > 299)
            {
                //something went wrong
                throw new ShippingIntegration.ShipperFaultException("Close Dispatch package failed  " + carrierApiResults.ResponseStatus.ResponseStatusMessage);
            }
            
        }
    }

}
