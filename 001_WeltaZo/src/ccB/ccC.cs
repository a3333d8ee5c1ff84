using System.Linq;
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.DataObjects.Shipping;
using qg;
using at;
using WeltaZo.Integration.Resources;

namespace ccB
{
    /// <summary>
    /// A shipment collection of validations.
    /// </summary>
    internal class FreightCarrierValidationCollection : qg.rh
    {
        public FreightCarrierValidationCollection(qg.qZ context)
        {
            // Each context kind adds only its own validators. Shipment-level checks are registered
            // under qF, and the package dimension check under qG.
            if (context.rc == qX.qF)
            {
                this.Add(new qM() { qT = qE.qF, qN = FreightCarrierValidators.HasFreightDetailForFreightRating, qW = MessageKeys.Exceptions.Shipping.FreightRatingRequiresBillOfLading });
                this.Add(new qM() { qT = qE.qF, qN = FreightCarrierValidators.HasFreightClassForFreightRating, qW = MessageKeys.Exceptions.Shipping.FreightRatingRequiresFreightClass });
                this.Add(new qM() { qT = qE.qF, qN = FreightCarrierValidators.IsProNumberConfigurationComplete, qW = MessageKeys.Exceptions.Shipping.PronumberConfigurationNotComplete });
            }

            if (context.rc == qX.qG)
            {
                this.Add(new qM() { qT = qE.qG, qN = FreightCarrierValidators.IsLengthLongestDimension, qW = MessageKeys.Exceptions.Validation.Package.DimensionLength });
            }
        }

    }

    /// <summary>
    /// A collection of validators.
    /// </summary>
    internal sealed class FreightCarrierValidators
    {
        private FreightCarrierValidators()
        {
        }

        static FreightCarrierValidators()
        {
        }

        /// <summary>
        /// Tests that a bill of lading will be generated for freight rating.
        /// </summary>
        /// <param name="context">Context for the validation.</param>
        /// <returns>True if passed, else false.</returns>
        public static bool HasFreightDetailForFreightRating(qg.qZ context)
        {
            // Every validator passes when the context, shipment or account properties are missing,
            // so only data that is present is checked.
            if (context == null || context.gC == null)
            {
                return true;
            }

            // Any freight item at all satisfies this check. Whether each item has a class is
            // checked separately.
            if (context.gC.FreightDetail != null && context.gC.FreightDetail.FreightItems != null && context.gC.FreightDetail.FreightItems.Count() > 0)
            {
                return true;
            }

            GenAccountProperties properties = FreightCarrierAccountHelper.GetAccountProperties(context);
            if (properties == null)
            {
                return true;
            }

            if (properties.FreightRateActive.GetValueOrDefault())
            {
                // PELRETO requires a freight detail to be produced for freight rating.
                // Return false since PELRETO does not implement a fallback
                // This is a package validation error because a valid rating can occur if this validation fails
                // as the core logic will handle the actual packages.
                return false;
            }

            return true;
        }

        public static bool HasFreightClassForFreightRating(qg.qZ context)
        {
            if (context == null || context.gC == null)
            {
                return true;
            }

            GenAccountProperties properties = FreightCarrierAccountHelper.GetAccountProperties(context);
            if (properties == null)
            {
                return true;
            }

            if (properties.FreightRateActive.GetValueOrDefault())
            {
                // PELRETO requires freight class to be defined at the package-level.

                if (context.gC.FreightDetail != null && context.gC.FreightDetail.FreightItems != null)
                {
                    foreach (FreightItem item in context.gC.FreightDetail.FreightItems)
                    {
                        if (string.IsNullOrEmpty(item.FreightClass))
                        {
                            return false;
                        }
                    }
                }
            }

            return true;
        }

        public static bool IsProNumberConfigurationComplete(qg.qZ context)
        {
            if (context == null || context.gC == null)
            {
                return true;
            }

            GenAccountProperties properties = FreightCarrierAccountHelper.GetAccountProperties(context);
            if (properties == null)
            {
                return true;
            }

            if (properties.ProNumberRequired.GetValueOrDefault())
            {
                // The length must parse through ShipmentHelpers.ParseInt, and both begin and end must be non-blank.
                // These apply only when a pro number is required.
                if (App.Shipping.Support.ShipmentHelpers.ParseInt(properties.ProNumberLength) == null)
                {
                    return false;
                }

                if (string.IsNullOrWhiteSpace(properties.ProNumberBegin))
                {
                    return false;
                }

                if (string.IsNullOrWhiteSpace(properties.ProNumberEnd))
                {
                    return false;
                }
            }

            return true;
        }

        public static bool IsLengthLongestDimension(qg.qZ context)
        {
            // This check needs a package (gE) as well as a shipment.
            if (context == null || context.gC == null || context.gE == null)
            {
                return true;
            }

            GenAccountProperties properties = FreightCarrierAccountHelper.GetAccountProperties(context);
            if (properties != null)
            {
                // The check applies only to package-rated accounts. Freight-rated or unrated
                // accounts always pass.
                if (properties.FreightRateActive.GetValueOrDefault() == false)
                {
                    if (properties.Rated.GetValueOrDefault())
                    {
                        // PELRETO package rated can fail because of defect in weltazo api. This is the basic validation
                        return context.gE.Length >= context.gE.Height && context.gE.Length >= context.gE.Width;
                    }
                }
            }

            return true;
        }
    }

    internal sealed class FreightCarrierAccountHelper
    {
        private FreightCarrierAccountHelper()
        {
        }

        static FreightCarrierAccountHelper()
        {
        }

        public static GenAccountProperties GetAccountProperties(qg.qZ context)
        {
            if (context != null && context.gC != null && context.gC.SiteAccount != null)
            {
                // The site name comes from the shipment identifier, and the account from the
                // shipment's site account.
                Account account = at.dD.dK.eA(context.gC.ShipmentIdentifier.SiteName).GetAccount(context.gC.SiteAccount);

                return ((account.AccountProperties == null) || (account.AccountProperties.Item == null))
                       ? WeltaZo.Management.GenAccountDataAccess.GetProperties(account)
                       : account.AccountProperties.Item as GenAccountProperties;
            }

            return null;
        }

        public static bool IsReservedAccount(qg.qZ context)
        {
            // The account number is compared case-insensitively with a fixed value.
            return ((context != null) && (context.gC != null) && (context.gC.SiteAccount != null) && (string.Compare(context.gC.SiteAccount.SiteAccountNumber, "123555", true) == 0));
        }
    }


}
