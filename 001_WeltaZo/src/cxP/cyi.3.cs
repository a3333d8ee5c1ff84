/*
 * Turns named shipment options into the carrier's event-notification section of a ship request,
 * and supplies small converters for hazardous-goods and identifier data. cqO checks a fixed
 * sequence of option names and resolves an email, message and language for each one it finds. It
 * passes each result to cqP, which uses cqQ to get or create one specification per notification
 * role and cqR to add events without duplicates. The dictionary keyed by role is the only state
 * shared across these calls, so later options for the same role add events but replace that role's
 * email and language. The other methods are standalone converters: identifier normalisation,
 * hazardous-attribute checks at package and shipment level, and mappings from strings or
 * indicators to carrier enumerations.
 */
#region

using System;
using System.Collections.Generic;
using System.Linq;
using WeltaZo.Carriers.Fdx.Fws.V21.Proxy.OpenShip;
using WeltaZo.Integration.DataObjects.Shipping;
using AttributeExtension = App.Shipping.Support.ShipmentReferenceLookup;

#endregion

namespace cxP
{
    internal partial class OpenShipmentRequestBuilder
    {
        /// <summary>
        /// Builds the notification detail from shipmentOptions and shipment, or returns null when
        /// no option produced a notification. Each block follows the same pattern: find an option
        /// by name, choose an email, let a non-empty ThirdValue replace the personal message, and
        /// register role, events, email and uppercased OptionValue through cqP.
        /// </summary>
        private ShipmentEventNotificationDetail cqO()
        {
            var item = new ShipmentEventNotificationDetail();
            // Aggregation is fixed per shipment, and its Specified flag must be set for the value
            // to count as present.
            item.AggregationType = ShipmentNotificationAggregationType.PER_SHIPMENT;
            item.AggregationTypeSpecified = true;
            // Starts empty; every matched option with a non-empty ThirdValue overwrites it. The
            // last such option in this method's order therefore sets the single message for the
            // whole detail.
            item.PersonalMessage = string.Empty;
            // Keyed by role, so each role appears at most once in the request no matter how many
            // options name it.
            var notifications = new Dictionary<ShipmentNotificationRoleType, ShipmentEventNotificationSpecification>();
            // For recipient options, SecondValue and then the ship-to email are passed to
            // FirstNotEmpty. The block is skipped when the chosen string is null or empty.
            var attribute = shipmentOptions.FindByName("Ship Alert Delivery Notification");
            if (attribute != null)
            {
                var str = FirstNotEmpty(new string[2]
                {
                    attribute.SecondValue,
                    shipment.ShipmentInfo.ShipToAddress.EmailAddress
                });
                if (!string.IsNullOrEmpty(str))
                {
                    if (!string.IsNullOrEmpty(attribute.ThirdValue))
                    {
                        item.PersonalMessage = attribute.ThirdValue;
                    }

                    // OptionValue is uppercased here and used as the language code, with null
                    // treated as empty. For example, with this option giving "a@x" and "fr" and
                    // the shipment option below giving "b@y" and no language, RECIPIENT ends with
                    // ON_DELIVERY and ON_SHIPMENT, email "b@y" and language "EN".
                    cqP(notifications, ShipmentNotificationRoleType.RECIPIENT, NotificationEventType.ON_DELIVERY,
                        str, (attribute.OptionValue ?? string.Empty).ToUpper());
                }
            }

            var attribute1 = shipmentOptions.FindByName("Ship Alert Shipment Notification");
            if (attribute1 != null)
            {
                var str1 = FirstNotEmpty(new string[2]
                {
                    attribute1.SecondValue,
                    shipment.ShipmentInfo.ShipToAddress.EmailAddress
                });
                if (!string.IsNullOrEmpty(str1))
                {
                    if (!string.IsNullOrEmpty(attribute1.ThirdValue))
                    {
                        item.PersonalMessage = attribute1.ThirdValue;
                    }

                    cqP(notifications, ShipmentNotificationRoleType.RECIPIENT, NotificationEventType.ON_SHIPMENT,
                        str1, (attribute1.OptionValue ?? string.Empty).ToUpper());
                }
            }

            var attribute2 = shipmentOptions.FindByName("Ship Alert Shipment and Delivery Notification");
            if (attribute2 != null)
            {
                var str2 = FirstNotEmpty(new string[2]
                {
                    attribute2.SecondValue,
                    shipment.ShipmentInfo.ShipToAddress.EmailAddress
                });
                if (!string.IsNullOrEmpty(str2))
                {
                    if (!string.IsNullOrEmpty(attribute2.ThirdValue))
                    {
                        item.PersonalMessage = attribute2.ThirdValue;
                    }

                    // Both events go to one RECIPIENT specification, merged with any events the
                    // two options above already added.
                    var eventTypes = new NotificationEventType[2]
                    {
                        NotificationEventType.ON_DELIVERY,
                        NotificationEventType.ON_SHIPMENT
                    };
                    cqP(notifications, ShipmentNotificationRoleType.RECIPIENT, eventTypes, str2,
                        (attribute2.OptionValue ?? string.Empty).ToUpper());
                }
            }

            // The "Other" options take no address fallback. The block runs only when SecondValue
            // itself is non-empty, and that value is used as the email directly.
            var attribute3 = shipmentOptions.FindByName("Ship Alert for Other Delivery Notification");
            if (attribute3 != null && !string.IsNullOrEmpty(attribute3.SecondValue))
            {
                if (!string.IsNullOrEmpty(attribute3.ThirdValue))
                {
                    item.PersonalMessage = attribute3.ThirdValue;
                }

                cqP(notifications, ShipmentNotificationRoleType.OTHER, NotificationEventType.ON_DELIVERY,
                    attribute3.SecondValue, (attribute3.OptionValue ?? string.Empty).ToUpper());
            }

            var attribute4 = shipmentOptions.FindByName("Ship Alert for Other Shipment Notification");
            if (attribute4 != null && !string.IsNullOrEmpty(attribute4.SecondValue))
            {
                if (!string.IsNullOrEmpty(attribute4.ThirdValue))
                {
                    item.PersonalMessage = attribute4.ThirdValue;
                }

                cqP(notifications, ShipmentNotificationRoleType.OTHER, NotificationEventType.ON_SHIPMENT,
                    attribute4.SecondValue, (attribute4.OptionValue ?? string.Empty).ToUpper());
            }

            var attribute5 = shipmentOptions.FindByName("Ship Alert for Other Shipment and Delivery Notification");
            if (attribute5 != null && !string.IsNullOrEmpty(attribute5.SecondValue))
            {
                if (!string.IsNullOrEmpty(attribute5.ThirdValue))
                {
                    item.PersonalMessage = attribute5.ThirdValue;
                }

                var eventTypes1 = new NotificationEventType[2]
                {
                    NotificationEventType.ON_SHIPMENT,
                    NotificationEventType.ON_DELIVERY
                };
                cqP(notifications, ShipmentNotificationRoleType.OTHER, eventTypes1, attribute5.SecondValue,
                    (attribute5.OptionValue ?? string.Empty).ToUpper());
            }

            // Shipper options fall back to the ship-from address email instead of the ship-to one.
            var attribute6 = shipmentOptions.FindByName("Ship Alert for Shipper Delivery Notification");
            if (attribute6 != null)
            {
                var str3 = FirstNotEmpty(new string[2]
                {
                    attribute6.SecondValue,
                    shipment.ShipmentInfo.ShipFromAddress.EmailAddress
                });
                if (!string.IsNullOrEmpty(str3))
                {
                    if (!string.IsNullOrEmpty(attribute6.ThirdValue))
                    {
                        item.PersonalMessage = attribute6.ThirdValue;
                    }

                    cqP(notifications, ShipmentNotificationRoleType.SHIPPER, NotificationEventType.ON_DELIVERY,
                        str3, (attribute6.OptionValue ?? string.Empty).ToUpper());
                }
            }

            var attribute7 = shipmentOptions.FindByName("Ship Alert for Shipper Shipment Notification");
            if (attribute7 != null)
            {
                var str4 = FirstNotEmpty(new string[2]
                {
                    attribute7.SecondValue,
                    shipment.ShipmentInfo.ShipFromAddress.EmailAddress
                });
                if (!string.IsNullOrEmpty(str4))
                {
                    if (!string.IsNullOrEmpty(attribute7.ThirdValue))
                    {
                        item.PersonalMessage = attribute7.ThirdValue;
                    }

                    cqP(notifications, ShipmentNotificationRoleType.SHIPPER, NotificationEventType.ON_SHIPMENT,
                        str4, (attribute7.OptionValue ?? string.Empty).ToUpper());
                }
            }

            var attribute8 = shipmentOptions.FindByName("Ship Alert for Shipper Shipment and Delivery Notification");
            if (attribute8 != null)
            {
                var str5 = FirstNotEmpty(new string[2]
                {
                    attribute8.SecondValue,
                    shipment.ShipmentInfo.ShipFromAddress.EmailAddress
                });
                if (!string.IsNullOrEmpty(str5))
                {
                    if (!string.IsNullOrEmpty(attribute8.ThirdValue))
                    {
                        item.PersonalMessage = attribute8.ThirdValue;
                    }

                    var eventTypes2 = new NotificationEventType[2]
                    {
                        NotificationEventType.ON_DELIVERY,
                        NotificationEventType.ON_SHIPMENT
                    };
                    cqP(notifications, ShipmentNotificationRoleType.SHIPPER, eventTypes2, str5,
                        (attribute8.OptionValue ?? string.Empty).ToUpper());
                }
            }

            // Uses the RECIPIENT role but passes the ship-from email as the second FirstNotEmpty
            // candidate.
            var attribute9 = shipmentOptions.FindByName("Ship Alert Exception Notification");
            if (attribute9 != null)
            {
                var str6 = FirstNotEmpty(new string[2]
                {
                    attribute9.SecondValue,
                    shipment.ShipmentInfo.ShipFromAddress.EmailAddress
                });
                if (!string.IsNullOrEmpty(str6))
                {
                    if (!string.IsNullOrEmpty(attribute9.ThirdValue))
                    {
                        item.PersonalMessage = attribute9.ThirdValue;
                    }

                    cqP(notifications, ShipmentNotificationRoleType.RECIPIENT, NotificationEventType.ON_EXCEPTION,
                        str6, (attribute9.OptionValue ?? string.Empty).ToUpper());
                }
            }

            var attribute10 = shipmentOptions.FindByName("Ship Alert for Shipper Exception Notification");
            if (attribute10 != null)
            {
                var str7 = FirstNotEmpty(new string[2]
                {
                    attribute10.SecondValue,
                    shipment.ShipmentInfo.ShipFromAddress.EmailAddress
                });
                if (!string.IsNullOrEmpty(str7))
                {
                    if (!string.IsNullOrEmpty(attribute10.ThirdValue))
                    {
                        item.PersonalMessage = attribute10.ThirdValue;
                    }

                    cqP(notifications, ShipmentNotificationRoleType.SHIPPER, NotificationEventType.ON_EXCEPTION,
                        str7, (attribute10.OptionValue ?? string.Empty).ToUpper());
                }
            }

            var attribute11 = shipmentOptions.FindByName("Tendered Notification - Broker");
            if (attribute11 != null)
            {
                // Takes the first reference address of type BrokerContact. When none exists, an
                // empty string stands in as the second candidate, so only SecondValue can supply
                // the email.
                var addresses = shipment.ShipmentInfo.ReferenceAddresses.FirstOrDefault(x =>
                    x.AddressType == WeltaZo.Integration.DataObjects.Shipping.AddressType.BrokerContact);
                var str2 = FirstNotEmpty(new string[2]
                {
                    attribute11.SecondValue,
                    addresses != null ? addresses.EmailAddress : string.Empty
                });
                if (!string.IsNullOrEmpty(str2))
                {
                    if (!string.IsNullOrEmpty(attribute11.ThirdValue))
                    {
                        item.PersonalMessage = attribute11.ThirdValue;
                    }

                    cqP(notifications, ShipmentNotificationRoleType.BROKER, NotificationEventType.ON_TENDER, str2,
                        (attribute11.OptionValue ?? string.Empty).ToUpper());
                }
            }

            var attribute12 = shipmentOptions.FindByName("Tendered Notification - Other");
            if (attribute12 != null)
            {
                // No fallback here; only the option's own SecondValue is used.
                var str2 = attribute12.SecondValue;
                if (!string.IsNullOrEmpty(str2))
                {
                    if (!string.IsNullOrEmpty(attribute12.ThirdValue))
                    {
                        item.PersonalMessage = attribute12.ThirdValue;
                    }

                    cqP(notifications, ShipmentNotificationRoleType.OTHER, NotificationEventType.ON_TENDER, str2,
                        (attribute12.OptionValue ?? string.Empty).ToUpper());
                }
            }

            var attribute13 = shipmentOptions.FindByName("Tendered Notification - Recipient");
            if (attribute13 != null)
            {
                var str2 = FirstNotEmpty(new string[2]
                {
                    attribute13.SecondValue,
                    shipment.ShipmentInfo.ShipToAddress.EmailAddress
                });
                if (!string.IsNullOrEmpty(str2))
                {
                    if (!string.IsNullOrEmpty(attribute13.ThirdValue))
                    {
                        item.PersonalMessage = attribute13.ThirdValue;
                    }

                    cqP(notifications, ShipmentNotificationRoleType.RECIPIENT, NotificationEventType.ON_TENDER, str2,
                        (attribute13.OptionValue ?? string.Empty).ToUpper());
                }
            }

            var attribute14 = shipmentOptions.FindByName("Tendered Notification - Sender");
            if (attribute14 != null)
            {
                var str2 = FirstNotEmpty(new string[2]
                {
                    attribute14.SecondValue,
                    shipment.ShipmentInfo.ShipFromAddress.EmailAddress
                });
                if (!string.IsNullOrEmpty(str2))
                {
                    if (!string.IsNullOrEmpty(attribute14.ThirdValue))
                    {
                        item.PersonalMessage = attribute14.ThirdValue;
                    }

                    cqP(notifications, ShipmentNotificationRoleType.SHIPPER, NotificationEventType.ON_TENDER, str2,
                        (attribute14.OptionValue ?? string.Empty).ToUpper());
                }
            }

            // With no option matched, the method returns null instead of a detail with an empty
            // notification list.
            if (notifications.Count() <= 0)
            {
                return null;
            }

            // One specification per role, each holding the events merged from every option for
            // that role.
            item.EventNotifications = notifications.Select(x => x.Value).ToArray();
            return item;
        }

