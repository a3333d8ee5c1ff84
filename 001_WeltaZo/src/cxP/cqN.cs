/*
 * Fills the special-services section of an outgoing ship request from the accessorial entries that
 * WN returns by name. hp starts a fresh SpecialServicesRequested object and collects service-type
 * enum values in a list as each named entry is found. It attaches a detail object where a service
 * needs one: drop-off type, cash on delivery, return labels, hold at location, home delivery
 * premium and returns clearance. At the end it writes the list into the request as strings. The
 * notification part is built separately by BuildEventNotificationDetail. That method passes each
 * email notification through the AddNotification overloads to AddEmailNotification, which uses
 * CreateNotificationSpecification and AddEventType to grow a shared list of specifications.
 * Several branches share the same return and pending detail objects, so the order of the branches
 * in hp decides which values survive.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship;
using WeltaZo.Core;
using WeltaZo.Integration;
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.DataObjects.Rating;
using WeltaZo.Integration.DataObjects.Shipping;
using Address = WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.Address;
using cqF = cxP.cqF;

namespace cxP
{
    /// <summary>
    /// Subclass of cqF whose only behaviour of its own is the hp override and the private
    /// notification helpers below; it holds no fields.
    /// </summary>
    internal class cqN : cqF
    {
        /// <summary>
        /// Forwards all seven arguments unchanged to the cqF constructor and adds no state.
        /// </summary>
        public cqN(WeltaZo.Integration.Managers.Site site, cwp.FdxCredential fwsCredentials,
            FdxAccountProperties accountProperties, crw.cto service, WeltaZo.Core.Shipment shipment,
            WeltaZo.Integration.DataObjects.Shipping.Package package, App.Shipping.Support.ShipmentReferenceLookup accessorials)
            : base(site, fwsCredentials, accountProperties, service, shipment, package, accessorials)
        {
        }

        /// <summary>
        /// Mutates request in place and returns nothing. Every call that gets past the first check
        /// replaces SpecialServicesRequested outright, so any special services placed there before
        /// this call are lost.
        /// </summary>
        public override void hp(ProcessShipmentRequest request)
        {
            // With no RequestedShipment there is nothing to attach services to, so the request is
            // left exactly as it came in.
            if (request.RequestedShipment == null)
            {
                return;
            }

            // A new object means every detail property starts null here. The null checks further
            // down on ReturnShipmentDetail and PendingShipmentDetail only matter because several
            // branches in this same call can share one detail object.
            request.RequestedShipment.SpecialServicesRequested = new ShipmentSpecialServicesRequested();

            // Service types are gathered here in the order the branches below run and are only
            // copied into the request at the very end. Branches that can meet an existing value
            // check Contains first so the type is not listed twice.
            List<ShipmentSpecialServiceType> specialServices = new List<ShipmentSpecialServiceType>();

            // The aa.ctA flag is read twice in this method: here to add the one-rate service, and
            // again in the hold-at-location branch to pick the station location type.
            if (aa.ctA)
            {
                specialServices.Add(ShipmentSpecialServiceType.FEDEX_ONE_RATE);
            }

            App.Shipping.Support.ReferenceValue accessorial;

            // The entry's OptionValue is a one-letter code compared case-sensitively with ==. "B",
            // "D", "P", "C" and "S" each choose one drop-off type, so at most one assignment runs.
            // Any other code, a null OptionValue or a missing entry leaves DropoffType as it
            // already was on the request.
            accessorial = WN.FindByName("Drop Off Type");

            if (accessorial != null)
            {
                if (accessorial.OptionValue == "B")
                {
                    request.RequestedShipment.DropoffType = DropoffType.BUSINESS_SERVICE_CENTER;
                }
                if (accessorial.OptionValue == "D")
                {
                    request.RequestedShipment.DropoffType = DropoffType.DROP_BOX;
                }
                if (accessorial.OptionValue == "P")
                {
                    request.RequestedShipment.DropoffType = DropoffType.REGULAR_PICKUP;
                }
                if (accessorial.OptionValue == "C")
                {
                    request.RequestedShipment.DropoffType = DropoffType.REQUEST_COURIER;
                }
                if (accessorial.OptionValue == "S")
                {
                    request.RequestedShipment.DropoffType = DropoffType.STATION;
                }
            }

            // The plain cash-on-delivery entry takes priority. The electronic variant is looked up
            // only when the plain one is missing, so if both exist the electronic one is ignored.
            accessorial = WN.FindByName("Collect On Delivery");
            if (accessorial == null)
            {
                accessorial = WN.FindByName("Electronic Collect On Delivery");
            }

            // The entry must also have a service of the cash-on-delivery kind. If it does not, the
            // whole block is skipped, including the add-freight-charges detail nested inside it.
            if (accessorial != null &&
                accessorial.Service.SpecialServiceType == SpecialServiceType.CashOnDelivery)
            {
                // Defaults to ANY. "C" selects CASH, "M" selects GUARANTEED_FUNDS, and "N" or any
                // unrecognised code keeps ANY.
                var codCollectionType = CodCollectionType.ANY;
                switch (accessorial.OptionValue)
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
                    default:
                        break;
                }

                // decimal.TryParse uses the current culture and sets the out value to 0 on
                // failure. A null, empty or unparsable Amount therefore sends a collection amount
                // of 0 instead of throwing; for example "abc" gives 0.
                decimal codCollectAmount = 0;
                decimal.TryParse(accessorial.Amount, out codCollectAmount);

                specialServices.Add(ShipmentSpecialServiceType.COD);

                // The currency is whatever cqI returns for the recipient's country code. This
                // dereferences Recipient.Address, so the request must already carry a recipient
                // with an address before hp runs.
                request.RequestedShipment.SpecialServicesRequested.CodDetail = new CodDetail()
                {
                    CollectionType = codCollectionType,
                    CodCollectionAmount = new Money()
                    {
                        Amount = codCollectAmount,
                        Currency = cqI(request.RequestedShipment.Recipient.Address.CountryCode)
                    }
                };

                // Only the first reference address typed CodRecipient is used. If there is none,
                // CodDetail.CodRecipient stays unset and the COD detail goes without a separate
                // payee.
                var addressCodRecipient =
                    rq.ShipmentInfo.ReferenceAddresses.FirstOrDefault(
                        x => x.AddressType == WeltaZo.Integration.DataObjects.Shipping.AddressType.CodRecipient);

                if (addressCodRecipient != null)
                {
                    // The three address lines pass through ciL, and the country name is resolved
                    // to its two-letter ISO code through the rating country lookup. PersonName
                    // comes from fk applied to the contact name and the customer name.
                    request.RequestedShipment.SpecialServicesRequested.CodDetail.CodRecipient = new Party()
                    {
                        Address = new Address()
                        {
                            StreetLines = ciL(addressCodRecipient.AddressLine1, addressCodRecipient.AddressLine2,
                                addressCodRecipient.AddressLine3),
                            City = addressCodRecipient.City,
                            StateOrProvinceCode = addressCodRecipient.State,
                            PostalCode = addressCodRecipient.PostalCode,
                            CountryCode =
                                RatingLookups.CountryLookup.ResolveCountry(addressCodRecipient.CountryName, CountryIsoType.IsoAlpha2).IsoAlpha2
                        },
                        Contact = new Contact()
                        {
                            CompanyName = addressCodRecipient.CompanyName,
                            PersonName = fk(addressCodRecipient.ContactName, addressCodRecipient.CustomerName),
                            PhoneNumber = addressCodRecipient.PhoneNumber,
                            FaxNumber = addressCodRecipient.FaxNumber,
                            EMailAddress = addressCodRecipient.EmailAddress
                        }
                    };
                }

                // Reached only when the COD branch above ran; a freight-charges entry without a
                // COD entry adds nothing. The entry's OptionValue picks the charge basis and the
                // rate type.
                if (WN.ContainsName("C.O.D. Add Freight Charges"))
                {
                    var codAddFreightChargesAccessorial = WN.FindByName("C.O.D. Add Freight Charges");

                    CodAddTransportationChargesDetail codAddFreightChargesDetail =
                        new CodAddTransportationChargesDetail();
                    // The charge basis level is always SUM_OF_PACKAGES, whatever the option code
                    // is.
                    codAddFreightChargesDetail.ChargeBasisLevel = ChargeBasisLevelType.SUM_OF_PACKAGES;
                    // In this proxy each value-type field has a matching ...Specified flag, and
                    // XML serialization writes the field only when that flag is true. Without it
                    // the field would be left out of the request.
                    codAddFreightChargesDetail.ChargeBasisLevelSpecified = true;

                    // Codes "01" to "06" work in pairs. "01"/"02" mean NET_FREIGHT, "03"/"04" mean
                    // COD_SURCHARGE and "05"/"06" mean NET_CHARGE; the odd code of each pair uses
                    // ACCOUNT rates and the even one uses LIST rates. For example, "04" gives
                    // COD_SURCHARGE with LIST. Any other code leaves both flags false, so only the
                    // level is sent.
                    if (codAddFreightChargesAccessorial.OptionValue == "01")
                    {
                        codAddFreightChargesDetail.ChargeBasis = CodAddTransportationChargeBasisType.NET_FREIGHT;
                        codAddFreightChargesDetail.ChargeBasisSpecified = true;

                        codAddFreightChargesDetail.RateTypeBasis = RateTypeBasisType.ACCOUNT;
                        codAddFreightChargesDetail.RateTypeBasisSpecified = true;
                    }
                    if (codAddFreightChargesAccessorial.OptionValue == "02")
                    {
                        codAddFreightChargesDetail.ChargeBasis = CodAddTransportationChargeBasisType.NET_FREIGHT;
                        codAddFreightChargesDetail.ChargeBasisSpecified = true;

                        codAddFreightChargesDetail.RateTypeBasis = RateTypeBasisType.LIST;
                        codAddFreightChargesDetail.RateTypeBasisSpecified = true;
                    }
                    if (codAddFreightChargesAccessorial.OptionValue == "03")
                    {
                        codAddFreightChargesDetail.ChargeBasis = CodAddTransportationChargeBasisType.COD_SURCHARGE;
                        codAddFreightChargesDetail.ChargeBasisSpecified = true;

                        codAddFreightChargesDetail.RateTypeBasis = RateTypeBasisType.ACCOUNT;
                        codAddFreightChargesDetail.RateTypeBasisSpecified = true;
                    }
                    if (codAddFreightChargesAccessorial.OptionValue == "04")
                    {
                        codAddFreightChargesDetail.ChargeBasis = CodAddTransportationChargeBasisType.COD_SURCHARGE;
                        codAddFreightChargesDetail.ChargeBasisSpecified = true;

                        codAddFreightChargesDetail.RateTypeBasis = RateTypeBasisType.LIST;
                        codAddFreightChargesDetail.RateTypeBasisSpecified = true;
                    }
                    if (codAddFreightChargesAccessorial.OptionValue == "05")
                    {
                        codAddFreightChargesDetail.ChargeBasis = CodAddTransportationChargeBasisType.NET_CHARGE;
                        codAddFreightChargesDetail.ChargeBasisSpecified = true;

                        codAddFreightChargesDetail.RateTypeBasis = RateTypeBasisType.ACCOUNT;
                        codAddFreightChargesDetail.RateTypeBasisSpecified = true;
                    }
                    if (codAddFreightChargesAccessorial.OptionValue == "06")
                    {
                        codAddFreightChargesDetail.ChargeBasis = CodAddTransportationChargeBasisType.NET_CHARGE;
                        codAddFreightChargesDetail.ChargeBasisSpecified = true;

                        codAddFreightChargesDetail.RateTypeBasis = RateTypeBasisType.LIST;
                        codAddFreightChargesDetail.RateTypeBasisSpecified = true;
                    }

                    // The detail is attached even when no code matched, so the request then
                    // carries only the SUM_OF_PACKAGES level.
                    request.RequestedShipment.SpecialServicesRequested.CodDetail.AddTransportationChargesDetail =
                        codAddFreightChargesDetail;
                }
            }

            // The presence of the entry is enough here; none of its values are read.
            if (WN.ContainsName("Food"))
            {
                specialServices.Add(ShipmentSpecialServiceType.FOOD);
            }

            // Turns the shipment into a printed return. The RMA reason comes from the entry's
            // SecondValue, and the shipper and recipient parties are swapped so the label runs
            // from the original recipient back to the original shipper.
            if (WN.ContainsName("Print Return Label"))
            {
                var reasonAccessorial = WN.FindByName("Print Return Label");

                specialServices.Add(ShipmentSpecialServiceType.RETURN_SHIPMENT);
                // The return detail is created only if missing, so a later branch in this call,
                // such as returns clearance, builds on the same object instead of replacing it.
                if (request.RequestedShipment.SpecialServicesRequested.ReturnShipmentDetail == null)
                {
                    request.RequestedShipment.SpecialServicesRequested.ReturnShipmentDetail =
                        new ReturnShipmentDetail();
                }

                request.RequestedShipment.SpecialServicesRequested.ReturnShipmentDetail.ReturnType = ReturnType.PRINT_RETURN_LABEL;
                request.RequestedShipment.SpecialServicesRequested.ReturnShipmentDetail.Rma = new Rma()
                {
                    Reason = reasonAccessorial.SecondValue
                };

                // Both parties, their Address objects and LabelSpecification must be non-null at
                // this point, or the lines below throw.
                Party shipper = request.RequestedShipment.Shipper;
                Party recipient = request.RequestedShipment.Recipient;

                // The residential flag is copied before the swap. After the swap the new
                // recipient, which is the original shipper, therefore carries the original
                // recipient's residential status. For example, a residential original recipient
                // makes the returned-to party residential as well.
                shipper.Address.Residential = recipient.Address.Residential;
                shipper.Address.ResidentialSpecified = recipient.Address.ResidentialSpecified;

                request.RequestedShipment.Shipper = recipient;
                request.RequestedShipment.Recipient = shipper;

                // The printed-label origin is cleared so it is not sent with the swapped parties.
                request.RequestedShipment.LabelSpecification.PrintedLabelOrigin = null;
            }

            // Sets up an emailed return as a pending shipment. The label address comes from
            // SecondValue, a line-item description from ThirdValue, and the merchant phone from
            // the ship-from address of rq.ShipmentInfo.
            if (WN.ContainsName("Email Return Label"))
            {
                var emailReturnLabelAccessorial = WN.FindByName("Email Return Label");

                specialServices.Add(ShipmentSpecialServiceType.RETURN_SHIPMENT);
                if (request.RequestedShipment.SpecialServicesRequested.ReturnShipmentDetail == null)
                {
                    request.RequestedShipment.SpecialServicesRequested.ReturnShipmentDetail =
                        new ReturnShipmentDetail();
                }
                // PENDING marks the return as waiting for the emailed label. The pending detail
                // below says how and for how long.
                request.RequestedShipment.SpecialServicesRequested.ReturnShipmentDetail.ReturnType = ReturnType.PENDING;
                request.RequestedShipment.SpecialServicesRequested.ReturnShipmentDetail.ReturnEMailDetail =
                    new ReturnEMailDetail()
                    {
                        MerchantPhoneNumber = rq.ShipmentInfo.ShipFromAddress.PhoneNumber
                    };

                if (WN.ContainsName("Saturday Delivery"))
                {
                    request.RequestedShipment.SpecialServicesRequested.ReturnShipmentDetail.ReturnEMailDetail.AllowedSpecialServices =
                        new ReturnEMailAllowedSpecialServiceType[]
                        {ReturnEMailAllowedSpecialServiceType.SATURDAY_DELIVERY};
                }

                if (WN.ContainsName("Saturday Pickup"))
                {
                    request.RequestedShipment.SpecialServicesRequested.ReturnShipmentDetail.ReturnEMailDetail.AllowedSpecialServices =
                        new ReturnEMailAllowedSpecialServiceType[]
                        {ReturnEMailAllowedSpecialServiceType.SATURDAY_PICKUP};
                }

                // Created only if missing, so that anything already on this object within the same
                // call is kept.
                if (request.RequestedShipment.SpecialServicesRequested.PendingShipmentDetail == null)
                {
                    request.RequestedShipment.SpecialServicesRequested.PendingShipmentDetail = new PendingShipmentDetail();
                }

                // The expiry is local time from DateTime.Now plus 30 days. For example, a request
                // built at 10:00 on one day expires at 10:00 thirty days later, with the time part
                // included.
                request.RequestedShipment.SpecialServicesRequested.PendingShipmentDetail.ExpirationDate =
                    DateTime.Now.AddDays(30);
                request.RequestedShipment.SpecialServicesRequested.PendingShipmentDetail.ExpirationDateSpecified = true;
                request.RequestedShipment.SpecialServicesRequested.PendingShipmentDetail.Type = PendingShipmentType.EMAIL;
                request.RequestedShipment.SpecialServicesRequested.PendingShipmentDetail.EmailLabelDetail =
                    new EMailLabelDetail()
                    {
                        Recipients =
                            new EMailRecipient[]
                            {new EMailRecipient() {EmailAddress = emailReturnLabelAccessorial.SecondValue ?? string.Empty}}
                    };

                // The line item is found by comparing SequenceNumber, ignoring case, with
                // rs.PackageIdentifier.PackageNumber turned into a string. A package number of 1
                // matches "1" but not "01". RequestedPackageLineItems must not be null here.
                var requestedPackageLineItem =
                    request.RequestedShipment.RequestedPackageLineItems.FirstOrDefault(
                        x => string.Compare(x.SequenceNumber, rs.PackageIdentifier.PackageNumber.ToString(), true) == 0);
                // When no line item matches, no description is set and the rest of the email
                // return setup still stands.
                if (requestedPackageLineItem != null)
                {
                    requestedPackageLineItem.ItemDescription = emailReturnLabelAccessorial.ThirdValue ?? string.Empty;
                }
            }

            // The entry alone is not enough. The hold-at-location service type and its detail are
            // added only when rq.ShipmentInfo also has a reference address of the FdxHal type.
            if (WN.ContainsName("Hold At Location"))
            {
                WN.FindByName("Hold At Location");

                var address =
                    rq.ShipmentInfo.ReferenceAddresses.FirstOrDefault(
                        x => x.AddressType == WeltaZo.Integration.DataObjects.Shipping.AddressType.FdxHal);

                if (address != null)
                {
                    specialServices.Add(ShipmentSpecialServiceType.HOLD_AT_LOCATION);

                    // The location contact and address are copied from that reference address. Its
                    // phone number is used both inside the contact and as the detail's own
                    // PhoneNumber.
                    request.RequestedShipment.SpecialServicesRequested.HoldAtLocationDetail = new HoldAtLocationDetail()
                    {
                        LocationContactAndAddress = new ContactAndAddress()
                        {
                            Contact = new Contact()
                            {
                                CompanyName = address.CompanyName,
                                PersonName = address.ContactName,
                                PhoneNumber = address.PhoneNumber,
                                FaxNumber = address.FaxNumber,
                                EMailAddress = address.EmailAddress
                            },
                            Address = new Address()
                            {
                                StreetLines = ciL(address.AddressLine1, address.AddressLine2,
                                    address.AddressLine3),
                                City = address.City,
                                StateOrProvinceCode = address.State,
                                PostalCode = address.PostalCode,
                                CountryCode =
                                    RatingLookups.CountryLookup.ResolveCountry(address.CountryName, CountryIsoType.IsoAlpha2).IsoAlpha2
                            }
                        },
                        PhoneNumber = address.PhoneNumber
                    };

                    // The location type can be set by up to three steps, in this order: the aa.ctA
                    // flag, the two fixed reference codes, and then the parsed FaxNumber.
                    // Whichever step runs last decides the value sent.
                    if (aa.ctA)
                    {
                        request.RequestedShipment.SpecialServicesRequested.HoldAtLocationDetail.LocationType =
                            FedExLocationType.FEDEX_EXPRESS_STATION;
                        request.RequestedShipment.SpecialServicesRequested.HoldAtLocationDetail.LocationTypeSpecified =
                            true;
                    }

                    // LocationId is sent only when the reference address has a non-empty
                    // ReferenceNumber; otherwise the location is given by address alone.
                    if (!string.IsNullOrEmpty(address.ReferenceNumber))
                    {
                        request.RequestedShipment.SpecialServicesRequested.HoldAtLocationDetail.LocationId = address.ReferenceNumber;
                        
                        // Only while cqF.aLi() returns true, a ReferenceNumber equal, ignoring
                        // case, to either of the two fixed codes selects the matching location
                        // type. Other reference numbers keep whatever was set before.
                        if (cqF.aLi())
                        {
                            if (string.Compare(address.ReferenceNumber, "AJMCV", true) == 0)
                            {
                                request.RequestedShipment.SpecialServicesRequested.HoldAtLocationDetail.LocationType =
                                    FedExLocationType.FEDEX_ONSITE;

                                request.RequestedShipment.SpecialServicesRequested.HoldAtLocationDetail.LocationTypeSpecified = true;
                            }

                            if (string.Compare(address.ReferenceNumber, "OLVAD", true) == 0)
                            {
                                request.RequestedShipment.SpecialServicesRequested.HoldAtLocationDetail.LocationType =
                                    FedExLocationType.FEDEX_AUTHORIZED_SHIP_CENTER;

                                request.RequestedShipment.SpecialServicesRequested.HoldAtLocationDetail.LocationTypeSpecified
                                = true;
                            }
                        }
                    }

                    // When cqF.aLi() is true, a non-empty FaxNumber on the reference address is
                    // read as a location-type name through ShipmentHelpers.ParseEnum, with the
                    // authorized-ship-center value given as the second argument. The result
                    // overrides both earlier choices. The same FaxNumber text is also copied into
                    // the contact above.
                    if (cqF.aLi() && !string.IsNullOrEmpty(address.FaxNumber))
                    {
                        var fedExLocationType = App.Shipping.Support.ShipmentHelpers.ParseEnum<FedExLocationType>(address.FaxNumber,
                            FedExLocationType.FEDEX_AUTHORIZED_SHIP_CENTER);

                        request.RequestedShipment.SpecialServicesRequested.HoldAtLocationDetail.LocationType =
                            fedExLocationType;
                        request.RequestedShipment.SpecialServicesRequested.HoldAtLocationDetail.LocationTypeSpecified =
                            true;
                    }
                }

            }

            // Like Food, these four services are added by name alone, with no values read from the
            // entries.
            if (WN.ContainsName("Saturday Delivery"))
            {
                specialServices.Add(ShipmentSpecialServiceType.SATURDAY_DELIVERY);
            }

            if (WN.ContainsName("Saturday Pickup"))
            {
                specialServices.Add(ShipmentSpecialServiceType.SATURDAY_PICKUP);
            }

            if (WN.ContainsName("Inside Delivery"))
            {
                specialServices.Add(ShipmentSpecialServiceType.INSIDE_DELIVERY);
            }

            if (WN.ContainsName("Inside Pickup"))
            {
                specialServices.Add(ShipmentSpecialServiceType.INSIDE_PICKUP);
            }

            // A null result means no notification survived its email checks. In that case neither
            // the EVENT_NOTIFICATION type nor the detail is added.
            ShipmentEventNotificationDetail eventNotifications = BuildEventNotificationDetail();
            if (eventNotifications != null)
            {
                specialServices.Add(ShipmentSpecialServiceType.EVENT_NOTIFICATION);
                request.RequestedShipment.SpecialServicesRequested.EventNotificationDetail = eventNotifications;
            }

            //HDP appointment
            var hdpAppointmentAccesorial = WN.FindByName("Appointment Home Delivery");
            // Appointment, date-certain and evening home delivery share one service type, which
            // the Contains guard adds only once. Each branch replaces HomeDeliveryPremiumDetail,
            // so when several entries are present the one handled last, evening, is the one sent.
            if (hdpAppointmentAccesorial != null)
            {
                if (!specialServices.Contains(ShipmentSpecialServiceType.HOME_DELIVERY_PREMIUM))
                {
                    specialServices.Add(ShipmentSpecialServiceType.HOME_DELIVERY_PREMIUM);
                }

                request.RequestedShipment.SpecialServicesRequested.HomeDeliveryPremiumDetail =
                    new HomeDeliveryPremiumDetail()
                    {
                        HomeDeliveryPremiumType = HomeDeliveryPremiumType.APPOINTMENT,
                        PhoneNumber = hdpAppointmentAccesorial.ThirdValue
                    };
            }

            var hdpDateCertainAccesorial = WN.FindByName("Date Certain Home Delivery");
            if (hdpDateCertainAccesorial != null)
            {
                DateTime tmpDateCert;
                // SecondValue is parsed with the current culture. If it does not parse, this
                // branch adds neither the service type nor the detail, and an earlier appointment
                // detail is kept.
                if (DateTime.TryParse(hdpDateCertainAccesorial.SecondValue, out tmpDateCert))
                {
                    if (!specialServices.Contains(ShipmentSpecialServiceType.HOME_DELIVERY_PREMIUM))
                    {
                        specialServices.Add(ShipmentSpecialServiceType.HOME_DELIVERY_PREMIUM);
                    }

                    request.RequestedShipment.SpecialServicesRequested.HomeDeliveryPremiumDetail =
                        new HomeDeliveryPremiumDetail()
                        {
                            HomeDeliveryPremiumType = HomeDeliveryPremiumType.DATE_CERTAIN,
                            Date = tmpDateCert,
                            DateSpecified = true,
                            PhoneNumber = hdpDateCertainAccesorial.ThirdValue
                        };
                }
            }

            var hdpEveningAccesorial = WN.FindByName("Evening Home Delivery");
            if (hdpEveningAccesorial != null)
            {
                if (!specialServices.Contains(ShipmentSpecialServiceType.HOME_DELIVERY_PREMIUM))
                {
                    specialServices.Add(ShipmentSpecialServiceType.HOME_DELIVERY_PREMIUM);
                }

                request.RequestedShipment.SpecialServicesRequested.HomeDeliveryPremiumDetail =
                    new HomeDeliveryPremiumDetail()
                    {
                        HomeDeliveryPremiumType = HomeDeliveryPremiumType.EVENING,
                        PhoneNumber = hdpEveningAccesorial.ThirdValue
                    };
            }

            // The third-party consignee type is added by name alone and only once.
            if (WN.ContainsName("Third Party Consignee") &&
                !specialServices.Contains(ShipmentSpecialServiceType.THIRD_PARTY_CONSIGNEE))
            {
                specialServices.Add(ShipmentSpecialServiceType.THIRD_PARTY_CONSIGNEE);
            }

            // Links this shipment to an earlier one. SecondValue is the tracking number and
            // ThirdValue is the original ship date.
            var returnsClearance = WN.FindByName("Returns Clearance");
            if (returnsClearance != null)
            {
                specialServices.Add(ShipmentSpecialServiceType.RETURNS_CLEARANCE);

                // The return detail may already exist from a return-label branch above; reusing it
                // keeps the ReturnType those branches set.
                if (request.RequestedShipment.SpecialServicesRequested.ReturnShipmentDetail == null)
                {
                    request.RequestedShipment.SpecialServicesRequested.ReturnShipmentDetail = new ReturnShipmentDetail();
                }

                if (request.RequestedShipment.SpecialServicesRequested.ReturnShipmentDetail.ReturnAssociation == null)
                {
                    request.RequestedShipment.SpecialServicesRequested.ReturnShipmentDetail.ReturnAssociation = new ReturnAssociationDetail();
                }

                request.RequestedShipment.SpecialServicesRequested.ReturnShipmentDetail.ReturnAssociation.TrackingNumber
                    = returnsClearance.SecondValue;
                DateTime tmpOrigPickupDate;
                // ShipDate and its Specified flag are set only when ThirdValue parses as a date,
                // so a bad date sends the tracking number alone.
                if (DateTime.TryParse(returnsClearance.ThirdValue, out tmpOrigPickupDate))
                {
                    request.RequestedShipment.SpecialServicesRequested.ReturnShipmentDetail.ReturnAssociation.ShipDate
                        = tmpOrigPickupDate;
                    request.RequestedShipment.SpecialServicesRequested.ReturnShipmentDetail.ReturnAssociation.
                        ShipDateSpecified = true;
                }
            }

            // Added by name alone, like the other flag-only services.
            if (WN.ContainsName("Pharmacy Delivery"))
            {
                specialServices.Add(ShipmentSpecialServiceType.PHARMACY_DELIVERY);
            }

            // Each enum value is sent by its name through ToString, for example "COD", in the
            // order the branches ran. An empty list gives an empty array, not null.
            request.RequestedShipment.SpecialServicesRequested.SpecialServiceTypes = specialServices.Select(x => x.ToString()).ToArray();
        }

        /// <summary>
        /// Checks fifteen named notification entries in a fixed order. Each usable entry adds one
        /// specification per email address. Returns null when none was added, so hp can skip the
        /// event-notification service.
        /// </summary>
        private ShipmentEventNotificationDetail BuildEventNotificationDetail()
        {
            // There is one PersonalMessage for the whole shipment. Any entry below with a
            // non-empty ThirdValue overwrites it, so the last such entry in this order wins. For
            // example, messages "A" on the delivery alert and "B" on the sender tender alert send
            // "B".
            ShipmentEventNotificationDetail eventDetail = new ShipmentEventNotificationDetail
            {
                AggregationType = ShipmentNotificationAggregationType.PER_SHIPMENT,
                AggregationTypeSpecified = true,
                PersonalMessage = string.Empty
            };

            // Each pair keeps the role as its key, but only the specifications (the values) are
            // copied out at the end.
            List<KeyValuePair<ShipmentNotificationRoleType, ShipmentEventNotificationSpecification>> notifications =
                new List<KeyValuePair<ShipmentNotificationRoleType, ShipmentEventNotificationSpecification>>();

            var accessorialShipAlertDeliveryNotification = WN.FindByName("Ship Alert Delivery Notification");
            if (accessorialShipAlertDeliveryNotification != null)
            {
                // The address is what fk yields for the entry's SecondValue and the ship-to email.
                // An empty or null result skips the entry entirely, including its personal
                // message.
                var email = fk(accessorialShipAlertDeliveryNotification.SecondValue,
                    rq.ShipmentInfo.ShipToAddress.EmailAddress);

                if (!string.IsNullOrEmpty(email))
                {
                    if (!string.IsNullOrEmpty(accessorialShipAlertDeliveryNotification.ThirdValue))
                    {
                        eventDetail.PersonalMessage = accessorialShipAlertDeliveryNotification.ThirdValue;
                    }

                    // The language code is OptionValue upper-cased, with null turned into an empty
                    // string first. An empty code becomes "EN" later in AddEmailNotification.
                    AddNotification(notifications,
                        ShipmentNotificationRoleType.RECIPIENT,
                        NotificationEventType.ON_DELIVERY,
                        email, (accessorialShipAlertDeliveryNotification.OptionValue ?? string.Empty).ToUpper());
                }
            }

            var accessorialShipAlertShipmentNotification = WN.FindByName("Ship Alert Shipment Notification");
            if (accessorialShipAlertShipmentNotification != null)
            {
                var email = fk(accessorialShipAlertShipmentNotification.SecondValue,
                    rq.ShipmentInfo.ShipToAddress.EmailAddress);

                if (!string.IsNullOrEmpty(email))
                {
                    if (!string.IsNullOrEmpty(accessorialShipAlertShipmentNotification.ThirdValue))
                    {
                        eventDetail.PersonalMessage = accessorialShipAlertShipmentNotification.ThirdValue;
                    }

                    AddNotification(notifications,
                        ShipmentNotificationRoleType.RECIPIENT,
                        NotificationEventType.ON_SHIPMENT,
                        email, (accessorialShipAlertShipmentNotification.OptionValue ?? string.Empty).ToUpper());
                }
            }

            var accessorialShipAlertShipmentAndDeliveryNotification =
                    WN.FindByName("Ship Alert Shipment and Delivery Notification");

            if (accessorialShipAlertShipmentAndDeliveryNotification != null)
            {
                var email = fk(accessorialShipAlertShipmentAndDeliveryNotification.SecondValue,
                    rq.ShipmentInfo.ShipToAddress.EmailAddress);

                if (!string.IsNullOrEmpty(email))
                {
                    if (!string.IsNullOrEmpty(accessorialShipAlertShipmentAndDeliveryNotification.ThirdValue))
                    {
                        eventDetail.PersonalMessage = accessorialShipAlertShipmentAndDeliveryNotification.ThirdValue;
                    }

                    // This entry asks for both events on one specification per address, in the
                    // order delivery then shipment.
                    var eventTypes = new NotificationEventType[]
                    {
                        NotificationEventType.ON_DELIVERY,
                        NotificationEventType.ON_SHIPMENT
                    };

                    AddNotification(notifications,
                        ShipmentNotificationRoleType.RECIPIENT,
                        eventTypes,
                        email, (accessorialShipAlertShipmentAndDeliveryNotification.OptionValue ?? string.Empty).ToUpper());
                }
            }

            var accessorialShipAlertForOtherDeliveryNotification =
                WN.FindByName("Ship Alert for Other Delivery Notification");

            // The "Other" entries have no address of their own to use. They require a non-empty
            // SecondValue and pass it straight through without fk.
            if (accessorialShipAlertForOtherDeliveryNotification != null &&
                !string.IsNullOrEmpty(accessorialShipAlertForOtherDeliveryNotification.SecondValue))
            {
                if (!string.IsNullOrEmpty(accessorialShipAlertForOtherDeliveryNotification.ThirdValue))
                {
                    eventDetail.PersonalMessage = accessorialShipAlertForOtherDeliveryNotification.ThirdValue;
                }

                AddNotification(notifications,
                    ShipmentNotificationRoleType.OTHER,
                    NotificationEventType.ON_DELIVERY,
                    accessorialShipAlertForOtherDeliveryNotification.SecondValue,
                    (accessorialShipAlertForOtherDeliveryNotification.OptionValue ?? string.Empty).ToUpper());
            }

            var accessorialShipAlertForOtherShipmentNotification =
                WN.FindByName("Ship Alert for Other Shipment Notification");

            if (accessorialShipAlertForOtherShipmentNotification != null &&
                !string.IsNullOrEmpty(accessorialShipAlertForOtherShipmentNotification.SecondValue))
            {
                if (!string.IsNullOrEmpty(accessorialShipAlertForOtherShipmentNotification.ThirdValue))
                {
                    eventDetail.PersonalMessage = accessorialShipAlertForOtherShipmentNotification.ThirdValue;
                }

                AddNotification(notifications,
                    ShipmentNotificationRoleType.OTHER,
                    NotificationEventType.ON_SHIPMENT,
                    accessorialShipAlertForOtherShipmentNotification.SecondValue,
                    (accessorialShipAlertForOtherShipmentNotification.OptionValue ?? string.Empty).ToUpper());
            }

            var accessorialShipAlertForOtherShipmentAndDeliveryNotification =
                WN.FindByName("Ship Alert for Other Shipment and Delivery Notification");

            if (accessorialShipAlertForOtherShipmentAndDeliveryNotification != null &&
                !string.IsNullOrEmpty(accessorialShipAlertForOtherShipmentAndDeliveryNotification.SecondValue))
            {
                if (!string.IsNullOrEmpty(accessorialShipAlertForOtherShipmentAndDeliveryNotification.ThirdValue))
                {
                    eventDetail.PersonalMessage = accessorialShipAlertForOtherShipmentAndDeliveryNotification.ThirdValue;
                }

                // The events here are listed shipment first, unlike the recipient and shipper
                // combined entries. AddEventType keeps that order in the array it builds.
                var eventTypes = new NotificationEventType[]
                {
                    NotificationEventType.ON_SHIPMENT,
                    NotificationEventType.ON_DELIVERY
                };

                AddNotification(notifications,
                    ShipmentNotificationRoleType.OTHER,
                    eventTypes,
                    accessorialShipAlertForOtherShipmentAndDeliveryNotification.SecondValue,
                    (accessorialShipAlertForOtherShipmentAndDeliveryNotification.OptionValue ?? string.Empty).ToUpper());
            }


            var accessorialShipAlertForShipperDeliveryNotification =
                WN.FindByName("Ship Alert for Shipper Delivery Notification");

            if (accessorialShipAlertForShipperDeliveryNotification != null)
            {
                // The shipper entries use the ship-from address email as the second argument to
                // fk, in place of the ship-to email.
                var email = fk(accessorialShipAlertForShipperDeliveryNotification.SecondValue,
                    rq.ShipmentInfo.ShipFromAddress.EmailAddress);

                if (!string.IsNullOrEmpty(email))
                {
                    if (!string.IsNullOrEmpty(accessorialShipAlertForShipperDeliveryNotification.ThirdValue))
                    {
                        eventDetail.PersonalMessage = accessorialShipAlertForShipperDeliveryNotification.ThirdValue;
                    }

                    AddNotification(notifications,
                        ShipmentNotificationRoleType.SHIPPER,
                        NotificationEventType.ON_DELIVERY,
                        email,
                        (accessorialShipAlertForShipperDeliveryNotification.OptionValue ?? string.Empty).ToUpper());
                }
            }

            var accessorialShipAlertForShipperShipmentNotification =
                WN.FindByName("Ship Alert for Shipper Shipment Notification");

            if (accessorialShipAlertForShipperShipmentNotification != null)
            {
                var email = fk(accessorialShipAlertForShipperShipmentNotification.SecondValue,
                    rq.ShipmentInfo.ShipFromAddress.EmailAddress);

                if (!string.IsNullOrEmpty(email))
                {
                    if (!string.IsNullOrEmpty(accessorialShipAlertForShipperShipmentNotification.ThirdValue))
                    {
                        eventDetail.PersonalMessage = accessorialShipAlertForShipperShipmentNotification.ThirdValue;
                    }

                    AddNotification(notifications,
                        ShipmentNotificationRoleType.SHIPPER,
                        NotificationEventType.ON_SHIPMENT,
                        email,
                        (accessorialShipAlertForShipperShipmentNotification.OptionValue ?? string.Empty).ToUpper());
                }
            }

            var accessorialShipAlertForShipperShipmentAndDeliveryNotification =
                WN.FindByName("Ship Alert for Shipper Shipment and Delivery Notification");

            if (accessorialShipAlertForShipperShipmentAndDeliveryNotification != null)
            {
                var email = fk(accessorialShipAlertForShipperShipmentAndDeliveryNotification.SecondValue,
                    rq.ShipmentInfo.ShipFromAddress.EmailAddress);

                if (!string.IsNullOrEmpty(email))
                {
                    if (!string.IsNullOrEmpty(accessorialShipAlertForShipperShipmentAndDeliveryNotification.ThirdValue))
                    {
                        eventDetail.PersonalMessage = accessorialShipAlertForShipperShipmentAndDeliveryNotification.ThirdValue;
                    }

                    var eventTypes = new NotificationEventType[]
                    {
                        NotificationEventType.ON_DELIVERY,
                        NotificationEventType.ON_SHIPMENT
                    };

                    AddNotification(notifications,
                        ShipmentNotificationRoleType.SHIPPER,
                        eventTypes,
                        email,
                        (accessorialShipAlertForShipperShipmentAndDeliveryNotification.OptionValue ?? string.Empty).ToUpper());
                }
            }

            var accessorialShipAlertExceptionNotification =
                WN.FindByName("Ship Alert Exception Notification");

            if (accessorialShipAlertExceptionNotification != null)
            {
                var email = fk(accessorialShipAlertExceptionNotification.SecondValue,
                    rq.ShipmentInfo.ShipFromAddress.EmailAddress);

                if (!string.IsNullOrEmpty(email))
                {
                    if (!string.IsNullOrEmpty(accessorialShipAlertExceptionNotification.ThirdValue))
                    {
                        eventDetail.PersonalMessage = accessorialShipAlertExceptionNotification.ThirdValue;
                    }

                    AddNotification(notifications,
                        ShipmentNotificationRoleType.RECIPIENT,
                        NotificationEventType.ON_EXCEPTION,
                        email,
                        (accessorialShipAlertExceptionNotification.OptionValue ?? string.Empty).ToUpper());
                }
            }

            var accessorialShipAlertForShipperExceptionNotification =
                WN.FindByName("Ship Alert for Shipper Exception Notification");

            if (accessorialShipAlertForShipperExceptionNotification != null)
            {
                var email = fk(accessorialShipAlertForShipperExceptionNotification.SecondValue,
                    rq.ShipmentInfo.ShipFromAddress.EmailAddress);

                if (!string.IsNullOrEmpty(email))
                {
                    if (!string.IsNullOrEmpty(accessorialShipAlertForShipperExceptionNotification.ThirdValue))
                    {
                        eventDetail.PersonalMessage = accessorialShipAlertForShipperExceptionNotification.ThirdValue;
                    }

                    AddNotification(notifications,
                        ShipmentNotificationRoleType.SHIPPER,
                        NotificationEventType.ON_EXCEPTION,
                        email,
                        (accessorialShipAlertForShipperExceptionNotification.OptionValue ?? string.Empty).ToUpper());
                }
            }

            var accessorialTenderedNotificationBroker =
                WN.FindByName("Tendered Notification - Broker");

            if (accessorialTenderedNotificationBroker != null)
            {
                // The first reference address typed Broker supplies the second argument to fk.
                // With no such address an empty string is passed, so only SecondValue can supply
                // the email.
                var address =
                rq.ShipmentInfo.ReferenceAddresses.FirstOrDefault(
                    x => x.AddressType == WeltaZo.Integration.DataObjects.Shipping.AddressType.Broker);

                var email = fk(accessorialTenderedNotificationBroker.SecondValue,
                    (address != null) ? address.EmailAddress : string.Empty);

                if (!string.IsNullOrEmpty(email))
                {
                    if (!string.IsNullOrEmpty(accessorialTenderedNotificationBroker.ThirdValue))
                    {
                        eventDetail.PersonalMessage = accessorialTenderedNotificationBroker.ThirdValue;
                    }

                    AddNotification(notifications,
                        ShipmentNotificationRoleType.BROKER,
                        NotificationEventType.ON_TENDER,
                        email,
                        (accessorialTenderedNotificationBroker.OptionValue ?? string.Empty).ToUpper());
                }
            }

            var accessorialTenderedNotificationOther =
                WN.FindByName("Tendered Notification - Other");

            if (accessorialTenderedNotificationOther != null)
            {
                // Like the other "Other" entries, only SecondValue is used, with no second source.
                var email = accessorialTenderedNotificationOther.SecondValue;

                if (!string.IsNullOrEmpty(email))
                {
                    if (!string.IsNullOrEmpty(accessorialTenderedNotificationOther.ThirdValue))
                    {
                        eventDetail.PersonalMessage = accessorialTenderedNotificationOther.ThirdValue;
                    }

                    AddNotification(notifications,
                        ShipmentNotificationRoleType.OTHER,
                        NotificationEventType.ON_TENDER,
                        email,
                        (accessorialTenderedNotificationOther.OptionValue ?? string.Empty).ToUpper());
                }
            }

            var accessorialTenderedNotificationRecipient =
                WN.FindByName("Tendered Notification - Recipient");

            if (accessorialTenderedNotificationRecipient != null)
            {
                var email = fk(accessorialTenderedNotificationRecipient.SecondValue,
                    rq.ShipmentInfo.ShipToAddress.EmailAddress);

                if (!string.IsNullOrEmpty(email))
                {
                    if (!string.IsNullOrEmpty(accessorialTenderedNotificationRecipient.ThirdValue))
                    {
                        eventDetail.PersonalMessage = accessorialTenderedNotificationRecipient.ThirdValue;
                    }

                    AddNotification(notifications,
                        ShipmentNotificationRoleType.RECIPIENT,
                        NotificationEventType.ON_TENDER,
                        email,
                        (accessorialTenderedNotificationRecipient.OptionValue ?? string.Empty).ToUpper());
                }
            }

            var accessorialTenderedNotificationSender =
                WN.FindByName("Tendered Notification - Sender");

            if (accessorialTenderedNotificationSender != null)
            {
                var email = fk(accessorialTenderedNotificationSender.SecondValue,
                    rq.ShipmentInfo.ShipFromAddress.EmailAddress);

                if (!string.IsNullOrEmpty(email))
                {
                    if (!string.IsNullOrEmpty(accessorialTenderedNotificationSender.ThirdValue))
                    {
                        eventDetail.PersonalMessage = accessorialTenderedNotificationSender.ThirdValue;
                    }

                    AddNotification(notifications,
                        ShipmentNotificationRoleType.SHIPPER,
                        NotificationEventType.ON_TENDER,
                        email,
                        (accessorialTenderedNotificationSender.OptionValue ?? string.Empty).ToUpper());
                }
            }


            // Specifications are copied in the order they were added: entry order first, then
            // address order within an entry.
            if (notifications.Count() > 0)
            {
                eventDetail.EventNotifications = notifications.Select
                (
                   x => x.Value
                ).ToArray();

                return eventDetail;
            }

            return null;
        }

        /// <summary>
        /// Single-event overload; it wraps the event in a one-element array and delegates to the
        /// array overload.
        /// </summary>
        private void AddNotification(List<KeyValuePair<ShipmentNotificationRoleType, ShipmentEventNotificationSpecification>> notifications,
            ShipmentNotificationRoleType roleType, NotificationEventType eventType, string email, string languageCode)
        {
            AddNotification(notifications, roleType, new[] { eventType }, email, languageCode);
        }

        private void AddNotification(List<KeyValuePair<ShipmentNotificationRoleType, ShipmentEventNotificationSpecification>> notifications,
            ShipmentNotificationRoleType roleType, NotificationEventType[] eventTypes, string email, string languageCode)
        {
            foreach (string currEmail in (email ?? string.Empty).Split(';', ','))
            {
                AddEmailNotification(notifications, roleType, eventTypes, currEmail, languageCode);
            }
        }

        /// <summary>
        /// Builds one specification for one address. CreateNotificationSpecification has already
        /// placed it in the list, so the events and detail set here change the object that list
        /// holds.
        /// </summary>
        private void AddEmailNotification(List<KeyValuePair<ShipmentNotificationRoleType, ShipmentEventNotificationSpecification>> notifications,
            ShipmentNotificationRoleType roleType, NotificationEventType[] eventTypes, string email,
            string languageCode)
        {
            var shipmentEventNotificationSpecification = CreateNotificationSpecification(notifications, roleType);
            foreach (var eventType in eventTypes)
            {
                AddEventType(shipmentEventNotificationSpecification, eventType);
            }

            shipmentEventNotificationSpecification.NotificationDetail = new NotificationDetail()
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
        /// Every call appends a new specification, even for a role already in the list, so the list
        /// can hold several entries with the same key. The format is always HTML.
        /// </summary>
        private ShipmentEventNotificationSpecification CreateNotificationSpecification(
            List<KeyValuePair<ShipmentNotificationRoleType, ShipmentEventNotificationSpecification>> notifications, ShipmentNotificationRoleType roleType)
        {
            ShipmentEventNotificationSpecification shipmentEventNotificationSpecification =
                new ShipmentEventNotificationSpecification()
                {
                    Role = roleType,
                    RoleSpecified = true,
                    FormatSpecification = new ShipmentNotificationFormatSpecification()
                    {
                        Type = NotificationFormatType.HTML,
                        TypeSpecified = true
                    }
                };

            // The specification is added before its events and detail are filled in. Returning the
            // same reference lets the caller finish it in place.
            notifications.Add(new KeyValuePair<ShipmentNotificationRoleType, ShipmentEventNotificationSpecification>(roleType,
                shipmentEventNotificationSpecification));
            return shipmentEventNotificationSpecification;
        }

        /// <summary>
        /// Rebuilds the Events array on each call. An event already present is not added again, so
        /// adding ON_DELIVERY twice leaves one entry, and the order of first addition is kept.
        /// </summary>
        private void AddEventType(ShipmentEventNotificationSpecification notification, NotificationEventType eventType)
        {
            List<NotificationEventType> list = new List<NotificationEventType>();
            if (notification.Events != null)
            {
                list.AddRange(notification.Events);

            }

            if (!list.Any(x => x == eventType))
            {
                list.Add(eventType);
            }
            notification.Events = list.ToArray();
        }
    }
}
