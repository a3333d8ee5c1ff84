#if UNBUILT_NAMESPACES // no built file declares the namespaces of these using lines
using WeltaZo.Carriers.Utility;
#endif
using WeltaZo.Core;
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.DataObjects.Shipping;
using WeltaZo.Integration.Resources;
using WeltaZo.Integration.Resources.Logging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Shipment = WeltaZo.Core.Shipment;

namespace WeltaZo.Carriers.Gso
{
    /// <summary>
    /// Builds the package label. Only ShippingLabel produces ZPL; every other type returns an empty
    /// label body.
    /// </summary>
    internal class ShipperLabel
    {
        public Shipment shipment;
        public Package package;
        public LabelType labelType;

        public ShipperLabel(Shipment shipment, Package package, LabelType labelType)
        {
            this.shipment = shipment;
            this.package = package;
            this.labelType = labelType;
        }

        public PackageLabel GetLabel()
        {
            if (labelType == LabelType.ShippingLabel)
            {
                var data = new ShipperLabelData(shipment, package);
                return CreateLabel(data.ToZpl());
            }
            return CreateLabel(String.Empty);
        }

        private PackageLabel CreateLabel(string labelData)
        {
            // The ZPL is encoded as ASCII, so any non-ASCII character in an address or reference
            // prints as '?'.
            return new PackageLabel()
            {
                Encoding = LabelEncoding.TEXT,
                Label = System.Text.Encoding.ASCII.GetBytes(labelData),
                LabelType = LabelType.ShippingLabel,
                Package = package,
                PackageIdentifier = package.PackageIdentifier
            };
        }


    }
    /// <summary>
    /// Collects shipment, account and service data into the fields that ToZpl prints.
    /// </summary>
    internal class ShipperLabelData
    {
        #region Constructors

