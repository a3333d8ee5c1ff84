/*
 * Builds a UMI/DALSALOR Ready label object for one package of a shipment. BuildLabel first loads
 * the UMI account properties and then the DALSALOR account that those properties point to. It then
 * picks a label template class from the service, the accessorials and the destination state.
 * Finally it fills the chosen label with sender, recipient, service, account, tracking and
 * reference data. Account properties come from the cached account when present, and otherwise from
 * the data access layer. A CN22 customs section is added only when the shipment has export data
 * and the package has a commodity list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WeltaZo.Carriers.Umi;
using WeltaZo.Carriers.Umi.Label;
using WeltaZo.Core;
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.DataObjects.Shipping;
using WeltaZo.Integration.Exceptions;
using Fz;
using at;
using bqc;

namespace bsz
{
    internal class UmiDalsalorReadyCarrierModule
    {
        #region Constructors

        private UmiDalsalorReadyCarrierModule()
        {
        }

        static UmiDalsalorReadyCarrierModule()
        {
        }

        #endregion

        #region Methods

        /// <summary>
        /// Throws before creating any label if the DALSALOR account has no properties. Every later
        /// step reads the shipment addresses, the shipment and package ship results, and the
        /// package identifier without null checks.
        /// </summary>
        public static UmiDalsalorReadyLabel BuildLabel(WeltaZo.Core.Shipment shipment, Package package)
        {
            var umiAccountProperties = GetUmiAccountProperties(shipment);

            // The DALSALOR account is looked up by the DALSALOR Ready account number stored on the UMI
            // account, so the UMI properties must load first. A missing DALSALOR property block ends
            // the build here, before any label object exists.
            var dalsalorAccountProperties = GetDalsalorAccountProperties(shipment, umiAccountProperties);
            if (dalsalorAccountProperties == null)
            {
                throw new CarrierModuleException("UMI account configuration error. Unable to load DALSALOR Ready account for labels");
            }

            // The service is resolved from the site name and the site service code chosen on the
            // shipment's ship result. Template selection, service type, mail class and processing
            // category all come from this object.
            var shipService = new UmiDalsalorReadyService(shipment.SiteName, shipment.ShipmentInfo.ShipResult.ShippingService.SiteServiceCode);
            // A single accessorial lookup built from the shipment and package drives both template
            // selection and the endorsement text.
            var accessorials = new App.Shipping.Support.ShipmentReferenceLookup(shipment.ShipmentInfo, package);

            // The template class is chosen before any field is set, so every assignment below
            // lands on whichever subclass was returned.
            var umiLabel = BuildLabelInteranl(shipment.ShipmentInfo.ShipToAddress, shipService, accessorials);

            umiLabel.OrderNumber = shipment.ShipmentInfo.ShipmentIdentifier.OrderNumber;

            umiLabel.FromContact = shipment.ShipmentInfo.ShipFromAddress.ContactName;
            umiLabel.FromCompany = shipment.ShipmentInfo.ShipFromAddress.CompanyName;
            umiLabel.FromAddress1 = shipment.ShipmentInfo.ShipFromAddress.AddressLine1;
            umiLabel.FromAddress2 = shipment.ShipmentInfo.ShipFromAddress.AddressLine2;
            umiLabel.FromCity = shipment.ShipmentInfo.ShipFromAddress.City;
            umiLabel.FromState = shipment.ShipmentInfo.ShipFromAddress.State;
            umiLabel.FromPostalCode = shipment.ShipmentInfo.ShipFromAddress.PostalCode;
            umiLabel.FromCountry = shipment.ShipmentInfo.ShipFromAddress.CountryName;

            umiLabel.UspsEndorsement = GetUspsEndorsement(accessorials);

            umiLabel.ToContact = shipment.ShipmentInfo.ShipToAddress.ContactName;
            umiLabel.ToCompany = shipment.ShipmentInfo.ShipToAddress.CompanyName;
            umiLabel.ToAddress1 = shipment.ShipmentInfo.ShipToAddress.AddressLine1;
            umiLabel.ToAddress2 = shipment.ShipmentInfo.ShipToAddress.AddressLine2;
            umiLabel.ToCity = shipment.ShipmentInfo.ShipToAddress.City;
            umiLabel.ToStateRegion = shipment.ShipmentInfo.ShipToAddress.State;
            umiLabel.ToPostalCode = shipment.ShipmentInfo.ShipToAddress.PostalCode;
            umiLabel.ToCountry = shipment.ShipmentInfo.ShipToAddress.CountryName;

            umiLabel.ServiceTypeCode = shipService.ServiceTypeCode;
            umiLabel.MailClass = shipService.MailClass;
            // For domestic services the ZIP is cut to five digits. International postal codes pass
            // through unchanged.
            umiLabel.ReferencePostalCode = GetReferencePostalCode(shipService, shipment.ShipmentInfo.ShipToAddress);

            // The package ID is read from the UMI data access layer for this package identifier
            // and stored as text.
            umiLabel.PackageID = WeltaZo.Carriers.Umi.UmiDataAccess.GetPackageID(package.PackageIdentifier).ToString();

            // A fixed cost center value wins. For example, if CostCenterValField is "A12" the
            // label gets "A12". If it is empty, the value is read from the shipment or package
            // field named by CostCenterRefField.
            umiLabel.CostCenter = !string.IsNullOrEmpty(umiAccountProperties.CostCenterValField)
                ? umiAccountProperties.CostCenterValField
                : App.Shipping.Support.ShipmentHelpers.GetFieldValue(shipment.ShipmentInfo, package, umiAccountProperties.CostCenterRefField);

            // The account number on the label comes from the DALSALOR account properties under the
            // key "miAcctNo", not from the UMI account.
            umiLabel.AccountNumber = ase.AseIntegrationUtilities.GetProperty(dalsalorAccountProperties, "miAcctNo");

            // The weight is formatted with four decimals. For example, 2.5 becomes "2.5000".
            umiLabel.ShipWeight = package.ActualWeight.ToString("0.0000");
            umiLabel.TrackingNumber = package.ShipResult.TrackingNumber;
            // Only the date part is kept, formatted as a short date in the current culture.
            umiLabel.ShipDate = package.ShipResult.ShipDateTime.Date.ToShortDateString();
            umiLabel.DataMatrixMailManifestID = package.ShipResult.ReturnTrackingNumber;
            // The destination country name is resolved to a country record, and the label takes
            // its three-digit ISO numeric code.
            var country = RatingLookups.CountryLookup.ResolveCountry(shipment.ShipmentInfo.ShipToAddress.CountryName);
            umiLabel.DataMatrixDestinationAddressCountryCode = country.IsoNumeric3;
            umiLabel.DataMatrixProcessesingCategoryCode = shipService.ProcessingCategory;

            umiLabel.MailerAlphaCode = umiAccountProperties.MailerAlphaCode;

            // For each of the three reference pairs, the Field value is looked up from the
            // shipment or package field that the account names. The Text is copied as is.
            umiLabel.LabelRef1Field = App.Shipping.Support.ShipmentHelpers.GetFieldValue(shipment.ShipmentInfo, package, umiAccountProperties.LabelRef1Field);
            umiLabel.LabelRef1Text = umiAccountProperties.LabelRef1Text;
            umiLabel.LabelRef2Field = App.Shipping.Support.ShipmentHelpers.GetFieldValue(shipment.ShipmentInfo, package, umiAccountProperties.LabelRef2Field);
            umiLabel.LabelRef2Text = umiAccountProperties.LabelRef2Text;
            umiLabel.LabelRef3Field = App.Shipping.Support.ShipmentHelpers.GetFieldValue(shipment.ShipmentInfo, package, umiAccountProperties.LabelRef3Field);
            umiLabel.LabelRef3Text = umiAccountProperties.LabelRef3Text;

            // Both conditions are required. A non-null but empty commodity list still produces a
            // CN22 section with an empty commodity list.
            if (shipment.ShipmentInfo.ShipmentExport != null && package.PackageCommodityList != null)
            {
                umiLabel.CN22SerialNumber = package.ShipResult.TrackingNumber;
                // The CN22 address blocks are built from the label fields already set above, so
                // they repeat the From and To values. The fifth line is passed as an empty string.
                var shipFromAddress = new AddressLines(umiLabel.FromCompany, umiLabel.FromContact, umiLabel.FromAddress1,
                    umiLabel.FromAddress2, string.Empty, umiLabel.FromCity, umiLabel.FromState, umiLabel.FromPostalCode,
                    umiLabel.FromCountry);
                umiLabel.CN22ShipFromAddressLines = shipFromAddress;
                var shipToAddress = new AddressLines(umiLabel.ToCompany, umiLabel.ToContact, umiLabel.ToAddress1, umiLabel.ToAddress2,
                    string.Empty, umiLabel.ToCity, umiLabel.ToStateRegion, umiLabel.ToPostalCode, umiLabel.ToCountry);
                umiLabel.CN22ShipToAddressLines = shipToAddress;

                var cn22Export = new Export
                {
                    DescriptionOfGoods = shipment.ShipmentInfo.ShipmentExport.DescriptionOfGoods,
                    IsDocumentsOnly = shipment.ShipmentInfo.ShipmentExport.IsDocumentsOnly,
                    ReasonForExport = shipment.ShipmentInfo.ShipmentExport.ReasonForExport
                };
                umiLabel.CN22Export = cn22Export;

                // Each package commodity is copied field by field into the label's commodity type,
                // keeping the list order.
                var cn22Commodities = new List<Commodity>();
                foreach (var packageCommodity in package.PackageCommodityList)
                {
                    cn22Commodities.Add(new Commodity
                    {
                        CommodityDesc = packageCommodity.CommodityDesc,
                        CommodityQuantity = packageCommodity.CommodityQuantity,
                        CommodityUOM = packageCommodity.CommodityUOM,
                        CommodityValue = packageCommodity.CommodityValue,
                        CommodityWeight = packageCommodity.CommodityWeight
                    });
                }
                umiLabel.CN22Commodities = cn22Commodities;
            }

            return umiLabel;
        }

        /// <summary>
        /// Returns true only when the lookup holds one of three named return services, matched
        /// case-insensitively. A null or empty lookup returns false. The "Returns" prefix filter
        /// narrows the list first, and all three names pass it.
        /// </summary>
        private static bool HasServiceReturnAccessorials(App.Shipping.Support.ShipmentReferenceLookup accessorials)
        {
            if (accessorials != null && accessorials.Count > 0)
            {
                var returnAccessorials =
                    accessorials.FindAll(x => x.ServiceName.StartsWith("Returns", StringComparison.InvariantCultureIgnoreCase));

                if (returnAccessorials != null && returnAccessorials.Count() > 0)
                {
                    if (returnAccessorials.Exists(v => v.ServiceName.Equals("Returns Plus 1 Service", StringComparison.InvariantCultureIgnoreCase)))
                    {
                        return true;
                    }
                    if (returnAccessorials.Exists(v => v.ServiceName.Equals("Returns Plus 3 Service", StringComparison.InvariantCultureIgnoreCase)))
                    {
                        return true;
                    }
                    if (returnAccessorials.Exists(v => v.ServiceName.Equals("Returns Electronic Return Label", StringComparison.InvariantCultureIgnoreCase)))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Checks five endorsement accessorials in a fixed order and returns the upper-case text of
        /// the first match. For example, with both Change and Return Service Requested present, the
        /// result is "CHANGE SERVICE REQUESTED". Returns an empty string when none is present.
        /// </summary>
        private static string GetUspsEndorsement(App.Shipping.Support.ShipmentReferenceLookup accessorials)
        {
            var val = accessorials.FindByName("Address Service Requested");
            if (val != null)
            {
                return @"ADDRESS SERVICE REQUESTED";
            }
            val = accessorials.FindByName("Change Service Requested");
            if (val != null)
            {
                return @"CHANGE SERVICE REQUESTED";
            }
            val = accessorials.FindByName("Forwarding Service Requested");
            if (val != null)
            {
                return @"FORWARDING SERVICE REQUESTED";
            }
            val = accessorials.FindByName("Return Service Requested");
            if (val != null)
            {
                return @"RETURN SERVICE REQUESTED";
            }
            val = accessorials.FindByName("Time Sensitive Material Enclosed");
            if (val != null)
            {
                return @"TIME SENSITIVE MATERIAL ENCLOSED";
            }
                
            return string.Empty;
        }

        /// <summary>
        /// For a non-international service, a postal code longer than five characters is cut to its
        /// first five. For example, "12345-6789" becomes "12345", while "1234" is returned
        /// unchanged.
        /// </summary>
        private static string GetReferencePostalCode(UmiDalsalorReadyService service, Address shipTo)
        {
            if (!service.IsInternational)
            {
                if (shipTo.PostalCode.Length > 5)
                {
                    return shipTo.PostalCode.Substring(0, 5);
                }
                else
                {
                    return shipTo.PostalCode;
                }
            }
            else
            {
                return shipTo.PostalCode;
            }
        }

        /// <summary>
        /// The account is found through the site named on the shipment identifier. When it has no
        /// cached property item, the properties are loaded from UMI account data access. A cached
        /// item of another type yields null because of the "as" cast.
        /// </summary>
        private static UmiAccountProperties GetUmiAccountProperties(WeltaZo.Core.Shipment shipment)
        {
            var accountManager = at.dD.dK.eA(shipment.ShipmentInfo.ShipmentIdentifier.SiteName);
            var account = accountManager.GetAccount(shipment.ShipmentInfo.SiteAccount);

            if (account.AccountProperties == null || account.AccountProperties.Item == null)
            {
                return WeltaZo.DataAccess.UmiAccountDataAccess.GetAccountProperties(account);
            }
            else
            {
                return account.AccountProperties.Item as UmiAccountProperties;
            }
        }

        /// <summary>
        /// Returns null rather than throwing when the DALSALOR account has no properties. The caller
        /// turns that null into a configuration error.
        /// </summary>
        private static DalsalorAccountProperties GetDalsalorAccountProperties(WeltaZo.Core.Shipment shipment, UmiAccountProperties umi)
        {
            var accountManager = at.dD.dK.eA(shipment.SiteName);
            // The DALSALOR account is addressed under the shipment's site, using the DALSALOR
            // Ready account number held on the UMI properties.
            var accountId = new AccountIdentifier
            {
                CarrierAbbreviation = "DALSALOR",
                SiteAccountNumber = umi.DalsalorReadyAccountNumber,
                SiteName = shipment.SiteName
            };
            var dalsalorAccount = accountManager.GetAccount(accountId);
            if (dalsalorAccount.AccountProperties == null || dalsalorAccount.AccountProperties.Item == null)
            {
                return null;
            }
            return dalsalorAccount.AccountProperties.Item as DalsalorAccountProperties;
        }

        /// <summary>
        /// The order of checks decides the template. Priority Mail is tested first, then
        /// international, then First Class, then Parcel Select with the hazmat accessorial, then
        /// the US state or territory test. For example, a domestic Parcel Select package to "PR"
        /// without the hazmat accessorial falls through to the state test and gets UmiForeignZpl. A
        /// destination whose state is not a US state or territory also gets UmiForeignZpl.
        /// </summary>
        private static UmiDalsalorReadyLabel BuildLabelInteranl(Address destination, UmiDalsalorReadyService service, App.Shipping.Support.ShipmentReferenceLookup accessorials)
        {
            if (service.IsPriorityMail)
            {
                // Priority Mail uses the returns template only when one of the three named return
                // services is present.
                if (HasServiceReturnAccessorials(accessorials))
                {
                    return new WeltaZo.Carriers.Umi.Label.Templates.UmiDomesticReturnsLabel();
                }
                else
                {
                    return new WeltaZo.Carriers.Umi.Label.Endicia.DalsalorUmiVersionSevenDomestic();
                }
            }
            else if (service.IsInternational)
            {
                // Priority Mail International is checked before the combined-label accessorial, so
                // it never gets the combined template.
                if (service.ServiceType == CarrierServiceType.PriorityMailInternational)
                {
                    return new MailInnovationsDotNet();
                }
                else if (accessorials.ContainsName("Print Combined Package and CN22 Label"))
                {
                    return new UMI_DALSALOR_dom_HighVol();
                }
                else
                {
                    return new UMI_DALSALOR_mix_NormVol();
                }
            }
            else if (service.IsFirstClassMail)
            {
                return new WeltaZo.Carriers.Umi.Label.Endicia.DalsalorUmiDomesticFlatTemplate();
            }
            else if (service.IsParcelSelect && accessorials.ContainsName("Content - Hazmat (Limited Quantity/Lithimum Battery)"))
            {
                return new UmiDalsalorReadyParcelLabel();
            }
            else if (RatingLookups.CountryLookup.RegionCodes.UsStateCodes.IsUsStateOrTerritory(destination.State))
            {
                // PR and VI pass the US state or territory test but still take the foreign ZPL
                // template. The state is compared case-insensitively.
                if (destination.State.Equals("PR", StringComparison.InvariantCultureIgnoreCase) || destination.State.Equals("VI", StringComparison.InvariantCultureIgnoreCase))
                {
                    return new UmiForeignZpl();
                }
                else if (accessorials.ContainsName("Print Combined Package and CN22 Label"))
                {
                    return new UMI_DALSALOR_dom_HighVol();
                }
                else
                {
                    return new WeltaZo.Carriers.Umi.Label.Endicia.DalsalorUmiVersionSevenDomestic();
                }
            }
            else
            {
                return new UmiForeignZpl();
            }
        }

        #endregion
    }
}
