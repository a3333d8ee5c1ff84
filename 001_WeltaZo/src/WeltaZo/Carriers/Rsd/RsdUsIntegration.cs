/*
 * Sends a shipment to the RSD carrier API and writes the carrier's answer back onto the shipment.
 * The constructor resolves the site, service, account and RSD account properties, then fixes a
 * base PickupDate. DoShipping builds a ShipmentRequest from shipment, site and special-service
 * data, sends it through ShippingGateway, and copies tracking number, price, zone and route onto
 * the shipment results and the first shippable package. The request times are worked out in a
 * chain: pickup first, then delivery start from pickup, then delivery end from start and the
 * in-hand date. Each step prefers an explicit "Shipment Request" special service, then a
 * time-window special service, then the account defaults. If any step fails, the shipment is
 * deleted before the exception is rethrown.
 */
namespace WeltaZo.Carriers.Rsd
{
  using System;
  using System.Collections.Generic;
  using System.Configuration;
  using System.Diagnostics.CodeAnalysis;
  using System.Globalization;
  using System.Linq;
  using System.Xml;
  using Communications;
  using Pelreto;
  using Pelreto.Validation;
  using WeltaZo.Carriers.Rsd.Api;
  using WeltaZo.Core;
  using WeltaZo.Integration.DataObjects.Management;
  using WeltaZo.Integration.DataObjects.Shipping;
  using Pelreto.Collections;

