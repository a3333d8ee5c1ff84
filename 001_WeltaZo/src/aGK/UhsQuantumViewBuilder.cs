/*
 * Adds carbon-neutral and e-mail notification options to a shipment request. Customize sets the
 * carbon-neutral flag when that accessorial is present. Then, if any of the seven notification
 * accessorials exists, it fills the notification list through BuildNotifications, unless the
 * request already carries one. BuildNotifications turns each present accessorial into one
 * notification in a fixed order and keeps at most three. Addresses come from ParseEmailAddresses,
 * and the memo and subject code are each carried by at most one notification.
 */
using at;
using WeltaZo.Carriers.Uhs;
using WeltaZo.Carriers.Uhs.Proxy.Ship;
using WeltaZo.Core;
using WeltaZo.Integration.DataObjects.Management;
using System;
using System.Collections.Generic;
using System.Linq;

namespace aGK
{
    class UhsQuantumViewBuilder : WeltaZo.Integration.Implementations.DALSALOR.Shipping.Label.IShipmentRequestCustomizer
    {
        /// <summary>
        /// Cap applied by BuildNotifications after all candidates are built; notifications past the
        /// third in build order are dropped.
        /// </summary>
        const int MaxNotifications = 3;

        readonly App.Shipping.Support.ShipmentReferenceLookup _accessorials;
        /// <summary>
        /// Supplies only the subject code read by SubjectCode.
        /// </summary>
        readonly UhsAccountProperties _properties;

        public UhsQuantumViewBuilder(App.Shipping.Support.ShipmentReferenceLookup accessorials, UhsAccountProperties properties)
        {
            _accessorials = accessorials;
            _properties = properties;
        }

        public void Customize(ShipmentRequest shipRequest)
        {
            // The carbon-neutral flag does not depend on notifications and is set even when none
            // are requested.
            if (_accessorials.ContainsName("Carbon Neutral Shipping"))
            {
                // Service options may be missing on the incoming request; whichever block runs
                // first creates them.
                if (shipRequest.Shipment.ShipmentServiceOptions == null)
                    shipRequest.Shipment.ShipmentServiceOptions = new ShipmentTypeShipmentServiceOptions();
                shipRequest.Shipment.ShipmentServiceOptions.UPScarbonneutralIndicator = "Y";
            }

            if (HasQuantumViewNotification())
            {
                if (shipRequest.Shipment.ShipmentServiceOptions == null)
                    shipRequest.Shipment.ShipmentServiceOptions = new ShipmentTypeShipmentServiceOptions();

                // An existing notification list on the request is kept as is and not merged with
                // the accessorial-based one.
                if (shipRequest.Shipment.ShipmentServiceOptions.Notification == null)
                    shipRequest.Shipment.ShipmentServiceOptions.Notification = BuildNotifications().ToArray();
            }
        }

