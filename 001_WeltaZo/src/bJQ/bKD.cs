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
    internal class bKD : WeltaZo.Core.Processing.PackageShipper
    {
        private readonly at.lu site;
        private readonly bKc apiClient;
        private readonly byk.PosServiceProperties service;
        private readonly App.Shipping.Support.ShipmentReferenceLookup specialServices;
        private readonly Account account;
        private readonly PosAccountProperties accountProperties;
        private readonly bJS labelRules;
        private readonly PackageWeight packageWeight;

        public bKD(
            WeltaZo.Core.Shipment shipment,
            WeltaZo.Integration.DataObjects.Shipping.Package package)
          : base(shipment, package)
        {
            // The requested service item is cast with "as". A non-site service gives null, and the
            // next line then fails on SiteServiceCode.
            SiteService siteService = this.gC.ShipmentInfo.RequestedService.Item as SiteService;
            this.service = new byk.PosServiceProperties(this.gC.SiteName, siteService.SiteServiceCode);
            this.specialServices = new App.Shipping.Support.ShipmentReferenceLookup(this.gC.ShipmentInfo, this.gE);
            this.site = at.dD.dK.eA(this.gC.SiteName);
            this.account = this.site.GetAccountByIdentifier(this.service.ServiceProvider, this.gC.ShipmentInfo.SiteAccount.SiteAccountName, this.gC.ShipmentInfo.SiteAccount.SiteAccountNumber);
            this.accountProperties = this.account.AccountProperties.Item as PosAccountProperties;
            this.apiClient = new bKc(this.accountProperties.TransactionMode);
            this.labelRules = new bJS();
            // The ship weight used in every request is computed once here from the actual weight
            // and dimensions on the ship date.
            this.packageWeight = new byk.bHP(this.gC.SiteName, siteService.SiteServiceCode, this.account.AccountNumber).Mv(this.gE.ShipDateTime.Date, this.gE.ActualWeight, this.gE.Length, this.gE.Width, this.gE.Height, 0, new bool?(false));
        }

        protected override PackageRate ha()
        {
            return new NE.So(this.gC.SiteName, this.service.ServiceProvider, this.service.SiteServiceCode, this.gC.ShipmentInfo.SiteAccount.SiteAccountName, this.gC.ShipmentInfo.SiteAccount.SiteAccountNumber, this.gC.ShipmentInfo.ShipToAddress.AddressLine1, this.gC.ShipmentInfo.ShipToAddress.City, this.gC.ShipmentInfo.ShipToAddress.State, this.gC.ShipmentInfo.ShipToAddress.PostalCode, this.gC.ShipmentInfo.ShipToAddress.CountryName, this.gC.ShipmentInfo.ShipFromAddress.CountryName, CountryIsoType.Default, this.gE.ActualWeight, this.gE.Length, this.gE.Width, this.gE.Height, this.gE.ShipDateTime.Date, (PackageRateLocation[])null).Og();
        }

        /// <summary>
        /// Adds the "Additional Charges and Fees" service when it exists so unmatched charges have
        /// an entry to collect into. It then drops services the package already has, so none is
        /// offered twice.
        /// </summary>
        protected override List<SpecialService> gR()
        {
            byk.PosServiceProperties serviceInfo = new byk.PosServiceProperties(this.gC.SiteName, gQ(this.gC));
            List<SpecialService> siList = serviceInfo.aeX(this.gC, this.gE);
            SpecialService specialService = serviceInfo.GetSpecialServiceByName("Additional Charges and Fees");
            if (specialService != null)
                siList.Add(specialService);
            List<SpecialService> specialServiceList = new List<SpecialService>();
            foreach (SpecialService candidate in siList)
            {
                if (!this.gC.HasPackageSpecialService(this.gE.PackageIdentifier.PackageNumber, candidate.SpecialServiceName))
                    specialServiceList.Add(candidate);
            }
            return specialServiceList;
        }

        protected override void gY(
            WeltaZo.Integration.ShipmentAuditData shipmentResults,
            WeltaZo.Integration.PackageAuditData packageResults)
        {
            // The payment roles JSON is built before the branch because every label endpoint sends
            // the same payment token. With no payment accounts configured it is an empty string.
            string txId = this.BuildPaymentRolesJson(this.accountProperties);
            string xTokenAuthorizationHeader = bMK.Ty.dK.bNj(this.apiClient, this.account.AccountName, txId);
            if (this.service.IsInternational)
            {
                var rootObject = this.BuildInternationalLabelRequest();
                rootObject.CustomsForm = this.BuildInternationalCustomsForm(this.gC.ShipmentInfo.ShipmentExport);
                HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Post, "international-labels/v3/international-label")
                {
                    Content = new StringContent(App.Shipping.Support.JsonHelper.Serialize<bMb.bMl.RootObject>(rootObject), Encoding.UTF8, "application/json")
                };
                request.Headers.Add("X-Payment-Authorization-Token", xTokenAuthorizationHeader);
                // International labels come back as PDF and have no zone, so the zone is set to 0.
                // Domestic and return labels come back as ZPL and their zone is parsed from the
                // response.
                WeltaZo.Carriers.Pos.Api.Response.International.RootResponse response = this.apiClient.byh<WeltaZo.Carriers.Pos.Api.Response.International.RootResponse>(request, bKc.ServiceAction.InternationalLabel, false, this.accountProperties);
                // A missing response and an empty label image both throw before any result field
                // is written, so a failed call leaves the results untouched.
                if (response == null)
                    throw new bNz.bNE("Unable to complete transaction - no response");
                if (string.IsNullOrEmpty(response.LabelImage))
                    throw new bNz.bNE("Unable to complete transaction - no content");
                packageResults.mO.ShipWeight = response.Weight;
                packageResults.mO.DimWeight = response.DimensionalWeight;
                // The same postage amount fills both the published and the negotiated rate,
                // because the response gives only one postage figure.
                packageResults.mO.ShipPubRate = response.Postage;
                packageResults.mO.ShipNegRate = response.Postage;
                packageResults.mO.TrackingNumber = response.InternationalTrackingNumber;
                shipmentResults.ni.Zone = 0;
                bKD.SaveLabel(this.gE, response.LabelImage, LabelType.Pdf);
                this.ApplyInternationalCharges(response, shipmentResults, packageResults);
            }
            else
            {
                // The return-label path is chosen only by this exact, case-sensitive service code.
                // All other domestic services use the label endpoint.
                if (this.service.Abbreviation == "POSRS")
                {
                    var rootObject = this.BuildReturnLabelRequest(this.accountProperties);
                    HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Post, "labels/v3/return-label")
                    {
                        Content = new StringContent(App.Shipping.Support.JsonHelper.Serialize<bMb.bMi.RootObject>(rootObject), Encoding.UTF8, "application/json")
                    };
                    request.Headers.Add("X-Payment-Authorization-Token", xTokenAuthorizationHeader);
                    WeltaZo.Carriers.Pos.Api.ResponseModels.LabelResponse.RootResponse response = this.apiClient.byh<WeltaZo.Carriers.Pos.Api.ResponseModels.LabelResponse.RootResponse>(request, bKc.ServiceAction.DomesticReturnLabel, false, this.accountProperties);
                    if (response == null)
                        throw new bNz.bNM("Unable to complete transaction - no response");
                    if (string.IsNullOrEmpty(response.LabelImage))
                        throw new bNz.bNM("Unable to complete transaction - no content");
                    packageResults.mO.ShipWeight = response.Weight;
                    packageResults.mO.ShipPubRate = response.Postage;
                    packageResults.mO.ShipNegRate = response.Postage;
                    packageResults.mO.TrackingNumber = response.TrackingNumber;
                    packageResults.mO.DeliveryDateTime = this.GetDeliveryDateTime(response);
                    shipmentResults.ni.Zone = App.Shipping.Support.ShipmentHelpers.fr(response.Zone);
                    shipmentResults.ni.RouteCode = response.RoutingInformation;
                    bKD.SaveLabel(this.gE, response.LabelImage, LabelType.Zpl);
                    this.ApplyDomesticCharges(response, shipmentResults, packageResults);
                }
                else
                {
                    var rootObject = this.BuildDomesticLabelRequest(this.accountProperties);
                    // The customs form is attached after the request is built and before it is
                    // serialized, so it must be set here and not inside the builder.
                    if (this.RequiresDomesticCustomsForm(this.gC.ShipmentInfo.ShipToAddress.State))
                        rootObject.CustomsForm = this.BuildDomesticCustomsForm(this.gC.ShipmentInfo.ShipmentExport);
                    HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Post, "labels/v3/label")
                    {
                        Content = new StringContent(App.Shipping.Support.JsonHelper.Serialize<bMb.bMi.RootObject>(rootObject), Encoding.UTF8, "application/json")
                    };
                    request.Headers.Add("X-Payment-Authorization-Token", xTokenAuthorizationHeader);
                    // The third argument tells the client whether a pay-on-use return label was
                    // requested, so it must come from the built request and not be recomputed.
                    WeltaZo.Carriers.Pos.Api.ResponseModels.LabelResponse.RootResponse response = this.apiClient.byh<WeltaZo.Carriers.Pos.Api.ResponseModels.LabelResponse.RootResponse>(request, bKc.ServiceAction.DomesticLabel, rootObject.ImageInfo.ReturnLabel, this.accountProperties);
                    if (response == null)
                        throw new bNz.bNM("Unable to complete transaction - no response");
                    if (string.IsNullOrEmpty(response.LabelImage))
                        throw new bNz.bNM("Unable to complete transaction - no content");
                    packageResults.mO.ShipWeight = response.Weight;
                    packageResults.mO.ShipPubRate = response.Postage;
                    packageResults.mO.ShipNegRate = response.Postage;
                    packageResults.mO.TrackingNumber = response.TrackingNumber;
                    packageResults.mO.DeliveryDateTime = this.GetDeliveryDateTime(response);
                    shipmentResults.ni.Zone = App.Shipping.Support.ShipmentHelpers.fr(response.Zone);
                    shipmentResults.ni.RouteCode = response.RoutingInformation;
                    bKD.SaveLabel(this.gE, response.LabelImage, LabelType.Zpl);
                    this.ApplyDomesticCharges(response, shipmentResults, packageResults);
                }
            }
        }

        /// <summary>
        /// Optional permit and manifest fields are set only when non-empty, so empty values are
        /// left unset instead of being sent as empty strings.
        /// </summary>
        private string BuildPaymentRolesJson(PosAccountProperties properties)
        {
            if (properties.ApiPaymentAccounts == null || properties.ApiPaymentAccounts.Length == 0)
                return "";

            var rolesContainer = new bMb.bMa.RolesContainer();
            foreach (var accountInfo in properties.ApiPaymentAccounts)
            {
                var role = new bMb.bMa.Role()
                {
                    RoleName = accountInfo.Role,
                    CRID = accountInfo.CRID,
                    MID = accountInfo.MID,
                    AccountType = accountInfo.AccountType,
                    AccountNumber = accountInfo.AccountNumber
                };
                if (!string.IsNullOrEmpty(accountInfo.PermitNumber))
                    role.PermitNumber = accountInfo.PermitNumber;
                if (!string.IsNullOrEmpty(accountInfo.PermitZipCode))
                    role.PermitZipCode = accountInfo.PermitZipCode;
                if (!string.IsNullOrEmpty(accountInfo.ManifestMID))
                    role.ManifestMID = accountInfo.ManifestMID;
                rolesContainer.Roles.Add(role);
            }
            return App.Shipping.Support.JsonHelper.Serialize<bMb.bMa.RolesContainer>(rolesContainer);
        }

        private bMb.bMi.RootObject BuildDomesticLabelRequest(
            PosAccountProperties properties)
        {
            string toAddress = byk.byj.byF(this.service.ServiceCode, false);
            bMb.bMi.RootObject rootObject = new bMb.bMi.RootObject()
            {
                ImageInfo = new bMb.bMi.ImageInfo()
                {
                    ImageType = "ZPL203DPI",
                    LabelType = "4X6LABEL",
                    ReceiptOption = "NONE",
                    ReturnLabel = this.IncludeReturnLabel(),
                    SuppressPostage = true
                },
                ToAddress = this.BuildToAddress(),
                FromAddress = this.BuildFromAddress(),
                SenderAddress = new bMb.bMi.SenderAddress()
                {
                    StreetAddress = this.site.SiteAddress.AddressLine1,
                    SecondaryAddress = this.site.SiteAddress.AddressLine2,
                    City = this.site.SiteAddress.City,
                    State = this.site.SiteAddress.State,
                    ZIPCode = new at.pU(this.site.SiteAddress.PostalCode).pX,
                    FirstName = this.GetFirstName(this.site.SiteAddress.ContactName),
                    LastName = this.GetLastName(this.site.SiteAddress.ContactName),
                    Firm = this.site.SiteAddress.CompanyName,
                    Phone = this.FormatPhone(this.site.SiteAddress.PhoneNumber),
                    Email = this.FormatEmail(this.site.SiteAddress.EmailAddress),
                    IgnoreBadAddress = Convert.ToBoolean(this.accountProperties.IgnoreBadAddress)
                },
                ReturnAddress = this.BuildReturnAddress()
            };
            bMb.bMi.RootObject labelRequest = rootObject;
            bMb.bMi.PackageDescription description = new bMb.bMi.PackageDescription();
            description.Weight = this.packageWeight.ShipWeight;
            description.WeightUOM = "lb";
            description.DimensionsUOM = "in";
            description.Length = this.gE.Length;
            description.Width = this.gE.Width;
            description.Height = this.gE.Height;
            description.MailClass = toAddress;
            description.RateIndicator = this.labelRules.bJU(toAddress, this.service.Abbreviation, this.gE.Length, this.gE.Width, this.gE.Height);
            description.ProcessingCategory = this.GetProcessingCategory();
            description.DestinationEntryFacilityType = "NONE";
            description.MailingDate = this.gE.ShipDateTime.Date.ToString("yyyy-MM-dd");
            description.CustomerReference = this.BuildDomesticCustomerReferences(properties);
            labelRequest.PackageDescription = description;
            // Extra services and options are set after PackageDescription is assigned, because
            // they are written through the root object's description.
            rootObject.PackageDescription.ExtraServices = this.labelRules.bJT(this.service.Abbreviation, this.service.ServiceCode, this.specialServices, false);
            rootObject.PackageDescription.PackageOptions = this.BuildPackageOptions();
            return labelRequest;
        }

        private bMb.bMi.RootObject BuildReturnLabelRequest(
            PosAccountProperties properties)
        {
            // Return labels always use this mail class, whatever the service's mail-class field
            // holds.
            string toAddress = "USPS_GROUND_ADVANTAGE_RETURN_SERVICE";
            bMb.bMi.RootObject rootObject = new bMb.bMi.RootObject()
            {
                ImageInfo = new bMb.bMi.ImageInfo()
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
            bMb.bMi.RootObject labelRequest = rootObject;
            bMb.bMi.PackageDescription description = new bMb.bMi.PackageDescription();
            description.Weight = this.packageWeight.ShipWeight;
            description.WeightUOM = "lb";
            description.DimensionsUOM = "in";
            description.Length = this.gE.Length;
            description.Width = this.gE.Width;
            description.Height = this.gE.Height;
            description.MailClass = toAddress;
            description.RateIndicator = this.labelRules.bJU(toAddress, this.service.Abbreviation, this.gE.Length, this.gE.Width, this.gE.Height);
            description.ProcessingCategory = this.GetProcessingCategory();
            description.DestinationEntryFacilityType = "NONE";
            description.MailingDate = this.gE.ShipDateTime.Date.ToString("yyyy-MM-dd");
            description.CustomerReference = this.BuildDomesticCustomerReferences(properties);
            labelRequest.PackageDescription = description;
            rootObject.PackageDescription.ExtraServices = this.labelRules.bJT(this.service.Abbreviation, this.service.ServiceCode, this.specialServices, false);
            rootObject.PackageDescription.PackageOptions = this.BuildPackageOptions();
            return labelRequest;
        }

        private bMb.bMl.RootObject BuildInternationalLabelRequest()
        {
            string toAddress = byk.byj.byF(this.service.ServiceCode, true);
            at.jt country = rN.tU.tV(this.gC.ShipmentInfo.ShipToAddress.CountryName);
            bMb.bMl.RootObject rootObject = new bMb.bMl.RootObject()
            {
                ImageInfo = new bMb.bMl.ImageInfo()
                {
                    ImageType = "PDF",
                    LabelType = "4X6LABEL",
                    HoldForManifest = false
                },
                ToAddress = new bMb.bMl.IntToAddress()
                {
                    StreetAddress = this.gC.ShipmentInfo.ShipToAddress.AddressLine1,
                    SecondaryAddress = this.gC.ShipmentInfo.ShipToAddress.AddressLine2,
                    City = this.gC.ShipmentInfo.ShipToAddress.City,
                    PostalCode = this.gC.ShipmentInfo.ShipToAddress.PostalCode,
                    Country = country.cq,
                    CountryISOAlpha2Code = country.jA,
                    Firm = this.gC.ShipmentInfo.ShipToAddress.CompanyName,
                    FirstName = this.GetFirstName(this.gC.ShipmentInfo.ShipToAddress.ContactName),
                    LastName = this.GetLastName(this.gC.ShipmentInfo.ShipToAddress.ContactName),
                    Phone = this.FormatInternationalPhone(this.gC.ShipmentInfo.ShipToAddress.PhoneNumber)
                },
                SenderAddress = new bMb.bMl.SenderAddress()
                {
                    StreetAddress = this.site.SiteAddress.AddressLine1,
                    SecondaryAddress = this.site.SiteAddress.AddressLine2,
                    City = this.site.SiteAddress.City,
                    State = this.site.SiteAddress.State,
                    ZIPCode = new at.pU(this.site.SiteAddress.PostalCode).pX,
                    FirstName = this.GetFirstName(this.site.SiteAddress.ContactName),
                    LastName = this.GetLastName(this.site.SiteAddress.ContactName),
                    Firm = this.site.SiteAddress.CompanyName,
                    Phone = this.FormatPhone(this.site.SiteAddress.PhoneNumber),
                    IgnoreBadAddress = Convert.ToBoolean(this.accountProperties.IgnoreBadAddress)
                }
            };
            bMb.bMl.RootObject labelRequest = rootObject;
            bMb.bMl.PackageDescription description = new bMb.bMl.PackageDescription();
            description.Weight = this.packageWeight.ShipWeight;
            description.WeightUOM = "lb";
            description.DimensionsUOM = "in";
            description.Length = this.gE.Length;
            description.Width = this.gE.Width;
            description.Height = this.gE.Height;
            description.MailClass = toAddress;
            description.RateIndicator = this.labelRules.bJU(toAddress, this.service.Abbreviation, this.gE.Length, this.gE.Width, this.gE.Height);
            description.ProcessingCategory = this.GetProcessingCategory();
            description.DestinationEntryFacilityType = this.accountProperties.DestinationEntryFacilityType.ToString();
            description.MailingDate = this.gE.ShipDateTime.Date.ToString("yyyy-MM-dd");
            description.CustomerReference = this.BuildInternationalCustomerReferences(this.accountProperties);
            labelRequest.PackageDescription = description;
            // With no entry ZIP configured, the from-address is the site address. Otherwise it is
            // the account's entry address, which has no second line, while the phone still comes
            // from the site.
            if (string.IsNullOrEmpty(this.accountProperties.EntryZip))
            {
                labelRequest.FromAddress = new bMb.bMl.Address()
                {
                    StreetAddress = this.site.SiteAddress.AddressLine1,
                    SecondaryAddress = this.site.SiteAddress.AddressLine2,
                    City = this.site.SiteAddress.City,
                    State = this.site.SiteAddress.State,
                    ZIPCode = new at.pU(this.site.SiteAddress.PostalCode).pX,
                    FirstName = this.GetFirstName(this.site.SiteAddress.ContactName),
                    LastName = this.GetLastName(this.site.SiteAddress.ContactName),
                    Firm = this.site.SiteAddress.CompanyName,
                    Phone = this.FormatPhone(this.site.SiteAddress.PhoneNumber),
                    IgnoreBadAddress = Convert.ToBoolean(this.accountProperties.IgnoreBadAddress)
                };
            }
            else
            {
                labelRequest.FromAddress = new bMb.bMl.Address()
                {
                    StreetAddress = this.accountProperties.EntryAddress,
                    City = this.accountProperties.EntryCity,
                    State = this.accountProperties.EntryState,
                    ZIPCode = new at.pU(this.accountProperties.EntryZip).pX,
                    FirstName = this.GetFirstName(this.accountProperties.EntryContactName),
                    LastName = this.GetLastName(this.accountProperties.EntryContactName),
                    Firm = this.accountProperties.EntryCompanyName,
                    Phone = this.FormatPhone(this.site.SiteAddress.PhoneNumber),
                    IgnoreBadAddress = Convert.ToBoolean(this.accountProperties.IgnoreBadAddress)
                };
            }
            return labelRequest;
        }

        private bMb.bMi.Address BuildReturnToAddress()
        {
            new bMb.bMi.Address();
            at.pU zip = new at.pU(this.gC.ShipmentInfo.ShipFromAddress.PostalCode);
            bMb.bMi.Address address = new bMb.bMi.Address()
            {
                StreetAddress = this.gC.ShipmentInfo.ShipFromAddress.AddressLine1,
                SecondaryAddress = this.gC.ShipmentInfo.ShipFromAddress.AddressLine2,
                City = this.gC.ShipmentInfo.ShipFromAddress.City,
                State = this.gC.ShipmentInfo.ShipFromAddress.State,
                ZIPCode = zip.pX,
                FirstName = this.GetFirstName(this.gC.ShipmentInfo.ShipFromAddress.ContactName),
                LastName = this.GetLastName(this.gC.ShipmentInfo.ShipFromAddress.ContactName),
                Firm = this.gC.ShipmentInfo.ShipFromAddress.CompanyName,
                Phone = this.FormatPhone(this.gC.ShipmentInfo.ShipFromAddress.PhoneNumber),
                Email = this.FormatEmail(this.gC.ShipmentInfo.ShipFromAddress.EmailAddress),
                IgnoreBadAddress = Convert.ToBoolean(this.accountProperties.IgnoreBadAddress)
            };
            bMb.bMi.Address toAdr = address;
            int result;
            // A ZIP+4 suffix is used only when it parses as an int; an empty or non-numeric suffix
            // is sent as "0000". For example, suffix "12AB" becomes "0000" and "6789" is kept.
            bool hasZipPlus4 = !string.IsNullOrEmpty(zip.pZ) && int.TryParse(zip.pZ, out result)
                ;
            toAdr.ZIPPlus4 = hasZipPlus4 ? zip.pZ : "0000";
            return toAdr;
        }

        private bMb.bMi.Address BuildReturnFromAddress()
        {
            new bMb.bMi.Address();
            at.pU zip = new at.pU(this.gC.ShipmentInfo.ShipToAddress.PostalCode);
            bMb.bMi.Address address = new bMb.bMi.Address()
            {
                StreetAddress = this.gC.ShipmentInfo.ShipToAddress.AddressLine1,
                SecondaryAddress = this.gC.ShipmentInfo.ShipToAddress.AddressLine2,
                City = this.gC.ShipmentInfo.ShipToAddress.City,
                State = this.gC.ShipmentInfo.ShipToAddress.State,
                ZIPCode = zip.pX,
                FirstName = this.GetFirstName(this.gC.ShipmentInfo.ShipToAddress.ContactName),
                LastName = this.GetLastName(this.gC.ShipmentInfo.ShipToAddress.ContactName),
                Firm = this.gC.ShipmentInfo.ShipToAddress.CompanyName,
                Phone = this.FormatPhone(this.gC.ShipmentInfo.ShipToAddress.PhoneNumber),
                Email = this.FormatEmail(this.gC.ShipmentInfo.ShipToAddress.EmailAddress),
                IgnoreBadAddress = Convert.ToBoolean(this.accountProperties.IgnoreBadAddress)
            };
            bMb.bMi.Address toAdr = address;
            int result;
            bool hasZipPlus4 = !string.IsNullOrEmpty(zip.pZ) && int.TryParse(zip.pZ, out result)
                ;
            toAdr.ZIPPlus4 = hasZipPlus4 ? zip.pZ : "0000";
            return toAdr;
        }

        private bMb.bMi.Address BuildToAddress()
        {
            new bMb.bMi.Address();
            at.pU zip = new at.pU(this.gC.ShipmentInfo.ShipToAddress.PostalCode);
            bMb.bMi.Address address = new bMb.bMi.Address()
            {
                StreetAddress = this.gC.ShipmentInfo.ShipToAddress.AddressLine1,
                SecondaryAddress = this.gC.ShipmentInfo.ShipToAddress.AddressLine2,
                City = this.gC.ShipmentInfo.ShipToAddress.City,
                State = this.gC.ShipmentInfo.ShipToAddress.State,
                ZIPCode = zip.pX,
                FirstName = this.GetFirstName(this.gC.ShipmentInfo.ShipToAddress.ContactName),
                LastName = this.GetLastName(this.gC.ShipmentInfo.ShipToAddress.ContactName),
                Firm = this.gC.ShipmentInfo.ShipToAddress.CompanyName,
                Phone = this.FormatPhone(this.gC.ShipmentInfo.ShipToAddress.PhoneNumber),
                Email = this.FormatEmail(this.gC.ShipmentInfo.ShipToAddress.EmailAddress),
                IgnoreBadAddress = Convert.ToBoolean(this.accountProperties.IgnoreBadAddress)
            };
            bMb.bMi.Address toAdr = address;
            int result;
            bool hasZipPlus4 = !string.IsNullOrEmpty(zip.pZ) && int.TryParse(zip.pZ, out result)
                ;
            toAdr.ZIPPlus4 = hasZipPlus4 ? zip.pZ : "0000";
            return toAdr;
        }

        private bMb.bMi.Address BuildFromAddress()
        {
            bMb.bMi.Address address = new bMb.bMi.Address();

            // Same choice as for the international from-address: an entry ZIP switches the sender
            // to the account's entry facility, but the phone and email still come from the site
            // address.
            if (string.IsNullOrEmpty(this.accountProperties.EntryZip))
            {
                at.pU zip = new at.pU(this.site.SiteAddress.PostalCode);
                address = new bMb.bMi.Address()
                {
                    StreetAddress = this.site.SiteAddress.AddressLine1,
                    SecondaryAddress = this.site.SiteAddress.AddressLine2,
                    City = this.site.SiteAddress.City,
                    State = this.site.SiteAddress.State,
                    ZIPCode = zip.pX,
                    FirstName = this.GetFirstName(this.site.SiteAddress.ContactName),
                    LastName = this.GetLastName(this.site.SiteAddress.ContactName),
                    Firm = this.site.SiteAddress.CompanyName,
                    Phone = this.FormatPhone(this.site.SiteAddress.PhoneNumber),
                    Email = this.FormatEmail(this.site.SiteAddress.EmailAddress),
                    IgnoreBadAddress = Convert.ToBoolean(this.accountProperties.IgnoreBadAddress)
                };
                int result;
                bool hasZipPlus4 = !string.IsNullOrEmpty(zip.pZ) && int.TryParse(zip.pZ, out result)
                    ;
                address.ZIPPlus4 = hasZipPlus4 ? zip.pZ : "0000";
            }
            else
            {
                at.pU zip = new at.pU(this.accountProperties.EntryZip);
                address = new bMb.bMi.Address()
                {
                    StreetAddress = this.accountProperties.EntryAddress,
                    City = this.accountProperties.EntryCity,
                    State = this.accountProperties.EntryState,
                    ZIPCode = zip.pX,
                    FirstName = this.GetFirstName(this.accountProperties.EntryContactName),
                    LastName = this.GetLastName(this.accountProperties.EntryContactName),
                    Firm = this.accountProperties.EntryCompanyName,
                    Phone = this.FormatPhone(this.site.SiteAddress.PhoneNumber),
                    Email = this.FormatEmail(this.site.SiteAddress.EmailAddress),
                    IgnoreBadAddress = Convert.ToBoolean(this.accountProperties.IgnoreBadAddress)
                };
                int result;
                bool hasZipPlus4 = !string.IsNullOrEmpty(zip.pZ) && int.TryParse(zip.pZ, out result)
                    ;
                address.ZIPPlus4 = hasZipPlus4 ? zip.pZ : "0000";
            }
            return address;
        }

        private bMb.bMi.Address BuildReturnAddress()
        {
            bMb.bMi.Address address = new bMb.bMi.Address();

            // Uses the first reference address marked ReturnTo. If there are none, the ship-from
            // address is the return address.
            WeltaZo.Integration.DataObjects.Shipping.Address returnTo = (WeltaZo.Integration.DataObjects.Shipping.Address)null;
            if (this.gC.ShipmentInfo.ReferenceAddresses != null)
                returnTo = ((IEnumerable<WeltaZo.Integration.DataObjects.Shipping.Address>)this.gC.ShipmentInfo.ReferenceAddresses).FirstOrDefault<WeltaZo.Integration.DataObjects.Shipping.Address>((Func<WeltaZo.Integration.DataObjects.Shipping.Address, bool>)(x => x.AddressType == AddressType.ReturnTo));
            if (returnTo != null)
            {
                at.pU zip = new at.pU(returnTo.PostalCode);
                address = new bMb.bMi.Address()
                {
                    FirstName = this.GetFirstName(returnTo.ContactName),
                    LastName = this.GetLastName(returnTo.ContactName),
                    Firm = returnTo.CompanyName,
                    StreetAddress = returnTo.AddressLine1,
                    SecondaryAddress = returnTo.AddressLine2,
                    City = returnTo.City,
                    State = returnTo.State,
                    ZIPCode = zip.pX,
                    Phone = this.FormatPhone(returnTo.PhoneNumber),
                    Email = this.FormatEmail(returnTo.EmailAddress),
                    IgnoreBadAddress = Convert.ToBoolean(this.accountProperties.IgnoreBadAddress)
                };
                int result;
                bool hasZipPlus4 = !string.IsNullOrEmpty(zip.pZ) && int.TryParse(zip.pZ, out result)
                    ;
                address.ZIPPlus4 = hasZipPlus4 ? zip.pZ : "0000";
            }
            else
            {
                at.pU zip = new at.pU(this.gC.ShipmentInfo.ShipFromAddress.PostalCode);
                address = new bMb.bMi.Address()
                {
                    StreetAddress = this.gC.ShipmentInfo.ShipFromAddress.AddressLine1,
                    SecondaryAddress = this.gC.ShipmentInfo.ShipFromAddress.AddressLine2,
                    City = this.gC.ShipmentInfo.ShipFromAddress.City,
                    State = this.gC.ShipmentInfo.ShipFromAddress.State,
                    ZIPCode = zip.pX,
                    FirstName = this.GetFirstName(this.gC.ShipmentInfo.ShipFromAddress.ContactName),
                    LastName = this.GetLastName(this.gC.ShipmentInfo.ShipFromAddress.ContactName),
                    Firm = this.gC.ShipmentInfo.ShipFromAddress.CompanyName,
                    Phone = this.FormatPhone(this.gC.ShipmentInfo.ShipFromAddress.PhoneNumber),
                    Email = this.FormatEmail(this.gC.ShipmentInfo.ShipFromAddress.EmailAddress),
                    IgnoreBadAddress = Convert.ToBoolean(this.accountProperties.IgnoreBadAddress)
                };
                int result;
                bool hasZipPlus4 = !string.IsNullOrEmpty(zip.pZ) && int.TryParse(zip.pZ, out result)
                    ;
                address.ZIPPlus4 = hasZipPlus4 ? zip.pZ : "0000";
            }
            return address;
        }

        private bMb.bMi.PackageOptions BuildPackageOptions()
        {
            bMb.bMi.PackageOptions packageOptions = new bMb.bMi.PackageOptions();
            // The insurance amount is sent as the package value only when insurance is among the
            // requested special services.
            App.Shipping.Support.ReferenceValue insurance = this.specialServices.FindByName("Insurance");
            if (insurance != null)
                packageOptions.PackageValue = App.Shipping.Support.ShipmentHelpers.fr(insurance.Amount);
            packageOptions.ContentType = this.GetContentType();
            packageOptions.AncillaryServiceEndorsements = this.GetAncillaryServiceEndorsement();
            return packageOptions;
        }

        /// <summary>
        /// The first matching content service wins in the order shown, and null means no content
        /// type. Hazmat takes precedence over the others.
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
        /// Only one endorsement can be sent; when several are requested, the first in the order
        /// shown is used.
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

        private bool IncludeReturnLabel()
        {
            return this.specialServices.ContainsName("Include Pay On Use Return Label");
        }

        private bool RequiresDomesticCustomsForm(string state)
        {
            // Returns true only when the state passes the check above and is neither PR nor VI;
            // both comparisons ignore case. A state that fails the check never gets a domestic
            // customs form.
            if (RatingLookups.CountryLookup.dxw.dHF.dHL(state))
            {
                if (state.Equals("PR", StringComparison.InvariantCultureIgnoreCase))
                    return false;
                return !state.Equals("VI", StringComparison.InvariantCultureIgnoreCase);
            }
            return false;
        }

        private bMb.bMi.CustomsFormDomestic BuildDomesticCustomsForm(
            ShipmentExport export)
        {
            bMb.bMi.CustomsFormDomestic customsFormDomestic = new bMb.bMi.CustomsFormDomestic();
            customsFormDomestic.CustomsContentType = this.GetCustomsContentType(export.ReasonForExport, export.DescriptionOfGoods);
            // The comment uses the description of goods when present, else the reason for export,
            // cut to 25 characters.
            if (customsFormDomestic.CustomsContentType == "OTHER")
                customsFormDomestic.ContentComments = App.Shipping.Support.ShipmentHelpers.fc(!string.IsNullOrEmpty(export.DescriptionOfGoods) ? export.DescriptionOfGoods : export.ReasonForExport, 25);
            customsFormDomestic.AESITN = App.Shipping.Support.ShipmentHelpers.fc(this.GetAesItn(export.AESExemptionLegend, export.AESTransNumber), 35);
            customsFormDomestic.LicenseNumber = App.Shipping.Support.ShipmentHelpers.fc(this.GetLicenseNumber(), 16);
            customsFormDomestic.RestrictionType = "OTHER";
            customsFormDomestic.RestrictionComments = App.Shipping.Support.ShipmentHelpers.fc("No need", 25);
            customsFormDomestic.InvoiceNumber = App.Shipping.Support.ShipmentHelpers.fc(this.GetInvoiceNumber(export), 15);
            customsFormDomestic.CertificateNumber = App.Shipping.Support.ShipmentHelpers.fc(this.GetCertificateNumber(export), 12);
            // The exporter number is cut to 40 characters with no null check on the identification
            // object, unlike the international path, which returns no reference when it is missing
            // or blank.
            customsFormDomestic.ExportersReference = App.Shipping.Support.ShipmentHelpers.fc(export.ExporterIdentificationNumber.Number, 40);
            customsFormDomestic.Contents = this.BuildCustomsContents(this.gE.PackageCommodityList);
            return customsFormDomestic;
        }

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
            // The exporter reference is left out for first-class package international; every
            // other mail class sends it when an exporter number exists.
            if (byk.byj.byF(this.service.ServiceCode, true) != "FIRST-CLASS_PACKAGE_INTERNATIONAL_SERVICE")
                customsFormInternational.ExportersReference = this.BuildExportersReference(export);
            customsFormInternational.Contents = this.BuildCustomsContents(this.gE.PackageCommodityList);
            return customsFormInternational;
        }

        private bMb.bMl.ImporterExporterReference BuildExportersReference(ShipmentExport export)
        {
            if (export.ExporterIdentificationNumber == null || string.IsNullOrWhiteSpace(export.ExporterIdentificationNumber.Number))
                return (bMb.bMl.ImporterExporterReference)null;
            bMb.bMl.ImporterExporterReference exporterReference = new bMb.bMl.ImporterExporterReference();
            // An identification type other than CNPJ, TaxCode or VAT leaves ReferenceType unset,
            // but the reference number is still sent.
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

        private string GetCertificateNumber(ShipmentExport export)
        {
            if (!string.IsNullOrEmpty(export.DDTCEligiblePartyCertificationInd))
                return export.DDTCEligiblePartyCertificationInd;
            return "cn";
        }

        private string GetLicenseNumber()
        {
            // Only the first commodity's license number is used. This indexes element 0, so it
            // needs at least one commodity in the list.
            if (!string.IsNullOrEmpty(this.gE.PackageCommodityList[0].LicenseExportNumber))
                return this.gE.PackageCommodityList[0].LicenseExportNumber;
            return "ln";
        }

        private string GetInvoiceNumber(ShipmentExport export)
        {
            if (export.CommercialInvoice != null && !string.IsNullOrEmpty(export.CommercialInvoice.InvoiceNumber))
                return export.CommercialInvoice.InvoiceNumber;
            return this.gC.OrderNumber;
        }

        /// <summary>
        /// An empty number is replaced by a fixed placeholder. Otherwise one leading zero is
        /// removed after formatting; for example, "0123" becomes "123" but "00123" becomes "0123".
        /// </summary>
        private string FormatInternationalPhone(string phone)
        {
            if (string.IsNullOrEmpty(phone))
                return "12345678";
            phone = App.Shipping.Support.ShipmentHelpers.fe(phone);
            if (phone.StartsWith("0"))
                phone = phone.Substring(1);
            return phone;
        }

        /// <summary>
        /// Splits the contact name at a space. The part before it is the first name; with no space
        /// found, the whole name is used.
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
        /// Takes the part after the split; with no space found, the last name is empty, so a
        /// one-word name fills only the first name.
        /// </summary>
        private string GetLastName(string contactname)
        {
            string sourceStr;
            string destinationStr;
            if (App.Shipping.Support.ShipmentHelpers.fm(contactname, " ", out sourceStr, out destinationStr))
                return destinationStr;
            return "";
        }

        private List<CustomsFormContent> BuildCustomsContents(
            IEnumerable<PackageCommodity> commodities)
        {
            List<CustomsFormContent> customsFormContentList = new List<CustomsFormContent>();
            foreach (PackageCommodity commodity in commodities)
            {
                CustomsFormContent customsFormContent = new CustomsFormContent()
                {
                    CountryofOrigin = commodity.CountryOfManufacture == "UNITED STATES" ? "US" : rN.tU.tV(this.gC.ShipmentInfo.ShipToAddress.CountryName).jA,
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
        /// A blank reason counts as MERCHANDISE and "SALE" maps to MERCHANDISE. The six listed
        /// reasons pass through upper-cased and anything else becomes OTHER, which makes the
        /// callers also send a content comment.
        /// </summary>
        private string GetCustomsContentType(string reasonForExport, string descriptionOfGoods)
        {
            string contentType = "";
            if (!string.IsNullOrWhiteSpace(reasonForExport))
            {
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
        /// The transaction number wins over the exemption legend. When both are empty, a default
        /// NOEEI exemption text is sent.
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
        /// Sets, or with addToCurrentValue adds to, both price fields on the first matching entry
        /// of the package results and of the shipment results. It returns true if either list had a
        /// match. The match is a case-insensitive prefix test of ssName against each entry's name,
        /// so "Insurance Plus" matches an entry named "Insurance".
        /// </summary>
        private bool ApplySpecialServiceCharge(
            WeltaZo.Integration.ShipmentAuditData shipmentResults,
            WeltaZo.Integration.PackageAuditData packageResults,
            string ssName,
            decimal price,
            bool addToCurrentValue = false)
        {
            bool applied = false;
            if (packageResults.iC != null)
            {
                // Only the first match is updated. When several entries share a prefix, the order
                // of the list decides which one gets the charge.
                WeltaZo.Integration.SpecialServiceCharge match = ((IEnumerable<WeltaZo.Integration.SpecialServiceCharge>)packageResults.iC).Where<WeltaZo.Integration.SpecialServiceCharge>((Func<WeltaZo.Integration.SpecialServiceCharge, bool>)(x => ssName.StartsWith(x.lk, StringComparison.InvariantCultureIgnoreCase))).FirstOrDefault<WeltaZo.Integration.SpecialServiceCharge>();
                if (match != null)
                {
                    match.mA = addToCurrentValue ? match.mA + price : price;
                    match.mx = addToCurrentValue ? match.mx + price : price;
                    applied = true;
                }
            }
            if (shipmentResults.iC != null)
            {
                WeltaZo.Integration.SpecialServiceCharge match = ((IEnumerable<WeltaZo.Integration.SpecialServiceCharge>)shipmentResults.iC).Where<WeltaZo.Integration.SpecialServiceCharge>((Func<WeltaZo.Integration.SpecialServiceCharge, bool>)(x => ssName.StartsWith(x.lk, StringComparison.InvariantCultureIgnoreCase))).FirstOrDefault<WeltaZo.Integration.SpecialServiceCharge>();
                if (match != null)
                {
                    match.mA = addToCurrentValue ? match.mA + price : price;
                    match.mx = addToCurrentValue ? match.mx + price : price;
                    applied = true;
                }
            }
            return applied;
        }

        private void ApplyDomesticCharges(
            WeltaZo.Carriers.Pos.Api.ResponseModels.LabelResponse.RootResponse response,
            WeltaZo.Integration.ShipmentAuditData shipmentResults,
            WeltaZo.Integration.PackageAuditData packageResults)
        {
            foreach (WeltaZo.Carriers.Pos.Api.ResponseModels.LabelResponse.ExtraService extraService in response.ExtraServices)
            {
                string ssName = extraService.Name;
                decimal price = extraService.Price;
                // The charge goes to the special service whose name the response name starts with.
                // If none matches, it is added to "Additional Charges and Fees" instead of
                // replacing it, so several unmatched charges build up. A charge matching neither
                // is dropped.
                if (!this.ApplySpecialServiceCharge(shipmentResults, packageResults, ssName, price) && !this.ApplySpecialServiceCharge(shipmentResults, packageResults, "Additional Charges and Fees", price, true))
                    ;
            }
            foreach (WeltaZo.Carriers.Pos.Api.ResponseModels.LabelResponse.Fee fee in response.Fees)
            {
                // A fee name outside the three listed keeps an empty name. An empty string starts
                // with an empty name in either results list, so such a fee can match an entry with
                // an empty name; otherwise it falls through to "Additional Charges and Fees".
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
                if (!this.ApplySpecialServiceCharge(shipmentResults, packageResults, ssName, price) && !this.ApplySpecialServiceCharge(shipmentResults, packageResults, "Additional Charges and Fees", price, true))
                    ;
            }
        }

        private void ApplyInternationalCharges(
            WeltaZo.Carriers.Pos.Api.Response.International.RootResponse response,
            WeltaZo.Integration.ShipmentAuditData shipmentResults,
            WeltaZo.Integration.PackageAuditData packageResults)
        {
            foreach (WeltaZo.Carriers.Pos.Api.Response.International.ExtraService extraService in response.ExtraServices)
            {
                string ssName = extraService.ServiceName;
                decimal price = extraService.Price;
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
                if (!this.ApplySpecialServiceCharge(shipmentResults, packageResults, ssName, price) && !this.ApplySpecialServiceCharge(shipmentResults, packageResults, "Additional Charges and Fees", price, true))
                    ;
            }
        }

        private List<bMb.bMi.CustomerReference> BuildDomesticCustomerReferences(
            PosAccountProperties properties)
        {
            List<bMb.bMi.CustomerReference> customerReferenceList = new List<bMb.bMi.CustomerReference>();
            string reference1 = App.Shipping.Support.ShipmentHelpers.GetFieldValue(this.gC.ShipmentInfo, this.gE, properties.LabelRef1Field);
            if (!string.IsNullOrWhiteSpace(reference1))
                customerReferenceList.Add(new bMb.bMi.CustomerReference()
                {
                    ReferenceNumber = reference1,
                    PrintReferenceNumber = true
                });
            string reference2 = App.Shipping.Support.ShipmentHelpers.GetFieldValue(this.gC.ShipmentInfo, this.gE, properties.LabelRef2Field);
            if (!string.IsNullOrWhiteSpace(reference2))
                customerReferenceList.Add(new bMb.bMi.CustomerReference()
                {
                    ReferenceNumber = reference2,
                    PrintReferenceNumber = true
                });
            string reference3 = App.Shipping.Support.ShipmentHelpers.GetFieldValue(this.gC.ShipmentInfo, this.gE, properties.LabelRef3Field);
            if (!string.IsNullOrWhiteSpace(reference3))
                customerReferenceList.Add(new bMb.bMi.CustomerReference()
                {
                    ReferenceNumber = reference3,
                    PrintReferenceNumber = true
                });
            return ((IEnumerable<bMb.bMi.CustomerReference>)((IEnumerable<bMb.bMi.CustomerReference>)customerReferenceList).Where<bMb.bMi.CustomerReference>((Func<bMb.bMi.CustomerReference, bool>)(x =>
            {
                if (x != null)
                    return !string.IsNullOrWhiteSpace(x.ReferenceNumber);
                return false;
            }))).Take<bMb.bMi.CustomerReference>(2).ToList<bMb.bMi.CustomerReference>();
        }

        /// <summary>
        /// International references have no cap and no print flag, so all three non-empty reference
        /// fields are sent as they are.
        /// </summary>
        private List<bMb.bMl.CustomerReference> BuildInternationalCustomerReferences(
            PosAccountProperties properties)
        {
            List<bMb.bMl.CustomerReference> customerReferenceList = new List<bMb.bMl.CustomerReference>();
            string reference1 = App.Shipping.Support.ShipmentHelpers.GetFieldValue(this.gC.ShipmentInfo, this.gE, properties.LabelRef1Field);
            if (!string.IsNullOrWhiteSpace(reference1))
                customerReferenceList.Add(new bMb.bMl.CustomerReference()
                {
                    ReferenceNumber = reference1
                });
            string reference2 = App.Shipping.Support.ShipmentHelpers.GetFieldValue(this.gC.ShipmentInfo, this.gE, properties.LabelRef2Field);
            if (!string.IsNullOrWhiteSpace(reference2))
                customerReferenceList.Add(new bMb.bMl.CustomerReference()
                {
                    ReferenceNumber = reference2
                });
            string reference3 = App.Shipping.Support.ShipmentHelpers.GetFieldValue(this.gC.ShipmentInfo, this.gE, properties.LabelRef3Field);
            if (!string.IsNullOrWhiteSpace(reference3))
                customerReferenceList.Add(new bMb.bMl.CustomerReference()
                {
                    ReferenceNumber = reference3
                });
            return customerReferenceList;
        }

        /// <summary>
        /// Returns null when there is no commitment, no date, or a date not in exactly yyyy-MM-dd
        /// form, so a bad delivery date never fails the shipment.
        /// </summary>
        private PackageShipResultDeliveryDateTime GetDeliveryDateTime(
            WeltaZo.Carriers.Pos.Api.ResponseModels.LabelResponse.RootResponse rootResponse)
        {
            if (rootResponse == null || rootResponse.Commitment == null)
                return (PackageShipResultDeliveryDateTime)null;
            string scheduleDeliveryDate = rootResponse.Commitment.ScheduleDeliveryDate;
            if (string.IsNullOrEmpty(scheduleDeliveryDate))
                return (PackageShipResultDeliveryDateTime)null;
            // ParseExact with the invariant culture, so the result does not depend on the
            // machine's date settings.
            try
            {
                DateTime date = DateTime.ParseExact(scheduleDeliveryDate, "yyyy-MM-dd", (IFormatProvider)CultureInfo.InvariantCulture);
                return new PackageShipResultDeliveryDateTime() { Date = date };
            }
            catch
            {
                return (PackageShipResultDeliveryDateTime)null;
            }
        }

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

        private string FormatEmail(string email)
        {
            if (!string.IsNullOrWhiteSpace(email))
                return email;
            return (string)null;
        }

        /// <summary>
        /// The label is base64-decoded and archived with an expiry of ship date plus 14 days; for
        /// example, a ship date of the 1st expires on the 15th. A null or empty label is skipped
        /// without error. Text that is not valid base64 throws FormatException from
        /// Convert.FromBase64String.
        /// </summary>
        private static void SaveLabel(
            WeltaZo.Integration.DataObjects.Shipping.Package p,
            string label,
            LabelType labelType)
        {
            if (label == null || label.Length == 0)
                return;
            byte[] byteArray = Convert.FromBase64String(label);
            using (zq.ShippingDocumentTBL archive = new zq.ShippingDocumentTBL())
            {
                DateTime expirationDate = p.ShipDateTime.Date.AddDays(14.0);
                archive.Bl(p.PackageIdentifier.SiteName, p.PackageIdentifier.OrderNumber, p.PackageIdentifier.ShipmentNumber, p.PackageIdentifier.PackageNumber, byteArray, labelType, expirationDate);
            }
        }

        private string GetProcessingCategory()
        {
            // A Non-Machinable special service, matched ignoring case, forces NON_MACHINABLE;
            // otherwise the category comes from the label rules using service, weight and
            // dimensions.
            if (((IEnumerable<App.Shipping.Support.ReferenceValue>)this.specialServices).Any<App.Shipping.Support.ReferenceValue>((Func<App.Shipping.Support.ReferenceValue, bool>)(x => string.Compare(x.ServiceName, "Non-Machinable", true) == 0)))
                return "NON_MACHINABLE";
            return this.labelRules.byE(this.service.Abbreviation, this.service.ServiceCode, this.gE.ActualWeight, this.gE.Length, this.gE.Width, this.gE.Height);
        }
    }
}
