using System;
using System.Collections.Generic;
using System.Linq;
using WeltaZo.Integration.DataObjects.Shipping;
using WeltaZo.Core;
using WeltaZo.Carriers;
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Common;
using System.Globalization;

namespace WeltaZo.Plugin.Carrier.Del.Ship {
    using at;
#if UNBUILT_NAMESPACES // no built file declares the namespaces of these using lines
    using dqm;
#endif
        using WeltaZo.Carriers.Del.Api;
    using WeltaZo.Integration.Resources;
using Fz;
    using rN;
    using Shipment = WeltaZo.Core.Shipment;

    /// <summary>
    /// Builds a same-day delivery order for the first package still New or Error, records the
    /// carrier's order id, distance, drop-off window and price, and deletes the shipment again if
    /// any step fails.
    /// </summary>
    class DelShipProcessor : at.ShippingBindingDalsalorInformation
    {
        protected WeltaZo.Integration.Managers.Site siteSettings;
        protected Account account;
        protected Fz.CarrierServiceInfo serviceDefinition;
        protected WeltaZo.Integration.DataObjects.Shipping.SiteService siteService;
        protected App.Shipping.Support.ShipmentReferenceLookup specialServices;
        public readonly DelAccountProperties DelProperties;

        /// <summary>
        /// Everything below reads the account and service chosen on the shipment, so a requested
        /// service that is not a WeltaZo.Integration.DataObjects.Shipping.SiteService fails here with a null reference.
        /// </summary>
        public DelShipProcessor(Shipment shipment) : base(shipment)
        {
            this.siteSettings = at.dD.dK.eA(base.Shipment.SiteName);
            this.siteService = (shipment.ShipmentInfo.RequestedService.Item as WeltaZo.Integration.DataObjects.Shipping.SiteService);
            this.serviceDefinition = Fz.CarrierServiceInfo.GetCarrierService(base.Shipment.SiteName, this.siteService.SiteServiceCode);
            this.account = this.siteSettings.GetAccountByIdentifier(this.serviceDefinition.CarrierAbbreviation, shipment.ShipmentInfo.SiteAccount.SiteAccountName, shipment.ShipmentInfo.SiteAccount.SiteAccountNumber);
            this.DelProperties = (this.account.AccountProperties.Item as DelAccountProperties);
            this.specialServices = new App.Shipping.Support.ShipmentReferenceLookup(shipment.ShipmentInfo);


        }



        /// <summary>
        /// The order is created before its details are fetched; if anything after creation throws,
        /// the shipment is rolled back locally but the created order is not cancelled here.
        /// </summary>
        protected override void SetTotalRateAccessorialAmounts(WeltaZo.Integration.ShipmentAuditData shipmentResults, ShipShipmentBehavior behavor)
        {
            try
            {

                DelApiClient client = new DelApiClient(this.DelProperties.TransactionMode);
                OrderRequest request = BuildOrderRequest();

                OrderResponse orderResponse = client.CreateOrder(request);

                OrderDetail shipmentDetails = client.GetOrder(orderResponse.orderId);

                // A missing drop-off window is replaced with "n/a" so that saving the result
                // always has start and end text.
                if (shipmentDetails.dropoffWindow == null)
                {
                    shipmentDetails.dropoffWindow = new DropoffWindow { end = "n/a", start = "n/a" };
                }

                SaveShipmentResult(orderResponse.orderId, shipmentDetails.distance, shipmentDetails.dropoffWindow.start, shipmentDetails.dropoffWindow.end);


                // The zone is derived from the returned distance; see GetZone for the bin size.
                shipmentResults.ShipResult.Zone = this.GetZone(shipmentDetails.distance);


                // Only the first charge is taken as the price; with no charges the shipment is
                // rated at zero.
                decimal totalPrice = 0;

                if (shipmentDetails.charges != null && shipmentDetails.charges.Count > 0)
                {
                    totalPrice = Convert.ToDecimal(shipmentDetails.charges.First().price);
                }

                shipmentResults.ShipResult.MasterTrackingNumber = orderResponse.orderId;
                shipmentResults.ShipResult.TotalShipPubRate = totalPrice;
                shipmentResults.ShipResult.TotalShipNegRate = totalPrice;

                // This must pick the same package as BuildOrderRequest, which uses the same
                // New-or-Error filter, so the order id lands on the package that was ordered.
                Package package = Shipment.ShipmentInfo.Packages.First(x => ((x.Status == PackageStatus.New || x.Status == PackageStatus.Error)));

                package.ShipResult.TrackingNumber = orderResponse.orderId;
                package.ShipResult.ShipPubRate = Convert.ToDecimal(totalPrice);
                package.ShipResult.ShipNegRate = Convert.ToDecimal(totalPrice);

                // With a single label the package is flagged and recorded against the order id;
                // consolidation then treats it as a child with no rate of its own.
                if (Shipment.ShipmentInfo.PackageCountForLabels == 1)
                {
                    shipmentResults.Processed = true;
                    shipmentResults.InternalPackageId = package.InternalIdentifier;

                    DhlIntegration.DhlDataAccess.UpdateTrackingNumber(package.InternalIdentifier, orderResponse.orderId);
                }
            }
            catch (Exception ex)
            {
                this.RollbackShipment();
                // Rethrowing with "throw ex" resets the stack trace to this line.
                throw ex;
            }
        }


