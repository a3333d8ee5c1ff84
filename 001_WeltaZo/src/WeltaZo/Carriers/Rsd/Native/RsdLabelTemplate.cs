/*
 * Builds the text of an RSD shipping label for one shipped package. The constructor copies
 * addresses, package counts, weight, tracking number, route code, signature flags, dispatch,
 * pickup and deliver-between dates and account reference fields into a
 * LabelTemplateSectionMapping. ToString renders that mapping and supports only laser labels.
 * Pickup and deliver-between dates come from the shipment's service options first, then from the
 * carrier's delivery date or the ship date, and every date is written as MM/dd/yyyy.
 */
using System;
using WeltaZo.Core;
using WeltaZo.Integration.DataObjects.Shipping;
using WeltaZo.Integration.Exceptions;

namespace WeltaZo.Carriers.Rsd.Native
{
    internal class RsdLabelTemplate
    {
        protected Core.Shipment Shipment;
        protected WeltaZo.Integration.DataObjects.Shipping.Package Package;
        protected LabelType LabelType;
        protected ShipmentServiceOptions ServiceOptions;
        /// <summary>
        /// Created inline so it already exists when the constructor calls
        /// PopulateTemplateSectionMapping.
        /// </summary>
        protected LabelTemplateSectionMapping TemplateSectionMapping = new LabelTemplateSectionMapping();

        #region constructors

        public RsdLabelTemplate(Core.Shipment shipment, WeltaZo.Integration.DataObjects.Shipping.Package package, LabelType labelType)
        {
            Shipment = shipment;
            Package = package;
            LabelType = labelType;
            // ServiceOptions must be set before PopulateTemplateSectionMapping runs, because the
            // signature flags and both date helpers read it. That call is virtual and made from
            // the constructor, so an override in a subclass runs before the subclass's own
            // constructor body.
            ServiceOptions = new ShipmentServiceOptions(shipment.ShipmentInfo, package);
            PopulateTemplateSectionMapping();
        }

        #endregion

        #region override methods

        public override string ToString()
        {
            // Any other label type throws CarrierModuleException, even though the mapping was
            // already filled in the constructor.
            if (LabelType == LabelType.Laser)
            {
                return TemplateSectionMapping.PopulateLaserTemplateSection();
            }

            throw new CarrierModuleException("Label Type not supported.");
        }

        #endregion

