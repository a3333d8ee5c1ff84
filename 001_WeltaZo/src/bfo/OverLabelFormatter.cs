/*
 * Builds the ZPL text of an over-label for one tracking number. It fills a fixed template with the
 * number, its two barcode sections and its split-out parts, then appends up to two reference lines
 * and the closing command. TrackingNumberParts does the splitting, with all-zero fallbacks for
 * numbers too short to hold a part. ReferenceField and Position describe the optional extra lines.
 */
using System;
using System.Text;
using WeltaZo.Integration.Exceptions;

namespace bfo
{
    internal static class OverLabelFormatter
    {
        /// <summary>
        /// The template opens with ^XA but has no closing ^XZ, which Format appends after the
        /// references. The literal spacing and line breaks are part of the emitted text.
        /// </summary>
        private const string OverLabelTemplate = "^XA\r\n                                                ^FWR\r\n                                                ^PR12,12\r\n                                                ^FO620,50^GB0,1100,2^FS\r\n\r\n                                                ^FO510,350^BY3^BC,90,N,N^FD>;>8{TrackingNumberSection1}>;>8{TrackingNumberSection2}^FS\r\n                                                ^FO455,388^AO,25^FD{TrackingNumber}^FS\r\n\r\n                                                ^FO449,50^GB0,1100,2^FS\r\n\r\n                                                ^FO373,285^AS^FDCONFIRMATION SERVICES ELECTRONIC NUMBER^FS\r\n\r\n                                                ^FO280,65^AU,30^FD{AI}^FS\r\n                                                ^FO265,60^GB0,55,2^FS\r\n                                                ^FO265,60^GB10,0,2^FS\r\n                                                ^FO265,115^GB10,0,2^FS\r\n                                                ^FO225,87^GB40,0,2^FS                                                \r\n                                                ^FO200,78^AD^FDAI^FS\r\n                                                \r\n\r\n                                                ^FO280,200^AU^FD{STC}^FS\r\n                                                ^FO265,190^GB0,95,2^FS\r\n                                                ^FO265,190^GB10,0,2^FS\r\n                                                ^FO265,285^GB10,0,2^FS\r\n                                                ^FO225,240^GB40,0,2^FS\r\n                                                ^FO200,220^AD^FDSTC^FS\r\n\r\n                                                ^FO280,380^AU^FD{MailerID}^FS\r\n                                                ^FO265,370^GB0,230,2^FS\r\n                                                ^FO265,370^GB10,0,2^FS\r\n                                                ^FO265,600^GB10,0,2^FS\r\n                                                ^FO225,475^GB40,0,2^FS\r\n                                                ^FO200,420^AD^FDMailer ID^FS\r\n\r\n                                                ^FO280,720^AU^FD{SequenceNumber}^FS\r\n                                                ^FO265,710^GB0,285,2^FS\r\n                                                ^FO265,710^GB10,0,2^FS\r\n                                                ^FO265,995^GB10,0,2^FS\r\n                                                ^FO225,845^GB40,0,2^FS\r\n                                                ^FO200,750^AD^FDSequence Number^FS\r\n\r\n                                                ^FO280,1110^AU^FD{CheckDigit}^FS\r\n                                                ^FO265,1100^GB0,50,2^FS\r\n                                                ^FO265,1100^GB10,0,2^FS\r\n                                                ^FO265,1150^GB10,0,2^FS\r\n                                                ^FO225,1125^GB40,0,2^FS\r\n                                                ^FO200,1055^AD^FDCheck Digit^FS\r\n                                                ";

        /// <summary>
        /// A null or empty tracking number throws CarrierModuleException before anything is built.
        /// The whole number fills the readable text field, while the barcode field takes Section1
        /// and Section2.
        /// </summary>
        public static string Format(string trackingNumber, ReferenceField ref1 = null, Position refPosition = Position.BottomLeft, ReferenceField ref2 = null)
        {
            if (string.IsNullOrEmpty(trackingNumber))
            {
                throw new CarrierModuleException("Unable to create overlabel. Tracking number not provided.");
            }

            StringBuilder zpl = new StringBuilder(OverLabelTemplate);
            TrackingNumberParts parts = new TrackingNumberParts(trackingNumber);

            zpl.Replace("{TrackingNumberSection1}", parts.Section1);
            zpl.Replace("{TrackingNumberSection2}", parts.Section2);
            zpl.Replace("{TrackingNumber}", trackingNumber);
            zpl.Replace("{AI}", parts.ApplicationIdentifier);
            zpl.Replace("{STC}", parts.ServiceTypeCode);
            zpl.Replace("{MailerID}", parts.MailerId);
            zpl.Replace("{SequenceNumber}", parts.SequenceNumber);
            zpl.Replace("{CheckDigit}", parts.CheckDigit);

            // References are appended after the template and before the closing ^XZ, so they stay
            // inside the same label format.
            AppendReferences(ref1, refPosition, ref2, zpl);

            zpl.Append("^FWN^XZ");
            return zpl.ToString();
        }

