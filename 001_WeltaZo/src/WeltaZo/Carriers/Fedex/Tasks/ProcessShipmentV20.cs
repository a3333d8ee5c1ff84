/*
 * Builds the special-services part of a version 20 carrier ship request from the shipment's
 * accessorials, as a subclass of ProcessShipmentFwsV20. ApplyCustomSpecifications replaces
 * SpecialServicesRequested and walks the accessorials in a fixed order. Each block fills its
 * detail objects and adds its service-type enums to a local list, which is written out as strings
 * at the very end. Event notifications are built separately by GetEventNotificationDetail, which
 * merges every ship alert into one specification per notification role through a dictionary passed
 * to the AddToNotificationHash overloads, GetNotificationRoleFromHash and AddEventToNotification.
 * Later blocks can overwrite fields set by earlier ones, such as drop-off type, hold location
 * type, home delivery detail and personal message, so the block order decides which setting wins.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WeltaZo.Core;
using WeltaZo.Carriers.Fdx.Fws.V20.Proxy.Ship;
using WeltaZo.Carriers.Fdx.PackageManagement.V20.Proxy.ShipmentPackage;
using WeltaZo.Integration.DataObjects.Management;
using WebServiceHelper;
using System.Data.SqlClient;
using Pelreto.Sql;
using WeltaZo.Integration.DataObjects;

namespace WeltaZo.Carriers.Fedex.Tasks
{
    /// <summary>
    /// Overrides the FWS 20 Interface to meet custom specifications
    /// </summary>
    internal class ProcessShipmentV20 : ProcessShipmentFwsV20
    {
         
        /// <summary>
        /// Adds no state of its own and passes every argument unchanged to the
        /// ProcessShipmentFwsV20 base. Accessorials, Package, m_onRateService and helpers such as
        /// FormStreetLines, JoinNotNullOrWhiteSpace, GetCurrencyType and Is20Add1 are not declared
        /// in this class, so they come from the base.
        /// </summary>
        public ProcessShipmentV20(WeltaZo.Core.Site site,
            Carriers.Fdx.FdxFwsCredentials fwsCredentials,
            FdxAccountProperties accountProperties,
            WeltaZoService service,
            WeltaZo.Core.Shipment shipment,
            WeltaZo.Integration.DataObjects.Shipping.Package package,
            Accessorials accessorials) 
            : base(site, fwsCredentials, accountProperties, service, shipment, package, accessorials)
        {
         
        }

        
        /// <summary>
        /// Specifies FedEx Custom Specifications for Special Services
        /// </summary>
        /// <param name="request"></param>
        public override void ApplyCustomSpecifications(ProcessShipmentRequest request)
        {
            // Without a RequestedShipment there is nothing to attach services to, so the request
            // is left untouched. Every later step dereferences RequestedShipment and relies on
            // this check.
            if (request.RequestedShipment == null)
                return;

            // A fresh SpecialServicesRequested replaces whatever the request held. Any special
            // services set before this method are therefore discarded, and only what this method
            // adds is sent.
            request.RequestedShipment.SpecialServicesRequested = new ShipmentSpecialServicesRequested();
            // Collects service-type enums as blocks match, and is turned into the
            // SpecialServiceTypes string array only at the end. Each block that fills a detail
            // object also adds its enum here.
            var specialServices = new List<ShipmentSpecialServiceType>();

            #region FedEx One Rate Service
            // When m_onRateService is set, FEDEX_ONE_RATE is requested and the drop-off type is
            // forced to REQUEST_COURIER. The Drop Off Type block runs next and can replace that
            // drop-off type.
            if (m_onRateService)
            {
                specialServices.Add(ShipmentSpecialServiceType.FEDEX_ONE_RATE);
                request.RequestedShipment.DropoffType = DropoffType.REQUEST_COURIER;
            }
            #endregion

            #region Drop Off Type

            // Maps a single-letter Value to a drop-off type: B, D, P, C and S each pick one type,
            // compared case-sensitively. Any other value, including null or a lowercase letter,
            // matches none of the checks and leaves DropoffType as it was before this block.
            var dropOffAccessorial = Accessorials.GetAccessorial("Drop Off Type");
            if (dropOffAccessorial != null)
            {
                if (dropOffAccessorial.Value == "B")
                    request.RequestedShipment.DropoffType = DropoffType.BUSINESS_SERVICE_CENTER;
                if (dropOffAccessorial.Value == "D")
                    request.RequestedShipment.DropoffType = DropoffType.DROP_BOX;
                if (dropOffAccessorial.Value == "P")
                    request.RequestedShipment.DropoffType = DropoffType.REGULAR_PICKUP;
                if (dropOffAccessorial.Value == "C")
                    request.RequestedShipment.DropoffType = DropoffType.REQUEST_COURIER;
                if (dropOffAccessorial.Value == "S")
                    request.RequestedShipment.DropoffType = DropoffType.STATION;
            }

            #endregion

            #region Collect on Delivery 

            #region C.O.D. 

            // The plain COD accessorial is looked up first, and the electronic variant only when
            // the plain one is absent. If both exist, the plain one is used.
            var codAccessorial = Accessorials.GetAccessorial("Collect On Delivery");

            if (codAccessorial == null)
                codAccessorial = Accessorials.GetAccessorial("Electronic Collect On Delivery");

            // The COD block runs only when the accessorial's carrier mapping has
            // SpecialServiceType Unknown. An accessorial that was found but is mapped to any other
            // special service type is skipped here.
            if (codAccessorial != null && codAccessorial.CarrierAccessorial.SpecialServiceType == Integration.DataObjects.Shipping.SpecialServiceType.Unknown)
            {
                // Value C selects CASH and M selects GUARANTEED_FUNDS. N and any unlisted value
                // end up with the ANY default set before the switch.
                CodCollectionType collectionType = CodCollectionType.ANY;
                switch (codAccessorial.Value)
                {
                    case "C":
                        collectionType = CodCollectionType.CASH;
                        break;
                    case "M":
                        collectionType = CodCollectionType.GUARANTEED_FUNDS;
                        break;
                    case "N":
                        collectionType = CodCollectionType.ANY;
                        break;
                }
                
                // The TryParse result is not checked and parsing uses the current culture. An
                // Amount of "125.50" yields 125.50, while null, empty or unparsable text such as
                // "abc" leaves codAmount at zero, and COD is still requested with that zero
                // amount.
                Decimal codAmount = new Decimal();
                Decimal.TryParse(codAccessorial.Amount, out codAmount);

                // GetCurrencyType derives the currency from the recipient's country code as it
                // stands now. This runs before the Print Return Label block swaps shipper and
                // recipient, so the swap does not change the COD currency.
                specialServices.Add(ShipmentSpecialServiceType.COD);
                request.RequestedShipment.SpecialServicesRequested.CodDetail = new CodDetail()
                {
                    CollectionType = collectionType,
                    CodCollectionAmount = new Money() { Amount = codAmount, Currency = GetCurrencyType(request.RequestedShipment.Recipient.Address.CountryCode) }
                };



                // check and see if I am supposed to send this out.
                var shipmentCODAddress = Package.ShipmentInfo.ReferenceAddresses.FirstOrDefault(x => x.AddressType == Integration
                    .DataObjects.Shipping.AddressType.CODCollectAccount);

                // The COD recipient party is attached only when the shipment has a reference
                // address of type CODCollectAccount. Otherwise the CodDetail goes out without a
                // CodRecipient.
                if (shipmentCODAddress != null)
                {
                    // The country code is found by looking up the address's CountryName and taking
                    // its ISO alpha-2 code. FormStreetLines receives all three address lines, and
                    // the person name is built from ContactName and CustomerName through
                    // JoinNotNullOrWhiteSpace.
                    request.RequestedShipment.SpecialServicesRequested.CodDetail.CodRecipient = new Party()
                    {
                        Address = new Address()
                        {
                            StreetLines = FormStreetLines(new string[] {shipmentCODAddress.AddressLine1,shipmentCODAddress.AddressLine2,shipmentCODAddress.AddressLine3}),
                            City = shipmentCODAddress.City,
                            StateOrProvinceCode = shipmentCODAddress.State,
                            PostalCode = shipmentCODAddress.PostalCode,
                            CountryCode = Support.County.GetCountryByName(shipmentCODAddress.CountryName, Integration.DataObjects.Rating.CountryIsoType.ISO3166).IsoAlpha2
                        },
                        Contact = new Contact()
                        {
                            CompanyName = shipmentCODAddress.CompanyName,
                            PersonName = JoinNotNullOrWhiteSpace(new string[] { shipmentCODAddress.ContactName, shipmentCODAddress.CustomerName}),
                            PhoneNumber = shipmentCODAddress.PhoneNumber,
                            FaxNumber = shipmentCODAddress.FaxNumber,
                            EMailAddress = shipmentCODAddress.EmailAddress
                        }
                    };
                }
                
                // Transportation charges are added to the COD only when this accessorial exists.
                // Its Value picks one of six pairs: 01 and 02 use NET_FREIGHT, 03 and 04 use
                // COD_SURCHARGE, and 05 and 06 use NET_CHARGE. Odd codes use ACCOUNT rates and
                // even codes use LIST rates; for example "04" gives COD_SURCHARGE with LIST.
                if (this.Accessorials.DoesAccessorialExist("C.O.D. Add Freight Charges"))
                {
                    var addFreight = this.Accessorials.GetAccessorial("C.O.D. Add Freight Charges");

                    // ChargeBasisLevel is always SUM_OF_PACKAGES. The matching Specified flags
                    // make the XML serializer emit these value-type fields; without them
                    // ChargeBasis, RateTypeBasis and ChargeBasisLevel would be left out of the
                    // message.
                    var ctd60621 = new CodAddTransportationChargesDetail();
                    ctd60621.ChargeBasisLevel = ChargeBasisLevelType.SUM_OF_PACKAGES;
                    ctd60621.ChargeBasisLevelSpecified = true;

                    // An unrecognized Value still attaches the detail, but with only
                    // ChargeBasisLevel set and ChargeBasis and RateTypeBasis left unspecified.
                    if (addFreight.Value == "01")
                    {
                        ctd60621.ChargeBasis = CodAddTransportationChargeBasisType.NET_FREIGHT;
                        ctd60621.ChargeBasisSpecified = true;
                        ctd60621.RateTypeBasis = RateTypeBasisType.ACCOUNT;
                        ctd60621.RateTypeBasisSpecified = true;
                    }
                    if (addFreight.Value == "02")
                    {
                        ctd60621.ChargeBasis = CodAddTransportationChargeBasisType.NET_FREIGHT;
                        ctd60621.ChargeBasisSpecified = true;
                        ctd60621.RateTypeBasis = RateTypeBasisType.LIST;
                        ctd60621.RateTypeBasisSpecified = true;
                    }
                    if (addFreight.Value == "03")
                    {
                        ctd60621.ChargeBasis = CodAddTransportationChargeBasisType.COD_SURCHARGE;
                        ctd60621.ChargeBasisSpecified = true;
                        ctd60621.RateTypeBasis = RateTypeBasisType.ACCOUNT;
                        ctd60621.RateTypeBasisSpecified = true;
                    }
                    if (addFreight.Value == "04")
                    {
                        ctd60621.ChargeBasis = CodAddTransportationChargeBasisType.COD_SURCHARGE;
                        ctd60621.ChargeBasisSpecified = true;
                        ctd60621.RateTypeBasis = RateTypeBasisType.LIST;
                        ctd60621.RateTypeBasisSpecified = true;
                    }
                    if (addFreight.Value == "05")
                    {
                        ctd60621.ChargeBasis = CodAddTransportationChargeBasisType.NET_CHARGE;
                        ctd60621.ChargeBasisSpecified = true;
                        ctd60621.RateTypeBasis = RateTypeBasisType.ACCOUNT;
                        ctd60621.RateTypeBasisSpecified = true;
                    }
                    if (addFreight.Value == "06")
                    {
                        ctd60621.ChargeBasis = CodAddTransportationChargeBasisType.NET_CHARGE;
                        ctd60621.ChargeBasisSpecified = true;
                        ctd60621.RateTypeBasis = RateTypeBasisType.LIST;
                        ctd60621.RateTypeBasisSpecified = true;
                    }



                    // This sits inside the COD block, so C.O.D. Add Freight Charges has no effect
                    // unless a COD accessorial with an Unknown service type was found above.
                    request.RequestedShipment.SpecialServicesRequested.CodDetail.AddTransportationChargesDetail = ctd60621;
                }

            }

            #endregion
            #endregion

            #region Food Handling

            // The presence of the accessorial alone adds FOOD; its value is not read.
            if (this.Accessorials.DoesAccessorialExist("Food"))
            {
                specialServices.Add(ShipmentSpecialServiceType.FOOD);
            }

            #endregion

            #region Print Return Label
            // Print Return Label turns the request into a return. It requests RETURN_SHIPMENT with
            // return type PRINT_RETURN_LABEL, uses the accessorial's StringValue as the RMA
            // reason, and exchanges the shipper and recipient parties.
            if (this.Accessorials.DoesAccessorialExist("Print Return Label"))
            {
                var printReturnAccessorial = this.Accessorials.GetAccessorial("Print Return Label");
                specialServices.Add(ShipmentSpecialServiceType.RETURN_SHIPMENT);

                // ReturnShipmentDetail is created only when missing, because the Email Return
                // Label and Returns Clearance blocks also write to it. If both label accessorials
                // exist, the email block runs later and its PENDING ReturnType replaces
                // PRINT_RETURN_LABEL.
                if (request.RequestedShipment.SpecialServicesRequested.ReturnShipmentDetail == null)
                    request.RequestedShipment.SpecialServicesRequested.ReturnShipmentDetail = new ReturnShipmentDetail();


                request.RequestedShipment.SpecialServicesRequested.ReturnShipmentDetail.ReturnType = ReturnType.PRINT_RETURN_LABEL;
                request.RequestedShipment.SpecialServicesRequested.ReturnShipmentDetail.Rma = new Rma() {
                    Reason = printReturnAccessorial.StringValue
                };


                // Need to start flipping these two out
                var totemp = request.RequestedShipment.Shipper;
                // totemp refers to the same Shipper party object the request holds, so setting its
                // residential flags changes that party directly. The recipient's residential flag
                // and its Specified flag are copied onto the shipper before the exchange, so the
                // Recipient slot keeps the same residential setting after the parties change
                // places.
                var frtemp = request.RequestedShipment.Recipient;
                totemp.Address.Residential = frtemp.Address.Residential;
                totemp.Address.ResidentialSpecified = frtemp.Address.ResidentialSpecified;

                

                // Flip them out
                request.RequestedShipment.Shipper = frtemp;
                // Later blocks read addresses and emails from Package.ShipmentInfo rather than
                // from the request's parties, so this exchange does not change what they pick.
                request.RequestedShipment.Recipient = totemp;

                // Clears PrintedLabelOrigin so that no separate printed label origin is sent with
                // the exchanged parties.
                request.RequestedShipment.LabelSpecification.PrintedLabelOrigin = null;

            }
            #endregion

            #region Email Return Label
            // Email Return Label also requests RETURN_SHIPMENT, but as a PENDING return. It sets
            // up a pending EMAIL shipment addressed to the accessorial's StringValue instead of
            // setting up a printed label.
            if (this.Accessorials.DoesAccessorialExist("Email Return Label"))
            {
                var emailReturn = this.Accessorials.GetAccessorial("Email Return Label");
                specialServices.Add(ShipmentSpecialServiceType.RETURN_SHIPMENT);

                if (request.RequestedShipment.SpecialServicesRequested.ReturnShipmentDetail == null)
                    request.RequestedShipment.SpecialServicesRequested.ReturnShipmentDetail = new ReturnShipmentDetail();


                request.RequestedShipment.SpecialServicesRequested.ReturnShipmentDetail.ReturnType = ReturnType.PENDING;
                // The merchant phone number comes from the ship-from address in
                // Package.ShipmentInfo, not from the request's shipper, so a Print Return Label
                // exchange does not affect it.
                request.RequestedShipment.SpecialServicesRequested.ReturnShipmentDetail.ReturnEMailDetail = new ReturnEMailDetail()
                {
                    MerchantPhoneNumber = this.Package.ShipmentInfo.ShipFromAddress.PhoneNumber
                };


                // A Saturday delivery or pickup accessorial on the shipment is carried into the
                // return email as an allowed special service.
                if (this.Accessorials.DoesAccessorialExist("Saturday Delivery"))
                {
                    request.RequestedShipment.SpecialServicesRequested.ReturnShipmentDetail.ReturnEMailDetail.AllowedSpecialServices = new ReturnEMailAllowedSpecialServiceType[] { ReturnEMailAllowedSpecialServiceType.SATURDAY_DELIVERY };
                }

                if (this.Accessorials.DoesAccessorialExist("Saturday Pickup"))
                {
                    request.RequestedShipment.SpecialServicesRequested.ReturnShipmentDetail.ReturnEMailDetail.AllowedSpecialServices = new ReturnEMailAllowedSpecialServiceType[] { ReturnEMailAllowedSpecialServiceType.SATURDAY_PICKUP };
                }


                // PendingShipmentDetail is reused if it is already present and created otherwise.
                if (request.RequestedShipment.SpecialServicesRequested.PendingShipmentDetail == null)
                    request.RequestedShipment.SpecialServicesRequested.PendingShipmentDetail = new PendingShipmentDetail();

                // Expiration is local DateTime.Now plus 30 days at the moment the request is
                // built; a request built at 10:00 on the 1st expires at 10:00 thirty days later.
                // The Specified flag makes the serializer include it.
                request.RequestedShipment.SpecialServicesRequested.PendingShipmentDetail.ExpirationDate = DateTime.Now.AddDays(30);
                request.RequestedShipment.SpecialServicesRequested.PendingShipmentDetail.ExpirationDateSpecified = true;
                request.RequestedShipment.SpecialServicesRequested.PendingShipmentDetail.Type = PendingShipmentType.EMAIL;
                request.RequestedShipment.SpecialServicesRequested.PendingShipmentDetail.EmailLabelDetail = new EMailLabelDetail()
                {
                    Recipients = new EMailRecipient[] {
                        new EMailRecipient() {
                            // A null StringValue becomes an empty string, so the recipient entry
                            // always carries a non-null address.
                            EmailAddress = emailReturn.StringValue ?? String.Empty
                        }
                    }
                };

                // Finds this package's line item by comparing SequenceNumber with the package
                // number's text, ignoring case; package number 2 matches SequenceNumber "2". When
                // no item matches, the item description is simply not set.
                var requestedPackageLineItem = request.RequestedShipment.RequestedPackageLineItems.FirstOrDefault(x => String.Compare(x.SequenceNumber, this.Package.PackageIdentifier.PackageNumber.ToString(), true) == 0);

                if (requestedPackageLineItem != null)
                    requestedPackageLineItem.ItemDescription = emailReturn.Description ?? String.Empty;
                
            }
            #endregion

            #region Hold at Location

            // Hold At Location needs both the accessorial and a reference address of type
            // HoldForPickupLocation. With the accessorial but no such address nothing is added,
            // not even the HOLD_AT_LOCATION enum.
            if (this.Accessorials.DoesAccessorialExist("Hold At Location"))
            {

                var holdAtLocationAccessorial = this.Accessorials.GetAccessorial("Hold At Location");
                var holdAtLocationAddress = this.Package.ShipmentInfo.ReferenceAddresses.FirstOrDefault(x => x.AddressType == WeltaZo.Integration.DataObjects.Shipping.AddressType.HoldForPickupLocation);

                if (holdAtLocationAddress != null)
                {
                    specialServices.Add(ShipmentSpecialServiceType.HOLD_AT_LOCATION);

                    // The location's phone number fills both the contact phone and the detail's
                    // own PhoneNumber.
                    request.RequestedShipment.SpecialServicesRequested.HoldAtLocationDetail = new HoldAtLocationDetail()
                    {
                        LocationContactAndAddress = new ContactAndAddress()
                        {
                            Contact = new Contact()
                            {
                                CompanyName = holdAtLocationAddress.CompanyName,
                                PersonName = holdAtLocationAddress.ContactName,
                                PhoneNumber = holdAtLocationAddress.PhoneNumber,
                                FaxNumber = holdAtLocationAddress.FaxNumber,
                                EMailAddress = holdAtLocationAddress.EmailAddress
                            }, 
                            Address = new Address()
                            {
                                StreetLines = FormStreetLines(new string[] {holdAtLocationAddress.AddressLine1,holdAtLocationAddress.AddressLine2,holdAtLocationAddress.AddressLine3}),
                                City = holdAtLocationAddress.City,
                                StateOrProvinceCode = holdAtLocationAddress.State,
                                PostalCode = holdAtLocationAddress.PostalCode,
                                CountryCode = Support.County.GetCountryByName(holdAtLocationAddress.CountryName, Integration.DataObjects.Rating.CountryIsoType.ISO3166).IsoAlpha2
                            }
                        },
                        PhoneNumber = holdAtLocationAddress.PhoneNumber
                        
                    };

                    // The location type is decided in up to three steps, each able to replace the
                    // one before. First the one-rate setting gives FEDEX_EXPRESS_STATION, then a
                    // matching ReferenceNumber when Is20Add1 is true, then the FaxNumber override.
                    // If none of these apply, LocationType stays unspecified.
                    if (this.m_onRateService)
                    {
                        request.RequestedShipment.SpecialServicesRequested.HoldAtLocationDetail.LocationType = FedExLocationType.FEDEX_EXPRESS_STATION;
                        request.RequestedShipment.SpecialServicesRequested.HoldAtLocationDetail.LocationTypeSpecified =true;
                    }

                    // added for TFS issue 11
                    if (!String.IsNullOrEmpty(holdAtLocationAddress.ReferenceNumber))
                    {
                        // A non-empty ReferenceNumber is always sent as LocationId. Only when
                        // Is20Add1() returns true is it also compared, ignoring case, with the two
                        // literal codes below to choose a location type.
                        request.RequestedShipment.SpecialServicesRequested.HoldAtLocationDetail.LocationId = holdAtLocationAddress.ReferenceNumber;

                        if (Is20Add1())
                        {
                            if (string.Compare(holdAtLocationAddress.ReferenceNumber, "AJMCV", true) == 0)
                            {
                                request.RequestedShipment.SpecialServicesRequested.HoldAtLocationDetail.LocationType = FedExLocationType.FEDEX_ONSITE;
                                request.RequestedShipment.SpecialServicesRequested.HoldAtLocationDetail.LocationTypeSpecified = true;
                            }

                            if (string.Compare(holdAtLocationAddress.ReferenceNumber, "OLVAD", true) == 0)
                            {
                                request.RequestedShipment.SpecialServicesRequested.HoldAtLocationDetail.LocationType = FedExLocationType.FEDEX_AUTHORIZED_SHIP_CENTER;
                                request.RequestedShipment.SpecialServicesRequested.HoldAtLocationDetail.LocationTypeSpecified = true;
                            }
                        }

                    }

                    // do a location type override
                    if (Is20Add1() && !String.IsNullOrEmpty(holdAtLocationAddress.FaxNumber))
                    {
                        // When Is20Add1() is true and FaxNumber has text, EnumHelper.Parse
                        // receives that text as a FedExLocationType name, with
                        // FEDEX_AUTHORIZED_SHIP_CENTER as its second argument. The result replaces
                        // any location type chosen above, and the same text is still sent as the
                        // contact fax.
                        FedExLocationType ld = WeltaZo.Support.EnumHelper.Parse(holdAtLocationAddress.FaxNumber, FedExLocationType.FEDEX_AUTHORIZED_SHIP_CENTER);
                        request.RequestedShipment.SpecialServicesRequested.HoldAtLocationDetail.LocationType = ld;
                        request.RequestedShipment.SpecialServicesRequested.HoldAtLocationDetail.LocationTypeSpecified = true;
                    }
                }
            }
            #endregion

            #region Saturday Delivery
            // Saturday delivery, Saturday pickup, inside delivery and inside pickup are plain
            // flags: the accessorial's presence adds the enum and nothing else is read.
            if (this.Accessorials.DoesAccessorialExist("Saturday Delivery"))
            {
                specialServices.Add(ShipmentSpecialServiceType.SATURDAY_DELIVERY);
            }
            #endregion

            #region Saturday Pickup
            if (this.Accessorials.DoesAccessorialExist("Saturday Pickup"))
            {
                specialServices.Add(ShipmentSpecialServiceType.SATURDAY_PICKUP);
            }
            #endregion

            #region Inside Delivery
            if (this.Accessorials.DoesAccessorialExist("Inside Delivery"))
            {
                specialServices.Add(ShipmentSpecialServiceType.INSIDE_DELIVERY);
            }
            #endregion

            #region Inside Pickup
            if (this.Accessorials.DoesAccessorialExist("Inside Pickup"))
            {
                specialServices.Add(ShipmentSpecialServiceType.INSIDE_PICKUP);
            }
            #endregion

            // Event Notification
            var eventNotificationDetail = GetEventNotificationDetail();

            // GetEventNotificationDetail returns null when no alert produced a notification.
            // EVENT_NOTIFICATION is therefore requested only when at least one role specification
            // exists.
            if (eventNotificationDetail != null)
            {
                specialServices.Add(ShipmentSpecialServiceType.EVENT_NOTIFICATION);
                request.RequestedShipment.SpecialServicesRequested.EventNotificationDetail = eventNotificationDetail;
            }


            #region Home Delivery - Appt. Delivery -
            // Each of the three home delivery blocks assigns a new HomeDeliveryPremiumDetail, so
            // when several accessorials exist the last one wins: Evening over Date Certain over
            // Appointment. The Contains checks keep HOME_DELIVERY_PREMIUM from being listed twice.
            // The accessorial's Description is used as the phone number.
            var apptDelAccessorial = this.Accessorials.GetAccessorial("Appointment Home Delivery");
            if (apptDelAccessorial != null)
            {
                if (!specialServices.Contains(ShipmentSpecialServiceType.HOME_DELIVERY_PREMIUM))
                    specialServices.Add(ShipmentSpecialServiceType.HOME_DELIVERY_PREMIUM);


                request.RequestedShipment.SpecialServicesRequested.HomeDeliveryPremiumDetail = new HomeDeliveryPremiumDetail()
                {
                    HomeDeliveryPremiumType = HomeDeliveryPremiumType.APPOINTMENT,
                    PhoneNumber = apptDelAccessorial.Description
                    // NOTE ... date not supported
                };


            }
            #endregion

            #region Home Delivery - Date Cert Delivery
            var dateDelAccessorial = this.Accessorials.GetAccessorial("Date Certain Home Delivery");
            if (dateDelAccessorial != null)
            {
                DateTime tempDate = new DateTime();
                // If StringValue does not parse as a date with the current culture, Date Certain
                // is skipped entirely, enum included. In that case any Appointment detail set
                // above is kept.
                if (DateTime.TryParse(dateDelAccessorial.StringValue, out tempDate))
                {
                    if (!specialServices.Contains(ShipmentSpecialServiceType.HOME_DELIVERY_PREMIUM))
                        specialServices.Add(ShipmentSpecialServiceType.HOME_DELIVERY_PREMIUM);

                    request.RequestedShipment.SpecialServicesRequested.HomeDeliveryPremiumDetail = new HomeDeliveryPremiumDetail()
                    {
                        HomeDeliveryPremiumType = HomeDeliveryPremiumType.DATE_CERTAIN,
                        Date = tempDate,
                        DateSpecified = true,
                        PhoneNumber = dateDelAccessorial.Description
                    };
                }
            }
            #endregion

            #region Home Delivery - Evening Delivery
            var eveningAccessorial = this.Accessorials.GetAccessorial("Evening Home Delivery");
            if (eveningAccessorial != null)
            {
                if (!specialServices.Contains(ShipmentSpecialServiceType.HOME_DELIVERY_PREMIUM))
                    specialServices.Add(ShipmentSpecialServiceType.HOME_DELIVERY_PREMIUM);

                request.RequestedShipment.SpecialServicesRequested.HomeDeliveryPremiumDetail = new HomeDeliveryPremiumDetail()
                {
                    HomeDeliveryPremiumType = HomeDeliveryPremiumType.EVENING,
                    PhoneNumber = eveningAccessorial.Description
                };
            }
            #endregion

            #region Third Party Consignee
            // Presence adds THIRD_PARTY_CONSIGNEE, and the Contains check ensures it is added only
            // once.
            if (this.Accessorials.DoesAccessorialExist("Third Party Consignee"))
            {
                if (!specialServices.Contains(ShipmentSpecialServiceType.THIRD_PARTY_CONSIGNEE))
                    specialServices.Add(ShipmentSpecialServiceType.THIRD_PARTY_CONSIGNEE);
            }
            #endregion

            #region Return Clearance
            // Returns Clearance fills ReturnAssociation. StringValue is sent as the associated
            // tracking number, and Description is sent as its ship date when it parses as a date;
            // an unparsable Description leaves ShipDate unspecified.
            var returnsClearance = this.Accessorials.GetAccessorial("Returns Clearance");
            if (returnsClearance != null)
            {
                specialServices.Add(ShipmentSpecialServiceType.RETURNS_CLEARANCE);

                if (request.RequestedShipment.SpecialServicesRequested.ReturnShipmentDetail == null)
                    request.RequestedShipment.SpecialServicesRequested.ReturnShipmentDetail = new ReturnShipmentDetail();

                // ReturnShipmentDetail and ReturnAssociation are each created only if missing. A
                // detail started by a return-label block above is therefore extended, not
                // replaced.
                if (request.RequestedShipment.SpecialServicesRequested.ReturnShipmentDetail.ReturnAssociation == null)
                    request.RequestedShipment.SpecialServicesRequested.ReturnShipmentDetail.ReturnAssociation = new ReturnAssociationDetail();

                request.RequestedShipment.SpecialServicesRequested.ReturnShipmentDetail.ReturnAssociation.TrackingNumber = returnsClearance.StringValue;
                // FedEx supports datetime and tracking number
                DateTime tempDate = new DateTime();
                if (DateTime.TryParse(returnsClearance.Description, out tempDate))
                {
                    request.RequestedShipment.SpecialServicesRequested.ReturnShipmentDetail.ReturnAssociation.ShipDate = tempDate;
                    request.RequestedShipment.SpecialServicesRequested.ReturnShipmentDetail.ReturnAssociation.ShipDateSpecified = true;
                }
            }
            #endregion

            #region Pharmacy
            // Presence adds PHARMACY_DELIVERY; no value is read.
            if (this.Accessorials.DoesAccessorialExist("Pharmacy Delivery"))
            {
                specialServices.Add(ShipmentSpecialServiceType.PHARMACY_DELIVERY);
            }
            #endregion 

            // All collected enums are sent by name in the order the blocks added them;
            // ShipmentSpecialServiceType.COD becomes "COD".
            request.RequestedShipment.SpecialServicesRequested.SpecialServiceTypes = specialServices.Select(x => x.ToString()).ToArray();
        }

        /// <summary>
        /// Event Notification
        /// </summary>
        /// <returns></returns>
        private ShipmentEventNotificationDetail GetEventNotificationDetail()
        {
            // Starts one shipment-level detail aggregated PER_SHIPMENT. PersonalMessage starts
            // empty, and each alert that passes its email check and has a Description replaces it,
            // so the last such alert processed supplies the message.
            var eventNotification = new ShipmentEventNotificationDetail();
            eventNotification.AggregationType = ShipmentNotificationAggregationType.PER_SHIPMENT;
            eventNotification.AggregationTypeSpecified = true;
            eventNotification.PersonalMessage = String.Empty;

            // We currently only support one recipient per type so I take the liberty to construct an empty object for each type
            // that exists. I can then update the controlling fields (Events, Email Address and Language) if it exists. That way
            // if I ever support two recipients of the same type, I can refactor the code without too much effort without changing 
            // the core code.

            // Hash of recipients
            Dictionary<ShipmentNotificationRoleType, ShipmentEventNotificationSpecification> notifications = new Dictionary<ShipmentNotificationRoleType, ShipmentEventNotificationSpecification>();

            #region Ship Alert - Delivery Notification

            // The dictionary holds at most one specification per role, so alerts for the same role
            // merge. For example, the delivery and shipment alerts for the recipient both land in
            // the RECIPIENT entry: its Events become ON_DELIVERY then ON_SHIPMENT, and its email
            // and language come from whichever call ran last.
            var shipAlertNotificationDelivery = this.Accessorials.GetAccessorial("Ship Alert Delivery Notification");
            if (shipAlertNotificationDelivery != null)
            {
                // We take the first email found from
                // 1) The email the user wants to override to go to
                // 2) The recepient of the shipment email address
                // We then build the hash using this email
                string email = JoinNotNullOrWhiteSpace(new string[] { shipAlertNotificationDelivery.StringValue, Package.ShipmentInfo.ShipToAddress.EmailAddress});

                // If there was an email found, then process it
                if (String.IsNullOrEmpty(email) == false)
                {

                    if (String.IsNullOrEmpty(shipAlertNotificationDelivery.Description) == false)
                        eventNotification.PersonalMessage = shipAlertNotificationDelivery.Description;

                    // Value is upper-cased and passed as the language code. A null or empty Value
                    // becomes "EN" inside AddToNotificationHash.
                    AddToNotificationHash(
                        notifications,
                        ShipmentNotificationRoleType.RECIPIENT,
                        NotificationEventType.ON_DELIVERY,
                        email,
                        (shipAlertNotificationDelivery.Value ?? String.Empty).ToUpper());

                }
            }

            #endregion

            #region Ship Alert - Shipment Notification

            // Follows the same pattern as the delivery alert. StringValue and the ship-to email
            // are combined through JoinNotNullOrWhiteSpace, and the alert is skipped when the
            // result is empty.
            var shipAlertNotificationShipment = this.Accessorials.GetAccessorial("Ship Alert Shipment Notification");
            if (shipAlertNotificationShipment != null)
            {
                string email = JoinNotNullOrWhiteSpace(new string[] { shipAlertNotificationShipment.StringValue, Package.ShipmentInfo.ShipToAddress.EmailAddress });
                
                // If there was an email found, then process it
                if (String.IsNullOrEmpty(email) == false)
                {

                    if (String.IsNullOrEmpty(shipAlertNotificationShipment.Description) == false)
                        eventNotification.PersonalMessage = shipAlertNotificationShipment.Description;

                    AddToNotificationHash(
                        notifications,
                        ShipmentNotificationRoleType.RECIPIENT,
                        NotificationEventType.ON_SHIPMENT,
                        email,
                        (shipAlertNotificationShipment.Value ?? String.Empty).ToUpper());

                }
            }
            #endregion

            #region Ship Alert - Shipment and Delivery Notification

            var shipAlertNotificationShipmentDelivery = this.Accessorials.GetAccessorial("Ship Alert Shipment and Delivery Notification");
            if (shipAlertNotificationShipmentDelivery != null)
            {

                string email = JoinNotNullOrWhiteSpace(new string[] { shipAlertNotificationShipmentDelivery.StringValue, Package.ShipmentInfo.ShipToAddress.EmailAddress });;

                
                // If there was an email found, then process it
                if (String.IsNullOrEmpty(email) == false)
                {

                    if (String.IsNullOrEmpty(shipAlertNotificationShipmentDelivery.Description) == false)
                        eventNotification.PersonalMessage = shipAlertNotificationShipmentDelivery.Description;

                    // Passing both events in one call adds them to the same RECIPIENT entry.
                    // Events already present from earlier alerts are not duplicated.
                    NotificationEventType[] notificationEvents = new NotificationEventType[] { NotificationEventType.ON_DELIVERY, NotificationEventType.ON_SHIPMENT };

                    AddToNotificationHash(
                        notifications,
                        ShipmentNotificationRoleType.RECIPIENT,
                        notificationEvents,
                        email,
                        (shipAlertNotificationShipmentDelivery.Value ?? String.Empty).ToUpper());

                }
            }

            #endregion

            #region Ship Alert - Notification for Other (Delivery)

            // Alerts for the OTHER role have no fallback address. They run only when the
            // accessorial's own StringValue is non-empty, and that value is used as the email as
            // it is.
            var shipAlertNotificationOtherDelivery = this.Accessorials.GetAccessorial("Ship Alert for Other Delivery Notification");
            if (shipAlertNotificationOtherDelivery != null && String.IsNullOrEmpty(shipAlertNotificationOtherDelivery.StringValue) == false)
            {
                if (String.IsNullOrEmpty(shipAlertNotificationOtherDelivery.Description) == false)
                    eventNotification.PersonalMessage = shipAlertNotificationOtherDelivery.Description;

                AddToNotificationHash(
                    notifications,
                    ShipmentNotificationRoleType.OTHER,
                    NotificationEventType.ON_DELIVERY,
                    shipAlertNotificationOtherDelivery.StringValue,
                    (shipAlertNotificationOtherDelivery.Value ?? String.Empty).ToUpper());
            }
            #endregion

            #region Ship Alert - Notification for Other (Shipment)

            var shipAlertNotificationOtherShipment = this.Accessorials.GetAccessorial("Ship Alert for Other Shipment Notification");
            if (shipAlertNotificationOtherShipment != null && String.IsNullOrEmpty(shipAlertNotificationOtherShipment.StringValue) == false)
            {
                if (String.IsNullOrEmpty(shipAlertNotificationOtherShipment.Description) == false)
                    eventNotification.PersonalMessage = shipAlertNotificationOtherShipment.Description;

                AddToNotificationHash(
                    notifications,
                    ShipmentNotificationRoleType.OTHER,
                    NotificationEventType.ON_SHIPMENT,
                    shipAlertNotificationOtherShipment.StringValue,
                    (shipAlertNotificationOtherShipment.Value ?? String.Empty).ToUpper());
            }
            #endregion

            #region Ship Alert - Notification for Other (Shipment and Delivery)

            var shipAlertNotificationOtherShipmentDelivery = this.Accessorials.GetAccessorial("Ship Alert for Other Shipment and Delivery Notification");
            if (shipAlertNotificationOtherShipmentDelivery != null && String.IsNullOrEmpty(shipAlertNotificationOtherShipmentDelivery.StringValue) == false)
            {
                if (String.IsNullOrEmpty(shipAlertNotificationOtherShipmentDelivery.Description) == false)
                    eventNotification.PersonalMessage = shipAlertNotificationOtherShipmentDelivery.Description;

                NotificationEventType[] notificationEvents = new NotificationEventType[] { NotificationEventType.ON_SHIPMENT, NotificationEventType.ON_DELIVERY };

                AddToNotificationHash(
                    notifications,
                    ShipmentNotificationRoleType.OTHER,
                    notificationEvents,
                    shipAlertNotificationOtherShipmentDelivery.StringValue,
                    (shipAlertNotificationOtherShipmentDelivery.Value ?? String.Empty).ToUpper());
            }
            #endregion

            #region Ship Alert - Notification for Shipper (Delivery)

            // Shipper alerts use the ship-from address email as the second input to
            // JoinNotNullOrWhiteSpace, instead of the ship-to email.
            var shipAlertNotificationShipperDelivery = this.Accessorials.GetAccessorial("Ship Alert for Shipper Delivery Notification");
            if (shipAlertNotificationShipperDelivery != null)
            {

                string email = JoinNotNullOrWhiteSpace(new string[] { shipAlertNotificationShipperDelivery.StringValue, this.Package.ShipmentInfo.ShipFromAddress.EmailAddress });

                // If there was an email found, then process it
                if (String.IsNullOrEmpty(email) == false)
                {

                    if (String.IsNullOrEmpty(shipAlertNotificationShipperDelivery.Description) == false)
                        eventNotification.PersonalMessage = shipAlertNotificationShipperDelivery.Description;

                    AddToNotificationHash(
                        notifications,
                        ShipmentNotificationRoleType.SHIPPER,
                        NotificationEventType.ON_DELIVERY,
                        email,
                        (shipAlertNotificationShipperDelivery.Value ?? String.Empty).ToUpper());
                }
            }
            #endregion

            #region Ship Alert - Notification for Shipper (Shipment)

            var shipAlertNotificationShipperShipment = this.Accessorials.GetAccessorial("Ship Alert for Shipper Shipment Notification");
            if (shipAlertNotificationShipperShipment != null)
            {

                string email = JoinNotNullOrWhiteSpace(new string[] { shipAlertNotificationShipperShipment.StringValue, this.Package.ShipmentInfo.ShipFromAddress.EmailAddress });

                // If there was an email found, then process it
                if (String.IsNullOrEmpty(email) == false)
                {


                    if (String.IsNullOrEmpty(shipAlertNotificationShipperShipment.Description) == false)
                        eventNotification.PersonalMessage = shipAlertNotificationShipperShipment.Description;


                    AddToNotificationHash(
                        notifications,
                        ShipmentNotificationRoleType.SHIPPER,
                        NotificationEventType.ON_SHIPMENT,
                        email,
                        (shipAlertNotificationShipperShipment.Value ?? String.Empty).ToUpper());
                }
            }
            #endregion

            #region Ship Alert - Notification for Shipper (Shipment and Delivery)

            var shipAlertNotificationShipperShipmentDelivery = this.Accessorials.GetAccessorial("Ship Alert for Shipper Shipment and Delivery Notification");
            if (shipAlertNotificationShipperShipmentDelivery != null)
            {

                string email = JoinNotNullOrWhiteSpace(new string[] { shipAlertNotificationShipperShipmentDelivery.StringValue, this.Package.ShipmentInfo.ShipFromAddress.EmailAddress });
                // If there was an email found, then process it
                if (String.IsNullOrEmpty(email) == false)
                {


                    if (String.IsNullOrEmpty(shipAlertNotificationShipperShipmentDelivery.Description) == false)
                        eventNotification.PersonalMessage = shipAlertNotificationShipperShipmentDelivery.Description;

                    NotificationEventType[] notificationEvents = new NotificationEventType[] { NotificationEventType.ON_DELIVERY, NotificationEventType.ON_SHIPMENT };

                    AddToNotificationHash(
                        notifications,
                        ShipmentNotificationRoleType.SHIPPER,
                        notificationEvents,
                        email,
                        (shipAlertNotificationShipperShipmentDelivery.Value ?? String.Empty).ToUpper());
                }
            }
            #endregion

            #region Ship Alert - Notification for Exceptions

            // This alert is filed under the RECIPIENT role with ON_EXCEPTION, so it merges into
            // the same entry as the recipient alerts above. Its second email input is the
            // ship-from address.
            var shipAlertNotificationException = this.Accessorials.GetAccessorial("Ship Alert Exception Notification");
            if (shipAlertNotificationException != null)
            {

                string email = JoinNotNullOrWhiteSpace(new string[] { shipAlertNotificationException.StringValue, this.Package.ShipmentInfo.ShipFromAddress.EmailAddress });

                // If there was an email found, then process it
                if (String.IsNullOrEmpty(email) == false)
                {


                    if (String.IsNullOrEmpty(shipAlertNotificationException.Description) == false)
                        eventNotification.PersonalMessage = shipAlertNotificationException.Description;

                    AddToNotificationHash(
                        notifications,
                        ShipmentNotificationRoleType.RECIPIENT,
                        NotificationEventType.ON_EXCEPTION,
                        email,
                        (shipAlertNotificationException.Value ?? String.Empty).ToUpper());
                }
            }
            #endregion

            #region Ship Alert - Notification for Exceptions para shippers

            var shipAlertNotificationExceptionShipper = this.Accessorials.GetAccessorial("Ship Alert for Shipper Exception Notification");
            if (shipAlertNotificationExceptionShipper != null)
            {

                string email = JoinNotNullOrWhiteSpace(new string[] { shipAlertNotificationExceptionShipper.StringValue, this.Package.ShipmentInfo.ShipFromAddress.EmailAddress});

                // If there was an email found, then process it
                if (String.IsNullOrEmpty(email) == false)
                {
                    if (String.IsNullOrEmpty(shipAlertNotificationExceptionShipper.Description) == false)
                        eventNotification.PersonalMessage = shipAlertNotificationExceptionShipper.Description;

                    AddToNotificationHash(
                        notifications,
                        ShipmentNotificationRoleType.SHIPPER,
                        NotificationEventType.ON_EXCEPTION,
                        email,
                        (shipAlertNotificationExceptionShipper.Value ?? String.Empty).ToUpper());
                }
            }
            #endregion

            #region Ship Alert - Notification for TENDER for Brokers
            // Broker tender takes its second email input from the first reference address of type
            // Broker. When there is no such address, an empty string is passed in its place.
            var shipAlertNotificationTenderBroker = this.Accessorials.GetAccessorial("Tendered Notification - Broker");
            if (shipAlertNotificationTenderBroker != null)
            {

                var addr1 = Package.ShipmentInfo.ReferenceAddresses.FirstOrDefault(x => x.AddressType  == WeltaZo.Integration.DataObjects.Shipping.AddressType.Broker);
                string email = JoinNotNullOrWhiteSpace(new string[] { shipAlertNotificationTenderBroker.StringValue, addr1 != null ? addr1.EmailAddress : String.Empty});

                // If there was an email found, then process it
                if (String.IsNullOrEmpty(email) == false)
                {


                    if (String.IsNullOrEmpty(shipAlertNotificationTenderBroker.Description) == false)
                        eventNotification.PersonalMessage = shipAlertNotificationTenderBroker.Description;

                    AddToNotificationHash(
                        notifications,
                        ShipmentNotificationRoleType.BROKER,
                        NotificationEventType.ON_TENDER,
                        email,
                        (shipAlertNotificationTenderBroker.Value ?? String.Empty).ToUpper());
                }

            }

            #endregion

            #region Ship Alert - Notification for TENDER for OTHER

            var shipAlertNotificationTenderOther = this.Accessorials.GetAccessorial("Tendered Notification - Other");
            if (shipAlertNotificationTenderOther != null)
            {

                // Tender for Other reads StringValue directly with no fallback, and is skipped
                // when that value is null or empty.
                string email =shipAlertNotificationTenderOther.StringValue;

                // If there was an email found, then process it
                if (String.IsNullOrEmpty(email) == false)
                {
                    if (String.IsNullOrEmpty(shipAlertNotificationTenderOther.Description) == false)
                        eventNotification.PersonalMessage = shipAlertNotificationTenderOther.Description;

                    AddToNotificationHash(
                        notifications,
                        ShipmentNotificationRoleType.OTHER,
                        NotificationEventType.ON_TENDER,
                        email,
                        (shipAlertNotificationTenderOther.Value ?? String.Empty).ToUpper());
                }

            }

            #endregion

            #region Ship Alert - Notification for TENDER for Recipient

            var shipAlertNotificationTenderRecipient = this.Accessorials.GetAccessorial("Tendered Notification - Recipient");
            if (shipAlertNotificationTenderRecipient != null)
            {

                string email = JoinNotNullOrWhiteSpace(new string[] { shipAlertNotificationTenderRecipient.StringValue, Package.ShipmentInfo.ShipToAddress.EmailAddress });

                // If there was an email found, then process it
                if (String.IsNullOrEmpty(email) == false)
                {
                    if (String.IsNullOrEmpty(shipAlertNotificationTenderRecipient.Description) == false)
                        eventNotification.PersonalMessage = shipAlertNotificationTenderRecipient.Description;

                    AddToNotificationHash(
                        notifications,
                        ShipmentNotificationRoleType.RECIPIENT,
                        NotificationEventType.ON_TENDER,
                        email,
                        (shipAlertNotificationTenderRecipient.Value ?? String.Empty).ToUpper());
                }

            }
            #endregion

            #region Ship Alert - Notification for TENDER for Sender

            // Sender tender is filed under the SHIPPER role, so it merges with the shipper alerts
            // above.
            var shipAlertNotificationTenderSender = this.Accessorials.GetAccessorial("Tendered Notification - Sender");
            if (shipAlertNotificationTenderSender != null)
            {

                string email = JoinNotNullOrWhiteSpace(new string[] { shipAlertNotificationTenderSender.StringValue, Package.ShipmentInfo.ShipFromAddress.EmailAddress });

                // If there was an email found, then process it
                if (String.IsNullOrEmpty(email) == false)
                {

                    if (String.IsNullOrEmpty(shipAlertNotificationTenderSender.Description) == false)
                        eventNotification.PersonalMessage = shipAlertNotificationTenderSender.Description;

                    AddToNotificationHash(
                        notifications,
                        ShipmentNotificationRoleType.SHIPPER,
                        NotificationEventType.ON_TENDER,
                        email,
                        (shipAlertNotificationTenderSender.Value ?? String.Empty).ToUpper());
                }

            }
            #endregion

            // If there's a notification, set it
            if (notifications.Count() > 0)
            {
                // EventNotifications receives the dictionary's values, one specification for each
                // role that received at least one alert.
                eventNotification.EventNotifications = notifications.Select(x => x.Value).ToArray();
                return eventNotification;
            }
            else
                return null;
            
        }

        /// <summary>
        /// Parses certain values of the notification to it's hash. This can be refactored at a later date to allow more than one notification of the same type
        /// </summary>
        /// <param name="notifications"></param>
        /// <param name="roleType"></param>
        /// <param name="eventType"></param>
        /// <param name="email"></param>
        /// <param name="languageCode"></param>
        private void AddToNotificationHash(
            Dictionary<ShipmentNotificationRoleType, ShipmentEventNotificationSpecification> notifications,
            ShipmentNotificationRoleType roleType,
            NotificationEventType eventType,
            String email,
            String languageCode)
        {
            // Wraps the single event in a one-element array so that both overloads share the array
            // version's logic.
            this.AddToNotificationHash(notifications, roleType, new NotificationEventType[] {eventType}, email, languageCode);
        }

        /// <summary>
        ///  Parses certain values of the notification to it's hash. This can be refactored at a later date to allow more than one notification of the same type
        /// </summary>
        /// <param name="notifications"></param>
        /// <param name="roleType"></param>
        /// <param name="eventTypes"></param>
        /// <param name="email"></param>
        /// <param name="languageCode"></param>
        private void AddToNotificationHash(
            Dictionary<ShipmentNotificationRoleType, ShipmentEventNotificationSpecification> notifications,
            ShipmentNotificationRoleType roleType,
            NotificationEventType[] eventTypes,
            String email,
            String languageCode)
        {
            // Gets or creates the specification for this role. It is the same object stored in the
            // dictionary, so the changes below show through it.
            ShipmentEventNotificationSpecification notification = GetNotificationRoleFromHash(notifications, roleType);

            // Events are merged into the existing list one at a time, skipping any already
            // present.
            foreach (NotificationEventType type in eventTypes)
                AddEventToNotification(notification, type);

            // NotificationDetail is replaced on every call. For a role hit by several alerts,
            // events accumulate but only the last call's email and language remain. The type is
            // always EMAIL and Name is always empty; for example, an empty languageCode gives
            // "EN", and "fr", upper-cased by the caller, arrives as "FR".
            notification.NotificationDetail = new NotificationDetail()
            {
                NotificationType = NotificationType.EMAIL,
                NotificationTypeSpecified = true,
                EmailDetail = new EMailDetail() { EmailAddress = email, Name = ""},
                Localization = new Localization() { LanguageCode = (String.IsNullOrEmpty(languageCode) ? "EN" : languageCode)}
            };

        }

        /// <summary>
        /// Returns the notification from the hash of notifications. If it doesn't exist the instance is created and returned
        /// </summary>
        /// <param name="notifications"></param>
        /// <param name="roleType"></param>
        /// <returns></returns>
        private ShipmentEventNotificationSpecification GetNotificationRoleFromHash(Dictionary<ShipmentNotificationRoleType, ShipmentEventNotificationSpecification> notifications, ShipmentNotificationRoleType roleType)
        {
            // If the hash contains the role type, then grab it and move on
            if (notifications.ContainsKey(roleType))
                return notifications[roleType];
            else
            {
                // Add a new instance of it to make it later 
                ShipmentEventNotificationSpecification tempSpec = new ShipmentEventNotificationSpecification();
                // A new specification is created once per role, with Role and its Specified flag
                // set and an HTML format. It is added to the dictionary before returning, so the
                // next alert for the same role finds it.
                tempSpec.Role = roleType;
                tempSpec.RoleSpecified = true;
                tempSpec.FormatSpecification = new ShipmentNotificationFormatSpecification() { Type = NotificationFormatType.HTML, TypeSpecified = true };
                notifications.Add(roleType, tempSpec);
                return tempSpec;
            }
        }

        /// <summary>
        /// Adds the event to the notification object
        /// </summary>
        /// <param name="notification"></param>
        /// <param name="eventType"></param>
        private void AddEventToNotification(ShipmentEventNotificationSpecification notification, NotificationEventType eventType)
        {
            // Events is an array, so it is copied into a list, extended and written back as a new
            // array. For example, [ON_DELIVERY] plus ON_SHIPMENT becomes [ON_DELIVERY,
            // ON_SHIPMENT], and adding ON_DELIVERY again leaves it unchanged. A null Events starts
            // from an empty list.
            List<NotificationEventType> tempEvents = new List<NotificationEventType>();

            // If there's events, then add them first
            if (notification.Events != null)
                tempEvents.AddRange(notification.Events);

            // Then add the new one only if it doesn't already exist
            if (tempEvents.Any(x => x == eventType) == false)
                tempEvents.Add(eventType);

            // Set back the list of events
            notification.Events = tempEvents.ToArray();

        }
       
    }
}
