using System;
using System.Linq;
using WeltaZo.Core;
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.DataObjects.Shipping;
using WeltaZo.Integration.Exceptions;

namespace WeltaZo
{
    internal sealed class UpgContextValidator
    {
        /// <summary>
        /// Only static validators; instances cannot be created.
        /// </summary>
        private UpgContextValidator()
        {
        }

        /// <summary>
        /// Validates the NMFC codes of the shipment's freight items.
        /// </summary>
        /// <param name="context">Context</param>
        /// <returns>false if a freight item has a missing or invalid NMFC code</returns>
        public static bool ValidateFreightItemNmfcCode(Context context)
        {
            // A missing context or shipment has nothing to check and passes.
            if (context == null || context.shipment == null)
            {
                return true;
            }

            // If this is one of the custom Freight carriers, the Shipment object won't have any FreightItems
            if (context.shipment.FreightDetail == null || context.shipment.FreightDetail.FreightItems == null)
            {
                return true;
            }

            foreach (var freightItem in context.shipment.FreightDetail.FreightItems)
            {
                // Null freight items are skipped rather than failing validation.
                if (freightItem == null)
                {
                    continue;
                }

                // For Upg integration, we require NMFC code for all freight items
                if (string.IsNullOrWhiteSpace(freightItem.NmfcItem)) 
                {
                    return false;
                }
                //UPG5810407
				// For UPG integration, we require NMFC code to be between 4 and 8 characters long 
				var nmfcCode = freightItem.NmfcItem.NmfcCode();
				// The derived code must be 4 to 8 characters inclusive. Example: 4 or 8 characters
				// pass, 3 or 9 fail.
				if(nmfcCode.Length < 4 || nmfcCode.Length > 8) 
				{
					return false;
				}
            }

            // Return true only if all freight items were validated, otherwise return false
            return true;
        }
        //UPG5867657 - Start Freight Validation
        /// <summary>
        /// Validates that an undeliverable notification address is set when email notification is requested.
        /// </summary>
        /// <param name="context">Context</param>
        /// <returns>false if email notification is requested without an undeliverable address</returns>
        public static bool ValidateNotificationAddresses(Context context)
        {
            if (context == null || context.shipment == null)
            {
                return true;
            }

            if (context.shipment.SpecialServices == null || context.shipment.SpecialServices.Length == 0)
            {
                return true;
            }

            // The prefix match ignores case. Without a site account the check is skipped and the
            // shipment passes.
            if (context.shipment.SpecialServices.Any((SpecialService x) => x.SpecialServiceName.StartsWith("Email Notification", StringComparison.OrdinalIgnoreCase)) && context.shipment.SiteAccount != null)
            {
                var account = WeltaZo.Core.Site.GetBySiteName(context.shipment.ShipmentIdentifier.SiteName).GetUpgAccount(context.shipment.SiteAccount);

                // When the account was loaded without its properties, they are read from the
                // properties manager instead.
                if (account.AccountProperties == null || account.AccountProperties.Item == null)
                {
                    //no account properties retrieved with the account, load them for the account
                    return !string.IsNullOrEmpty(UpgAccountPropertiesManager.Instance.GetAccountProperties(account).EmailNotificationUndeliverableAddress);
                }
                // Passes only when an undeliverable address is set; null or empty fails.
                return !string.IsNullOrEmpty((account.AccountProperties.Item as UpgAccountProperties).EmailNotificationUndeliverableAddress);
            }

            return true;
        }

        /// <summary>
        /// Validate if Ltl-Small is setup without any freight items
        /// </summary>
        /// <param name="context">Context</param>
        /// <returns>bool</returns>
        public static bool ValidateLtlSmallNoFreightItem(Context context)
        {
            if (context == null || context.shipment == null)
            {
                return true;
            }

            // Shipments with no special services pass without any freight item check.
            if (context.shipment.SpecialServices == null || context.shipment.SpecialServices.Length == 0)
            {
                return true;
            }

            //if special services are set but there's no freight items setup, return false
            if ((context.shipment.FreightDetail == null || context.shipment.FreightDetail.FreightItems == null || context.shipment.FreightDetail.FreightItems.Count() == 0))
            {
                // Any special service with no freight items fails, and an empty item list counts
                // the same as a missing one.
                return false;
            }
			
			return true;
		}
		//UPG5867657 End		
    }
}