        public ShipperLabelData(Shipment shipment, Package package)
        {
            var shipExt = new App.Shipping.Support.ShipmentReferenceLookup(shipment.ShipmentInfo);
            var pkgExt = new App.Shipping.Support.ShipmentReferenceLookup(package);

            SenderCompany = shipment.ShipmentInfo.ShipFromAddress.CompanyName;
            SenderAddress1 = shipment.ShipmentInfo.ShipFromAddress.AddressLine1;
            SenderAddress2 = shipment.ShipmentInfo.ShipFromAddress.AddressLine2;
            SenderCity = shipment.ShipmentInfo.ShipFromAddress.City;
            SenderState = shipment.ShipmentInfo.ShipFromAddress.State;
            SenderPostalCode = shipment.ShipmentInfo.ShipFromAddress.PostalCode;

            RecipientCompany = shipment.ShipmentInfo.ShipToAddress.CompanyName;
            RecipientName = shipment.ShipmentInfo.ShipToAddress.ContactName;
            RecipientAddress1 = shipment.ShipmentInfo.ShipToAddress.AddressLine1;
            RecipientAddress2 = shipment.ShipmentInfo.ShipToAddress.AddressLine2;
            RecipientCity = shipment.ShipmentInfo.ShipToAddress.City;
            RecipientState = shipment.ShipmentInfo.ShipToAddress.State;
            RecipientPostalCode = shipment.ShipmentInfo.ShipToAddress.PostalCode;

            TrackingNumber = package.ShipResult.TrackingNumber;

            // Reference fields stay null when the site account has no GsoAccountProperties, and
            // FormatReference then prints nothing for them.
            var accountProperties = at.dD.dK.eA(shipment.SiteName).GetAccount(shipment.ShipmentInfo.SiteAccount).AccountProperties.Item as GsoAccountProperties;

            if (accountProperties != null)
            {
                Reference1Label = accountProperties.LabelRef1Text;
                Reference1Value = App.Shipping.Support.ShipmentHelpers.GetFieldValue(shipment.ShipmentInfo, package, accountProperties.LabelRef1Field);
                Reference2Label = accountProperties.LabelRef2Text;
                Reference2Value = App.Shipping.Support.ShipmentHelpers.GetFieldValue(shipment.ShipmentInfo, package, accountProperties.LabelRef2Field);
                Reference3Label = accountProperties.LabelRef3Text;
                Reference3Value = App.Shipping.Support.ShipmentHelpers.GetFieldValue(shipment.ShipmentInfo, package, accountProperties.LabelRef3Field);
            }

            var service = new cau(shipment.SiteName, shipment.ShipmentInfo.ShipResult.ShippingService.SiteServiceCode);

            ServiceName = service.Name;
            // The service code depends on whether Saturday Delivery is flagged on either the
            // shipment or the package.
            ServiceCode = service.bIY(shipExt.ContainsName("Saturday Delivery") || pkgExt.ContainsName("Saturday Delivery"));

            var specInstr = pkgExt.FindByName("Special Instructions");
            if (specInstr != null)
            {
                specialInstructions = specInstr.ThirdValue;
            }

            var collectOnDelivery = pkgExt.FindByName("Collect On Delivery");
            if (collectOnDelivery != null)
            {
                codAmount = App.Shipping.Support.ShipmentHelpers.ft(collectOnDelivery.Amount);
            }

            // Adult signature is checked first, so when both flags are set only "Adult Signature"
            // is printed.
            if (shipExt.ContainsName("Adult Signature Required") || pkgExt.ContainsName("Adult Signature Required"))
            {
                signatureRequirement = "Adult Signature";
            }
            else if (shipExt.ContainsName("Signature Required") || pkgExt.ContainsName("Signature Required"))
            {
                signatureRequirement = "Signature Required";
            }

            RouteCode = shipment.ShipmentInfo.ShipResult.RouteCode;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Positions are in printer dots for a 200 dpi printer; the label is about 1200 dots tall.
        /// </summary>
        public string ToZpl()
        {
            // SenderName is never set in the constructor, so the sender block starts at the
            // company line.
            string[] senderLines = BuildAddressLines(SenderName, SenderCompany, SenderAddress1, SenderAddress2, SenderCityStateZip);
            string[] recipientLines = BuildAddressLines(RecipientName, RecipientCompany, RecipientAddress1, RecipientAddress2, RecipientCityStateZip);

            var sb = new StringBuilder();
            sb.Append("^XA^LH000,00");
            sb.Append("^FO40,0035^A0N,64,64^FDGSO^FS");   //Big GSO Header at top left
            sb.Append("^FO270,0030^A0N,30,30^FD1-800-322-5555^FS");     //GSO Phone
            sb.Append("^FO305,0060^A0N,30,30^FDwww.gso.com^FS");        //GSO Website

            // ^LRY reverses the field colours, so the service code prints white on the black bar
            // at 376; ^LRN turns this off again.
            sb.Append("^LRY");
            sb.Append("^FO610,0015^FB200,1,,C,^GB180,0,80^FS");           //Black Rectangle
            sb.AppendFormat("^FO610,0030^FB200,1,,C,^A0N,64,64^FD{0}^FS", ServiceCode);   //Service
            sb.Append("^LRN");

            sb.Append("^FO030,0100^GB760,0,10^FS");

            sb.AppendFormat("^FO040,0125^A0N,50,50^FD{0}^FS", ServiceName);   //SiteService

            sb.Append("^FO030,0180^GB760,0,10^FS");

            sb.Append("^FO030,0220^A0N,30,30^FDFROM:^FS");              //From Label
            // After BuildAddressLines packs the lines up, index 0 is the first non-empty line, not
            // always the name.
            sb.AppendFormat("^FO140,0220^A0N,26,26^FD{0}^FS", senderLines[0]);           //From: Name
            sb.AppendFormat("^FO140,0250^A0N,26,26^FD{0}^FS", senderLines[1]);           //From: Company
            sb.AppendFormat("^FO140,0280^A0N,26,26^FD{0}^FS", senderLines[2]);           //From: Address 1
            sb.AppendFormat("^FO140,0310^A0N,26,26^FD{0}^FS", senderLines[3]);           //From: Address 2
            sb.AppendFormat("^FO140,0340^A0N,26,26^FD{0}^FS", senderLines[4]);           //From: City, ST Zip
            
            sb.Append("^FO030,0380^A0N,30,30^FDSHIP TO:^FS");           //To Label
            sb.AppendFormat("^FO140,0380^A0N,40,40^FD{0}^FS", recipientLines[0]);        //To: Name
            sb.AppendFormat("^FO140,0425^A0N,40,40^FD{0}^FS", recipientLines[1]);        //To: Company
            sb.AppendFormat("^FO140,0470^A0N,40,40^FD{0}^FS", recipientLines[2]);        //To: Address 1
            sb.AppendFormat("^FO140,0515^A0N,40,40^FD{0}^FS", recipientLines[3]);        //To: Address 2
            sb.AppendFormat("^FO140,0560^A0N,40,40^FD{0}^FS", recipientLines[4]);        //To: City, ST Zip

            // The route is right-justified in a 600-dot block starting at x=160, so it ends near
            // the right edge.
            sb.AppendFormat("^FO160,0625^FB600,1,,R,^A0N,64,64^FD{0}^FS", RouteCode);      //Route

            sb.Append("^FO030,0685^GB760,0,10^FS");

            // ">;" starts Code 128 in subset C, which packs digits in pairs, so the tracking
            // number needs an even count of digits.
            sb.AppendFormat("^FO180,0755^FB700,1,,C,^BY3,2.0^BCN,140,N,N^FD>;{0}^FS", TrackingNumber);  //Tracking code, Barcode

            sb.Append("^FO030,0950^GB760,0,10^FS");

            sb.Append("^FO040,0980^A0N,30,30^FDTracking #:^FS");       // Tracking Number left label
            sb.AppendFormat("^FO180,0980^A0N,46,46^FD{0}^FS", TrackingNumber);           // Tracking Number

            sb.AppendFormat("^FO040,1030^A0N,26,26^FD{0}^FS", CodText);          // COD Amount
            // The block allows two lines, so longer special instructions are cut off.
            sb.AppendFormat("^FO040,1060^FB700,2,,L,^A0N,26,26^FD{0}^FS", SpecialInstructionsText);  // Special Instructions

            sb.AppendFormat("^FO040,1120^A0N,20,20^FD{0}^FS", FormatReference(Reference1Label, Reference1Value));        // Ref Number 1
            sb.AppendFormat("^FO040,1145^A0N,20,20^FD{0}^FS", FormatReference(Reference2Label, Reference2Value));        // Ref Number 2
            sb.AppendFormat("^FO040,1170^A0N,20,20^FD{0}^FS", FormatReference(Reference3Label, Reference3Value));        // Ref Number 3

            sb.Append("^FO575,1180^ABN,11,07^FDDSE v5.0 Z200dpi 5/17^FS");  // Version stamp
            sb.Append("^LH0,0^XZ");

            return sb.ToString();
        }

        /// <summary>
        /// Removes empty lines and moves the rest up, uppercases them, and pads to six entries, so
        /// indexes 0 to 4 are always safe. Five inputs with none empty give five lines plus one
        /// blank.
        /// </summary>
        public string[] BuildAddressLines(params string[] lines)
        {
            var retVal = new List<string>();
            foreach (var line in lines)
            {
                if (!String.IsNullOrEmpty(line))
                {
                    retVal.Add(line.ToUpper());
                }
            }

            // We will always print six lines (extra lines with no content for blank lines/formatting)
            for (var i = retVal.Count; i < 6; i++)
            {
                retVal.Add(String.Empty);
            }
            return retVal.ToArray();
        }

        #endregion

        #region Properties

        /// <summary>
        /// When all three parts are null this still gives ", " with a space, never an empty string,
        /// so BuildAddressLines keeps the line.
        /// </summary>
        public string SenderCityStateZip
        {
            get { return String.Format("{0}, {1} {2}", SenderCity, SenderState, SenderPostalCode); }
        }

        public string RecipientCityStateZip
        {
            get { return String.Format("{0}, {1} {2}", RecipientCity, RecipientState, RecipientPostalCode); }
        }

        /// <summary>
        /// An empty value hides the whole reference line, even when it has a label.
        /// </summary>
        public string FormatReference(string field, string value)
        {
            if (String.IsNullOrEmpty(value))
            {
                return String.Empty;
            }
            return String.Format("{0} {1}", field, value);
        }

        #endregion

        #region Members

        // ShipService
        private string serviceName;

        public string ServiceName
        {
            get { return this.serviceName; }
            set { this.serviceName = value; }
        }

        private string serviceCode;

        public string ServiceCode
        {
            get { return this.serviceCode; }
            set { this.serviceCode = value; }
        }

        private string senderName;

        public string SenderName
        {
            get { return this.senderName; }
            set { this.senderName = value; }
        }

        private string senderCompany;

        public string SenderCompany
        {
            get { return this.senderCompany; }
            set { this.senderCompany = value; }
        }

        private string senderAddress1;

        public string SenderAddress1
        {
            get { return this.senderAddress1; }
            set { this.senderAddress1 = value; }
        }

        private string senderAddress2;

        public string SenderAddress2
        {
            get { return this.senderAddress2; }
            set { this.senderAddress2 = value; }
        }

        private string senderCity;

        public string SenderCity
        {
            get { return this.senderCity; }
            set { this.senderCity = value; }
        }

        private string senderState;

        public string SenderState
        {
            get { return this.senderState; }
            set { this.senderState = value; }
        }

        private string senderPostalCode;

        public string SenderPostalCode
        {
            get { return this.senderPostalCode; }
            set { this.senderPostalCode = value; }
        }

        private string recipientName;

        public string RecipientName
        {
            get { return this.recipientName; }
            set { this.recipientName = value; }
        }

        private string recipientCompany;

        public string RecipientCompany
        {
            get { return this.recipientCompany; }
            set { this.recipientCompany = value; }
        }

        private string recipientAddress1;

        public string RecipientAddress1
        {
            get { return this.recipientAddress1; }
            set { this.recipientAddress1 = value; }
        }

        private string recipientAddress2;

        public string RecipientAddress2
        {
            get { return this.recipientAddress2; }
            set { this.recipientAddress2 = value; }
        }

        private string recipientCity;

        public string RecipientCity
        {
            get { return this.recipientCity; }
            set { this.recipientCity = value; }
        }

        private string recipientState;

        public string RecipientState
        {
            get { return this.recipientState; }
            set { this.recipientState = value; }
        }

        private string recipientPostalCode;

        public string RecipientPostalCode
        {
            get { return this.recipientPostalCode; }
            set { this.recipientPostalCode = value; }
        }

        private string trackingNumber;

        public string TrackingNumber
        {
            get { return this.trackingNumber; }
            set { this.trackingNumber = value; }
        }

        private string reference1Label;

        public string Reference1Label
        {
            get { return this.reference1Label; }
            set { this.reference1Label = value; }
        }

        private string reference1Value;

        public string Reference1Value
        {
            get { return this.reference1Value; }
            set { this.reference1Value = value; }
        }

        private string reference2Label;

        public string Reference2Label
        {
            get { return this.reference2Label; }
            set { this.reference2Label = value; }
        }

        private string reference2Value;

        public string Reference2Value
        {
            get { return this.reference2Value; }
            set { this.reference2Value = value; }
        }

        private string reference3Label;

        public string Reference3Label
        {
            get { return this.reference3Label; }
            set { this.reference3Label = value; }
        }

        private string reference3Value;

        public string Reference3Value
        {
            get { return this.reference3Value; }
            set { this.reference3Value = value; }
        }

        private string routeCode;

        public string RouteCode
        {
            get { return this.routeCode; }
            set { this.routeCode = value; }
        }

        private string signatureRequirement;

        private string specialInstructions;

        public string CodText
        {
            get
            {
                // A COD amount of zero, which also covers no COD service at all, prints nothing.
                if (codAmount == 0.0m)
                {
                    return String.Empty;
                }
                // {0:C} uses the current thread culture, so the currency symbol depends on the
                // machine's locale.
                return String.Format("COD: {0:C}", codAmount);
            }
        }

        private decimal codAmount;

        /// <summary>
        /// Signature first, then instructions, joined by a comma; for example "Special
        /// Instructions: Adult Signature, Leave at door".
        /// </summary>
        public string SpecialInstructionsText
        {
            get
            {
                if (String.IsNullOrEmpty(signatureRequirement))
                {
                    if (String.IsNullOrEmpty(specialInstructions))
                    {
                        return String.Empty;
                    }
                    return String.Format("Special Instructions: {0}", specialInstructions);
                }

                if (String.IsNullOrEmpty(specialInstructions))
                {
                    return String.Format("Special Instructions: {0}", signatureRequirement);
                }

                return String.Format("Special Instructions: {0}, {1}", signatureRequirement, specialInstructions);
            }
        }

        #endregion
    }
}
