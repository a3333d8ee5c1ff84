using System;
using System.Linq;
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.DataObjects.Rating;
#if UNBUILT_NAMESPACES // no built file declares the namespaces of these using lines
using WeltaZo_LibApi;
#endif

namespace WeltaZo_LibModule.Dhl.Manifest
{
    /// <summary>
    /// Submits a close's packages to the carrier as a manifest and keeps the returned documents in
    /// retention for 60 days.
    /// </summary>
    class DhlManifest : WeltaZo.Component.System.EdiCloseDocumentBase
    {
        /// <summary>
        /// Used both as the retention dataset key and in log and exception text, so renaming it
        /// splits old and new retention records.
        /// </summary>
        public static readonly string RetentionDatasetName = "DHL eCommerce Solutions Manifest";

        public DhlManifest(string carrierAbbreviation) : base(carrierAbbreviation)
        {
        }

        /// <summary>
        /// Implementation of manifest processing for carriers.
        /// </summary>
        public override void Transmit(Account account, string closeNumber)
        {
            // Stays true unless the catch runs, so the finally block logs the real outcome.
            var success = true;
            try
            {
                var properties = account.AccountProperties.Item as
                    WeltaZo.Integration.DataObjects.Management.DhlAccountProperties;
                if (properties == null)
                {
                    properties = DhlIntegration.DhlAccountManager.GetAccount(account);
                }

                // Only e-commerce accounts are manifested; any other account type falls through
                // and is still logged as a success.
                if (properties.AccountType ==
                    WeltaZo.Integration.DataObjects.Management.DhlAccountType.Ecommerce)
                {
                    var manifestResponse = DhlIntegration.DhlDataAccess.GetCloseManifestId(account, closeNumber);

                    // A stored response for this close means the carrier call already happened, so
                    // only the documents are fetched again, and only when none are in retention
                    // yet.
                    if (string.IsNullOrEmpty(manifestResponse))
                    {
                        CallManifestApi(account, closeNumber);
                    }
                    else 
                    {
                        if(!ManifestExists(account, closeNumber))
                            ManifestExistsFlow(account, closeNumber, manifestResponse);
                    }
                }
            }
            catch (Exception e)
            {
                // Logging failures are swallowed so the wrapped exception below still reaches the
                // caller.
                try
                {
                    new App.Shipping.Support.AccountEventLogger(account).LogMessage(RetentionDatasetName + " unavailable", e.Message);
                }
                catch
                {
                }

                success = false;

                // Every failure surfaces as one instruction exception with number 900, keeping the
                // original as the inner exception.
                throw new WeltaZo.Integration.Exceptions.WeltaZoInstructionException(
                    RetentionDatasetName + " unavailable", 900, e);
            }
            finally
            {
                // Runs on success and failure alike, so each close attempt leaves one transaction
                // record.
                WriteCloseLog(account, closeNumber, DateTime.Now, success);
            }
        }

        protected void CallManifestApi(Account account, string closeNumber)
        {
            var properties = account.AccountProperties.Item as
                WeltaZo.Integration.DataObjects.Management.DhlAccountProperties;
            if (properties == null)
            {
                properties = DhlIntegration.DhlAccountManager.GetAccount(account);
            }

            var packageIds = DhlIntegration.DhlDataAccess.GetReturnTrackingNumbers(account.SiteName, closeNumber,
                account.AccountNumber);
            // A close with no packages sends nothing and saves nothing, so a later run will call
            // the carrier again.
            if (packageIds == null || packageIds.Count() == 0)
            {
                return;
            }

            // Then manifest
            var mgr = new dnI.DhlEcsClient(properties.TransactionMode);

            var request = new WeltaZo.Carriers.Dhl.Dhlecs.Api.Manifest.Request.ManifestRequest
            {
                Pickup = properties.EcsPickupNumber,
                Manifests = new System.Collections.Generic.List<WeltaZo.Carriers.Dhl.Dhlecs.Api.Manifest.Request.Manifest>
                {
                    new WeltaZo.Carriers.Dhl.Dhlecs.Api.Manifest.Request.Manifest
                    {
                        DhlPackageIds = packageIds.ToList()
                    }
                }
            };

            // The serialized request comes back through the out parameter and is the value stored
            // as the close's manifest response below.
            var manifestResponse = mgr.CloseManifest(request, out var xmlRequest);

            // An empty response throws before anything is saved, so a retry goes through the full
            // carrier call again.
            if (manifestResponse == null || manifestResponse.Count() == 0)
            {
                throw new Exception("No response from Manifest operation");
            }

            // Saved before the documents are written; if decoding or retention then fails, the
            // next run takes the refetch path instead of manifesting again.
            DhlIntegration.DhlDataAccess.SetCloseManifestId(account, closeNumber, xmlRequest);
            using (var manager = new WeltaZo.DataAccess.ClosingDocumentCollection())
            {
                // Documents expire 60 days from today's date, not from the ship date.
                var expirationDate = DateTime.Today.AddDays(60);
                for (var i = 0; i < manifestResponse.Count(); i++)
                {
                    var binaryContent = System.Convert.FromBase64String(manifestResponse.ElementAt(i).ManifestData);
                    // Each document is kept under the manifest name, the one ManifestExists checks for.
                    manager.StoreClosingDocument(account.SiteName, account.AccountNumber, Convert.ToInt32(closeNumber), RetentionDatasetName,
                        binaryContent, expirationDate);
                }
            }
        }

        //GetManifest
        protected void ManifestExistsFlow(Account account, string closeNumber, string manfiestId)
        {
            var properties = account.AccountProperties.Item as
                WeltaZo.Integration.DataObjects.Management.DhlAccountProperties;
            if (properties == null)
            {
                properties = DhlIntegration.DhlAccountManager.GetAccount(account);
            }

            var mgr = new dnI.DhlEcsClient(properties.TransactionMode);

            // The stored manifest response string is passed as the manifest id.
            var manifestResponse = mgr.DownloadManifest(properties.EcsPickupNumber, manfiestId);

            // An empty or null reply stores nothing, so the next run checks and refetches again.
            if (manifestResponse != null && manifestResponse.Count() > 0)
            {
                using (var manager = new WeltaZo.DataAccess.ClosingDocumentCollection())
                {
                    var expirationDate = DateTime.Today.AddDays(60);
                    for (var i = 0; i < manifestResponse.Count(); i++)
                    {
                        var binaryContent = System.Convert.FromBase64String(manifestResponse.ElementAt(i).ManifestData);
                        manager.StoreClosingDocument(account.SiteName, account.AccountNumber, Convert.ToInt32(closeNumber), RetentionDatasetName,
                            binaryContent, expirationDate);
                    }
                }
            }
        }

        protected bool ManifestExists(Account account, string closeNumber)
        {
            using (var manager = new WeltaZo.DataAccess.ClosingDocumentCollection())
            {
                // Checks the manifest name, the one both save paths write with.
                return manager.ClosingDocumentExists(account.SiteName, account.AccountNumber, Convert.ToInt32(closeNumber), RetentionDatasetName);
            }
        }
    }
}