        /// <summary>
        /// Writes the order result into the "Shipment Result" special service: Amount holds the
        /// distance, Value1 the order id, and Value2 and Value3 the window start and end. The void
        /// processor reads the order id back from this entry, so these parameter names must stay in
        /// step with it.
        /// </summary>
        protected void SaveShipmentResult(string id, double distance, string dropOffWindowStart, string dropOffWindowEnd)
        {

            // Nothing is saved if the service has no "Shipment Result" entry or that entry has no
            // options; each parameter is only written if it exists.
            SpecialService dropoffSpecialService = new at.ShippingService(Shipment.ShipmentInfo.ShipmentIdentifier.SiteName, serviceDefinition.CarrierAbbreviation, siteService.SiteServiceCode).GetSpecialServiceByName("Shipment Result");
            if (dropoffSpecialService != null && dropoffSpecialService.SpecialServiceOptions != null)
            {
                SpecialServiceOption defaultOption = dropoffSpecialService.SpecialServiceOptions.FirstOrDefault();
                if (defaultOption != null)
                {

                    SpecialServiceParameter disstanceSpecialServiceParam = defaultOption.SpecialServiceParameters.FirstOrDefault(x => string.Compare(x.Name, "Amount", true) == 0);
                    if (disstanceSpecialServiceParam != null)
                    {
                        disstanceSpecialServiceParam.Value = distance.ToString();
                    }

                    SpecialServiceParameter requestIdParam = defaultOption.SpecialServiceParameters.FirstOrDefault(x => string.Compare(x.Name, "Value1", true) == 0);
                    if (requestIdParam != null)
                    {
                        requestIdParam.Value = id;
                    }
                    SpecialServiceParameter dropoffWindowStartParam = defaultOption.SpecialServiceParameters.FirstOrDefault(x => string.Compare(x.Name, "Value2", true) == 0);
                    if (dropoffWindowStartParam != null)
                    {
                        dropoffWindowStartParam.Value = dropOffWindowStart;
                    }

                    SpecialServiceParameter dropoffWindowEndParam = defaultOption.SpecialServiceParameters.FirstOrDefault(x => string.Compare(x.Name, "Value3", true) == 0);
                    if (dropoffWindowEndParam != null)
                    {
                        dropoffWindowEndParam.Value = dropOffWindowEnd;
                    }


                    // Moving the entry onto the shipment is what persists these values; setting
                    // the parameters alone is not enough.
                    Shipment.MoveSpecialServiceToShipment(dropoffSpecialService);

                }
            }

        }

