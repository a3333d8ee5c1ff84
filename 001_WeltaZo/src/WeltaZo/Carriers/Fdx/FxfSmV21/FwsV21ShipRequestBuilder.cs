/*
 * Builds the special-services part of an open-shipment request from the shipment's named options,
 * the site service flags and the shipment's reference addresses, and adds a check that reads an
 * app setting about ship-time conversion. BuildSpecialServices gathers service types in a local
 * list and fills matching detail objects on one ShipmentSpecialServicesRequested as it goes. It
 * then converts that list to strings at the end. Several option blocks share and lazily create
 * ReturnShipmentDetail, so their order decides which values survive. The method also writes to the
 * shipper party passed in when a printed return label is requested.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Configuration;

using at;
using Fz;
using WeltaZo.Carriers.Fdx.Fws.V21.Proxy.OpenShip;
using WeltaZo.Integration.DataObjects.Shipping;

namespace cxP
{
    partial class OpenShipmentRequestBuilder
    {
        /// <summary>
        /// Each option block is independent and checks shipmentOptions by name. Blocks that reuse a
        /// detail object run in order, so a later block can overwrite what an earlier one set. The
        /// shipper argument is changed in place by the return-label block, and recipient must have
        /// a non-null Address whenever COD applies.
        /// </summary>
        private ShipmentSpecialServicesRequested BuildSpecialServices(Party shipper, Party recipient)
        {
            var specialService = new ShipmentSpecialServicesRequested();
            // Collects service types in insertion order. Most blocks add their type
            // unconditionally, so the list can hold a type more than once; only the
            // home-delivery-premium and third-party-consignee blocks check for an existing entry.
            var serviceList = new List<ShipmentSpecialServiceType>();
            // When siteService.ctA is true, FEDEX_ONE_RATE goes first in the list. The same flag
            // is checked again in the hold-at-location block.
            if (siteService.ctA)
            {
                serviceList.Add(ShipmentSpecialServiceType.FEDEX_ONE_RATE);
            }

            // The plain COD option takes precedence, and the electronic variant is looked up only
            // when the first lookup gives null.
            var codService = shipmentOptions.FindByName("Collect On Delivery");
            if (codService == null)
                codService = shipmentOptions.FindByName("Electronic Collect On Delivery");

            // COD detail is built only when the found option's Service.SpecialServiceType is
            // NotApplicable. An option with any other type adds no COD entry and no CodDetail.
            if (codService != null && codService.Service.SpecialServiceType == SpecialServiceType.NotApplicable)
            {
                var codCollectionType = CodCollectionType.ANY;
                // Maps the single-letter option value to a collection type: "C" gives CASH and "M"
                // gives GUARANTEED_FUNDS. "N" and any other or null value keep the ANY default.
                switch (codService.OptionValue)
                {
                    case "C":
                        codCollectionType = CodCollectionType.CASH;
                        break;
                    case "M":
                        codCollectionType = CodCollectionType.GUARANTEED_FUNDS;
                        break;
                    case "N":
                        codCollectionType = CodCollectionType.ANY;
                        break;
                }

                var amt = 0.00m;
                // TryParse leaves amt at 0 when Amount is null or not a number, so an unparsable
                // amount still sends a COD of 0 rather than failing. For example, "12.50" gives
                // 12.50 and "abc" gives 0.
                decimal.TryParse(codService.Amount, out amt);
                serviceList.Add(ShipmentSpecialServiceType.COD);
                specialService.CodDetail = new CodDetail
                {
                    CollectionType = codCollectionType,
                    CollectionTypeSpecified = true,
                    CodCollectionAmount = new Money
                    {
                        Amount = amt,
                        Currency = GetDutiesPayingCurrency(recipient.Address.CountryCode)
                    }
                };

                // Only the first reference address typed as a COD pickup address is used. Without
                // one, CodRecipient stays unset and the COD detail is still sent.
                var addy = shipment.ShipmentInfo.ReferenceAddresses.FirstOrDefault(x => x.AddressType == AddressType.CodPickupAddress);
                if (addy != null)
                {
                    specialService.CodDetail.CodRecipient = new Party
                    {
                        Address = new WeltaZo.Carriers.Fdx.Fws.V21.Proxy.OpenShip.Address
                        {
                            StreetLines = GetAddressLines(addy.AddressLine1, addy.AddressLine2, addy.AddressLine3),
                            City = addy.City,
                            StateOrProvinceCode = addy.State,
                            PostalCode = addy.PostalCode,
                            CountryCode = RatingLookups.CountryLookup.ResolveCountry(addy.CountryName).IsoAlpha2
                        },
                        Contact = new WeltaZo.Carriers.Fdx.Fws.V21.Proxy.OpenShip.Contact
                        {
                            CompanyName = addy.CompanyName,
                            PersonName = FirstNotEmpty(addy.ContactName, addy.CustomerName),
                            PhoneNumber = addy.PhoneNumber,
                            FaxNumber = addy.FaxNumber,
                            EMailAddress = addy.EmailAddress
                        }
                    };
                }

                // The add-freight-charges detail is attached only inside the COD block, so it has
                // no effect when COD itself was not built.
                if (shipmentOptions.ContainsName("C.O.D. Add Freight Charges"))
                {
                    var freightService = shipmentOptions.FindByName("C.O.D. Add Freight Charges");
                    var value = new CodAddTransportationChargesDetail();
                    // The charge basis level is always SUM_OF_PACKAGES. The option value then
                    // picks the charge basis and rate type: "01" and "02" give NET_FREIGHT, "03"
                    // and "04" give COD_SURCHARGE, and "05" and "06" give NET_CHARGE. Odd codes
                    // use ACCOUNT rates and even codes use LIST rates.
                    value.ChargeBasisLevel = WeltaZo.Carriers.Fdx.Fws.V21.Proxy.OpenShip.ChargeBasisLevelType.SUM_OF_PACKAGES;
                    value.ChargeBasisLevelSpecified = true;
                    if (freightService.OptionValue == "01")
                    {
                        value.ChargeBasis = CodAddTransportationChargeBasisType.NET_FREIGHT;
                        value.ChargeBasisSpecified = true;
                        value.RateTypeBasis = RateTypeBasisType.ACCOUNT;
                        value.RateTypeBasisSpecified = true;
                    }
                    if (freightService.OptionValue == "02")
                    {
                        value.ChargeBasis = CodAddTransportationChargeBasisType.NET_FREIGHT;
                        value.ChargeBasisSpecified = true;
                        value.RateTypeBasis = RateTypeBasisType.LIST;
                        value.RateTypeBasisSpecified = true;
                    }
                    if (freightService.OptionValue == "03")
                    {
                        value.ChargeBasis = CodAddTransportationChargeBasisType.COD_SURCHARGE;
                        value.ChargeBasisSpecified = true;
                        value.RateTypeBasis = RateTypeBasisType.ACCOUNT;
                        value.RateTypeBasisSpecified = true;
                    }
                    if (freightService.OptionValue == "04")
                    {
                        value.ChargeBasis = CodAddTransportationChargeBasisType.COD_SURCHARGE;
                        value.ChargeBasisSpecified = true;
                        value.RateTypeBasis = RateTypeBasisType.LIST;
                        value.RateTypeBasisSpecified = true;
                    }
                    if (freightService.OptionValue == "05")
                    {
                        value.ChargeBasis = CodAddTransportationChargeBasisType.NET_CHARGE;
                        value.ChargeBasisSpecified = true;
                        value.RateTypeBasis = RateTypeBasisType.ACCOUNT;
                        value.RateTypeBasisSpecified = true;
                    }
                    if (freightService.OptionValue == "06")
                    {
                        value.ChargeBasis = CodAddTransportationChargeBasisType.NET_CHARGE;
                        value.ChargeBasisSpecified = true;
                        value.RateTypeBasis = RateTypeBasisType.LIST;
                        value.RateTypeBasisSpecified = true;
                    }
                    // A value outside "01" to "06" still attaches the detail, but with only the
                    // basis level set and both Specified flags false.
                    specialService.CodDetail.AddTransportationChargesDetail = value;
                }
            }

            if (shipmentOptions.ContainsName("Food"))
            {
                serviceList.Add(ShipmentSpecialServiceType.FOOD);
            }

            if (shipmentOptions.ContainsName("Print Return Label"))
            {
                var lbl = shipmentOptions.FindByName("Print Return Label");
                serviceList.Add(ShipmentSpecialServiceType.RETURN_SHIPMENT);
                // Created only if absent, so this block, the email-label block and the
                // returns-clearance block all fill one shared ReturnShipmentDetail.
                if (specialService.ReturnShipmentDetail == null) { specialService.ReturnShipmentDetail = new ReturnShipmentDetail(); }
                specialService.ReturnShipmentDetail.ReturnType = ReturnType.PRINT_RETURN_LABEL;
                specialService.ReturnShipmentDetail.ReturnTypeSpecified = true;
                // The RMA reason comes from the option's SecondValue as given, and can be null.
                specialService.ReturnShipmentDetail.Rma = new Rma
                {
                    Reason = lbl.SecondValue
                };

                // Mutates the caller's shipper party: its residential flag and Specified flag are
                // copied from the recipient's address.
                shipper.Address.Residential = recipient.Address.Residential;
                shipper.Address.ResidentialSpecified = recipient.Address.ResidentialSpecified;
            }

            if (shipmentOptions.ContainsName("Email Return Label"))
            {
                // Runs after the print-label block, so when both options exist ReturnType ends as
                // PENDING and the RMA set above stays on the same detail.
                var lbl = shipmentOptions.FindByName("Email Return Label");
                serviceList.Add(ShipmentSpecialServiceType.RETURN_SHIPMENT);
                if (specialService.ReturnShipmentDetail == null) { specialService.ReturnShipmentDetail = new ReturnShipmentDetail(); }
                specialService.ReturnShipmentDetail.ReturnType = ReturnType.PENDING;
                specialService.ReturnShipmentDetail.ReturnTypeSpecified = true;
                specialService.ReturnShipmentDetail.ReturnEMailDetail = new ReturnEMailDetail
                {
                    MerchantPhoneNumber = shipment.ShipmentInfo.ShipFromAddress.PhoneNumber
                };
                if (shipmentOptions.ContainsName("Saturday Delivery"))
                {
                    specialService.ReturnShipmentDetail.ReturnEMailDetail.AllowedSpecialServices = new[] { ReturnEMailAllowedSpecialServiceType.SATURDAY_DELIVERY };
                }
                if (shipmentOptions.ContainsName("Saturday Pickup"))
                {
                    specialService.ReturnShipmentDetail.ReturnEMailDetail.AllowedSpecialServices = new[] { ReturnEMailAllowedSpecialServiceType.SATURDAY_PICKUP };
                }
                if (specialService.PendingShipmentDetail == null) { specialService.PendingShipmentDetail = new PendingShipmentDetail(); }
                // The pending shipment expires 30 days after the local current time at the moment
                // the request is built. For example, a request built on the 1st at 09:00 expires
                // on the 31st at 09:00.
                specialService.PendingShipmentDetail.ExpirationDate = System.DateTime.Now.AddDays(30);
                specialService.PendingShipmentDetail.ExpirationDateSpecified = true;
                specialService.PendingShipmentDetail.Type = PendingShipmentType.EMAIL;
                specialService.PendingShipmentDetail.EmailLabelDetail = new EMailLabelDetail
                {
                    Recipients = new[] { new EMailRecipient { EmailAddress = lbl.SecondValue ?? string.Empty } }
                };
            }

            if (shipmentOptions.ContainsName("Hold At Location"))
            {
                shipmentOptions.FindByName("Hold At Location");
                // The hold-at-location service is added only when a reference address of that type
                // exists. The option alone adds nothing.
                var addy = shipment.ShipmentInfo.ReferenceAddresses.FirstOrDefault(x => x.AddressType == AddressType.HoldAtLocationAddress);
                if (addy != null)
                {
                    serviceList.Add(ShipmentSpecialServiceType.HOLD_AT_LOCATION);

                    specialService.HoldAtLocationDetail = new HoldAtLocationDetail
                    {
                        LocationContactAndAddress = new ContactAndAddress
                        {
                            Contact = new WeltaZo.Carriers.Fdx.Fws.V21.Proxy.OpenShip.Contact
                            {
                                CompanyName = addy.CompanyName,
                                PersonName = addy.ContactName,
                                PhoneNumber = addy.PhoneNumber,
                                FaxNumber = addy.FaxNumber,
                                EMailAddress = addy.EmailAddress
                            },
                            Address = new WeltaZo.Carriers.Fdx.Fws.V21.Proxy.OpenShip.Address
                            {
                                StreetLines = GetAddressLines(addy.AddressLine1, addy.AddressLine2, addy.AddressLine3),
                                City = addy.City,
                                StateOrProvinceCode = addy.State,
                                PostalCode = addy.PostalCode,
                                CountryCode = RatingLookups.CountryLookup.ResolveCountry(addy.CountryName).IsoAlpha2
                            }
                        },
                        PhoneNumber = addy.PhoneNumber
                    };

                    // The location type is set in up to three steps, and each later match
                    // overrides the earlier one: the siteService.ctA flag, then a known reference
                    // number, then the fax number.
                    if (siteService.ctA)
                    {
                        specialService.HoldAtLocationDetail.LocationType = FedExLocationType.FEDEX_EXPRESS_STATION;
                        specialService.HoldAtLocationDetail.LocationTypeSpecified = true;
                    }

                    // An empty or null reference number leaves LocationId unset and skips the
                    // reference-number type checks.
                    if (!string.IsNullOrEmpty(addy.ReferenceNumber))
                    {
                        specialService.HoldAtLocationDetail.LocationId = addy.ReferenceNumber;

                        if (IsFedexInternational())
                        {

                            // Compares the reference number ignoring case, so "ajmcv" matches.
                            // These two checks apply only when IsFedexInternational() is true.
                            if (string.Compare(addy.ReferenceNumber, "AJMCV", true) == 0)
                            {
                                specialService.HoldAtLocationDetail.LocationType = FedExLocationType.FEDEX_ONSITE;
                                specialService.HoldAtLocationDetail.LocationTypeSpecified = true;
                            }

                            if (string.Compare(addy.ReferenceNumber, "OLVAD", true) == 0)
                            {
                                specialService.HoldAtLocationDetail.LocationType = FedExLocationType.FEDEX_AUTHORIZED_SHIP_CENTER;
                                specialService.HoldAtLocationDetail.LocationTypeSpecified = true;
                            }
                        }
                    }


                    if (IsFedexInternational() && !string.IsNullOrEmpty(addy.FaxNumber))
                    {
                        // The address's FaxNumber text is passed to ParseEnum with
                        // FEDEX_AUTHORIZED_SHIP_CENTER as the second argument, and the result
                        // replaces any location type chosen above.
                        var type = App.Shipping.Support.ShipmentHelpers.ParseEnum<FedExLocationType>(addy.FaxNumber, FedExLocationType.FEDEX_AUTHORIZED_SHIP_CENTER);
                        specialService.HoldAtLocationDetail.LocationType = type;
                        specialService.HoldAtLocationDetail.LocationTypeSpecified = true;
                    }
                }
            }

            if (shipmentOptions.ContainsName("Saturday Delivery"))
            {
                serviceList.Add(ShipmentSpecialServiceType.SATURDAY_DELIVERY);
            }
            if (shipmentOptions.ContainsName("Saturday Pickup"))
            {
                serviceList.Add(ShipmentSpecialServiceType.SATURDAY_PICKUP);
            }
            if (shipmentOptions.ContainsName("Inside Delivery"))
            {
                serviceList.Add(ShipmentSpecialServiceType.INSIDE_DELIVERY);
            }
            if (shipmentOptions.ContainsName("Inside Pickup"))
            {
                serviceList.Add(ShipmentSpecialServiceType.INSIDE_PICKUP);
            }

            // A non-null result of cqO() adds EVENT_NOTIFICATION and is attached as the
            // notification detail. A null result adds neither.
            var eventNotifications = cqO();
            if (eventNotifications != null)
            {
                serviceList.Add(ShipmentSpecialServiceType.EVENT_NOTIFICATION);
                specialService.EventNotificationDetail = eventNotifications;
            }
            // The three home-delivery-premium options each replace HomeDeliveryPremiumDetail, so
            // when several are present the last one wins: Evening over Date Certain over
            // Appointment. The Contains check keeps the service type in the list only once.
            var deliveryPremiumService = shipmentOptions.FindByName("Appointment Home Delivery");
            if (deliveryPremiumService != null)
            {
                if (!serviceList.Contains(ShipmentSpecialServiceType.HOME_DELIVERY_PREMIUM))
                {
                    serviceList.Add(ShipmentSpecialServiceType.HOME_DELIVERY_PREMIUM);
                }
                specialService.HomeDeliveryPremiumDetail = new HomeDeliveryPremiumDetail
                {
                    HomeDeliveryPremiumType = HomeDeliveryPremiumType.APPOINTMENT,
                    HomeDeliveryPremiumTypeSpecified = true,
                    PhoneNumber = deliveryPremiumService.ThirdValue
                };
            }
            deliveryPremiumService = shipmentOptions.FindByName("Date Certain Home Delivery");
            if (deliveryPremiumService != null)
            {
                var deliveryDate = new DateTime();
                // Date Certain applies only when SecondValue parses as a date. An unparsable value
                // skips both the service type and the detail, leaving any Appointment detail set
                // above in place.
                if (DateTime.TryParse(deliveryPremiumService.SecondValue, out deliveryDate))
                {
                    if (!serviceList.Contains(ShipmentSpecialServiceType.HOME_DELIVERY_PREMIUM))
                    {
                        serviceList.Add(ShipmentSpecialServiceType.HOME_DELIVERY_PREMIUM);
                    }
                    specialService.HomeDeliveryPremiumDetail = new HomeDeliveryPremiumDetail
                    {
                        HomeDeliveryPremiumType = HomeDeliveryPremiumType.DATE_CERTAIN,
                        HomeDeliveryPremiumTypeSpecified = true,
                        Date = deliveryDate,
                        DateSpecified = true,
                        PhoneNumber = deliveryPremiumService.ThirdValue
                    };
                }
            }
            deliveryPremiumService = shipmentOptions.FindByName("Evening Home Delivery");
            if (deliveryPremiumService != null)
            {
                if (!serviceList.Contains(ShipmentSpecialServiceType.HOME_DELIVERY_PREMIUM))
                {
                    serviceList.Add(ShipmentSpecialServiceType.HOME_DELIVERY_PREMIUM);
                }
                specialService.HomeDeliveryPremiumDetail = new HomeDeliveryPremiumDetail
                {
                    HomeDeliveryPremiumType = HomeDeliveryPremiumType.EVENING,
                    HomeDeliveryPremiumTypeSpecified = true,
                    PhoneNumber = deliveryPremiumService.ThirdValue
                };
            }

            // Added only when the option exists and the type is not already in the list.
            if (shipmentOptions.ContainsName("Third Party Consignee") && !serviceList.Contains(ShipmentSpecialServiceType.THIRD_PARTY_CONSIGNEE))
            {
                serviceList.Add(ShipmentSpecialServiceType.THIRD_PARTY_CONSIGNEE);
            }

            var shipProp = shipmentOptions.FindByName("Returns Clearance");
            if (shipProp != null)
            {
                serviceList.Add(ShipmentSpecialServiceType.RETURNS_CLEARANCE);
                // Reuses the ReturnShipmentDetail made by either return-label block, if any, and
                // only adds the association to it.
                if (specialService.ReturnShipmentDetail == null)
                {
                    specialService.ReturnShipmentDetail = new ReturnShipmentDetail();
                }
                if (specialService.ReturnShipmentDetail.ReturnAssociation == null)
                {
                    specialService.ReturnShipmentDetail.ReturnAssociation = new ReturnAssociationDetail();
                }
                // The original tracking number comes from SecondValue. ShipDate is sent only when
                // ThirdValue parses as a date; otherwise its Specified flag stays false.
                specialService.ReturnShipmentDetail.ReturnAssociation.TrackingNumber = shipProp.SecondValue;
                var date = new DateTime();
                if (DateTime.TryParse(shipProp.ThirdValue, out date))
                {
                    specialService.ReturnShipmentDetail.ReturnAssociation.ShipDate = date;
                    specialService.ReturnShipmentDetail.ReturnAssociation.ShipDateSpecified = true;
                }
            }

            if (shipmentOptions.ContainsName("Pharmacy Delivery"))
            {
                serviceList.Add(ShipmentSpecialServiceType.PHARMACY_DELIVERY);
            }

            // Compares calendar dates only, in local time, so any package dated after today
            // triggers a future-day shipment. For example, today the 10th and a package on the
            // 11th gives CompareTo of 1, while a package later today on the 10th gives 0 and adds
            // nothing.
            if (shipment.ShipmentInfo.Packages.Any(x => x.ShipDateTime.Date.CompareTo(DateTime.Now.Date) > 0))
            {
                serviceList.Add(ShipmentSpecialServiceType.FUTURE_DAY_SHIPMENT);
            }
            // Each enum value is sent as its member name, for example FEDEX_ONE_RATE becomes
            // "FEDEX_ONE_RATE", in the order added. An empty list gives an empty array.
            specialService.SpecialServiceTypes = serviceList.Select(x => x.ToString()).ToArray();

            return specialService;
        }
        /// <summary>
        /// Returns false only when FwsDoNotConvertShipTime is present and parses as true, for
        /// example "True" or "true". A missing, unparsable or false setting gives true, so
        /// conversion is the default.
        /// </summary>
        static bool ShouldConvertShipTime()
        {
            var setting = ConfigurationManager.AppSettings["FwsDoNotConvertShipTime"];
            var doNotConvert = false;
            if (setting != null && bool.TryParse(setting, out doNotConvert))
            {
                if (doNotConvert) { return false; }
            }
            return true;
        }
    }
}
