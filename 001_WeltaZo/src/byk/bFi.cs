using System;
using System.Collections.Generic;

using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.DataObjects.Shipping;
using WeltaZo.Integration.Resources;
using WeltaZo.Integration.Exceptions;
using WeltaZo.Integration;
using Bx = WeltaZo.Data.Wrapper;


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
        private bDJ label;
        /// <summary>
        /// The label is filled eagerly, so the account lookup and the package ID query run during
        /// construction, and any failure surfaces here rather than in ToString.
        /// </summary>
        public bFi(WeltaZo.Core.Shipment shipment, WeltaZo.Integration.DataObjects.Shipping.Package package, LabelType labelType)
        {
            this.shipment = shipment;
            this.package = package;
            this.labelType = labelType;
            this.label = new bDJ();
            this.BuildLabel();
        }
        public override string ToString()
        {
            // ZPL and ZPLII render through different members of the label. Any other LabelType
            // throws instead of returning empty text.
            switch (labelType)
            {
                case LabelType.ZPL:
                    return label.aUf();
                case LabelType.ZPLII:
                    return label.bFe();
                case LabelType.EPL:
                    return label.aUe();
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
            label.ig = new PosServiceProperties(shipment.SiteName, GetSiteServiceCode(shipment));
            label.azK = shipment.ShipmentInfo.ShipFromAddress.CompanyName;
            label.VQ = shipment.ShipmentInfo.ShipFromAddress.AddressLine1;
            label.aSC = shipment.ShipmentInfo.ShipFromAddress.City;
            label.aSE = shipment.ShipmentInfo.ShipFromAddress.State;
            label.aSG = shipment.ShipmentInfo.ShipFromAddress.PostalCode;
            label.aSI = shipment.ShipmentInfo.ShipFromAddress.PhoneNumber;
            label.aSK = shipment.ShipmentInfo.ShipToAddress.CompanyName;
            label.aSM = shipment.ShipmentInfo.ShipToAddress.ContactName;
            label.aSO = shipment.ShipmentInfo.ShipToAddress.AddressLine1;
            label.aSQ = shipment.ShipmentInfo.ShipToAddress.AddressLine2;
            label.aSS = shipment.ShipmentInfo.ShipToAddress.AddressLine3;
            label.aSU = shipment.ShipmentInfo.ShipToAddress.City;
            label.aSW = shipment.ShipmentInfo.ShipToAddress.State;
            label.aSY = shipment.ShipmentInfo.ShipToAddress.PostalCode;
            label.aFZ = shipment.ShipmentInfo.ShipToAddress.CountryName;
            label.aTa = shipment.ShipmentInfo.ShipToAddress.PhoneNumber;
            label.bEb = shipment.ShipmentInfo.ShipToAddress.ReferenceNumber;
            label.aTc = package.PackageIdentifier.PackageNumber;
            label.ayA = shipment.ShipmentInfo.PackageCountForLabels;
            label.aED = package.ShipResult.ShipWeight;
            label.Hj = package.ShipDateTime.Date;
            label.VZ = package.ShipResult.TrackingNumber;
            label.bET = package.ShipResult.ShipPubRate;
            label.bEw = GetPackageId();
            label.bEk = shipment.ShipmentInfo.SiteAccount.SiteAccountNumber;
            label.bEn = properties.PermitCompany;
            // Builds the permit location with two spaces before the ZIP, e.g. city "DENVER", state
            // "CO", zip "80202" gives "DENVER CO  80202".
            label.bEq = String.Format("{0} {1}  {2}", properties.PermitCity, properties.PermitState, properties.PermitZip);
            label.bEt = String.Format("{0} {1}  {2}", properties.EntryCity, properties.EntryState, properties.EntryZip);
            // Unset account flags default to true, so postage printing, manifesting and electronic
            // confirmation are on unless explicitly disabled.
            label.bEz = properties.PrintPostageOnLabel.GetValueOrDefault(true);
            label.bEC = properties.Manifested.GetValueOrDefault(true);
            label.bEF = properties.ElectronicDCR.GetValueOrDefault(true);
            // Confirmation flags depend only on whether the named accessorial exists on the
            // package, not on any value it holds.
            label.bEe = adapter.FindByName("Delivery Confirmation") != null;
            label.bEh = adapter.FindByName("Signature Confirmation") != null;
            // Sets the endorsement line from the package accessorials; if none match, the
            // endorsement is left unset.
            SetServiceEndorsement(adapter);
            label.aYo = properties.LabelRef1Text;
            // Each reference pairs a caption from the account with a value resolved from the field
            // the account names for that slot.
            label.aYx = App.Shipping.Support.ShipmentHelpers.GetFieldValue(shipment.ShipmentInfo, package, properties.LabelRef1Field);
            label.aYr = properties.LabelRef2Text;
            label.aYA = App.Shipping.Support.ShipmentHelpers.GetFieldValue(shipment.ShipmentInfo, package, properties.LabelRef2Field);
            label.aYu = properties.LabelRef3Text;
            label.aYD = App.Shipping.Support.ShipmentHelpers.GetFieldValue(shipment.ShipmentInfo, package, properties.LabelRef3Field);
        }
        private string GetSiteServiceCode(WeltaZo.Core.Shipment shipment)
        {
            // A requested service that is not a SiteService yields an empty code rather than an
            // error.
            SiteService service = shipment.ShipmentInfo.RequestedService.Item as SiteService;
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
                label.bEI = "ADDRESS SERVICE REQUESTED";
            }
            else if (packageAccessorials.FindByName("Change Service Requested") != null)
            {
                label.bEI = "CHANGE SERVICE REQUESTED";
            }
            else if (packageAccessorials.FindByName("Forwarding Service Requested") != null)
            {
                label.bEI = "FORWARDING SERVICE REQUESTED";
            }
            else if (packageAccessorials.FindByName("Temp-Return Service Requested") != null)
            {
                label.bEI = "TEMP-RETURN SERVICE REQUESTED";
            }
            else if (packageAccessorials.FindByName("Return Service Requested") != null)
            {
                label.bEI = "RETURN SERVICE REQUESTED";
            }
            else if (packageAccessorials.FindByName("Return Receipt for Merchandise") != null)
            {
                label.bEI = "RETURN RECEIPT FOR MERCHANDISE";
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
