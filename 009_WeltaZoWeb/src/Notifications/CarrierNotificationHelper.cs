/*
 * Adds carrier notification special services to a shipment held in a dsBaseClass.
 * SetCarrierNotification fetches the conditions for the shipment's site and carrier, keeps those
 * whose condition value matches, and groups them by special service name. ProcessSpecialService
 * then gathers comma-joined emails, mobile numbers and a message from the shipment's fields and
 * passes them to AddNotificationSpecialService. That method picks a carrier-specific writer that
 * appends one row to SpecialServicesDataSet unless a matching row already exists. Settings from
 * NotificationSettingsDataSource decide whether a missing or malformed email is skipped or throws.
 */
using WeltaZo.Plugins.dsBaseClass;
using System;
using System.Collections.Generic;
using System.Linq;

namespace WeltaZo.Web.Notifications
{
    internal sealed class CarrierNotificationHelper
    {
        /// <summary>
        /// A private constructor stops instances from being created, since every member is static.
        /// </summary>
        private CarrierNotificationHelper()
        {
        }

        #region Public Methods

        public static void SetCarrierNotification(dsBaseClass dsBase)
        {
            // Returns early when the data source has no data or no conditions for this site and
            // carrier, leaving the shipment untouched.
            if (!CarrierNotificationDataSource.Instance.HasData)
            {
                return;
            }

            var conditions = CarrierNotificationDataSource.Instance.GetCarrierNotificationConditions(dsBase.SiteName, dsBase.CarrierAbbrev);

            if (conditions == null)
            {
                return;
            }

            // Conditions that share a SpecialService value form one group. For example, two
            // matched conditions for one service with different email fields yield one group, one
            // call and at most one row.
            var specialServices =
                conditions
                    .Where(x => x.MatchesConditionValue(dsBase))
                    .GroupBy(x => x.SpecialService);

            foreach (var specialService in specialServices)
            {
                ProcessSpecialService(specialService, dsBase);
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Each distinct email, mobile and message field is read once per group. The results are
        /// joined with commas, so several conditions naming the same field add its value only once.
        /// </summary>
        private static void ProcessSpecialService(IGrouping<string, CarrierNotificationCondition> specialService, dsBaseClass dsBase)
        {
            var emailFields = specialService.Select(x => x.EmailField).Distinct();
            var mobileFields = specialService.Select(x => x.MobileField).Distinct();
            var messageFields = specialService.Select(x => x.MessageField).Distinct();

            var emails = new List<string>();

            foreach (var emailField in emailFields)
            {
                // A null field value becomes empty before trimming, so the length check and
                // EmailIsValid always get a string.
                var email = (CarrierNotificationCondition.GetFieldValue(dsBase, emailField) ?? string.Empty).Trim();

                // For GSO and FSD a blank email is skipped before EmailIsValid, so the
                // missing-email setting can never throw for them. The ordinal comparison in
                // EmailIsOptional is case-sensitive, so "gso" does not count here.
                if (EmailIsOptional(dsBase.CarrierAbbrev) && email.Length <= 0)
                {
                    continue;
                }

                if (EmailIsValid(email))
                {
                    emails.Add(email);
                }
            }

            var mobileNumbers = new List<string>();

            foreach (var mobileField in mobileFields)
            {
                // Mobile values get no format check, and the emptiness check runs before trimming.
                var mobileNumber = CarrierNotificationCondition.GetFieldValue(dsBase, mobileField);

                if (!string.IsNullOrEmpty(mobileNumber))
                {
                    mobileNumbers.Add(mobileNumber.Trim());
                }
            }

            // The message is the first non-empty value among the message fields, taken in the
            // order they first appear in the group. If none has a value, the first condition with
            // literal MessageText supplies it.
            var message = GetFirstMessage(messageFields, dsBase);

            if (string.IsNullOrEmpty(message))
            {
                var conditionWithMessageText = specialService.FirstOrDefault(x => !string.IsNullOrEmpty(x.MessageText));
                if (conditionWithMessageText != null)
                {
                    message = conditionWithMessageText.MessageText;
                }
            }

            // Empty lists join to an empty string, which every writer except STP treats as nothing
            // to add. GSO and FSD still add a row when mobile alone is present.
            AddNotificationSpecialService(
                dsBase,
                specialService.Key,
                string.Join(",", mobileNumbers),
                string.Join(",", emails),
                message
            );
        }

        /// <summary>
        /// Never returns null. When every field is null or empty, the result is string.Empty.
        /// </summary>
        private static string GetFirstMessage(IEnumerable<string> fields, dsBaseClass dsBase)
        {
            foreach (var field in fields)
            {
                var value = CarrierNotificationCondition.GetFieldValue(dsBase, field);
                if (!string.IsNullOrEmpty(value))
                {
                    return value;
                }
            }

            return string.Empty;
        }

        private static bool EmailIsOptional(string carrierAbbreviation)
        {
            return (
                string.Equals(carrierAbbreviation, "GSO", StringComparison.Ordinal) ||
                string.Equals(carrierAbbreviation, "FSD", StringComparison.Ordinal)
            );
        }

        /// <summary>
        /// With an empty email, Error throws and Fail returns false. Any other setting falls
        /// through: splitting "" yields no parts, so the malformed-email setting decides, and it
        /// can still throw.
        /// </summary>
        private static bool EmailIsValid(string email)
        {
            if (string.IsNullOrEmpty(email))
            {
                if (NotificationSettingsDataSource.Instance.Settings.CarrierNotificationMissingEmailBehavior == NotificationEmailBehavior.Error)
                {
                    throw new Exception("Failed to set email notification. Email is missing.");
                }
                if (NotificationSettingsDataSource.Instance.Settings.CarrierNotificationMissingEmailBehavior == NotificationEmailBehavior.Fail)
                {
                    return false;
                }
            }

            // A part containing any of these characters is skipped, not rejected outright. Later
            // parts can still make the whole value valid.
            var invalidChars = new char[] { ' ', ';', ':', ']', '[', '(', ')', '/', '\\', '*', ',', '<', '>' };
            var emails = email.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);

            foreach (var thisEmail in emails)
            {
                if (thisEmail.Any(x => invalidChars.Contains(x)))
                {
                    continue;
                }

                var elements = thisEmail.Split(new char[] { '@' }, StringSplitOptions.RemoveEmptyEntries);

                if (elements.Length != 2)
                {
                    continue;
                }

                var domain = elements[1];

                // The domain needs a dot and must not end with one: "b.com" passes, while "b." and
                // "localhost" fail.
                if (domain.Contains('.') && !domain.EndsWith("."))
                {
                    return true;
                }
            }

            // Reached only when no part passed. Error throws, and any other setting returns false
            // without adding the email.
            if (NotificationSettingsDataSource.Instance.Settings.CarrierNotificationMalformedCarrierCompliantEmailBehavior == NotificationEmailBehavior.Error)
            {
                throw new Exception("Failed to set email notification. Email must be in carrier compliant format.");
            }

            return false;
        }

        /// <summary>
        /// Carrier comparisons here ignore case, unlike EmailIsOptional, and each if is checked
        /// independently. Unlisted service names add nothing for DALSALOR, UHS and FDX.
        /// </summary>
        private static void AddNotificationSpecialService(dsBaseClass dsBase, string specialServiceName, string mobile, string emails, string message)
        {
            // DALSALOR splits by name. The five package-level names get one row per package
            // through the package writer. Pre-Alert gets a single shipment-level row.
            if (string.Compare(dsBase.CarrierAbbrev, "DALSALOR", true) == 0)
            {
                switch (specialServiceName)
                {
                    case "Quantum View Ship Notification":
                    case "Quantum View Delivery Notification":
                    case "Quantum View In-Transit Notification":
                    case "Quantum View Exception Notification":
                    case "Quantum View Inbound Notification":
                        {
                            SetDalsalorQuantumViewPackageNotification(dsBase, specialServiceName, emails);
                            break;
                        }
                    case "Quantum View Pre-Alert Notification":
                        {
                            SetDalsalorQuantumViewShipmentNotification(dsBase, specialServiceName, emails);
                            break;
                        }
                }
            }

            // UHS sends all six Quantum View names, Pre-Alert included, to the shipment-level
            // writer, so each service gets at most one row per shipment.
            if (string.Compare(dsBase.CarrierAbbrev, "UHS", true) == 0)
            {
                if (
                    (specialServiceName == "Quantum View Ship Notification") ||
                    (specialServiceName == "Quantum View Delivery Notification") ||
                    (specialServiceName == "Quantum View In-Transit Notification") ||
                    (specialServiceName == "Quantum View Exception Notification") ||
                    (specialServiceName == "Quantum View Inbound Notification") ||
                    (specialServiceName == "Quantum View Pre-Alert Notification")
                    )
                {
                    SetDalsalorQuantumViewShipmentNotification(dsBase, specialServiceName, emails);
                }
            }

            // Ship Alert rows also store the message. Tendered rows store only emails.
            if (string.Compare(dsBase.CarrierAbbrev, "FDX", true) == 0)
            {
                switch (specialServiceName)
                {
                    case "Ship Alert Shipment and Delivery Notification":
                    case "Ship Alert for Shipper Exception Notification":
                    case "Ship Alert Shipment Notification":
                    case "Ship Alert Delivery Notification":
                    case "Ship Alert for Shipper Shipment and Delivery Notification":
                    case "Ship Alert for Shipper Shipment Notification":
                    case "Ship Alert for Shipper Delivery Notification":
                    case "Ship Alert for Other Shipment and Delivery Notification":
                    case "Ship Alert for Other Shipment Notification":
                    case "Ship Alert for Other Delivery Notification":
                    case "Ship Alert Exception Notification":
                        {
                            SetFdxShipAlertNotification(dsBase, specialServiceName, emails, message);
                            break;
                        }
                    case "Tendered Notification - Recipient":
                    case "Tendered Notification - Sender":
                    case "Tendered Notification - Broker":
                    case "Tendered Notification - Other":
                        {
                            SetFdxTenderedNotification(dsBase, specialServiceName, emails);
                            break;
                        }
                }
            }

            // STP ignores the service name, emails and message. Every group calls this, but only
            // the first adds the fixed "Shipment Notification" row.
            if (string.Compare(dsBase.CarrierAbbrev, "STP", true) == 0)
            {
                SetStpShipmentNotification(dsBase);
            }

            // GSO and FSD are the only carriers here that also receive mobile numbers.
            if (string.Compare(dsBase.CarrierAbbrev, "GSO", true) == 0)
            {
                SetGsoNotification(dsBase, specialServiceName, mobile, emails);
            }

            if (string.Compare(dsBase.CarrierAbbrev, "FSD", true) == 0)
            {
                SetFsdNotification(dsBase, specialServiceName, mobile, emails);
            }

            if (string.Compare(dsBase.CarrierAbbrev, "UPG", true) == 0)
            {
                SetUpgNotification(dsBase, specialServiceName, emails);
            }

            if (string.Compare(dsBase.CarrierAbbrev, "FXF", true) == 0)
            {
                SetFxfNotification(dsBase, specialServiceName, emails);
            }
        }

        /// <summary>
        /// The duplicate check matches name and current package together, so the same service can
        /// be added once for each package. The row is flagged "P", with emails in Value3.
        /// </summary>
        private static void SetDalsalorQuantumViewPackageNotification(dsBaseClass dsBase, string specialServiceName, string emails)
        {
            if (string.IsNullOrEmpty(emails))
            {
                return;
            }

            var specialServiceRow = dsBase.SpecialServicesDataSet.SpecialServicesTable
                .FindBySpecialServiceNameCurrentPackage(specialServiceName, dsBase.CurrentPackage);

            if (specialServiceRow != null)
            {
                return;
            }

            var newSpecialServicesRow = dsBase.SpecialServicesDataSet.SpecialServicesTable.NewSpecialServicesTableRow();
            newSpecialServicesRow.SpecialServiceName = specialServiceName;
            newSpecialServicesRow.CurrentPackage = dsBase.CurrentPackage;
            newSpecialServicesRow.ShipmentNumber = dsBase.ShipmentNumber;
            newSpecialServicesRow.ShipmentPackageFlag = "P";
            newSpecialServicesRow.Value3 = emails;
            dsBase.SpecialServicesDataSet.SpecialServicesTable.AddSpecialServicesTableRow(newSpecialServicesRow);
            // DataSet.AcceptChanges commits the new row along with any other pending changes in
            // the set, leaving their RowState Unchanged.
            dsBase.SpecialServicesDataSet.AcceptChanges();
        }

        /// <summary>
        /// Any existing row with this name, compared without case and on any package, blocks the
        /// add. The result is at most one "S" row per service for the whole shipment.
        /// </summary>
        private static void SetDalsalorQuantumViewShipmentNotification(dsBaseClass dsBase, string specialServiceName, string emails)
        {
            if (string.IsNullOrEmpty(emails))
            {
                return;
            }

            var duplicateSpecialServiceRows = dsBase.SpecialServicesDataSet.SpecialServicesTable
                .Any(x => string.Compare(x.SpecialServiceName, specialServiceName, true) == 0);

            if (duplicateSpecialServiceRows)
            {
                return;
            }

            var newSpecialServicesRow = dsBase.SpecialServicesDataSet.SpecialServicesTable.NewSpecialServicesTableRow();
            newSpecialServicesRow.SpecialServiceName = specialServiceName;
            newSpecialServicesRow.CurrentPackage = dsBase.CurrentPackage;
            newSpecialServicesRow.ShipmentNumber = dsBase.ShipmentNumber;
            newSpecialServicesRow.ShipmentPackageFlag = "S";
            newSpecialServicesRow.Value3 = emails;
            dsBase.SpecialServicesDataSet.SpecialServicesTable.AddSpecialServicesTableRow(newSpecialServicesRow);
            dsBase.SpecialServicesDataSet.AcceptChanges();
        }

        /// <summary>
        /// Unlike the other writers, this puts emails in Value2 and the message in Value3.
        /// </summary>
        private static void SetFdxShipAlertNotification(dsBaseClass dsBase, string specialServiceName, string emails, string message)
        {
            if (string.IsNullOrEmpty(emails))
            {
                return;
            }

            var duplicateSpecialServiceRows = dsBase.SpecialServicesDataSet.SpecialServicesTable
                .Any(x => string.Compare(x.SpecialServiceName, specialServiceName, true) == 0);

            if (duplicateSpecialServiceRows)
            {
                return;
            }

            var newSpecialServiceRow = dsBase.SpecialServicesDataSet.SpecialServicesTable.NewSpecialServicesTableRow();
            newSpecialServiceRow.SpecialServiceName = specialServiceName;
            newSpecialServiceRow.CurrentPackage = dsBase.CurrentPackage;
            newSpecialServiceRow.ShipmentNumber = dsBase.ShipmentNumber;
            newSpecialServiceRow.ShipmentPackageFlag = "S";
            newSpecialServiceRow.Value2 = emails;
            // A null message is stored as empty text.
            newSpecialServiceRow.Value3 = message ?? string.Empty;
            dsBase.SpecialServicesDataSet.SpecialServicesTable.AddSpecialServicesTableRow(newSpecialServiceRow);
            dsBase.SpecialServicesDataSet.AcceptChanges();
        }

        private static void SetFdxTenderedNotification(dsBaseClass dsBase, string specialServiceName, string emails)
        {
            if (string.IsNullOrEmpty(emails))
            {
                return;
            }

            var duplicateSpecialServiceRows = dsBase.SpecialServicesDataSet.SpecialServicesTable
                .Any(x => string.Compare(x.SpecialServiceName, specialServiceName, true) == 0);

            if (duplicateSpecialServiceRows)
            {
                return;
            }

            var newSpecialServicesRow = dsBase.SpecialServicesDataSet.SpecialServicesTable.NewSpecialServicesTableRow();
            newSpecialServicesRow.SpecialServiceName = specialServiceName;
            newSpecialServicesRow.CurrentPackage = dsBase.CurrentPackage;
            newSpecialServicesRow.ShipmentNumber = dsBase.ShipmentNumber;
            newSpecialServicesRow.ShipmentPackageFlag = "S";
            newSpecialServicesRow.Value3 = emails;
            dsBase.SpecialServicesDataSet.SpecialServicesTable.AddSpecialServicesTableRow(newSpecialServicesRow);
            dsBase.SpecialServicesDataSet.AcceptChanges();
        }

        /// <summary>
        /// No email check: the row is added even when no recipients were found. The duplicate test
        /// uses the fixed name, not the group's service name.
        /// </summary>
        private static void SetStpShipmentNotification(dsBaseClass dsBase)
        {
            var duplicateSpecialServiceRows = dsBase.SpecialServicesDataSet.SpecialServicesTable
                .Any(x => string.Compare(x.SpecialServiceName, "Shipment Notification", true) == 0);

            if (duplicateSpecialServiceRows)
            {
                return;
            }

            var newSpecialServicesRow = dsBase.SpecialServicesDataSet.SpecialServicesTable.NewSpecialServicesTableRow();
            newSpecialServicesRow.SpecialServiceName = "Shipment Notification";
            newSpecialServicesRow.CurrentPackage = dsBase.CurrentPackage;
            newSpecialServicesRow.ShipmentNumber = dsBase.ShipmentNumber;
            newSpecialServicesRow.ShipmentPackageFlag = "S";
            dsBase.SpecialServicesDataSet.SpecialServicesTable.AddSpecialServicesTableRow(newSpecialServicesRow);
            dsBase.SpecialServicesDataSet.AcceptChanges();
        }

        /// <summary>
        /// A row is added when either mobile or email is present. The check is per package with
        /// flag "P", and mobile goes in Value2, emails in Value3.
        /// </summary>
        private static void SetGsoNotification(dsBaseClass dsBase, string specialServiceName, string mobile, string emails)
        {
            if (string.IsNullOrEmpty(emails) && string.IsNullOrEmpty(mobile))
            {
                return;
            }

            var specialServiceRow = dsBase.SpecialServicesDataSet.SpecialServicesTable
                .FindBySpecialServiceNameCurrentPackage(specialServiceName, dsBase.CurrentPackage);

            if (specialServiceRow != null)
            {
                return;
            }

            var newSpecialServicesRow = dsBase.SpecialServicesDataSet.SpecialServicesTable.NewSpecialServicesTableRow();
            newSpecialServicesRow.SpecialServiceName = specialServiceName;
            newSpecialServicesRow.CurrentPackage = dsBase.CurrentPackage;
            newSpecialServicesRow.ShipmentNumber = dsBase.ShipmentNumber;
            newSpecialServicesRow.ShipmentPackageFlag = "P";
            newSpecialServicesRow.Value2 = mobile ?? string.Empty;
            newSpecialServicesRow.Value3 = emails ?? string.Empty;
            dsBase.SpecialServicesDataSet.SpecialServicesTable.AddSpecialServicesTableRow(newSpecialServicesRow);
            dsBase.SpecialServicesDataSet.AcceptChanges();
        }

        /// <summary>
        /// Same as GSO, with the duplicate check still per package, but the row is flagged "S".
        /// </summary>
        private static void SetFsdNotification(dsBaseClass dsBase, string specialServiceName, string mobile, string emails)
        {
            if (string.IsNullOrEmpty(emails) && string.IsNullOrEmpty(mobile))
            {
                return;
            }

            var specialServiceRow = dsBase.SpecialServicesDataSet.SpecialServicesTable
                .FindBySpecialServiceNameCurrentPackage(specialServiceName, dsBase.CurrentPackage);

            if (specialServiceRow != null)
            {
                return;
            }

            var newSpecialServicesRow = dsBase.SpecialServicesDataSet.SpecialServicesTable.NewSpecialServicesTableRow();
            newSpecialServicesRow.SpecialServiceName = specialServiceName;
            newSpecialServicesRow.CurrentPackage = dsBase.CurrentPackage;
            newSpecialServicesRow.ShipmentNumber = dsBase.ShipmentNumber;
            newSpecialServicesRow.ShipmentPackageFlag = "S";
            newSpecialServicesRow.Value2 = mobile ?? string.Empty;
            newSpecialServicesRow.Value3 = emails ?? string.Empty;
            dsBase.SpecialServicesDataSet.SpecialServicesTable.AddSpecialServicesTableRow(newSpecialServicesRow);
            dsBase.SpecialServicesDataSet.AcceptChanges();
        }

        /// <summary>
        /// Shipment-level and email-only: a name match, ignoring case, against any existing row
        /// blocks the add. Emails go in Value3.
        /// </summary>
        private static void SetUpgNotification(dsBaseClass dsBase, string specialServiceName, string emails)
        {
            if (string.IsNullOrEmpty(emails))
            {
                return;
            }

            var duplicateSpecialServiceRows = dsBase.SpecialServicesDataSet.SpecialServicesTable
                .Any(x => string.Compare(x.SpecialServiceName, specialServiceName, true) == 0);

            if (duplicateSpecialServiceRows)
            {
                return;
            }

            var newSpecialServicesRow = dsBase.SpecialServicesDataSet.SpecialServicesTable.NewSpecialServicesTableRow();
            newSpecialServicesRow.SpecialServiceName = specialServiceName;
            newSpecialServicesRow.CurrentPackage = dsBase.CurrentPackage;
            newSpecialServicesRow.ShipmentNumber = dsBase.ShipmentNumber;
            newSpecialServicesRow.ShipmentPackageFlag = "S";
            newSpecialServicesRow.Value3 = emails;
            dsBase.SpecialServicesDataSet.SpecialServicesTable.AddSpecialServicesTableRow(newSpecialServicesRow);
            dsBase.SpecialServicesDataSet.AcceptChanges();
        }

        /// <summary>
        /// Same rules as UPG: one "S" row per service name, with emails in Value3 and nothing added
        /// when emails is empty.
        /// </summary>
        private static void SetFxfNotification(dsBaseClass dsBase, string specialServiceName, string emails)
        {
            if (string.IsNullOrEmpty(emails))
            {
                return;
            }

            var duplicateSpecialServiceRows = dsBase.SpecialServicesDataSet.SpecialServicesTable
                .Any(x => string.Compare(x.SpecialServiceName, specialServiceName, true) == 0);

            if (duplicateSpecialServiceRows)
            {
                return;
            }

            var newSpecialServicesRow = dsBase.SpecialServicesDataSet.SpecialServicesTable.NewSpecialServicesTableRow();
            newSpecialServicesRow.SpecialServiceName = specialServiceName;
            newSpecialServicesRow.CurrentPackage = dsBase.CurrentPackage;
            newSpecialServicesRow.ShipmentNumber = dsBase.ShipmentNumber;
            newSpecialServicesRow.ShipmentPackageFlag = "S";
            newSpecialServicesRow.Value3 = emails;
            dsBase.SpecialServicesDataSet.SpecialServicesTable.AddSpecialServicesTableRow(newSpecialServicesRow);
            dsBase.SpecialServicesDataSet.AcceptChanges();
        }

        #endregion
    }
}
