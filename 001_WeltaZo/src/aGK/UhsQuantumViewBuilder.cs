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
    /// <summary>
    /// Sets the carbon-neutral flag and the e-mail tracking notifications on the shipment's service
    /// options.
    /// </summary>
    class UhsQuantumViewBuilder : aKa
    {
        /// <summary>
        /// No more than three notifications are sent, even if more options are chosen.
        /// </summary>
        const int MaxNotifications = 3;

        readonly aR _accessorials;
        readonly UhsAccountProperties _properties;

        public UhsQuantumViewBuilder(aR accessorials, UhsAccountProperties properties)
        {
            _accessorials = accessorials;
            _properties = properties;
        }

        public void hp(ShipmentRequest shipRequest)
        {
            if (_accessorials.aS("Carbon Neutral Shipping"))
            {
                if (shipRequest.Shipment.ShipmentServiceOptions == null)
                    shipRequest.Shipment.ShipmentServiceOptions = new ShipmentTypeShipmentServiceOptions();
                shipRequest.Shipment.ShipmentServiceOptions.UPScarbonneutralIndicator = "Y";
            }

            if (HasQuantumViewNotification())
            {
                if (shipRequest.Shipment.ShipmentServiceOptions == null)
                    shipRequest.Shipment.ShipmentServiceOptions = new ShipmentTypeShipmentServiceOptions();

                // Notifications already present on the request are kept and not rebuilt.
                if (shipRequest.Shipment.ShipmentServiceOptions.Notification == null)
                    shipRequest.Shipment.ShipmentServiceOptions.Notification = BuildNotifications().ToArray();
            }
        }

        /// <summary>
        /// Builds notifications in a fixed order: ship, exception, delivery, inbound, location,
        /// in-transit, pre-alert. The cap of three keeps the earliest ones. For example, if all
        /// seven are chosen, only ship, exception and delivery are sent.
        /// </summary>
        protected IEnumerable<NotificationType> BuildNotifications()
        {
            // The memo and subject code are attached only to the first notification that gets
            // them. Each later item checks the items built so far, so the value appears once.
            List<NotificationType> items = new List<NotificationType>();
            if (_accessorials.aS("Quantum View Ship Notification"))
            {
                au option = _accessorials.aU("Quantum View Ship Notification");
                NotificationType item = new NotificationType
                {
                    EMail = new EmailDetailsType
                    {
                        EMailAddress = ParseEmailAddresses(option.aI, 5),
                        Memo = HasMemo(items) ? null : new string((option.aG ?? string.Empty).Take(150).ToArray()),
                        SubjectCode = HasSubjectCode(items) ? null : SubjectCode,
                    },
                    Locale = new LocaleType
                    {
                        Dialect = "US",
                        Language = "ENG"
                    },
                    NotificationCode = "6"
                };
                items.Add(item);
            }
            if (_accessorials.aS("Quantum View Exception Notification"))
            {
                au option = _accessorials.aU("Quantum View Exception Notification");
                NotificationType item = new NotificationType
                {
                    EMail = new EmailDetailsType
                    {
                        EMailAddress = ParseEmailAddresses(option.aI, 5),
                        Memo = HasMemo(items) ? null : new string((option.aG ?? string.Empty).Take(150).ToArray()),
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
            if (_accessorials.aS("Quantum View Delivery Notification"))
            {
                au option = _accessorials.aU("Quantum View Delivery Notification");
                NotificationType item = new NotificationType
                {
                    EMail = new EmailDetailsType
                    {
                        EMailAddress = ParseEmailAddresses(option.aI, 5),
                        Memo = HasMemo(items) ? null : new string((option.aG ?? string.Empty).Take(150).ToArray()),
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
            if (_accessorials.aS("Quantum View Inbound Notification"))
            {
                au option = _accessorials.aU("Quantum View Inbound Notification");
                NotificationType item = new NotificationType
                {
                    EMail = new EmailDetailsType
                    {
                        EMailAddress = ParseEmailAddresses(option.aI, 2),
                        Memo = HasMemo(items) ? null : new string((option.aG ?? string.Empty).Take(150).ToArray()),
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
            if (_accessorials.aS("Quantum View Location ID"))
            {
                au option = _accessorials.aU("Quantum View Location ID");
                NotificationType item = new NotificationType
                {
                    EMail = new EmailDetailsType
                    {
                        EMailAddress = ParseEmailAddresses(option.aI, 2),
                        Memo = HasMemo(items) ? null : new string((option.aG ?? string.Empty).Take(150).ToArray()),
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
            if (_accessorials.aS("Quantum View In-Transit Notification"))
            {
                au option = _accessorials.aU("Quantum View In-Transit Notification");
                NotificationType item = new NotificationType
                {
                    EMail = new EmailDetailsType
                    {
                        EMailAddress = ParseEmailAddresses(option.aI, 2),
                        Memo = HasMemo(items) ? null : new string((option.aG ?? string.Empty).Take(150).ToArray()),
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
            if (_accessorials.aS("Quantum View Pre-Alert Notification"))
            {
                au option = _accessorials.aU("Quantum View Pre-Alert Notification");
                NotificationType item = new NotificationType
                {
                    EMail = new EmailDetailsType
                    {
                        EMailAddress = ParseEmailAddresses(option.aI, 2),
                        Memo = HasMemo(items) ? null : new string((option.aG ?? string.Empty).Take(150).ToArray()),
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
            // Take is lazy. The caller's ToArray is what produces the capped list.
            return items.Take(MaxNotifications);
        }

        /// <summary>
        /// Returns null when the configured code is empty, "0 " or "00". In those cases no subject
        /// code is sent.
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

        protected bool HasSubjectCode(IEnumerable<NotificationType> items)
        {
            return items.Any(x => x.EMail != null && !string.IsNullOrEmpty(x.EMail.SubjectCode));
        }

        protected bool HasMemo(IEnumerable<NotificationType> items)
        {
            return items.Any(x => x.EMail != null && !string.IsNullOrEmpty(x.EMail.Memo));
        }

        protected string[] ParseEmailAddresses(string parameterValue, int max)
        {
            return (parameterValue ?? string.Empty).Split(new[] { ',', ';' }, StringSplitOptions.RemoveEmptyEntries)
                .Where(x => x.Contains("@"))
                .Take(max)
                .ToArray();
        }

        /// <summary>
        /// This must cover the same options that BuildNotifications handles. Otherwise a chosen
        /// notification would never be built.
        /// </summary>
        protected bool HasQuantumViewNotification()
        {
            if (_accessorials.aS("Quantum View Ship Notification"))
            {
                return true;
            }
            if (_accessorials.aS("Quantum View Inbound Notification"))
            {
                return true;
            }
            if (_accessorials.aS("Quantum View Location ID"))
            {
                return true;
            }
            if (_accessorials.aS("Quantum View Exception Notification"))
            {
                return true;
            }
            if (_accessorials.aS("Quantum View Delivery Notification"))
            {
                return true;
            }
            if (_accessorials.aS("Quantum View In-Transit Notification"))
            {
                return true;
            }
            if (_accessorials.aS("Quantum View Pre-Alert Notification"))
            {
                return true;
            }
            return false;
        }
    }
}
