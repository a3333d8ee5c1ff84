/*
 * Builds the label for one package of a shipment. The constructor copies addresses, counts,
 * weight, tracking and reference data into a label data object. ToString then renders that object
 * in the printer format that matches the label type. BuildLabel reads the account's label settings
 * and the package's and shipment's accessorial references, and from them sets the COD, signature,
 * hazardous, oversize and unboxed flags and the text lines printed for them. GetSignatureOption
 * reduces the signature accessorials to one SignatureOption, and GetSignatureText turns that into
 * wording that differs for COD and non-COD labels. Because all data is gathered in the
 * constructor, the rendered label shows the shipment and package as they were at construction.
 */
using WeltaZo.Core;
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.DataObjects.Shipping;
using Shipment = WeltaZo.Core.Shipment;
using WeltaZo.Integration.Exceptions;
using WeltaZo.Integration.Resources;
using System;

namespace aOv
{
    class SddLabel
    {
        /// <summary>
        /// The shipment and package are read only while BuildLabel runs during construction.
        /// </summary>
        private Shipment shipment;

        private Package package;

        /// <summary>
        /// This is the only input ToString uses to choose a render method. It is fixed for the life
        /// of the instance.
        /// </summary>
        private readonly LabelType labelType;

        /// <summary>
        /// BuildLabel fills this once during construction and ToString reads it. The object is
        /// never replaced, so every ToString call renders the same data.
        /// </summary>
        private Integration.ShippingTripManager.SpeeDeeLabel labelData = new Integration.ShippingTripManager.SpeeDeeLabel();

        public SddLabel(Shipment shipment, Package package, LabelType labelType)
        {
            this.shipment = shipment;
            this.package = package;
            this.labelType = labelType;
            // BuildLabel runs before the constructor returns. Missing SDD account properties or an
            // unparsable COD amount therefore throw from new SddLabel, not from ToString.
            BuildLabel();
        }

        public override string ToString()
        {
            // The label data is the same for every type and only the render method differs. Any
            // LabelType value without a case here ends in CarrierModuleException, so a new type
            // needs its own case.
            switch (this.labelType)
            {
                case LabelType.Standard4X6:
                    return this.labelData.GetZplLabel();
                case LabelType.Datamatrix4X6:
                    return this.labelData.GetDatamaxLabel();
                case LabelType.Qr4X6:
                    return this.labelData.GetEplLabel();
                default:
                    throw new CarrierModuleException("Label Type not supported.");
            }
        }