        /// <summary>
        /// A flagged single-label package with a positive identifier only carries a tracking
        /// number; every other case is a rate break that takes the service, master tracking number
        /// and both rates per piece.
        /// </summary>
        protected override void SetConsolidatingFeesAccessorialAmount(WeltaZo.Integration.ShipmentAuditData shipmentResults, ConsolidationResult consolidationResult)
        {
            if (shipmentResults.Processed && shipmentResults.InternalPackageId > 0)
            {
                //not breaks but child package
                //no rate but tracking number
                consolidationResult.IsConsolidated = false;
                return;
            }

            // is a break 
            consolidationResult.IsConsolidated = true;

            consolidationResult.IsSuccessful = true; // Service Code
            consolidationResult.SiteService = shipmentResults.ShipResult.ShippingService;

            consolidationResult.MasterTrackingNumber = shipmentResults.ShipResult.MasterTrackingNumber;

            consolidationResult.ApplyMasterTracking = true; //Pub  Rate
            consolidationResult.ApplyPackageTracking = true; // Neg    
            consolidationResult.ShipPubRate = shipmentResults.ShipResult.TotalShipPubRate;
            consolidationResult.ShipNegRate = shipmentResults.ShipResult.TotalShipNegRate;

            consolidationResult.RateType = ConsolidationResult.ConsolidateRateType.PerPiece;
        }

        /// <summary>
        /// Dimensions come from each open package, but the reference numbers are resolved against
        /// the first one only. The weight sums every package that is not void, which can include
        /// packages in other states.
        /// </summary>
        protected virtual OrderRequest BuildOrderRequest()
        {
            Package package = Shipment.ShipmentInfo.Packages.First(x => ((x.Status == PackageStatus.New || x.Status == PackageStatus.Error)));
            
            OrderRequest request = new OrderRequest()
            {
                PickupAddress = new PickupAddress() {
                    addressLine1 = this.siteSettings.SiteAddress.AddressLine1,
                    addressLine2 = this.siteSettings.SiteAddress.AddressLine2,
                    company = this.siteSettings.SiteAddress.CompanyName,
                    city = this.siteSettings.SiteAddress.City,
                    postalCode = this.siteSettings.SiteAddress.PostalCode,
                    stateProvince = this.siteSettings.SiteAddress.State
                },
                PickupContactInfo = new PickupContactInfo() {
                    name = this.GetPickupContactName(),
                    phoneNumber = this.GetPickupContactPhone(),
                    email = this.GetPickupContactEmail()
                },
                PickupNotes = this.GetPickupNotes(),
                DropoffAddress = new DropoffAddress() {
                    addressLine1 = base.Shipment.ShipmentInfo.ShipToAddress.AddressLine1,
                    addressLine2 = base.Shipment.ShipmentInfo.ShipToAddress.AddressLine2,
                    company = base.Shipment.ShipmentInfo.ShipToAddress.CompanyName,
                    city = base.Shipment.ShipmentInfo.ShipToAddress.City,
                    postalCode = base.Shipment.ShipmentInfo.ShipToAddress.PostalCode,
                    stateProvince = base.Shipment.ShipmentInfo.ShipToAddress.State
                },
                
                DropoffContactInfo = new DropoffContactInfo() {
                    name = base.Shipment.ShipmentInfo.ShipToAddress.ContactName,
                    email = base.Shipment.ShipmentInfo.ShipToAddress.EmailAddress,
                    phoneNumber = base.Shipment.ShipmentInfo.ShipToAddress.PhoneNumber
                },
                DropoffNotes = this.GetDropoffNotes(),
                ReadyAt = this.GetReadyAt().ToString("o"),
                ReferenceNumber1 =  App.Shipping.Support.ShipmentHelpers.GetFieldValue(Shipment.ShipmentInfo, package, this.DelProperties.ReferenceNumber1),
                ReferenceNumber2 = App.Shipping.Support.ShipmentHelpers.GetFieldValue(Shipment.ShipmentInfo, package, this.DelProperties.ReferenceNumber2),
                RequireIdentityValidation = this.RequiresSignature(),
                RequireIdentityValidationOnPickup = this.RequiresPickupSignature(),
                Notes = this.GetSpecialInstructions(),
                ServiceLevelId = this.GetServiceLevel(),
                NumberOfPieces = Shipment.ShipmentInfo.PackageCountForLabels,
                Weight = System.Convert.ToDouble(Shipment.ShipmentInfo.Packages.Where(x => (x.Status != PackageStatus.Void)).Sum(x => x.ActualWeight)),
                VehicleTypeId = this.GetVehicleType(),
                WebhookUrl = this.GetWebhookUrl(),
                AttributeIds = null,
                ExtraFees = this.BuildExtraFees(),
                Items = this.BuildItems()
            };
            
            return request;
        }

