using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.DataObjects.Shipping;
using WeltaZo.Integration.Resources;
using App.Shipping.Support;
using SiteService = WeltaZo.Integration.DataObjects.Shipping.SiteService;

namespace ase
{
    /// <summary>
    /// Shipment validator contains contratint validations related to a shipment.
    /// </summary>
    internal sealed class ShipmentValidator
    {
        /// <summary>
        /// Only a private constructor exists, so the class is never instantiated and every member
        /// is a static check called with a qg.qZ request context.
        /// </summary>
        private ShipmentValidator()
        {
        }

        /// <summary>
        /// Determines whether [is shipper number valid] [the specified send shipment request arguments].
        /// </summary>
        /// <param name="context"></param>
        /// <returns>
        ///   <c>true</c> if [is shipper number valid] [the specified send shipment request arguments]; otherwise, <c>false</c>.
        /// </returns>
        public static bool IsShipperNumberValid(qg.qZ context)
        {
            if (context == null || context.gC == null)
            {
                return true;
            }

            // With no bX the account property is not looked up, so the six-character rule only
            // applies when bX has a value.
            if (string.IsNullOrEmpty(context.bX))
            {
                return true;
            }

            var dalsalorAccountProperty = context.GetRequestContext();

            if (dalsalorAccountProperty == null || string.IsNullOrEmpty(dalsalorAccountProperty.ShipperNumber))
            {
                return false;
            }

            // Length is the only format rule here. "A1B2C3" passes and "A1B2C" fails; the
            // characters themselves are not checked.
            if (dalsalorAccountProperty.ShipperNumber.Length != 6)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Determines whether [is dalsalor origin not HI] [the specified send shipment request arguments].
        /// </summary>
        /// <param name="context"></param>
        /// <returns>
        ///   <c>true</c> if [is dalsalor origin not HI] [the specified send shipment request arguments]; otherwise, <c>false</c>.
        /// </returns>
        public static bool IsDalsalorOriginNotHawaii(qg.qZ context)
        {
            if (context == null || context.gC == null)
            {
                return true;
            }

            if (string.IsNullOrEmpty(context.bX))
            {
                return true;
            }

            if (!(context.gC.RequestedService.Item is SiteService siteService))
            {
                return true;
            }

            if (new[] { "DALSALOR3", "UPSIC" }.Contains(siteService.CarrierServiceCode))
            {
                // The certification lookup ignores case under the current culture. FirstOrDefault
                // returns null when no entry has that abbreviation, and that case falls through to
                // the seller lookup below.
                var dalsalorCert = WeltaZoConfig.GetCertificationInfo().FirstOrDefault(c => c.Abbreviation.Equals("DALSALOR", StringComparison.CurrentCultureIgnoreCase));

                // The ship-from address is used only when certification is enabled and the origin
                // country is "UNITED STATES", compared without regard to case. Any other origin
                // country falls through to the seller's stored address.
                if (dalsalorCert != null && dalsalorCert.Enabled && context.gC.ShipFromAddress.CountryName.Equals("UNITED STATES", StringComparison.InvariantCultureIgnoreCase))
                {
                    // This comparison is ordinal and case-sensitive, so "HI" fails the check and
                    // "hi" passes.
                    return !context.gC.ShipFromAddress.State.Equals("HI");
                }

                // When no seller property is found for bX, the method reaches the final return and
                // the request passes.
                var sellerPropertyInfo = at.dD.dK.eA(context.bX);

                if (sellerPropertyInfo != null)
                {
                    return !sellerPropertyInfo.SiteAddress.State.Equals("HI");
                }
            }

            return true;
        }

        /// <summary>
        /// Determines whether [is dest. state valid] [the specified send shipment request arguments].
        /// </summary>
        /// <param name="context"></param>
        /// <returns>
        ///   <c>true</c> if [is dest. state valid] [the specified send shipment request arguments]; otherwise, <c>false</c>.
        /// </returns>
        public static bool IsDestinationStateValid(qg.qZ context)
        {
            if (context == null || context.gC == null)
            {
                return true;
            }

            if (context.gC.ShipToAddress == null)
            {
                return false;
            }

            var siteService = context.gC.RequestedService.Item as SiteService;

            if (siteService == null)
            {
                return true;
            }

            // The registry is keyed by the shipment's SiteName, not by bX. Some other checks key
            // it by bX, so the two lookups can give different entries.
            var siteServices = new SiteServiceInspector(context.gC.ShipmentIdentifier.SiteName, siteService.SiteServiceCode);

            // For a SurePost service, the state is validated by dHM regardless of the destination
            // country. Otherwise the country-specific converter decides.
            if (siteServices.IsSpDalsalorUsps)
            {
                return RatingLookups.CountryLookup.RegionCodes.UsStateCodes.IsAnyUsRegionCode(context.gC.ShipToAddress.State);
            }

            var conver = new DalsalorCountry(context.gC.ShipToAddress.CountryName);

            return conver.IsValidState(context.gC.ShipToAddress.State);
        }

        /// <summary>
        /// Determines whether [is dest. postal code valid] [the specified send shipment request arguments].
        /// </summary>
        /// <param name="context"></param>
        /// <returns>
        ///   <c>true</c> if [is dest. postal code valid] [the specified send shipment request arguments]; otherwise, <c>false</c>.
        /// </returns>
        public static bool IsDestinationPostalCodeValid(qg.qZ context)
        {
            if (context == null || context.gC == null)
            {
                return true;
            }

            if (context.gC.ShipToAddress == null)
            {
                return false;
            }

            var converter = new DalsalorCountry(context.gC.ShipToAddress.CountryName);

            return converter.IsValidPostalCode(context.gC.ShipToAddress.PostalCode);
        }

        /// <summary>
        /// Determines whether [is phone number valid] [the specified send shipment request arguments].
        /// </summary>
        /// <param name="context"></param>
        /// <returns>
        ///   <c>true</c> if [is phone number valid] [the specified send shipment request arguments]; otherwise, <c>false</c>.
        /// </returns>
        public static bool IsPhoneNumberValid(qg.qZ context)
        {
            if (context == null || context.gC == null)
            {
                return true;
            }

            if (context.gC.ShipToAddress == null)
            {
                return false;
            }

            // CountryName is dereferenced directly here, so a ship-to address with a null
            // CountryName does not reach the phone check.
            if (context.gC.ShipToAddress.CountryName.Equals("united states", StringComparison.InvariantCultureIgnoreCase) || context.gC.ShipToAddress.CountryName.Equals("puerto rico", StringComparison.InvariantCultureIgnoreCase))
            {
                return true;
            }

            if (string.IsNullOrEmpty(context.gC.ShipToAddress.PhoneNumber))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Determines whether [is phone number or email valid] [the specified send shipment request arguments].
        /// </summary>
        /// <param name="context"></param>
        /// <returns>
        ///   <c>true</c> if [is phone number or email valid] [the specified send shipment request arguments]; otherwise, <c>false</c>.
        /// </returns>
        public static bool IsPhoneNumberOrEmailValid(qg.qZ context)
        {
            if (context == null || context.gC == null)
            {
                return true;
            }

            if (context.gC.ShipToAddress == null)
            {
                return false;
            }

            if (ajy.ame.amg >= 5130 && string.IsNullOrEmpty(context.gC.ShipToAddress.PhoneNumber) && string.IsNullOrEmpty(context.gC.ShipToAddress.EmailAddress))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Determines whether [is website add billing option value valid] [the specified send shipment request arguments].
        /// </summary>
        /// <param name="context"></param>
        /// <returns>
        ///   <c>true</c> if [is website add billing option value valid] [the specified send shipment request arguments]; otherwise, <c>false</c>.
        /// </returns>
        public static bool IsBillingOptionValueValid(qg.qZ context)
        {
            if (context == null || context.gC == null)
            {
                return true;
            }

            if (context.gC.SpecialServices == null || context.gC.SpecialServices.Length == 0)
            {
                return true;
            }

            foreach (var specialService in context.gC.SpecialServices)
            {
                // EndsWith matches plain "Billing Options" as well as prefixed names such as
                // "International Billing Options", so whichever matching service comes first in
                // the array decides the result.
                if (specialService.SpecialServiceName.EndsWith("Billing Options", StringComparison.InvariantCultureIgnoreCase))
                {
                    // The first option's value selects the billing mode, compared without regard
                    // to case. Any mode other than "C" ends the loop and the request passes.
                    if (!specialService.SpecialServiceOptions[0].Value.Equals("C", StringComparison.InvariantCultureIgnoreCase))
                    {
                        return true;
                    }

                    var option = new ReferenceValue(specialService);

                    // An empty account number is not rejected here. Requiring a value is left to
                    // the checks for the other billing modes.
                    if (string.IsNullOrEmpty(option.SecondValue))
                    {
                        return true;
                    }

                    return DalsalorAccountNumber.IsValid(option.SecondValue);
                }
            }

            return true;
        }

        /// <summary>
        /// Determines whether [is no account number with transportation paid by receiver] [the specified send shipment request arguments].
        /// </summary>
        /// <param name="context"></param>
        /// <returns>
        ///   <c>true</c> if [is no account number with transportation paid by receiver] [the specified send shipment request arguments]; otherwise, <c>false</c>.
        /// </returns>
        public static bool IsReceiverAccountNumberProvided(qg.qZ context)
        {
            if (context == null || context.gC == null)
            {
                return true;
            }

            if (context.gC.SpecialServices == null || context.gC.SpecialServices.Length == 0)
            {
                return true;
            }

            foreach (var specialService in context.gC.SpecialServices)
            {
                if (specialService.SpecialServiceName.EndsWith("Billing Options", StringComparison.InvariantCultureIgnoreCase))
                {
                    // Unlike the "C" check above, this one keeps looping after a matching service
                    // with mode "R" and a non-empty aG. A later matching service can still fail
                    // the request.
                    if (!specialService.SpecialServiceOptions[0].Value.Equals("R", StringComparison.InvariantCultureIgnoreCase))
                    {
                        return true;
                    }

                    var option = new ReferenceValue(specialService);

                    if (string.IsNullOrEmpty(option.SecondValue))
                    {
                        return false;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Determines whether [is valid requesting user credit card] [the specified send shipment request arguments].
        /// </summary>
        /// <param name="context"></param>
        /// <returns>
        ///   <c>true</c> if [is valid requesting user credit card] [the specified send shipment request arguments]; otherwise, <c>false</c>.
        /// </returns>
        public static bool IsValidRequestingUserCreditCard(qg.qZ context)
        {
            if (context == null || context.gC == null)
            {
                return true;
            }

            if (context.gC.SpecialServices == null || context.gC.SpecialServices.Length == 0)
            {
                return true;
            }

            foreach (var specialService in context.gC.SpecialServices)
            {
                if (specialService.SpecialServiceName.EndsWith("Billing Options", StringComparison.InvariantCultureIgnoreCase))
                {
                    if (!specialService.SpecialServiceOptions[0].Value.Equals("R", StringComparison.InvariantCultureIgnoreCase))
                    {
                        return true;
                    }

                    var option = new ReferenceValue(specialService);

                    return DalsalorAccountNumber.IsValid(option.SecondValue);
                }
            }

            return true;
        }

        /// <summary>
        /// Determines whether [is receiver billing without returns] [the specified send shipment request arguments].
        /// </summary>
        /// <param name="context"></param>
        /// <returns>
        ///   <c>true</c> if [is receiver billing without returns] [the specified send shipment request arguments]; otherwise, <c>false</c>.
        /// </returns>
        public static bool IsReceiverBillingWithoutReturns(qg.qZ context)
        {
            if (context == null || context.gC == null)
            {
                return true;
            }

            if (context.gC.SpecialServices == null || context.gC.SpecialServices.Length == 0)
            {
                return true;
            }

            if (context.gC.SpecialServices == null || context.gC.SpecialServices.Length == 0)
            {
                return true;
            }

            // Only the first service whose name ends with "Billing Options" is considered. Its
            // option array is checked for null and for being empty before element 0 is read.
            var specService = context.gC.SpecialServices.FirstOrDefault(x => x.SpecialServiceName.EndsWith("Billing Options", StringComparison.InvariantCultureIgnoreCase));

            if (specService == null || specService.SpecialServiceOptions == null || specService.SpecialServiceOptions.Length == 0)
            {
                return true;
            }

            if (!specService.SpecialServiceOptions[0].Value.Equals("R", StringComparison.InvariantCultureIgnoreCase))
            {
                return true;
            }

            // Both prefixes are matched without regard to case. "returns print label" fails here
            // just as "Returns Print Label" does.
            if (context.gC.SpecialServices.Count(x => x.SpecialServiceName.StartsWith("Returns", StringComparison.InvariantCultureIgnoreCase)) > 0)
            {
                return false;
            }

            if (context.gC.SpecialServices.Count(x => x.SpecialServiceName.StartsWith("DALSALOR Returns", StringComparison.InvariantCultureIgnoreCase)) > 0)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Determines whether [is return email valid] [the specified send shipment request arguments].
        /// </summary>
        /// <param name="context"></param>
        /// <returns>
        ///   <c>true</c> if [is return email valid] [the specified send shipment request arguments]; otherwise, <c>false</c>.
        /// </returns>
        public static bool IsReturnEmailValid(qg.qZ context)
        {
            if (context == null || context.gC == null)
            {
                return true;
            }

            if (context.gC.SpecialServices == null || context.gC.SpecialServices.Length == 0)
            {
                return true;
            }

            var specService = context.gC.SpecialServices.FirstOrDefault(x => x.SpecialServiceName.Equals("Returns Electronic Return Label", StringComparison.InvariantCultureIgnoreCase));

            if (specService != null)
            {
                var option = new ReferenceValue(specService);

                try
                {
                    // MailAddress throws for a null, empty or malformed string; the catch turns
                    // any of those into false.
                    var address = new System.Net.Mail.MailAddress(option.ThirdValue);
                    return address.Address == option.ThirdValue;
                }
                catch
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Determines whether [is no account] [the specified send shipment request arguments].
        /// </summary>
        /// <param name="context"></param>
        /// <returns>
        ///   <c>true</c> if [is no account] [the specified send shipment request arguments]; otherwise, <c>false</c>.
        /// </returns>
        public static bool IsThirdPartyAccountProvided(qg.qZ context)
        {
            if (context == null || context.gC == null)
            {
                return true;
            }

            if (context.gC.SpecialServices == null || context.gC.SpecialServices.Length == 0)
            {
                return true;
            }

            foreach (var specialService in context.gC.SpecialServices)
            {
                // This test runs for every special service, not only billing ones, and reads
                // element 0 of each option array.
                if (!specialService.SpecialServiceOptions[0].Value.Equals("T", StringComparison.InvariantCultureIgnoreCase))
                {
                    return true;
                }

                if (specialService.SpecialServiceName.EndsWith("Billing Options", StringComparison.InvariantCultureIgnoreCase))
                {
                    var billingAccountNumber = new ReferenceValue(specialService);

                    if (string.IsNullOrEmpty(billingAccountNumber.SecondValue))
                    {
                        return false;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Determines whether [is 6 character alphanum] [the specified send shipment request arguments].
        /// </summary>
        /// <param name="context"></param>
        /// <returns>
        ///   <c>true</c> if [is 6 character alphanum] [the specified send shipment request arguments]; otherwise, <c>false</c>.
        /// </returns>
        public static bool IsThirdPartyAccountFormatValid(qg.qZ context)
        {
            if (context == null || context.gC == null)
            {
                return true;
            }

            if (context.gC.SpecialServices == null || context.gC.SpecialServices.Length == 0)
            {
                return true;
            }

            foreach (var specialService in context.gC.SpecialServices)
            {
                if (specialService.SpecialServiceName.EndsWith("Billing Options", StringComparison.InvariantCultureIgnoreCase))
                {
                    if (!specialService.SpecialServiceOptions[0].Value.Equals("T", StringComparison.InvariantCultureIgnoreCase))
                    {
                        return true;
                    }

                    var option = new ReferenceValue(specialService);

                    if (string.IsNullOrEmpty(option.SecondValue))
                    {
                        return false;
                    }

                    // Length is tested before content, so the later rules can assume exactly six
                    // characters.
                    if (option.SecondValue.Length != 6)
                    {
                        return false;
                    }

                    // Six zeros would pass every later rule, so that value is rejected by itself.
                    if (option.SecondValue == "000000")
                    {
                        return false;
                    }

                    // char.IsLetterOrDigit accepts Unicode letters and digits as well as ASCII, so
                    // accented letters get past this step.
                    if (option.SecondValue.Any(x => !char.IsLetterOrDigit(x)))
                    {
                        return false;
                    }

                    // The restricted set is upper case only and Contains compares by character
                    // value, so lower-case "i", "o", "q" and "s" pass.
                    var restricted = new[] { 'I', 'O', 'Q', 'S' };

                    if (option.SecondValue.Any(x => restricted.Contains(x)))
                    {
                        return false;
                    }

                    return true;
                }
            }

            return true;
        }

        /// <summary>
        /// Determines whether [is ref. addr. provided] [the specified send shipment request arguments].
        /// </summary>
        /// <param name="context"></param>
        /// <returns>
        ///   <c>true</c> if [is ref. addr. provided] [the specified send shipment request arguments]; otherwise, <c>false</c>.
        /// </returns>
        public static bool IsReferenceAddressProvided(qg.qZ context)
        {
            if (context == null || context.gC == null)
            {
                return true;
            }

            if (context.gC.SpecialServices == null || context.gC.SpecialServices.Length == 0)
            {
                return true;
            }

            var specService = context.gC.SpecialServices.FirstOrDefault(x => x.SpecialServiceName.EndsWith("Billing Options", StringComparison.InvariantCultureIgnoreCase));

            if (specService == null || specService.SpecialServiceOptions == null || specService.SpecialServiceOptions.Length == 0)
            {
                return true;
            }

            if (!specService.SpecialServiceOptions[0].Value.Equals("T", StringComparison.InvariantCultureIgnoreCase))
            {
                return true;
            }

            if (context.gC.ReferenceAddresses != null)
            {
                if (context.gC.ReferenceAddresses.FirstOrDefault(x => x.AddressType == AddressType.Address) != null)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Determines whether [is ref. addr. line provided] [the specified send shipment request arguments].
        /// </summary>
        /// <param name="context"></param>
        /// <returns>
        ///   <c>true</c> if [is ref. addr. line provided] [the specified send shipment request arguments]; otherwise, <c>false</c>.
        /// </returns>
        public static bool IsReferenceAddressLineProvided(qg.qZ context)
        {
            if (context == null || context.gC == null)
            {
                return true;
            }

            if (context.gC.ReferenceAddresses != null)
            {
                var address = context.gC.ReferenceAddresses.FirstOrDefault(x => x.AddressType == AddressType.Address);

                if (address != null && !string.IsNullOrEmpty(address.CountryName) && address.CountryName.Equals("United States", StringComparison.InvariantCultureIgnoreCase))
                {
                    return !string.IsNullOrEmpty(address.AddressLine1);
                }
            }

            return true;
        }

        /// <summary>
        /// Determines whether [is ref. addr. city valid] [the specified send shipment request arguments].
        /// </summary>
        /// <param name="context"></param>
        /// <returns>
        ///   <c>true</c> if [is ref. addr. city valid] [the specified send shipment request arguments]; otherwise, <c>false</c>.
        /// </returns>
        public static bool IsReferenceAddressCityValid(qg.qZ context)
        {
            if (context == null || context.gC == null)
            {
                return true;
            }

            if (context.gC.ReferenceAddresses != null)
            {
                var address = context.gC.ReferenceAddresses.FirstOrDefault(x => x.AddressType == AddressType.Address);

                if (address != null && !string.IsNullOrEmpty(address.CountryName) && address.CountryName.Equals("United States", StringComparison.InvariantCultureIgnoreCase))
                {
                    return !string.IsNullOrEmpty(address.City);
                }
            }

            return true;
        }

        /// <summary>
        /// Determines whether [is ref. addr. postal code valid] [the specified send shipment request arguments].
        /// </summary>
        /// <param name="context"></param>
        /// <returns>
        ///   <c>true</c> if [is ref. addr. postal code valid] [the specified send shipment request arguments]; otherwise, <c>false</c>.
        /// </returns>
        public static bool IsReferenceAddressPostalCodeValid(qg.qZ context)
        {
            if (context == null || context.gC == null)
            {
                return true;
            }

            if (context.gC.ReferenceAddresses != null)
            {
                var address = context.gC.ReferenceAddresses.FirstOrDefault(x => x.AddressType == AddressType.Address);

                if (address != null && !string.IsNullOrEmpty(address.CountryName) && address.CountryName.Equals("United States", StringComparison.InvariantCultureIgnoreCase))
                {
                    return !string.IsNullOrEmpty(address.PostalCode);
                }
            }

            return true;
        }

        /// <summary>
        /// Determines whether [is site service supported] [the specified send shipment request arguments].
        /// </summary>
        /// <param name="context"></param>
        /// <returns>
        ///   <c>true</c> if [is site service supported] [the specified send shipment request arguments]; otherwise, <c>false</c>.
        /// </returns>
        public static bool IsSiteServiceSupported(qg.qZ context)
        {
            if (context == null)
            {
                return true;
            }

            if (context.gC == null)
            {
                return true;
            }

            if (context.gC.SpecialServices == null || context.gC.SpecialServices.Length == 0)
            {
                return true;
            }

            // A request with no reference addresses passes here. Their presence is enforced by
            // IsReferenceAddressProvided.
            if (context.gC.ReferenceAddresses == null || context.gC.ReferenceAddresses.Length == 0)
            {
                return true;
            }

            var siteService = context.gC.RequestedService.Item as SiteService;

            if (siteService == null)
            {
                return true;
            }

            // The registry here is keyed by bX. When ky is set, the country check is skipped and
            // the request passes.
            var serviceRegistry = new SiteServiceInspector(context.bX, siteService.SiteServiceCode);

            if (serviceRegistry.IsInternational)
            {
                return true;
            }

            // This uses Equals, not EndsWith, so "International Billing Options" is not considered
            // by this check.
            var specService = context.gC.SpecialServices.FirstOrDefault(x => x.SpecialServiceName.Equals("Billing Options", StringComparison.InvariantCultureIgnoreCase));

            if (specService != null)
            {
                if (specService.SpecialServiceOptions != null && specService.SpecialServiceOptions.Count() > 0 && specService.SpecialServiceOptions[0].Value.Equals("T", StringComparison.InvariantCultureIgnoreCase))
                {
                    foreach (var refAddress in context.gC.ReferenceAddresses)
                    {
                        if (refAddress.AddressType == AddressType.Address)
                        {
                            // A null country name falls back to "US". The loop returns on the
                            // first Address-type entry, so later entries are never checked.
                            return RatingLookups.CountryLookup.IsUsJurisdiction(refAddress.CountryName ?? "US");
                        }
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Determines whether [is ref. addr. state valid] [the specified send shipment request arguments].
        /// </summary>
        /// <param name="context"></param>
        /// <returns>
        ///   <c>true</c> if [is ref. addr. state valid] [the specified send shipment request arguments]; otherwise, <c>false</c>.
        /// </returns>
        public static bool IsReferenceAddressStateValid(qg.qZ context)
        {
            if (context == null || context.gC == null)
            {
                return true;
            }

            if (context.gC.ReferenceAddresses != null)
            {
                var address = context.gC.ReferenceAddresses.FirstOrDefault(x => x.AddressType == AddressType.Address);

                if (address != null && !string.IsNullOrEmpty(address.CountryName) && address.CountryName.Equals("United States", StringComparison.InvariantCultureIgnoreCase))
                {
                    return RatingLookups.CountryLookup.RegionCodes.UsStateCodes.IsUsStateOrTerritory(address.State);
                }
            }

            return true;
        }

        /// <summary>
        /// Determines whether [is ref. addr. province valid] [the specified send shipment request arguments].
        /// </summary>
        /// <param name="context"></param>
        /// <returns>
        ///   <c>true</c> if [is ref. addr. province valid] [the specified send shipment request arguments]; otherwise, <c>false</c>.
        /// </returns>
        public static bool IsReferenceAddressProvinceValid(qg.qZ context)
        {
            if (context == null || context.gC == null)
            {
                return true;
            }

            if (context.gC.ReferenceAddresses != null)
            {
                var address = context.gC.ReferenceAddresses.FirstOrDefault(x => x.AddressType == AddressType.Address);

                if (address != null && !string.IsNullOrEmpty(address.CountryName) && address.CountryName.Equals("Canada", StringComparison.InvariantCultureIgnoreCase))
                {
                    return RatingLookups.CountryLookup.RegionCodes.CanadianProvinceCodes.IsCanadianProvinceCode(address.State);
                }
            }

            return true;
        }

        /// <summary>
        /// Determines whether [is no account] [the specified send shipment request arguments].
        /// </summary>
        /// <param name="context"></param>
        /// <returns>
        ///   <c>true</c> if [is no account] [the specified send shipment request arguments]; otherwise, <c>false</c>.
        /// </returns>
        public static bool IsInternationalBillingAccountProvided(qg.qZ context)
        {
            if (context == null || context.gC == null)
            {
                return true;
            }

            if (context.gC.SpecialServices == null || context.gC.SpecialServices.Length == 0)
            {
                return true;
            }

            foreach (var specialService in context.gC.SpecialServices)
            {
                if (specialService.SpecialServiceName.Equals("International Billing Options", StringComparison.InvariantCultureIgnoreCase))
                {
                    var option = specialService.SpecialServiceOptions[0].Value;

                    if (option.Equals("R", StringComparison.InvariantCultureIgnoreCase) || option.Equals("B", StringComparison.InvariantCultureIgnoreCase) || option.Equals("F", StringComparison.InvariantCultureIgnoreCase))
                    {
                        var billingAccountNumber = new ReferenceValue(specialService);

                        if (string.IsNullOrEmpty(billingAccountNumber.SecondValue))
                        {
                            return false;
                        }
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Determines whether [is valid requester account] [the specified send shipment request arguments].
        /// </summary>
        /// <param name="context"></param>
        /// <returns>
        ///   <c>true</c> if [is valid requester account] [the specified send shipment request arguments]; otherwise, <c>false</c>.
        /// </returns>
        public static bool IsInternationalBillingAccountValid(qg.qZ context)
        {
            if (context == null || context.gC == null)
            {
                return true;
            }

            if (context.gC.SpecialServices == null || context.gC.SpecialServices.Length == 0)
            {
                return true;
            }

            foreach (var specialService in context.gC.SpecialServices)
            {
                if (specialService.SpecialServiceName.Equals("International Billing Options", StringComparison.InvariantCultureIgnoreCase))
                {
                    var option = specialService.SpecialServiceOptions[0].Value;

                    if (option.Equals("R", StringComparison.InvariantCultureIgnoreCase) || option.Equals("B", StringComparison.InvariantCultureIgnoreCase) || option.Equals("F", StringComparison.InvariantCultureIgnoreCase))
                    {
                        var billingAccountNumber = new ReferenceValue(specialService);

                        return DalsalorAccountNumber.IsValid(billingAccountNumber.SecondValue);
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Determines whether [is commercial removal valid] [the specified send shipment request arguments].
        /// </summary>
        /// <param name="context"></param>
        /// <returns>
        ///   <c>true</c> if [is commercial removal valid] [the specified send shipment request arguments]; otherwise, <c>false</c>.
        /// </returns>
        public static bool IsCommercialInvoiceRemovalValid(qg.qZ context)
        {
            if (context == null || context.gC == null)
            {
                return true;
            }

            if (context.gC.SpecialServices == null || context.gC.SpecialServices.Length == 0)
            {
                return true;
            }

            foreach (var specialService in context.gC.SpecialServices)
            {
                if (specialService.SpecialServiceName.Equals("Commercial Invoice Removal", StringComparison.InvariantCultureIgnoreCase))
                {
                    // ShipToAddress is dereferenced here without a null test. It is reached only
                    // when this special service is present.
                    var converter = new DalsalorCountry(context.gC.ShipToAddress.CountryName);
                    return converter.AllowsCommercialInvoiceRemoval;
                }
            }

            return true;
        }

        /// <summary>
        /// Determines whether [is direct delivery valid] [the specified send shipment request arguments].
        /// </summary>
        /// <param name="context"></param>
        /// <returns>
        ///   <c>true</c> if [is direct delivery valid] [the specified send shipment request arguments]; otherwise, <c>false</c>.
        /// </returns>
        public static bool IsDirectDeliveryValid(qg.qZ context)
        {
            if (context == null || context.gC == null)
            {
                return true;
            }

            if (context.gC.SpecialServices == null || context.gC.SpecialServices.Length == 0)
            {
                return true;
            }

            foreach (var specialService in context.gC.SpecialServices)
            {
                if (specialService.SpecialServiceName.Equals("Direct Delivery Only", StringComparison.InvariantCultureIgnoreCase))
                {
                    var converter = new DalsalorCountry(context.gC.ShipToAddress.CountryName);
                    return converter.AllowsDirectDeliveryOnly;
                }
            }

            return true;
        }

        /// <summary>
        /// Determines whether [is paperless invoice valid] [the specified send shipment request arguments].
        /// </summary>
        /// <param name="context"></param>
        /// <returns>
        ///   <c>true</c> if [is paperless invoice valid] [the specified send shipment request arguments]; otherwise, <c>false</c>.
        /// </returns>
        public static bool IsPaperlessInvoiceValid(qg.qZ context)
        {
            if (context == null || context.gC == null)
            {
                return true;
            }

            if (context.gC.SpecialServices == null || context.gC.SpecialServices.Length == 0)
            {
                return true;
            }

            foreach (var specialService in context.gC.SpecialServices)
            {
                if (specialService.SpecialServiceName.Equals("Paperless Invoice", StringComparison.InvariantCultureIgnoreCase))
                {
                    var converter = new DalsalorCountry(context.gC.ShipToAddress.CountryName);
                    return converter.AllowsPaperlessInvoice;
                }
            }

            return true;
        }

        /// <summary>
        /// Determines whether [is paperless nafta c/o valid] [the specified send shipment request arguments].
        /// </summary>
        /// <param name="context"></param>
        /// <returns>
        ///   <c>true</c> if [is paperless nafta c/o valid] [the specified send shipment request arguments]; otherwise, <c>false</c>.
        /// </returns>
        public static bool IsPaperlessNaftaCertificateValid(qg.qZ context)
        {
            if (context == null || context.gC == null)
            {
                return true;
            }

            if (context.gC.SpecialServices == null || context.gC.SpecialServices.Length == 0)
            {
                return true;
            }

            foreach (var specialService in context.gC.SpecialServices)
            {
                if (specialService.SpecialServiceName.Equals("Paperless NAFTA C/O", StringComparison.InvariantCultureIgnoreCase))
                {
                    var converter = new DalsalorCountry(context.gC.ShipToAddress.CountryName);
                    return converter.AllowsPaperlessNaftaCertificate;
                }
            }

            return true;
        }

        /// <summary>
        /// Determines whether [is carrier service supports multiple packages] [the specified send shipment request arguments].
        /// </summary>
        /// <param name="context"></param>
        /// <returns>
        ///   <c>true</c> if [is carrier service supports multiple packages] [the specified send shipment request arguments]; otherwise, <c>false</c>.
        /// </returns>
        public static bool IsCarrierServiceMultiplePackagesSupported(qg.qZ context)
        {
            if (context == null || context.gC == null)
            {
                return true;
            }

            if (!(context.gC.RequestedService.Item is SiteService siteService))
            {
                return true;
            }

            var serviceRegistry = new SiteServiceInspector(context.gC.ShipmentIdentifier.SiteName, siteService.SiteServiceCode);
            var carrierServiceType = serviceRegistry.ServiceType;

            // A PackageCountForLabels of 0 or 2 fails for a CommercialInvoice service; only 1
            // passes.
            return (carrierServiceType != CarrierServiceType.CommercialInvoice) || (context.gC.PackageCountForLabels == 1);
        }

        /// <summary>
        /// Determines whether [is freight packing list entered] [the specified send shipment request arguments].
        /// </summary>
        /// <param name="context"></param>
        /// <returns>
        ///   <c>true</c> if [is freight packing list entered] [the specified send shipment request arguments]; otherwise, <c>false</c>.
        /// </returns>
        public static bool IsFreightPackingListEntered(qg.qZ context)
        {
            if (context == null || context.gC == null)
            {
                return true;
            }

            if (context.gC.SpecialServices == null || context.gC.SpecialServices.Length == 0)
            {
                return true;
            }

            var specService = context.gC.SpecialServices.FirstOrDefault(x => x.SpecialServiceName.EndsWith("Paperless Freight Packing List", StringComparison.InvariantCultureIgnoreCase));

            if (specService != null)
            {
                if (context.gC.FreightDetail == null || context.gC.FreightDetail.FreightItems == null || context.gC.FreightDetail.FreightItems.Count() == 0)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Determines whether [is site service access point] [the specified send shipment request arguments].
        /// </summary>
        /// <param name="context"></param>
        /// <returns>
        ///   <c>true</c> if [is site service access point] [the specified send shipment request arguments]; otherwise, <c>false</c>.
        /// </returns>
        public static bool IsAccessPointWithoutReturns(qg.qZ context)
        {
            if (context == null)
            {
                return true;
            }

            // This check and the ones after it also return true when gE is null, so they only
            // apply once gE has been set.
            if (context.gC == null || context.gE == null)
            {
                return true;
            }

            var siteService = context.gC.RequestedService.Item as SiteService;

            if (siteService == null)
            {
                return true;
            }
            
            if (context.gC.SpecialServices == null || context.gC.SpecialServices.Length == 0)
            {
                return true;
            }

            var serviceRegistry = new SiteServiceInspector(context.bX, siteService.SiteServiceCode);

            if (serviceRegistry.IsInternational)
            {
                // The service name is matched exactly and with case, unlike the case-insensitive
                // lookups used elsewhere.
                var specService = context.gC.SpecialServices.FirstOrDefault(x => x.SpecialServiceName == "DALSALOR Access Point");
                
                if (specService != null)
                {
                    foreach (var service in context.gC.SpecialServices)
                    {
                        // ToUpper follows the current culture. A name such as "Printed Returns"
                        // also matches, because Contains finds the word anywhere in the name.
                        if (service.SpecialServiceName.ToUpper().Contains("RETURNS"))
                        {
                            return false;
                        }
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Determines whether [is site service not access point] [the specified send shipment request arguments].
        /// </summary>
        /// <param name="context"></param>
        /// <returns>
        ///   <c>true</c> if [is site service not access point] [the specified send shipment request arguments]; otherwise, <c>false</c>.
        /// </returns>
        public static bool IsDirectToRetailCodCountrySupported(qg.qZ context)
        {
            if (context == null)
            {
                return true;
            }

            if (context.gC == null || context.gE == null)
            {
                return true;
            }

            if (!(context.gC.RequestedService.Item is SiteService siteService))
            {
                return true;
            }
            
            if (context.gC.SpecialServices == null || context.gC.SpecialServices.Length == 0)
            {
                return true;
            }

            var specialServiceFactory = new ShipmentReferenceLookup(context.gC);

            var option = specialServiceFactory.FindByName("Direct To Retail Shipment COD");

            if (option != null)
            {
                // The country name is mapped to its ISO alpha-2 code, so the check does not depend
                // on how the name is spelled or cased.
                var countryName = RatingLookups.CountryLookup.ResolveCountry(context.gC.ShipToAddress.CountryName)?.IsoAlpha2;

                if (countryName == "CZ" || countryName == "HU" || countryName == "PT")
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Determines whether [is valid access point passed] [the specified send shipment request arguments].
        /// </summary>
        /// <param name="context"></param>
        /// <returns>
        ///   <c>true</c> if [is valid access point passed] [the specified send shipment request arguments]; otherwise, <c>false</c>.
        /// </returns>
        public static bool IsAccessPointValid(qg.qZ context)
        {
            if (context == null)
            {
                return true;
            }

            if (context.gC == null || context.gE == null)
            {
                return true;
            }

            if (!(context.gC.RequestedService.Item is SiteService siteService))
            {
                return true;
            }
            
            if (context.gC.SpecialServices == null || context.gC.SpecialServices.Length == 0)
            {
                return true;
            }

            var specialServiceFactory = new ShipmentReferenceLookup(context.gC);

            var option = specialServiceFactory.FindByName("DALSALOR Access Point");

            if (option != null && !string.IsNullOrEmpty(option.SecondValue))
            {
                if (option.SecondValue.Length < 4)
                {
                    return false;
                }

                if (option.SecondValue.Length > 6)
                {
                    return false;
                }

                // char.IsDigit also accepts non-ASCII Unicode digits, not just 0 to 9.
                if (option.SecondValue.Any(x => !char.IsDigit(x)))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Determines whether [is site service in pick up options] [the specified send shipment request arguments].
        /// </summary>
        /// <param name="context"></param>
        /// <returns>
        ///   <c>true</c> if [is site service in pick up options] [the specified send shipment request arguments]; otherwise, <c>false</c>.
        /// </returns>
        public static bool IsSaturdayDeliveryAllowed(qg.qZ context)
        {
            if (context == null)
            {
                return true;
            }

            if (context.gC == null || context.gE == null)
            {
                return true;
            }

            var siteService = context.gC.RequestedService.Item as SiteService;

            if (siteService == null)
            {
                return true;
            }
            
            if (context.gC.SpecialServices == null || context.gC.SpecialServices.Length == 0)
            {
                return true;
            }

            var serviceRegistry = new SiteServiceInspector(context.gC.ShipmentIdentifier.SiteName, siteService.SiteServiceCode);

            if (serviceRegistry.IsInternational)
            {
                if (serviceRegistry.Abbreviation == "UPSIC" || serviceRegistry.Abbreviation == "UPSIM")
                {
                    var specialServiceFactory = new ShipmentReferenceLookup(context.gC);

                    var option = specialServiceFactory.FindByName("Saturday Delivery");

                    if (option != null)
                    {
                        // StartsWith with no comparison argument is culture-sensitive and
                        // case-sensitive, unlike the invariant, case-insensitive prefix tests in
                        // IsReceiverBillingWithoutReturns.
                        return specialServiceFactory.Any(x => x.ServiceName.StartsWith("Returns") || x.ServiceName.StartsWith("DALSALOR Returns"));
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Determines whether [is hold for pickup allowed] [the specified send shipment request arguments].
        /// </summary>
        /// <param name="context"></param>
        /// <returns>
        ///   <c>true</c> if [is hold for pickup allowed] [the specified send shipment request arguments]; otherwise, <c>false</c>.
        /// </returns>
        public static bool IsHoldForPickupAllowed(qg.qZ context)
        {
            if (context == null)
            {
                return true;
            }

            if (context.gC == null || context.gE == null)
            {
                return true;
            }

            if (!(context.gC.RequestedService.Item is SiteService siteService))
            {
                return true;
            }
            
            if (context.gC.SpecialServices == null || context.gC.SpecialServices.Length == 0)
            {
                return true;
            }

            var specialServiceFactory = new ShipmentReferenceLookup(context.gC);

            var accessPoint = specialServiceFactory.FindByName("DALSALOR Access Point");

            if (accessPoint != null && !string.IsNullOrEmpty(accessPoint.SecondValue) && specialServiceFactory.FindByName("Hold For Pickup") != null)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Determines whether [is registered access point passed] [the specified send shipment request arguments].
        /// </summary>
        /// <param name="context"></param>
        /// <returns>
        ///   <c>true</c> if [is registered access point passed] [the specified send shipment request arguments]; otherwise, <c>false</c>.
        /// </returns>
        public static bool IsRegisteredAccessPointAllowed(qg.qZ context)
        {
            if (context == null)
            {
                return true;
            }

            if (context.gC == null || context.gE == null)
            {
                return true;
            }

            if (!(context.gC.RequestedService.Item is SiteService siteService))
            {
                return true;
            }
            
            if (context.gC.SpecialServices == null || context.gC.SpecialServices.Length == 0)
            {
                return true;
            }

            var specialServiceFactory = new ShipmentReferenceLookup(context.gC);

            var accessPoint = specialServiceFactory.FindByName("DALSALOR Access Point");

            if (accessPoint != null && !string.IsNullOrEmpty(accessPoint.ThirdValue) && specialServiceFactory.FindByName("Hold For Pickup") != null)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Determines whether [is addressee in adressee only disabled] [the specified send shipment request arguments].
        /// </summary>
        /// <param name="context"></param>
        /// <returns>
        ///   <c>true</c> if [is addressee in adressee only disabled] [the specified send shipment request arguments]; otherwise, <c>false</c>.
        /// </returns>
        public static bool IsAddresseeOnlyAllowed(qg.qZ context)
        {
            if (context == null)
            {
                return true;
            }

            if (context.gC == null || context.gE == null)
            {
                return true;
            }

            if (!(context.gC.RequestedService.Item is SiteService siteService))
            {
                return true;
            }
            
            if (context.gC.SpecialServices == null || context.gC.SpecialServices.Length == 0)
            {
                return true;
            }

            var specialServiceFactory = new ShipmentReferenceLookup(context.gC);

            var accessPoint = specialServiceFactory.FindByName("DALSALOR Access Point");

            if (accessPoint != null && !string.IsNullOrEmpty(accessPoint.SecondValue) && specialServiceFactory.FindByName("Addressee Only Delivery") != null)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Determines whether [is direct to retail in direct to retail emailable] [the specified send shipment request arguments].
        /// </summary>
        /// <param name="context"></param>
        /// <returns>
        ///   <c>true</c> if [is direct to retail in direct to retail emailable] [the specified send shipment request arguments]; otherwise, <c>false</c>.
        /// </returns>
        public static bool IsDirectToRetailProvided(qg.qZ context)
        {
            if (context == null)
            {
                return true;
            }

            if (context.gC == null || context.gE == null)
            {
                return true;
            }

            if (!(context.gC.RequestedService.Item is SiteService siteService))
            {
                return true;
            }
            
            if (context.gC.SpecialServices == null || context.gC.SpecialServices.Length == 0)
            {
                return true;
            }

            var specialServiceFactory = new ShipmentReferenceLookup(context.gC);

            var accessPoint = specialServiceFactory.FindByName("DALSALOR Access Point");

            if (accessPoint != null && !string.IsNullOrEmpty(accessPoint.SecondValue) && specialServiceFactory.FindByName("Direct To Retail Shipment") == null)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Determines whether [is drt emly in access point] [the specified send shipment request arguments].
        /// </summary>
        /// <param name="context"></param>
        /// <returns>
        ///   <c>true</c> if [is drt emly in access point] [the specified send shipment request arguments]; otherwise, <c>false</c>.
        /// </returns>
        public static bool IsDirectToRetailEmailProvided(qg.qZ context)
        {
            if (context == null)
            {
                return true;
            }

            if (context.gC == null || context.gE == null)
            {
                return true;
            }

            if (!(context.gC.RequestedService.Item is SiteService siteService))
            {
                return true;
            }

            if (context.gC.SpecialServices == null || context.gC.SpecialServices.Length == 0)
            {
                return true;
            }

            var specialServiceFactory = new ShipmentReferenceLookup(context.gC);

            var accessPoint = specialServiceFactory.FindByName("DALSALOR Access Point");

            if (accessPoint != null && specialServiceFactory.FindByName("Direct To Retail Shipment") != null)
            {
                // Only the presence of "@" is tested. "a@" passes, which is looser than the
                // MailAddress parse used for return labels.
                if (!string.IsNullOrEmpty(accessPoint.ThirdValue) && accessPoint.ThirdValue.Contains("@"))
                {
                    return true;
                }

                if ((context.gC.ShipToAddress != null && !string.IsNullOrEmpty(context.gC.ShipToAddress.EmailAddress) && context.gC.ShipToAddress.EmailAddress.Contains("@")))
                {
                    return true;
                }

                return false;
            }

            return true;
        }

        /// <summary>
        /// When the "Not at Home: Delivery to a DALSALOR Access Point Notification" option is present,
        /// the destination country must be one of the ISO codes listed below. Any other country
        /// fails; without the option the request passes.
        /// </summary>
        public static bool IsNotAtHomeCountrySupported(qg.qZ context)
        {
            if (context == null)
            {
                return true;
            }

            if (context.gC == null || context.gE == null)
            {
                return true;
            }

            if (!(context.gC.RequestedService.Item is SiteService siteService))
            {
                return true;
            }

            if (context.gC.SpecialServices == null || context.gC.SpecialServices.Length == 0)
            {
                return true;
            }

            var specialServiceFactory = new ShipmentReferenceLookup(context.gC);

            var notAtHome = specialServiceFactory.FindByName("Not at Home: Delivery to a DALSALOR Access Point Notification");

            if (notAtHome != null)
            {
                // The ISO code comes from the ship-to country name, and ShipToAddress is
                // dereferenced without a null test at this point.
                switch (RatingLookups.CountryLookup.ResolveCountry(context.gC.ShipToAddress.CountryName)?.IsoAlpha2)
                {
                    case "AT": //Austria
                    case "BE": //Belgium
                    case "CA": //Canada
                    case "CH": //Switzerland
                    case "DE": //Germany
                    case "DK": //Denmark
                    case "ES": //Spain
                    case "FI": //Finland
                    case "FR": //France
                    case "GB": //United kingdom
                    case "IT": //Italy
                    case "LU": //Luxembourg
                    case "MX": //Mexico
                    case "NL": //Netherlands
                    case "NO": //Norway
                    case "PL": //Poland
                    case "PR": //Puerto rico
                    case "SE": //Sweden
                    case "US": //United states
                        return true;
                }

                return false;
            }

            return true;
        }

        /// <summary>
        /// Determines whether [is ioss passed] [the specified send shipment request arguments].
        /// </summary>
        /// <param name="context"></param>
        /// <returns>
        ///   <c>true</c> if [is ioss passed] [the specified send shipment request arguments]; otherwise, <c>false</c>.
        /// </returns>
        public static bool IsIossValid(qg.qZ context)
        {
            if (context == null)
            {
                return true;
            }

            if (context.gC == null || context.gE == null)
            {
                return true;
            }

            var siteService = context.gC.RequestedService.Item as SiteService;

            if (siteService == null)
            {
                return true;
            }
            
            if (context.gC.SpecialServices == null || context.gC.SpecialServices.Length == 0)
            {
                return true;
            }

            var serviceRegistry = new SiteServiceInspector(context.bX, siteService.SiteServiceCode);

            if (serviceRegistry.IsInternational)
            {
                var specialServiceFactory = new ShipmentReferenceLookup(context.gC, context.gE);

                var option = specialServiceFactory.FindByName("IOSS Registration Number");

                if (option != null)
                {
                    if (string.IsNullOrEmpty(option.FirstValue))
                    {
                        return false;
                    }

                    // The 32-character limit is checked before the pattern, so an overlong value
                    // fails without running the regex.
                    if (option.FirstValue.Length > 32)
                    {
                        return false;
                    }

                    // The pattern is "IM", three letters of either case, then one to nine digits.
                    // "IMabc123456789" passes, while "IMAB123" and "IMABC1234567890" fail.
                    return Regex.IsMatch(option.FirstValue, "^IM([A-Za-z]{3})([0-9]{1,9})$");
                }
            }

            return true;
        }

        /// <summary>
        /// Determines whether [is pva passed] [the specified send shipment request arguments].
        /// </summary>
        /// <param name="context"></param>
        /// <returns>
        ///   <c>true</c> if [is pva passed] [the specified send shipment request arguments]; otherwise, <c>false</c>.
        /// </returns>
        public static bool IsPvaValid(qg.qZ context)
        {
            if (context == null)
            {
                return true;
            }

            if (context.gC == null || context.gE == null)
            {
                return true;
            }

            var siteService = context.gC.RequestedService.Item as SiteService;

            if (siteService == null)
            {
                return true;
            }
            
            if (context.gC.SpecialServices == null || context.gC.SpecialServices.Length == 0)
            {
                return true;
            }

            var serviceRegistry = new SiteServiceInspector(context.bX, siteService.SiteServiceCode);

            if (serviceRegistry.IsInternational)
            {
                var specialServiceFactory = new ShipmentReferenceLookup(context.gC, context.gE);

                var option = specialServiceFactory.FindByName("PVA Registration Number");

                if (option != null)
                {
                    if (string.IsNullOrEmpty(option.FirstValue))
                    {
                        return false;
                    }

                    if (option.FirstValue.Length > 32)
                    {
                        return false;
                    }

                    // The pattern is "GB" or "XI" followed by one to twelve digits.
                    // "GB123456789012" passes and "GB1234567890123" fails. The prefixes are
                    // case-sensitive, so "gb123" fails.
                    return Regex.IsMatch(option.FirstValue, "^GB([0-9]{1,12})$") || Regex.IsMatch(option.FirstValue, "^XI([0-9]{1,12})$");
                }
            }

            return true;
        }

        /// <summary>
        /// Determines whether [is voec passed] [the specified send shipment request arguments].
        /// </summary>
        /// <param name="context"></param>
        /// <returns>
        ///   <c>true</c> if [is voec passed] [the specified send shipment request arguments]; otherwise, <c>false</c>.
        /// </returns>
        public static bool IsVoecValid(qg.qZ context)
        {
            if (context == null)
            {
                return true;
            }

            if (context.gC == null || context.gE == null)
            {
                return true;
            }

            var siteService = context.gC.RequestedService.Item as SiteService;

            if (siteService == null)
            {
                return true;
            }
            
            if (context.gC.SpecialServices == null || context.gC.SpecialServices.Length == 0)
            {
                return true;
            }

            var serviceRegistry = new SiteServiceInspector(context.bX, siteService.SiteServiceCode);

            if (serviceRegistry.IsInternational)
            {
                var specialServiceFactory = new ShipmentReferenceLookup(context.gC, context.gE);

                var option = specialServiceFactory.FindByName("VOEC Registration Number");

                if (option != null)
                {
                    if (string.IsNullOrEmpty(option.FirstValue))
                    {
                        return false;
                    }

                    if (option.FirstValue.Length > 32)
                    {
                        return false;
                    }

                    // The pattern is "VOEC" followed by one to seven digits. "VOEC1234567" passes
                    // and "VOEC12345678" fails.
                    return Regex.IsMatch(option.FirstValue, "^VOEC([0-9]{1,7})$");
                }
            }

            return true;
        }

        /// <summary>
        /// Determines whether [is vendor collect passed] [the specified send shipment request arguments].
        /// </summary>
        /// <param name="context"></param>
        /// <returns>
        ///   <c>true</c> if [is vendor collect passed] [the specified send shipment request arguments]; otherwise, <c>false</c>.
        /// </returns>
        public static bool IsVendorCollectValid(qg.qZ context)
        {
            if (context == null)
            {
                return true;
            }

            if (context.gC == null || context.gE == null)
            {
                return true;
            }

            var siteService = context.gC.RequestedService.Item as SiteService;

            if (siteService == null)
            {
                return true;
            }
            
            if (context.gC.SpecialServices == null || context.gC.SpecialServices.Length == 0)
            {
                return true;
            }

            var serviceRegistry = new SiteServiceInspector(context.bX, siteService.SiteServiceCode);

            if (serviceRegistry.IsInternational)
            {
                var specialServiceFactory = new ShipmentReferenceLookup(context.gC, context.gE);

                var option = specialServiceFactory.FindByName("Vendor Collect ID");

                if (option != null)
                {
                    if (string.IsNullOrEmpty(option.FirstValue))
                    {
                        return false;
                    }

                    if (option.FirstValue.Length > 32)
                    {
                        return false;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Determines whether [is singapore gst passed] [the specified send shipment request arguments].
        /// </summary>
        /// <param name="context"></param>
        /// <returns>
        ///   <c>true</c> if [is singapore gst passed] [the specified send shipment request arguments]; otherwise, <c>false</c>.
        /// </returns>
        public static bool IsSingaporeGstValid(qg.qZ context)
        {
            if (context == null)
            {
                return true;
            }

            if (context.gC == null || context.gE == null)
            {
                return true;
            }

            var siteService = context.gC.RequestedService.Item as SiteService;

            if (siteService == null)
            {
                return true;
            }
            
            if (context.gC.SpecialServices == null || context.gC.SpecialServices.Length == 0)
            {
                return true;
            }

            var serviceRegistry = new SiteServiceInspector(context.bX, siteService.SiteServiceCode);

            if (serviceRegistry.IsInternational)
            {
                var specialServiceFactory = new ShipmentReferenceLookup(context.gC, context.gE);

                var option = specialServiceFactory.FindByName("Singapore GST Registration Number");

                if (option != null)
                {
                    if (string.IsNullOrEmpty(option.FirstValue))
                    {
                        return false;
                    }

                    // Accepts 1 to 20 letters or digits. The lookaheads reject exactly twenty
                    // zeros or twenty copies of one digit, so "11111111111111111111" fails but
                    // "1111" passes.
                    return Regex.IsMatch(option.FirstValue, "^(?![0]{20}$)(?!(\\d)\\1{19}$)[a-zA-Z0-9]{1,20}$");
                }
            }

            return true;
        }

        /// <summary>
        /// Determines whether [is australian registration number passed] [the specified send shipment request arguments].
        /// </summary>
        /// <param name="context"></param>
        /// <returns>
        ///   <c>true</c> if [is australian registration number passed] [the specified send shipment request arguments]; otherwise, <c>false</c>.
        /// </returns>
        public static bool IsAustralianRegistrationNumberValid(qg.qZ context)
        {
            if (context == null)
            {
                return true;
            }

            if (context.gC == null || context.gE == null)
            {
                return true;
            }

            var siteService = context.gC.RequestedService.Item as SiteService;

            if (siteService == null)
            {
                return true;
            }
            
            if (context.gC.SpecialServices == null || context.gC.SpecialServices.Length == 0)
            {
                return true;
            }

            var serviceRegistry = new SiteServiceInspector(context.bX, siteService.SiteServiceCode);

            if (serviceRegistry.IsInternational)
            {
                var specialServiceFactory = new ShipmentReferenceLookup(context.gC, context.gE);

                var option = specialServiceFactory.FindByName("Australian Registration Number (ARN)");

                if (option != null)
                {
                    if (string.IsNullOrEmpty(option.FirstValue))
                    {
                        return false;
                    }

                    // Requires exactly twelve digits, and rejects twelve zeros or any one digit
                    // repeated twelve times. "123456789012" passes and "222222222222" fails.
                    return Regex.IsMatch(option.FirstValue, "^(?![0]{12}$)(?!(\\d)\\1{11}$)\\d{12}$");
                }
            }

            return true;
        }

        /// <summary>
        /// Determines whether [is new zealand inland passed] [the specified send shipment request arguments].
        /// </summary>
        /// <param name="context"></param>
        /// <returns>
        ///   <c>true</c> if [is new zealand inland passed] [the specified send shipment request arguments]; otherwise, <c>false</c>.
        /// </returns>
        public static bool IsNewZealandIrdValid(qg.qZ context)
        {
            if (context == null)
            {
                return true;
            }

            if (context.gC == null || context.gE == null)
            {
                return true;
            }

            var siteService = context.gC.RequestedService.Item as SiteService;

            if (siteService == null)
            {
                return true;
            }
            
            if (context.gC.SpecialServices == null || context.gC.SpecialServices.Length == 0)
            {
                return true;
            }

            var serviceRegistry = new SiteServiceInspector(context.bX, siteService.SiteServiceCode);

            if (serviceRegistry.IsInternational)
            {
                var specialServiceFactory = new ShipmentReferenceLookup(context.gC, context.gE);

                var option = specialServiceFactory.FindByName("New Zealand Inland Revenue Department (IRD) Registration Number");

                if (option != null)
                {
                    if (string.IsNullOrEmpty(option.FirstValue))
                    {
                        return false;
                    }

                    // Requires exactly nine digits, and rejects nine zeros or any one digit
                    // repeated nine times. "123456789" passes and "555555555" fails.
                    return Regex.IsMatch(option.FirstValue, "^(?![0]{9}$)(?!(\\d)\\1{8}$)\\d{9}$");
                }
            }

            return true;
        }

        /// <summary>
        /// Determines whether [is valid contact name person of hold for pickup] [the specified send shipment request arguments].
        /// </summary>
        /// <param name="context"></param>
        /// <returns>
        ///   <c>true</c> if [is valid contact name person of hold for pickup] [the specified send shipment request arguments]; otherwise, <c>false</c>.
        /// </returns>
        public static bool IsHoldForPickupContactNameValid(qg.qZ context)
        {
            if (context == null || context.gC == null || context.gC.ShipToAddress == null)
            {
                return true;
            }

            // gE may be null here, because this method does not check it before building the
            // factory.
            var specialServiceFactory = new ShipmentReferenceLookup(context.gC, context.gE);

            if (specialServiceFactory.ContainsName("Hold For Pickup"))
            {
                return !string.IsNullOrEmpty(context.gC.ShipToAddress.ContactName);
            }

            return true;
        }
    }
}
