/*
 * Static entry point for reading shipments and close-related shipment lists. Every single-shipment
 * overload narrows to one identifier-based read from the shipment cache provider. The close
 * queries pass straight through to the closure and summary data layers. By default a lookup must
 * find a shipment and throws ShipmentNotFound otherwise. Passing mustExist as false returns the
 * provider's result unchecked.
 */
using System.Collections.Generic;
using System.Linq;
using WeltaZo.Core;
using WeltaZo.Integration.DataObjects.Shipping;
using WeltaZo.Integration.Resources;
using WeltaZo.Integration.Exceptions;
using Integration = WeltaZo.Integration;
using App.Shipping.Support;

namespace at
{
   internal sealed class ShipmentService
   {
      /// <summary>
      /// Private constructor, so the class is only used through its static members.
      /// </summary>
      private ShipmentService() { }

      public static WeltaZo.Core.Shipment GetShipment(string siteName, string orderNumber, string shipmentNumber)
      {
         // Each missing or empty part throws a Required exception naming that field, checked in
         // the order site, order, shipment.
         if (string.IsNullOrEmpty(siteName)) throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.Parameters.Required, "SiteName");
         if (string.IsNullOrEmpty(orderNumber)) throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.Parameters.Required, "OrderNumber");
         if (string.IsNullOrEmpty(shipmentNumber)) throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.Parameters.Required, "ShipmentNumber");

         return GetShipment(new ShipmentIdentifier() { SiteName = siteName, OrderNumber = orderNumber, ShipmentNumber = shipmentNumber });
      }

      public static WeltaZo.Core.Shipment GetShipment(ShipmentIdentifier identifier)
      {
         return GetShipment(identifier, true);
      }

      public static WeltaZo.Core.Shipment GetShipment(ShipmentIdentifier identifier, bool mustExist)
      {
         var shipment = WeltaZo.DataAccess.ShipmentCacheProvider.GetShipment(identifier);
         // With mustExist false there is no null check, so callers must handle a missing shipment
         // themselves.
         if (!mustExist) return shipment;

         if (shipment == null)
            throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.Shipping.ShipmentNotFound, identifier.OrderNumber, identifier.ShipmentNumber);

         return shipment;
      }

      public static WeltaZo.Core.Shipment GetShipment(PackageIdentifier identifier)
      {
         return GetShipment(identifier, true);
      }

      public static WeltaZo.Core.Shipment GetShipment(PackageIdentifier identifier, bool mustExist)
      {
         // Only the site, order and shipment numbers are copied, so any package-specific part of
         // the identifier plays no role in the lookup.
         return GetShipment(new ShipmentIdentifier() { SiteName = identifier.SiteName, OrderNumber = identifier.OrderNumber, ShipmentNumber = identifier.ShipmentNumber }, mustExist);
      }

      public static List<WeltaZo.Integration.DataObjects.Shipping.Shipment> GetOpenShipments(string siteName, string closeNumber)
      {
         // ToList turns the closure query into a list the caller can index and count.
         return WeltaZo.Integration.Tms.Features.Close.ShipmentClosure.BySiteAccountNumberClose(siteName, closeNumber).ToList();
      }

      public static ShipmentSummaryResult GetShipments(string siteName, string closeNumber, int startPage, int maxRows, string carrierAbbreviation)
      {
         // Paging values and the carrier filter are passed through unchanged; the summary layer
         // applies them.
         return CarrierData.ShipmentSummaryData.GetShipmentSummariesByClose(siteName, closeNumber, startPage, maxRows, carrierAbbreviation);
      }

      public static ShipmentSummaryResult GetCloseShipment(string siteName, int year, int dayOfYear, int startPage, int maxRows, string carrierAbbreviation)
      {
         // Selects a shipping day by year and day of year, e.g. year 2024 with dayOfYear 32 names
         // the first of February.
         return CarrierData.ShipmentSummaryData.GetShipmentSummariesByShippingDay(siteName, year, dayOfYear, startPage, maxRows, carrierAbbreviation);
      }
   }
}
