/*
 * Ships one package through a postal label REST API and records the outcome in the shipment and
 * package audit data. The constructor resolves the requested site service, the account and its
 * carrier-specific properties, an API client for that account's transaction mode, and a computed
 * ship weight; every request builder reads these shared fields. ApplyCarrierResults gets a payment
 * token and then takes one of three paths: international label, domestic return label for the
 * "POSRS" abbreviation, or standard domestic label. Each path builds and posts a JSON request,
 * copies weight, postage and tracking data into the results, archives the label image, and spreads
 * extra service and fee prices onto matching special service charges. GetRate and
 * GetSpecialServices are separate overrides that pass rating and special service lists to other
 * components.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net.Http;
using System.Text;
using WeltaZo.Carriers.Pos.Api.RequestModels;
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.DataObjects.Rating;
using WeltaZo.Integration.DataObjects.Shipping;

namespace bJQ
{
    /// <summary>
    /// All per-package state is fixed in the constructor from the Shipment and Package handed to
    /// the base class, so an instance serves the single package it was built for.
    /// </summary>
    internal class bKD : WeltaZo.Core.Processing.PackageShipper
    {
        /// <summary>
        /// Resolved from the shipment's site name; its SiteAddress supplies the sender address and,
        /// when the account has no entry ZIP, the from address.
        /// </summary>
        private readonly WeltaZo.Integration.Managers.Site site;
        private readonly bJR.PosApiClient apiClient;
        /// <summary>
        /// Built from the site name and the requested SiteServiceCode; its IsInternational and
        /// Abbreviation values choose the label path in ApplyCarrierResults.
        /// </summary>
        private readonly byk.PosServiceProperties service;
        /// <summary>
        /// Queried by name for content type, endorsements, insurance value, pay-on-use return
        /// labels and non-machinable processing; it is also passed whole to
        /// labelRules.GetExtraServices.
        /// </summary>
        private readonly App.Shipping.Support.ShipmentReferenceLookup specialServices;
        private readonly Account account;
        /// <summary>
        /// Carrier-specific account settings: transaction mode, payment accounts, entry address,
        /// label reference fields, destination entry facility type and the IgnoreBadAddress setting
        /// copied into every address.
        /// </summary>
        private readonly PosAccountProperties accountProperties;
        private readonly PosPackageClassifier labelRules;
        /// <summary>
        /// Computed once in the constructor; its ShipWeight is the weight sent in every label
        /// request, while rating and processing category use the package's ActualWeight.
        /// </summary>
        private readonly PackageWeight packageWeight;

        /// <summary>
        /// The order of the steps below matters: the account lookup needs service.ServiceProvider,
        /// accountProperties needs the account, the API client needs
        /// accountProperties.TransactionMode, and the weight calculator needs the account number.
        /// </summary>
        public bKD(
            WeltaZo.Core.Shipment shipment,
            WeltaZo.Integration.DataObjects.Shipping.Package package)
          : base(shipment, package)
        {
            // The requested service must be a SiteService; for any other item the as cast yields
            // null and the next line fails when it reads SiteServiceCode.
            WeltaZo.Integration.DataObjects.Shipping.SiteService siteService = this.Shipment.ShipmentInfo.RequestedService.Item as WeltaZo.Integration.DataObjects.Shipping.SiteService;
            this.service = new byk.PosServiceProperties(this.Shipment.SiteName, siteService.SiteServiceCode);
            this.specialServices = new App.Shipping.Support.ShipmentReferenceLookup(this.Shipment.ShipmentInfo, this.Package);
            this.site = at.dD.dK.eA(this.Shipment.SiteName);
            // The account is matched by the service's provider together with the shipment's
            // account name and number, so the same name under another provider is not picked up.
            this.account = this.site.GetAccountByIdentifier(this.service.ServiceProvider, this.Shipment.ShipmentInfo.SiteAccount.SiteAccountName, this.Shipment.ShipmentInfo.SiteAccount.SiteAccountNumber);
            // The account's properties must be PosAccountProperties; otherwise this cast yields
            // null and the API client construction on the next line fails.
            this.accountProperties = this.account.AccountProperties.Item as PosAccountProperties;
            this.apiClient = new bJR.PosApiClient(this.accountProperties.TransactionMode);
            this.labelRules = new PosPackageClassifier();
            // Only the date part of the ship time is passed, so the computed weight does not
            // change with the time of day; the result is kept for all later request builders.
            this.packageWeight = new Carriers.DalsalorWeightCalculator(this.Shipment.SiteName, siteService.SiteServiceCode, this.account.AccountNumber).CalculateShipWeight(this.Package.ShipDateTime.Date, this.Package.ActualWeight, this.Package.Length, this.Package.Width, this.Package.Height, 0, new bool?(false));
        }

        /// <summary>
        /// Rating bypasses the label API entirely and reads nothing from the fields set up for
        /// labels except service.
        /// </summary>
        protected override PackageRate GetRate()
        {
            // Passes the site, service, account, ship-to address, origin country, ActualWeight,
            // dimensions and ship date to NE.So and returns its GetRate result; the computed
            // packageWeight is not used here.
            return new NE.So(this.Shipment.SiteName, this.service.ServiceProvider, this.service.SiteServiceCode, this.Shipment.ShipmentInfo.SiteAccount.SiteAccountName, this.Shipment.ShipmentInfo.SiteAccount.SiteAccountNumber, this.Shipment.ShipmentInfo.ShipToAddress.AddressLine1, this.Shipment.ShipmentInfo.ShipToAddress.City, this.Shipment.ShipmentInfo.ShipToAddress.State, this.Shipment.ShipmentInfo.ShipToAddress.PostalCode, this.Shipment.ShipmentInfo.ShipToAddress.CountryName, this.Shipment.ShipmentInfo.ShipFromAddress.CountryName, CountryIsoType.Default, this.Package.ActualWeight, this.Package.Length, this.Package.Width, this.Package.Height, this.Package.ShipDateTime.Date, null).GetRate();
        }

        /// <summary>
        /// Lists the special services that can still be added to this package: the service's own
        /// list plus the "Additional Charges and Fees" entry, minus anything the package already
        /// carries.
        /// </summary>
        protected override List<SpecialService> GetSpecialServices()
        {
            // The service properties are built again from GetServiceCode(this.Shipment) rather
            // than reusing the service field.
            byk.PosServiceProperties serviceInfo = new byk.PosServiceProperties(this.Shipment.SiteName, GetServiceCode(this.Shipment));
            List<SpecialService> siList = serviceInfo.GetSpecialServices(this.Shipment, this.Package);
            // "Additional Charges and Fees" is the same name ApplyDomesticCharges and
            // ApplyInternationalCharges fall back to when a returned price matches no other
            // charge; when the service does not define it, nothing is appended.
            SpecialService specialService = serviceInfo.GetSpecialServiceByName("Additional Charges and Fees");
            if (specialService != null)
                siList.Add(specialService);
            List<SpecialService> specialServiceList = new List<SpecialService>();
            foreach (SpecialService candidate in siList)
            {
                // Checked per package number and name, so a service already on this package is
                // left out and the returned list holds no service the package already has.
                if (!this.Shipment.HasPackageSpecialService(this.Package.PackageIdentifier.PackageNumber, candidate.SpecialServiceName))
                    specialServiceList.Add(candidate);
            }
            return specialServiceList;
        }

        /// <summary>
        /// Must run after the base class has filled the audit objects; writes rates, weight,
        /// tracking, zone, route code, delivery date and special service charges, and throws
        /// PosApiException before writing any of them if the API gives no usable label.
        /// </summary>
        protected override void ApplyCarrierResults(
            WeltaZo.Integration.ShipmentAuditData shipmentResults,
            WeltaZo.Integration.PackageAuditData packageResults)
        {
            // Empty string when the account has no payment accounts; otherwise the JSON roles list
            // is sent along with the token request.
            string txId = this.BuildPaymentRolesJson(this.accountProperties);
            // One token is fetched per call and attached as a header to whichever of the three
            // requests is sent.
            string xTokenAuthorizationHeader = WeltaZo.Carriers.Pos.Api.OAuth.TokenService.Instance.GetPaymentToken(this.apiClient, this.account.AccountName, txId);
            // The international test comes before the abbreviation test, so an international
            // service never reaches the return-label path even if its abbreviation is "POSRS".
            if (this.service.IsInternational)
            {
                var rootObject = this.BuildInternationalLabelRequest();
                // International labels always carry a customs form built from the shipment export
                // data, which therefore must be present.
                rootObject.CustomsForm = this.BuildInternationalCustomsForm(this.Shipment.ShipmentInfo.ShipmentExport);
                HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Post, "international-labels/v3/international-label")
                {
                    Content = new StringContent(App.Shipping.Support.JsonHelper.Serialize<LabelRequests.InternationalLabelRequest.RootObject>(rootObject), Encoding.UTF8, "application/json")
                };
                request.Headers.Add("X-Payment-Authorization-Token", xTokenAuthorizationHeader);
                // The third argument is false here and on the return path; only the standard
                // domestic path passes the request's ReturnLabel value.
                WeltaZo.Carriers.Pos.Api.Response.International.RootResponse response = this.apiClient.Send<WeltaZo.Carriers.Pos.Api.Response.International.RootResponse>(request, bJR.PosApiClient.ServiceAction.InternationalLabel, false, this.accountProperties);
                // A missing response or an empty label image both abort before any result is
                // written, so partial results are never recorded.
                if (response == null)
                    throw new WeltaZo.Carriers.Pos.PosApiException("Unable to complete transaction - no response");
                if (string.IsNullOrEmpty(response.LabelImage))
                    throw new WeltaZo.Carriers.Pos.PosApiException("Unable to complete transaction - no content");
                packageResults.ShipResult.ShipWeight = response.Weight;
                packageResults.ShipResult.DimWeight = response.DimensionalWeight;
                // Published and negotiated rates are both set to the single postage figure the API
                // returns.
                packageResults.ShipResult.ShipPubRate = response.Postage;
                packageResults.ShipResult.ShipNegRate = response.Postage;
                packageResults.ShipResult.TrackingNumber = response.InternationalTrackingNumber;
                // International results always record zone 0; the response's zone is not read on
                // this path.
                shipmentResults.ShipResult.Zone = 0;
                // Saved as PDF to match the "PDF" ImageType requested in
                // BuildInternationalLabelRequest; the domestic paths request and save ZPL.
                bKD.SaveLabel(this.Package, response.LabelImage, LabelType.Pdf);
                this.ApplyInternationalCharges(response, shipmentResults, packageResults);
            }
            else
            {
                // "POSRS" selects the return-label endpoint; the request swaps the ship-to and
                // ship-from addresses and never includes a customs form.
                if (this.service.Abbreviation == "POSRS")
                {
                    var rootObject = this.BuildReturnLabelRequest(this.accountProperties);
                    HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Post, "labels/v3/return-label")
                    {
                        Content = new StringContent(App.Shipping.Support.JsonHelper.Serialize<WeltaZo.Carriers.Pos.IntegratorApis.RequestModels.RequestDomestic.RootObject>(rootObject), Encoding.UTF8, "application/json")
                    };
                    request.Headers.Add("X-Payment-Authorization-Token", xTokenAuthorizationHeader);
                    WeltaZo.Carriers.Pos.Api.ResponseModels.LabelResponse.RootResponse response = this.apiClient.Send<WeltaZo.Carriers.Pos.Api.ResponseModels.LabelResponse.RootResponse>(request, bJR.PosApiClient.ServiceAction.DomesticReturnLabel, false, this.accountProperties);
                    if (response == null)
                        throw new WeltaZo.Carriers.Pos.PosApiException("Unable to complete transaction - no response");
                    if (string.IsNullOrEmpty(response.LabelImage))
                        throw new WeltaZo.Carriers.Pos.PosApiException("Unable to complete transaction - no content");
                    packageResults.ShipResult.ShipWeight = response.Weight;
                    packageResults.ShipResult.ShipPubRate = response.Postage;
                    packageResults.ShipResult.ShipNegRate = response.Postage;
                    packageResults.ShipResult.TrackingNumber = response.TrackingNumber;
                    // Null when the response has no commitment date or the date does not parse, so
                    // a missing delivery date never aborts the shipment.
                    packageResults.ShipResult.DeliveryDateTime = this.GetDeliveryDateTime(response);
                    shipmentResults.ShipResult.Zone = App.Shipping.Support.ShipmentHelpers.fr(response.Zone);
                    // Domestic responses supply routing information, stored as the route code; the
                    // international path leaves RouteCode untouched.
                    shipmentResults.ShipResult.RouteCode = response.RoutingInformation;
                    bKD.SaveLabel(this.Package, response.LabelImage, LabelType.Zpl);
                    this.ApplyDomesticCharges(response, shipmentResults, packageResults);
                }
                else
                {
                    var rootObject = this.BuildDomesticLabelRequest(this.accountProperties);
                    // A customs form is added only for destination state codes that
                    // RequiresDomesticCustomsForm accepts; other domestic labels carry none.
                    if (this.RequiresDomesticCustomsForm(this.Shipment.ShipmentInfo.ShipToAddress.State))
                        rootObject.CustomsForm = this.BuildDomesticCustomsForm(this.Shipment.ShipmentInfo.ShipmentExport);
                    HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Post, "labels/v3/label")
                    {
                        Content = new StringContent(App.Shipping.Support.JsonHelper.Serialize<WeltaZo.Carriers.Pos.IntegratorApis.RequestModels.RequestDomestic.RootObject>(rootObject), Encoding.UTF8, "application/json")
                    };
                    request.Headers.Add("X-Payment-Authorization-Token", xTokenAuthorizationHeader);
                    // Passes the request's ReturnLabel value, true only when the "Include Pay On
                    // Use Return Label" special service is present.
                    WeltaZo.Carriers.Pos.Api.ResponseModels.LabelResponse.RootResponse response = this.apiClient.Send<WeltaZo.Carriers.Pos.Api.ResponseModels.LabelResponse.RootResponse>(request, bJR.PosApiClient.ServiceAction.DomesticLabel, rootObject.ImageInfo.ReturnLabel, this.accountProperties);
                    if (response == null)
                        throw new WeltaZo.Carriers.Pos.PosApiException("Unable to complete transaction - no response");
                    if (string.IsNullOrEmpty(response.LabelImage))
                        throw new WeltaZo.Carriers.Pos.PosApiException("Unable to complete transaction - no content");
                    packageResults.ShipResult.ShipWeight = response.Weight;
                    packageResults.ShipResult.ShipPubRate = response.Postage;
                    packageResults.ShipResult.ShipNegRate = response.Postage;
                    packageResults.ShipResult.TrackingNumber = response.TrackingNumber;
                    packageResults.ShipResult.DeliveryDateTime = this.GetDeliveryDateTime(response);
                    shipmentResults.ShipResult.Zone = App.Shipping.Support.ShipmentHelpers.fr(response.Zone);
                    shipmentResults.ShipResult.RouteCode = response.RoutingInformation;
                    bKD.SaveLabel(this.Package, response.LabelImage, LabelType.Zpl);
                    this.ApplyDomesticCharges(response, shipmentResults, packageResults);
                }
            }
        }

        /// <summary>
        /// Builds the JSON roles list for the payment token request; a null or empty
        /// ApiPaymentAccounts array returns "" without serializing anything.
        /// </summary>
        private string BuildPaymentRolesJson(PosAccountProperties properties)
        {
            if (properties.ApiPaymentAccounts == null || properties.ApiPaymentAccounts.Length == 0)
                return "";

            var rolesContainer = new WeltaZo.Carriers.Pos.Api.Response.LoginResponse.RolesContainer();
            // Each configured payment account becomes one role in input order; two accounts give a
            // Roles list of two entries.
            foreach (var accountInfo in properties.ApiPaymentAccounts)
            {
                var role = new WeltaZo.Carriers.Pos.Api.Response.LoginResponse.Role()
                {
                    RoleName = accountInfo.Role,
                    CRID = accountInfo.CRID,
                    MID = accountInfo.MID,
                    AccountType = accountInfo.AccountType,
                    AccountNumber = accountInfo.AccountNumber
                };
                // Permit number, permit ZIP and manifest MID are set only when non-empty, so blank
                // values leave those role properties at their defaults.
                if (!string.IsNullOrEmpty(accountInfo.PermitNumber))
                    role.PermitNumber = accountInfo.PermitNumber;
                if (!string.IsNullOrEmpty(accountInfo.PermitZipCode))
                    role.PermitZipCode = accountInfo.PermitZipCode;
                if (!string.IsNullOrEmpty(accountInfo.ManifestMID))
                    role.ManifestMID = accountInfo.ManifestMID;
                rolesContainer.Roles.Add(role);
            }
            return App.Shipping.Support.JsonHelper.Serialize<WeltaZo.Carriers.Pos.Api.Response.LoginResponse.RolesContainer>(rolesContainer);
        }

        /// <summary>
        /// Builds the standard domestic label request; the customs form is added afterwards by
        /// ApplyCarrierResults when the destination state needs one.
        /// </summary>
        private WeltaZo.Carriers.Pos.IntegratorApis.RequestModels.RequestDomestic.RootObject BuildDomesticLabelRequest(
            PosAccountProperties properties)
        {
            // Despite its name this variable holds the mail class for the service code (false
            // selects the domestic class), used for MailClass and the rate indicator.
            string toAddress = PosPackageClassifier.GetMailClass(this.service.ServiceCode, false);
            // ZPL at 203 dpi on a 4x6 label, with no receipt and postage suppressed;
            // ApplyCarrierResults saves the image as ZPL to match.
            WeltaZo.Carriers.Pos.IntegratorApis.RequestModels.RequestDomestic.RootObject rootObject = new WeltaZo.Carriers.Pos.IntegratorApis.RequestModels.RequestDomestic.RootObject()
            {
                ImageInfo = new WeltaZo.Carriers.Pos.IntegratorApis.RequestModels.RequestDomestic.ImageInfo()
                {
                    ImageType = "ZPL203DPI",
                    LabelType = "4X6LABEL",
                    ReceiptOption = "NONE",
                    ReturnLabel = this.IncludeReturnLabel(),
                    SuppressPostage = true
                },
                ToAddress = this.BuildToAddress(),
                FromAddress = this.BuildFromAddress(),
                SenderAddress = new WeltaZo.Carriers.Pos.IntegratorApis.RequestModels.RequestDomestic.SenderAddress()
                {
                    StreetAddress = this.site.SiteAddress.AddressLine1,
                    SecondaryAddress = this.site.SiteAddress.AddressLine2,
                    City = this.site.SiteAddress.City,
                    State = this.site.SiteAddress.State,
                    ZIPCode = new at.PostalCodeParser(this.site.SiteAddress.PostalCode).Zip5,
                    FirstName = this.GetFirstName(this.site.SiteAddress.ContactName),
                    LastName = this.GetLastName(this.site.SiteAddress.ContactName),
                    Firm = this.site.SiteAddress.CompanyName,
                    Phone = this.FormatPhone(this.site.SiteAddress.PhoneNumber),
                    Email = this.FormatEmail(this.site.SiteAddress.EmailAddress),
                    IgnoreBadAddress = Convert.ToBoolean(this.accountProperties.IgnoreBadAddress)
                },
                ReturnAddress = this.BuildReturnAddress()
            };
            // labelRequest and rootObject refer to the same object, so later writes through either
            // name change the one request.
            WeltaZo.Carriers.Pos.IntegratorApis.RequestModels.RequestDomestic.RootObject labelRequest = rootObject;
            WeltaZo.Carriers.Pos.IntegratorApis.RequestModels.RequestDomestic.PackageDescription description = new WeltaZo.Carriers.Pos.IntegratorApis.RequestModels.RequestDomestic.PackageDescription();
            // Weight is sent in pounds and dimensions in inches, matching the WeightUOM and
            // DimensionsUOM values set next.
            description.Weight = this.packageWeight.ShipWeight;
            description.WeightUOM = "lb";
            description.DimensionsUOM = "in";
            description.Length = this.Package.Length;
            description.Width = this.Package.Width;
            description.Height = this.Package.Height;
            description.MailClass = toAddress;
            // The rate indicator depends on mail class, service abbreviation and the three
            // dimensions, so changing the package size can change it.
            description.RateIndicator = this.labelRules.GetRateIndicator(toAddress, this.service.Abbreviation, this.Package.Length, this.Package.Width, this.Package.Height);
            description.ProcessingCategory = this.GetProcessingCategory();
            // Domestic labels always send "NONE"; the international builder uses the account's
            // DestinationEntryFacilityType instead.
            description.DestinationEntryFacilityType = "NONE";
            // The date is written as zero-padded year-month-day, without the time of day.
            description.MailingDate = this.Package.ShipDateTime.Date.ToString("yyyy-MM-dd");
            // Holds at most two references even though three label reference fields can be
            // configured.
            description.CustomerReference = this.BuildDomesticCustomerReferences(properties);
            labelRequest.PackageDescription = description;
            // This writes into the description attached on the line above, so it must stay after
            // that assignment; false is the same international argument given to GetMailClass for
            // domestic mail.
            rootObject.PackageDescription.ExtraServices = this.labelRules.GetExtraServices(this.service.Abbreviation, this.service.ServiceCode, this.specialServices, false);
            rootObject.PackageDescription.PackageOptions = this.BuildPackageOptions();
            return labelRequest;
        }

        /// <summary>
        /// Builds the domestic return-label request: fixed return mail class, no pay-on-use label,
        /// no sender or return address, and the ship-to and ship-from addresses exchanged.
        /// </summary>
        private WeltaZo.Carriers.Pos.IntegratorApis.RequestModels.RequestDomestic.RootObject BuildReturnLabelRequest(
            PosAccountProperties properties)
        {
            // The mail class here is a fixed string rather than one looked up from the service
            // code, but the rate indicator is still computed from it.
            string toAddress = "USPS_GROUND_ADVANTAGE_RETURN_SERVICE";
            WeltaZo.Carriers.Pos.IntegratorApis.RequestModels.RequestDomestic.RootObject rootObject = new WeltaZo.Carriers.Pos.IntegratorApis.RequestModels.RequestDomestic.RootObject()
            {
                ImageInfo = new WeltaZo.Carriers.Pos.IntegratorApis.RequestModels.RequestDomestic.ImageInfo()
                {
                    ImageType = "ZPL203DPI",
                    LabelType = "4X6LABEL",
                    ReceiptOption = "NONE",
                    ReturnLabel = false,
                    SuppressPostage = true
                },
                FromAddress = this.BuildReturnFromAddress(),
                ToAddress = this.BuildReturnToAddress()
            };
            WeltaZo.Carriers.Pos.IntegratorApis.RequestModels.RequestDomestic.RootObject labelRequest = rootObject;
            WeltaZo.Carriers.Pos.IntegratorApis.RequestModels.RequestDomestic.PackageDescription description = new WeltaZo.Carriers.Pos.IntegratorApis.RequestModels.RequestDomestic.PackageDescription();
            description.Weight = this.packageWeight.ShipWeight;
            description.WeightUOM = "lb";
            description.DimensionsUOM = "in";
            description.Length = this.Package.Length;
            description.Width = this.Package.Width;
            description.Height = this.Package.Height;
            description.MailClass = toAddress;
            description.RateIndicator = this.labelRules.GetRateIndicator(toAddress, this.service.Abbreviation, this.Package.Length, this.Package.Width, this.Package.Height);
            description.ProcessingCategory = this.GetProcessingCategory();
            description.DestinationEntryFacilityType = "NONE";
            description.MailingDate = this.Package.ShipDateTime.Date.ToString("yyyy-MM-dd");
            description.CustomerReference = this.BuildDomesticCustomerReferences(properties);
            labelRequest.PackageDescription = description;
            // As in the domestic builder, this must follow the PackageDescription assignment
            // because it writes through rootObject into that same description.
            rootObject.PackageDescription.ExtraServices = this.labelRules.GetExtraServices(this.service.Abbreviation, this.service.ServiceCode, this.specialServices, false);
            rootObject.PackageDescription.PackageOptions = this.BuildPackageOptions();
            return labelRequest;
        }

        /// <summary>
        /// Builds the international label request; ApplyCarrierResults attaches the customs form
        /// after this returns.
        /// </summary>
        private LabelRequests.InternationalLabelRequest.RootObject BuildInternationalLabelRequest()
        {
            // true selects the international mail class for the service code;
            // BuildInternationalCustomsForm repeats the same lookup.
            string toAddress = PosPackageClassifier.GetMailClass(this.service.ServiceCode, true);
            // The destination country is looked up by name; its name and ISO alpha-2 code go into
            // ToAddress, so a name the lookup cannot resolve fails when country is read.
            WeltaZo.Integration.DataObjects.Rating.Country country = rN.CountryLookup.FindCountry(this.Shipment.ShipmentInfo.ShipToAddress.CountryName);
            LabelRequests.InternationalLabelRequest.RootObject rootObject = new LabelRequests.InternationalLabelRequest.RootObject()
            {
                ImageInfo = new LabelRequests.InternationalLabelRequest.ImageInfo()
                {
                    ImageType = "PDF",
                    LabelType = "4X6LABEL",
                    HoldForManifest = false
                },
                ToAddress = new LabelRequests.InternationalLabelRequest.IntToAddress()
                {
                    StreetAddress = this.Shipment.ShipmentInfo.ShipToAddress.AddressLine1,
                    SecondaryAddress = this.Shipment.ShipmentInfo.ShipToAddress.AddressLine2,
                    City = this.Shipment.ShipmentInfo.ShipToAddress.City,
                    PostalCode = this.Shipment.ShipmentInfo.ShipToAddress.PostalCode,
                    Country = country.CountryName,
                    CountryISOAlpha2Code = country.IsoAlpha2,
                    Firm = this.Shipment.ShipmentInfo.ShipToAddress.CompanyName,
                    FirstName = this.GetFirstName(this.Shipment.ShipmentInfo.ShipToAddress.ContactName),
                    LastName = this.GetLastName(this.Shipment.ShipmentInfo.ShipToAddress.ContactName),
                    Phone = this.FormatInternationalPhone(this.Shipment.ShipmentInfo.ShipToAddress.PhoneNumber)
                },
                SenderAddress = new LabelRequests.InternationalLabelRequest.SenderAddress()
                {
                    StreetAddress = this.site.SiteAddress.AddressLine1,
                    SecondaryAddress = this.site.SiteAddress.AddressLine2,
                    City = this.site.SiteAddress.City,
                    State = this.site.SiteAddress.State,
                    ZIPCode = new at.PostalCodeParser(this.site.SiteAddress.PostalCode).Zip5,
                    FirstName = this.GetFirstName(this.site.SiteAddress.ContactName),
                    LastName = this.GetLastName(this.site.SiteAddress.ContactName),
                    Firm = this.site.SiteAddress.CompanyName,
                    Phone = this.FormatPhone(this.site.SiteAddress.PhoneNumber),
                    IgnoreBadAddress = Convert.ToBoolean(this.accountProperties.IgnoreBadAddress)
                }
            };
            LabelRequests.InternationalLabelRequest.RootObject labelRequest = rootObject;
            LabelRequests.InternationalLabelRequest.PackageDescription description = new LabelRequests.InternationalLabelRequest.PackageDescription();
            description.Weight = this.packageWeight.ShipWeight;
            description.WeightUOM = "lb";
            description.DimensionsUOM = "in";
            description.Length = this.Package.Length;
            description.Width = this.Package.Width;
            description.Height = this.Package.Height;
            description.MailClass = toAddress;
            description.RateIndicator = this.labelRules.GetRateIndicator(toAddress, this.service.Abbreviation, this.Package.Length, this.Package.Width, this.Package.Height);
            description.ProcessingCategory = this.GetProcessingCategory();
            // Unlike domestic labels, the destination entry facility type comes from the account
            // setting's string form.
            description.DestinationEntryFacilityType = this.accountProperties.DestinationEntryFacilityType.ToString();
            description.MailingDate = this.Package.ShipDateTime.Date.ToString("yyyy-MM-dd");
            // International references have no print flag and no cap, so up to three can be sent.
            description.CustomerReference = this.BuildInternationalCustomerReferences(this.accountProperties);
            labelRequest.PackageDescription = description;
            // With no entry ZIP the from address is the site address; otherwise the account's
            // entry address is used, with no secondary line and the site's phone number.
            if (string.IsNullOrEmpty(this.accountProperties.EntryZip))
            {
                labelRequest.FromAddress = new LabelRequests.InternationalLabelRequest.Address()
                {
                    StreetAddress = this.site.SiteAddress.AddressLine1,
                    SecondaryAddress = this.site.SiteAddress.AddressLine2,
                    City = this.site.SiteAddress.City,
                    State = this.site.SiteAddress.State,
                    ZIPCode = new at.PostalCodeParser(this.site.SiteAddress.PostalCode).Zip5,
                    FirstName = this.GetFirstName(this.site.SiteAddress.ContactName),
                    LastName = this.GetLastName(this.site.SiteAddress.ContactName),
                    Firm = this.site.SiteAddress.CompanyName,
                    Phone = this.FormatPhone(this.site.SiteAddress.PhoneNumber),
                    IgnoreBadAddress = Convert.ToBoolean(this.accountProperties.IgnoreBadAddress)
                };
            }
            else
            {
                labelRequest.FromAddress = new LabelRequests.InternationalLabelRequest.Address()
                {
                    StreetAddress = this.accountProperties.EntryAddress,
                    City = this.accountProperties.EntryCity,
                    State = this.accountProperties.EntryState,
                    ZIPCode = new at.PostalCodeParser(this.accountProperties.EntryZip).Zip5,
                    FirstName = this.GetFirstName(this.accountProperties.EntryContactName),
                    LastName = this.GetLastName(this.accountProperties.EntryContactName),
                    Firm = this.accountProperties.EntryCompanyName,
                    Phone = this.FormatPhone(this.site.SiteAddress.PhoneNumber),
                    IgnoreBadAddress = Convert.ToBoolean(this.accountProperties.IgnoreBadAddress)
                };
            }
            return labelRequest;
        }

        /// <summary>
        /// Builds the return label's to address from the shipment's ship-from address, so the
        /// returned package goes back to where it was sent from.
        /// </summary>
        private WeltaZo.Carriers.Pos.IntegratorApis.RequestModels.RequestDomestic.Address BuildReturnToAddress()
        {
            // Only the address built on the next lines is returned.
            new WeltaZo.Carriers.Pos.IntegratorApis.RequestModels.RequestDomestic.Address();
            at.PostalCodeParser zip = new at.PostalCodeParser(this.Shipment.ShipmentInfo.ShipFromAddress.PostalCode);
            WeltaZo.Carriers.Pos.IntegratorApis.RequestModels.RequestDomestic.Address address = new WeltaZo.Carriers.Pos.IntegratorApis.RequestModels.RequestDomestic.Address()
            {
                StreetAddress = this.Shipment.ShipmentInfo.ShipFromAddress.AddressLine1,
                SecondaryAddress = this.Shipment.ShipmentInfo.ShipFromAddress.AddressLine2,
                City = this.Shipment.ShipmentInfo.ShipFromAddress.City,
                State = this.Shipment.ShipmentInfo.ShipFromAddress.State,
                ZIPCode = zip.Zip5,
                FirstName = this.GetFirstName(this.Shipment.ShipmentInfo.ShipFromAddress.ContactName),
                LastName = this.GetLastName(this.Shipment.ShipmentInfo.ShipFromAddress.ContactName),
                Firm = this.Shipment.ShipmentInfo.ShipFromAddress.CompanyName,
                Phone = this.FormatPhone(this.Shipment.ShipmentInfo.ShipFromAddress.PhoneNumber),
                Email = this.FormatEmail(this.Shipment.ShipmentInfo.ShipFromAddress.EmailAddress),
                IgnoreBadAddress = Convert.ToBoolean(this.accountProperties.IgnoreBadAddress)
            };
            WeltaZo.Carriers.Pos.IntegratorApis.RequestModels.RequestDomestic.Address toAdr = address;
            int result;
            // ZIPPlus4 keeps Plus4 only when it is non-empty and parses as an integer; the
            // original string is stored, so "0042" stays "0042", while "ABCD" or an empty value
            // becomes "0000".
            bool hasZipPlus4 = !string.IsNullOrEmpty(zip.Plus4) && int.TryParse(zip.Plus4, out result)
                ;
            toAdr.ZIPPlus4 = hasZipPlus4 ? zip.Plus4 : "0000";
            return toAdr;
        }

        /// <summary>
        /// Builds the return label's from address out of the shipment's ship-to address, the party
        /// that sends the return.
        /// </summary>
        private WeltaZo.Carriers.Pos.IntegratorApis.RequestModels.RequestDomestic.Address BuildReturnFromAddress()
        {
            new WeltaZo.Carriers.Pos.IntegratorApis.RequestModels.RequestDomestic.Address();
            // Parsed from the ship-to postal code; the five-digit part and, when numeric, the
            // plus-four part are filled in the same way as BuildReturnToAddress.
            at.PostalCodeParser zip = new at.PostalCodeParser(this.Shipment.ShipmentInfo.ShipToAddress.PostalCode);
            WeltaZo.Carriers.Pos.IntegratorApis.RequestModels.RequestDomestic.Address address = new WeltaZo.Carriers.Pos.IntegratorApis.RequestModels.RequestDomestic.Address()
            {
                StreetAddress = this.Shipment.ShipmentInfo.ShipToAddress.AddressLine1,
                SecondaryAddress = this.Shipment.ShipmentInfo.ShipToAddress.AddressLine2,
                City = this.Shipment.ShipmentInfo.ShipToAddress.City,
                State = this.Shipment.ShipmentInfo.ShipToAddress.State,
                ZIPCode = zip.Zip5,
                FirstName = this.GetFirstName(this.Shipment.ShipmentInfo.ShipToAddress.ContactName),
                LastName = this.GetLastName(this.Shipment.ShipmentInfo.ShipToAddress.ContactName),
                Firm = this.Shipment.ShipmentInfo.ShipToAddress.CompanyName,
                Phone = this.FormatPhone(this.Shipment.ShipmentInfo.ShipToAddress.PhoneNumber),
                Email = this.FormatEmail(this.Shipment.ShipmentInfo.ShipToAddress.EmailAddress),
                IgnoreBadAddress = Convert.ToBoolean(this.accountProperties.IgnoreBadAddress)
            };
            WeltaZo.Carriers.Pos.IntegratorApis.RequestModels.RequestDomestic.Address toAdr = address;
            int result;
            bool hasZipPlus4 = !string.IsNullOrEmpty(zip.Plus4) && int.TryParse(zip.Plus4, out result)
                ;
            // Any missing or non-numeric plus-four becomes "0000", so ZIPPlus4 is never null on
            // this address.
            toAdr.ZIPPlus4 = hasZipPlus4 ? zip.Plus4 : "0000";
            return toAdr;
        }

        /// <summary>
        /// Builds the standard domestic to address from the ship-to address; its content matches
        /// BuildReturnFromAddress, which is used for the other direction.
        /// </summary>
        private WeltaZo.Carriers.Pos.IntegratorApis.RequestModels.RequestDomestic.Address BuildToAddress()
        {
            new WeltaZo.Carriers.Pos.IntegratorApis.RequestModels.RequestDomestic.Address();
            at.PostalCodeParser zip = new at.PostalCodeParser(this.Shipment.ShipmentInfo.ShipToAddress.PostalCode);
            WeltaZo.Carriers.Pos.IntegratorApis.RequestModels.RequestDomestic.Address address = new WeltaZo.Carriers.Pos.IntegratorApis.RequestModels.RequestDomestic.Address()
            {
                StreetAddress = this.Shipment.ShipmentInfo.ShipToAddress.AddressLine1,
                SecondaryAddress = this.Shipment.ShipmentInfo.ShipToAddress.AddressLine2,
                City = this.Shipment.ShipmentInfo.ShipToAddress.City,
                State = this.Shipment.ShipmentInfo.ShipToAddress.State,
                ZIPCode = zip.Zip5,
                FirstName = this.GetFirstName(this.Shipment.ShipmentInfo.ShipToAddress.ContactName),
                LastName = this.GetLastName(this.Shipment.ShipmentInfo.ShipToAddress.ContactName),
                Firm = this.Shipment.ShipmentInfo.ShipToAddress.CompanyName,
                Phone = this.FormatPhone(this.Shipment.ShipmentInfo.ShipToAddress.PhoneNumber),
                Email = this.FormatEmail(this.Shipment.ShipmentInfo.ShipToAddress.EmailAddress),
                IgnoreBadAddress = Convert.ToBoolean(this.accountProperties.IgnoreBadAddress)
            };
            WeltaZo.Carriers.Pos.IntegratorApis.RequestModels.RequestDomestic.Address toAdr = address;
            int result;
            bool hasZipPlus4 = !string.IsNullOrEmpty(zip.Plus4) && int.TryParse(zip.Plus4, out result)
                ;
            // Same plus-four rule as the other helpers: kept when numeric, otherwise "0000".
            toAdr.ZIPPlus4 = hasZipPlus4 ? zip.Plus4 : "0000";
            return toAdr;
        }

        /// <summary>
        /// Chooses the domestic from address: the site address when the account has no entry ZIP,
        /// otherwise the account's entry address.
        /// </summary>
        private WeltaZo.Carriers.Pos.IntegratorApis.RequestModels.RequestDomestic.Address BuildFromAddress()
        {
            // This initial empty address is always replaced by one of the two branches below.
            WeltaZo.Carriers.Pos.IntegratorApis.RequestModels.RequestDomestic.Address address = new WeltaZo.Carriers.Pos.IntegratorApis.RequestModels.RequestDomestic.Address();

            // A non-empty EntryZip alone switches the whole from address to the entry fields;
            // entry address, city and state are taken as they are, even if empty.
            if (string.IsNullOrEmpty(this.accountProperties.EntryZip))
            {
                at.PostalCodeParser zip = new at.PostalCodeParser(this.site.SiteAddress.PostalCode);
                address = new WeltaZo.Carriers.Pos.IntegratorApis.RequestModels.RequestDomestic.Address()
                {
                    StreetAddress = this.site.SiteAddress.AddressLine1,
                    SecondaryAddress = this.site.SiteAddress.AddressLine2,
                    City = this.site.SiteAddress.City,
                    State = this.site.SiteAddress.State,
                    ZIPCode = zip.Zip5,
                    FirstName = this.GetFirstName(this.site.SiteAddress.ContactName),
                    LastName = this.GetLastName(this.site.SiteAddress.ContactName),
                    Firm = this.site.SiteAddress.CompanyName,
                    Phone = this.FormatPhone(this.site.SiteAddress.PhoneNumber),
                    Email = this.FormatEmail(this.site.SiteAddress.EmailAddress),
                    IgnoreBadAddress = Convert.ToBoolean(this.accountProperties.IgnoreBadAddress)
                };
                int result;
                bool hasZipPlus4 = !string.IsNullOrEmpty(zip.Plus4) && int.TryParse(zip.Plus4, out result)
                    ;
                address.ZIPPlus4 = hasZipPlus4 ? zip.Plus4 : "0000";
            }
            else
            {
                // The entry branch has no secondary address line and takes phone and e-mail from
                // the site address, not from the entry settings.
                at.PostalCodeParser zip = new at.PostalCodeParser(this.accountProperties.EntryZip);
                address = new WeltaZo.Carriers.Pos.IntegratorApis.RequestModels.RequestDomestic.Address()
                {
                    StreetAddress = this.accountProperties.EntryAddress,
                    City = this.accountProperties.EntryCity,
                    State = this.accountProperties.EntryState,
                    ZIPCode = zip.Zip5,
                    FirstName = this.GetFirstName(this.accountProperties.EntryContactName),
                    LastName = this.GetLastName(this.accountProperties.EntryContactName),
                    Firm = this.accountProperties.EntryCompanyName,
                    Phone = this.FormatPhone(this.site.SiteAddress.PhoneNumber),
                    Email = this.FormatEmail(this.site.SiteAddress.EmailAddress),
                    IgnoreBadAddress = Convert.ToBoolean(this.accountProperties.IgnoreBadAddress)
                };
                int result;
                bool hasZipPlus4 = !string.IsNullOrEmpty(zip.Plus4) && int.TryParse(zip.Plus4, out result)
                    ;
                // Plus-four comes from the entry ZIP here, so a five-digit entry ZIP yields
                // "0000".
                address.ZIPPlus4 = hasZipPlus4 ? zip.Plus4 : "0000";
            }
            return address;
        }

        /// <summary>
        /// Returns the first reference address typed ReturnTo, or the shipment's ship-from address
        /// when there is none.
        /// </summary>
        private WeltaZo.Carriers.Pos.IntegratorApis.RequestModels.RequestDomestic.Address BuildReturnAddress()
        {
            WeltaZo.Carriers.Pos.IntegratorApis.RequestModels.RequestDomestic.Address address = new WeltaZo.Carriers.Pos.IntegratorApis.RequestModels.RequestDomestic.Address();

            WeltaZo.Integration.DataObjects.Shipping.Address returnTo = (WeltaZo.Integration.DataObjects.Shipping.Address)null;
            // A null ReferenceAddresses array is treated the same as one with no ReturnTo entry.
            if (this.Shipment.ShipmentInfo.ReferenceAddresses != null)
                returnTo = ((IEnumerable<WeltaZo.Integration.DataObjects.Shipping.Address>)this.Shipment.ShipmentInfo.ReferenceAddresses).FirstOrDefault<WeltaZo.Integration.DataObjects.Shipping.Address>((Func<WeltaZo.Integration.DataObjects.Shipping.Address, bool>)(x => x.AddressType == AddressType.ReturnTo));
            if (returnTo != null)
            {
                at.PostalCodeParser zip = new at.PostalCodeParser(returnTo.PostalCode);
                // The return-to address keeps its own phone and e-mail, both passed through the
                // same formatters as the other addresses.
                address = new WeltaZo.Carriers.Pos.IntegratorApis.RequestModels.RequestDomestic.Address()
                {
                    FirstName = this.GetFirstName(returnTo.ContactName),
                    LastName = this.GetLastName(returnTo.ContactName),
                    Firm = returnTo.CompanyName,
                    StreetAddress = returnTo.AddressLine1,
                    SecondaryAddress = returnTo.AddressLine2,
                    City = returnTo.City,
                    State = returnTo.State,
                    ZIPCode = zip.Zip5,
                    Phone = this.FormatPhone(returnTo.PhoneNumber),
                    Email = this.FormatEmail(returnTo.EmailAddress),
                    IgnoreBadAddress = Convert.ToBoolean(this.accountProperties.IgnoreBadAddress)
                };
                int result;
                bool hasZipPlus4 = !string.IsNullOrEmpty(zip.Plus4) && int.TryParse(zip.Plus4, out result)
                    ;
                address.ZIPPlus4 = hasZipPlus4 ? zip.Plus4 : "0000";
            }
            else
            {
                // The fallback uses ship-from, which is also where BuildFromAddress would point
                // only when the account has no entry ZIP and the site address matches it.
                at.PostalCodeParser zip = new at.PostalCodeParser(this.Shipment.ShipmentInfo.ShipFromAddress.PostalCode);
                address = new WeltaZo.Carriers.Pos.IntegratorApis.RequestModels.RequestDomestic.Address()
                {
                    StreetAddress = this.Shipment.ShipmentInfo.ShipFromAddress.AddressLine1,
                    SecondaryAddress = this.Shipment.ShipmentInfo.ShipFromAddress.AddressLine2,
                    City = this.Shipment.ShipmentInfo.ShipFromAddress.City,
                    State = this.Shipment.ShipmentInfo.ShipFromAddress.State,
                    ZIPCode = zip.Zip5,
                    FirstName = this.GetFirstName(this.Shipment.ShipmentInfo.ShipFromAddress.ContactName),
                    LastName = this.GetLastName(this.Shipment.ShipmentInfo.ShipFromAddress.ContactName),
                    Firm = this.Shipment.ShipmentInfo.ShipFromAddress.CompanyName,
                    Phone = this.FormatPhone(this.Shipment.ShipmentInfo.ShipFromAddress.PhoneNumber),
                    Email = this.FormatEmail(this.Shipment.ShipmentInfo.ShipFromAddress.EmailAddress),
                    IgnoreBadAddress = Convert.ToBoolean(this.accountProperties.IgnoreBadAddress)
                };
                int result;
                bool hasZipPlus4 = !string.IsNullOrEmpty(zip.Plus4) && int.TryParse(zip.Plus4, out result)
                    ;
                address.ZIPPlus4 = hasZipPlus4 ? zip.Plus4 : "0000";
            }
            return address;
        }

        /// <summary>
        /// Collects package value, content type and endorsement for domestic and return labels;
        /// fields with no matching special service stay null.
        /// </summary>
        private WeltaZo.Carriers.Pos.IntegratorApis.RequestModels.RequestDomestic.PackageOptions BuildPackageOptions()
        {
            WeltaZo.Carriers.Pos.IntegratorApis.RequestModels.RequestDomestic.PackageOptions packageOptions = new WeltaZo.Carriers.Pos.IntegratorApis.RequestModels.RequestDomestic.PackageOptions();
            // Package value is filled only when an "Insurance" reference is present, from its
            // Amount.
            App.Shipping.Support.ReferenceValue insurance = this.specialServices.FindByName("Insurance");
            if (insurance != null)
                packageOptions.PackageValue = App.Shipping.Support.ShipmentHelpers.fr(insurance.Amount);
            packageOptions.ContentType = this.GetContentType();
            packageOptions.AncillaryServiceEndorsements = this.GetAncillaryServiceEndorsement();
            return packageOptions;
        }

        /// <summary>
        /// Checks content services in fixed order and returns the first match, so with both
        /// perishable and medical supplies present the result is "PERISHABLE"; null when none is
        /// present.
        /// </summary>
        private string GetContentType()
        {
            if (this.specialServices.ContainsName("Content - Hazmat"))
                return "HAZMAT";
            if (this.specialServices.ContainsName("Content - Perishable"))
                return "PERISHABLE";
            if (this.specialServices.ContainsName("Content - Pharmaceuticals"))
                return "PHARMACEUTICALS";
            return this.specialServices.ContainsName("Content - Medical Supplies") ? "MEDICAL_SUPPLIES" : (string)null;
        }

        /// <summary>
        /// Only one endorsement is sent: the first match in the listed order wins, and null is
        /// returned when none of the six is present.
        /// </summary>
        private string GetAncillaryServiceEndorsement()
        {
            if (this.specialServices.ContainsName("Address Service Requested"))
                return "ADDRESS_SERVICE_REQUESTED";
            if (this.specialServices.ContainsName("Change Service Requested"))
                return "CHANGE_SERVICE_REQUESTED";
            if (this.specialServices.ContainsName("Forwarding Service Requested"))
                return "FORWARDING_SERVICE_REQUESTED";
            if (this.specialServices.ContainsName("Return Service Requested"))
                return "RETURN_SERVICE_REQUESTED";
            if (this.specialServices.ContainsName("Electronic Service Requested"))
                return "ELECTRONIC_SERVICE_REQUESTED";
            return this.specialServices.ContainsName("Temp Return Service Requested") ? "TEMP_RETURN_SERVICE_REQUESTED" : null;
        }

        /// <summary>
        /// True only when the "Include Pay On Use Return Label" special service is present; the
        /// value goes into ImageInfo.ReturnLabel and the Send call.
        /// </summary>
        private bool IncludeReturnLabel()
        {
            return this.specialServices.ContainsName("Include Pay On Use Return Label");
        }

        /// <summary>
        /// True only for military or territory state codes other than PR and VI, compared without
        /// regard to case; so "pr" gives false, and any ordinary state gives false.
        /// </summary>
        private bool RequiresDomesticCustomsForm(string state)
        {
            if (RatingLookups.CountryLookup.RegionCodes.UsStateCodes.IsMilitaryOrTerritory(state))
            {
                if (state.Equals("PR", StringComparison.InvariantCultureIgnoreCase))
                    return false;
                return !state.Equals("VI", StringComparison.InvariantCultureIgnoreCase);
            }
            return false;
        }

        /// <summary>
        /// Builds the customs form for domestic labels that need one; field values come from the
        /// export data and the package's commodity list.
        /// </summary>
        private WeltaZo.Carriers.Pos.IntegratorApis.RequestModels.RequestDomestic.CustomsFormDomestic BuildDomesticCustomsForm(
            ShipmentExport export)
        {
            WeltaZo.Carriers.Pos.IntegratorApis.RequestModels.RequestDomestic.CustomsFormDomestic customsFormDomestic = new WeltaZo.Carriers.Pos.IntegratorApis.RequestModels.RequestDomestic.CustomsFormDomestic();
            customsFormDomestic.CustomsContentType = this.GetCustomsContentType(export.ReasonForExport, export.DescriptionOfGoods);
            // Content comments are filled only for content type "OTHER", taken from the goods
            // description when present and from the export reason otherwise.
            if (customsFormDomestic.CustomsContentType == "OTHER")
                customsFormDomestic.ContentComments = App.Shipping.Support.ShipmentHelpers.fc(!string.IsNullOrEmpty(export.DescriptionOfGoods) ? export.DescriptionOfGoods : export.ReasonForExport, 25);
            // The AES value prefers the transaction number, then the exemption legend, then a
            // fixed default text.
            customsFormDomestic.AESITN = App.Shipping.Support.ShipmentHelpers.fc(this.GetAesItn(export.AESExemptionLegend, export.AESTransNumber), 35);
            customsFormDomestic.LicenseNumber = App.Shipping.Support.ShipmentHelpers.fc(this.GetLicenseNumber(), 16);
            // Restriction type and its comment are fixed values sent on every form.
            customsFormDomestic.RestrictionType = "OTHER";
            customsFormDomestic.RestrictionComments = App.Shipping.Support.ShipmentHelpers.fc("No need", 25);
            customsFormDomestic.InvoiceNumber = App.Shipping.Support.ShipmentHelpers.fc(this.GetInvoiceNumber(export), 15);
            customsFormDomestic.CertificateNumber = App.Shipping.Support.ShipmentHelpers.fc(this.GetCertificateNumber(export), 12);
            // This reads ExporterIdentificationNumber.Number with no null check, so the export
            // must carry an identification number object; the international form checks it first.
            customsFormDomestic.ExportersReference = App.Shipping.Support.ShipmentHelpers.fc(export.ExporterIdentificationNumber.Number, 40);
            // One content line per package commodity, with totals multiplied by quantity.
            customsFormDomestic.Contents = this.BuildCustomsContents(this.Package.PackageCommodityList);
            return customsFormDomestic;
        }

        /// <summary>
        /// Same field rules as the domestic customs form, except that the exporter reference is a
        /// typed object built by BuildExportersReference.
        /// </summary>
        private CustomsFormInternational BuildInternationalCustomsForm(
            ShipmentExport export)
        {
            CustomsFormInternational customsFormInternational = new CustomsFormInternational();
            customsFormInternational.CustomsContentType = this.GetCustomsContentType(export.ReasonForExport, export.DescriptionOfGoods);
            if (customsFormInternational.CustomsContentType == "OTHER")
                customsFormInternational.ContentComments = App.Shipping.Support.ShipmentHelpers.fc(!string.IsNullOrEmpty(export.DescriptionOfGoods) ? export.DescriptionOfGoods : export.ReasonForExport, 25);
            customsFormInternational.AESITN = App.Shipping.Support.ShipmentHelpers.fc(this.GetAesItn(export.AESExemptionLegend, export.AESTransNumber), 35);
            customsFormInternational.LicenseNumber = App.Shipping.Support.ShipmentHelpers.fc(this.GetLicenseNumber(), 16);
            customsFormInternational.RestrictionType = "OTHER";
            customsFormInternational.RestrictionComments = App.Shipping.Support.ShipmentHelpers.fc("No need", 25);
            customsFormInternational.InvoiceNumber = App.Shipping.Support.ShipmentHelpers.fc(this.GetInvoiceNumber(export), 15);
            customsFormInternational.CertificateNumber = App.Shipping.Support.ShipmentHelpers.fc(this.GetCertificateNumber(export), 12);
            // The exporter reference is left out for the
            // "FIRST-CLASS_PACKAGE_INTERNATIONAL_SERVICE" mail class and added for every other
            // one.
            if (PosPackageClassifier.GetMailClass(this.service.ServiceCode, true) != "FIRST-CLASS_PACKAGE_INTERNATIONAL_SERVICE")
                customsFormInternational.ExportersReference = this.BuildExportersReference(export);
            customsFormInternational.Contents = this.BuildCustomsContents(this.Package.PackageCommodityList);
            return customsFormInternational;
        }

        /// <summary>
        /// Returns null when the export has no identification number or its number is blank, so no
        /// exporter reference is sent.
        /// </summary>
        private LabelRequests.InternationalLabelRequest.ImporterExporterReference BuildExportersReference(ShipmentExport export)
        {
            if (export.ExporterIdentificationNumber == null || string.IsNullOrWhiteSpace(export.ExporterIdentificationNumber.Number))
                return (LabelRequests.InternationalLabelRequest.ImporterExporterReference)null;
            LabelRequests.InternationalLabelRequest.ImporterExporterReference exporterReference = new LabelRequests.InternationalLabelRequest.ImporterExporterReference();
            // CNPJ and TaxCode both map to "TAX_CODE" and VAT maps to "VAT_NUMBER"; any other type
            // leaves ReferenceType unset but still sends the number.
            switch (export.ExporterIdentificationNumber.Type)
            {
                case IdentificationNumberType.CNPJ:
                case IdentificationNumberType.TaxCode:
                    exporterReference.ReferenceType = "TAX_CODE";
                    break;
                case IdentificationNumberType.VAT:
                    exporterReference.ReferenceType = "VAT_NUMBER";
                    break;
            }
            exporterReference.Reference = export.ExporterIdentificationNumber.Number;
            return exporterReference;
        }

        /// <summary>
        /// Uses the export's DDTC certification value when non-empty, otherwise the fixed string
        /// "cn".
        /// </summary>
        private string GetCertificateNumber(ShipmentExport export)
        {
            if (!string.IsNullOrEmpty(export.DDTCEligiblePartyCertificationInd))
                return export.DDTCEligiblePartyCertificationInd;
            return "cn";
        }

        /// <summary>
        /// Only the first commodity is read, so the list must hold at least one item or indexing
        /// throws; a blank license number gives the fixed string "ln".
        /// </summary>
        private string GetLicenseNumber()
        {
            if (!string.IsNullOrEmpty(this.Package.PackageCommodityList[0].LicenseExportNumber))
                return this.Package.PackageCommodityList[0].LicenseExportNumber;
            return "ln";
        }

        /// <summary>
        /// Prefers the commercial invoice number; with no invoice or an empty number it falls back
        /// to the shipment's order number.
        /// </summary>
        private string GetInvoiceNumber(ShipmentExport export)
        {
            if (export.CommercialInvoice != null && !string.IsNullOrEmpty(export.CommercialInvoice.InvoiceNumber))
                return export.CommercialInvoice.InvoiceNumber;
            return this.Shipment.OrderNumber;
        }

        /// <summary>
        /// A null or empty phone returns the fixed digits "12345678", so international to addresses
        /// always carry a phone value.
        /// </summary>
        private string FormatInternationalPhone(string phone)
        {
            if (string.IsNullOrEmpty(phone))
                return "12345678";
            phone = App.Shipping.Support.ShipmentHelpers.fe(phone);
            // After the ShipmentHelpers.fe call, a single leading zero is removed: "0612" becomes
            // "612", and "0061" becomes "061".
            if (phone.StartsWith("0"))
                phone = phone.Substring(1);
            return phone;
        }

        /// <summary>
        /// Calls ShipmentHelpers.fm with a space separator; when it returns true, the first out
        /// value is the first name, otherwise the whole contact name is returned.
        /// </summary>
        private string GetFirstName(string contactname)
        {
            string sourceStr;
            string destinationStr;
            if (App.Shipping.Support.ShipmentHelpers.fm(contactname, " ", out destinationStr, out sourceStr))
                return destinationStr;
            return contactname;
        }

        /// <summary>
        /// Uses the second out value of the same fm call; when fm returns false the last name is an
        /// empty string, so the whole name goes into the first name alone.
        /// </summary>
        private string GetLastName(string contactname)
        {
            string sourceStr;
            string destinationStr;
            if (App.Shipping.Support.ShipmentHelpers.fm(contactname, " ", out sourceStr, out destinationStr))
                return destinationStr;
            return "";
        }

        /// <summary>
        /// Turns each package commodity into one customs content line; an empty commodity list
        /// yields an empty contents list.
        /// </summary>
        private List<CustomsFormContent> BuildCustomsContents(
            IEnumerable<PackageCommodity> commodities)
        {
            List<CustomsFormContent> customsFormContentList = new List<CustomsFormContent>();
            foreach (PackageCommodity commodity in commodities)
            {
                CustomsFormContent customsFormContent = new CustomsFormContent()
                {
                    CountryofOrigin = commodity.CountryOfManufacture == "UNITED STATES" ? "US" : rN.CountryLookup.FindCountry(this.Shipment.ShipmentInfo.ShipToAddress.CountryName).IsoAlpha2,
                    ItemDescription = App.Shipping.Support.ShipmentHelpers.fc(commodity.CommodityDesc, 30),
                    HSTariffNumber = App.Shipping.Support.ShipmentHelpers.fd(commodity.HarmonizedCode, 14),
                    ItemTotalWeight = commodity.CommodityWeight * commodity.CommodityQuantity,
                    ItemQuantity = commodity.CommodityQuantity,
                    ItemTotalValue = commodity.CommodityValue * (decimal)commodity.CommodityQuantity,
                    WeightUOM = "lb"
                };
                customsFormContentList.Add(customsFormContent);
            }
            return customsFormContentList;
        }

        /// <summary>
        /// Maps the export reason to a customs content type; a blank or null reason gives
        /// "MERCHANDISE".
        /// </summary>
        private string GetCustomsContentType(string reasonForExport, string descriptionOfGoods)
        {
            string contentType = "";
            if (!string.IsNullOrWhiteSpace(reasonForExport))
            {
                // The reason is trimmed and uppercased before matching, so " gift " yields "GIFT",
                // "sale" yields "MERCHANDISE", and an unlisted reason such as "repair" yields
                // "OTHER".
                switch (reasonForExport.Trim().ToUpper())
                {
                    case "SALE":
                    case "MERCHANDISE":
                        contentType = "MERCHANDISE";
                        break;
                    case "GIFT":
                    case "DOCUMENTS":
                    case "SAMPLE":
                    case "RETURN":
                    case "HUMANITARIAN":
                    case "DANGEROUSGOODS":
                        // Listed reasons pass through in their trimmed, uppercased form, the same
                        // text used to select this case.
                        contentType = reasonForExport.Trim().ToUpper();
                        break;
                    default:
                        contentType = "OTHER";
                        break;
                }
            }
            else
                contentType = "MERCHANDISE";
            return contentType;
        }

        /// <summary>
        /// The AES transaction number wins over the exemption legend; when both are empty, the
        /// fixed text "NOEEI 30.37(a)" is returned.
        /// </summary>
        private string GetAesItn(string AESExemptionLegend, string AESTransNumber)
        {
            if (!string.IsNullOrEmpty(AESTransNumber))
                return AESTransNumber;
            if (!string.IsNullOrEmpty(AESExemptionLegend))
                return AESExemptionLegend;
            return "NOEEI 30.37(a)";
        }

        /// <summary>
        /// Writes a price onto the first package-level and the first shipment-level charge whose
        /// stored name is a case-insensitive prefix of ssName; returns true when either list had a
        /// match.
        /// </summary>
        private bool ApplySpecialServiceCharge(
            WeltaZo.Integration.ShipmentAuditData shipmentResults,
            WeltaZo.Integration.PackageAuditData packageResults,
            string ssName,
            decimal price,
            bool addToCurrentValue = false)
        {
            bool applied = false;
            if (packageResults.SpecialServiceCharges != null)
            {
                // The test is ssName.StartsWith(storedName), so a stored "Insurance" matches a
                // returned "Insurance up to 500", and a stored charge with an empty name matches
                // every ssName.
                WeltaZo.Integration.SpecialServiceCharge match = ((IEnumerable<WeltaZo.Integration.SpecialServiceCharge>)packageResults.SpecialServiceCharges).Where<WeltaZo.Integration.SpecialServiceCharge>((Func<WeltaZo.Integration.SpecialServiceCharge, bool>)(x => ssName.StartsWith(x.SpecialServiceName, StringComparison.InvariantCultureIgnoreCase))).FirstOrDefault<WeltaZo.Integration.SpecialServiceCharge>();
                if (match != null)
                {
                    // When addToCurrentValue is false the price replaces both charges; when true
                    // it is added, so repeated catch-all calls add up.
                    match.NegCharge = addToCurrentValue ? match.NegCharge + price : price;
                    match.PubCharge = addToCurrentValue ? match.PubCharge + price : price;
                    applied = true;
                }
            }
            // The shipment list is checked separately, so one price can be written to both a
            // package charge and a shipment charge.
            if (shipmentResults.SpecialServiceCharges != null)
            {
                WeltaZo.Integration.SpecialServiceCharge match = ((IEnumerable<WeltaZo.Integration.SpecialServiceCharge>)shipmentResults.SpecialServiceCharges).Where<WeltaZo.Integration.SpecialServiceCharge>((Func<WeltaZo.Integration.SpecialServiceCharge, bool>)(x => ssName.StartsWith(x.SpecialServiceName, StringComparison.InvariantCultureIgnoreCase))).FirstOrDefault<WeltaZo.Integration.SpecialServiceCharge>();
                if (match != null)
                {
                    match.NegCharge = addToCurrentValue ? match.NegCharge + price : price;
                    match.PubCharge = addToCurrentValue ? match.PubCharge + price : price;
                    applied = true;
                }
            }
            return applied;
        }

        /// <summary>
        /// For each returned extra service and fee, the price goes to the matching special service
        /// charge, or else is added to "Additional Charges and Fees"; response.ExtraServices and
        /// response.Fees must not be null.
        /// </summary>
        private void ApplyDomesticCharges(
            WeltaZo.Carriers.Pos.Api.ResponseModels.LabelResponse.RootResponse response,
            WeltaZo.Integration.ShipmentAuditData shipmentResults,
            WeltaZo.Integration.PackageAuditData packageResults)
        {
            foreach (WeltaZo.Carriers.Pos.Api.ResponseModels.LabelResponse.ExtraService extraService in response.ExtraServices)
            {
                string ssName = extraService.Name;
                decimal price = extraService.Price;
                // The catch-all is tried only when no charge matched the name; if the catch-all is
                // also missing, the price is not recorded anywhere.
                if (!this.ApplySpecialServiceCharge(shipmentResults, packageResults, ssName, price) && !this.ApplySpecialServiceCharge(shipmentResults, packageResults, "Additional Charges and Fees", price, true))
                    ;
            }
            foreach (WeltaZo.Carriers.Pos.Api.ResponseModels.LabelResponse.Fee fee in response.Fees)
            {
                string ssName = "";
                // Only the three listed fee names map to special service names; every other fee
                // keeps an empty name and therefore reaches the catch-all unless a stored charge
                // has an empty name.
                switch (fee.Name)
                {
                    case "Nonstandard Length > 22":
                        ssName = byk.PosServiceProperties.SpecialServiceNames.NonStandardLength1;
                        break;
                    case "Nonstandard Length > 30":
                        ssName = byk.PosServiceProperties.SpecialServiceNames.NonStandardLength2;
                        break;
                    case "Nonstandard Volume > 2 cu ft":
                        ssName = byk.PosServiceProperties.SpecialServiceNames.NonStandardVolume;
                        break;
                }
                decimal price = fee.Price;
                // Unmatched fees add up on the catch-all: fees of 1.50 and 2.00 with no match
                // raise it by 3.50 over its value before this call.
                if (!this.ApplySpecialServiceCharge(shipmentResults, packageResults, ssName, price) && !this.ApplySpecialServiceCharge(shipmentResults, packageResults, "Additional Charges and Fees", price, true))
                    ;
            }
        }

        /// <summary>
        /// Same distribution rules as ApplyDomesticCharges for the international response, whose
        /// extra services carry their name in ServiceName.
        /// </summary>
        private void ApplyInternationalCharges(
            WeltaZo.Carriers.Pos.Api.Response.International.RootResponse response,
            WeltaZo.Integration.ShipmentAuditData shipmentResults,
            WeltaZo.Integration.PackageAuditData packageResults)
        {
            foreach (WeltaZo.Carriers.Pos.Api.Response.International.ExtraService extraService in response.ExtraServices)
            {
                string ssName = extraService.ServiceName;
                decimal price = extraService.Price;
                // A named match overwrites the charge; only the catch-all fallback adds to its
                // current value.
                if (!this.ApplySpecialServiceCharge(shipmentResults, packageResults, ssName, price) && !this.ApplySpecialServiceCharge(shipmentResults, packageResults, "Additional Charges and Fees", price, true))
                    ;
            }
            foreach (WeltaZo.Carriers.Pos.Api.Response.International.Fee fee in response.Fees)
            {
                string ssName = "";
                switch (fee.Name)
                {
                    case "Nonstandard Length > 22":
                        ssName = byk.PosServiceProperties.SpecialServiceNames.NonStandardLength1;
                        break;
                    case "Nonstandard Length > 30":
                        ssName = byk.PosServiceProperties.SpecialServiceNames.NonStandardLength2;
                        break;
                    case "Nonstandard Volume > 2 cu ft":
                        ssName = byk.PosServiceProperties.SpecialServiceNames.NonStandardVolume;
                        break;
                }
                decimal price = fee.Price;
                // Fee names are matched with the same three texts as the domestic path, so the
                // mapping should be changed in both methods together.
                if (!this.ApplySpecialServiceCharge(shipmentResults, packageResults, ssName, price) && !this.ApplySpecialServiceCharge(shipmentResults, packageResults, "Additional Charges and Fees", price, true))
                    ;
            }
        }

        /// <summary>
        /// Reads up to three configured label reference fields, skips blank values, marks each one
        /// for printing, and returns at most the first two left.
        /// </summary>
        private List<WeltaZo.Carriers.Pos.IntegratorApis.RequestModels.RequestDomestic.CustomerReference> BuildDomesticCustomerReferences(
            PosAccountProperties properties)
        {
            List<WeltaZo.Carriers.Pos.IntegratorApis.RequestModels.RequestDomestic.CustomerReference> customerReferenceList = new List<WeltaZo.Carriers.Pos.IntegratorApis.RequestModels.RequestDomestic.CustomerReference>();
            // GetFieldValue resolves the configured field name against the shipment info and
            // package; a field that yields only whitespace is skipped.
            string reference1 = App.Shipping.Support.ShipmentHelpers.GetFieldValue(this.Shipment.ShipmentInfo, this.Package, properties.LabelRef1Field);
            if (!string.IsNullOrWhiteSpace(reference1))
                customerReferenceList.Add(new WeltaZo.Carriers.Pos.IntegratorApis.RequestModels.RequestDomestic.CustomerReference()
                {
                    ReferenceNumber = reference1,
                    PrintReferenceNumber = true
                });
            string reference2 = App.Shipping.Support.ShipmentHelpers.GetFieldValue(this.Shipment.ShipmentInfo, this.Package, properties.LabelRef2Field);
            if (!string.IsNullOrWhiteSpace(reference2))
                customerReferenceList.Add(new WeltaZo.Carriers.Pos.IntegratorApis.RequestModels.RequestDomestic.CustomerReference()
                {
                    ReferenceNumber = reference2,
                    PrintReferenceNumber = true
                });
            string reference3 = App.Shipping.Support.ShipmentHelpers.GetFieldValue(this.Shipment.ShipmentInfo, this.Package, properties.LabelRef3Field);
            if (!string.IsNullOrWhiteSpace(reference3))
                customerReferenceList.Add(new WeltaZo.Carriers.Pos.IntegratorApis.RequestModels.RequestDomestic.CustomerReference()
                {
                    ReferenceNumber = reference3,
                    PrintReferenceNumber = true
                });
            // The filter repeats the blank check; Take(2) then keeps only the first two, so with
            // reference 1 blank and 2 and 3 set both are kept, but with all three set reference 3
            // is dropped.
            return ((IEnumerable<WeltaZo.Carriers.Pos.IntegratorApis.RequestModels.RequestDomestic.CustomerReference>)((IEnumerable<WeltaZo.Carriers.Pos.IntegratorApis.RequestModels.RequestDomestic.CustomerReference>)customerReferenceList).Where<WeltaZo.Carriers.Pos.IntegratorApis.RequestModels.RequestDomestic.CustomerReference>((Func<WeltaZo.Carriers.Pos.IntegratorApis.RequestModels.RequestDomestic.CustomerReference, bool>)(x =>
            {
                if (x != null)
                    return !string.IsNullOrWhiteSpace(x.ReferenceNumber);
                return false;
            }))).Take<WeltaZo.Carriers.Pos.IntegratorApis.RequestModels.RequestDomestic.CustomerReference>(2).ToList<WeltaZo.Carriers.Pos.IntegratorApis.RequestModels.RequestDomestic.CustomerReference>();
        }

        /// <summary>
        /// Like the domestic builder but with no print flag and no limit, so all three non-blank
        /// references can be sent.
        /// </summary>
        private List<LabelRequests.InternationalLabelRequest.CustomerReference> BuildInternationalCustomerReferences(
            PosAccountProperties properties)
        {
            List<LabelRequests.InternationalLabelRequest.CustomerReference> customerReferenceList = new List<LabelRequests.InternationalLabelRequest.CustomerReference>();
            string reference1 = App.Shipping.Support.ShipmentHelpers.GetFieldValue(this.Shipment.ShipmentInfo, this.Package, properties.LabelRef1Field);
            if (!string.IsNullOrWhiteSpace(reference1))
                customerReferenceList.Add(new LabelRequests.InternationalLabelRequest.CustomerReference()
                {
                    ReferenceNumber = reference1
                });
            string reference2 = App.Shipping.Support.ShipmentHelpers.GetFieldValue(this.Shipment.ShipmentInfo, this.Package, properties.LabelRef2Field);
            if (!string.IsNullOrWhiteSpace(reference2))
                customerReferenceList.Add(new LabelRequests.InternationalLabelRequest.CustomerReference()
                {
                    ReferenceNumber = reference2
                });
            string reference3 = App.Shipping.Support.ShipmentHelpers.GetFieldValue(this.Shipment.ShipmentInfo, this.Package, properties.LabelRef3Field);
            if (!string.IsNullOrWhiteSpace(reference3))
                customerReferenceList.Add(new LabelRequests.InternationalLabelRequest.CustomerReference()
                {
                    ReferenceNumber = reference3
                });
            return customerReferenceList;
        }

        /// <summary>
        /// Reads the commitment's scheduled delivery date; returns null when the response or
        /// commitment is missing, the date is empty, or it does not parse.
        /// </summary>
        private PackageShipResultDeliveryDateTime GetDeliveryDateTime(
            WeltaZo.Carriers.Pos.Api.ResponseModels.LabelResponse.RootResponse rootResponse)
        {
            if (rootResponse == null || rootResponse.Commitment == null)
                return (PackageShipResultDeliveryDateTime)null;
            string scheduleDeliveryDate = rootResponse.Commitment.ScheduleDeliveryDate;
            if (string.IsNullOrEmpty(scheduleDeliveryDate))
                return (PackageShipResultDeliveryDateTime)null;
            try
            {
                // Parsing is exact and culture-invariant, so only a zero-padded year-month-day
                // string parses; a value with a time part throws and the catch below returns null.
                DateTime date = DateTime.ParseExact(scheduleDeliveryDate, "yyyy-MM-dd", (IFormatProvider)CultureInfo.InvariantCulture);
                return new PackageShipResultDeliveryDateTime() { Date = date };
            }
            catch
            {
                return (PackageShipResultDeliveryDateTime)null;
            }
        }

        /// <summary>
        /// Returns null for an empty phone or when the result of at.pr.pQ has jZ false; otherwise
        /// its pG value is returned.
        /// </summary>
        private string FormatPhone(string phoneNumber)
        {
            if (!string.IsNullOrEmpty(phoneNumber))
            {
                at.pr parsed = at.pr.pQ(phoneNumber);
                if (parsed.jZ)
                    return parsed.pG;
            }
            return (string)null;
        }

        /// <summary>
        /// Blank or whitespace-only e-mail addresses become null; any other value is passed through
        /// unchanged.
        /// </summary>
        private string FormatEmail(string email)
        {
            if (!string.IsNullOrWhiteSpace(email))
                return email;
            return (string)null;
        }

        /// <summary>
        /// Archives the label image for this package; a null or empty label is skipped without
        /// error.
        /// </summary>
        private static void SaveLabel(
            WeltaZo.Integration.DataObjects.Shipping.Package p,
            string label,
            LabelType labelType)
        {
            if (label == null || label.Length == 0)
                return;
            // The label text must be valid base64, since Convert.FromBase64String throws
            // FormatException otherwise, after the label request has already succeeded.
            byte[] byteArray = Convert.FromBase64String(label);
            using (zq.ShippingDocumentTBL archive = new zq.ShippingDocumentTBL())
            {
                // The stored document expires 14 days after the ship date, counted from the date
                // part only.
                DateTime expirationDate = p.ShipDateTime.Date.AddDays(14.0);
                // Keyed by site name, order, shipment and package numbers, together with the label
                // type that matches the requested image format.
                archive.SaveDocument(p.PackageIdentifier.SiteName, p.PackageIdentifier.OrderNumber, p.PackageIdentifier.ShipmentNumber, p.PackageIdentifier.PackageNumber, byteArray, labelType, expirationDate);
            }
        }

        /// <summary>
        /// A "Non-Machinable" reference always forces "NON_MACHINABLE"; otherwise labelRules
        /// chooses the category.
        /// </summary>
        private string GetProcessingCategory()
        {
            // The service name is compared without regard to case against the whole name, so
            // "non-machinable" matches but a longer name does not.
            if (((IEnumerable<App.Shipping.Support.ReferenceValue>)this.specialServices).Any<App.Shipping.Support.ReferenceValue>((Func<App.Shipping.Support.ReferenceValue, bool>)(x => string.Compare(x.ServiceName, "Non-Machinable", true) == 0)))
                return "NON_MACHINABLE";
            // The category is based on ActualWeight and the package dimensions, not on the
            // computed ship weight sent as the label weight.
            return this.labelRules.GetProcessingCategory(this.service.Abbreviation, this.service.ServiceCode, this.Package.ActualWeight, this.Package.Length, this.Package.Width, this.Package.Height);
        }
    }
}
