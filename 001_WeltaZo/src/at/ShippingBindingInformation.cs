/*
 * Wraps an integration shipment and supplies overridable defaults drawn from it: a ZipCodeInfo for
 * the ship-to postal code, a ship date, and a manifest type.
 */
using System;
using WeltaZo.Integration.DataObjects.Shipping;
using WeltaZo.Integration.Resources;
using WeltaZo.Integration.Exceptions;
using WeltaZo.Integration.DataObjects.Rating;

namespace at
{
   internal class ShippingBindingInformation
   {
      private readonly WeltaZo.Integration.DataObjects.Shipping.Shipment shipment;

      public ShippingBindingInformation(WeltaZo.Integration.DataObjects.Shipping.Shipment shipment)
      {
         this.shipment = shipment;
      }

      public WeltaZo.Integration.DataObjects.Shipping.Shipment Shipment
      {
         get { return this.shipment; }
      }

      public virtual ZipCodeInfo GetZip5WithFiller()
      {
         // Wraps the raw postal code; ZipCodeInfo handles checking and formatting, so nothing is
         // changed here.
         return new ZipCodeInfo(this.Shipment.ShipToAddress.PostalCode);
      }

      protected virtual DateTime GetDefaultShipDate()
      {
         // With no packages the default is today; otherwise it is the first package's ship date
         // with the time dropped.
         if (this.Shipment.Packages == null || this.Shipment.Packages.Length == 0) return DateTime.Today;
         return this.Shipment.Packages[0].ShipDateTime != null ? this.Shipment.Packages[0].ShipDateTime.Date : DateTime.Today;
      }

      public virtual string GetDefaultManifestType()
      {
         // The base has no manifest type and returns an empty string; subclasses override it.
         return string.Empty;
      }
   }
}
