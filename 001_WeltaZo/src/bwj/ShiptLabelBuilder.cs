/*
 * Fills a ShiptZplLabel with one package's sender, recipient, package and reference data and
 * renders it as ZPL text. The constructor builds a ShipmentReferenceLookup from the shipment info
 * and package, then calls PopulateLabel at once, so the label is complete before ToString is
 * called. PopulateLabel copies most values directly. It asks GetDeliveryContact and
 * GetDeliveryDate for the rest; both check named references in the lookup before falling back to
 * shipment and package data.
 */
using System;
using WeltaZo.Integration.Database;
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.DataObjects.Shipping;
using WeltaZo.Core;
using WeltaZo.Integration.Exceptions;

namespace bwj
{
    internal class ShiptLabelBuilder
    {
        protected WeltaZo.Core.Shipment shipment;
        protected Package package;
        protected LabelType labelType;
        protected App.Shipping.Support.ShipmentReferenceLookup shipmentOptions;
        protected ShiptZplLabel label = new ShiptZplLabel();

        public ShiptLabelBuilder(WeltaZo.Core.Shipment shipment, Package package, LabelType labelType)
        {
            this.shipment = shipment;
            this.package = package;
            this.labelType = labelType;
            // Must run before PopulateLabel, because the signature check, GetDeliveryContact and
            // GetDeliveryDate all read shipmentOptions.
            shipmentOptions = new App.Shipping.Support.ShipmentReferenceLookup(shipment.ShipmentInfo, package);
            // PopulateLabel is virtual and called from the constructor, so an override in a
            // subclass runs before that subclass's constructor body has set its own fields.
            PopulateLabel();
        }

        public override string ToString()
        {
            if (labelType == LabelType.ZPL) return label.ToZpl();
            // Any type other than ZPL throws here, even though the label was already filled in the
            // constructor.
            throw new CarrierModuleException("Label Type not supported.");
        }
        protected virtual void PopulateLabel()
        {
            label.ShipFromCompany = shipment.ShipmentInfo.ShipFromAddress.CompanyName;
            label.ShipFromContact = shipment.ShipmentInfo.ShipFromAddress.ContactName;
            label.ShipFromAddress1 = shipment.ShipmentInfo.ShipFromAddress.AddressLine1;
            label.ShipFromCity = shipment.ShipmentInfo.ShipFromAddress.City;
            label.ShipFromState = shipment.ShipmentInfo.ShipFromAddress.State;
            label.ShipFromPostalCode = shipment.ShipmentInfo.ShipFromAddress.PostalCode;
            label.ShipFromPhone = shipment.ShipmentInfo.ShipFromAddress.PhoneNumber;

            label.ShipToCompany = shipment.ShipmentInfo.ShipToAddress.CompanyName;
            label.ShipToContact = GetDeliveryContact();
            label.ShipToAddress1 = shipment.ShipmentInfo.ShipToAddress.AddressLine1;
            label.ShipToAddress2 = shipment.ShipmentInfo.ShipToAddress.AddressLine2;
            label.ShipToAddress3 = shipment.ShipmentInfo.ShipToAddress.AddressLine3;
            label.ShipToCity = shipment.ShipmentInfo.ShipToAddress.City;
            label.ShipToState = shipment.ShipmentInfo.ShipToAddress.State;
            label.ShipToPostalCode = shipment.ShipmentInfo.ShipToAddress.PostalCode;
            label.ShipToPhone = shipment.ShipmentInfo.ShipToAddress.PhoneNumber;

            label.PackageNumber = package.PackageIdentifier.PackageNumber.ToString();
            label.PackageCount = shipment.ShipmentInfo.PackageCountForLabels.ToString();
            label.Weight = package.ShipResult.ShipWeight.ToString();
            label.TrackingNumber = package.ShipResult.TrackingNumber;

            // The mere presence of a "Signature Required" reference is enough; none of its values
            // are read.
            label.SignatureRequired = shipmentOptions.ContainsName("Signature Required");

            label.ShipDate = package.ShipDateTime.Date.ToString("MM/dd/yy");
            label.DeliveryDate = GetDeliveryDate(package.ShipDateTime.Date);

            // The as cast yields null when the account properties are of another type; the
            // reference fields then stay unset and print as "REF 1:" to "REF 3:" with empty
            // values.
            SdsAccountProperties sdsAccountProperties = at.dD.dK.eA(shipment.SiteName)
                .GetAccount(shipment.ShipmentInfo.SiteAccount).AccountProperties.Item as SdsAccountProperties;
            if (sdsAccountProperties != null)
            {
                label.Reference1Label = sdsAccountProperties.LabelRef1Text;
                // The label text comes straight from the account settings, while each value is
                // looked up in the shipment and package by the field the account names.
                label.Reference1Value = App.Shipping.Support.ShipmentHelpers.GetFieldValue(shipment.ShipmentInfo, package, sdsAccountProperties.LabelRef1Field);
                label.Reference2Label = sdsAccountProperties.LabelRef2Text;
                label.Reference2Value = App.Shipping.Support.ShipmentHelpers.GetFieldValue(shipment.ShipmentInfo, package, sdsAccountProperties.LabelRef2Field);
                label.Reference3Label = sdsAccountProperties.LabelRef3Text;
                label.Reference3Value = App.Shipping.Support.ShipmentHelpers.GetFieldValue(shipment.ShipmentInfo, package, sdsAccountProperties.LabelRef3Field);
            }
        }

        /// <summary>
        /// Uses the "Delivery Contact" reference only when its second and third values are both
        /// non-empty, joined by one space, e.g. "A" and "B" give "A B". If either is empty, the
        /// ship-to contact name is used; the first value is never read.
        /// </summary>
        protected virtual string GetDeliveryContact()
        {
            App.Shipping.Support.ReferenceValue contact = shipmentOptions.FindByName("Delivery Contact");
            if (contact != null && !string.IsNullOrEmpty(contact.SecondValue) && !string.IsNullOrEmpty(contact.ThirdValue))
            {
                return contact.SecondValue + " " + contact.ThirdValue;
            }
            return shipment.ShipmentInfo.ShipToAddress.ContactName;
        }

        /// <summary>
        /// Tries four sources in order and always returns text: the "Delivery By" reference's first
        /// value, the carrier delivery date if it is not before the ship date, the in-hand date,
        /// then the ship date itself.
        /// </summary>
        protected virtual string GetDeliveryDate(DateTime shipDate)
        {
            App.Shipping.Support.ReferenceValue deliveryBy = shipmentOptions.FindByName("Delivery By");
            if (deliveryBy != null && !string.IsNullOrEmpty(deliveryBy.FirstValue))
            {
                DateTime parsed;
                // DateTime.TryParse follows the current culture; text it cannot parse, such as
                // "ASAP", is printed exactly as entered.
                if (DateTime.TryParse(deliveryBy.FirstValue, out parsed)) return parsed.ToString("MM/dd/yy");
                return deliveryBy.FirstValue;
            }
            if (package.ShipResult.DeliveryDateTime != null)
            {
                // A carrier date earlier than the ship date is skipped and falls through to the
                // in-hand date or the ship date.
                if (package.ShipResult.DeliveryDateTime.Date.Date >= shipDate.Date) return package.ShipResult.DeliveryDateTime.Date.ToString("MM/dd/yy");
            }
            // Unlike the carrier date, the in-hand date is used without comparing it to the ship
            // date.
            if (shipment.ShipmentInfo.InhandDate != null) return shipment.ShipmentInfo.InhandDate.Date.ToString("MM/dd/yy");
            return shipDate.Date.ToString("MM/dd/yy");
        }
    }
}