        /// <summary>
        /// Both window bounds use the "Delivery Time Window" date, defaulting to today, plus an
        /// "HH:mm" time; a time in any other format throws FormatException. For example, with the
        /// date defaulting to a 10th and a start of "09:30", the result is the 10th at 09:30.
        /// </summary>
        protected DateTime? GetDeliveryWindowStart()
        {
            App.Shipping.Support.ReferenceValue a = this.specialServices.FindByName("Delivery Time Window");
            if (a != null)
            {
                DateTime date = App.Shipping.Support.ShipmentHelpers.fq(a.ThirdValue, DateTime.Today);
                return new DateTime?(date.Date + DateTime.ParseExact(a.FirstValue, "HH:mm", CultureInfo.InvariantCulture).TimeOfDay);
            }

            return default(DateTime?);
            
        }
        protected DateTime? GetDeliveryWindowEnd()
        {
            App.Shipping.Support.ReferenceValue a = this.specialServices.FindByName("Delivery Time Window");
            if (a != null)
            {
                DateTime date = App.Shipping.Support.ShipmentHelpers.fq(a.ThirdValue, DateTime.Today);
                return new DateTime?(date.Date + DateTime.ParseExact(a.SecondValue, "HH:mm", CultureInfo.InvariantCulture).TimeOfDay);
            }

            return default(DateTime?);
           
        }
        /// <summary>
        /// Envelope types send only weight and parcel type, because envelopes carry no dimensions;
        /// every other type also sends height, length and width.
        /// </summary>
        protected List<Item> BuildItems()
        {
            string parcelType = this.GetParcelType();

            List<Item> items = new List<Item>();
            foreach (Package package in 
                Shipment.ShipmentInfo.Packages.Where(x => ((x.Status == PackageStatus.New || x.Status == PackageStatus.Error))))
            {
                if(
                    string.Compare(parcelType, "Envelope", true) == 0
                    ||
                    string.Compare(parcelType, "FlatEnvelope", true) == 0
                    )
                {
                    items.Add(new Item() { weight = System.Convert.ToDouble(package.ActualWeight), parcelTypeId = parcelType });
                }
                else
                {
                    Item item = new Item()
                    {
                        barcodeTemplate = "",
                        description = "",
                        height = package.Height,
                        length = package.Length,
                        parcelTypeId = parcelType,
                        weight = System.Convert.ToDouble(package.ActualWeight),
                        width = package.Width
                    };

                    items.Add(item);
                }
            }
                return items;
        }

        /// <summary>
        /// Each selected extra becomes one fee with quantity 1; if none are selected the list is
        /// empty.
        /// </summary>
        protected List<ExtraFee> BuildExtraFees()
        {

            List<ExtraFee> extraFees = new List<ExtraFee>();
            if (this.specialServices.ContainsName("Residential Delivery"))
            {
                extraFees.Add(new ExtraFee() { extraFeeId = "Residence", quantity = 1 });
            }
            if (this.specialServices.ContainsName("Extra Service - Liftgate"))
            {
                extraFees.Add(new ExtraFee() { extraFeeId = "Liftgate", quantity = 1 });
            }
            if (this.specialServices.ContainsName("Extra Service - 2nd Man"))
            {
                extraFees.Add(new ExtraFee() { extraFeeId = "2ndMan", quantity = 1 });
            }
            if (this.specialServices.ContainsName("Extra Service - Floor Charge"))
            {
                extraFees.Add(new ExtraFee() { extraFeeId = "FloorCharge", quantity = 1 });
            }
            if (this.specialServices.ContainsName("Extra Service - Holiday"))
            {
                extraFees.Add(new ExtraFee() { extraFeeId = "Holiday", quantity = 1 });
            }



            return extraFees;
        }

