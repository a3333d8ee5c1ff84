/*
 * Ships one package through a carrier web API and records what the carrier returns. The
 * constructor resolves the requested site service and a per-package option lookup, and every
 * helper below reads these two fields. GetRate passes shipment and package data to a separate
 * rating transaction. ApplyCarrierResults looks up the account properties, has
 * BuildShipmentRequest assemble a ShipmentRequest from addresses, dimensions, weight, options,
 * references, special services and customs, then sends it. It copies weight, rates, tracking
 * numbers, delivery date and zone from the response into the audit results and stores any returned
 * label. AdjustDimensions reads the parcel type chosen for the rate, so it must run only after the
 * whole request has been built.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace bNP
{
    /// <summary>
    /// Overrides GetRate and ApplyCarrierResults from PackageShipper; the remaining members are
    /// protected or private helpers, each building one piece of the request or reading one value
    /// from the response.
    /// </summary>
    internal class PbiPackageBroker : WeltaZo.Core.Processing.PackageShipper
    {
        /// <summary>
        /// Built once per broker from the site name and requested service code. Its flags
        /// (IsPbsService, IsPbeService, IsInternational, IsReturnService, the first-class mail
        /// flags, GenericServiceType, ServiceType) decide most branches in the helpers below.
        /// </summary>
        protected readonly PbiCarrier.PbiService service;
        /// <summary>
        /// Queried by option display names such as "Insurance" or "Parcel Type - Flat". These
        /// strings must match the names the lookup holds, or the related branch is silently
        /// skipped.
        /// </summary>
        protected readonly App.Shipping.Support.ShipmentReferenceLookup serviceOptions;

        public PbiPackageBroker(
            WeltaZo.Core.Shipment shipment,
            WeltaZo.Integration.DataObjects.Shipping.Package package)
            : base(shipment, package)
        {
            // The requested service must be a SiteService. The as cast yields null otherwise, and
            // reading SiteServiceCode on the next line then throws a NullReferenceException.
            var rs = Shipment.ShipmentInfo.RequestedService.Item as WeltaZo.Integration.DataObjects.Shipping.SiteService;
            this.service = new PbiCarrier.PbiService(Shipment.SiteName, rs.SiteServiceCode);

            this.serviceOptions = new App.Shipping.Support.ShipmentReferenceLookup(Shipment.ShipmentInfo, Package);
        }

        /// <summary>
        /// Does not use the ship request path at all. The quote comes from a separate NE.So
        /// transaction built from the service, the account, the destination, the package and the
        /// ship date.
        /// </summary>
        protected override WeltaZo.Integration.DataObjects.Rating.PackageRate GetRate()
        {
            // Passes the ship date with its time stripped, the ship-from country only as a name,
            // an Unknown ISO type, and null as the last argument; the result of its GetRate is
            // returned unchanged.
            var transaction = new NE.So(
                this.Shipment.SiteName, 
                this.service.ServiceProvider, 
                this.service.SiteServiceCode, 
                this.Shipment.ShipmentInfo.SiteAccount.SiteAccountName, 
                this.Shipment.ShipmentInfo.SiteAccount.SiteAccountNumber, 
                this.Shipment.ShipmentInfo.ShipToAddress.AddressLine1, 
                this.Shipment.ShipmentInfo.ShipToAddress.City, 
                this.Shipment.ShipmentInfo.ShipToAddress.State, 
                this.Shipment.ShipmentInfo.ShipToAddress.PostalCode,
                this.Shipment.ShipmentInfo.ShipToAddress.CountryName,
                this.Shipment.ShipmentInfo.ShipFromAddress.CountryName,
                WeltaZo.Integration.DataObjects.Rating.CountryIsoType.Unknown,
                Package.ActualWeight, 
                Package.Length, 
                Package.Width, 
                Package.Height, 
                Package.ShipDateTime.Date,
                null);
                
            return transaction.GetRate();
        }

        /// <summary>
        /// The order of steps is: look up the credentials and account properties, build the
        /// request, call Ship, and, only if a response came back, copy its values into the package
        /// and shipment results and save the label.
        /// </summary>
        protected override void ApplyCarrierResults(WeltaZo.Integration.ShipmentAuditData shipmentResults, WeltaZo.Integration.PackageAuditData packageResults)
        {
            var credentials = at.dD.dK.eA(this.Shipment.SiteName);
            // The account is matched on provider plus the shipment's account name and number.
            // AccountProperties.Item is cast with as, so properties of another type give null
            // props, and the first member read on props then throws.
            var props = credentials.GetAccountByIdentifier(
                this.service.ServiceProvider,
                this.Shipment.ShipmentInfo.SiteAccount.SiteAccountName,
                this.Shipment.ShipmentInfo.SiteAccount.SiteAccountNumber).AccountProperties.Item as
                    WeltaZo.Integration.DataObjects.Management.PbiAccountProperties;

            // The site address from the credentials is used as the sender only when the service is
            // not a return service and the account has no induction postal code; see
            // GetFromAddress.
            var request = this.BuildShipmentRequest(props, credentials.SiteAddress);

            // A new ShortGuid is made on every call. It is passed to Ship as a string, together
            // with the account's rate plan and integrator carrier ID.
            var message = new WeltaZo.Core.Resources.ShortGuid(Guid.NewGuid());

            // The client is built from the account's TransactionMode, so the same code talks to
            // whichever mode the account is set to.
            var rateBroker = new WeltaZo.Carriers.Pbi.Api.PbiApiClient(props.TransactionMode);

            var response = rateBroker.Ship(request, (string)message, props.ShipperRatePlan, props.IntegratorCarrierID);
            // A null response throws before any result field is written, so the audit results stay
            // untouched in that case.
            if (response == null)
            {
                throw new PbiRuleException("Unable to complete transaction - no response");
            }

            // Uses the weight reported on the response parcel when there is one. Otherwise it uses
            // the package's own weight rounded up to a whole number; see GetShipWeight.
            packageResults.ShipResult.ShipWeight = this.GetShipWeight(response.Parcel, Package.ActualWeight);
            packageResults.ShipResult.ShipPubRate = this.GetPublishedRate(response.Rates);
            packageResults.ShipResult.ShipNegRate = this.GetNegotiatedRate(response.Rates);
            packageResults.ShipResult.TrackingNumber = response.ParcelTrackingNumber;
            // The response ShipmentId is kept in the ReturnTrackingNumber field; it is the only
            // place the shipment id is recorded.
            packageResults.ShipResult.ReturnTrackingNumber = response.ShipmentId;
            packageResults.ShipResult.DeliveryDateTime = this.GetDeliveryDateTime(response.Rates);

            // Zone is written to the shipment-level results, and the other values to the package
            // results. Every rate-derived value reads only the first rate in the response.
            shipmentResults.ShipResult.Zone = this.GetZone(response.Rates);

            // HasLabel checks exactly the path read on the next line (first document, first page,
            // Contents), so those ElementAt calls cannot hit a missing element or empty contents.
            if (this.HasLabel(response.Documents))
            {
                // Only the first page of the first document is decoded and saved. Any further
                // documents or pages in the response are ignored.
                var label = System.Convert.FromBase64String(response.Documents.ElementAt(0).Pages.ElementAt(0).Contents);
                PbiPackageBroker.SaveLabel(Package, label);
            }
        }

        /// <summary>
        /// Combines address, parcel, rate, reference, option and customs helpers into one request.
        /// Exactly one rate entry is created, and the later code reads it as Rates[0].
        /// </summary>
        protected WeltaZo.Carriers.Pbi.Api.Ship.Request.ShipmentRequest BuildShipmentRequest(
            WeltaZo.Integration.DataObjects.Management.PbiAccountProperties props,
            WeltaZo.Integration.DataObjects.Shipping.Address siteAddress)
        {
            // For return services the roles swap: the shipment's ship-to becomes the sender and
            // its ship-from becomes the recipient.
            var fromAddr = this.GetFromAddress(props, siteAddress);
            var toAddr = this.GetToAddress();

            // Address lines are listed third, second, first, with blanks dropped. For example,
            // Line1 "12 Main St", Line2 "Suite 4" and an empty Line3 give ["Suite 4", "12 Main
            // St"]. Only the sender gets a phone. Weight is pounds times 16 rounded to four
            // places: 2.5 lb is sent as 40 OZ.
            var request = new WeltaZo.Carriers.Pbi.Api.Ship.Request.ShipmentRequest
            {
                FromAddress = new WeltaZo.Carriers.Pbi.Api.Ship.Request.FromAddress
                {
                    AddressLines = new[] { 
                        fromAddr.AddressLine3, 
                        fromAddr.AddressLine2, 
                        fromAddr.AddressLine1 }
                        .Where(x => !string.IsNullOrWhiteSpace(x)).ToList(),
                    CityTown = fromAddr.City,
                    Company = fromAddr.CompanyName,
                    CountryCode = this.GetCountryCode(fromAddr.CountryName),
                    Name = fromAddr.ContactName,
                    PostalCode = fromAddr.PostalCode,
                    StateProvince = fromAddr.State,
                    Phone = this.FormatPhone(fromAddr.PhoneNumber),
                },
                Documents = this.GetDocuments(),
                Parcel = new WeltaZo.Carriers.Pbi.Api.Ship.Request.Parcel
                {
                    Dimension = this.GetDimension(),
                    Weight = new WeltaZo.Carriers.Pbi.Api.Ship.Request.Weight
                    {
                        UnitOfMeasurement = "OZ",
                        Amount = System.Math.Round(Package.ActualWeight * 16m, 4),
                    }
                },
                Rates = new List<WeltaZo.Carriers.Pbi.Api.Ship.Request.Rate> { 
                    new WeltaZo.Carriers.Pbi.Api.Ship.Request.Rate
                    {
                        // A blank or whitespace induction postal code is sent as null rather than
                        // as an empty string. ServiceId is the service's GenericServiceType.
                        Carrier = this.GetCarrier(),
                        ParcelType = this.GetParcelType(),
                        ServiceId = this.service.GenericServiceType,
                        SpecialServices = this.GetSpecialServices(),
                        InductionPostalCode = !string.IsNullOrWhiteSpace(props.InductionPostalCode) ? props.InductionPostalCode : null,
                    }
                },
                References = this.GetReferences(props),
                ShipmentOptions = this.GetShipmentOptions(props),
                Customs = this.GetCustoms(),
                ToAddress = new WeltaZo.Carriers.Pbi.Api.Ship.Request.ToAddress()
                {
                    AddressLines = new[] {
                        toAddr.AddressLine3,
                        toAddr.AddressLine2,
                        toAddr.AddressLine1 }.Where(x => !string.IsNullOrWhiteSpace(x)).ToList(),
                    CityTown = toAddr.City,
                    Company = toAddr.CompanyName,
                    CountryCode = this.GetCountryCode(toAddr.CountryName),
                    Name = toAddr.ContactName,
                    PostalCode = toAddr.PostalCode,
                    StateProvince = toAddr.State,
                }
            };

            // Must come after the initializer, because it reads the ParcelType already set on
            // Rates[0] and may overwrite a dimension that GetDimension produced.
            this.AdjustDimensions(request);
            return request;
        }

        /// <summary>
        /// The carrier code depends only on IsPbsService; every other service gets the second code.
        /// </summary>
        protected string GetCarrier()
        {
            if (this.service.IsPbsService)
            {
                return "PBCS";
            }
            return "USPS";
        }

        /// <summary>
        /// Does nothing when GetDimension returned null. Otherwise it overrides the package sizes
        /// by parcel type: a LGENV or FLAT parcel measured 10 x 8 x 3 goes out with width 0.75, and
        /// a LETTER gets height 0.25. Any other type is left as is.
        /// </summary>
        protected void AdjustDimensions(WeltaZo.Carriers.Pbi.Api.Ship.Request.ShipmentRequest request)
        {
            if (request.Parcel == null || request.Parcel.Dimension == null)
            {
                return;
            }

            if (request.Rates[0].ParcelType == "LGENV" || request.Rates[0].ParcelType == "FLAT")
            {
                request.Parcel.Dimension.Width = (decimal)0.75;
            }

            if (request.Rates[0].ParcelType == "LETTER")
            {
                request.Parcel.Dimension.Height = (decimal)0.25;
            }
        }

        /// <summary>
        /// The order matters. Sizes are omitted (null) only when all three package sizes are zero
        /// and the service is EMI or flagged OmitZeroDimensions. A zero-size package on any other
        /// service is sent as zeros, unless one of the fixed first-class sizes below applies first.
        /// </summary>
        protected WeltaZo.Carriers.Pbi.Api.Ship.Request.Dimension GetDimension()
        {
            if (Package.Length == 0 && Package.Width == 0 && Package.Height == 0)
            {
                if (this.service.GenericServiceType == "EMI")
                {
                    return null;
                }

                if (this.service.OmitZeroDimensions)
                {
                    return null;
                }
            }

            // A fixed 15 x 12 x 0.75 inch size is used whatever the package measures. This case is
            // tested before the letter case, so a service flagged as both gets the flat sizes.
            if (this.service.IsFirstClassMailFlat)
            {
                return new WeltaZo.Carriers.Pbi.Api.Ship.Request.Dimension
                {
                    Height = 12,
                    Width = (decimal)0.75,
                    Length = 15,
                    UnitOfMeasurement = "IN",
                };
            }

            // A fixed 11.5 x 6.125 x 0.25 inch letter size replaces the package sizes.
            if (this.service.IsFirstClassMailLetter)
            {
                return new WeltaZo.Carriers.Pbi.Api.Ship.Request.Dimension
                {
                    Height = (decimal)6.125,
                    Width = (decimal)0.25,
                    Length = (decimal)11.5,
                    UnitOfMeasurement = "IN",
                };
            }

            // Package sizes are cast to decimal and labelled as inches without any unit
            // conversion.
            return new WeltaZo.Carriers.Pbi.Api.Ship.Request.Dimension
            {
                Height = (decimal)Package.Height,
                Width = (decimal)Package.Width,
                Length = (decimal)Package.Length,
                UnitOfMeasurement = "IN"
            };
        }

        /// <summary>
        /// Builds the option list in this order: account identifiers, future date, manifest and
        /// custom label messages, non-delivery option, address validation.
        /// </summary>
        protected List<WeltaZo.Carriers.Pbi.Api.Ship.Request.ShipmentOption> GetShipmentOptions(
            WeltaZo.Integration.DataObjects.Management.PbiAccountProperties props)
        {
            // These four identifiers from the account properties are always added, even when a
            // property is null or empty.
            var opts = new List<WeltaZo.Carriers.Pbi.Api.Ship.Request.ShipmentOption>
            {
                new WeltaZo.Carriers.Pbi.Api.Ship.Request.ShipmentOption
                {
                    Name = "SHIPPER_ID",
                    Value = props.ShipperID,
                },
                new WeltaZo.Carriers.Pbi.Api.Ship.Request.ShipmentOption
                {
                    Name = "CLIENT_ID",
                    Value = props.ClientID,
                },
                new WeltaZo.Carriers.Pbi.Api.Ship.Request.ShipmentOption
                {
                    Name = "CLIENT_FACILITY_ID",
                    Value = props.ClientFacilityID,
                },
                new WeltaZo.Carriers.Pbi.Api.Ship.Request.ShipmentOption
                {
                    Name = "CARRIER_FACILITY_ID",
                    Value = props.CarrierFacilityID,
                }
            };

            // The future-date option applies only to IsPbeService services and only when the ship
            // date is after today; today or a past date adds nothing.
            if (this.service.IsPbeService && this.IsFutureShipment())
            {
                var option = new WeltaZo.Carriers.Pbi.Api.Ship.Request.ShipmentOption
                {
                    Name = "FUTURE_SHIPMENT_DATE",
                    Value = Package.ShipDateTime.Date.ToString("yyyy-MM-dd")
                };
                opts.Add(option);
            }

            // Services in the first-class mail family get neither the manifest flag nor the two
            // printed messages. The messages take the fields that LabelRef1Field and
            // LabelRef2Field name, and EncodeLabelReference turns a null value into an empty
            // string.
            if (!this.service.IsFirstClassMailFamily)
            {
                // Add to manifest
                opts.Add(new WeltaZo.Carriers.Pbi.Api.Ship.Request.ShipmentOption
                {
                    Name = "ADD_TO_MANIFEST",
                    Value = "true"
                });


                // Print Custom Message 1
                opts.Add(new WeltaZo.Carriers.Pbi.Api.Ship.Request.ShipmentOption
                {
                    Name = "PRINT_CUSTOM_MESSAGE_1",
                    Value = this.EncodeLabelReference(App.Shipping.Support.ShipmentHelpers.GetFieldValue(this.Shipment.ShipmentInfo, this.Package, props.LabelRef1Field)),
                });

                // Print Custom Message 2
                opts.Add(new WeltaZo.Carriers.Pbi.Api.Ship.Request.ShipmentOption
                {
                    Name = "PRINT_CUSTOM_MESSAGE_2",
                    Value = this.EncodeLabelReference(App.Shipping.Support.ShipmentHelpers.GetFieldValue(this.Shipment.ShipmentInfo, this.Package, props.LabelRef2Field)),
                });
            }

            // Non Delivery Option
            var nonDel = this.GetNonDeliveryOption();
            // The non-delivery and address-validation options are appended only when their helpers
            // return one, so a list may end with just the account identifiers.
            if (nonDel != null)
            {
                opts.Add(nonDel);
            }

            // Address Validation
            var address = this.GetAddressValidationOption(props);
            if (address != null)
            {
                opts.Add(address);
            }

            return opts;
        }

        /// <summary>
        /// Returns null for any service that is not IsPbsService. When the in-transit option
        /// exists, it builds a NOTIFICATIONS special service with an ON_INTRANSIT type parameter,
        /// plus email and phone parameters taken from the option's FirstValue and SecondValue.
        /// </summary>
        protected WeltaZo.Carriers.Pbi.Api.Ship.Request.SpecialService GetNotificationService()
        {
            if (this.service.IsPbsService)
            {
                var inTransit = this.serviceOptions.FindByName("Notification - In Transit");
                if (inTransit != null)
                {
                    var notificationParams = new List<WeltaZo.Carriers.Pbi.Api.Ship.Request.InputParameter>
                    {
                        new WeltaZo.Carriers.Pbi.Api.Ship.Request.InputParameter {
                            Name = "RECIPIENT_NOTIFICATION_TYPE",
                            Value = "ON_INTRANSIT",
                        }
                    };
                    // Blank values are left out rather than sent empty, so an option with neither
                    // value still produces the service with only its type parameter.
                    if (!string.IsNullOrWhiteSpace(inTransit.FirstValue))
                    {
                        var email = new WeltaZo.Carriers.Pbi.Api.Ship.Request.InputParameter
                        {
                            Name = "RECIPIENT_NOTIFICATION_EMAIL",
                            Value = inTransit.FirstValue,
                        };
                        notificationParams.Add(email);
                    }
                    if (!string.IsNullOrWhiteSpace(inTransit.SecondValue))
                    {
                        // The phone is not sent raw: SecondValue goes through at.pr.pQ, and that
                        // result's pz member is sent.
                        var phone = new WeltaZo.Carriers.Pbi.Api.Ship.Request.InputParameter
                        {
                            Name = "RECIPIENT_NOTIFICATION_PHONE",
                            Value = at.pr.pQ(inTransit.SecondValue).pz,
                        };
                        notificationParams.Add(phone);
                    }
                    var result = new WeltaZo.Carriers.Pbi.Api.Ship.Request.SpecialService
                    {
                        SpecialServiceId = "NOTIFICATIONS",
                        InputParameters = notificationParams,
                    };

                    return result;
                }
                else
                {
                    var onDelivery = this.serviceOptions.FindByName("Notification - In Transit");
                    if (onDelivery != null)
                    {
                        var notificationParams = new List<WeltaZo.Carriers.Pbi.Api.Ship.Request.InputParameter>
                        {
                            new WeltaZo.Carriers.Pbi.Api.Ship.Request.InputParameter {
                                Name = "RECIPIENT_NOTIFICATION_TYPE",
                                Value = "ON_DELIVER",
                            }
                        };
                        if (!string.IsNullOrWhiteSpace(inTransit.FirstValue))
                        {
                            var email = new WeltaZo.Carriers.Pbi.Api.Ship.Request.InputParameter
                            {
                                Name = "RECIPIENT_NOTIFICATION_EMAIL",
                                Value = onDelivery.FirstValue,
                            };
                            notificationParams.Add(email);
                        }
                        if (!string.IsNullOrWhiteSpace(onDelivery.SecondValue))
                        {
                            var phone = new WeltaZo.Carriers.Pbi.Api.Ship.Request.InputParameter
                            {
                                Name = "RECIPIENT_NOTIFICATION_PHONE",
                                Value = at.pr.pQ(onDelivery.SecondValue).pz,
                            };
                            notificationParams.Add(phone);
                        }
                        var result = new WeltaZo.Carriers.Pbi.Api.Ship.Request.SpecialService
                        {
                            SpecialServiceId = "NOTIFICATIONS",
                            InputParameters = notificationParams,
                        };

                        return result;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Requests minimal validation only when all of these hold: the service is not
        /// international, the ship-to country is the United States, the state is a known US region
        /// code, and the account setting is empty or starts with "Minimal". A setting with any
        /// other value yields null, so no validation option is sent.
        /// </summary>
        protected WeltaZo.Carriers.Pbi.Api.Ship.Request.ShipmentOption GetAddressValidationOption(
            WeltaZo.Integration.DataObjects.Management.PbiAccountProperties props)
        {
            if (!this.service.IsInternational && RatingLookups.CountryLookup.IsUnitedStates(Shipment.ShipmentInfo.ShipToAddress.CountryName))
            {
                // A null state is looked up as an empty string instead of throwing.
                if (RatingLookups.CountryLookup.RegionCodes.UsStateCodes.IsAnyUsRegionCode(Shipment.ShipmentInfo.ShipToAddress.State ?? string.Empty))
                {
                    if (string.IsNullOrEmpty(props.USDomesticAddressVal) || props.USDomesticAddressVal.StartsWith("Minimal"))
                    {
                        return new WeltaZo.Carriers.Pbi.Api.Ship.Request.ShipmentOption
                        {
                            Name = "MINIMAL_ADDRESS_VALIDATION",
                            Value = "true",
                        };
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Returns at most one NON_DELIVERY_OPTION. Services that are neither international
        /// IsPbeService nor IsPbsService get null.
        /// </summary>
        protected WeltaZo.Carriers.Pbi.Api.Ship.Request.ShipmentOption GetNonDeliveryOption()
        {
            // International IsPbeService shipments always ask for return, whatever endorsement
            // options are set.
            if (this.service.IsPbeService && this.service.IsInternational)
            {
                return new WeltaZo.Carriers.Pbi.Api.Ship.Request.ShipmentOption
                {
                    Name = "NON_DELIVERY_OPTION",
                    Value = "return"
                };
            }

            // The first endorsement present wins, in the order address, return, change,
            // forwarding, electronic. For example, selecting both Return and Change yields
            // ReturnServiceRequested.
            if (this.service.IsPbsService)
            {
                if (this.serviceOptions.ContainsName("Address Service Requested"))
                {
                    return new WeltaZo.Carriers.Pbi.Api.Ship.Request.ShipmentOption
                    {
                        Name = "NON_DELIVERY_OPTION",
                        Value = "AddressServiceRequested"
                    };
                }
                else if (this.serviceOptions.ContainsName("Return Service Requested"))
                {
                    return new WeltaZo.Carriers.Pbi.Api.Ship.Request.ShipmentOption
                    {
                        Name = "NON_DELIVERY_OPTION",
                        Value = "ReturnServiceRequested"
                    };
                }
                else if (this.serviceOptions.ContainsName("Change Service Requested"))
                {
                    return new WeltaZo.Carriers.Pbi.Api.Ship.Request.ShipmentOption
                    {
                        Name = "NON_DELIVERY_OPTION",
                        Value = "ChangeServiceRequested"
                    };
                }
                else if (this.serviceOptions.ContainsName("Forwarding Service Requested"))
                {
                    return new WeltaZo.Carriers.Pbi.Api.Ship.Request.ShipmentOption
                    {
                        Name = "NON_DELIVERY_OPTION",
                        Value = "ForwardingServiceRequested"
                    };
                }
                else if (this.serviceOptions.ContainsName("Electronic Service Requested"))
                {
                    return new WeltaZo.Carriers.Pbi.Api.Ship.Request.ShipmentOption
                    {
                        Name = "NON_DELIVERY_OPTION",
                        Value = "ElectronicServiceRequested"
                    };
                }
            }

            return null;
        }

        /// <summary>
        /// Compares calendar dates with the local machine's current date. A ship date later today
        /// is not in the future; any later day is.
        /// </summary>
        protected bool IsFutureShipment()
        {
            if (this.Package.ShipDateTime.Date.Date > System.DateTime.Today)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns the pG member of the at.pr.pQ result when its jZ flag is set. Empty input or an
        /// unset flag gives null, which leaves the sender phone unset.
        /// </summary>
        protected string FormatPhone(string phoneNumber)
        {
            if (!string.IsNullOrEmpty(phoneNumber))
            {
                var processed = at.pr.pQ(phoneNumber);
                if (processed.jZ)
                {
                    return processed.pG;
                }
            }
            return null;
        }

        /// <summary>
        /// Chooses the sender in priority order: ship-to for return services, then ship-from when
        /// an induction postal code is set, and otherwise the site address.
        /// </summary>
        protected WeltaZo.Integration.DataObjects.Shipping.Address GetFromAddress(
            WeltaZo.Integration.DataObjects.Management.PbiAccountProperties properties,
            WeltaZo.Integration.DataObjects.Shipping.Address site)
        {
            // When the service uses ship to as the FROM address.
            if (this.service.IsReturnService)
            {
                return Shipment.ShipmentInfo.ShipToAddress;
            }

            // If there is an induction postal code - we need to use that warehouse as the from address
            if (!string.IsNullOrWhiteSpace(properties.InductionPostalCode))
            {
                return Shipment.ShipmentInfo.ShipFromAddress;
            }

            // In the default case the sender is the site address from the account credentials, not
            // the shipment's own ship-from address.
            return site;
        }

        /// <summary>
        /// Mirrors GetFromAddress for return services only. The induction postal code does not
        /// affect the recipient.
        /// </summary>
        protected WeltaZo.Integration.DataObjects.Shipping.Address GetToAddress()
        {
            // If this service uses ship to as the FROM address -- reverse the TO and FROM Addresses
            if (this.service.IsReturnService)
            {
                return this.Shipment.ShipmentInfo.ShipFromAddress;
            }

            return this.Shipment.ShipmentInfo.ShipToAddress;
        }

        protected WeltaZo.Carriers.Pbi.Api.Ship.Request.Customs GetCustoms()
        {
            // Without export data or at least one package commodity, no customs block is sent,
            // whatever the destination.
            if (this.Shipment.ShipmentInfo.ShipmentExport == null ||
                Package.PackageCommodityList == null ||
                Package.PackageCommodityList.Length == 0)
            {
                return null;
            }

            // Check for documents only
            if (this.Shipment.ShipmentInfo.ShipmentExport.IsDocumentsOnly)
            {
                // This path ignores the package commodities and sends a fixed single item instead.
                return this.GetDocumentsOnlyCustoms();
            }

            // The normalized reason is computed once so the explanation can test it. Only the
            // normalized value OTHER carries the description of goods.
            var ReasonForExport = this.GetReasonForExport(this.Shipment.ShipmentInfo.ShipmentExport.ReasonForExport);

            var result = new WeltaZo.Carriers.Pbi.Api.Ship.Request.Customs
            {
                CustomsInfo = new WeltaZo.Carriers.Pbi.Api.Ship.Request.CustomsInfo
                {
                    CurrencyCode = "USD",
                    ReasonForExport = ReasonForExport,
                    ReasonForExportExplanation = this.GetReasonForExportExplanation(ReasonForExport, this.Shipment.ShipmentInfo.ShipmentExport.DescriptionOfGoods),
                    EELPFC = this.GetEelPfc(this.Shipment.ShipmentInfo.ShipmentExport.AESExemptionLegend, this.Shipment.ShipmentInfo.ShipmentExport.AESTransNumber),
                    ImporterCustomsReference = this.GetImporterCustomsReference(),
                    ImporterCustomsReferenceType = this.GetImporterCustomsReferenceType(),
                    LicenseNumber = this.GetLicenseNumber(this.Package.PackageCommodityList),
                },
                CustomsItems = this.GetCustomsItems(this.Package.PackageCommodityList)
            };

            // A positive insurance amount becomes SdrValue. A zero, negative or missing amount
            // leaves SdrValue unset here.
            var insuranceValue = this.GetInsuranceValue();
            if (insuranceValue.HasValue)
            {
                result.CustomsInfo.SdrValue = insuranceValue.Value;
            }

            return result;
        }

        /// <summary>
        /// Priority is the AES transaction number, then the exemption legend, then a fixed NOEEI
        /// exemption text when the ship-to country is in US jurisdiction. Otherwise it returns
        /// null.
        /// </summary>
        protected string GetEelPfc(string AESExemptionLegend, string AESTransNumber)
        {
            if (!string.IsNullOrEmpty(AESTransNumber))
            {
                return AESTransNumber;
            }

            if (!string.IsNullOrEmpty(AESExemptionLegend))
            {
                return AESExemptionLegend;
            }

            if (RatingLookups.CountryLookup.IsUsJurisdiction(this.Shipment.ShipmentInfo.ShipToAddress.CountryName))
            {
                return "NOEEI 30.37(a)";
            }

            return null;
        }

        /// <summary>
        /// Returns the Insurance option's amount converted to double only when it is above zero;
        /// zero, a negative amount or no option gives null.
        /// </summary>
        protected double? GetInsuranceValue()
        {
            var sso = this.serviceOptions.FindByName("Insurance");
            if (sso != null)
            {
                var amt = System.Convert.ToDouble(sso.Amount);
                if (amt > 0)
                {
                    return amt;
                }
            }

            return null;
        }

        /// <summary>
        /// Priority is VAT number, then IOSS number, then reference number. The value sent is the
        /// option's FirstValue, which may itself be null.
        /// </summary>
        protected string GetImporterCustomsReference()
        {
            if (this.serviceOptions.ContainsName("Importer Customs Reference - VAT Number"))
            {
                var sso = this.serviceOptions.FindByName("Importer Customs Reference - VAT Number");
                if (sso != null)
                {
                    return sso.FirstValue;
                }
            }

            if (this.serviceOptions.ContainsName("Importer Customs Reference - IOSS Number"))
            {
                var sso = this.serviceOptions.FindByName("Importer Customs Reference - IOSS Number");
                if (sso != null)
                {
                    return sso.FirstValue;
                }
            }

            if (this.serviceOptions.ContainsName("Importer Customs Reference - Reference Number"))
            {
                var sso = this.serviceOptions.FindByName("Importer Customs Reference - Reference Number");
                if (sso != null)
                {
                    return sso.FirstValue;
                }
            }

            return null;
        }
        /// <summary>
        /// Only the VAT and IOSS options map to a type, and VAT wins when both exist. When neither
        /// is present, null is returned.
        /// </summary>
        protected string GetImporterCustomsReferenceType()
        {
            if (this.serviceOptions.ContainsName("Importer Customs Reference - VAT Number"))
            {
                return "VAT_NUMBER";
            }
            else if (this.serviceOptions.ContainsName("Importer Customs Reference - IOSS Number"))
            {
                return "IOSS_NUMBER";
            }
            return null;
        }

        /// <summary>
        /// For example, reason OTHER with the description "Machine parts" returns "Machine parts";
        /// any other reason, or null, returns null.
        /// </summary>
        protected string GetReasonForExportExplanation(string reason, string descriptionOfGoods)
        {
            if (!string.IsNullOrEmpty(reason) && reason == "OTHER")
            {
                return descriptionOfGoods;
            }

            return null;
        }

        /// <summary>
        /// Trims and upper-cases the reason before matching. " Sale " and "merchandise" give
        /// MERCHANDISE, " gift " gives GIFT, an unlisted value such as "Repair" gives OTHER, and a
        /// null or blank reason defaults to MERCHANDISE.
        /// </summary>
        protected string GetReasonForExport(string reasonForExport)
        {
            if (!string.IsNullOrWhiteSpace(reasonForExport))
            {
                switch (reasonForExport.Trim().ToUpper())
                {
                    case "SALE":
                    case "MERCHANDISE":
                        return "MERCHANDISE";

                    case "GIFT":
                    case "DOCUMENTS":
                    case "SAMPLE":
                    case "RETURN":
                    case "HUMANITARIAN":
                    case "DANGEROUSGOODS":
                        return reasonForExport.Trim().ToUpper();

                    default:
                        return "OTHER";
                }
            }
            else
            {
                return "MERCHANDISE";
            }
        }

        /// <summary>
        /// Reports currency USD and reason DOCUMENTS with one item of quantity 1, unit price 0.01
        /// and weight 0.01 OZ, independent of the package.
        /// </summary>
        protected WeltaZo.Carriers.Pbi.Api.Ship.Request.Customs GetDocumentsOnlyCustoms()
        {
            // Documents Only
            return new WeltaZo.Carriers.Pbi.Api.Ship.Request.Customs
            {
                CustomsInfo = new WeltaZo.Carriers.Pbi.Api.Ship.Request.CustomsInfo
                {
                    CurrencyCode = "USD",
                    ReasonForExport = "DOCUMENTS",
                },
                CustomsItems = new List<WeltaZo.Carriers.Pbi.Api.Ship.Request.CustomsItem> {
                    new WeltaZo.Carriers.Pbi.Api.Ship.Request.CustomsItem
                    {
                        Description = "Documents",
                        Quantity = 1,
                        UnitPrice = 0.01,
                        UnitWeight = new WeltaZo.Carriers.Pbi.Api.Ship.Request.UnitWeight {
                            UnitOfMeasurement = "OZ",
                            Weight = 0.01,
                        }
                    }
                }
            };
        }

        /// <summary>
        /// Takes the first commodity with a non-blank export license number. Null is returned when
        /// none has one, and later licenses are never sent.
        /// </summary>
        protected string GetLicenseNumber(IEnumerable<WeltaZo.Integration.DataObjects.Shipping.PackageCommodity> commodities)
        {
            var item = commodities
                    .Where(x => !string.IsNullOrWhiteSpace(x.LicenseExportNumber))
                    .FirstOrDefault();
            return item?.LicenseExportNumber;
        }

        /// <summary>
        /// Builds one customs item per commodity, in list order. The commodity value is converted
        /// to double for UnitPrice, and the weight is converted to ounces using the commodity's own
        /// unit.
        /// </summary>
        protected List<WeltaZo.Carriers.Pbi.Api.Ship.Request.CustomsItem> GetCustomsItems(IEnumerable<WeltaZo.Integration.DataObjects.Shipping.PackageCommodity> commodities)
        {
            var results = new List<WeltaZo.Carriers.Pbi.Api.Ship.Request.CustomsItem>();
            foreach (var commodity in commodities)
            {
                var commodityItem = new WeltaZo.Carriers.Pbi.Api.Ship.Request.CustomsItem
                {
                    HSTariffCode = commodity.HarmonizedCode,
                    OriginCountryCode = this.GetCountryCode(commodity.CountryOfManufacture),
                    Description = commodity.CommodityDesc,
                    Quantity = commodity.CommodityQuantity,
                    UnitPrice = System.Convert.ToDouble(commodity.CommodityValue),
                    UnitWeight = new WeltaZo.Carriers.Pbi.Api.Ship.Request.UnitWeight
                    {
                        UnitOfMeasurement = "OZ",
                        Weight = this.ConvertToOunces(commodity.CommodityUOM, commodity.CommodityWeight),
                    }
                };

                results.Add(commodityItem);
            }

            return results;
        }

        /// <summary>
        /// Units starting with lowercase "kg" (ordinal, case-sensitive match) are multiplied by
        /// 35.274. Everything else, including null, is treated as pounds and multiplied by 16. Both
        /// round to four places: 1.5 kg gives 52.911, and 2 lb gives 32.
        /// </summary>
        protected double ConvertToOunces(string uom, decimal amount)
        {
            if (!string.IsNullOrEmpty(uom) && uom.StartsWith("kg", StringComparison.Ordinal))
            {
                // Convert kg to oz
                return System.Convert.ToDouble(System.Math.Round(amount * 35.274m, 4));
            }

            // convert lb to oz
            return System.Convert.ToDouble(System.Math.Round(amount * 16m, 4));
        }

        /// <summary>
        /// Any country in US jurisdiction is sent as "US" before the general lookup runs. Otherwise
        /// the lookup's two-letter code is used, and an empty string is returned for a blank or
        /// unresolved name.
        /// </summary>
        protected string GetCountryCode(string country)
        {
            if (!string.IsNullOrEmpty(country))
            {
                if (RatingLookups.CountryLookup.IsUsJurisdiction(country))
                {
                    return "US";
                }

                var result = RatingLookups.CountryLookup.ResolveCountry(country);
                if (result != null)
                {
                    return result.IsoAlpha2;
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// Always asks for one Base64 ZPL2 shipping label. The size is DOC_6X4 only for FCM
        /// services whose parcel type is LETTER or FLAT, and DOC_4X6 otherwise.
        /// </summary>
        protected List<WeltaZo.Carriers.Pbi.Api.Ship.Request.Document> GetDocuments()
        {
            if (this.service.GenericServiceType == "FCM")
            {
                var pt = this.GetParcelType();
                if (pt == "LETTER" || pt == "FLAT")
                {
                    return new List<WeltaZo.Carriers.Pbi.Api.Ship.Request.Document>
                    {
                        new WeltaZo.Carriers.Pbi.Api.Ship.Request.Document
                        {
                            ContentType = "BASE64",
                            FileFormat = "ZPL2",
                            Size = "DOC_6X4",
                            Type = "SHIPPING_LABEL"
                        }
                    };
                }
            }

            return new List<WeltaZo.Carriers.Pbi.Api.Ship.Request.Document>{
                new WeltaZo.Carriers.Pbi.Api.Ship.Request.Document
                {
                    ContentType = "BASE64",
                    FileFormat = "ZPL2",
                    Size = "DOC_4X6",
                    Type = "SHIPPING_LABEL"
                }
            };
        }

        /// <summary>
        /// Reads up to three shipment fields chosen by the account properties and skips blank
        /// values. A third reference can therefore be sent as AddlRef2 even when AddlRef1 is
        /// absent.
        /// </summary>
        protected List<WeltaZo.Carriers.Pbi.Api.Ship.Request.Reference> GetReferences(
            WeltaZo.Integration.DataObjects.Management.PbiAccountProperties properties)
        {
            var references = new List<WeltaZo.Carriers.Pbi.Api.Ship.Request.Reference>();
            var ref1 = App.Shipping.Support.ShipmentHelpers.GetFieldValue(this.Shipment.ShipmentInfo, this.Package, properties.TransRef1Field);
            if (!string.IsNullOrWhiteSpace(ref1))
            {
                references.Add(new WeltaZo.Carriers.Pbi.Api.Ship.Request.Reference { Name = "ReferenceNumber", Value = ref1 });
            }
            var ref2 = App.Shipping.Support.ShipmentHelpers.GetFieldValue(this.Shipment.ShipmentInfo, this.Package, properties.TransRef2Field);
            if (!string.IsNullOrWhiteSpace(ref2))
            {
                references.Add(new WeltaZo.Carriers.Pbi.Api.Ship.Request.Reference { Name = "AddlRef1", Value = ref2 });
            }
            var ref3 = App.Shipping.Support.ShipmentHelpers.GetFieldValue(this.Shipment.ShipmentInfo, this.Package, properties.TransRef3Field);
            if (!string.IsNullOrWhiteSpace(ref3))
            {
                references.Add(new WeltaZo.Carriers.Pbi.Api.Ship.Request.Reference { Name = "AddlRef2", Value = ref3 });
            }

            return references;
        }

        /// <summary>
        /// Collects special services in a fixed order: signature group, insurance, content
        /// services, notifications. A helper that yields nothing adds nothing.
        /// </summary>
        protected List<WeltaZo.Carriers.Pbi.Api.Ship.Request.SpecialService> GetSpecialServices()
        {
            var services = new List<WeltaZo.Carriers.Pbi.Api.Ship.Request.SpecialService>();

            var group1 = this.GetSignatureService();
            if (group1 != null)
            {
                services.Add(group1);
            }

            var insurance = this.GetInsuranceService();
            if (insurance != null)
            {
                services.Add(insurance);
            }

            var specialItems = this.GetContentServices();
            if (specialItems != null && specialItems.Count() > 0)
            {
                services.AddRange(specialItems);
            }

            var notificationService = this.GetNotificationService();
            if (notificationService != null)
            {
                services.Add(notificationService);
            }

            return services;
        }

        /// <summary>
        /// Both content services can be added together. The hazmat type parameter is the matched
        /// option's OptionName.
        /// </summary>
        protected IEnumerable<WeltaZo.Carriers.Pbi.Api.Ship.Request.SpecialService> GetContentServices()
        {
            var services = new List<WeltaZo.Carriers.Pbi.Api.Ship.Request.SpecialService>();
            if (this.serviceOptions.ContainsName("Hazardous Materials Restricted Electronic Device"))
            {
                services.Add(new WeltaZo.Carriers.Pbi.Api.Ship.Request.SpecialService
                {
                    SpecialServiceId = "hazmat-electronics",
                    InputParameters = null,
                });
            }

            var hazmat = this.serviceOptions.FindByName("Content - Hazmat");
            if (hazmat != null)
            {
                services.Add(new WeltaZo.Carriers.Pbi.Api.Ship.Request.SpecialService
                {
                    SpecialServiceId = "hazmat",
                    InputParameters = new List<WeltaZo.Carriers.Pbi.Api.Ship.Request.InputParameter>
                    {
                        new WeltaZo.Carriers.Pbi.Api.Ship.Request.InputParameter
                        {
                            Name = "HAZMAT_TYPE",
                            Value = hazmat.OptionName,
                        }
                    }
                });
            }

            return services;
        }

        /// <summary>
        /// Added whenever the Insurance option exists, with its Amount passed unchanged. Unlike the
        /// customs SdrValue, a zero amount is not filtered out here.
        /// </summary>
        protected WeltaZo.Carriers.Pbi.Api.Ship.Request.SpecialService GetInsuranceService()
        {
            var sso = this.serviceOptions.FindByName("Insurance");
            if (sso != null)
            {
                return new WeltaZo.Carriers.Pbi.Api.Ship.Request.SpecialService
                {
                    SpecialServiceId = "Ins",
                    InputParameters = new List<WeltaZo.Carriers.Pbi.Api.Ship.Request.InputParameter>
                    {
                        new WeltaZo.Carriers.Pbi.Api.Ship.Request.InputParameter
                        {
                            Name = "INPUT_VALUE",
                            Value = sso.Amount,
                        }
                    }
                };
            }

            return null;
        }

        /// <summary>
        /// At most one service from this group is returned: signature confirmation wins over adult
        /// signature, and DelCon is used only when neither is selected and the service requires
        /// dimensions.
        /// </summary>
        protected WeltaZo.Carriers.Pbi.Api.Ship.Request.SpecialService GetSignatureService()
        {
            if (this.serviceOptions.ContainsName("Signature Confirmation"))
            {
                return new WeltaZo.Carriers.Pbi.Api.Ship.Request.SpecialService
                {
                    SpecialServiceId = "Sig",
                    InputParameters = null,
                };
            }
            else if (this.serviceOptions.ContainsName("Adult Signature Required"))
            {
                return new WeltaZo.Carriers.Pbi.Api.Ship.Request.SpecialService
                {
                    SpecialServiceId = "ADSIG",
                    InputParameters = null,
                };
            }
            else if (this.service.RequiresDimensions())
            {
                return new WeltaZo.Carriers.Pbi.Api.Ship.Request.SpecialService
                {
                    SpecialServiceId = "DelCon",
                    InputParameters = null,
                };
            }

            return null;
        }

        /// <summary>
        /// Service flags are tested first. Any first-class flat is FLAT; the rest of the
        /// first-class family is LGENV when international and FLAT otherwise; and the PBEFCMI
        /// abbreviation is LGENV.
        /// </summary>
        protected string GetParcelType()
        {
            if (this.service.IsFirstClassMailFlat)
            {
                return "FLAT";
            }
            else if (this.service.IsFirstClassMailFamily)
            {
                if (this.service.IsInternational)
                {
                    return "LGENV";
                }
                return "FLAT";
            }

            if (this.service.Abbreviation == "PBEFCMI")
            {
                return "LGENV";
            }

            // If this point is reached, the service type overrides every parcel-type option.
            // GroundAdvantage gives LTR for destinations outside US jurisdiction and LETTER
            // otherwise, and ParcelSelect gives SOFTPACK.
            switch (this.service.ServiceType)
            {
                case WeltaZo.Integration.DataObjects.Management.CarrierServiceType.GroundAdvantage:
                    if (!RatingLookups.CountryLookup.IsUsJurisdiction(this.Shipment.ShipmentInfo.ShipToAddress.CountryName))
                    {
                        return "LTR";
                    }
                    return "LETTER";

                case WeltaZo.Integration.DataObjects.Management.CarrierServiceType.ParcelSelect:
                    return "SOFTPACK";
            }

            // Parcel-type options are tested in this order and the first one present wins; with
            // none, PKG is used. Letters become LTR for FCMI, and flats and large envelopes become
            // FLAT for FCM and LGENV otherwise.
            if (this.serviceOptions.ContainsName("Parcel Type - Letter"))
            {
                if (this.service.GenericServiceType == "FCMI")
                {
                    return "LTR";
                }

                return "LETTER";
            }
            else if (this.serviceOptions.ContainsName("Parcel Type - Flat"))
            {
                if (this.service.GenericServiceType == "FCM")
                {
                    return "FLAT";
                }

                return "LGENV";
            }
            else if (this.serviceOptions.ContainsName("Parcel Type - Soft Pack Envelope"))
            {
                return "SOFTPACK";
            }
            else if (this.serviceOptions.ContainsName("Parcel Type - Military Large Flat Rate Box"))
            {
                return "MLFRB";
            }
            else if (this.serviceOptions.ContainsName("Parcel Type - Medium Flat Rate Box 1"))
            {
                return "FRB";
            }
            else if (this.serviceOptions.ContainsName("Parcel Type - Medium Flat Rate Box 2"))
            {
                return "FRB";
            }
            else if (this.serviceOptions.ContainsName("Parcel Type - Flat Rate Envelope"))
            {
                return "FRE";
            }
            else if (this.serviceOptions.ContainsName("Parcel Type - Large Envelope"))
            {
                if (this.service.GenericServiceType == "FCM")
                {
                    return "FLAT";
                }
                return "LGENV";
            }
            else if (this.serviceOptions.ContainsName("Parcel Type - Legal Flat Rate Envelope"))
            {
                return "LGLFRENV";
            }
            else if (this.serviceOptions.ContainsName("Parcel Type - Padded Flat Rate Envelope"))
            {
                return "PFRENV";
            }
            else if (this.serviceOptions.ContainsName("Parcel Type - Medium Flat Rate Box"))
            {
                return "FRB";
            }
            else if (this.serviceOptions.ContainsName("Parcel Type - Large Flat Rate Box"))
            {
                return "LFRB";
            }
            else if (this.serviceOptions.ContainsName("Parcel Type - Small Flat Rate Box"))
            {
                return "SFRB";
            }

            return "PKG";
        }

        /// <summary>
        /// Parses the first rate's estimated delivery text with DateTime.Parse. A missing rate,
        /// commitment or empty text returns null, which leaves the delivery date unset.
        /// </summary>
        protected WeltaZo.Integration.DataObjects.Shipping.PackageShipResultDeliveryDateTime GetDeliveryDateTime(
            IEnumerable<WeltaZo.Carriers.Pbi.Api.Ship.Response.Rate> rates)
        {
            if (rates != null)
            {
                var rate = rates.FirstOrDefault();
                if (rate != null && rate.DeliveryCommitment != null && !string.IsNullOrEmpty(rate.DeliveryCommitment.EstimatedDeliveryDateTime))
                {
                    return new WeltaZo.Integration.DataObjects.Shipping.PackageShipResultDeliveryDateTime
                    {
                        Date = DateTime.Parse(rate.DeliveryCommitment.EstimatedDeliveryDateTime),
                    };
                }
            }
            return null;
        }

        /// <summary>
        /// Converts the first rate's DestinationZone to int. With no rates at all, 0 is returned.
        /// </summary>
        protected int GetZone(IEnumerable<WeltaZo.Carriers.Pbi.Api.Ship.Response.Rate> rates)
        {
            if (rates != null)
            {
                var rate = rates.FirstOrDefault();
                if (rate != null)
                {
                    return System.Convert.ToInt32(rate.DestinationZone);
                }
            }
            return 0;
        }

        /// <summary>
        /// The published rate is the first rate's TotalCarrierCharge. With no rates, 0 is returned.
        /// </summary>
        protected decimal GetPublishedRate(IEnumerable<WeltaZo.Carriers.Pbi.Api.Ship.Response.Rate> rates)
        {
            if (rates != null)
            {
                var rate = rates.FirstOrDefault();
                if (rate != null)
                {
                    return System.Convert.ToDecimal(rate.TotalCarrierCharge);
                }
            }
            return 0M;
        }

        /// <summary>
        /// Uses the alternate charge only when it is positive and below the total. For a total of
        /// 10.50, an alternate of 9.25 gives 9.25, while an alternate of 0 or 11.00 gives 10.50.
        /// </summary>
        protected decimal GetNegotiatedRate(IEnumerable<WeltaZo.Carriers.Pbi.Api.Ship.Response.Rate> rates)
        {
            if (rates != null)
            {
                var rate = rates.FirstOrDefault();
                if (rate != null)
                {
                    if (rate.AlternateTotalCharge > 0.0d && rate.AlternateTotalCharge < rate.TotalCarrierCharge)
                    {
                        return System.Convert.ToDecimal(rate.AlternateTotalCharge);
                    }
                    return System.Convert.ToDecimal(rate.TotalCarrierCharge);
                }
            }
            return 0M;
        }

        /// <summary>
        /// When the carrier reports no weight or a zero weight, the scale weight is rounded up: 2.3
        /// gives 3.
        /// </summary>
        protected decimal GetShipWeight(WeltaZo.Carriers.Pbi.Api.Ship.Response.Parcel p, decimal scaleWeight)
        {
            if (p == null || p.Weight == null || p.Weight.Amount == 0.0d)
            {
                return System.Math.Ceiling(scaleWeight);
            }

            // The unit check ignores case. Ounces become pounds rounded to four places away from
            // zero (40 OZ gives 2.5), and any other unit's amount is returned unconverted.
            if (string.Compare(p.Weight.UnitOfMeasurement, "OZ", true) == 0)
            {
                return System.Convert.ToDecimal(System.Math.Round(p.Weight.Amount / 16.0d, 4, MidpointRounding.AwayFromZero));
            }

            return System.Convert.ToDecimal(p.Weight.Amount);
        }

        /// <summary>
        /// Returns true only when the first document exists, has a first page, and that page has
        /// non-empty Contents; later documents are not inspected.
        /// </summary>
        protected bool HasLabel(IEnumerable<WeltaZo.Carriers.Pbi.Api.Ship.Response.Document> documents)
        {
            if (documents == null || documents.Count() == 0)
            {
                return false;
            }

            if (documents.ElementAt(0) == null || documents.ElementAt(0).Pages == null || documents.ElementAt(0).Pages.Count() == 0)
            {
                return false;
            }

            if (documents.ElementAt(0).Pages.ElementAt(0) == null || string.IsNullOrEmpty(documents.ElementAt(0).Pages.ElementAt(0).Contents))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// An empty label is skipped. Otherwise the label is stored as ZPL under the package's
        /// site, order, shipment and package numbers, expiring 14 days after the ship date, and the
        /// table object is disposed afterwards.
        /// </summary>
        private static void SaveLabel(WeltaZo.Integration.DataObjects.Shipping.Package p, byte[] label)
        {
            if (label == null || label.Length == 0)
            {
                return;
            }

            using (var labelSvc = new zq.ShippingDocumentTBL())
            {
                var expires = p.ShipDateTime.Date.AddDays(14);
                labelSvc.SaveDocument(
                    p.PackageIdentifier.SiteName, 
                    p.PackageIdentifier.OrderNumber, 
                    p.PackageIdentifier.ShipmentNumber, 
                    p.PackageIdentifier.PackageNumber, 
                    label, 
                    WeltaZo.Integration.DataObjects.Shipping.LabelType.ZPL,
                    expires);
            }
        }

        /// <summary>
        /// Replaces each underscore with "_5F" only when the PbiEncodeForLabelRef app setting
        /// parses as true. A missing or unparsable setting leaves the text unchanged; for example
        /// "A_B" becomes "A_5FB" when enabled. Null input always comes back as an empty string.
        /// </summary>
        private string EncodeLabelReference(string input)
        {
            var strEncode = System.Configuration.ConfigurationManager.AppSettings["PbiEncodeForLabelRef"];
            if (bool.TryParse(strEncode, out var encode))
            {
                if (encode)
                {
                    input = input?.Replace("_", "_5F");
                }
            }

            return input ?? string.Empty;
        }
    }
}