        private void BuildLabel()
        {
            // The account is found through the shipment's SiteName and its
            // ShipmentInfo.SiteAccount. The reference captions and fields used below come from
            // these properties.
            SddAccountProperties accountProperties = at.dD.dK.eA(this.shipment.SiteName).GetAccount(this.shipment.ShipmentInfo.SiteAccount).AccountProperties.Item as SddAccountProperties;
            // The as cast yields null both when Item is absent and when Item is of another type,
            // so this one check covers both cases.
            if (accountProperties == null)
            {
                throw new ManagementException(MessageManager.GetMessage(MessageKeys.Exceptions.Parameters.Required, "Account.AccountProperties.SddAccountProperties"), MessageManager.GetMessageNumber(MessageKeys.Exceptions.Parameters.Required));
            }
            // Package-level accessorials drive every flag below. The shipment-level lookup is used
            // only as a fallback for shipping instructions.
            App.Shipping.Support.ShipmentReferenceLookup packageAccessorials = new App.Shipping.Support.ShipmentReferenceLookup(this.package);
            App.Shipping.Support.ShipmentReferenceLookup shipmentAccessorials = new App.Shipping.Support.ShipmentReferenceLookup(this.shipment.ShipmentInfo);
            this.labelData.ShipperName = this.shipment.ShipmentInfo.ShipFromAddress.CompanyName;
            this.labelData.ShipperAddress = this.shipment.ShipmentInfo.ShipFromAddress.AddressLine1;
            this.labelData.ShipperCity = this.shipment.ShipmentInfo.ShipFromAddress.City;
            this.labelData.ShipperState = this.shipment.ShipmentInfo.ShipFromAddress.State;
            this.labelData.ShipperZip = this.shipment.ShipmentInfo.ShipFromAddress.PostalCode;
            this.labelData.ShipperPhone = this.shipment.ShipmentInfo.ShipFromAddress.PhoneNumber;
            this.labelData.RecipientLine1 = this.shipment.ShipmentInfo.ShipToAddress.CompanyName;
            this.labelData.RecipientLine2 = this.shipment.ShipmentInfo.ShipToAddress.ContactName;
            this.labelData.RecipientLine3 = this.shipment.ShipmentInfo.ShipToAddress.AddressLine1;
            this.labelData.RecipientLine4 = this.shipment.ShipmentInfo.ShipToAddress.AddressLine2;
            this.labelData.RecipientLine5 = this.shipment.ShipmentInfo.ShipToAddress.AddressLine3;
            this.labelData.RecipientCity = this.shipment.ShipmentInfo.ShipToAddress.City;
            this.labelData.RecipientState = this.shipment.ShipmentInfo.ShipToAddress.State;
            this.labelData.RecipientZip = this.shipment.ShipmentInfo.ShipToAddress.PostalCode;
            this.labelData.RecipientPhone = this.shipment.ShipmentInfo.ShipToAddress.PhoneNumber;
            this.labelData.PackageNumber = this.package.PackageIdentifier.PackageNumber.ToString();
            this.labelData.PackageCount = this.shipment.ShipmentInfo.PackageCountForLabels.ToString();
            this.labelData.Weight = this.package.ShipResult.ShipWeight.ToString();
            this.labelData.RouteCode = this.shipment.ShipmentInfo.ShipResult.RouteCode;
            this.labelData.TrackingNumber = this.package.ShipResult.TrackingNumber;
            this.labelData.ReferenceCaption1 = accountProperties.LabelRef1Text;
            this.labelData.ReferenceCaption2 = accountProperties.LabelRef2Text;
            // For COD, the amount text must parse as a decimal, or decimal.Parse throws. The
            // service must also carry at least one special service option, whose first value is
            // the payment type that is later compared with "M".
            App.Shipping.Support.ReferenceValue cod = packageAccessorials.FindByName("Collect On Delivery");
            if (cod != null)
            {
                this.labelData.IsCod = true;
                this.labelData.CodAmount = decimal.Parse(cod.Amount);
                this.labelData.CodPaymentType = cod.Service.SpecialServiceOptions[0].Value;
            }
            // The unboxed, hazardous and oversize flags depend only on accessorial names on the
            // package, never on the shipment.
            this.labelData.IsUnb = packageAccessorials.ContainsName("Unboxed Parcel");
            // The signature is resolved once here and reused for the reference line text below, so
            // IsAod and ReferenceLine2 always agree.
            SddLabel.SignatureOption signature = GetSignatureOption(packageAccessorials);
            if (signature.IsRequired)
            {
                this.labelData.IsAod = true;
                this.labelData.AodInfo = signature.Code;
            }
            this.labelData.IsHazardous = packageAccessorials.ContainsName("Hazardous Materials");
            this.labelData.IsOversize = packageAccessorials.ContainsName("Oversize");
            App.Shipping.Support.ReferenceValue instructions = packageAccessorials.FindByName("Shipping Instructions");
            // Package instructions win. The shipment's instructions are used only when the package
            // has none.
            if (instructions == null)
            {
                instructions = shipmentAccessorials.FindByName("Shipping Instructions");
            }
            if (instructions != null)
            {
                if (instructions.ThirdValue.Length <= 37)
                {
                    this.labelData.RecipientExtraLine1 = "SHIP INST 1:" + instructions.ThirdValue;
                }
                else
                {
                    this.labelData.RecipientExtraLine1 = "SHIP INST 1:" + instructions.ThirdValue.Substring(0, 37);
                    this.labelData.RecipientExtraLine2 = "SHIP INST 2:" + instructions.ThirdValue.Substring(37);
                }
            }
            // The three branches below cover COD only, COD with signature, and signature only.
            // With neither, ReferenceLine1 and ReferenceLine2 stay unset. When there is a signature, ReferenceLine2 holds the
            // signature text, so the money-order note moves onto the COD line instead.
            if (this.labelData.IsCod & !this.labelData.IsAod)
            {
                // The format groups thousands and always shows two decimals: 1234.5 prints as "COD
                // $1,234.50" and 5 prints as "COD $5.00".
                this.labelData.ReferenceLine1 = "COD $" + this.labelData.CodAmount.ToString("##,##0.00");
                if (this.labelData.CodPaymentType == "M")
                {
                    this.labelData.ReferenceLine2 = "CASHIERS CK/MO ONLY";
                }
            }
            if (this.labelData.IsCod & this.labelData.IsAod)
            {
                if (this.labelData.CodPaymentType == "M")
                {
                    // With a signature, the money-order note is appended to this line: an amount
                    // of 80 with type M gives "COD $80.00 CASHIERS CK/MO ONLY".
                    this.labelData.ReferenceLine1 = "COD $" + this.labelData.CodAmount.ToString("##,##0.00") + " CASHIERS CK/MO ONLY";
                }
                else
                {
                    this.labelData.ReferenceLine1 = "COD $" + this.labelData.CodAmount.ToString("##,##0.00");
                }
                this.labelData.ReferenceLine2 = GetSignatureText(signature, isCod: true);
            }
            if (!this.labelData.IsCod & this.labelData.IsAod)
            {
                this.labelData.ReferenceLine1 = "AOD";
                this.labelData.ReferenceLine2 = GetSignatureText(signature, isCod: false);
            }
            // Each value is fetched by the field the account names for that reference slot. It
            // pairs with the caption taken earlier from the same account.
            this.labelData.ReferenceValue1 = App.Shipping.Support.ShipmentHelpers.GetFieldValue(this.shipment.ShipmentInfo, this.package, accountProperties.LabelRef1Field);
            this.labelData.ReferenceValue2 = App.Shipping.Support.ShipmentHelpers.GetFieldValue(this.shipment.ShipmentInfo, this.package, accountProperties.LabelRef2Field);
            // When both values are empty, slot 1 shows the ship-to reference number under a fixed
            // caption. Slot 2 keeps the account's caption with an empty value.
            if (string.IsNullOrEmpty(this.labelData.ReferenceValue1) && string.IsNullOrEmpty(this.labelData.ReferenceValue2))
            {
                this.labelData.ReferenceCaption1 = "REF #: ";
                this.labelData.ReferenceValue1 = this.shipment.ShipmentInfo.ShipToAddress.ReferenceNumber;
            }
        }