  /// <summary>
  /// The suppression covers the protected and public fields below, which break the private-fields
  /// rule.
  /// </summary>
  [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "Reviewed. Suppression is OK here.")]
  internal class RsdUsIntegration : IntegrationIntercept
  {
    /// <summary>Reference to WeltaZo Site</summary>
    protected Site SiteHandle;

    /// <summary>Reference to WeltaZo Account</summary>
    protected Account AccountHandle;

    /// <summary>Reference to WeltaZo Service</summary>
    protected ServiceHandle ServiceHandle;

    /// <summary>Reference to RsdAccountProperties</summary>
    public readonly RsdAccountProperties RsdAccountProperties;

    /// <summary>Reference to SiteService</summary>
    protected SiteService SiteService;

    /// <summary>The computed pickup date</summary>
    protected DateTime PickupDate;

    /// <summary>The special service data gateway</summary>
    protected SpecialServiceDataGateway SpecialServices;

    /// <summary>
    /// The order of these steps matters. SiteHandle is needed to find ServiceHandle, and its
    /// manifest is needed to find AccountHandle. SpecialServices must exist before GetShipmentDate
    /// runs, because that method reads the "Pickup Ready By Time" special service. The requested
    /// service item and the account properties item are expected to be a SiteService and an
    /// RsdAccountProperties.
    /// </summary>
    public RsdUsIntegration(Shipment shipment)
      : base(shipment)
    {
      SiteHandle = Site.GetSiteHandle(shipment.SiteName);
      SiteService = shipment.ShipmentInfo.RequestedService.Item as SiteService;
      ServiceHandle = ServiceHandle.GetServiceHandle(SiteHandle.SiteManifest, SiteService.SiteServiceCode);
      AccountHandle = SiteHandle.GetAccountHandle(
        ServiceHandle.ServiceManifest,
        shipment.ShipmentInfo.SiteAccount.SiteAccountName,
        shipment.ShipmentInfo.SiteAccount.SiteAccountNumber);
      RsdAccountProperties = AccountHandle.AccountProperties.Item as RsdAccountProperties;
      SpecialServices = new SpecialServiceDataGateway(shipment.ShipmentInfo);
      // This value is computed once per instance. GetPickupDate compares it with the account's
      // pickup window and adds the ready buffer to it.
      PickupDate = GetShipmentDate();
    }

    /// <summary>Perform RSD based shipping</summary>
    /// <param name="shipmentResults">Shipment results to be applied back to the shipment</param>
    /// <param name="behavor">Behavior from the shipment</param>
    protected override void DoShipping(ShipmentResults shipmentResults, ShipShipmentBehavior behavor)
    {
      // Any exception from building, sending or applying the request reaches the catch block,
      // which removes the shipment.
      try
      {
        // The account's transaction mode is passed to the gateway that sends the request.
        var sender = new ShippingGateway(RsdAccountProperties.TransactionMode);
        var request = CreateShippingRequest();
        var result = sender.GenerateShipment(request);

        // The computed pickup and delivery times are stored only when the shipment carries no
        // "Shipment Request" special service. Times that were supplied explicitly are left as they
        // are.
        if (!SpecialServices.HasSpecialService("Shipment Request"))
        {
          UpdateShipmentRequestSpecialService(request.PickupAfter, request.DeliverBetween.Start, request.DeliverBetween.End);
        }

        // The location text uses current-culture number formatting. For example, distance 3.2,
        // latitude 40.1 and longitude -74.5 give "DIST=3.2 LAT=40.1 LONG=-74.5".
        var locationData = string.Format("DIST={0} LAT={1} LONG={2}", result.EstimatedDistance, result.DeliveryLocation.Address.Latitude, result.DeliveryLocation.Address.Longitude);
        UpdateShipmentResultSpecialService(result.Id, locationData, result.CreatedAt);

        shipmentResults.SpecialProcessingResults.RouteCode = result.Ns;
        shipmentResults.SpecialProcessingResults.MasterTrackingNumber = result.TrackingNumber;
        // The zone comes from the estimated distance, using the configured bin size in
        // GetShippingZone.
        shipmentResults.SpecialProcessingResults.Zone = GetShippingZone(result.EstimatedDistance);
        // The published and negotiated totals both get the single price returned by RSD.
        shipmentResults.SpecialProcessingResults.TotalShipPubRate = Convert.ToDecimal(result.Price);
        shipmentResults.SpecialProcessingResults.TotalShipNegRate = Convert.ToDecimal(result.Price);

        // The result goes onto the first package whose status is Shippable or
        // ShippableUsingRequestedService. This is the same filter CreateShippingRequest uses, and
        // First throws InvalidOperationException when no package matches.
        var package = ShipmentGateway.ShipmentInfo.Packages.First(x => x.Status == PackageStatus.Shippable || x.Status == PackageStatus.ShippableUsingRequestedService);
        package.ShipResult.TrackingNumber = result.TrackingNumber;
        package.ShipResult.ShipPubRate = Convert.ToDecimal(result.Price);
        package.ShipResult.ShipNegRate = Convert.ToDecimal(result.Price);

        // A single-label shipment is marked NonEDocumentResult with its package id and gets a
        // custom carrier label. HandleConsolidationResult then treats that pair as an invalid
        // consolidated rate.
        if (ShipmentGateway.ShipmentInfo.PackageCountForLabels == 1)
        {
          shipmentResults.NonEDocumentResult = true;
          shipmentResults.PackageId = package.InternalIdentifier;
          CustomCarrierLabelGateway.Instance.CreateCustomCarrierLabelSpecialService(package.InternalIdentifier, result.TrackingNumber);
        }
      }
      catch (Exception ex)
      {
        // The shipment is deleted before the exception is rethrown, so a failed RSD call leaves no
        // shipment behind.
        RemoveShipment();
        throw ex;
      }
    }

    /// <summary>
    /// Updates the custom 'Shipment Request' <see cref="SpecialService"/> for the <see cref="Shipment"/> 
    /// with tracking information that was generated from the API
    /// </summary>
    /// <param name="pickup">The UTC time to pickup</param>
    /// <param name="deliverBetweenStart">The UTC time to deliver between</param>
    /// <param name="deliverBetweenEnd">The UTC time to deliver between</param>
    protected void UpdateShipmentRequestSpecialService(string pickup, string deliverBetweenStart, string deliverBetweenEnd)
    {
      // The "Shipment Request" special service is looked up for this site, service manifest and
      // service code. Only its first option is filled in, and the service is attached to the
      // shipment only if it and an option exist. Parameters are matched by name without regard to
      // case, and First throws if Value1, Value2 or Value3 is absent.
      var service = new ServiceSpecialServiceLookup(ShipmentGateway.ShipmentInfo.ShipmentIdentifier.SiteName, ServiceHandle.ServiceManifest, SiteService.SiteServiceCode).GetSpecialService("Shipment Request");

      if (service != null && service.SpecialServiceOptions != null)
      {
        var option = service.SpecialServiceOptions.FirstOrDefault();
        if (option != null)
        {
          var param1 = option.SpecialServiceParameters.First(x => string.Compare(x.Name, "Value1", true) == 0);
          if (param1 != null)
          {
            param1.Value = pickup;
          }

          var param2 = option.SpecialServiceParameters.First(x => string.Compare(x.Name, "Value2", true) == 0);
          if (param2 != null)
          {
            param2.Value = deliverBetweenStart;
          }

          var param3 = option.SpecialServiceParameters.First(x => string.Compare(x.Name, "Value3", true) == 0);
          if (param3 != null)
          {
            param3.Value = deliverBetweenEnd;
          }

          // The pickup and delivery window values take effect only once the service is moved onto
          // the shipment.
          ShipmentGateway.MoveSpecialServiceToShipment(service);
        }
      }
    }

    /// <summary>
    /// Updates the custom 'Shipment Results' <see cref="SpecialService"/> for the <see cref="Shipment"/> 
    /// with tracking information that was generated from the API
    /// </summary>
    /// <param name="id">The shipment id</param>
    /// <param name="locationData">The distance and lat/long location of the delivery</param>
    /// <param name="created">The date the request was created</param>
    protected void UpdateShipmentResultSpecialService(int id, string locationData, string created)
    {
      // This works like UpdateShipmentRequestSpecialService but fills "Shipment Result". Value1 is
      // the RSD id, Value2 is the DIST/LAT/LONG text and Value3 is the creation time string
      // returned by the API.
      var service = new ServiceSpecialServiceLookup(ShipmentGateway.ShipmentInfo.ShipmentIdentifier.SiteName, ServiceHandle.ServiceManifest, SiteService.SiteServiceCode).GetSpecialService("Shipment Result");

      if (service != null && service.SpecialServiceOptions != null)
      {
        var option = service.SpecialServiceOptions.FirstOrDefault();
        if (option != null)
        {
          var param1 = option.SpecialServiceParameters.First(x => string.Compare(x.Name, "Value1", true) == 0);
          if (param1 != null)
          {
            param1.Value = id.ToString();
          }

          var param2 = option.SpecialServiceParameters.First(x => string.Compare(x.Name, "Value2", true) == 0);
          if (param2 != null)
          {
            param2.Value = locationData.ToString();
          }

          var param3 = option.SpecialServiceParameters.First(x => string.Compare(x.Name, "Value3", true) == 0);
          if (param3 != null)
          {
            param3.Value = created;
          }

          ShipmentGateway.MoveSpecialServiceToShipment(service);
        }
      }
    }

    /// <summary>Handle consolidation result</summary>
    /// <param name="shipmentResults">The actual rating values for the package</param>
    /// <param name="consolidationResult">The values to place in the final consolized result</param>
    protected override void HandleConsolidationResult(ShipmentResults shipmentResults, ConsolidationResult consolidationResult)
    {
      // DoShipping sets these two values only for single-label shipments. Such a result is
      // excluded from the consolidated rate, and all other results pass their totals through per
      // piece.
      if (shipmentResults.NonEDocumentResult && shipmentResults.PackageId > 0)
      {
        consolidationResult.ValidRate = false;
      }
      else
      {
        consolidationResult.ValidRate = true;
        consolidationResult.ConsolidatedUsingRateType = true;
        // Both the master tracking number and the totals are read from SpecialProcessingResults,
        // which DoShipping fills in.
        consolidationResult.ConsolidatedRateType = shipmentResults.SpecialProcessingResults.ShippingService;
        consolidationResult.ConsolidatedMasterTrackingNumber = shipmentResults.SpecialProcessingResults.MasterTrackingNumber;
        consolidationResult.ConsolidatedUsingTrackingResult = true;
        consolidationResult.UsingTotalPubRates = true;
  
        consolidationResult.TotalPubRate = shipmentResults.SpecialProcessingResults.TotalShipPubRate;
        consolidationResult.TotalNRate = shipmentResults.SpecialProcessingResults.TotalShipNegRate;
        consolidationResult.RateType = ConsolidationResult.ConsolidateRateType.PerPiece;
      }
    }

    /// <summary>Create the request for RSD</summary>
    /// <returns>ShipmentRequest request for RSD</returns>
    protected virtual ShipmentRequest CreateShippingRequest()
    {
      // The order is required: the delivery start is derived from the pickup time, and the
      // delivery end from the start and the in-hand date.
      var pickupAfter = GetPickupDate();
      var deliverBetweenStart = GetDeliverBetweenStart(pickupAfter);
      var inHandDate = GetShipmentInhandDate();

      // RSD requires DeliverBetween.End to be at least 2 hours after the start
      var deliverBetweenEnd = GetDeliverBetweenEnd(deliverBetweenStart, inHandDate);

      // This package is passed to the mask routine that builds the alternate identifiers.
      var package = ShipmentGateway.ShipmentInfo.Packages.First(x => x.Status == PackageStatus.Shippable || x.Status == PackageStatus.ShippableUsingRequestedService);

      // ReferenceId example: order "A100" and shipment "2" give "A100-2" when
      // IncludeShipmentNumberInID is true, and "A100" when it is false or null.
      var request = new ShipmentRequest
      {
        AlternateId1 = CarrierCommonTasks.Mask(ShipmentGateway.ShipmentInfo, package, RsdAccountProperties.AlternateIdentifier1),
        AlternateId2 = CarrierCommonTasks.Mask(ShipmentGateway.ShipmentInfo, package, RsdAccountProperties.AlternateIdentifier2),
        Description = GetShipmentDescription(),
        Options = new Options
        {
          SignatureRequired = GetDirectSignatureRequired() || GetAdultSignatureRequired(),
          Over21Required = GetAdultSignatureRequired(),
          NotificationsEnabled = GetSetNotificationsEnabled()
        },
        ReferenceId = (RsdAccountProperties.IncludeShipmentNumberInID ?? false) ? ShipmentGateway.OrderNumber + "-" + ShipmentGateway.ShipmentNumber : ShipmentGateway.OrderNumber
      };

      // XmlConvert in Utc mode turns Local-kind times into UTC strings with a trailing Z.
      request.DeliverBetween = new DeliverBetween
      {
        Start = XmlConvert.ToString(deliverBetweenStart, XmlDateTimeSerializationMode.Utc),
        End = XmlConvert.ToString(deliverBetweenEnd, XmlDateTimeSerializationMode.Utc)
      };
      // The delivery address and contact come from the shipment's ship-to address. The postal code
      // is dashed and the phone number is reduced to its numeric form.
      request.DeliveryLocation = new DeliveryLocation
      {
        Address = new Address
        {
          City = ShipmentGateway.ShipmentInfo.ShipToAddress.City,
          Name = ShipmentGateway.ShipmentInfo.ShipToAddress.CompanyName,
          State = ShipmentGateway.ShipmentInfo.ShipToAddress.State,
          Street1 = ShipmentGateway.ShipmentInfo.ShipToAddress.AddressLine1,
          Street2 = ShipmentGateway.ShipmentInfo.ShipToAddress.AddressLine2,
          Zip = new PostalCode(ShipmentGateway.ShipmentInfo.ShipToAddress.PostalCode).WithDash
        },
        Contact = new Contact
        {
          Name = ShipmentGateway.ShipmentInfo.ShipToAddress.ContactName,
          Phone = PhoneNumber.NormalizePhoneNumber(ShipmentGateway.ShipmentInfo.ShipToAddress.PhoneNumber).AsNumerical
        },
        Notes = GetDeliveryInstructions()
      };
      // The pickup time is serialized the same way as the delivery window.
      request.PickupAfter = XmlConvert.ToString(pickupAfter, XmlDateTimeSerializationMode.Utc);
      // The pickup address comes from the site record. The store number, contact and notes come
      // from special services, falling back to account and site values.
      request.PickupLocation = new PickupLocation
      {
        Address = new Address
        {
          City = SiteHandle.Site.City,
          Name = SiteHandle.Site.CompanyName,
          State = SiteHandle.Site.State,
          StoreNumber = GetStoreNumber(),
          Street1 = SiteHandle.Site.AddressLine1,
          Street2 = SiteHandle.Site.AddressLine2,
          Zip = new PostalCode(SiteHandle.Site.PostalCode).WithDash
        },
        Contact = new Contact
        {
          Name = GetPickupContactName(),
          Phone = PhoneNumber.NormalizePhoneNumber(GetPickupContactPhone()).AsNumerical
        },
        Notes = GetPickupInstructions()
      };

      // One Item is built per shippable package. Its description, quantity and value come from
      // that package's own "Product Detail" special service.
      var itemsList = new List<Item>();
      foreach (var pkg in ShipmentGateway.ShipmentInfo.Packages.Where(x => x.Status == PackageStatus.Shippable || x.Status == PackageStatus.ShippableUsingRequestedService))
      {
        var ssDg = new SpecialServiceDataGateway(pkg);
        var productDetail = ssDg.GetSpecialService("Product Detail");

        var item = new Item
        {
          Description = GetPackageDescription(productDetail),
          Height = pkg.Height,
          Length = pkg.Length,
          Quantity = GetUnitCount(productDetail),
          Value = GetValueCount(productDetail),
          Weight = Convert.ToDouble(pkg.ActualWeight),
          Width = pkg.Width
        };
        itemsList.Add(item);
      }

      request.Items = itemsList.ToArray();

      return request;
    }

    /// <summary>
    /// Gets the in-hand date of the shipment
    /// </summary>
    /// <returns>In-hand date</returns>
    protected DateTime? GetShipmentInhandDate()
    {
      // Only the date part is returned, at midnight. GetDeliverBetweenEnd adds the account's
      // latest delivery time to it.
      if (ShipmentGateway.ShipmentInfo.InhandDate != null)
      {
        return ShipmentGateway.ShipmentInfo.InhandDate.Date;
      }

      return null;
    }

    /// <summary>
    /// Gets the unit count from special service
    /// </summary>
    /// <returns>Unit count</returns>
    protected int GetUnitCount(SpecialServiceItem productDetail)
    {
      // The quantity falls back to 1 unless StringParameter3 converts to a positive integer. For
      // example, "4" gives 4 and "0" gives 1.
      if (productDetail != null && productDetail.StringParameter3.ConvertToInteger() > 0)
      {
        return productDetail.StringParameter3.ConvertToInteger();
      }

      return 1;
    }

    /// <summary>
    /// Gets the cost count
    /// </summary>
    /// <returns>Cost count</returns>
    protected double GetValueCount(SpecialServiceItem productDetail)
    {
      if (productDetail != null)
      {
        // StringParameter2 is converted with a default of 1, and a positive result is returned as
        // a double. For example, "12.50" gives 12.5, and zero or a negative value gives 1.
        var weight = productDetail.StringParameter2.ConvertToDecimal(1M);
        if (weight > 0)
        {
          return Convert.ToDouble(weight);
        }
      }

      return 1;
    }

    /// <summary>
    /// Gets the description for the package
    /// </summary>
    /// <param name="productDetail">The <see cref="SpecialServiceItem"/> holding the description</param>
    /// <returns>Item description</returns>
    protected string GetPackageDescription(SpecialServiceItem productDetail)
    {
      if (productDetail != null)
      {
        // A null StringParameter1 or a missing product detail gives "Package". An empty string is
        // passed through unchanged.
        return productDetail.StringParameter1 ?? "Package";
      }

      return "Package";
    }

    /// <summary>
    /// Gets the DeliverBetween.Start time
    /// </summary>
    /// <param name="pickup">desired pickup time in local time</param>
    /// <returns>DeliverBetween.Start time</returns>
    protected DateTime GetDeliverBetweenStart(DateTime pickup)
    {
      // The site's time zone provides the base UTC offset used by the window branches below. That
      // offset does not account for daylight saving.
      var destTimeZone = TimeZoneInfo.FindSystemTimeZoneById(SiteHandle.TimeZoneKeyName);

      // Check for a specific 'ready time'
      var special = SpecialServices.GetSpecialService("Shipment Request");
      DateTime commitTime;
      // A parsable StringParameter2 on "Shipment Request" wins and is returned exactly as parsed.
      if (special != null && DateTime.TryParse(special.StringParameter2, out commitTime))
      {
        return commitTime;
      }

      // Check for a time window
      var deliveryTimeWindow = SpecialServices.GetSpecialService("Delivery Time Window");
      if (deliveryTimeWindow != null)
      {
        // IntegerParameter1 counts half-hour steps from midnight. For example, 17 gives 8:30.
        var start = new TimeSpan(0, 30 * Convert.ToInt32(deliveryTimeWindow.IntegerParameter1), 0);
        if (!string.IsNullOrEmpty(deliveryTimeWindow.StringParameter2))
        {
          // The date comes from StringParameter2, resolved against the pickup date. The time is
          // the half-hour slot at the site's base offset, and the result is converted to
          // machine-local time. For example, 8:30 at -05:00 is 13:30 UTC.
          var datetime = deliveryTimeWindow.StringParameter2.ToDateTime(pickup.Date);
          DateTimeOffset tmp1 = new DateTimeOffset(datetime.Year, datetime.Month, datetime.Day, start.Hours, start.Minutes, start.Seconds, destTimeZone.BaseUtcOffset);
          return tmp1.LocalDateTime;
        }
        else
        {
          // With no date string, the slot time is placed on the pickup's own date.
          var datetime = pickup;
          DateTimeOffset tmp1 = new DateTimeOffset(datetime.Year, datetime.Month, datetime.Day, start.Hours, start.Minutes, start.Seconds, destTimeZone.BaseUtcOffset);
          return tmp1.LocalDateTime;
        }
      }

      // The account window defaults to 6:00 to 22:00 on the pickup date when a property is empty
      // or not in H:mm form.
      var deliveryEarliest = pickup.Date + GetTimeSpan(RsdAccountProperties.DeliverBetweenEarliest, "6:00");
      var deliveryLatest = pickup.Date + GetTimeSpan(RsdAccountProperties.DeliverBetweenLatest, "22:00");

      // A pickup before the window opens moves the start to the opening time that day. For
      // example, pickup 05:00 gives 06:00 site time.
      if (pickup < deliveryEarliest)
      {
        DateTimeOffset tmp1 = new DateTimeOffset(deliveryEarliest.Year, deliveryEarliest.Month, deliveryEarliest.Day, deliveryEarliest.TimeOfDay.Hours, deliveryEarliest.TimeOfDay.Minutes, deliveryEarliest.TimeOfDay.Seconds, destTimeZone.BaseUtcOffset);
        return tmp1.LocalDateTime;
      }

      // A pickup after the window closes moves the start to the opening time of the next day. For
      // example, pickup 23:00 gives 06:00 the next day.
      if (pickup > deliveryLatest)
      {
        // instead of going in the past, go to the next day for both
        deliveryEarliest = deliveryEarliest.AddDays(1);
        DateTimeOffset tmp2 = new DateTimeOffset(deliveryEarliest.Year, deliveryEarliest.Month, deliveryEarliest.Day, deliveryEarliest.TimeOfDay.Hours, deliveryEarliest.TimeOfDay.Minutes, deliveryEarliest.TimeOfDay.Seconds, destTimeZone.BaseUtcOffset);
        return tmp2.LocalDateTime;
      }

      // Inside the window the pickup time itself is used, marked Local, with milliseconds dropped.
      return new DateTime(pickup.Year, pickup.Month, pickup.Day, pickup.TimeOfDay.Hours, pickup.TimeOfDay.Minutes, pickup.TimeOfDay.Seconds, DateTimeKind.Local);
    }

    /// <summary>
    /// Gets the DeliverBetween.End time
    /// </summary>
    /// <param name="deliverBetweenStart">The starting time in UTC</param>
    /// <param name="inhandDate">The in-hand date of the shipment</param>
    /// <returns>DeliverBetween.End time</returns>
    protected DateTime GetDeliverBetweenEnd(DateTime deliverBetweenStart, DateTime? inhandDate)
    {
      // Check for a specific 'ready time'
      var special = SpecialServices.GetSpecialService("Shipment Request");
      DateTime commitTime;
      // A parsable StringParameter3 on "Shipment Request" is returned as the end time unchanged.
      if (special != null && DateTime.TryParse(special.StringParameter3, out commitTime))
      {
        return commitTime;
      }

      // Check for a time window
      var deliveryTimeWindow = SpecialServices.GetSpecialService("Delivery Time Window");
      if (deliveryTimeWindow != null)
      {
        // StringParameter1 gives the window length in hours when it is above 2. For example, "4"
        // gives start plus 4 hours, and any value of 2 or less gives start plus 2 hours.
        if (deliveryTimeWindow.StringParameter1.ConvertToInteger() > 2)
        {
          return deliverBetweenStart.AddHours(deliveryTimeWindow.StringParameter1.ConvertToInteger());
        }
        else
        {
          return deliverBetweenStart.AddHours(2);
        }
      }

      // Without an in-hand date, the end is the account's latest time on the start's date. That
      // time is read as site time and converted to the machine's zone; for example, start 10:00
      // gives 22:00 site time that day.
      if (inhandDate == null)
      {
        var deliveryLatest = deliverBetweenStart.Date + GetTimeSpan(RsdAccountProperties.DeliverBetweenLatest, "22:00");
        return TimeZoneInfo.ConvertTimeBySystemTimeZoneId(new DateTime(deliveryLatest.Year, deliveryLatest.Month, deliveryLatest.Day, deliveryLatest.TimeOfDay.Hours, deliveryLatest.TimeOfDay.Minutes, deliveryLatest.TimeOfDay.Seconds, DateTimeKind.Unspecified), SiteHandle.TimeZoneKeyName, TimeZoneInfo.Local.Id);
      }

      // RSD wants us to block off from the pickup end at the lastest to the deliver by date
      var deliveryWindowLatest = inhandDate.Value + GetTimeSpan(RsdAccountProperties.DeliverBetweenLatest, "22:00");
      // When the start already falls after the in-hand deadline, the end falls back to the latest
      // time on the start's own day.
      if (deliverBetweenStart > deliveryWindowLatest)
      {
        var deliveryLatestCalc = deliverBetweenStart.Date + GetTimeSpan(RsdAccountProperties.DeliverBetweenLatest, "22:00");

        // RSD Requires at least two hours between start and end - nudge their End time as necessary
        if ((deliveryLatestCalc - deliverBetweenStart).TotalHours < 2)
        {
          deliveryLatestCalc = deliverBetweenStart.AddHours(2);
        }

        return TimeZoneInfo.ConvertTimeBySystemTimeZoneId(new DateTime(deliveryLatestCalc.Year, deliveryLatestCalc.Month, deliveryLatestCalc.Day, deliveryLatestCalc.TimeOfDay.Hours, deliveryLatestCalc.TimeOfDay.Minutes, deliveryLatestCalc.TimeOfDay.Seconds, DateTimeKind.Unspecified), SiteHandle.TimeZoneKeyName, TimeZoneInfo.Local.Id);
      }

      // The in-hand deadline is read as site time and converted to the machine's zone.
      return TimeZoneInfo.ConvertTimeBySystemTimeZoneId(new DateTime(deliveryWindowLatest.Year, deliveryWindowLatest.Month, deliveryWindowLatest.Day, deliveryWindowLatest.TimeOfDay.Hours, deliveryWindowLatest.TimeOfDay.Minutes, deliveryWindowLatest.TimeOfDay.Seconds, DateTimeKind.Unspecified), SiteHandle.TimeZoneKeyName, TimeZoneInfo.Local.Id);
    }

    /// <summary>
    /// Gets the pickup time
    /// </summary>
    /// <returns>Pickup time in UTC</returns>
    protected DateTime GetPickupDate()
    {
      // Precedence is an explicit "Shipment Request" StringParameter1, then "Pickup Ready By
      // Time", then the account pickup window around PickupDate.
      var destTimeZone = TimeZoneInfo.FindSystemTimeZoneById(SiteHandle.TimeZoneKeyName);

      // Check for a specific 'ready time'
      var special = SpecialServices.GetSpecialService("Shipment Request");
      DateTime commitTime;
      if (special != null && DateTime.TryParse(special.StringParameter1, out commitTime))
      {
        return commitTime;
      }

      // Check for a time window
      var pickupReadyBy = SpecialServices.GetSpecialService("Pickup Ready By Time");
      if (pickupReadyBy != null)
      {
        // Same half-hour encoding as the delivery window. The date comes from StringParameter2,
        // resolved against the date part of PickupDate.
        var start = new TimeSpan(0, 30 * Convert.ToInt32(pickupReadyBy.IntegerParameter1), 0);
        var datetime = pickupReadyBy.StringParameter2.ToDateTime(PickupDate.Date);

        DateTimeOffset tmp2 = new DateTimeOffset(datetime.Year, datetime.Month, datetime.Day, start.Hours, start.Minutes, start.Seconds, destTimeZone.BaseUtcOffset);
        return tmp2.LocalDateTime;
      }

      // The window is anchored to the machine's current date, not to PickupDate. The defaults are
      // 6:00 and 20:00.
      var pickupReadyEarliest = DateTime.Today + GetTimeSpan(RsdAccountProperties.PickupReadyEarliest, "6:00");
      var pickupReadyLatest = DateTime.Today + GetTimeSpan(RsdAccountProperties.PickupReadyLatest, "20:00");

      // PickupDate usually comes from a package ship date at midnight, so a ship date of today
      // takes this branch and gives the opening time in site time. For example, 00:00 is earlier
      // than 06:00, so the pickup becomes 06:00 site time.
      if (PickupDate < pickupReadyEarliest)
      {
        return TimeZoneInfo.ConvertTimeBySystemTimeZoneId(new DateTime(pickupReadyEarliest.Year, pickupReadyEarliest.Month, pickupReadyEarliest.Day, pickupReadyEarliest.TimeOfDay.Hours, pickupReadyEarliest.TimeOfDay.Minutes, pickupReadyEarliest.TimeOfDay.Seconds, DateTimeKind.Unspecified), destTimeZone.Id, TimeZoneInfo.Local.Id);
      }
      else if (PickupDate > pickupReadyLatest)
      {
        // instead of going in the past, go to the next day for both
        pickupReadyEarliest = pickupReadyEarliest.AddDays(1);
        return TimeZoneInfo.ConvertTimeBySystemTimeZoneId(new DateTime(pickupReadyEarliest.Year, pickupReadyEarliest.Month, pickupReadyEarliest.Day, pickupReadyEarliest.TimeOfDay.Hours, pickupReadyEarliest.TimeOfDay.Minutes, pickupReadyEarliest.TimeOfDay.Seconds, DateTimeKind.Unspecified), destTimeZone.Id, TimeZoneInfo.Local.Id);
      }

      // Otherwise the buffer is added. For example, 14:00:00 with the default 90 seconds gives
      // 14:01:30, marked Local.
      var add = PickupDate.AddSeconds(PickupOffsetInSeconds);

      return new DateTime(add.Year, add.Month, add.Day, add.TimeOfDay.Hours, add.TimeOfDay.Minutes, add.TimeOfDay.Seconds, DateTimeKind.Local);
    }

    /// <summary>
    /// Converts the string based time span to a time span 
    /// </summary>
    /// <param name="propertyValue">The value to convert to time span</param>
    /// <param name="defaultTod">The default time of day if the conversion fails</param>
    /// <returns>The time span</returns>
    protected TimeSpan GetTimeSpan(string propertyValue, string defaultTod)
    {
      // Only hour-and-minute forms such as "07:30" or "7:30" are accepted, parsed with the
      // invariant culture. Anything else, such as "24:00" or "7pm", falls back to the default.
      var accepted = new[] { "HH:mm", "H:mm" };
      DateTime result;

      if (!string.IsNullOrEmpty(propertyValue) && DateTime.TryParseExact(propertyValue, accepted, CultureInfo.InvariantCulture, DateTimeStyles.None, out result))
      {
        return result.TimeOfDay;
      }

      // The default string must itself match one of the formats, or ParseExact throws
      // FormatException.
      return DateTime.ParseExact(defaultTod, accepted, CultureInfo.InvariantCulture, DateTimeStyles.None).TimeOfDay;
    }

    /// <summary>
    /// Gets the pickup instructions
    /// </summary>
    /// <returns>Pickup instructions</returns>
    protected string GetPickupInstructions()
    {
      var instructions = SpecialServices.GetSpecialService("Pickup Instructions");
      if (instructions != null)
      {
        // StringParameter3 holds the note text. Without the special service the notes are null.
        return instructions.StringParameter3;
      }

      return null;
    }

    /// <summary>
    /// Gets the delivery instructions
    /// </summary>
    /// <returns>Delivery instructions</returns>
    protected string GetDeliveryInstructions()
    {
      var instructions = SpecialServices.GetSpecialService("Delivery Instructions");
      if (instructions != null)
      {
        return instructions.StringParameter3;
      }

      return null;
    }

    /// <summary>
    /// Gets the pickup contact's name
    /// </summary>
    /// <returns>Pickup contact's name</returns>
    protected string GetPickupContactName()
    {
      // Precedence is the "Pickup Info" special service, then the account default, then the site
      // contact. If the special service is present with a null name, null is returned without
      // falling back.
      var pickupInfo = SpecialServices.GetSpecialService("Pickup Info");
      if (pickupInfo != null)
      {
        return pickupInfo.StringParameter1;
      }

      if (!string.IsNullOrEmpty(RsdAccountProperties.DefaultPickupContactName))
      {
        return RsdAccountProperties.DefaultPickupContactName;
      }

      return SiteHandle.Site.ContactName;
    }

    /// <summary>
    /// Gets the pickup contact's phone
    /// </summary>
    /// <returns>Pickup contact's phone</returns>
    protected string GetPickupContactPhone()
    {
      // The same precedence as the contact name applies, using StringParameter2 for the phone. The
      // result is normalized to digits in CreateShippingRequest.
      var pickupInfo = SpecialServices.GetSpecialService("Pickup Info");
      if (pickupInfo != null)
      {
        return pickupInfo.StringParameter2;
      }

      if (!string.IsNullOrEmpty(RsdAccountProperties.DefaultPickupContactPhone))
      {
        return RsdAccountProperties.DefaultPickupContactPhone;
      }

      return SiteHandle.Site.PhoneNumber;
    }

    /// <summary>
    /// Gets the store number
    /// </summary>
    /// <returns>Store number</returns>
    protected string GetStoreNumber()
    {
      // The store number comes from "Pickup Info", then the account property. Null means no store
      // number is sent.
      var pickupInfo = SpecialServices.GetSpecialService("Pickup Info");
      if (pickupInfo != null)
      {
        return pickupInfo.StringParameter3;
      }

      if (!string.IsNullOrEmpty(RsdAccountProperties.StoreNumber))
      {
        return RsdAccountProperties.StoreNumber;
      }

      return null;
    }

    /// <summary>
    /// Gets if recipient notification option
    /// </summary>
    /// <returns>Recipient notification option flag</returns>
    protected bool GetSetNotificationsEnabled()
    {
      // The special service forces notifications on. Otherwise the account flag decides, with a
      // null flag treated as off.
      if (SpecialServices.HasSpecialService("Recipient SMS Notifications"))
      {
        return true;
      }

      return RsdAccountProperties.SetRecipientNotifications ?? false;
    }

    /// <summary>
    /// Gets if direct/indirect signature required
    /// </summary>
    /// <returns>Signature required flag</returns>
    protected bool GetDirectSignatureRequired()
    {
      // Direct and indirect signatures both map to the single RSD SignatureRequired option.
      if (SpecialServices.HasSpecialService("Direct Signature Required"))
      {
        return true;
      }

      if (SpecialServices.HasSpecialService("Indirect Signature Required"))
      {
        return true;
      }

      return false;
    }

    /// <summary>
    /// Gets if adult signature required
    /// </summary>
    /// <returns>Adult signature required flag</returns>
    protected bool GetAdultSignatureRequired()
    {
      if (SpecialServices.HasSpecialService("Adult Signature Required"))
      {
        return true;
      }

      return false;
    }

    /// <summary>
    /// Gets the shipment description
    /// </summary>
    /// <returns>Shipment description</returns>
    protected string GetShipmentDescription()
    {
      // The description is StringParameter1 of "Shipment Description", or the account default when
      // that service is absent.
      var pickupInfo = SpecialServices.GetSpecialService("Shipment Description");
      if (pickupInfo != null)
      {
        return pickupInfo.StringParameter1;
      }

      return RsdAccountProperties.DefaultShipmentDescription;
    }

    /// <summary>Remove shipments from DS that were not shipped at RSD for EDocument rated shipments</summary>
    protected void RemoveShipment()
    {
      // Each package with status Shippable is recorded in the exception list before the whole
      // shipment is deleted. Packages with ShippableUsingRequestedService are not listed.
      var exceptions = new ExceptionHandler();

      var shippableItems = from pkg in ShipmentGateway.ShipmentInfo.Packages
                           where pkg.Status == PackageStatus.Shippable
                           select pkg;

      foreach (var pkg in shippableItems)
      {
        exceptions.AddToExceptionList(ShipmentGateway, pkg.PackageIdentifier.PackageNumber);
      }

      Shipment.Delete(ShipmentGateway.ShipmentInfo.ShipmentIdentifier);
    }

    /// <summary>
    /// Gets the PickupDate
    /// </summary>
    /// <returns>The latest package ship date if the Pickup Ready By Time is not specified</returns>
    protected DateTime GetShipmentDate()
    {
      var readyBy = SpecialServices.GetSpecialService("Pickup Ready By Time");
      DateTime dummyDate;
      // A parsable StringParameter2 on "Pickup Ready By Time" gives the base pickup date as
      // parsed, time included.
      if (readyBy != null && DateTime.TryParse(readyBy.StringParameter2, out dummyDate))
      {
        return dummyDate;
      }

      // Otherwise the latest ship date among non-voided packages is used, date part only.
      return ShipmentGateway.ShipmentInfo.Packages.Where(x => x.Status != PackageStatus.Voided).OrderByDescending(x => x.ShipDateTime.Date).FirstOrDefault().ShipDateTime.Date;
    }

    /// <summary>Rating Zones to be used for a specific service.</summary>
    /// <param name="distance">The distance zoned per specific service.</param>
    /// <returns>The interger zone.</returns>
    protected int GetShippingZone(double distance)
    {
      // The bin size comes from the "DistanceToZoneBinValue" RSD carrier setting, defaulting to 5.
      // For example, 12.3 with bin 5 gives zone 3, and a bin of 1 or less gives ceil(12.3), which
      // is 13.
      var binValue = new CarrierConfiguration("RSD").GetValue("DistanceToZoneBinValue").ConvertToNullableInteger().GetValueOrDefault(5);
      if (binValue > 1)
      {
        return (int)Math.Ceiling(distance / binValue);
      }

      return (int)Math.Ceiling(distance);
    }

    /// <summary>
    /// Gets the pickup offset in seconds
    /// </summary>
    /// <returns>Seconds to offset</returns>
    protected double PickupOffsetInSeconds
    {
      get
      {
        // The buffer is read from the "RsdPickupReadyBuffer" app setting in seconds and parsed
        // with the current culture. For example, "120" gives 120, while a missing value, zero, a
        // negative value or unparsable text gives 90.
        string pickupReadyOffsetAsString = ConfigurationManager.AppSettings["RsdPickupReadyBuffer"];

        double val;
        if (!string.IsNullOrEmpty(pickupReadyOffsetAsString) && double.TryParse(pickupReadyOffsetAsString, out val) && val > 0)
        {
          return val;
        }

        return 90;
      }
    }
  }
}