        /// <summary>
        /// Resolves when the parcel is ready. "Now" wins first, then the "Pickup Ready By Time"
        /// service, then the account's default time of day, and otherwise the current time.
        /// </summary>
        protected DateTime GetReadyAt()
        {
            TimeZoneInfo info = TimeZoneInfo.FindSystemTimeZoneById(this.siteSettings.TimeZone);
            DateTime shipDate = base.ShipDate;

            if (this.specialServices.ContainsName("Pickup Ready By Time - Now"))
            {
                return DateTime.Now;
            }


            var dueDay = this.specialServices.FindByName("Pickup Ready By Time");
            if (dueDay != null)
            {
                // The time of day is stored as a count of half-hour steps. For example, aM = 19
                // gives 19 × 30 = 570 minutes, which is 09:30. Only the Hours and Minutes parts
                // are used, so counts of 48 or more wrap past a day.
                var addedMinutes = new TimeSpan(0, 30 * Convert.ToInt32(dueDay.OptionValue), 0);
                DateTime readBy  = App.Shipping.Support.ShipmentHelpers.fq(dueDay.SecondValue, shipDate);
               
                // A ready day earlier than the ship date is moved up to the ship date, keeping the
                // chosen time.
                if (readBy < shipDate)
                {
                    // The time is interpreted at the site zone's base UTC offset, which ignores
                    // daylight saving, and is then converted to server local time.
                    var readByDateTimeOffset = new DateTimeOffset(shipDate.Year, shipDate.Month, shipDate.Day, addedMinutes.Hours, addedMinutes.Minutes, 0, info.BaseUtcOffset);
                    return readByDateTimeOffset.LocalDateTime;
                    
                }
                else
                {
                    var readByDateTimeOffset = new DateTimeOffset(readBy.Year, readBy.Month, readBy.Day, addedMinutes.Hours, addedMinutes.Minutes, 0, info.BaseUtcOffset);
                    return readByDateTimeOffset.LocalDateTime;
                }



            }
            else
            {
                DateTime dtParsed;

                // The account default must be "HH:mm" in the current culture; anything else falls
                // through to DateTime.Now.
                if (!string.IsNullOrEmpty(this.DelProperties.PickupReadyTime) &&
                    DateTime.TryParseExact(this.DelProperties.PickupReadyTime, "HH:mm", System.Globalization.CultureInfo.CurrentCulture, System.Globalization.DateTimeStyles.None, out dtParsed))
                {

                    var date = shipDate.Date + dtParsed.TimeOfDay;

                    // A default time that has already passed on the ship date rolls over to the
                    // next day. For example, shipping at 15:00 with a default of 10:00 gives 10:00
                    // the following day.
                    if (date < shipDate)
                    {
                        date = date.AddDays(1);
                        var readyByDateTimeOffset = new DateTimeOffset(date.Year, date.Month, date.Day,
                          date.TimeOfDay.Hours, date.TimeOfDay.Minutes, date.TimeOfDay.Seconds, info.BaseUtcOffset);
                        return readyByDateTimeOffset.LocalDateTime;
                    }
                    else
                    {
                        var readyByDateTimeOffset = new DateTimeOffset(date.Year, date.Month, date.Day,
                               date.TimeOfDay.Hours, date.TimeOfDay.Minutes, date.TimeOfDay.Seconds, info.BaseUtcOffset);
                        return readyByDateTimeOffset.LocalDateTime;
                    }
                }

            }

            return DateTime.Now;
        }