        protected virtual void PopulateTemplateSectionMapping()
        {
            // ShipmentInfo, both addresses, Package.PackageIdentifier, Package.ShipResult and
            // ShipmentInfo.ShipResult are dereferenced without checks, so each must be non-null
            // here.
            TemplateSectionMapping.ShipFromCompany = Shipment.ShipmentInfo.ShipFromAddress.CompanyName;
            TemplateSectionMapping.ShipFromContactName = Shipment.ShipmentInfo.ShipFromAddress.ContactName;
            TemplateSectionMapping.ShipFromAddressLine1Value = Shipment.ShipmentInfo.ShipFromAddress.AddressLine1;
            TemplateSectionMapping.ShipFromCityValue = Shipment.ShipmentInfo.ShipFromAddress.City;
            TemplateSectionMapping.ShipFromStateValue = Shipment.ShipmentInfo.ShipFromAddress.State;
            TemplateSectionMapping.ShipFromZipValue = Shipment.ShipmentInfo.ShipFromAddress.PostalCode;
            TemplateSectionMapping.ShipFromPhoneValue = Shipment.ShipmentInfo.ShipFromAddress.PhoneNumber;
            TemplateSectionMapping.ShipToCompany = Shipment.ShipmentInfo.ShipToAddress.CompanyName;
            TemplateSectionMapping.ShipToContactName = Shipment.ShipmentInfo.ShipToAddress.ContactName;
            TemplateSectionMapping.ShipToAddressLine1Value = Shipment.ShipmentInfo.ShipToAddress.AddressLine1;
            TemplateSectionMapping.ShipToAddressLine2Value = Shipment.ShipmentInfo.ShipToAddress.AddressLine2;
            TemplateSectionMapping.ShipToAddressLine3Value = Shipment.ShipmentInfo.ShipToAddress.AddressLine3;
            TemplateSectionMapping.ShipToCityValue = Shipment.ShipmentInfo.ShipToAddress.City;
            TemplateSectionMapping.ShipToStateValue = Shipment.ShipmentInfo.ShipToAddress.State;
            TemplateSectionMapping.ShipToZipValue = Shipment.ShipmentInfo.ShipToAddress.PostalCode;
            TemplateSectionMapping.ShipToCountryValue = string.Empty;
            TemplateSectionMapping.PackageNumberValue = Package.PackageIdentifier.PackageNumber.ToString();
            TemplateSectionMapping.NumberOfPackagesValue = Shipment.ShipmentInfo.PackageCountForLabels.ToString();
            TemplateSectionMapping.PackageWeightValue = Package.ShipResult.ShipWeight.ToString();
            TemplateSectionMapping.TrackingNumberValue = Package.ShipResult.TrackingNumber;
            TemplateSectionMapping.RouteCodeValue = Shipment.ShipmentInfo.ShipResult.RouteCode;

            #region SignatureRequirement

            // Each flag is looked up by a literal option name, so it relies on the service option
            // names matching these strings exactly.
            TemplateSectionMapping.AdultSignatureRequired = ServiceOptions.GetSignatureRequirement("Adult Signature Required");
            TemplateSectionMapping.DirectSignatureRequired = ServiceOptions.GetSignatureRequirement("Direct Signature Required");
            TemplateSectionMapping.IndirectSignatureRequired = ServiceOptions.GetSignatureRequirement("Indirect Signature Required");
            TemplateSectionMapping.NoSignatureRequired = ServiceOptions.GetSignatureRequirement("No Signature Required");
            TemplateSectionMapping.PickupSignatureRequired = ServiceOptions.GetSignatureRequirement("Pickup Signature Required");
            #endregion

            // In a custom format string '/' stands for the current culture's date separator, so
            // under a culture that uses '.' this yields dots instead of slashes; the same holds
            // for every MM/dd/yyyy below.
            TemplateSectionMapping.DateOfDispatch = Package.ShipDateTime.Date.ToString("MM/dd/yyyy");

            TemplateSectionMapping.PickupDate = GetPickupDate(Package.ShipDateTime.Date);
            TemplateSectionMapping.DeliverBetweenDate = GetDeliverBetweenDate(Package.ShipDateTime.Date);
            // The account is found by site name and site account. If its properties are not
            // RsdAccountProperties, the three reference fields and UseQrCode keep their default
            // values.
            var accountProperties = SiteConfigurationManager.Instance.GetSiteConfiguration(Shipment.SiteName).GetSiteAccount(Shipment.ShipmentInfo.SiteAccount).AccountProperties.Item as WeltaZo.Integration.DataObjects.Management.RsdAccountProperties;
            if (accountProperties != null)
            {
                TemplateSectionMapping.RefField1Name = accountProperties.LabelRef1Text;
                TemplateSectionMapping.RefField1Value = CarrierUtility.GetLabelRefValue(Shipment.ShipmentInfo, Package, accountProperties.LabelRef1Field);

                TemplateSectionMapping.RefField2Name = accountProperties.LabelRef2Text;
                TemplateSectionMapping.RefField2Value = CarrierUtility.GetLabelRefValue(Shipment.ShipmentInfo, Package, accountProperties.LabelRef2Field);

                TemplateSectionMapping.RefField3Name = accountProperties.LabelRef3Text;
                TemplateSectionMapping.RefField3Value = CarrierUtility.GetLabelRefValue(Shipment.ShipmentInfo, Package, accountProperties.LabelRef3Field);

                // True when the barcode format starts with QR in any case, for example "qrcode"; a
                // null format counts as empty and gives false.
                TemplateSectionMapping.UseQrCode = (accountProperties.LabelBarcodeFormat ?? string.Empty).StartsWith("QR", StringComparison.OrdinalIgnoreCase);
            }
        }

        #region private methods

