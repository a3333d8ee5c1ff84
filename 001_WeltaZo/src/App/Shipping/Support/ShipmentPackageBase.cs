using System;
using WeltaZo.Integration;
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.DataObjects.Shipping;

namespace App.Shipping.Support
{
    /// <summary>
    /// Base of the number generators a carrier runs for one package of a shipment: it gives the
    /// shipment's account and its carrier properties, and the check digit of a number. As a package
    /// shipper it gives the package its number as the tracking number.
    /// </summary>
    internal abstract class ShipmentPackageBase : WeltaZo.Core.Processing.PackageShipper
    {
        protected ShipmentPackageBase(WeltaZo.Core.Shipment shipment, Package package)
            : base(shipment, package)
        {
        }

        protected override string AssignTrackingNumber()
        {
            return BuildProNumber();
        }

        /// <summary>
        /// The site account the shipment ships on.
        /// </summary>
        protected Account VendorProperties
        {
            get { return at.dD.dK.eA(Shipment.SiteName).GetAccount(Shipment.ShipmentInfo.SiteAccount); }
        }

        /// <summary>
        /// The shipping service the shipment asks for (its requested site service).
        /// </summary>
        protected at.ShippingService ShippingService
        {
            get
            {
                var service = (WeltaZo.Integration.DataObjects.Shipping.SiteService)Shipment.ShipmentInfo.RequestedService.Item;
                return new at.ShippingService(Shipment.SiteName, service.CarrierAbbreviation, service.SiteServiceCode);
            }
        }

        /// <summary>
        /// The carrier properties of the shipment's account, or null when it has none of that kind.
        /// </summary>
        protected T GetVendorProperties<T>() where T : class
        {
            Account account = VendorProperties;
            if (account == null || account.AccountProperties == null) return null;
            return account.AccountProperties.Item as T;
        }

        /// <summary>
        /// The check digit of the number by the calculator of the option; an option without a
        /// calculator (None) gives no digit.
        /// </summary>
        protected string CalculateCheckDigit(string number, ProNumerCheckDigitOption option)
        {
            foreach (Type type in typeof(ShipmentPackageBase).Assembly.GetTypes())
            {
                if (type.IsAbstract || !typeof(ICheckDigitCalculator).IsAssignableFrom(type)) continue;
                var attribute = (CheckDigitAttribute)Attribute.GetCustomAttribute(type, typeof(CheckDigitAttribute));
                if (attribute != null && attribute.Option == option)
                    return ((ICheckDigitCalculator)Activator.CreateInstance(type)).Calculate(number);
            }
            return string.Empty;
        }

        /// <summary>
        /// The number the carrier gives the package.
        /// </summary>
        public abstract string BuildProNumber();
    }
}