        /// <summary>
        /// The first selected parcel type wins. The later names contain two spaces after the dash,
        /// so they must match the configured service names exactly. Without a selection the account
        /// setting is used, then "ParcelCustomizable".
        /// </summary>
        protected string GetParcelType()
        {

            if (this.specialServices.ContainsName("Parcel Type - Parcel"))
            {
                return "ParcelCustomizable";
            }
            else if (this.specialServices.ContainsName("Parcel Type - Box"))
            {
                return "BoxCustomizable";
            }
            else if (this.specialServices.ContainsName("Parcel Type - Envelope"))
            {
                return "Envelope";
            }
            else if (this.specialServices.ContainsName("Parcel Type - Flat Envelope"))
            {
                return "FlatEnvelope";
            }
            else if (this.specialServices.ContainsName("Parcel Type - Pallet"))
            {
                return "Pallet";
            }
            else if (this.specialServices.ContainsName("Parcel Type -  Small Box"))
            {
                return "SmallBox";
            }
            else if (this.specialServices.ContainsName("Parcel Type -  Medium Box"))
            {
                return "MediumBox";
            }
            else if (this.specialServices.ContainsName("Parcel Type -  Large Box"))
            {
                return "LargeBox";
            }
            else if (this.specialServices.ContainsName("Parcel Type -  Extra Large Box"))
            {
                return "ExtraLargeBox";
            }
            else if (this.specialServices.ContainsName("Parcel Type -  Tote Bin"))
            {
                return "ToteBin";
            }
       

            if (!string.IsNullOrEmpty(this.DelProperties.ParcelType))
            {
                return this.DelProperties.ParcelType;
            }
            else
            {
                return "ParcelCustomizable";
            }
        }


        /// <summary>
        /// The first selected level wins, then the account ServiceType, then "AllDayBy5".
        /// </summary>
        protected string GetServiceLevel()
        {
            if (this.specialServices.ContainsName("Service Level - Priority"))
            {
                return "Priority4hr";
            }
            else if (this.specialServices.ContainsName("Service Level - Rush"))
            {
                return "Rush90min";
            }
            if (this.specialServices.ContainsName("Service Level - Direct"))
            {
                return "DIRECT";
            }
            else if (this.specialServices.ContainsName("Service Level - After Hours"))
            {
                return "AfterHours";
            }
            else if (this.specialServices.ContainsName("Service Level - All Day"))
            {
                return "AllDayBy5";
            }
            else if (this.specialServices.ContainsName("Service Level - Economy"))
            {
                return "Economy5hr";
            }
            else if (this.specialServices.ContainsName("Service Level - Parcel"))
            {
                return "Parcel";
            }
            else if (this.specialServices.ContainsName("Service Level - Return Parcel"))
            {
                return "ReturnParcel";
            }
            else if (this.specialServices.ContainsName("Service Level - Appointment"))
            {
                return "Appointment";
            }


            if (!string.IsNullOrEmpty(this.DelProperties.ServiceType))
            {
                return this.DelProperties.ServiceType;
            }
            else
            {
                return "AllDayBy5";
            }
        }
        /// <summary>
        /// The first selected vehicle wins, then the account VehicleType, then "Car".
        /// </summary>
        protected string GetVehicleType()
        {
            if (this.specialServices.ContainsName("Vehicle Type - Car"))
            {
                return "Car";
            }
            else if (this.specialServices.ContainsName("Vehicle Type - SUV"))
            {
                return "SUV";
            }
            else if (this.specialServices.ContainsName("Vehicle Type - Minivan"))
            {
                return "Minivan";
            }
            else if (this.specialServices.ContainsName("Vehicle Type - Cargo Van"))
            {
                return "CargoVan";
            }
            else if (this.specialServices.ContainsName("Vehicle Type - Pickup"))
            {
                return "PickupTruck";
            }
            else if (this.specialServices.ContainsName("Vehicle Type - Box Truck (Small)"))
            {
                return "BoxTruckSmall";
            }
            else if (this.specialServices.ContainsName("Vehicle Type - Box Truck (Large)"))
            {
                return "BoxTruckLarge";
            }


            if (!string.IsNullOrEmpty(this.DelProperties.VehicleType))
            {
                return this.DelProperties.VehicleType;
            }
            else
            {
                return "Car";
            }
        }


        /// <summary>
        /// "No Signature Required" overrides any signature option that is also selected.
        /// </summary>
        protected bool RequiresSignature()
        {
            if (this.specialServices.ContainsName("No Signature Required")){
                return false;
            }

            return this.specialServices.ContainsAnyName(new string[]
           {
                "Adult Signature Required",
                "Direct Signature Required",
                "Indirect Signature Required"
           });
        }
        