        /// <summary>
        /// The order of the blocks decides which notifications survive the cap: ship (code 6),
        /// exception (7), delivery (8), inbound (2), location (012), in-transit (5), pre-alert
        /// (013). With ship, delivery, inbound and pre-alert present, only ship, delivery and
        /// inbound are returned.
        /// </summary>
        protected IEnumerable<NotificationType> BuildNotifications()
        {
            List<NotificationType> items = new List<NotificationType>();
            if (_accessorials.ContainsName("Quantum View Ship Notification"))
            {
                App.Shipping.Support.ReferenceValue option = _accessorials.FindByName("Quantum View Ship Notification");
                // Addresses come from ThirdValue, up to five for the ship, exception and delivery
                // notices and up to two for the rest. The memo is SecondValue cut to 150
                // characters, but only while no earlier notification holds a non-empty memo. A
                // null SecondValue gives an empty memo, which lets the next notification take its
                // own. Locale is fixed to US English.
                NotificationType item = new NotificationType
                {
                    EMail = new EmailDetailsType
                    {
                        EMailAddress = ParseEmailAddresses(option.ThirdValue, 5),
                        Memo = HasMemo(items) ? null : new string((option.SecondValue ?? string.Empty).Take(150).ToArray()),
                        SubjectCode = HasSubjectCode(items) ? null : SubjectCode,
                    },
                    Locale = new LocaleType
                    {
                        Dialect = "US",
                        Language = "ENG"
                    },
                    NotificationCode = "6"
                };
                // Adding before the next block runs lets HasMemo and HasSubjectCode see this
                // notification.
                items.Add(item);
            }
            if (_accessorials.ContainsName("Quantum View Exception Notification"))
            {
                App.Shipping.Support.ReferenceValue option = _accessorials.FindByName("Quantum View Exception Notification");
                NotificationType item = new NotificationType
                {
                    EMail = new EmailDetailsType
                    {
                        EMailAddress = ParseEmailAddresses(option.ThirdValue, 5),
                        Memo = HasMemo(items) ? null : new string((option.SecondValue ?? string.Empty).Take(150).ToArray()),
                        SubjectCode = HasSubjectCode(items) ? null : SubjectCode
                    },
                    Locale = new LocaleType
                    {
                        Dialect = "US",
                        Language = "ENG"
                    },
                    NotificationCode = "7"
                };
                items.Add(item);
            }
            if (_accessorials.ContainsName("Quantum View Delivery Notification"))
            {
                App.Shipping.Support.ReferenceValue option = _accessorials.FindByName("Quantum View Delivery Notification");
                NotificationType item = new NotificationType
                {
                    EMail = new EmailDetailsType
                    {
                        EMailAddress = ParseEmailAddresses(option.ThirdValue, 5),
                        Memo = HasMemo(items) ? null : new string((option.SecondValue ?? string.Empty).Take(150).ToArray()),
                        SubjectCode = HasSubjectCode(items) ? null : SubjectCode
                    },
                    Locale = new LocaleType
                    {
                        Dialect = "US",
                        Language = "ENG"
                    },
                    NotificationCode = "8"
                };
                items.Add(item);
            }
            if (_accessorials.ContainsName("Quantum View Inbound Notification"))
            {
                App.Shipping.Support.ReferenceValue option = _accessorials.FindByName("Quantum View Inbound Notification");
                // From here on the address limit drops to two, and the codes 012 and 013 below are
                // three-digit strings unlike the single-digit codes above.
                NotificationType item = new NotificationType
                {
                    EMail = new EmailDetailsType
                    {
                        EMailAddress = ParseEmailAddresses(option.ThirdValue, 2),
                        Memo = HasMemo(items) ? null : new string((option.SecondValue ?? string.Empty).Take(150).ToArray()),
                        SubjectCode = HasSubjectCode(items) ? null : SubjectCode
                    },
                    Locale = new LocaleType
                    {
                        Dialect = "US",
                        Language = "ENG"
                    },
                    NotificationCode = "2"
                };
                items.Add(item);
            }
            if (_accessorials.ContainsName("Quantum View Location ID"))
            {
                App.Shipping.Support.ReferenceValue option = _accessorials.FindByName("Quantum View Location ID");
                NotificationType item = new NotificationType
                {
                    EMail = new EmailDetailsType
                    {
                        EMailAddress = ParseEmailAddresses(option.ThirdValue, 2),
                        Memo = HasMemo(items) ? null : new string((option.SecondValue ?? string.Empty).Take(150).ToArray()),
                        SubjectCode = HasSubjectCode(items) ? null : SubjectCode
                    },
                    Locale = new LocaleType
                    {
                        Dialect = "US",
                        Language = "ENG"
                    },
                    NotificationCode = "012"
                };
                items.Add(item);
            }
            if (_accessorials.ContainsName("Quantum View In-Transit Notification"))
            {
                App.Shipping.Support.ReferenceValue option = _accessorials.FindByName("Quantum View In-Transit Notification");
                NotificationType item = new NotificationType
                {
                    EMail = new EmailDetailsType
                    {
                        EMailAddress = ParseEmailAddresses(option.ThirdValue, 2),
                        Memo = HasMemo(items) ? null : new string((option.SecondValue ?? string.Empty).Take(150).ToArray()),
                        SubjectCode = HasSubjectCode(items) ? null : SubjectCode
                    },
                    Locale = new LocaleType
                    {
                        Dialect = "US",
                        Language = "ENG"
                    },
                    NotificationCode = "5"
                };
                items.Add(item);
            }
            if (_accessorials.ContainsName("Quantum View Pre-Alert Notification"))
            {
                App.Shipping.Support.ReferenceValue option = _accessorials.FindByName("Quantum View Pre-Alert Notification");
                NotificationType item = new NotificationType
                {
                    EMail = new EmailDetailsType
                    {
                        EMailAddress = ParseEmailAddresses(option.ThirdValue, 2),
                        Memo = HasMemo(items) ? null : new string((option.SecondValue ?? string.Empty).Take(150).ToArray()),
                        SubjectCode = HasSubjectCode(items) ? null : SubjectCode
                    },
                    Locale = new LocaleType
                    {
                        Dialect = "US",
                        Language = "ENG"
                    },
                    NotificationCode = "013"
                };
                items.Add(item);
            }
            // Take is applied to the built list, and Customize materialises the result with
            // ToArray.
            return items.Take(MaxNotifications);
        }

