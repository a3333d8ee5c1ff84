using System;
using WeltaZo.Core;
#if UNBUILT_NAMESPACES // no built file declares the namespaces of these using lines
using WeltaZo.Core.Main;
using WeltaZo.Configuration.Sites;
#endif

namespace CourierModule
{
    internal class CarrierLabel
    {
        private WeltaZo.Core.Shipment _shipment;
        private WeltaZo.Integration.DataObjects.Shipping.Package _package;
        private WeltaZo.Integration.DataObjects.Shipping.LabelType _labelType;
        private ZebraLabel PackageLabel = new ZebraLabel();

        /// <summary>
        /// All label fields are copied once, here in the constructor, so later changes to the
        /// shipment do not show up in ToString().
        /// </summary>
        public CarrierLabel(WeltaZo.Core.Shipment shipment, WeltaZo.Integration.DataObjects.Shipping.Package package, WeltaZo.Integration.DataObjects.Shipping.LabelType labelType)
        {
            _shipment = shipment;
            _package = package;
            _labelType = labelType;
            PopulatePackageLabel();
        }

        /// <summary>
        /// Every call builds the printer string again. Any label type other than ZPL or EPL2 throws
        /// CarrierModuleException.
        /// </summary>
        public override string ToString()
        {
            if (_labelType == WeltaZo.Integration.DataObjects.Shipping.LabelType.ZPL)
            {
                return PackageLabel.ZebraZPL();
            }
            else if (_labelType == WeltaZo.Integration.DataObjects.Shipping.LabelType.EPL2)
            {
                return PackageLabel.ZebraEPL();
            }
            else
            {
                throw new WeltaZo.Integration.Exceptions.CarrierModuleException("Label Type not supported.");
            }
        }

        private void PopulatePackageLabel()
        {
            PackageLabel.AccountNumber = _shipment.ShipmentInfo.SiteAccount.SiteAccountNumber;
            PackageLabel.OrderNumber = _shipment.OrderNumber;
            PackageLabel.PkgID = _package.PackageIdentifier.PackageNumber.ToString();
            PackageLabel.PkgCt = _shipment.ShipmentInfo.PackageCountForLabels.ToString();
            PackageLabel.TrackingNumber = _package.ShipResult.TrackingNumber;
            PackageLabel.Weight = _package.ShipResult.ShipWeight.ToString();
            PackageLabel.Route = _shipment.ShipmentInfo.ShipResult.RouteCode;
            // HubCode and ID both take the service description, and the ZPL layout prints it in
            // large type as the hub line.
            PackageLabel.HubCode = _shipment.ShipmentInfo.ShipResult.ShippingService.CarrierServiceDescription;
            PackageLabel.ID = _shipment.ShipmentInfo.ShipResult.ShippingService.CarrierServiceDescription;
            PackageLabel.ShipToAdd1 = _shipment.ShipmentInfo.ShipToAddress.AddressLine1;
            PackageLabel.ShipToAdd2 = _shipment.ShipmentInfo.ShipToAddress.AddressLine2;
            PackageLabel.ShipToAdd3 = _shipment.ShipmentInfo.ShipToAddress.AddressLine3;
            PackageLabel.ShipToCity = _shipment.ShipmentInfo.ShipToAddress.City;
            PackageLabel.ShipToCompany = _shipment.ShipmentInfo.ShipToAddress.CompanyName;
            PackageLabel.ShipToContact = _shipment.ShipmentInfo.ShipToAddress.ContactName;
            PackageLabel.ShipToPhone = _shipment.ShipmentInfo.ShipToAddress.PhoneNumber;
            PackageLabel.ShipToState = _shipment.ShipmentInfo.ShipToAddress.State;
            PackageLabel.ShipCustNo = _shipment.ShipmentInfo.ShipToAddress.CustomerName;
            PackageLabel.ShipToZip = _shipment.ShipmentInfo.ShipToAddress.PostalCode;
            PackageLabel.RefNum = _shipment.ShipmentInfo.ShipToAddress.ReferenceNumber;
            PackageLabel.ShipToCountryName = _shipment.ShipmentInfo.ShipToAddress.CountryName;

            // The sender address comes from the site configuration that matches the shipment's
            // site name, not from the shipment itself.
            WeltaZo.Integration.DataObjects.Shipping.Address sFAdd = 
                at.dD.dK.eA(_shipment.SiteName).SiteAddress;

            PackageLabel.ShipFromAdd1 = sFAdd.AddressLine1;
            PackageLabel.ShipFromContact = sFAdd.ContactName;
            PackageLabel.ShipFromCity = sFAdd.City;
            // SiteCode holds the site name, and it is printed as the first sender line.
            PackageLabel.SiteCode = _shipment.SiteName;
            PackageLabel.ShipFromPhone = sFAdd.PhoneNumber;
            PackageLabel.ShipFromState = sFAdd.State;
            PackageLabel.ShipFromZip = sFAdd.PostalCode;
        }
    }
}
