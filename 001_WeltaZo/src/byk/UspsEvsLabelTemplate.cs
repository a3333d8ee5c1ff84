/*
 * Builds a ZPL shipping label for one package of a shipment by filling named placeholders in a
 * fixed template. The constructor gathers its inputs up front: service properties, the
 * extra-services lookup, the tracking number, the service map derived from it, the normalized
 * from, endorsement and to lines, and then the label reference texts and permit holder from the
 * site account's PosAccountProperties. GetLabelTemplate reads computed properties and substitutes
 * them into the template. Most of those properties pick their text from service flags, hazmat
 * status and whether the Ground Advantage start date has been reached. The constructor's order
 * matters, because later steps read fields that earlier steps set.
 */
namespace byk
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;
    using WeltaZo.Core;
    using WeltaZo.Integration.DataObjects.Shipping;



    /// <summary>
    /// GetAttentionLine, GetLine and GetLabelTemplate are virtual, so a subclass can change the
    /// attention line, the line lookup or the whole template while reusing the computed properties.
    /// </summary>
    internal class UspsEvsLabelTemplate
    {
        #region private fields;

        /// <summary>
        /// These back the protected properties of the same names. The label reference fields and
        /// permitHolder stay null when the account has no PosAccountProperties.
        /// </summary>
        private string permitHolder;
        private string trackingNumber;
        private string labelRef1Text;
        private string labelRef1Field;
        private string labelRef2Text;
        private string labelRef2Field;
        private string labelRef3Text;
        private string labelRef3Field;

        #endregion private fields;


        #region protected members

        /// <summary>
        /// Set once by SetServiceTypeInfo in the constructor. TrackingNumberBanner and
        /// WaiverOfSignatureBanner check it for null before reading BannerText or STC.
        /// </summary>
        protected ServiceMap ServiceTypeInfo;
        /// <summary>
        /// Each list holds the output of NormalizeLines: entries uppercased, non-empty ones first,
        /// padded with empty strings back to the input count, so slot positions stay fixed.
        /// </summary>
        protected IEnumerable<string> FromLines;
        protected IEnumerable<string> ToLines;
        protected IEnumerable<string> Endorsements;
        /// <summary>
        /// Queried by name through ContainsName for hazmat status and every endorsement banner. The
        /// null checks in those properties keep them usable if it is ever unset.
        /// </summary>
        protected App.Shipping.Support.ShipmentReferenceLookup ExtraServices;

        protected readonly PosServiceProperties Service;
        protected readonly WeltaZo.Core.Shipment ShipmentData;
        protected readonly Package PackageData;
        /// <summary>
        /// True when the package's ship date is on or after GroundAdvantageStartDate. It switches
        /// First-Class text to Ground Advantage in ServiceIcon, MailClass and ServiceBanner.
        /// </summary>
        protected readonly bool IsGroundAdvantageEffective;

        #endregion protected members;

        #region constructor;

        public UspsEvsLabelTemplate(WeltaZo.Core.Shipment shipment, Package package)
        {
            this.ShipmentData = shipment;
            this.PackageData = package;

            // Service must exist before SetServiceTypeInfo, whose fallback reads its ServiceCode,
            // and before SetEndorsements, whose banners read IsExpressMail.
            this.Service = new PosServiceProperties(shipment.ShipmentInfo.ShipmentIdentifier.SiteName, shipment.ShipmentInfo.ShipResult.ShippingService.SiteServiceCode);

            // Also needed before SetServiceTypeInfo and the banners, which both consult these
            // extra services.
            this.ExtraServices = new App.Shipping.Support.ShipmentReferenceLookup(shipment.ShipmentInfo, package);

            // Stored before the service map is resolved. The tracking sections, barcode indent and
            // formatted number all read this property later.
            this.TrackingNumber = package.ShipResult.TrackingNumber;
            this.SetServiceTypeInfo(package.ShipResult.TrackingNumber);
            // Comparing date parts only means the time of day is ignored, so a package shipped at
            // any hour on the start day already counts.
            if (package.ShipDateTime.Date.Date >= UspsEvsLabelTemplate.GroundAdvantageStartDate)
            {
                this.IsGroundAdvantageEffective = true;
            }

            // Five slots. A missing company or second address line moves the later lines up, and
            // an empty slot is left at the end. The city line joins city, state and postal code
            // with ", ".
            this.SetFromLines(new string[] {
                shipment.ShipmentInfo.ShipFromAddress.CompanyName,
                shipment.ShipmentInfo.ShipFromAddress.PhoneNumber,
                shipment.ShipmentInfo.ShipFromAddress.AddressLine1,
                shipment.ShipmentInfo.ShipFromAddress.AddressLine2,
                shipment.ShipmentInfo.ShipFromAddress.City + ", " + shipment.ShipmentInfo.ShipFromAddress.State + ", " + shipment.ShipmentInfo.ShipFromAddress.PostalCode
            });

            // Runs after SetServiceTypeInfo because WaiverOfSignatureBanner reads ServiceTypeInfo.
            // Normalizing moves the non-empty banners to the front, so Endorsement1 and
            // Endorsement2 show the first two that apply and any others are not printed.
            this.SetEndorsements(new string[]
            {
                this.ServiceRequestedBanner,
                this.SignatureRequiredBanner,
                this.WaiverOfSignatureBanner,
                this.NoSundayHolidayDeliveryBanner,
                this.ScheduledDeliveryBanner

            });

            // With company A and contact C this gives C, then A. With only contact C the attention
            // line is empty, so normalizing moves C to the first slot. The city line here uses a
            // space before the state.
            this.SetToLines(new string[] {
                this.GetAttentionLine(),
                string.IsNullOrEmpty(shipment.ShipmentInfo.ShipToAddress.CompanyName) ? shipment.ShipmentInfo.ShipToAddress.ContactName : shipment.ShipmentInfo.ShipToAddress.CompanyName,
                shipment.ShipmentInfo.ShipToAddress.AddressLine1,
                shipment.ShipmentInfo.ShipToAddress.AddressLine2,
                shipment.ShipmentInfo.ShipToAddress.City + " " + shipment.ShipmentInfo.ShipToAddress.State + ", " + shipment.ShipmentInfo.ShipToAddress.PostalCode
            });

            // The as cast yields null when the account's properties item is some other type. In
            // that case the reference lines and permit holder stay null.
            var posAccountProperties = at.dD.dK.eA(shipment.SiteName).GetAccount(shipment.ShipmentInfo.SiteAccount).AccountProperties.Item as WeltaZo.Integration.DataObjects.Management.PosAccountProperties;
            if (posAccountProperties != null)
            {
                this.LabelRef1Text = posAccountProperties.LabelRef1Text;
                // Each label reference prints as the configured text followed by the value that
                // GetFieldValue resolves for the configured field from this shipment and package.
                this.LabelRef1Field = App.Shipping.Support.ShipmentHelpers.GetFieldValue(shipment.ShipmentInfo, package, posAccountProperties.LabelRef1Field);

                this.LabelRef2Text = posAccountProperties.LabelRef2Text;
                this.LabelRef2Field = App.Shipping.Support.ShipmentHelpers.GetFieldValue(shipment.ShipmentInfo, package, posAccountProperties.LabelRef2Field);

                this.LabelRef3Text = posAccountProperties.LabelRef3Text;
                this.LabelRef3Field = App.Shipping.Support.ShipmentHelpers.GetFieldValue(shipment.ShipmentInfo, package, posAccountProperties.LabelRef3Field);

                this.PermitHolder = posAccountProperties.PermitCompany;
            }
        }

        /// <summary>
        /// Returns the contact only when both company and contact are set. Without a company, the
        /// to-lines already put the contact in the name slot, so this avoids printing it twice.
        /// </summary>
        protected virtual string GetAttentionLine()
        {
            if (!string.IsNullOrEmpty(this.ShipmentData.ShipmentInfo.ShipToAddress.CompanyName) && !string.IsNullOrEmpty(this.ShipmentData.ShipmentInfo.ShipToAddress.ContactName))
            {
                return this.ShipmentData.ShipmentInfo.ShipToAddress.ContactName;
            }

            return string.Empty;
        }

        #endregion constructor;

        #region public methods

        /// <summary>
        /// Get label template;
        /// </summary>
        /// <returns>The returned label template.</returns>
        public virtual string GetLabelTemplate()
        {
            // Coordinates are in printer dots. From lines step 30 dots in a 24-dot font, and to
            // lines step 45 dots in a larger font. Some placeholders occur more than once, and
            // StringBuilder.Replace swaps every occurrence.
            var builder = new StringBuilder("^XA\r\n^FO010,0020^GB220,173,3^FS\r\n{ServiceIcon}\r\n" +
                "^FO450,0020^GB340,150,3^FS\r\n" +
                "^FO480,0040^ADN,24,10^FB300,1,0,C^FD{MailClass}\\&^FS\r\n" +
                "^FO480,0070^ADN,24,10^FB300,1,0,C^FDU.S. POSTAGE PAID\\&^FS\r\n" +
                "^FO480,0100^ADN,24,10^FB300,1,0,C^FD{PermitHolder}\\&^FS\r\n" +
                "^FO480,0130^ADN,24,10^FB300,1,0,C^FDeVS\\&^FS\r\n" +

                "^FO230,0190^GB565,3,3^FS\r\n" +
                "{ServiceBanner}\r\n" +
                "^FO010,0260^GB785,3,3^FS\r\n" +
                "^FT20,295^A0N,24,24^FD{FromLine1}^FS\r\n" +
                "^FT20,325^A0N,24,24^FD{FromLine2}^FS\r\n" +
                "^FT20,355^A0N,24,24^FD{FromLine3}^FS\r\n" +
                "^FT20,385^A0N,24,24^FD{FromLine4}^FS\r\n" +
                "^FT20,415^A0N,24,24^FD{FromLine5}^FS\r\n" +

                "^FT65,440^A0N,24,24^FD{Endorsement1}^FS\r\n" +
                "^FT65,465^A0N,24,24^FD{Endorsement2}^FS\r\n" +
                "^FT30,475^A0N,28,32^FD{HazmatUpperText}^FS\r\n" +

                "^FT120,540^A0N,34,36^FD{ToLine0}^FS\r\n" +
                "^FT120,585^A0N,34,36^FD{ToLine1}^FS\r\n" +
                "^FT120,630^A0N,34,36^FD{ToLine2}^FS\r\n" +
                "^FT120,675^A0N,34,36^FD{ToLine3}^FS\r\n" +
                "^FT120,720^A0N,34,36^FD{ToLine4}^FS\r\n" +

                "^FO30,745^GB750,8,8^FS\r\n" +
                "^FO30,770^FB750,,,C,^A0N,36,38^FD{TrackingNumberBanner}\\&^FS\r\n" +
                "^FO{BarcodeIndent},830^BY3,2.0^BCN,155,N,N,N^FD>;>8{TrackingNumberSection1}>;>8{TrackingNumberSection2}^FS\r\n" +
                "^FO30,1020^FB750,,,C,^A0N,32,32^FD{FormattedTrackingNumber}\\&^FS\r\n" +

                "^FO30,1065^GB750,8,8^FS\r\n" +
                "^FT20,1115^A0N,24,24^FD{LabelRef1Text} {LabelRef1Field}^FS\r\n" +
                "^FT20,1145^A0N,24,24^FD{LabelRef2Text} {LabelRef2Field}^FS\r\n" +
                "^FT20,1175^A0N,24,24^FD{LabelRef3Text} {LabelRef3Field}^FS\r\n" +

                "^FO27,560^BXN,4,200,20,20,6,_^FD_1{TrackingNumberSection1}_1{TrackingNumberSection2}^FS\r\n" +
                "^FO703,1110^BXN,4,200,20,20,6,_^FD_1{TrackingNumberSection1}_1{TrackingNumberSection2}^FS\r\n" +
                "^XZ\r\n");

            // ServiceIcon draws inside the 220x173 box at the top left. It and ServiceBanner are
            // whole ZPL fragments on their own lines, not field data.
            builder.Replace("{ServiceIcon}", this.ServiceIcon);
            builder.Replace("{MailClass}", this.MailClass);
            // StringBuilder.Replace treats a null replacement as empty, so an unset permit holder
            // or label reference just removes its placeholder.
            builder.Replace("{PermitHolder}", this.PermitHolder);
            builder.Replace("{ServiceBanner}", this.ServiceBanner);

            // The five from slots always receive a value: GetLine returns an empty string for an
            // empty or missing entry, leaving a blank field.
            builder.Replace("{FromLine1}", this.GetFromLine(0));
            builder.Replace("{FromLine2}", this.GetFromLine(1));
            builder.Replace("{FromLine3}", this.GetFromLine(2));
            builder.Replace("{FromLine4}", this.GetFromLine(3));
            builder.Replace("{FromLine5}", this.GetFromLine(4));

            builder.Replace("{Endorsement1}", this.Endorsement1);
            builder.Replace("{Endorsement2}", this.Endorsement2);
            // HazmatUpperText prints at 30,475, close to the second endorsement at 65,465, which
            // is why Endorsement2 yields when hazmat text is present.
            builder.Replace("{HazmatUpperText}", this.HazmatUpperText);

            builder.Replace("{ToLine0}", this.GetToLine(0));
            builder.Replace("{ToLine1}", this.GetToLine(1));
            builder.Replace("{ToLine2}", this.GetToLine(2));
            builder.Replace("{ToLine3}", this.GetToLine(3));
            builder.Replace("{ToLine4}", this.GetToLine(4));

            builder.Replace("{TrackingNumberBanner}", this.TrackingNumberBanner);
            // A 30-character tracking number starts the Code 128 barcode at x=75, and any other
            // length at x=40.
            builder.Replace("{BarcodeIndent}", this.TrackingNumber.Length == 30 ? "75" : "40");
            // Both sections appear in the Code 128 field and in both Data Matrix fields, so all
            // three encode the same split tracking number.
            builder.Replace("{TrackingNumberSection1}", this.TrackingNumberSection1);
            builder.Replace("{TrackingNumberSection2}", this.TrackingNumberSection2);
            builder.Replace("{FormattedTrackingNumber}", this.FormattedTrackingNumber);

            builder.Replace("{LabelRef1Text}", this.LabelRef1Text);
            builder.Replace("{LabelRef1Field}", this.LabelRef1Field);
            builder.Replace("{LabelRef2Text}", this.LabelRef2Text);
            builder.Replace("{LabelRef2Field}", this.LabelRef2Field);
            builder.Replace("{LabelRef3Text}", this.LabelRef3Text);
            builder.Replace("{LabelRef3Field}", this.LabelRef3Field);

            // An empty ServiceIcon or ServiceBanner leaves a blank template line. This collapses
            // each such pair of line breaks into one.
            builder.Replace("\r\n\r\n", "\r\n");

            return builder.ToString();
        }

        #endregion public methods

        #region protected methods;

        /// <summary>
        /// Checked in priority order: hazmat overrides every service letter, then Express,
        /// First-Class (G or F depending on IsGroundAdvantageEffective) and Priority. The
        /// parcel-select and BS/BB/BL family instead draws right- and left-leaning diagonals across
        /// the icon box, forming an X. Other services get nothing.
        /// </summary>
        protected string ServiceIcon
        {
            get
            {
                if (IsHazmat)
                {
                    return "^FO0010,0040^FB210,,,C,^A0N,180,200^FDH\\&^FS";
                }

                if (this.Service.IsExpressMail)
                {
                    return "^FO0010,0040^FB210,,,C,^A0N,180,200^FDE\\&^FS";
                }

                if (this.Service.IsFirstClass)
                {
                    if (IsGroundAdvantageEffective == true)
                    {
                        return "^FO0010,0040^FB210,,,C,^A0N,180,200^FDG\\&^FS";
                    }

                    return "^FO0010,0040^FB210,,,C,^A0N,180,200^FDF\\&^FS";
                }

                if (this.Service.IsPriorityMail)
                {
                    return "^FO0010,0040^FB210,,,C,^A0N,180,200^FDP\\&^FS";
                }

                if (this.Service.IsParcelSelect || this.Service.IsParcelSelectLightweight || this.Service.IsServiceTypeBS || this.Service.IsServiceTypeBB || this.Service.IsServiceTypeBL)
                {
                    return "^FO010,0020^GD220,173,3,,R^FS^FO010,0020^GD220,173,3,,L^FS";
                }

                return string.Empty;
            }
        }

        /// <summary>
        /// The three line getters share GetLine, so each returns cleaned text or an empty string
        /// and never null.
        /// </summary>
        protected string GetEndorsementLine(int index)
        {
            return this.GetLine(this.Endorsements, index);
        }

        protected string GetFromLine(int index)
        {
            return this.GetLine(this.FromLines, index);
        }

        protected string GetToLine(int index)
        {
            return this.GetLine(this.ToLines, index);
        }

        /// <summary>
        /// Text for the first line of the postage box. Any service outside these flags yields an
        /// empty string, leaving that line blank.
        /// </summary>
        protected string MailClass
        {
            get
            {
                if (Service.IsFirstClass)
                {
                    if (IsGroundAdvantageEffective == true)
                    {
                        return "USPS GROUND ADVANTAGE";
                    }

                    return "FIRST-CLASS PKG";
                }

                if (Service.IsPriorityMail)
                {
                    return "PRIORITY MAIL";
                }

                if (Service.IsExpressMail)
                {
                    return "PRIORITY MAIL EXPRESS";
                }

                if (Service.IsParcelSelect)
                {
                    return "PARCEL SELECT GND";
                }

                if (Service.IsParcelSelectLightweight)
                {
                    return "PS LIGHTWEIGHT";
                }

                if (Service.IsServiceTypeBS)
                {
                    return "MEDIA MAIL";
                }

                if (Service.IsServiceTypeBB)
                {
                    return "BOUND PRINTED MATTER";
                }

                if (Service.IsServiceTypeBL)
                {
                    return "LIBRARY MAIL";
                }

                return string.Empty;
            }
        }

        protected string PermitHolder
        {
            get { return permitHolder; }
            set { permitHolder = value; }
        }

        /// <summary>
        /// A complete ZPL fragment for the band at y=205 under the top boxes. The x offset and font
        /// width differ per service so the text fits, and some variants append a ^GFA graphic while
        /// others add a small TM text. It is empty when no flag matches, and GetLabelTemplate then
        /// removes the blank line.
        /// </summary>
        protected string ServiceBanner
        {
            get
            {
                if (Service.IsFirstClass)
                {
                    if (IsGroundAdvantageEffective == true)
                    {
                        return "^FO050,0205^A0N,60,55^FDUSPS GROUND ADVANTAGE^FS^FO680,0205^A0N,30,30^FDTM^FS";
                    }

                    return "^FO150,0205^A0N,60,38^FDUSPS FIRST-CLASS PKG^FS^FO550,0205^A0N,30,30^FDTM^FS";
                }

                if (Service.IsPriorityMail)
                {
                    return "^FO200,0205^A0N,60,38^FDUSPS PRIORITY MAIL^FS^FO540,200^GFA,350,350,7,,::J01IF,J0JFC,I03KF,I0LFC,001LFE,003FF807FF,007FCI0FF8,00FFJ03FC,01FEK0FE,03F8K07F,03FL03F8,07E03FFC01F8,0FE03IF01FC,0FC03IF80FC,1FC03IF807E,1F803C07C07E,:1F003C03C03F,3F003C03C03F,:3F003C07C03F,3F003E1FC01F,3F003IF801F,3F003IF001F,3F003FFE003F,3F003E7E003F,3F003C3E003F,1F003C1F003F,1F803C1F003E,1F803C0F807E,:0FC03C07C0FC,0FE03C07C1FC,07E03C03C1F8,07FL03F8,03F8K07F,01FCK0FE,00FFJ03FC,007FCI0FFC,003FF003FF8,001LFE,I0LFC,I03KF8,I01JFE,J03IF,K01F,,^FS";
                }

                if (Service.IsExpressMail)
                {
                    return "^FO150,0205^A0N,60,38^FDUSPS PRIORITY MAIL EXPRESS^FS^FO640,200^GFA,350,350,7,,::J01IF,J0JFC,I03KF,I0LFC,001LFE,003FF807FF,007FCI0FF8,00FFJ03FC,01FEK0FE,03F8K07F,03FL03F8,07E03FFC01F8,0FE03IF01FC,0FC03IF80FC,1FC03IF807E,1F803C07C07E,:1F003C03C03F,3F003C03C03F,:3F003C07C03F,3F003E1FC01F,3F003IF801F,3F003IF001F,3F003FFE003F,3F003E7E003F,3F003C3E003F,1F003C1F003F,1F803C1F003E,1F803C0F807E,:0FC03C07C0FC,0FE03C07C1FC,07E03C03C1F8,07FL03F8,03F8K07F,01FCK0FE,00FFJ03FC,007FCI0FFC,003FF003FF8,001LFE,I0LFC,I03KF8,I01JFE,J03IF,K01F,,^FS";
                }

                if (Service.IsParcelSelect)
                {
                    return "^FO100,0205^A0N,60,38^FDUSPS PARCEL SELECT GND^FS^FO530,0205^A0N,30,30^FDTM^FS";
                }

                if (Service.IsParcelSelectLightweight)
                {
                    return "^FO200,0205^A0N,60,38^FDUSPS PS LIGHTWEIGHT^FS^FO580,200^GFA,350,350,7,,::J01IF,J0JFC,I03KF,I0LFC,001LFE,003FF807FF,007FCI0FF8,00FFJ03FC,01FEK0FE,03F8K07F,03FL03F8,07E03FFC01F8,0FE03IF01FC,0FC03IF80FC,1FC03IF807E,1F803C07C07E,:1F003C03C03F,3F003C03C03F,:3F003C07C03F,3F003E1FC01F,3F003IF801F,3F003IF001F,3F003FFE003F,3F003E7E003F,3F003C3E003F,1F003C1F003F,1F803C1F003E,1F803C0F807E,:0FC03C07C0FC,0FE03C07C1FC,07E03C03C1F8,07FL03F8,03F8K07F,01FCK0FE,00FFJ03FC,007FCI0FFC,003FF003FF8,001LFE,I0LFC,I03KF8,I01JFE,J03IF,K01F,,^FS";
                }

                if (Service.IsServiceTypeBS)
                {
                    return "^FO250,0205^A0N,60,38^FDUSPS MEDIA MAIL^FS^FO540,200^GFA,350,350,7,,::J01IF,J0JFC,I03KF,I0LFC,001LFE,003FF807FF,007FCI0FF8,00FFJ03FC,01FEK0FE,03F8K07F,03FL03F8,07E03FFC01F8,0FE03IF01FC,0FC03IF80FC,1FC03IF807E,1F803C07C07E,:1F003C03C03F,3F003C03C03F,:3F003C07C03F,3F003E1FC01F,3F003IF801F,3F003IF001F,3F003FFE003F,3F003E7E003F,3F003C3E003F,1F003C1F003F,1F803C1F003E,1F803C0F807E,:0FC03C07C0FC,0FE03C07C1FC,07E03C03C1F8,07FL03F8,03F8K07F,01FCK0FE,00FFJ03FC,007FCI0FFC,003FF003FF8,001LFE,I0LFC,I03KF8,I01JFE,J03IF,K01F,,^FS";
                }

                if (Service.IsServiceTypeBL)
                {
                    return "^FO100,0205^A0N,60,38^FDUSPS LIBRARY MAIL^FS";
                }

                if (Service.IsServiceTypeBB)
                {
                    return "^FO100,0205^A0N,60,38^FDUSPS BOUND PRINTED MATTER^FS";
                }

                return string.Empty;
            }
        }

        protected string TrackingNumber
        {
            get { return trackingNumber; }
            set { trackingNumber = value; }
        }

        /// <summary>
        /// A non-empty banner text from the service map wins even over hazmat. Otherwise hazmat
        /// packages get their own wording and all others the default.
        /// </summary>
        protected string TrackingNumberBanner
        {
            get
            {
                if (ServiceTypeInfo != null && !string.IsNullOrEmpty(ServiceTypeInfo.BannerText))
                {
                    return ServiceTypeInfo.BannerText;
                }

                if (IsHazmat)
                {
                    return "USPS TRACKING # HAZMAT eVS";
                }

                return "USPS TRACKING # eVS";
            }
        }

        /// <summary>
        /// Splits the tracking number after its eighth character. For 9400111899223334, section 1
        /// is 94001118 and section 2 is 99223334. With eight characters or fewer, section 1 is the
        /// whole number and section 2 is empty.
        /// </summary>
        protected string TrackingNumberSection1
        {
            get
            {
                if (TrackingNumber.Length <= 8)
                {
                    return TrackingNumber;
                }

                return TrackingNumber.Substring(0, 8);
            }
        }

        protected string TrackingNumberSection2
        {
            get
            {
                if (this.TrackingNumber.Length <= 8)
                {
                    return string.Empty;
                }

                return this.TrackingNumber.Substring(8);
            }
        }

        /// <summary>
        /// Prints only the characters after the eighth, grouped in fours. A null or empty tracking
        /// number is returned unchanged.
        /// </summary>
        protected string FormattedTrackingNumber
        {
            get
            {
                if (string.IsNullOrEmpty(this.TrackingNumber))
                {
                    return this.TrackingNumber;
                }

                var trackingNumber = this.TrackingNumber.Substring(8);

                StringBuilder builder = new StringBuilder();


                // The loop counts from 1 so that i % 4 adds a space after every fourth character.
                // Sixteen remaining characters give four groups and a trailing space.
                for (int i = 1; i <= trackingNumber.Length; i++)
                {
                    builder.Append(trackingNumber[i - 1]);

                    if (i % 4 == 0)
                    {
                        builder.Append(" ");
                    }
                }

                return builder.ToString();
            }
        }

        /// <summary>
        /// When the tracking number has at least five characters, a three-character code is cut
        /// from it: at offset 10 for numbers starting with 420, otherwise at offset 2. For
        /// 4201234567940… the code is 940, and for 9405511… it is 055. The code is then looked up
        /// through ServiceMapFactory.
        /// </summary>
        protected void SetServiceTypeInfo(string trackingNumber)
        {
            if (!string.IsNullOrEmpty(trackingNumber))
            {
                if (trackingNumber.StartsWith("420") && trackingNumber.Length >= 13 || trackingNumber.Length >= 5)
                {
                    var startIndex = trackingNumber.StartsWith("420") ? 10 : 2;
                    var s = trackingNumber.Substring(startIndex, 3);

                    ServiceTypeInfo = ServiceMapFactory.GetServiceMap(s);

                    return;
                }
            }

            // Reached only when the tracking number is null, empty or shorter than five
            // characters. The map key then comes from the service code, the extra services and the
            // package's actual weight.
            var ma = ServiceCodes.ServiceCodeMapper.MapServiceCode(this.Service.ServiceCode, this.ExtraServices, this.PackageData.ActualWeight);

            ServiceTypeInfo = ServiceMapFactory.GetServiceMap(ma);
        }

        /// <summary>
        /// A null array leaves the list unset. GetLine treats an unset list as empty, so every slot
        /// then prints blank.
        /// </summary>
        protected void SetFromLines(string[] lines)
        {
            if (lines != null)
            {
                this.FromLines = this.NormalizeLines(lines);
            }
        }

        protected void SetToLines(string[] lines)
        {
            if (lines != null)
            {
                this.ToLines = this.NormalizeLines(lines);
            }
        }

        protected void SetEndorsements(string[] endorsements)
        {
            if (endorsements != null)
            {
                this.Endorsements = this.NormalizeLines(endorsements);
            }
        }


        /// <summary>
        /// Applies to every service, unlike the other banners. The names are tested in the listed
        /// order, the first one present wins, and it is printed uppercased.
        /// </summary>
        protected string ServiceRequestedBanner
        {
            get
            {
                if (this.ExtraServices != null)
                {
                    var winServiceBanners = new[]
                     {
                        "Address Service Requested",
                        "Change Service Requested",
                        "Forwarding Service Requested",
                        "Return Service Requested"
                    };

                    foreach (var w in winServiceBanners)
                    {
                        if (this.ExtraServices.ContainsName(w))
                        {
                            return w.ToUpper();
                        }
                    }
                }

                return string.Empty;
            }
        }

        /// <summary>
        /// Express only. Any one of the four signature services gives the same single banner.
        /// </summary>
        protected string SignatureRequiredBanner
        {
            get
            {
                if (this.Service.IsExpressMail && this.ExtraServices != null)
                {
                    var winSignatureRequired = new[]
                 {
                        "Adult Signature Required",
                        "Adult Signature Restricted Delivery",
                        "Signature Confirmation",
                        "Signature Confirmation Restricted Delivery"
                    };

                    foreach (var w in winSignatureRequired)
                    {
                        if (this.ExtraServices.ContainsName(w))
                        {
                            return "SIGNATURE REQUIRED";
                        }
                    }
                }

                return string.Empty;
            }
        }

        /// <summary>
        /// Reached two ways: Express with the waiver service, or any service whose service map has
        /// STC 701, whatever its Express flag.
        /// </summary>
        protected string WaiverOfSignatureBanner
        {
            get
            {
                if (this.Service.IsExpressMail && this.ExtraServices != null && this.ExtraServices.ContainsName("Waiver of Signature"))
                {
                    return "WAIVER OF SIGNATURE";
                }

                if (this.ServiceTypeInfo != null)
                {
                    if ((this.ServiceTypeInfo.STC ?? "") == "701")
                    {
                        return "WAIVER OF SIGNATURE";
                    }
                }

                return string.Empty;
            }
        }

        protected string NoSundayHolidayDeliveryBanner
        {
            get
            {
                if (this.Service.IsExpressMail && this.ExtraServices != null && this.ExtraServices.ContainsName("No Weekend/Holiday Delivery"))
                {
                    return "NO SUNDAY/HOLIDAY DELIVERY";
                }

                return string.Empty;
            }
        }

        protected string ScheduledDeliveryBanner
        {
            get
            {
                if (this.Service.IsExpressMail && this.ExtraServices != null && this.ExtraServices.ContainsName("10:30 AM Delivery"))
                {
                    return "SCHEDULED DELIVERY 10:30 AM";
                }

                return string.Empty;
            }
        }

        /// <summary>
        /// The first non-empty banner, because NormalizeLines moved the empty ones to the end.
        /// </summary>
        protected string Endorsement1
        {
            get
            {
                return this.GetEndorsementLine(0);
            }
        }

        /// <summary>
        /// Left blank whenever hazmat surface text is printed, because that text sits on nearly the
        /// same spot of the label.
        /// </summary>
        protected string Endorsement2
        {
            get
            {
                if (!string.IsNullOrEmpty(this.HazmatUpperText))
                {
                    return string.Empty;
                }

                return this.GetEndorsementLine(1);
            }
        }

        /// <summary>
        /// Requires both hazmat contents and a ground service. Hazmat on other services still
        /// changes the icon and tracking banner, but not this line.
        /// </summary>
        protected string HazmatUpperText
        {
            get
            {
                if (this.IsHazmat && this.Service.IsGroundService)
                {
                    return "HAZMAT - SURFACE TRANSPORTATION ONLY";
                }

                return string.Empty;
            }
        }

        protected string LabelRef1Text
        {
            get { return labelRef1Text; }
            set { labelRef1Text = value; }
        }

        protected string LabelRef1Field
        {
            get { return labelRef1Field; }
            set { labelRef1Field = value; }
        }

        protected string LabelRef2Text
        {
            get { return labelRef2Text; }
            set { labelRef2Text = value; }
        }

        protected string LabelRef2Field
        {
            get { return labelRef2Field; }
            set { labelRef2Field = value; }
        }

        protected string LabelRef3Text
        {
            get { return labelRef3Text; }
            set { labelRef3Text = value; }
        }

        protected string LabelRef3Field
        {
            get { return this.labelRef3Field; }
            set { labelRef3Field = value; }
        }

        /// <summary>
        /// Keeps slot count while moving blanks last. For A, null, b, "", c the result is A, B, C,
        /// "", "". Null or empty input gives an empty array.
        /// </summary>
        protected IEnumerable<string> NormalizeLines(params string[] values)
        {
            if (values == null || values.Count() == 0)
            {
                return new string[0];
            }

            var preserveList = new List<string>(values);

            var realValues = preserveList.Where(x =>
            {
                return !string.IsNullOrEmpty(x);
            })
                .Select(x => { return x.ToUpper(); })
                .ToList();

            var count = preserveList.Count - realValues.Count;

            if (count > 0)
            {
                for (int i = 0; i < count; i++)
                {
                    realValues.Add(string.Empty);
                }
            }

            return realValues;
        }

        /// <summary>
        /// A null list or negative index gives an empty string. Entries go through CleanText, so
        /// null entries also come back empty.
        /// </summary>
        protected virtual string GetLine(IEnumerable<string> items, int index)
        {
            if (items != null && items.Count() > 0 && index >= 0 && items.Count() >= index)
            {
                return this.CleanText(items.ElementAt(index));
            }

            return string.Empty;
        }

        #endregion protected methods;

        /// <summary>
        /// Null and empty map to string.Empty, so no placeholder ever receives null from here.
        /// Other text passes through ShipmentHelpers.ff and then fO.
        /// </summary>
        protected string CleanText(string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return string.Empty;
            }

            return App.Shipping.Support.ShipmentHelpers.fO(App.Shipping.Support.ShipmentHelpers.ff(text), true);
        }

        /// <summary>
        /// True only when the extra services include Content - Hazmat. It drives the icon, the
        /// tracking banner, HazmatUpperText and, through it, Endorsement2.
        /// </summary>
        protected bool IsHazmat
        {
            get
            {
                return this.ExtraServices != null && this.ExtraServices.ContainsName("Content - Hazmat");
            }
        }

        /// <summary>
        /// Static, so it is parsed once for the type. It holds midnight, which makes the
        /// constructor's &gt;= comparison against a date part include the start day itself.
        /// </summary>
        private static DateTime GroundAdvantageStartDate = DateTime.Parse("2023-07-09");
    }
}