        /// <summary>
        /// A reference is written only when it is non-null and has both text and a value. TopLeft
        /// and BottomLeft choose different field origins. Text and value are joined with no
        /// separator, so a value follows 'Package Count:' directly.
        /// </summary>
        private static void AppendReferences(ReferenceField ref1, Position refPosition, ReferenceField ref2, StringBuilder zplCommands)
        {
            if (ref1 != null && !string.IsNullOrEmpty(ref1.Text) && !string.IsNullOrEmpty(ref1.Value))
            {
                string format = refPosition == Position.TopLeft ? "^FO770,50\r\n^AD,18,10^FD{0}{1}^FS" : "^FO50,50\r\n^AD,18,10^FD{0}{1}^FS";
                zplCommands.AppendFormat(format, ref1.Text, ref1.Value);
            }

            if (ref2 != null && !string.IsNullOrEmpty(ref2.Text) && !string.IsNullOrEmpty(ref2.Value))
            {
                string format = refPosition == Position.TopLeft ? "^FO745,50\r\n^AD,18,10^FD{0}{1}^FS" : "^FO25,50\r\n^AD,18,10^FD{0}{1}^FS";
                zplCommands.AppendFormat(format, ref2.Text, ref2.Value);
            }
        }

        internal class ReferenceField
        {
            public string Text { get; set; }
            public string Value { get; set; }
        }

        internal class TrackingNumberParts
        {
            private string trackingNumber;

            public TrackingNumberParts(string trackingNumber)
            {
                // A null number becomes empty, so the properties below work on an empty string
                // instead of throwing.
                this.trackingNumber = trackingNumber ?? string.Empty;
            }

            /// <summary>
            /// The first two characters, or '00' when the number is shorter than two.
            /// </summary>
            public string ApplicationIdentifier
            {
                get
                {
                    if (trackingNumber.Length < 2)
                    {
                        return new string('0', 2);
                    }
                    return trackingNumber.Substring(0, 2);
                }
            }

            /// <summary>
            /// Characters 2 to 4, or '000' when the number has fewer than five characters.
            /// </summary>
            public string ServiceTypeCode
            {
                get
                {
                    if (trackingNumber.Length < 5)
                    {
                        return new string('0', 3);
                    }
                    return trackingNumber.Substring(2, 3);
                }
            }

            /// <summary>
            /// Numbers shorter than 14 characters give nine zeros. Otherwise a '6' at index 5
            /// selects a six-character ID starting there, and any other character a nine-character
            /// ID. The chosen length sets where the sequence number begins.
            /// </summary>
            public string MailerId
            {
                get
                {
                    if (trackingNumber.Length < 14)
                    {
                        return new string('0', 9);
                    }
                    if (trackingNumber[5] == '6')
                    {
                        return trackingNumber.Substring(5, 6);
                    }
                    return trackingNumber.Substring(5, 9);
                }
            }

            /// <summary>
            /// Runs from the end of the prefix (2 + 3 + 6 = 11 or 2 + 3 + 9 = 14 characters) up to,
            /// but not including, the last character. For a 22-character number with a
            /// nine-character ID, that is characters 14 to 20, seven in all. A number no longer
            /// than the prefix gives '0'.
            /// </summary>
            public string SequenceNumber
            {
                get
                {
                    int prefixLength = ApplicationIdentifier.Length + ServiceTypeCode.Length + MailerId.Length;
                    if (trackingNumber.Length <= prefixLength)
                    {
                        return "0";
                    }
                    return trackingNumber.Substring(prefixLength, trackingNumber.Length - prefixLength - 1);
                }
            }

            /// <summary>
            /// The final character once the number is longer than the prefix. For the 26-zero
            /// number that ManifestClosingProvider uses, the parts come out as AI '00', STC '000',
            /// a nine-zero mailer ID, an eleven-zero sequence and check digit '0'.
            /// </summary>
            public string CheckDigit
            {
                get
                {
                    int prefixLength = ApplicationIdentifier.Length + ServiceTypeCode.Length + MailerId.Length;
                    if (trackingNumber.Length <= prefixLength)
                    {
                        return "0";
                    }
                    return trackingNumber.Substring(trackingNumber.Length - 1);
                }
            }

            /// <summary>
            /// Splits at eight characters exactly as ManifestLabelBase does; the two sections fill
            /// the barcode field in the template.
            /// </summary>
            public string Section1
            {
                get
                {
                    if (trackingNumber.Length <= 8)
                    {
                        return trackingNumber;
                    }
                    return trackingNumber.Substring(0, 8);
                }
            }

            public string Section2
            {
                get
                {
                    if (trackingNumber.Length <= 8)
                    {
                        return string.Empty;
                    }
                    return trackingNumber.Substring(8);
                }
            }
        }

        /// <summary>
        /// Selects which pair of field origins AppendReferences uses for the reference lines.
        /// </summary>
        public enum Position
        {
            TopLeft = 0,
            BottomLeft = 1
        }
    }
}
