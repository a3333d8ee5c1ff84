using System;
using System.Collections.Generic;

using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.DataObjects.Shipping;
using WeltaZo.Integration.Resources;
using WeltaZo.Integration.Exceptions;
using WeltaZo.Integration;
#if UNBUILT_NAMESPACES // no built file declares the namespaces of these using lines
using Bx = WeltaZo.Data.Wrapper;
#endif


namespace byk
{
    /// <summary>
    /// Manifest label for USPS.
    /// </summary>
    internal class bFi
    {
        /// <summary>
        /// Shipment and package the label is built from; they are read only in the constructor via
        /// BuildLabel.
        /// </summary>
        private WeltaZo.Core.Shipment shipment;
        private WeltaZo.Integration.DataObjects.Shipping.Package package;
        /// <summary>
        /// Selects the printer language ToString renders; it is fixed for the lifetime of the
        /// instance.
        /// </summary>
        private WeltaZo.Integration.DataObjects.Shipping.LabelType labelType;
        ///<summary> Label </summary>
        private UspsLabel label;
        /// <summary>
        /// The label is filled eagerly, so the account lookup and the package ID query run during
        /// construction, and any failure surfaces here rather than in ToString.
        /// </summary>
        public bFi(WeltaZo.Core.Shipment shipment, WeltaZo.Integration.DataObjects.Shipping.Package package, LabelType labelType)
        {
            this.shipment = shipment;
            this.package = package;
            this.labelType = labelType;
            this.label = new UspsLabel();
            this.BuildLabel();
        }
        public override string ToString()
        {
            // ZPL and ZPLII render through different members of the label. Any other LabelType
            // throws instead of returning empty text.
            switch (labelType)
            {
                case LabelType.ZPL:
                    return label.Zpl();
                case LabelType.ZPLII:
                    return label.Zpl();
                case LabelType.EPL:
                    return label.Epl();
                default:
                    throw new CarrierModuleException("Label Type not supported.");
            }
        }
        private void BuildLabel()
        {
            // The site account must carry POS account properties; the permit, entry and reference
            // fields below all depend on them.
            PosAccountProperties properties = at.dD.dK.eA(shipment.SiteName).GetAccount(shipment.ShipmentInfo.SiteAccount)
                .AccountProperties.Item as PosAccountProperties;
            if (properties is null)
            {
                throw new ManagementException(MessageManager.GetMessage(MessageKeys.Exceptions.Parameters.Required, "Account.AccountProperties.PosAccountProperties"),
                    MessageManager.GetMessageNumber(MessageKeys.Exceptions.Parameters.Required));
            }
            // Two adapters are built, but only the package one is queried below for confirmation
            // and endorsement accessorials.
            App.Shipping.Support.ShipmentReferenceLookup adapter = new App.Shipping.Support.ShipmentReferenceLookup(package);
            App.Shipping.Support.ShipmentReferenceLookup adapter2 = new App.Shipping.Support.ShipmentReferenceLookup(shipment.ShipmentInfo);
            label.MailService = new PosServiceProperties(shipment.SiteName, GetSiteServiceCode(shipment));
            label.ShipFromName = shipment.ShipmentInfo.ShipFromAddress.CompanyName;
            label.ShipFromAddress1 = shipment.ShipmentInfo.ShipFromAddress.AddressLine1;
            label.ShipFromCity = shipment.ShipmentInfo.ShipFromAddress.City;
            label.ShipFromState = shipment.ShipmentInfo.ShipFromAddress.State;
            label.ShipFromZip = shipment.ShipmentInfo.ShipFromAddress.PostalCode;
#if USPS_LABEL_PHONE_ENTRY_SIGNATURE // UspsLabel, the label filled here, has no phone, entry location or signature field (bDJ, whose fields these are, stands nowhere)
            label.aSI = shipment.ShipmentInfo.ShipFromAddress.PhoneNumber;
#endif
            label.ShipToName = shipment.ShipmentInfo.ShipToAddress.CompanyName;
            label.ShipToContact = shipment.ShipmentInfo.ShipToAddress.ContactName;
            label.ShipToAddress1 = shipment.ShipmentInfo.ShipToAddress.AddressLine1;
            label.ShipToAddress2 = shipment.ShipmentInfo.ShipToAddress.AddressLine2;
            label.ShipToAddress3 = shipment.ShipmentInfo.ShipToAddress.AddressLine3;
            label.ShipToCity = shipment.ShipmentInfo.ShipToAddress.City;
            label.ShipToState = shipment.ShipmentInfo.ShipToAddress.State;
            label.ShipToZip = shipment.ShipmentInfo.ShipToAddress.PostalCode;
            label.ShipToCountry = shipment.ShipmentInfo.ShipToAddress.CountryName;
#if USPS_LABEL_PHONE_ENTRY_SIGNATURE // UspsLabel, the label filled here, has no phone, entry location or signature field (bDJ, whose fields these are, stands nowhere)
            label.aTa = shipment.ShipmentInfo.ShipToAddress.PhoneNumber;
#endif
            label.ShipToReference = shipment.ShipmentInfo.ShipToAddress.ReferenceNumber;
            label.PackageIndex = package.PackageIdentifier.PackageNumber;
            label.TotalPackageIndex = shipment.ShipmentInfo.PackageCountForLabels;
            label.Weight = package.ShipResult.ShipWeight;
            label.ShipDate = package.ShipDateTime.Date;
            label.Barcode = package.ShipResult.TrackingNumber;
            label.PostageAmount = package.ShipResult.ShipPubRate;
            label.PackageId = GetPackageId();
            label.PermitNumber = shipment.ShipmentInfo.SiteAccount.SiteAccountNumber;
            label.PermitName = properties.PermitCompany;
            // Builds the permit location with two spaces before the ZIP, e.g. city "DENVER", state
            // "CO", zip "80202" gives "DENVER CO  80202".
            label.PermitCity = String.Format("{0} {1}  {2}", properties.PermitCity, properties.PermitState, properties.PermitZip);
#if USPS_LABEL_PHONE_ENTRY_SIGNATURE // UspsLabel, the label filled here, has no phone, entry location or signature field (bDJ, whose fields these are, stands nowhere)
            label.bEt = String.Format("{0} {1}  {2}", properties.EntryCity, properties.EntryState, properties.EntryZip);
#endif
            // Unset account flags default to true, so postage printing, manifesting and electronic
            // confirmation are on unless explicitly disabled.
            label.IsPostageDue = properties.PrintPostageOnLabel.GetValueOrDefault(true);
            label.IsPermitImprint = properties.Manifested.GetValueOrDefault(true);
            label.IsFeesPaid = properties.ElectronicDCR.GetValueOrDefault(true);
            // Confirmation flags depend only on whether the named accessorial exists on the
            // package, not on any value it holds.
            label.IsDeliveryConfirmation = adapter.FindByName("Delivery Confirmation") != null;
#if USPS_LABEL_PHONE_ENTRY_SIGNATURE // UspsLabel, the label filled here, has no phone, entry location or signature field (bDJ, whose fields these are, stands nowhere)
            label.bEh = adapter.aU("Signature Confirmation") != null;
#endif
            // Sets the endorsement line from the package accessorials; if none match, the
            // endorsement is left unset.
            SetServiceEndorsement(adapter);
            label.Ref1lbl = properties.LabelRef1Text;
            // Each reference pairs a caption from the account with a value resolved from the field
            // the account names for that slot.
            label.Ref1 = App.Shipping.Support.ShipmentHelpers.GetFieldValue(shipment.ShipmentInfo, package, properties.LabelRef1Field);
            label.Ref2lbl = properties.LabelRef2Text;
            label.Ref2 = App.Shipping.Support.ShipmentHelpers.GetFieldValue(shipment.ShipmentInfo, package, properties.LabelRef2Field);
            label.Ref3lbl = properties.LabelRef3Text;
            label.Ref3 = App.Shipping.Support.ShipmentHelpers.GetFieldValue(shipment.ShipmentInfo, package, properties.LabelRef3Field);
        }
        private string GetSiteServiceCode(WeltaZo.Core.Shipment shipment)
        {
            // A requested service that is not a SiteService yields an empty code rather than an
            // error.
            WeltaZo.Integration.DataObjects.Shipping.SiteService service = shipment.ShipmentInfo.RequestedService.Item as WeltaZo.Integration.DataObjects.Shipping.SiteService;
            if (service is null)
            {
                return string.Empty;
            }
            return service.SiteServiceCode;
        }
        /// <summary>
        /// Only one endorsement can print. The first match in this order wins, so a package with
        /// both Address and Return Service Requested gets ADDRESS SERVICE REQUESTED.
        /// </summary>
        private void SetServiceEndorsement(App.Shipping.Support.ShipmentReferenceLookup packageAccessorials)
        {
            if (packageAccessorials.FindByName("Address Service Requested") != null)
            {
                label.Endorsement = "ADDRESS SERVICE REQUESTED";
            }
            else if (packageAccessorials.FindByName("Change Service Requested") != null)
            {
                label.Endorsement = "CHANGE SERVICE REQUESTED";
            }
            else if (packageAccessorials.FindByName("Forwarding Service Requested") != null)
            {
                label.Endorsement = "FORWARDING SERVICE REQUESTED";
            }
            else if (packageAccessorials.FindByName("Temp-Return Service Requested") != null)
            {
                label.Endorsement = "TEMP-RETURN SERVICE REQUESTED";
            }
            else if (packageAccessorials.FindByName("Return Service Requested") != null)
            {
                label.Endorsement = "RETURN SERVICE REQUESTED";
            }
            else if (packageAccessorials.FindByName("Return Receipt for Merchandise") != null)
            {
                label.Endorsement = "RETURN RECEIPT FOR MERCHANDISE";
            }
        }
        /// <summary>
        /// Looks up the stored database ID of this package by site, order, shipment and package
        /// number. If no row matches, it falls back to the package number.
        /// </summary>
        private int GetPackageId()
        {
            // The placeholders are positional "?" markers, so the parameters below must be added
            // in the same order as they appear in the where clause.
            string query = @"select
	                            PackageID
                            From
	                            rstSites
	                            inner join rstOrders on SiteID = Site_ID
	                            inner join rstShipments on OrderID = Order_ID
	                            inner join rstPackages on ShipmentID = Shipment_ID
                            where
	                            SiteName = ? and
	                            OrderNumber = ? and
	                            ShipmentNumber = ? and
	                            PackageNumber = ?";
            WeltaZo.Data.StatementParameters parameters = new WeltaZo.Data.StatementParameters();
            parameters.Add("@SiteName", this.package.PackageIdentifier.SiteName);
            parameters.Add("@OrderNumber", this.package.PackageIdentifier.OrderNumber);
            parameters.Add("@ShipmentNumber", this.package.PackageIdentifier.ShipmentNumber);
            parameters.Add("@PackageNumber", this.package.PackageIdentifier.PackageNumber);
            object packageId = WeltaZo.Data.Database.ExecuteScalar(DataSources.WeltaZo, query, parameters);
            if (packageId != null)
            {
                // The scalar is unboxed straight to int, so the column must come back as an Int32.
                return (int)packageId;
            }
            return package.PackageIdentifier.PackageNumber;
        }
    }
}
