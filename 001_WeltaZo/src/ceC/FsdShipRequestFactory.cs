/*
 * Builds an FSD ship request from a stored shipment by combining the shipment's addresses and
 * packages, the site's address and time zone, the account's FSD properties and the service options
 * chosen on the shipment. The constructor resolves the site and account, throws when the account
 * is missing, and fixes the ready date. BuildRequest then calls the protected helpers to fill each
 * part of the request. Most helpers read a service option first, fall back to an account property
 * and then to a built-in default. Clock times held as counts of half hours are turned into Unix
 * times using the site zone's base UTC offset.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WeltaZo.Carriers.Fsd;
using WeltaZo.Core;
using WeltaZo.Utility;
using WeltaZo.Integration.DataObjects.Management;

namespace ceC
{
    /// <summary>
    /// Initialize new instance of <see cref="FsdShipRequestFactory"/>
    /// </summary>
    internal class FsdShipRequestFactory
    {
        /// <summary>
        /// The source shipment; its ShipmentInfo supplies the addresses, packages, requested
        /// service and option values that the helpers read.
        /// </summary>
        private readonly Shipment shipment;
        /// <summary>
        /// Carries the service code that is sent as serviceType in the request.
        /// </summary>
        private readonly at.ShippingService serviceJob;
        private readonly WeltaZo.Integration.Managers.Site site;
        private readonly Account account;
        /// <summary>
        /// FSD account settings: billing account number, reference field mappings, product
        /// description, business hours, ready time and signature default.
        /// </summary>
        private readonly FsdAccountProperties fsdAccountProperties;
        /// <summary>
        /// Lookup over the shipment's service options, queried by option name throughout the class.
        /// </summary>
        private readonly App.Shipping.Support.ShipmentReferenceLookup serviceOptionCollection;
        /// <summary>
        /// Date part only (midnight) of the latest ship date among non-voided packages;
        /// GetReadyTime adds the time of day to it.
        /// </summary>
        private readonly DateTime readyDate;

        /// <summary>
        /// Initialize new instance of <see cref="FsdShipRequestFactory"/>
        /// </summary>
        /// <param name="shipment"><see cref="Shipment"/></param>
        public FsdShipRequestFactory(Shipment shipment)
        {
            this.shipment = shipment;
            // GetServiceCode is virtual and runs here before the other fields are set, so an
            // override may only use its shipment argument.
            this.serviceJob = new at.ShippingService(shipment.SiteName, shipment.ShipmentInfo.SiteAccount.CarrierAbbreviation, GetServiceCode(shipment));
            this.site = at.dD.dK.eA(shipment.SiteName);
            // The site account named on the shipment is looked up on the resolved site; a null
            // result stops construction just below.
            this.account = this.site.GetAccount(shipment.ShipmentInfo.SiteAccount);

            // account is include in shipment
            if (this.account == null)
            {
                // Construction fails here because every builder step reads account properties.
                throw new WeltaZo.Integration.Exceptions.WeltaZoException("Account not found.");
            }

            // Cast with as, so the field holds null when the account's properties are of another
            // kind.
            this.fsdAccountProperties = this.account.AccountProperties.Item as FsdAccountProperties;
            this.serviceOptionCollection = new App.Shipping.Support.ShipmentReferenceLookup(shipment.ShipmentInfo);

            // get latest ship date
            this.readyDate = shipment.ShipmentInfo.Packages
                .Where(x => x.Status != WeltaZo.Integration.DataObjects.Shipping.PackageStatus.Voided)
                .OrderByDescending(x => x.ShipDateTime.Date)
                .FirstOrDefault()
                .ShipDateTime.Date;
        }

        /// <summary>
        /// Build <see cref="FsdShipRequest"/>
        /// </summary>
        /// <returns><see cref="FsdShipRequest"/></returns>
        public FsdShipRequest BuildRequest()
        {
            // Resolves the site's time zone from the system id stored on the site; only its base
            // UTC offset is used below, for the default close time.
            TimeZoneInfo timeZoneInfo = TimeZoneInfo.FindSystemTimeZoneById(this.site.TimeZone);
            DateTime shipmentDateTime = this.shipment.ShipmentInfo.Packages
                .Where(x => x.Status == WeltaZo.Integration.DataObjects.Shipping.PackageStatus.Shipped)
                .OrderByDescending(x => x.ShipDateTime.Date)
                .FirstOrDefault()
                .ShipDateTime.Date;

            // Category is fixed to CONSUMER_GOODS. Shipper and recipient contacts come from the
            // ship-from and ship-to addresses, pickup is at the site address and delivery goes to
            // the ship-to address. When no business hours are configured, the open time defaults
            // to now and the close time to 17:00 today at the site's standard offset. Country
            // names are resolved to ISO alpha-2 codes.
            var request = new FsdShipRequest
            {
                vendor = new Vendor(),
                service = new Service
                {
                    serviceType = this.serviceJob.ServiceCode,
                    signatureService = this.GetSignatureService(),
                    specialServices = this.GetSpecialServices()
                },
                category = "CONSUMER_GOODS",
                shipper = new Shipper
                {
                    accountNumber = this.fsdAccountProperties.BillingAccountNumber,
                    contact = new Contact
                    {
                        companyName = this.shipment.ShipmentInfo.ShipFromAddress.CompanyName,
                        personName = this.shipment.ShipmentInfo.ShipFromAddress.ContactName,
                        emailAddress = this.shipment.ShipmentInfo.ShipFromAddress.EmailAddress,
                        phoneNumber = this.shipment.ShipmentInfo.ShipFromAddress.PhoneNumber,
                    },
                    displayName = this.shipment.ShipmentInfo.ShipFromAddress.CompanyName,
                },
                pickupDetail = new PickupDetail
                {
                    readyTime = this.GetReadyTime(),
                    location = new Location
                    {
                        address = new Address
                        {
                            streetLines = this.RemoveEmptyAddressLine(this.site.SiteAddress.AddressLine1, this.site.SiteAddress.AddressLine2, this.site.SiteAddress.AddressLine3),
                            city = this.site.SiteAddress.City,
                            stateOrProvinceCode = this.site.SiteAddress.State,
                            postalCode = this.site.SiteAddress.PostalCode,
                            countryCode = RatingLookups.CountryLookup.ResolveCountry(this.site.SiteAddress.CountryName, WeltaZo.Integration.DataObjects.Rating.CountryIsoType.Name).IsoAlpha2
                        },
                        hoursOfOperationStart = this.ConvertTimeToUtcUnix(
                this.GetBusinessHoursOpenTime(), DateTime.Now),
                        hoursOfOperationEnd = this.ConvertTimeToUtcUnix(
                this.GetBusinessHoursCloseTime(),
                new DateTimeOffset(DateTime.Today.Year, DateTime.Today.Month, DateTime.Today.Day, 17, 0, 0, timeZoneInfo.BaseUtcOffset).LocalDateTime)
                    },
                    instructions = this.GetPickupInstructions(),
                    localTimeZone = this.site.TimeZone
                },
                recipient = new Recipient
                {
                    contact = new Contact
                    {
                        companyName = this.shipment.ShipmentInfo.ShipToAddress.CompanyName,
                        personName = this.shipment.ShipmentInfo.ShipToAddress.ContactName,
                        phoneNumber = this.shipment.ShipmentInfo.ShipToAddress.PhoneNumber,
                        emailAddress = this.shipment.ShipmentInfo.ShipToAddress.EmailAddress
                    },
                    displayName = this.shipment.ShipmentInfo.ShipToAddress.ContactName
                },
                deliveryDetail = new DeliveryDetail
                {
                    location = new Location
                    {
                        address = new Address
                        {
                            streetLines = this.RemoveEmptyAddressLine(this.shipment.ShipmentInfo.ShipToAddress.AddressLine1, this.shipment.ShipmentInfo.ShipToAddress.AddressLine2, this.shipment.ShipmentInfo.ShipToAddress.AddressLine3),
                            city = this.shipment.ShipmentInfo.ShipToAddress.City,
                            stateOrProvinceCode = this.shipment.ShipmentInfo.ShipToAddress.State,
                            postalCode = this.shipment.ShipmentInfo.ShipToAddress.PostalCode,
                            countryCode = RatingLookups.CountryLookup.ResolveCountry(this.shipment.ShipmentInfo.ShipToAddress.CountryName, WeltaZo.Integration.DataObjects.Rating.CountryIsoType.Name).IsoAlpha2
                        },
                        residential = this.IsResidential()
                    }
                },
                contentDescription = this.GetContentDescription(),
                packages = this.GetPackageSummary(),
                externalReferences = this.GetExternalReferences()
            };

            // Declared value comes from the Declared Value option and is rounded up to whole
            // dollars, so 12.01 becomes 13. A zero, negative or unparsable amount gives 0, so
            // totalDeclaredValue is always set, with currency USD.
            decimal declareValue = this.GetDeclaredValue();
            if (declareValue > 0m)
            {
                request.totalDeclaredValue = new TotalDeclaredValue
                {
                    amount = Convert.ToInt32(System.Math.Ceiling(declareValue)),
                    currencyCode = "USD"
                };
            }
            else
            {
                request.totalDeclaredValue = new TotalDeclaredValue
                {
                    amount = 0,
                    currencyCode = "USD"
                };
            }

            // Both lists are built even when empty; neither helper returns null.
            var emailNotifications = this.GetEmailNotifications();
            var smsNotifications = this.GetSmsNotifications();

            // Notifications are attached only when at least one email or SMS entry exists;
            // otherwise the property is left unset.
            if (emailNotifications.Count() > 0 || smsNotifications.Count() > 0)
            {
                request.notifications = new Notifications
                {
                    email = emailNotifications,
                    sms = smsNotifications
                };
            }

            return request;
        }

        /// <summary>
        /// Gets the description of the contents in the package
        /// </summary>
        /// <returns>Description of the contents in the package</returns>
        protected string GetContentDescription()
        {
            // The account names which shipment field holds the product description, and its value
            // is read with package 1.
            string description = this.GetExternalReferenceValueByRefType(this.fsdAccountProperties.ProductDescriptionRefField);

            // when not config product description, try to get from account properties
            if (string.IsNullOrEmpty(description))
            {
                // Fallback is the fixed account text, which may itself be null or empty.
                description = this.fsdAccountProperties.ProductDescription;
            }

            return description;
        }

        /// <summary>
        /// Build list <see cref="ExternalReferences"/>
        /// load from account properties: ReferenceField1 to ReferenceField5
        /// </summary>
        protected ExternalReferences GetExternalReferences()
        {
            // Each of the five account reference fields names a shipment field mapped to one slot;
            // an unmapped field or an empty value gives null in that slot.
            return new ExternalReferences
            {
                poNumber = this.GetExternalReferenceValueByRefType(this.fsdAccountProperties.ReferenceField1),
                deptNumber = this.GetExternalReferenceValueByRefType(this.fsdAccountProperties.ReferenceField2),
                rmaNumber = this.GetExternalReferenceValueByRefType(this.fsdAccountProperties.ReferenceField3),
                invoiceNumber = this.GetExternalReferenceValueByRefType(this.fsdAccountProperties.ReferenceField4),
                other = this.GetExternalReferenceValueByRefType(this.fsdAccountProperties.ReferenceField5),
            };
        }

        /// <summary>
        /// Returns the named field's value from the shipment and its package 1. It returns null
        /// when the field name is empty or the value is null or empty, so callers never receive an
        /// empty string.
        /// </summary>
        private string GetExternalReferenceValueByRefType(string referenceField)
        {
            if (!string.IsNullOrEmpty(referenceField))
            {
                var referenceValue = App.Shipping.Support.ShipmentHelpers.GetFieldValue(this.shipment.ShipmentInfo, this.shipment.GetPackage(1), referenceField);
                if (!string.IsNullOrEmpty(referenceValue))
                {
                    return referenceValue;
                }
            }

            return null;
        }

        /// <summary>
        /// Gets the value of all goods in the package
        /// </summary>
        /// <returns>Value of all goods in the package</returns>
        protected TotalDeclaredValue GetTotalDeclaredValue()
        {
            // Rounds a positive value up to whole dollars, so 99.10 becomes 100; zero or less
            // gives 0. Currency is always USD.
            decimal declaredValue = this.GetDeclaredValue();

            if (declaredValue > 0m)
            {
                return new TotalDeclaredValue
                {
                    amount = Convert.ToInt32(System.Math.Ceiling(declaredValue)),
                    currencyCode = "USD"
                };
            }
            else
            {
                return new TotalDeclaredValue
                {
                    amount = 0,
                    currencyCode = "USD"
                };
            }
        }

        /// <summary>
        /// Gets the special service codes selected in the service options
        /// </summary>
        /// <returns>List of special service codes accosiated with the service configuration</returns>
        protected List<string> GetSpecialServices()
        {
            // "Deliver After 5PM" and "Evening Delivery" both map to EVENING_DELIVERY, which is
            // added only once even when both are selected.
            List<string> specialServices = new List<string>();

            if (this.serviceOptionCollection.ContainsName("Same Day Return To Sender"))
            {
                specialServices.Add("SAME_DAY_RETURN_TO_SENDER");
            }

            if (this.serviceOptionCollection.ContainsName("Deliver After 5PM") || this.serviceOptionCollection.ContainsName("Evening Delivery"))
            {
                specialServices.Add("EVENING_DELIVERY");
            }

            // Returns null rather than an empty list when no special service is selected.
            if (specialServices.Count > 0)
            {
                return specialServices;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Gets the instructions associated with the pickup
        /// </summary>
        protected string GetPickupInstructions()
        {
            // Matched by ServiceName rather than FindByName. The text is cut to its first 255
            // characters, and an empty string is returned when the option is absent.
            var serviceOption = this.serviceOptionCollection.FirstOrDefault(x => x.ServiceName == "Pickup Instructions");
            if (serviceOption != null)
            {
                return new string(serviceOption.FirstValue.Take(255).ToArray());
            }
            else
            {
                return "";
            }
        }

        /// <summary>
        /// Helper method to parse time input format
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        protected string ParseTime(string value)
        {
            // The value counts half hours since midnight: "17" gives 510 minutes and "08:30:00",
            // and "34" gives "17:00:00". Input that is not an integer returns null.
            int intValue = 0;
            if (int.TryParse(value, out intValue))
            {
                return new TimeSpan(0, intValue * 30, 0).ToString();
            }

            return null;
        }

        /// <summary>
        /// Get Business Hours Close Time specified in serviceOption. If no serviceOption found, using config in account properties
        /// </summary>
        /// <returns></returns>
        protected string GetBusinessHoursCloseTime()
        {
            // The Business Hours Close option wins over the account value. If the option holds
            // text that is not an integer, ParseTime returns null and the account value is never
            // consulted.
            if (this.serviceOptionCollection != null)
            {
                var serviceOption = this.serviceOptionCollection.FindByName("Business Hours Close");
                if (serviceOption != null && !string.IsNullOrEmpty(serviceOption.OptionValue))
                {
                    return this.ParseTime(serviceOption.OptionValue);
                }
            }

            // The account value is returned as stored, without ParseTime, so it has to be in a
            // form DateTime.TryParse accepts, such as "17:00".
            if (!string.IsNullOrEmpty(this.fsdAccountProperties.BusinessHoursCloseTime))
            {
                return this.fsdAccountProperties.BusinessHoursCloseTime;
            }

            return null;
        }

        /// <summary>
        /// Get Business Hours Open Time specified in serviceOption. If no serviceOption found, using config in account properties
        /// </summary>
        /// <returns></returns>
        protected string GetBusinessHoursOpenTime()
        {
            // Same precedence as the close time: the option as a half-hour count first, then the
            // account's text value, then null.
            if (this.serviceOptionCollection != null)
            {
                var serviceOption = this.serviceOptionCollection.FindByName("Business Hours Open");
                if (serviceOption != null && !string.IsNullOrEmpty(serviceOption.OptionValue))
                {
                    return this.ParseTime(serviceOption.OptionValue);
                }
            }

            if (!string.IsNullOrEmpty(this.fsdAccountProperties.BusinessHoursOpenTime))
            {
                return this.fsdAccountProperties.BusinessHoursOpenTime;
            }

            return null;
        }

        /// <summary>
        /// Gets the instructions associated with the delivery
        /// </summary>
        protected string GetDeliveryInstructions()
        {
            // Same rules as GetPickupInstructions: the first 255 characters of the option, or an
            // empty string.
            var serviceOption = this.serviceOptionCollection.FirstOrDefault(x => x.ServiceName == "Delivery Instructions");
            if (serviceOption != null)
            {
                return new string(serviceOption.FirstValue.Take(255).ToArray());
            }

            return "";
        }

        /// <summary>
        /// Build list <see cref="Notifications"/> with type email
        /// </summary>
        protected List<Email> GetEmailNotifications()
        {
            // Both options hold comma-separated email addresses in FirstValue. Empty entries are
            // dropped, but entries are not trimmed. Shipper and consignee addresses get delivery
            // and exception alerts only.
            List<Email> notifications = new List<Email>();

            var notificationShipper = this.serviceOptionCollection.FindByName("Notification - Shipper");
            if (notificationShipper != null && !string.IsNullOrEmpty(notificationShipper.FirstValue))
            {
                foreach (string emailAddress in notificationShipper.FirstValue.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    notifications.Add(new Email()
                    {
                        emailAddress = emailAddress,
                        notifyOnDelivery = true,
                        notifyOnShipment = false,
                        notifyOnException = true,
                        notifyOnInTransit = false,
                        notifyOnNextStop = false,
                        recipientType = "SHIPPER"
                    });
                }
            }

            var notificationConsignee = this.serviceOptionCollection.FindByName("Notification - Consignee");
            if (notificationConsignee != null && !string.IsNullOrEmpty(notificationConsignee.FirstValue))
            {
                foreach (string emailAddress in notificationConsignee.FirstValue.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    notifications.Add(new Email()
                    {
                        emailAddress = emailAddress,
                        notifyOnDelivery = true,
                        notifyOnShipment = false,
                        notifyOnException = true,
                        notifyOnInTransit = false,
                        notifyOnNextStop = false,
                        recipientType = "RECIPIENT"
                    });
                }
            }

            return notifications;
        }

        /// <summary>
        /// Build list <see cref="Notifications"/> with type sms
        /// </summary>
        protected List<Sms> GetSmsNotifications()
        {
            // Phone numbers come from SecondValue of the same two options used for the emails, and
            // are split the same way.
            List<Sms> notifications = new List<Sms>();

            var notificationShipper = this.serviceOptionCollection.FindByName("Notification - Shipper");
            if (notificationShipper != null && !string.IsNullOrEmpty(notificationShipper.SecondValue))
            {
                foreach (string phoneNumber in notificationShipper.SecondValue.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    notifications.Add(new Sms()
                    {
                        phoneNumber = phoneNumber,
                        notifyOnDelivery = true,
                        notifyOnShipment = false,
                        notifyOnException = true,
                        notifyOnInTransit = false,
                        notifyOnNextStop = false,
                        recipientType = "SHIPPER"
                    });
                }
            }

            var notificationConsignee = this.serviceOptionCollection.FindByName("Notification - Consignee");
            if (notificationConsignee != null && !string.IsNullOrEmpty(notificationConsignee.SecondValue))
            {
                foreach (string phoneNumber in notificationConsignee.SecondValue.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    // Unlike the shipper entries, recipient SMS entries also notify on shipment.
                    notifications.Add(new Sms()
                    {
                        phoneNumber = phoneNumber,
                        notifyOnDelivery = true,
                        notifyOnShipment = true,
                        notifyOnException = true,
                        notifyOnInTransit = false,
                        notifyOnNextStop = false,
                        recipientType = "RECIPIENT"
                    });
                }
            }

            return notifications;
        }

        protected List<Package> GetPackageSummary()
        {
            List<Package> packageSummaries = new List<Package>();
            // Only packages in Shipped status are sent, ordered by package number, so the
            // refId values follow that order.
            var packages = this.shipment.ShipmentInfo.Packages
                .Where(x => x.Status == WeltaZo.Integration.DataObjects.Shipping.PackageStatus.Shipped)
                .OrderBy(x => x.PackageIdentifier.PackageNumber);

            foreach (var package in packages)
            {
                // Weight is rounded up to whole pounds, so 2.1 becomes 3. Dimensions pass through
                // unrounded, in inches, and refId is the package number as text.
                var summary = new Package
                {
                    refId = package.PackageIdentifier.PackageNumber.ToString(),
                    weight = new Weight
                    {
                        value = Convert.ToInt32(System.Math.Ceiling(package.ActualWeight)),
                        units = "LB"
                    },
                    dimensions = new Dimensions
                    {
                        length = package.Length,
                        width = package.Width,
                        height = package.Height,
                        units = "IN"
                    }
                };

                packageSummaries.Add(summary);
            }

            return packageSummaries;
        }

        protected long GetReadyTime()
        {
            TimeZoneInfo timeZoneInfo = TimeZoneInfo.FindSystemTimeZoneById(this.site.TimeZone);
            DateTime readyDateTime = this.readyDate;

            // The Ready Time option, given as a half-hour count, wins over the account's ReadyTime
            // string. With neither, midnight of readyDate is used.
            var readyTimeOption = this.serviceOptionCollection.FindByName("Ready Time");

            if (readyTimeOption != null)
            {
                // An option value of 19 gives 570 minutes, so 9:30 on readyDate. A null value
                // converts to 0 (midnight), and non-numeric text throws FormatException.
                var readyTime = new TimeSpan(0, 30 * Convert.ToInt32(readyTimeOption.OptionValue), 0);
                // The time is set at the site zone's base UTC offset, which excludes daylight
                // saving. LocalDateTime then converts it to server local time for the comparison
                // below.
                readyDateTime = new DateTimeOffset(readyDateTime.Year, readyDateTime.Month, readyDateTime.Day, readyTime.Hours, readyTime.Minutes, 0, timeZoneInfo.BaseUtcOffset).LocalDateTime;
            }
            else if (!string.IsNullOrEmpty(this.fsdAccountProperties.ReadyTime))
            {
                // TimeSpan.Parse throws when the account text is not a time span: "09:30" parses,
                // but "9:30 AM" does not.
                var readyTime = TimeSpan.Parse(this.fsdAccountProperties.ReadyTime);
                readyDateTime = new DateTimeOffset(readyDateTime.Year, readyDateTime.Month, readyDateTime.Day, readyTime.Hours, readyTime.Minutes, 0, timeZoneInfo.BaseUtcOffset).LocalDateTime;
            }

            // A ready time already in the past, including the midnight default, is moved to one
            // minute from now before ToUnixTime.
            if (readyDateTime < DateTime.Now)
            {
                readyDateTime = DateTime.Now.AddMinutes(1);
            }

            return readyDateTime.ToUnixTime();
        }

        /// <summary>
        /// Gets the declared value selected in the service options
        /// </summary>
        protected decimal GetDeclaredValue()
        {
            // Starts at zero and stays zero when the option is missing, empty or not a valid
            // decimal, because TryParse writes 0 on failure.
            decimal declaredValue = 0.00m;
            if (this.serviceOptionCollection != null)
            {
                var serviceOption = this.serviceOptionCollection.FindByName("Declared Value");
                if (serviceOption != null && !string.IsNullOrEmpty(serviceOption.Amount))
                {
                    decimal.TryParse(serviceOption.Amount, out declaredValue);
                }
            }

            return declaredValue;
        }

        /// <summary>
        /// Filter out empty address line
        /// </summary>
        protected List<string> RemoveEmptyAddressLine(params string[] addressLines)
        {
            // Drops null, empty and whitespace-only lines and keeps the order of the rest. Kept
            // lines are not trimmed.
            var list = new List<string>(addressLines);
            return list.Where(x => !string.IsNullOrEmpty(x) && !string.IsNullOrEmpty(x.Trim())).ToList();
        }

        /// <summary>
        /// Check under service options selection, Residential Delivery checkbox has check option or not.
        /// </summary>
        protected bool IsResidential()
        {
            // True only when the Residential Delivery option is present; a null lookup counts as
            // not residential.
            return this.serviceOptionCollection != null && this.serviceOptionCollection.ContainsName("Residential Delivery");
        }

        protected string GetSignatureService()
        {
            // Options are checked in a fixed order and the first match wins, so No Signature
            // Required (SR) beats any signature option selected with it. Otherwise the account's
            // SignatureOption is used as given, and SR is the final default.
            if (this.serviceOptionCollection != null)
            {
                if (this.serviceOptionCollection.ContainsName("No Signature Required"))
                {
                    return "SR";
                }

                if (this.serviceOptionCollection.ContainsName("Adult Signature Required"))
                {
                    return "ASR";
                }

                if (this.serviceOptionCollection.ContainsName("Indirect Signature Required"))
                {
                    return "ISR";
                }

                if (this.serviceOptionCollection.ContainsName("Direct Signature Required"))
                {
                    return "DSR";
                }
            }

            if (!string.IsNullOrEmpty(this.fsdAccountProperties.SignatureOption))
            {
                return this.fsdAccountProperties.SignatureOption;
            }

            // well, at least it has a default one
            return "SR";
        }

        /// <summary>
        /// Convert <see cref="string"/> in "HH:MM" format to Utc Unix time
        /// </summary>
        /// <param name="dateTime"></param>
        /// <returns></returns>
        protected long ConvertTimeToUtcUnix(string dateTime, DateTime defaultDate)
        {
            TimeZoneInfo timeZoneInfo = TimeZoneInfo.FindSystemTimeZoneById(this.site.TimeZone);
            DateTime newDate = defaultDate;

            // TryParse of a time-only string such as "08:30" fills in today's date. On failure it
            // overwrites newDate, so the fallback returns defaultDate unchanged.
            if (DateTime.TryParse(dateTime, out newDate))
            {
                // Seconds are dropped. The time is read at the site's base offset, and
                // LocalDateTime moves it into server local time before ToUnixTime.
                DateTimeOffset dateTimeOffset = new DateTimeOffset(newDate.Year, newDate.Month, newDate.Day, newDate.Hour, newDate.Minute, 0, timeZoneInfo.BaseUtcOffset);
                return dateTimeOffset.LocalDateTime.ToUnixTime();
            }

            return defaultDate.ToUnixTime();
        }

        /// <summary>
        /// Retrieve ServiceCode from Shipment
        /// </summary>
        /// <param name="shipment">Shipment</param>
        /// <returns>serviceCode</returns>
        protected virtual string GetServiceCode(Shipment shipment)
        {
            // Only a SiteService in RequestedService.Item yields a code; any other kind of item,
            // or none, gives an empty code.
            var requestedService = shipment.ShipmentInfo.RequestedService.Item as WeltaZo.Integration.DataObjects.Shipping.SiteService;

            if (requestedService == null)
            {
                return string.Empty;
            }

            return requestedService.SiteServiceCode;
        }
    }
}