        /// <summary>
        /// Returns empty when no signature is required. COD labels use longer AOD wording: they add
        /// "W/TAG" when a hard copy signature card was requested, and they separate adult (A),
        /// direct (D) and any other code. Non-COD labels only separate adult from everything else
        /// and ignore the card. Example: code D with a card on a COD label gives "DIRECT AOD-SIG
        /// REQ'D AT ADDR W/TAG".
        /// </summary>
        private string GetSignatureText(SignatureOption aod, bool isCod)
        {
            if (!aod.IsRequired)
            {
                return string.Empty;
            }
            if (isCod)
            {
                if (aod.HasSignatureCard)
                {
                    if (aod.Code == "A")
                    {
                        return "AOD ADULT SIGNATURE REQ'D W/TAG";
                    }
                    if (aod.Code == "D")
                    {
                        return "DIRECT AOD-SIG REQ'D AT ADDR W/TAG";
                    }
                    return "INDIRECT AOD SIGNATURE REQ'D W/TAG";
                }
                if (aod.Code == "A")
                {
                    return "AOD ADULT SIGNATURE REQUIRED";
                }
                if (aod.Code == "D")
                {
                    return "DIRECT AOD-SIG REQ'D AT ADDR";
                }
                return "INDIRECT AOD-SIGNATURE REQ'D";
            }
            if (aod.Code == "A")
            {
                return "ADULT SIGNATURE REQ'D";
            }
            return "SIGNATURE REQ'D";
        }

        /// <summary>
        /// When several are present, Adult wins over Direct, which wins over plain Signature
        /// Required. The card flag is read once and attached to whichever wins. A null or empty
        /// lookup, or one with none of the three names, yields IsRequired false with Code left
        /// null.
        /// </summary>
        private SignatureOption GetSignatureOption(App.Shipping.Support.ShipmentReferenceLookup accessorials)
        {
            if (accessorials != null && accessorials.Count > 0)
            {
                bool hardCopyCard = accessorials.ContainsName("Hard Copy Signature Card");
                if (accessorials.ContainsName("Adult Signature Required"))
                {
                    return new SignatureOption
                    {
                        IsRequired = true,
                        Code = "A",
                        HasSignatureCard = hardCopyCard
                    };
                }
                if (accessorials.ContainsName("Direct Signature Required"))
                {
                    return new SignatureOption
                    {
                        IsRequired = true,
                        Code = "D",
                        HasSignatureCard = hardCopyCard
                    };
                }
                if (accessorials.ContainsName("Signature Required"))
                {
                    return new SignatureOption
                    {
                        IsRequired = true,
                        Code = "I",
                        HasSignatureCard = hardCopyCard
                    };
                }
            }
            return new SignatureOption
            {
                IsRequired = false
            };
        }

        private class SignatureOption
        {
            private bool isRequired;

            private string code;

            private bool hasSignatureCard;

            public bool IsRequired
            {
                get
                {
                    return this.isRequired;
                }
                set
                {
                    this.isRequired = value;
                }
            }

            public string Code
            {
                get
                {
                    return this.code;
                }
                set
                {
                    this.code = value;
                }
            }

            public bool HasSignatureCard
            {
                get
                {
                    return this.hasSignatureCard;
                }
                set
                {
                    this.hasSignatureCard = value;
                }
            }
        }
    }
}
