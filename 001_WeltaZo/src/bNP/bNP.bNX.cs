namespace bNP
{
#if UNBUILT_NAMESPACES // no built file declares the namespaces of these using lines
    using bQt;
#endif
    using WeltaZo.Carriers.Pbi.Api.Closeout.Request;
    using WeltaZo.Carriers.Pbi.Api.Closeout.Response;
    using Parameter = WeltaZo.Carriers.Pbi.Api.Closeout.Request.Parameter;
    using WeltaZo.Core.Resources;
    using WeltaZo.Integration.DataObjects.Management;
    using WeltaZo.Integration.DataObjects.Shipping;
    using WeltaZo.Integration.Exceptions;
    using WeltaZo.Integration.Resources;
    using WeltaZo.Integration.Resources.Logging;
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Closes a carrier account: sends the closeout manifest, runs the base close, then refreshes
    /// the site's services. Closing by subset is rejected.
    /// </summary>
    internal class PbiCloseProcessor : WeltaZo.CarrierCoreServices.ShipmentClose
    {
        public override string CloseAccountBatch(int subsetId, Account account)
        {
            throw App.Shipping.Support.ShipmentHelpers.CreateException(MessageKeys.Exceptions.Closing.ClosingSubsetNotSupported);
        }

        protected override void Close(Account account, int closeNumber, DateTime closeDateTime)
        {
            // The closeout is sent before the base close; if it throws, the base close and
            // refreshes do not run.
            this.SubmitCloseout(account, closeNumber, closeDateTime);

            base.Close(account, closeNumber, closeDateTime);

            // Both refreshes run after the close so the site sees the closed state; their failures
            // are only logged.
            this.RefreshShippingService(account.SiteName);
            this.RefreshReportService(account.SiteName);
        }

        protected virtual void SubmitCloseout(Account account, int closeNumber, DateTime closeDateTime)
        {
            var accountProps = PbiCarrier.Data.PbiAccountData.GetAccountProperties(account);

            if (accountProps == null)
            {
                throw new ManagementException(MessageManager.GetMessage(MessageKeys.Exceptions.Parameters.Required, "Account.AccountProperties.PbiAccountProperties"), MessageManager.GetMessageNumber(MessageKeys.Exceptions.Parameters.Required));
            }

            // Accounts with no carrier facility id skip the carrier closeout and no manifest
            // number is stored.
            if (string.IsNullOrEmpty(accountProps.CarrierFacilityID))
            {
                return;
            }

            var request = new CloseoutRequest()
            {
                Carrier = "PBCS",
                Parameters = new List<Parameter>()
                {
                    new Parameter()
                    {
                        Name = "SHIPPER_ID",
                        Value = accountProps.ShipperID
                    },
                    new Parameter()
                    {
                        Name = "CLIENT_ID",
                        Value = accountProps.ClientID
                    },
                    new Parameter()
                    {
                        Name = "CARRIER_FACILITY_ID_1",
                        Value = accountProps.ClientFacilityID
                    }
                },
                SubmissionDate = DateTime.Today.ToString("yyyy-MM-dd")
            };

            var apiClient = new WeltaZo.Carriers.Pbi.Api.PbiApiClient(accountProps.TransactionMode);

            ShortGuid transactionId = new ShortGuid(Guid.NewGuid());

            var response = apiClient.Closeout(request, transactionId);

            // The manifest number is recorded only when the service returns one; an empty response
            // leaves the close without it.
            if (response != null && !string.IsNullOrEmpty(response.ManifestId))
            {
                PbiCarrier.Data.PbiCloseData.SetCloseReference(account, closeNumber, response.ManifestId);
            }
        }

        protected virtual void RefreshShippingService(string siteName)
        {
            if (string.IsNullOrEmpty(siteName))
            {
                return;
            }

            try
            {
                using (var client = new zq.ShippingDocumentTBL())
                {
                    client.CleanupShippingDocuments(siteName);
                }
            }
            catch (Exception e)
            {
                var logger = new SimpleLogging();
                logger.Log(e);
            }
        }

        protected virtual void RefreshReportService(string siteName)
        {
            if (string.IsNullOrEmpty(siteName))
            {
                return;
            }

            try
            {
                using (var client = new WeltaZo.DataAccess.ClosingDocumentCollection())
                {
                    client.DeleteClosingDocuments(siteName);
                }
            }
            catch (Exception e)
            {
                var logger = new SimpleLogging();
                logger.Log(e);
            }
        }
    }
}