        /// <summary>
        /// Single-event overload; it wraps the event in a one-element array and delegates to the
        /// array overload.
        /// </summary>
        private void cqP(
            IDictionary<ShipmentNotificationRoleType, ShipmentEventNotificationSpecification> notifications,
            ShipmentNotificationRoleType roleType, NotificationEventType eventType, string email,
            string languageCode)
        {
            cqP(notifications, roleType, new[]
            {
                eventType
            }, email, languageCode);
        }

        /// <summary>
        /// Gets or creates the role's specification, adds each event, then replaces its
        /// NotificationDetail. Because of that replacement, the email and language of the last call
        /// for a role win, while events from all calls accumulate.
        /// </summary>
        private void cqP(
            IDictionary<ShipmentNotificationRoleType, ShipmentEventNotificationSpecification> notifications,
            ShipmentNotificationRoleType roleType, NotificationEventType[] eventTypes, string email,
            string languageCode)
        {
            var notification = cqQ(notifications, roleType);
            foreach (var eventType in eventTypes)
            {
                cqR(notification, eventType);
            }

            // The delivery channel is always EMAIL with an empty display name. A null or empty
            // languageCode becomes "EN"; any other value passes through unchanged, for example
            // "FR".
            notification.NotificationDetail = new NotificationDetail
            {
                NotificationType = NotificationType.EMAIL,
                NotificationTypeSpecified = true,
                EmailDetail = new EMailDetail
                {
                    EmailAddress = email,
                    Name = ""
                },
                Localization = new Localization
                {
                    LanguageCode = string.IsNullOrEmpty(languageCode) ? "EN" : languageCode
                }
            };
        }