        /// <summary>
        /// Takes the first source that parses: the Shipment Request option's start time, tried as
        /// DateTimeOffset and then as DateTime, then the Pickup Ready By Time option's end time,
        /// and finally the ship date. A DateTimeOffset keeps the calendar day of its own offset.
        /// </summary>
        protected virtual string GetPickupDate(DateTime shipDate)
        {
            ServiceOption requestServiceOption = ServiceOptions.GetServiceOption("Shipment Request");

            if (requestServiceOption != null)
            {
                if (DateTimeOffset.TryParse(requestServiceOption.StartTimeValue, out DateTimeOffset tempDto))
                {
                    return tempDto.ToString("MM/dd/yyyy");
                }

                if (DateTime.TryParse(requestServiceOption.StartTimeValue, out DateTime temp))
                {
                    return temp.ToString("MM/dd/yyyy");
                }
            }

            ServiceOption readyByTimeOption = ServiceOptions.GetServiceOption("Pickup Ready By Time");

            // DateTime.TryParse places a time-only value such as "14:00" on the current date, so
            // such an end time yields today rather than the ship date.
            if (readyByTimeOption != null && DateTime.TryParse(readyByTimeOption.EndTimeValue, out DateTime tempReadyByDate))
            {
                return tempReadyByDate.ToString("MM/dd/yyyy");
            }

            return shipDate.ToString("MM/dd/yyyy");
        }

        /// <summary>
        /// Chooses in order: the Shipment Request option's end time, a window built from the
        /// Delivery Time Window option and the pickup date, the carrier's delivery date raised to
        /// at least the ship date, and the ship date itself.
        /// </summary>
        protected virtual string GetDeliverBetweenDate(DateTime shipDate)
        {
            ServiceOption requestServiceOption = ServiceOptions.GetServiceOption("Shipment Request");

            if (requestServiceOption != null)
            {
                if (DateTimeOffset.TryParse(requestServiceOption.EndTimeValue, out DateTimeOffset tempDto))
                {
                    return tempDto.ToString("MM/dd/yyyy");
                }

                if (DateTime.TryParse(requestServiceOption.EndTimeValue, out DateTime temp))
                {
                    return temp.ToString("MM/dd/yyyy");
                }
            }

            ServiceOption deliverBetweenOption = ServiceOptions.GetServiceOption("Delivery Time Window");

            // The pickup date is parsed back from its formatted string with the current culture;
            // if that fails, the window option is skipped and the delivery-date fallback is used.
            if (deliverBetweenOption != null && DateTime.TryParse(GetPickupDate(shipDate), out DateTime tempPickupDate))
            {
                // Duration counts 30-minute steps: a Duration of 3 gives 90 minutes, that is 1
                // hour 30.
                TimeSpan timespan = new TimeSpan(0, 30 * Convert.ToInt32(deliverBetweenOption.Duration), 0);

                if (!string.IsNullOrEmpty(deliverBetweenOption.EndTimeValue))
                {
                    DateTime temp = CarrierUtility.GetTrimmedDateTime(deliverBetweenOption.EndTimeValue, tempPickupDate.Date);
                    // Only the date of this value is written, so the hours and minutes taken from
                    // timespan never change the result.
                    DateTime dt = new DateTime(temp.Year, temp.Month, temp.Day, timespan.Hours, timespan.Minutes, timespan.Seconds, DateTimeKind.Local);
                    return dt.ToString("MM/dd/yyyy");
                }

                // The window is added to midnight of the pickup date, so the date moves only for
                // 48 or more steps: 47 gives 23:30 the same day, and 48 gives the next day.
                DateTime dt2 = tempPickupDate.Date + timespan;
                return dt2.ToString("MM/dd/yyyy");
            }

            if (Package.ShipResult.DeliveryDateTime != null)
            {
                DateTime temp = Package.ShipResult.DeliveryDateTime.Date;

                // A delivery date before the ship date is raised to the ship date, so the label
                // never shows delivery before dispatch.
                if (temp.Date < shipDate.Date)
                {
                    temp = shipDate.Date;
                    return temp.ToString("MM/dd/yyyy");
                }

                temp = Package.ShipResult.DeliveryDateTime.Date;
                return temp.ToString("MM/dd/yyyy");
            }

            return shipDate.ToString("MM/dd/yyyy");
        }
        #endregion

    }
}
