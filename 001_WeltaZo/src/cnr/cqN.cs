/*
 * Fills in the special-services part of a ship request from the accessorial values on the
 * shipment. These cover drop-off type, collect on delivery, future-day shipping, food, inside
 * delivery and pickup, and email event notifications. hp is the entry point and edits the request
 * in place. It gathers service-type names in a list that starts from whatever the request already
 * holds, then writes that list back as an array at the end. The notification helpers keep one
 * specification per role in a dictionary, so several email events for the recipient merge into a
 * single entry.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;


namespace cnr
{
    using clh = WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship;
    using at = WeltaZo.Integration.DataObjects.Shipping;
    using cmb = WeltaZo.Integration.DataObjects.Management;
    /// <summary>
    /// Uses the accessorials, shipment and package members it inherits from the base builder; it
    /// has no state of its own.
    /// </summary>
    internal class cqN : crp.FxfShipRequestBuilderBase
    {
        /// <summary>
        /// Only forwards every argument to the base builder.
        /// </summary>
        public cqN(WeltaZo.Integration.Managers.Site site,
                    cwp.FdxCredential fwsCredentials,
      cmb.FxfAccountProperties accountProperties,
      global::clh.clw service,
      WeltaZo.Core.Shipment shipment,
      at.Package package,
      App.Shipping.Support.ShipmentReferenceLookup accessorials,
      at.FreightUnit freightUnit,
      int currentHandlingUnit)
    : base(site, fwsCredentials, accountProperties, service, shipment, package, accessorials, freightUnit, currentHandlingUnit)
        { }

        public override void hp(clh.ProcessShipmentRequest request)
        {
            // With no RequestedShipment there is nothing to fill, so the request is left
            // untouched. The empty SpecialServicesRequested is created up front so the later
            // CodDetail and EventNotificationDetail assignments have an object to write into.
            if (request.RequestedShipment == null) { return; }
            if (request.RequestedShipment.SpecialServicesRequested == null) { request.RequestedShipment.SpecialServicesRequested = new clh.ShipmentSpecialServicesRequested(); }

            // Service types already on the request are copied in first, because the assignment at
            // the end replaces the whole array.
            List<string> specialServiceTypes = new List<string>();
            if (request.RequestedShipment.SpecialServicesRequested.SpecialServiceTypes != null && request.RequestedShipment.SpecialServicesRequested.SpecialServiceTypes.Count() > 0) { specialServiceTypes.AddRange(request.RequestedShipment.SpecialServicesRequested.SpecialServiceTypes); }

            // The option letter picks the drop-off type with a case-sensitive match. Any other
            // letter, or a missing accessory, leaves the DropoffType already on the request as it
            // is.
            App.Shipping.Support.ReferenceValue dropOffType = accessorials.FindByName("Drop Off Type");
            if (dropOffType != null)
            {
                if (dropOffType.OptionValue == "B") request.RequestedShipment.DropoffType = clh.DropoffType.BUSINESS_SERVICE_CENTER;
                if (dropOffType.OptionValue == "D") request.RequestedShipment.DropoffType = clh.DropoffType.DROP_BOX;
                if (dropOffType.OptionValue == "P") request.RequestedShipment.DropoffType = clh.DropoffType.REGULAR_PICKUP;
                if (dropOffType.OptionValue == "C") request.RequestedShipment.DropoffType = clh.DropoffType.REQUEST_COURIER;
                if (dropOffType.OptionValue == "S") request.RequestedShipment.DropoffType = clh.DropoffType.STATION;
            }

            App.Shipping.Support.ReferenceValue codService = accessorials.FindByName("Collect On Delivery");
            // The accessory named for collect on delivery only counts when its service is also
            // typed as COD.
            if (codService != null && codService.Service.SpecialServiceType == at.SpecialServiceType.COD)
            {
                // Company check is the default. The letter test ignores case, so "p" gives a
                // personal check, while an unknown letter such as "X" stays a company check.
                clh.CodCollectionType codCollectionType = clh.CodCollectionType.COMPANY_CHECK;
                if (string.Compare(codService.OptionValue, "C", true) == 0) codCollectionType = clh.CodCollectionType.COMPANY_CHECK;
                if (string.Compare(codService.OptionValue, "P", true) == 0) codCollectionType = clh.CodCollectionType.PERSONAL_CHECK;
                if (string.Compare(codService.OptionValue, "M", true) == 0) codCollectionType = clh.CodCollectionType.GUARANTEED_FUNDS;
                decimal codAmt;
                // The parse result is not checked, so an Amount that does not parse leaves codAmt
                // at 0, which is the amount then sent.
                decimal.TryParse(codService.Amount, out codAmt);
                specialServiceTypes.Add(clh.ShipmentSpecialServiceType.COD.ToString());
                // The currency is taken from the recipient's country code, so this line needs
                // Recipient and its Address to be set already.
                request.RequestedShipment.SpecialServicesRequested.CodDetail = new clh.CodDetail() { CollectionType = codCollectionType, CodCollectionAmount = new clh.Money() { Amount = codAmt, Currency = GetCurrencyForCountry(request.RequestedShipment.Recipient.Address.CountryCode) } };
                // Only the first reference address of the cash-on-delivery type is used. Without
                // one, CodDetail has no CodRecipient.
                var address = shipment.ShipmentInfo.ReferenceAddresses.FirstOrDefault(x => x.AddressType == at.AddressType.CashOnDelivery);
                if (address != null)
                {
                    request.RequestedShipment.SpecialServicesRequested.CodDetail.CodRecipient = new clh.Party()
                    {
                        Address = new clh.Address()
                        {
                            StreetLines = GetAddressLines(new[] { address.AddressLine1, address.AddressLine2, address.AddressLine3 }),
                            City = address.City,
                            StateOrProvinceCode = address.State,
                            PostalCode = address.PostalCode,
                            CountryCode = RatingLookups.CountryLookup.ResolveCountry(address.CountryName, WeltaZo.Integration.DataObjects.Rating.CountryIsoType.IsoAlpha2).IsoAlpha2
                        },
                        Contact = new clh.Contact()
                        {
                            CompanyName = address.CompanyName,
                            PersonName = FirstNonEmpty(new[] { address.ContactName, address.CustomerName }),
                            PhoneNumber = address.PhoneNumber,
                            FaxNumber = address.FaxNumber,
                            EMailAddress = address.EmailAddress
                        }
                    };
                }

                // A COD Type of "01" asks for the COD surcharge basis and "02" for the net charge
                // basis, both on account rates. Any other value still attaches a detail object,
                // but with its Specified flags left false.
                if (accessorials.ContainsName("COD Type"))
                {
                    App.Shipping.Support.ReferenceValue codType = accessorials.FindByName("COD Type");
                    clh.CodAddTransportationChargesDetail transportationCharges = new clh.CodAddTransportationChargesDetail();
                    if (codType.OptionValue == "01")
                    {
                        transportationCharges.ChargeBasis = clh.CodAddTransportationChargeBasisType.COD_SURCHARGE;
                        transportationCharges.ChargeBasisSpecified = true;
                        transportationCharges.RateTypeBasis = WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.RateTypeBasisType.ACCOUNT;
                        transportationCharges.RateTypeBasisSpecified = true;
                    }

                    if (codType.OptionValue == "02")
                    {
                        transportationCharges.ChargeBasis = clh.CodAddTransportationChargeBasisType.NET_CHARGE;
                        transportationCharges.ChargeBasisSpecified = true;
                        transportationCharges.RateTypeBasis = WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.RateTypeBasisType.ACCOUNT;
                        transportationCharges.RateTypeBasisSpecified = true;
                    }

                    request.RequestedShipment.SpecialServicesRequested.CodDetail.AddTransportationChargesDetail = transportationCharges;
                }
            }

            // Compares only the calendar dates, using the local clock. A package dated tomorrow
            // adds FUTURE_DAY_SHIPMENT, while one dated today or earlier does not.
            if (package.ShipDateTime.Date.Date.CompareTo(DateTime.Now.Date) > 0) { specialServiceTypes.Add(clh.ShipmentSpecialServiceType.FUTURE_DAY_SHIPMENT.ToString()); }

            // These three services depend only on the accessory being present; their values are
            // not read.
            if (accessorials.ContainsName("Food")) { specialServiceTypes.Add(clh.ShipmentSpecialServiceType.FOOD.ToString()); }
            if (accessorials.ContainsName("Inside Delivery")) { specialServiceTypes.Add(clh.ShipmentSpecialServiceType.INSIDE_DELIVERY.ToString()); }
            if (accessorials.ContainsName("Inside Pickup")) { specialServiceTypes.Add(clh.ShipmentSpecialServiceType.INSIDE_PICKUP.ToString()); }

            // The notification service type is added only when at least one email event could be
            // built.
            clh.ShipmentEventNotificationDetail eventNotificationDetail = GetEventNotificationDetail();
            if (eventNotificationDetail != null)
            {
                specialServiceTypes.Add(clh.ShipmentSpecialServiceType.EVENT_NOTIFICATION.ToString());
                request.RequestedShipment.SpecialServicesRequested.EventNotificationDetail = eventNotificationDetail;
            }

            request.RequestedShipment.SpecialServicesRequested.SpecialServiceTypes = specialServiceTypes.ToArray();
        }

        /// <summary>
        /// Builds a per-shipment notification detail from three email accessories: delivery,
        /// exception and ship. It returns null when none of them yields an address, so hp can leave
        /// notifications off.
        /// </summary>
        private clh.ShipmentEventNotificationDetail GetEventNotificationDetail()
        {
            clh.ShipmentEventNotificationDetail notificationDetail = new clh.ShipmentEventNotificationDetail()
            {
                AggregationType = clh.ShipmentNotificationAggregationType.PER_SHIPMENT,
                AggregationTypeSpecified = true,
                PersonalMessage = string.Empty
            };
            var notification = new Dictionary<clh.ShipmentNotificationRoleType, clh.ShipmentEventNotificationSpecification>();

            App.Shipping.Support.ReferenceValue deliveryNotification = accessorials.FindByName("Email Notification - Delivery");
            if (deliveryNotification != null)
            {
                // The address given on the accessory wins, and the ship-to email is the fallback.
                // When both are empty, the event is skipped. The accessory's option value,
                // uppercased, becomes the language code.
                string deliveryEmail = FirstNonEmpty(new[] { deliveryNotification.SecondValue, shipment.ShipmentInfo.ShipToAddress.EmailAddress });
                if (!string.IsNullOrEmpty(deliveryEmail)) { AddEmailNotification(notification, clh.ShipmentNotificationRoleType.RECIPIENT, clh.NotificationEventType.ON_DELIVERY, deliveryEmail, (deliveryNotification.OptionValue ?? string.Empty).ToUpper()); }
            }

            App.Shipping.Support.ReferenceValue exceptionNotification = accessorials.FindByName("Email Notification - Exception");
            if (exceptionNotification != null)
            {
                string exceptionEmail = FirstNonEmpty(new[] { exceptionNotification.SecondValue, shipment.ShipmentInfo.ShipToAddress.EmailAddress });
                if (!string.IsNullOrEmpty(exceptionEmail)) { AddEmailNotification(notification, clh.ShipmentNotificationRoleType.RECIPIENT, clh.NotificationEventType.ON_EXCEPTION, exceptionEmail, (exceptionNotification.OptionValue ?? string.Empty).ToUpper()); }
            }

            App.Shipping.Support.ReferenceValue shipNotification = accessorials.FindByName("Email Notification - Ship");
            if (shipNotification != null)
            {
                string shipEmail = FirstNonEmpty(new[] { shipNotification.SecondValue, shipment.ShipmentInfo.ShipToAddress.EmailAddress });
                if (!string.IsNullOrEmpty(shipEmail)) { AddEmailNotification(notification, clh.ShipmentNotificationRoleType.RECIPIENT, clh.NotificationEventType.ON_SHIPMENT, shipEmail, (shipNotification.OptionValue ?? string.Empty).ToUpper()); }
            }

            // All three events use the RECIPIENT role, so the dictionary holds at most one
            // specification here.
            if (notification.Count() > 0)
            {
                notificationDetail.EventNotifications = notification.Select(x => x.Value).ToArray();
                return notificationDetail;
            }

            return null;
        }

        /// <summary>
        /// Wraps a single event in an array and defers to the array overload.
        /// </summary>
        private void AddEmailNotification(Dictionary<clh.ShipmentNotificationRoleType, clh.ShipmentEventNotificationSpecification> notifications, clh.ShipmentNotificationRoleType roleType, clh.NotificationEventType eventType, string email, string languageCode)
        {
            AddEmailNotification(notifications, roleType, new[] { eventType }, email, languageCode);
        }

        /// <summary>
        /// NotificationDetail is overwritten on every call, so the last call for a role sets the
        /// email and language for all of that role's events. For example, if the delivery and ship
        /// accessories carry different addresses, both events go to the ship accessory's address,
        /// since it is added last.
        /// </summary>
        private void AddEmailNotification(Dictionary<clh.ShipmentNotificationRoleType, clh.ShipmentEventNotificationSpecification> notifications, clh.ShipmentNotificationRoleType roleType, clh.NotificationEventType[] eventTypes, string email, string languageCode)
        {
            var notification = GetOrCreateNotification(notifications, roleType);
            foreach (var eventType in eventTypes)
            {
                AddNotificationEvent(notification, eventType);
            }
            notification.NotificationDetail = new clh.NotificationDetail()
            {
                NotificationType = clh.NotificationType.EMAIL,
                NotificationTypeSpecified = true,
                EmailDetail = new clh.EMailDetail()
                {
                    EmailAddress = email,
                    Name = ""
                },
                Localization = new clh.Localization()
                {
                    LanguageCode = string.IsNullOrEmpty(languageCode) ? "EN" : languageCode
                }
            };
        }

        /// <summary>
        /// Keeps one specification per role. The first request for a role creates it with HTML
        /// format and stores it, and later requests reuse that same object.
        /// </summary>
        private clh.ShipmentEventNotificationSpecification GetOrCreateNotification(Dictionary<clh.ShipmentNotificationRoleType, clh.ShipmentEventNotificationSpecification> notifications, clh.ShipmentNotificationRoleType roleType)
        {
            if (notifications.ContainsKey(roleType))
            {
                return notifications[roleType];
            }

            var notification = new clh.ShipmentEventNotificationSpecification();
            notification.Role = roleType;
            notification.RoleSpecified = true;
            notification.FormatSpecification = new clh.ShipmentNotificationFormatSpecification()
            {
                Type = clh.NotificationFormatType.HTML,
                TypeSpecified = true
            };
            notifications.Add(roleType, notification);
            return notification;
        }

        /// <summary>
        /// Events is an array, so it is copied into a list, extended and written back. An event
        /// already present is not added a second time.
        /// </summary>
        private void AddNotificationEvent(clh.ShipmentEventNotificationSpecification notification, clh.NotificationEventType eventType)
        {
            var events = new List<clh.NotificationEventType>();
            if (notification.Events != null)
            {
                events.AddRange(notification.Events);
            }

            if (!events.Any(x => x == eventType))
            {
                events.Add(eventType);
            }

            notification.Events = events.ToArray();
        }

    }
}
