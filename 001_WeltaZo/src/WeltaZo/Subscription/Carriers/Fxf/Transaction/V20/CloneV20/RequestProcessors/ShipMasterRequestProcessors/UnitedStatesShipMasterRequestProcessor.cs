/*
 * Fills in the US-specific special services on a carrier ship request that the base processor has
 * already built. It reads named accessorials and shipment data and sets the drop-off type,
 * cash-on-delivery details, a future-day flag, food, inside delivery and pickup, and email event
 * notifications. Service type names are collected in a local list that starts from the request's
 * existing types and replaces the request's array in one write at the end. The notification
 * helpers share one dictionary keyed by role, so several accessorials can merge their events into
 * one specification.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WeltaZo.Carriers.Fxf.Transaction.V20.Proxy.Ship;
using WeltaZo.Core;
using WeltaZo.Environment;
using WeltaZo.Global;
using WeltaZo.Integration.DataObjects.Billing;
using WeltaZo.Integration.DataObjects.Catalog;
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.DataObjects.Rating;
using WeltaZo.Integration.DataObjects.Shipping;
using WeltaZo.Packing;

namespace WeltaZo.Subscription.Carriers.Fxf.Transaction.V20.CloneV20.RequestProcessors.ShipMasterRequestProcessors
{
    /// <summary>
    /// Request processor for US shipments. It adds no state of its own and relies on the base class
    /// for the accessorials, the shipment and helpers such as GetCurrencyCode, TrimArrayNulls and
    /// GetFirstNonEmptyValue.
    /// </summary>
    internal class UnitedStatesShipMasterRequestProcessor : MasterShipRequestProcessor
    {
        #region Constructor
        /// <summary>
        /// Passes every argument straight to the base constructor; the fields this class later
        /// reads, such as accessorials and Shipment, come from there.
        /// </summary>
        public UnitedStatesShipMasterRequestProcessor(Site site, FedexWebServicesCredential fwsCredentials, FxfAccountProperties accountProperties, CarrierFedexService service, Shipment shipment, Package package, Accessorials accessorials, FreightUnit freightUnit, int currentHandlingUnit) :
            base(site, fwsCredentials, accountProperties, service, shipment, package, accessorials, freightUnit, currentHandlingUnit)
        {
        }
        #endregion

        #region Method Overrides
        /// <summary>
        /// Performs additional changes to the request that are specific to this processor/location.
        /// </summary>
        /// <param name="request">The request to change.</param>
        public override void ApplyAdditionalRequestChanges(ProcessShipmentRequest request)
        {
            // With no RequestedShipment there is nothing to attach services to, so the request is
            // returned unchanged.
            if (request.RequestedShipment == null)
            {
                return;
            }

            if (request.RequestedShipment.SpecialServicesRequested == null)
            {
                // Created up front so the COD and notification assignments below always have an
                // object to write into.
                request.RequestedShipment.SpecialServicesRequested = new ShipmentSpecialServicesRequested();
            }

            // Existing types are copied in first so that services set earlier survive the final
            // overwrite of SpecialServiceTypes. New names are appended without checking for ones
            // already present.
            List<string> specialServices = new List<string>();
            if (request.RequestedShipment.SpecialServicesRequested.SpecialServiceTypes != null && request.RequestedShipment.SpecialServicesRequested.SpecialServiceTypes.Count() > 0)
            {
                specialServices.AddRange(request.RequestedShipment.SpecialServicesRequested.SpecialServiceTypes);
            }

            // DROPOFF TYPE
            Accessorial dropoffType = accessorials.FindAccessorialByName("Drop Off Type");
            // The comparisons are exact and case-sensitive, so "b" matches nothing. Any value
            // other than B, D, P, C or S leaves DropoffType as the request already had it.
            if (dropoffType != null)
            {
                if (dropoffType.ControlValue == "B")
                {
                    request.RequestedShipment.DropoffType = DropoffType.BUSINESS_SERVICE_CENTER;
                }
                if (dropoffType.ControlValue == "D")
                {
                    request.RequestedShipment.DropoffType = DropoffType.DROP_BOX;
                }
                if (dropoffType.ControlValue == "P")
                {
                    request.RequestedShipment.DropoffType = DropoffType.REGULAR_PICKUP;
                }
                if (dropoffType.ControlValue == "C")
                {
                    request.RequestedShipment.DropoffType = DropoffType.REQUEST_COURIER;
                }
                if (dropoffType.ControlValue == "S")
                {
                    request.RequestedShipment.DropoffType = DropoffType.STATION;
                }
            }

            // COD
            Accessorial cod = accessorials.FindAccessorialByName("Collect On Delivery");
            // COD is built here only when the accessorial's definition carries no special service
            // type. A COD accessorial whose definition names a service type is skipped entirely,
            // including its address and COD Type handling.
            if (cod != null && cod.Definition.SpecialServiceType == SpecialServiceType.None)
            {
                // Company check is the fallback. The comparisons below ignore case, so "m" selects
                // guaranteed funds, and a null or unknown value keeps company check.
                CodCollectionType collectionType = CodCollectionType.COMPANY_CHECK;
                if (String.Compare(cod.ControlValue, "C", true) == 0)
                {
                    collectionType = CodCollectionType.COMPANY_CHECK;
                }
                if (String.Compare(cod.ControlValue, "P", true) == 0)
                {
                    collectionType = CodCollectionType.PERSONAL_CHECK;
                }
                if (String.Compare(cod.ControlValue, "M", true) == 0)
                {
                    collectionType = CodCollectionType.GUARANTEED_FUNDS;
                }

                decimal collectionAmount = 0;
                // A failed parse sets the amount to 0 and does not throw. For example, "125.50"
                // gives 125.50, while "" or "solmeren" gives 0.
                Decimal.TryParse(cod.ControlValue2, out collectionAmount);

                // The COD name is added to the list here, but it only reaches the request at the
                // final write of SpecialServiceTypes.
                specialServices.Add(ShipmentSpecialServiceType.COD.ToString());
                // The currency comes from the recipient's country code, so this step expects
                // Recipient.Address to be filled in by the time it runs.
                request.RequestedShipment.SpecialServicesRequested.CodDetail = new CodDetail()
                {
                    CollectionType = collectionType,
                    CodCollectionAmount = new Money()
                    {
                        Amount = collectionAmount,
                        Currency = GetCurrencyCode(request.RequestedShipment.Recipient.Address.CountryCode)
                    }
                };

                // COD ADDRESS
                WeltaZo.Integration.DataObjects.Shipping.Address address = this.Shipment.ShipmentInfo.ReferenceAddresses.FirstOrDefault(x => x.AddressType == AddressType.CashOnDelivery);
                // Only the first reference address of type CashOnDelivery is used. Without one,
                // CodDetail is still sent but has no CodRecipient.
                if (address != null)
                {
                    CodDetail codDetail = request.RequestedShipment.SpecialServicesRequested.CodDetail;
                    // The country is looked up from the address's CountryName using the Alpha3 ISO
                    // type and then sent as its alpha-2 code. For the person name, ContactName is
                    // passed ahead of CustomerName.
                    codDetail.CodRecipient = new Party()
                    {
                        // ADDRESS
                        Address = new WeltaZo.Carriers.Fxf.Transaction.V20.Proxy.Ship.Address()
                        {
                            StreetLines = TrimArrayNulls(new string[] { address.AddressLine1, address.AddressLine2, address.AddressLine3 }),
                            City = address.City,
                            StateOrProvinceCode = address.State,
                            PostalCode = address.PostalCode,
                            CountryCode = Country.FindCountry(address.CountryName, CountryIsoType.Alpha3).IsoAlpha2
                        },

                        // CONTACT
                        Contact = new WeltaZo.Carriers.Fxf.Transaction.V20.Proxy.Ship.Contact()
                        {
                            CompanyName = address.CompanyName,
                            PersonName = GetFirstNonEmptyValue(address.ContactName, address.CustomerName),
                            PhoneNumber = address.PhoneNumber,
                            FaxNumber = address.FaxNumber,
                            EMailAddress = address.EmailAddress
                        }
                    };
                }

                #region "COD TYPE"
                // COD Type is only read inside the COD branch, so it has no effect unless the COD
                // detail above was built.
                if (this.accessorials.IsAccessorialPresent("COD Type"))
                {
                    Accessorial codType = this.accessorials.FindAccessorialByName("COD Type");
                    var addTransportationChargesDetail = new CodAddTransportationChargesDetail();
                    // "01" and "02" differ only in the charge basis, and both bill against the
                    // account rate. With any other value an empty detail is still attached, and
                    // its Specified flags stay false.
                    if (codType.ControlValue == "01")
                    {
                        addTransportationChargesDetail.ChargeBasis = CodAddTransportationChargeBasisType.COD_SURCHARGE;
                        addTransportationChargesDetail.ChargeBasisSpecified = true;
                        addTransportationChargesDetail.RateTypeBasis = RateTypeBasisType.ACCOUNT;
                        addTransportationChargesDetail.RateTypeBasisSpecified = true;

                    }
                    if (codType.ControlValue == "02")
                    {
                        addTransportationChargesDetail.ChargeBasis = CodAddTransportationChargeBasisType.NET_CHARGE;
                        addTransportationChargesDetail.ChargeBasisSpecified = true;
                        addTransportationChargesDetail.RateTypeBasis = RateTypeBasisType.ACCOUNT;
                        addTransportationChargesDetail.RateTypeBasisSpecified = true;
                    }

                    request.RequestedShipment.SpecialServicesRequested.CodDetail.AddTransportationChargesDetail = addTransportationChargesDetail;
                }
                #endregion
            }

            // FUTURE DAY SHIPMENT
            if (this.Shipment.ShipmentInfo.ShipDateTime.Date.CompareTo(DateTime.Now.Date) > 0)
            {
                // Service is necessary if (and only if) the shipment date is future
                specialServices.Add(ShipmentSpecialServiceType.FUTURE_DAY_SHIPMENT.ToString());
            }

            // FOOD
            if (accessorials.IsAccessorialPresent("Food"))
            {
                // Food, inside delivery and inside pickup depend only on whether the accessorial
                // is present. Their control values are not read.
                specialServices.Add(ShipmentSpecialServiceType.FOOD.ToString());
            }

            // INSIDE DELIVERY
            if (accessorials.IsAccessorialPresent("Inside Delivery"))
            {
                specialServices.Add(ShipmentSpecialServiceType.INSIDE_DELIVERY.ToString());
            }

            // INSIDE PICKUP
            if (accessorials.IsAccessorialPresent("Inside Pickup"))
            {
                specialServices.Add(ShipmentSpecialServiceType.INSIDE_PICKUP.ToString());
            }

            // EVENT NOTIFICATION
            ShipmentEventNotificationDetail eventNotificationDetail = GetEventNotificationDetail();
            if (eventNotificationDetail != null)
            {
                specialServices.Add(ShipmentSpecialServiceType.EVENT_NOTIFICATION.ToString());
                request.RequestedShipment.SpecialServicesRequested.EventNotificationDetail = eventNotificationDetail;
            }

            // Replaces the original array with the combined list. The order is the existing types,
            // then COD, future day, food, inside delivery, inside pickup and event notification,
            // each only where its condition held.
            request.RequestedShipment.SpecialServicesRequested.SpecialServiceTypes = specialServices.ToArray();
        }

        #region "Event Notification"
        /// <summary>
        /// Builds one per-shipment email notification block from three accessorials: delivery,
        /// exception and ship. It returns null when none of them produced a notification.
        /// </summary>
        private ShipmentEventNotificationDetail GetEventNotificationDetail()
        {
            ShipmentEventNotificationDetail eventNotificationDetail = new ShipmentEventNotificationDetail()
            {
                AggregationType = ShipmentNotificationAggregationType.PER_SHIPMENT,
                AggregationTypeSpecified = true,
                PersonalMessage = string.Empty
            };

            // Keyed by role so repeated calls for the same role reuse and extend one specification
            // instead of adding duplicates.
            Dictionary<ShipmentNotificationRoleType, ShipmentEventNotificationSpecification> notifications = new Dictionary<ShipmentNotificationRoleType, ShipmentEventNotificationSpecification>();

            Accessorial deliveryNotification = accessorials.FindAccessorialByName("Email Notification - Delivery");
            if (deliveryNotification != null)
            {
                // The address in ControlValue3 is passed ahead of the ship-to email. When both are
                // empty the accessorial is ignored. The upper-cased ControlValue becomes the
                // language code.
                string email = GetFirstNonEmptyValue(deliveryNotification.ControlValue3, this.Shipment.ShipmentInfo.ShipToAddress.EmailAddress);
                if (!string.IsNullOrEmpty(email))
                {
                    // All three notifications use the RECIPIENT role, so they merge into one
                    // specification whose Events collect each type. Because each call replaces
                    // NotificationDetail, the last one that runs decides the email and language.
                    // If Delivery and Ship are both configured with different addresses, the Ship
                    // address is the one sent.
                    this.SetNotification(notifications, ShipmentNotificationRoleType.RECIPIENT, NotificationEventType.ON_DELIVERY, email,
                        (deliveryNotification.ControlValue ?? string.Empty).ToUpper());
                }
            }

            Accessorial exceptionNotification = accessorials.FindAccessorialByName("Email Notification - Exception");
            if (exceptionNotification != null)
            {
                string email = GetFirstNonEmptyValue(exceptionNotification.ControlValue3, this.Shipment.ShipmentInfo.ShipToAddress.EmailAddress);
                if (!string.IsNullOrEmpty(email))
                {
                    this.SetNotification(notifications, ShipmentNotificationRoleType.RECIPIENT, NotificationEventType.ON_EXCEPTION, email,
                        (exceptionNotification.ControlValue ?? string.Empty).ToUpper());
                }
            }

            Accessorial shipmentNotification = accessorials.FindAccessorialByName("Email Notification - Ship");
            if (shipmentNotification != null)
            {
                string email = GetFirstNonEmptyValue(shipmentNotification.ControlValue3, this.Shipment.ShipmentInfo.ShipToAddress.EmailAddress);
                if (!string.IsNullOrEmpty(email))
                {
                    this.SetNotification(notifications, ShipmentNotificationRoleType.RECIPIENT, NotificationEventType.ON_SHIPMENT, email,
                        (shipmentNotification.ControlValue ?? string.Empty).ToUpper());
                }
            }

            // With only the RECIPIENT role in use, the resulting array holds at most one
            // specification.
            if (notifications.Count() > 0)
            {
                eventNotificationDetail.EventNotifications = notifications.Select(x => x.Value).ToArray();
                return eventNotificationDetail;
            }

            return null;
        }
        /// <summary>
        /// Single-event convenience overload that wraps the event in a one-element array and
        /// delegates to the array version.
        /// </summary>
        private void SetNotification(
            Dictionary<ShipmentNotificationRoleType, ShipmentEventNotificationSpecification> notifications,
            ShipmentNotificationRoleType roleType,
            NotificationEventType eventType,
            string email,
            string languageCode)
        {
            this.SetNotification(notifications, roleType, new[] { eventType }, email, languageCode);
        }
        /// <summary>
        /// Gets or creates the role's specification and merges in the events without duplicating
        /// them. It then overwrites the whole NotificationDetail with an email detail for this
        /// address. The earlier address and language for the role are lost.
        /// </summary>
        private void SetNotification(
            Dictionary<ShipmentNotificationRoleType, ShipmentEventNotificationSpecification> notifications,
            ShipmentNotificationRoleType roleType,
            NotificationEventType[] eventTypes,
            string email,
            string languageCode)
        {
            ShipmentEventNotificationSpecification notification = this.GetEventNotification(notifications, roleType);

            foreach (NotificationEventType eventType in eventTypes)
            {
                this.AddEventType(notification, eventType);
            }

            notification.NotificationDetail = new NotificationDetail()
            {
                NotificationType = NotificationType.EMAIL,
                NotificationTypeSpecified = true,
                EmailDetail = new EMailDetail()
                {
                    EmailAddress = email,
                    Name = ""
                },
                Localization = new Localization()
                {
                    LanguageCode = string.IsNullOrEmpty(languageCode) ? "EN" : languageCode
                }
            };
        }
        /// <summary>
        /// Returns the role's existing specification, or creates and registers a new one. A new
        /// specification is marked with its role and HTML format, so those values are set once per
        /// role.
        /// </summary>
        private ShipmentEventNotificationSpecification GetEventNotification(Dictionary<ShipmentNotificationRoleType, ShipmentEventNotificationSpecification> notifications, ShipmentNotificationRoleType roleType)
        {
            if (notifications.ContainsKey(roleType))
            {
                return notifications[roleType];
            }

            ShipmentEventNotificationSpecification sens = new ShipmentEventNotificationSpecification();
            sens.Role = roleType;
            sens.RoleSpecified = true;
            sens.FormatSpecification = new ShipmentNotificationFormatSpecification() { Type = NotificationFormatType.HTML, TypeSpecified = true };
            notifications.Add(roleType, sens);
            return sens;
        }
        /// <summary>
        /// Rebuilds the Events array with the new type appended only if absent, keeping earlier
        /// order. Events [ON_DELIVERY] plus ON_EXCEPTION gives [ON_DELIVERY, ON_EXCEPTION], and
        /// adding ON_DELIVERY again leaves it unchanged.
        /// </summary>
        private void AddEventType(ShipmentEventNotificationSpecification notification, NotificationEventType eventType)
        {
            List<NotificationEventType> eventTypes = new List<NotificationEventType>();
            // Events is null on a newly created specification, so the copy is skipped and the list
            // starts empty.
            if (notification.Events != null)
            {
                eventTypes.AddRange(notification.Events);
            }
            if (!eventTypes.Any(x => x == eventType))
            {
                eventTypes.Add(eventType);
            }

            notification.Events = eventTypes.ToArray();
        }
        #endregion

        #endregion
    }
}