        protected bool RequiresPickupSignature()
        {
            return this.specialServices.ContainsName("Pickup Signature Required");
        }

        protected string GetSpecialInstructions()
        {
            var val = this.specialServices.FindByName("Special Instructions");
            if (val != null)
            {
                return val.ThirdValue;
            }

            return null;
        }

        protected string GetPickupNotes()
        {
            var val = this.specialServices.FindByName("Pickup Instructions");
            if (val != null)
            {
                return val.ThirdValue;
            }
            return null;
        }

        protected string GetDropoffNotes()
        {
            var val = this.specialServices.FindByName("Delivery Instructions");
            if (val != null)
            {
                return val.ThirdValue;
            }
            return null;
        }

        /// <summary>
        /// The three pickup contact getters read aE, aG and aI of "Pickup Info" as name, phone and
        /// email. When that service is present its values are used even if they are empty;
        /// otherwise the account contact is used, then the site address.
        /// </summary>
        protected string GetPickupContactName()
        {
            var val = this.specialServices.FindByName("Pickup Info");
            if (val != null)
            {
                return val.FirstValue;
            }

            if (!string.IsNullOrEmpty(this.DelProperties.PickupContactName))
            {
                return this.DelProperties.PickupContactName;
            }
            else
            {
                return this.siteSettings.SiteAddress.ContactName;
            }
        }

        protected string GetPickupContactPhone()
        {
            var val = this.specialServices.FindByName("Pickup Info");
            if (val != null)
            {
                return val.SecondValue;
            }
            if (!string.IsNullOrEmpty(this.DelProperties.PickupContactPhone))
            {
                return this.DelProperties.PickupContactPhone;
            }
            else
            {
                return this.siteSettings.SiteAddress.PhoneNumber;
            }
        }


        protected string GetPickupContactEmail()
        {
            var val = this.specialServices.FindByName("Pickup Info");
            if (val != null)
            {
                return val.ThirdValue;
            }

            if (!string.IsNullOrEmpty(this.DelProperties.PickupContactEmail))
            {
                return this.DelProperties.PickupContactEmail;
            }
            else
            {
                return this.siteSettings.SiteAddress.EmailAddress;
            }

        }


    
        /// <summary>
        /// Clears labels only for New packages and then deletes the whole shipment record.
        /// </summary>
        protected void RollbackShipment()
        {
            WeltaZo.Core.Processing.PackageVoider clearLabelMiddleware = new WeltaZo.Core.Processing.PackageVoider();
            foreach (Package package in Shipment.ShipmentInfo.Packages.Where(x => ((x.Status == PackageStatus.New))))
            {
               
                clearLabelMiddleware.Process(Shipment, package.PackageIdentifier.PackageNumber);
            }

            Shipment.Delete(base.Shipment.ShipmentInfo.ShipmentIdentifier);
        }


        /// <summary>
        /// Returns null when no URL is configured for the current mode, so the order is sent
        /// without a webhook.
        /// </summary>
        protected string GetWebhookUrl()
        {
            if (DelProperties.TransactionMode == AccountType.Production)
            {
                if (DelEndpoints.WebhookUrl != null)
                {
                    return DelEndpoints.WebhookUrl.ToString();
                }
            }
            else
            {
                if (DelEndpoints.TestWebhookUrl != null)
                {
                    return DelEndpoints.TestWebhookUrl.ToString();
                }
            }


            return null;
        }

        /// <summary>
        /// The bin size comes from configuration and defaults to 5; values of 1 or less use the raw
        /// distance. For example, a distance of 12.3 with a bin of 5 gives ceil(2.46) = 3.
        /// </summary>
        protected int GetZone(double distance)
        {
            int distanceToZoneBinValue = App.Shipping.Support.ShipmentHelpers.ParseInt(new CarrierData.RegionalCarrierProperties("Del").GetProperty("DistanceToZoneBinValue")).GetValueOrDefault(5);

            if (distanceToZoneBinValue > 1)
            {
                return (int)Math.Ceiling((distance / distanceToZoneBinValue));
            }

            return (int)Math.Ceiling(distance);
        }
    }
}
