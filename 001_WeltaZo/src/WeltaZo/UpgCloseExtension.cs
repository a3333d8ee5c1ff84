using System;
using WeltaZo.Core;
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.DataObjects.Shipping;
using WeltaZo.Integration.DataObjects.Rating;
using WeltaZo.RatingService;
using WeltaZo.Integration.Resources;
using WeltaZo.Integration.Resources.Logging;

namespace WeltaZo
{
    //UPG5646918 - Start - Closing
	/// <summary>
	/// Upg Close Extension
	/// </summary>
	internal class UpgCloseExtension : PublicIpsClosingService
    {
        /// <summary>
        /// Closing a subset is not supported; always throws
        /// </summary>
        /// <param name="subsetId">Id of subset to be closed</param>
        /// <param name="account">UPG Account</param>
        /// <returns> name of closeout manifest</returns>
        public override string Close(int subsetId, Account account)
        {
            throw MessageKeys.Exceptions.Closing.ClosingSubsetNotSupported.ToWeltaZoException();
        }

        /// <summary>
        /// Closes the carrier manifest and copies the label file for the account's site
        /// </summary>
        /// <param name="closeNumber">manifest number to be closed</param>
        /// <param name="closeDateTime">DateTime of close</param>
        /// <param name="account">WeltaZo.DataObjects.Management.Account</param>
        protected override void CloseCarrierManifest(WeltaZo.Integration.DataObjects.Management.Account account, int closeNumber, DateTime closeDateTime)
        {
            // The base close must finish first so that the label file is copied only for a
            // manifest that is already closed.
            base.CloseCarrierManifest(account, closeNumber, closeDateTime);
            //copy the label file to Upg LabelDestination using File Transfer Settings
            CopyUpgLabelFile(account.SiteName);
        }

        protected virtual void CopyUpgLabelFile(string siteName)
        {
            // Without a site name there is no label file to copy, so nothing is done.
            if (string.IsNullOrEmpty(siteName))
            {
                return;
            }

            // A copy failure is logged and not thrown, so the manifest stays closed and the close
            // is not reported as failed.
            try
            {
                UpgContainerExtension.CopyUpgLabelFile(siteName);
            }
            catch (Exception exception)
            {
                SimpleLogging logging = new SimpleLogging();
                logging.Log(exception);
            }
        }
    }
    //UPG5646918 - End - Closing
}
