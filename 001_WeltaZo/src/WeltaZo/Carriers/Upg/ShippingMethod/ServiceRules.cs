/*
 * Static rule checks on a shipment context that return true when the rule passes or does not
 * apply, and false when it fails. Each check reads gC from the context and treats a null context
 * or null gC as passing.
 */
using WeltaZo.Integration.DataObjects.Management;
using System;
using System.Linq;

namespace WeltaZo.Carriers.Upg.ShippingMethod
{
    internal sealed class ServiceRules
    {
        /// <summary>
        /// A private constructor keeps the class from being instantiated, since every member is
        /// static.
        /// </summary>
        private ServiceRules()
        {
        }

        /// <summary>
        /// Fails when any non-null freight item has a blank NmfcItem, or when fe of that value is
        /// shorter than 4 or longer than 8 characters; a 3-character result returns false. Null
        /// items are skipped, and missing freight detail passes.
        /// </summary>
        public static bool HasValidNmfcItems(qg.qZ context)
        {
            if (context == null || context.gC == null)
            {
                return true;
            }

            if (context.gC.FreightDetail == null || context.gC.FreightDetail.FreightItems == null)
            {
                return true;
            }

            foreach (var item in context.gC.FreightDetail.FreightItems)
            {
                if (item == null)
                {
                    continue;
                }

                if (string.IsNullOrWhiteSpace(item.NmfcItem))
                {
                    return false;
                }

                var numericNmfc = App.Shipping.Support.ShipmentHelpers.fe(item.NmfcItem);
                if (numericNmfc.Length < 4 || numericNmfc.Length > 8)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Applies only when some special service name starts with "Email Notification" (case
        /// ignored) and a site account is set. In that case it passes only if the account's
        /// undeliverable address is non-empty.
        /// </summary>
        public static bool HasUndeliverableEmailAddress(qg.qZ context)
        {
            if (context == null || context.gC == null)
            {
                return true;
            }

            if (context.gC.SpecialServices == null || context.gC.SpecialServices.Length == 0)
            {
                return true;
            }

            if (context.gC.SpecialServices.Any(x => x.SpecialServiceName.StartsWith("Email Notification", StringComparison.OrdinalIgnoreCase)) && context.gC.SiteAccount != null)
            {
                var remoteAccount = at.dD.dK.eA(context.gC.ShipmentIdentifier.SiteName).GetAccount(context.gC.SiteAccount);
                // When the account has no properties item, the address is read through aGE.YS.aGF
                // instead of the UpgAccountProperties cast.
                if (remoteAccount.AccountProperties == null || remoteAccount.AccountProperties.Item == null)
                {
                    return !string.IsNullOrEmpty(aGE.YS.aGF(remoteAccount).EmailNotificationUndeliverableAddress);
                }
                return !string.IsNullOrEmpty((remoteAccount.AccountProperties.Item as UpgAccountProperties).EmailNotificationUndeliverableAddress);
            }

            return true;
        }

        /// <summary>
        /// Passes when there are no special services. Once any special service exists, of whatever
        /// kind, the freight detail must hold at least one item.
        /// </summary>
        public static bool HasFreightItems(qg.qZ context)
        {
            if (context == null || context.gC == null)
            {
                return true;
            }

            if (context.gC.SpecialServices == null || context.gC.SpecialServices.Length == 0)
            {
                return true;
            }

            if (context.gC.FreightDetail == null || context.gC.FreightDetail.FreightItems == null || !context.gC.FreightDetail.FreightItems.Any())
            {
                return false;
            }

            return true;
        }
    }
}