        /// <summary>
        /// Returns the existing specification for roleType, or creates one with HTML format and
        /// adds it to the dictionary. Repeated calls for the same role therefore return the same
        /// object.
        /// </summary>
        private ShipmentEventNotificationSpecification cqQ(
            IDictionary<ShipmentNotificationRoleType, ShipmentEventNotificationSpecification> notifications,
            ShipmentNotificationRoleType roleType)
        {
            if (notifications.ContainsKey(roleType))
            {
                return notifications[roleType];
            }

            var item = new ShipmentEventNotificationSpecification
            {
                Role = roleType,
                RoleSpecified = true,
                FormatSpecification = new ShipmentNotificationFormatSpecification
                {
                    Type = NotificationFormatType.HTML,
                    TypeSpecified = true
                }
            };
            notifications.Add(roleType, item);
            return item;
        }

        /// <summary>
        /// Appends eventType to notification.Events unless it is already there, rebuilding the
        /// array because arrays cannot grow. Events may still be null on a new specification.
        /// Example: [ON_DELIVERY] plus ON_SHIPMENT gives [ON_DELIVERY, ON_SHIPMENT], and adding
        /// ON_DELIVERY again leaves it unchanged.
        /// </summary>
        private void cqR(ShipmentEventNotificationSpecification notification, NotificationEventType eventType)
        {
            var list = new List<NotificationEventType>();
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

        /// <summary>
        /// Normalises an identifier string. Spaces are removed first, and the result depends on
        /// siteService.bTA.
        /// </summary>
        private string cxF(string unid)
        {
            // Null, empty and whitespace-only input all return an empty string before any other
            // processing.
            if (string.IsNullOrWhiteSpace(unid))
            {
                return string.Empty;
            }

            var str = unid.Replace(" ", string.Empty);
            // When siteService.bTA is set, an input already starting with "UN" or "NA" (any case) is
            // returned as it stands after space removal. Example: "un 1203" gives "un1203"; a
            // non-digit tail is kept too.
            if (siteService.bTA)
            {
                if (str.StartsWith("UN", StringComparison.InvariantCultureIgnoreCase) ||
                    str.StartsWith("NA", StringComparison.InvariantCultureIgnoreCase))
                {
                    return str;
                }

                // With bTA set and no UN or NA prefix, only digits are kept and "UN" is put in
                // front. For example "ID 8000" becomes "UN8000", and "1203" becomes "UN1203".
                return string.Format("UN{0}", new string((from x in str
                    where char.IsDigit(x)
                    select x).ToArray()));
            }

            // With bTA clear, every non-digit is dropped, including any prefix. For example "UN
            // 1203" becomes "1203", and input with no digits becomes an empty string.
            return new string((from x in str
                where char.IsDigit(x)
                select x).ToArray());
        }

        /// <summary>
        /// True when any hazardous or dangerous-goods attribute is set on package. Unlike cxH, this also
        /// counts the ORM-D indicator.
        /// </summary>
        private bool cxG()
        {
            var attributeExtension = new AttributeExtension(package);
            if (attributeExtension.ContainsName("Hazardous Materials")
                || attributeExtension.ContainsName("Inaccessible Dangerous Goods")
                || attributeExtension.ContainsName("Accessible Dangerous Goods")
                || attributeExtension.ContainsName("ORM-D Indicator"))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Same test as cxG but run on the shipment-level ShipmentInfo instead of package, and
        /// without the ORM-D indicator name.
        /// </summary>
        private bool cxH()
        {
            var attributeExtension = new AttributeExtension(shipment.ShipmentInfo);
            if (attributeExtension.ContainsName("Hazardous Materials")
                || attributeExtension.ContainsName("Inaccessible Dangerous Goods")
                || attributeExtension.ContainsName("Accessible Dangerous Goods"))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Parses a yes/no string. "Y", "YES" and "1" in any case give true, other non-empty text
        /// such as "TRUE" or "N" gives false, and null or empty gives null.
        /// </summary>
        private bool? cxJ(string value)
        {
            if (!string.IsNullOrEmpty(value))
            {
                if (new[]
                {
                    "Y",
                    "YES",
                    "1"
                }.Contains(value, StringComparer.InvariantCultureIgnoreCase))
                {
                    return true;
                }

                return false;
            }

            return null;
        }

        /// <summary>
        /// Maps the four matching regulation indicators one to one. A null indicator, or any other
        /// value, gives null.
        /// </summary>
        private HazardousCommodityRegulationType? cxK(RegulationIndicator? indicator)
        {
            if (indicator.HasValue)
            {
                if (indicator.Value == RegulationIndicator.ADR)
                {
                    return HazardousCommodityRegulationType.ADR;
                }

                if (indicator.Value == RegulationIndicator.IATA)
                {
                    return HazardousCommodityRegulationType.IATA;
                }

                if (indicator.Value == RegulationIndicator.DOT)
                {
                    return HazardousCommodityRegulationType.DOT;
                }

                if (indicator.Value == RegulationIndicator.ORMD)
                {
                    return HazardousCommodityRegulationType.ORMD;
                }
            }

            return null;
        }

        /// <summary>
        /// Broader than cxJ: it also accepts "T" and "TRUE" in any case. Only null gives null, so
        /// an empty string returns false here, whereas cxJ returns null for it.
        /// </summary>
        private bool? cxL(string value)
        {
            if (value != null)
            {
                if (new[]
                {
                    "1",
                    "Y",
                    "YES",
                    "T",
                    "TRUE"
                }.Contains(value, StringComparer.InvariantCultureIgnoreCase))
                {
                    return true;
                }

                return false;
            }

            return null;
        }

        /// <summary>
        /// Matches "Gas", "Liquid", "Solid" or "Special" in any case, with no trimming. So " Gas"
        /// or an unknown word returns null, as does null input.
        /// </summary>
        private PhysicalFormType? cxM(string formType)
        {
            if (formType != null)
            {
                if (formType.Equals("Gas", StringComparison.InvariantCultureIgnoreCase))
                {
                    return PhysicalFormType.GAS;
                }

                if (formType.Equals("Liquid", StringComparison.InvariantCultureIgnoreCase))
                {
                    return PhysicalFormType.LIQUID;
                }

                if (formType.Equals("Solid", StringComparison.InvariantCultureIgnoreCase))
                {
                    return PhysicalFormType.SOLID;
                }

                if (formType.Equals("Special", StringComparison.InvariantCultureIgnoreCase))
                {
                    return PhysicalFormType.SPECIAL;
                }
            }

            return null;
        }

        /// <summary>
        /// Matches the six becquerel unit codes in any case. The argument must not be null, because
        /// Equals is called on it directly.
        /// </summary>
        private RadioactivityUnitOfMeasure cxN(string unitOfMeasure)
        {
            if (unitOfMeasure.Equals("BQ", StringComparison.InvariantCultureIgnoreCase))
            {
                return RadioactivityUnitOfMeasure.BQ;
            }

            if (unitOfMeasure.Equals("KBQ", StringComparison.InvariantCultureIgnoreCase))
            {
                return RadioactivityUnitOfMeasure.KBQ;
            }

            if (unitOfMeasure.Equals("MBQ", StringComparison.InvariantCultureIgnoreCase))
            {
                return RadioactivityUnitOfMeasure.MBQ;
            }

            if (unitOfMeasure.Equals("GBQ", StringComparison.InvariantCultureIgnoreCase))
            {
                return RadioactivityUnitOfMeasure.GBQ;
            }

            if (unitOfMeasure.Equals("TBQ", StringComparison.InvariantCultureIgnoreCase))
            {
                return RadioactivityUnitOfMeasure.TBQ;
            }

            if (unitOfMeasure.Equals("PBQ", StringComparison.InvariantCultureIgnoreCase))
            {
                return RadioactivityUnitOfMeasure.PBQ;
            }

            // An unrecognised code, for example "CI", falls back to MBQ instead of failing.
            return RadioactivityUnitOfMeasure.MBQ;
        }
    }
}