        /// <summary>
        /// Returns the account's subject code unless it is null, empty, the text 0 followed by a
        /// space, or 00. In those cases null is returned and no notification gets a subject code.
        /// </summary>
        protected string SubjectCode
        {
            get
            {
                if (!string.IsNullOrEmpty(_properties.QVSubjectCode) && _properties.QVSubjectCode != "0 " && _properties.QVSubjectCode != "00")
                {
                    return _properties.QVSubjectCode;
                }
                return null;
            }
        }

        /// <summary>
        /// Because SubjectCode yields the same value each time, this lets only the first
        /// notification carry it.
        /// </summary>
        protected bool HasSubjectCode(IEnumerable<NotificationType> items)
        {
            return items.Any(x => x.EMail != null && !string.IsNullOrEmpty(x.EMail.SubjectCode));
        }

        /// <summary>
        /// True once any earlier notification carries a non-empty memo, so later ones get a null
        /// memo.
        /// </summary>
        protected bool HasMemo(IEnumerable<NotificationType> items)
        {
            return items.Any(x => x.EMail != null && !string.IsNullOrEmpty(x.EMail.Memo));
        }

        /// <summary>
        /// Splits on commas and semicolons, drops empty pieces and any piece without an @, and
        /// keeps the first max pieces. For example, a;b@x,c@y with max 2 gives b@x and c@y, and
        /// null input gives an empty array. Pieces are not trimmed, so a space after a separator
        /// stays in the address.
        /// </summary>
        protected string[] ParseEmailAddresses(string parameterValue, int max)
        {
            return (parameterValue ?? string.Empty).Split(new[] { ',', ';' }, StringSplitOptions.RemoveEmptyEntries)
                .Where(x => x.Contains("@"))
                .Take(max)
                .ToArray();
        }

        /// <summary>
        /// True when any one of the seven notification accessorial names is present; Customize uses
        /// it to decide whether notifications are built at all.
        /// </summary>
        protected bool HasQuantumViewNotification()
        {
            if (_accessorials.ContainsName("Quantum View Ship Notification"))
            {
                return true;
            }
            if (_accessorials.ContainsName("Quantum View Inbound Notification"))
            {
                return true;
            }
            if (_accessorials.ContainsName("Quantum View Location ID"))
            {
                return true;
            }
            if (_accessorials.ContainsName("Quantum View Exception Notification"))
            {
                return true;
            }
            if (_accessorials.ContainsName("Quantum View Delivery Notification"))
            {
                return true;
            }
            if (_accessorials.ContainsName("Quantum View In-Transit Notification"))
            {
                return true;
            }
            if (_accessorials.ContainsName("Quantum View Pre-Alert Notification"))
            {
                return true;
            }
            return false;
        }
    }
}
