/*
 * Builds the printer command text for one shipping label in three printer languages. Callers set
 * the address, weight, package, permit, barcode and service values, then call Zpl, Epl or Datamax.
 * Each of those reads the same derived properties (service name and symbol, indicia lines, weight
 * and barcode display text, reference lines) and places them at fixed positions. Most string
 * getters pass stored values through Normalize, so text reaches the label trimmed and uppercased
 * while the setters keep the raw value. The MailService object and the barcode length together
 * decide which service text, indicia and barcode block are printed.
 */
namespace byk
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;

    /// <summary>
    /// One instance describes one package. Setters store values as given without validation, so a
    /// bad value only shows up when a render method or derived getter reads it.
    /// </summary>
    internal class UspsLabel
    {
        #region private
        /// <summary>
        /// Service descriptor behind the service symbol, service name, weight unit, indicia and
        /// barcode choices. USPSServiceSymbol and USPSService guard against null, but
        /// WeightDisplay, Stamp, the IndiciaLine getters and all three render methods dereference
        /// it directly, so it must be set before any of them is read.
        /// </summary>
        private PosServiceProperties mMailService;
        /// <summary>
        /// The address fields hold raw caller text; their public getters return it trimmed and
        /// uppercased, with null turned into an empty string.
        /// </summary>
        private string mShipFromName;
        private string mShipFromAddress1;
        private string mShipFromAddress2;
        private string mShipFromCity;
        private string mShipFromState;
        private string mShipFromZip;
        private string mShipFromPostalCode;
        private string mShipToName;
        private string mShipToContact;
        private string mShipToAddress1;
        private string mShipToAddress2;
        private string mShipToAddress3;
        private string mShipToCity;
        private string mShipToState;
        private string mShipToZip;
        private string mShipToCountry;
        private string mShipToPostalCode;
        private string mShipToReference;
        private decimal mWeight;
        private decimal mCalculatedWeight;
        private int mPackageIndex;
        private int mTotalPackageIndex;
        private DateTime mShipDate;
        /// <summary>
        /// The stored barcode's length after trimming decides the label layout: exactly 34
        /// characters makes IsUSPS true and selects the split tracking barcode; any other non-empty
        /// value gets the delivery confirmation block.
        /// </summary>
        private string mBarcode;
        private bool mIsDeliveryConfirmation;
        private bool mIsCustomsDocumentsRequired;
        private string mPermitNumber;
        private string mPermitName;
        private string mPermitCity;
        private string mPermitState;
        private int mPackageId;
        private bool mIsPostageDue;
        private bool mIsPermitImprint;
        private bool mIsFeesPaid;
        private string mEndorsement;
        /// <summary>
        /// A null label means the getter falls back to a default "REF n:" caption; an empty string
        /// is kept and prints no caption.
        /// </summary>
        private string mRef1Label;
        private string mRef1;
        private string mRef2Label;
        private string mRef2;
        private string mRef3Label;
        private string mRef3;
        private decimal mPostageAmount;
        #endregion

        #region public

        public PosServiceProperties MailService
        {
            get { return mMailService; }
            set { mMailService = value; }
        }

        public string ShipFromName
        {
            get { return Normalize(mShipFromName); }
            set { mShipFromName = value; }
        }

        public string ShipFromAddress1
        {
            get { return Normalize(mShipFromAddress1); }
            set { mShipFromAddress1 = value; }
        }

        public string ShipFromAddress2
        {
            get { return Normalize(mShipFromAddress2); }
            set { mShipFromAddress2 = value; }
        }

        public string ShipFromCity
        {
            get { return Normalize(mShipFromCity); }
            set { mShipFromCity = value; }
        }

        public string ShipFromState
        {
            get { return Normalize(mShipFromState); }
            set { mShipFromState = value; }
        }

        public string ShipFromZip
        {
            get { return Normalize(mShipFromZip); }
            set { mShipFromZip = value; }
        }

        public string ShipFromPostalCode
        {
            get { return Normalize(mShipFromPostalCode); }
            set { mShipFromPostalCode = value; }
        }

        /// <summary>
        /// Composes from the normalized parts, so "austin", "tx", "78701" gives "AUSTIN, TX 78701".
        /// With all three parts empty the result is still ", " plus a space, which is non-empty and
        /// therefore keeps its own line in AddressLines.
        /// </summary>
        public string ShipFromCityStateZip
        {
            get { return $"{ShipFromCity}, {ShipFromState} {ShipFromZip}"; }
        }

        public string ShipToName
        {
            get { return Normalize(mShipToName); }
            set { mShipToName = value; }
        }

        public string ShipToContact
        {
            get { return Normalize(mShipToContact); }
            set { mShipToContact = value; }
        }

        public string ShipToAddress1
        {
            get { return Normalize(mShipToAddress1); }
            set { mShipToAddress1 = value; }
        }

        public string ShipToAddress2
        {
            get { return Normalize(mShipToAddress2); }
            set { mShipToAddress2 = value; }
        }

        public string ShipToAddress3
        {
            get { return Normalize(mShipToAddress3); }
            set { mShipToAddress3 = value; }
        }

        public string ShipToCity
        {
            get { return Normalize(mShipToCity); }
            set { mShipToCity = value; }
        }

        public string ShipToState
        {
            get { return Normalize(mShipToState); }
            set { mShipToState = value; }
        }

        public string ShipToZip
        {
            get { return Normalize(mShipToZip); }
            set { mShipToZip = value; }
        }

        public string ShipToCountry
        {
            get { return Normalize(mShipToCountry); }
            set { mShipToCountry = value; }
        }

        public string ShipToPostalCode
        {
            get { return Normalize(mShipToPostalCode); }
            set { mShipToPostalCode = value; }
        }

        public string ShipToReference
        {
            get { return Normalize(mShipToReference); }
            set { mShipToReference = value; }
        }

        /// <summary>
        /// Same composition as the ship-from version; this value fills the city line passed to
        /// AddressLines by every render method.
        /// </summary>
        public string ShipToCityStateZip
        {
            get { return $"{ShipToCity}, {ShipToState} {ShipToZip}"; }
        }

        public decimal Weight
        {
            get { return mWeight; }
            set { mWeight = value; }
        }

        /// <summary>
        /// Stored only; none of the display or render code in this class reads it, since
        /// WeightDisplay uses Weight.
        /// </summary>
        public decimal CalculatedWeight
        {
            get { return mCalculatedWeight; }
            set { mCalculatedWeight = value; }
        }

        public int PackageIndex
        {
            get { return mPackageIndex; }
            set { mPackageIndex = value; }
        }

        public int TotalPackageIndex
        {
            get { return mTotalPackageIndex; }
            set { mTotalPackageIndex = value; }
        }

        public DateTime ShipDate
        {
            get { return mShipDate; }
            set { mShipDate = value; }
        }

        public string Barcode
        {
            get { return Normalize(mBarcode); }
            set { mBarcode = value; }
        }

        public bool IsDeliveryConfirmation
        {
            get { return mIsDeliveryConfirmation; }
            set { mIsDeliveryConfirmation = value; }
        }

        public bool IsCustomsDocumentsRequired
        {
            get { return mIsCustomsDocumentsRequired; }
            set { mIsCustomsDocumentsRequired = value; }
        }

        /// <summary>
        /// The permit and endorsement values are returned exactly as set, without Normalize, so
        /// case and surrounding spaces reach the label unchanged.
        /// </summary>
        public string PermitNumber
        {
            get { return mPermitNumber; }
            set { mPermitNumber = value; }
        }

        public string PermitName
        {
            get { return mPermitName; }
            set { mPermitName = value; }
        }

        public string PermitCity
        {
            get { return mPermitCity; }
            set { mPermitCity = value; }
        }

        public string PermitState
        {
            get { return mPermitState; }
            set { mPermitState = value; }
        }

        public int PackageId
        {
            get { return mPackageId; }
            set { mPackageId = value; }
        }

        public bool IsPostageDue
        {
            get { return mIsPostageDue; }
            set { mIsPostageDue = value; }
        }

        public bool IsPermitImprint
        {
            get { return mIsPermitImprint; }
            set { mIsPermitImprint = value; }
        }

        public bool IsFeesPaid
        {
            get { return mIsFeesPaid; }
            set { mIsFeesPaid = value; }
        }

        public string Endorsement
        {
            get { return mEndorsement; }
            set { mEndorsement = value; }
        }

        public string Ref1lbl
        {
            // The null-coalescing runs before Normalize, so only null falls back to "REF 1:"; a
            // label set to spaces normalizes to an empty caption instead.
            get { return Normalize(mRef1Label ?? "REF 1:"); }
            set { mRef1Label = value; }
        }

        public string Ref2lbl
        {
            get { return Normalize(mRef2Label ?? "REF 2:"); }
            set { mRef2Label = value; }
        }

        public string Ref3lbl
        {
            get { return Normalize(mRef3Label ?? "REF 3:"); }
            set { mRef3Label = value; }
        }

        public string Ref1
        {
            // When no explicit Ref1 is set, the first reference line shows the normalized
            // ShipToReference.
            get { return Normalize(mRef1 ?? ShipToReference); }
            set { mRef1 = value; }
        }

        public string Ref2
        {
            get { return Normalize(mRef2 ?? string.Empty); }
            set { mRef2 = value; }
        }

        public string Ref3
        {
            get { return Normalize(mRef3 ?? string.Empty); }
            set { mRef3 = value; }
        }

        public bool IsUnitedStates
        {
            // Reads the raw field rather than the normalized getter. Null or empty counts as the
            // United States, and the comparison ignores case but not surrounding spaces, so "
            // United States " is false.
            get
            {
                if (string.IsNullOrEmpty(mShipToCountry))
                    return true;
                return mShipToCountry.Equals("United States", StringComparison.InvariantCultureIgnoreCase);
            }
        }

        public string BarcodeDisplay
        {
            get
            {
                // Returns the empty string unchanged, so the render methods print a blank line
                // rather than failing.
                if (string.IsNullOrEmpty(Barcode))
                    return Barcode;

                var seperator = " ";
                // For a 34-character tracking number the first 8 characters are dropped and the
                // remaining 26 are grouped in fours. Spaces go in at 4, 9, 14, 19, 24 and 29,
                // which gives "AAAA BBBB CCCC DDDD EEEE FFFF GG". Each index accounts for the
                // spaces already inserted before it.
                if (IsUSPS)
                {
                    var buffer = new StringBuilder(Barcode.Substring(8));
                    InsertAtIndex(buffer, 4, seperator);
                    InsertAtIndex(buffer, 9, seperator);
                    InsertAtIndex(buffer, 14, seperator);
                    InsertAtIndex(buffer, 19, seperator);
                    InsertAtIndex(buffer, 24, seperator);
                    InsertAtIndex(buffer, 29, seperator);
                    return buffer.ToString();
                }
                else
                {
                    // Other barcodes keep every character and are grouped 3, 5, then fours. A
                    // 22-character value gets spaces at 3, 9, 14, 19 and 24, giving "123 45678
                    // 9012 3456 7890 12". The insert at 29 is skipped because the buffer is only
                    // 27 long by then, and InsertAtIndex ignores positions past the end.
                    var buffer = new StringBuilder(Barcode);
                    InsertAtIndex(buffer, 3, seperator);
                    InsertAtIndex(buffer, 9, seperator);
                    InsertAtIndex(buffer, 14, seperator);
                    InsertAtIndex(buffer, 19, seperator);
                    InsertAtIndex(buffer, 24, seperator);
                    InsertAtIndex(buffer, 29, seperator);
                    InsertAtIndex(buffer, 34, seperator);
                    return buffer.ToString();
                }
            }
        }

        public string WeightDisplay
        {
            get
            {
                // First-Class weight is shown in ounces with at most one decimal, so 0.8 lb gives
                // "12.8 OZ" and 1.25 lb gives "20 OZ". Other services print the decimal as stored
                // with its scale, so 2.50 gives "2.50 LBS". This getter does not check MailService
                // for null.
                if (MailService.IsFirstClass)
                    return string.Format("{0:0.#} OZ", OuncesFromPounds(Weight));
                return string.Format("{0} LBS", Weight);
            }
        }

        public string USPSServiceSymbol
        {
            get
            {
                // The checks run in order and the first match wins. International services get no
                // symbol even when they are also First-Class or Priority.
                if (MailService == null)
                    return string.Empty;

                if (MailService.IsInternational)
                    return string.Empty;

                if (MailService.IsFirstClass)
                    return "F";

                if (MailService.IsPriorityMail)
                    return "P";

                if (MailService.IsExpressMail)
                    return "E";

                // This fallback is not printed as text; each render method compares the symbol
                // with "Black Square" ignoring case and draws a filled box instead.
                return "BLACK SQUARE";
            }
        }

        public string USPSService
        {
            get
            {
                // The checks run in order and the first match returns. A service flagged as
                // First-Class never reaches the Priority or Express branches, and an empty string
                // comes back when no flag matches.
                if (MailService == null)
                    return string.Empty;

                // First-Class
                if (MailService.IsFirstClass)
                {
                    if (MailService.IsInternational)
                        return "USPS FIRST-CLASS MAIL INTERNATIONAL";

                    // Only the exact abbreviation POS1, ignoring case, gets the package wording;
                    // other domestic First-Class services print the plain name.
                    if (MailService.Abbreviation.Equals("POS1", StringComparison.InvariantCultureIgnoreCase))
                        return "USPS FIRST-CLASS PKG";

                    return "USPS FIRST-CLASS";
                }

                // Priority
                if (MailService.IsPriorityMail)
                {
                    if (MailService.IsInternational)
                        return "USPS PRIORITY MAIL INTERNATIONAL";

                    return "USPS PRIORITY MAIL";
                }

                if (MailService.IsExpressMail)
                {
                    if (MailService.IsInternational)
                        return "PRIORITY MAIL EXPRESS INTL";

                    return "PRIORITY MAIL EXPRESS";
                }

                if (MailService.IsMBagService)
                    return "USPS FIRST-CLASS MAIL M-BAGS INTL";

                if (MailService.IsBoundPrintedMatter)
                    return "USPS PARCEL POST";

                if (MailService.IsStandardPost)
                    return "USPS STANDARD POST";

                if (MailService.IsParcelSelect)
                    return "USPS PARCEL SELECT";

                if (MailService.IsServiceTypeBB)
                    return "USPS BOUND PRINTED MATTER";

                if (MailService.IsServiceTypeBS)
                    return "USPS MEDIA MAIL";

                if (MailService.IsServiceTypeBL)
                    return "USPS LIBRARY MAIL";

                return string.Empty;
            }
        }

        public string USPSServiceExplanation
        {
            get
            {
                if (MailService.IsBoundPrintedMatter)
                    return "NON-MACHINABLE";

                return string.Empty;
            }
        }

        public string Stamp
        {
            get
            {
                // The "fees paid" wording needs delivery confirmation, a permit imprint and fees
                // paid all true, and a service that is not Priority Mail. Every other combination
                // gets the plain stamp text.
                if (IsDeliveryConfirmation && IsPermitImprint && IsFeesPaid && !MailService.IsPriorityMail)
                    return "US POSTAGE AND FEES PAID";

                return "US POSTAGE PAID";
            }
        }

        public decimal PostageAmount
        {
            get { return mPostageAmount; }
            set { mPostageAmount = value; }
        }

        public string PostageAmountDisplay
        {
            // Formats with the current culture's currency pattern, so the symbol and separators
            // follow the machine the label is built on.
            get { return $"{PostageAmount:C}"; }
        }

        public string IndiciaLine1
        {
            get
            {
                // The three indicia lines share one decision. A permit imprint on a non-Express
                // service gives the stamp, the permit city and the permit number. If that does not
                // apply and postage is not due, only the middle line carries "AFFIX POSTAGE HERE".
                // If postage is due, the lines read the affix text, the amount-due banner and the
                // centered amount.
                if (IsPermitImprint && !MailService.IsExpressMail)
                    return Stamp;

                if (!IsPostageDue)
                    return string.Empty;

                return "AFFIX POSTAGE HERE";
            }
        }

        public string IndiciaLine2
        {
            get
            {
                if (IsPermitImprint && !MailService.IsExpressMail)
                    return PermitCity;

                if (!IsPostageDue)
                    return "AFFIX POSTAGE HERE";

                return "*** AMOUNT DUE ***";
            }
        }

        public string IndiciaLine3
        {
            get
            {
                if (IsPermitImprint && !MailService.IsExpressMail)
                    return $"PERMIT NO. {PermitNumber}";

                if (!IsPostageDue)
                    return string.Empty;

                // Centers the formatted amount in 18 columns. "$12.50" has 6 characters, so it
                // gets 6 spaces on each side.
                return Center(PostageAmountDisplay, 18, ' ');
            }
        }

        public string BarcodeTitle
        {
            get
            {
                // The title depends only on IsUSPS: a 34-character barcode gets the tracking
                // caption, and any other barcode, including none, gets the delivery confirmation
                // caption.
                if (!IsUSPS)
                    return "e/ USPS DELIVERY CONFIRMATION";

                return "USPS TRACKING #";
            }
        }

        public bool IsUSPS
        {
            get
            {
                // The length test uses the normalized barcode, so surrounding spaces do not count
                // toward the 34.
                return !string.IsNullOrEmpty(Barcode) && Barcode.Length == 34;
            }
        }

        public string Zpl()
        {
            // AddressLines always returns exactly seven entries, which is why the fixed
            // ElementAt(0) to ElementAt(6) lookups below cannot run out. Domestic services
            // suppress the country line.
            var addy = AddressLines(ShipToContact, ShipToName, ShipToAddress1, ShipToAddress2, ShipToAddress3, ShipToCityStateZip, ShipToCountry, !MailService.IsInternational);

            var zpl = new StringBuilder();
            // ^XA opens the ZPL label format and ^XZ closes it in the last append. Each ^FO ...
            // ^FS pair below places one field at an x,y dot position.
            zpl.Append("^XA^LH000,000^PRD");

            // The fallback symbol draws a 90-dot-thick ^GB box that fills the symbol area. Any
            // real symbol gets a 3-dot outline with the letter printed inside it.
            if (USPSServiceSymbol.Equals("Black Square", StringComparison.InvariantCultureIgnoreCase))
            {
                zpl.Append("^FO005,0020^GB220,173,90^FS");
            }
            else
            {
                zpl.Append("^FO005,0020^GB220,173,3^FS");
                zpl.AppendFormat("^FO010,0040^A0N,180,200^FD{0}{1}{2}^FS", " ", USPSServiceSymbol, " ");
            }

            zpl.Append("^FO450,0020^GB340,150,3^FS");
            zpl.AppendFormat("^FO480,0040^ADN,36,10^FD{0}^FS", IndiciaLine1);
            zpl.AppendFormat("^FO480,0080^ADN,36,10^FD{0}^FS", IndiciaLine2);
            zpl.AppendFormat("^FO480,0120^ADN,36,10^FD{0}^FS", IndiciaLine3);
            zpl.Append("^FO005,0190^GB785,0,3^FS");
            zpl.AppendFormat("^FO100,0205^A0N,60,38^FD{0}^FS", USPSService);

            if (USPSServiceSymbol == "P")
            {
                // Priority labels add one character after the service name, written as a hex
                // escape that ^FH makes the printer decode.
                zpl.Append("^FO440,205^A0N,80,64^CI13^FH^FD_a9^FS");
            }

            if (USPSServiceSymbol == "E")
            {
                // The Express mark is placed further right for international service because that
                // service name is longer.
                if (!MailService.IsInternational)
                    zpl.Append("^FO500,205^ADN,24,10^FDTM^FS");
                else
                    zpl.Append("^FO580,205^ADN,24,10^FDTM^FS");
            }

            zpl.Append("^FO005,0260^GB785,0,3^FS");
            zpl.AppendFormat("^FO020,0280^ADN,18,10^FD{0}^FS", ShipFromName);
            zpl.AppendFormat("^FO020,0300^ADN,18,10^FD{0}^FS", ShipFromAddress2);
            zpl.AppendFormat("^FO020,0320^ADN,18,10^FD{0}^FS", ShipFromCityStateZip);
            zpl.AppendFormat("^FO020,0360^ADN,36,10^FD{0}^FS", Endorsement);

            zpl.AppendFormat("^FO520,0280^ADN,18,10^FDPKD ID {0}^FS", PackageId);
            zpl.AppendFormat("^FO520,0300^ADN,18,10^FD{0}^FS", WeightDisplay);
            zpl.AppendFormat("^FO520,0320^ADN,18,10^FD{0} OF {1}^FS", PackageIndex, TotalPackageIndex);
            zpl.AppendFormat("^FO520,0340^ADN,18,10^FD{0}^FS", USPSServiceExplanation);

            zpl.Append("^FO060,0410^A0N,45,38^FDSHIP^FS");
            zpl.Append("^FO060,0450^A0N,45,38^FDTO:^FS");
            zpl.AppendFormat("^FO170,0416^ADN,36,10^FD{0}^FS", addy.ElementAt(0));
            zpl.AppendFormat("^FO170,0451^ADN,36,10^FD{0}^FS", addy.ElementAt(1));
            zpl.AppendFormat("^FO170,0486^ADN,36,10^FD{0}^FS", addy.ElementAt(2));
            zpl.AppendFormat("^FO170,0521^ADN,36,10^FD{0}^FS", addy.ElementAt(3));
            zpl.AppendFormat("^FO170,0556^ADN,36,10^FD{0}^FS", addy.ElementAt(4));
            zpl.AppendFormat("^FO170,0591^ADN,36,10^FD{0}^FS", addy.ElementAt(5));
            // Slot 6 is the last non-empty address line, the city/state/zip line for domestic mail
            // or the country otherwise. It is printed in a larger font than the lines above it.
            zpl.AppendFormat("^FO168,0628^A0N,60,38^FD{0}^FS", addy.ElementAt(6));

            // && binds tighter than ||, so this reads as First-Class without delivery
            // confirmation, or domestic First-Class without a permit imprint. In either case only
            // a ^BZ postal barcode of the ZIP is printed, and the tracking barcode blocks below
            // are skipped.
            if (MailService.IsFirstClass && IsDeliveryConfirmation == false || (MailService.IsFirstClass && IsPermitImprint == false && !MailService.IsInternational))
            {
                zpl.AppendFormat("^FO150,0795^BY4,2.0^BZN,30^FD{0}^FS", ShipToZip);
            }
            else if (IsDeliveryConfirmation && !IsUSPS)
            {
                zpl.Append(@"^FO005,0690^GB785,0,10^FS");
                zpl.AppendFormat("^FO165,0725^A0N,60,33^FD{0}^FS", BarcodeTitle);
                // Prints a ^BC Code 128 barcode; the >; and >8 codes before the data are ZPL Code
                // 128 invocation codes.
                zpl.AppendFormat(@"^FO150,0795^BY3,2.0^BCN,205,N,N,N^FD>;>8{0}^FS", Barcode);
                zpl.AppendFormat("^FO190,1025^AFN,18,10^FD{0}^FS", BarcodeDisplay);
                zpl.Append(@"^FO005,1070^GB785,0,10^FS");
                // Barcode must have at least 13 characters here, since Substring(4, 9) throws
                // otherwise.
                zpl.AppendFormat("^FO115,1095^AFN,26,13^FDElectronic Rate Approved # {0}^FS", Barcode.Substring(4, 9));
            }
            else if (IsDeliveryConfirmation)
            {
                zpl.Append("^FO030,0745^GB760,0,15^FS");
                zpl.AppendFormat("^FO260,0770^A0N,36,38^FD{0}^FS", BarcodeTitle);
                // The 34-character barcode is encoded as two segments: the first 8 characters,
                // then the remaining 26, each led by the same invocation codes. The human-readable
                // line under it (BarcodeDisplay) shows only the 26-character part.
                zpl.AppendFormat("^FO040,0825^BY3,2.0^BCN,146,N,N,N^FD>;>8{0}>;>8{1}^FS", Barcode.Substring(0, 8), Barcode.Substring(8));
                zpl.AppendFormat("^FO185,0997^A0N,32,32,12,18^FD{0}^FS", BarcodeDisplay);
                zpl.Append("^FO030,1030^GB760,0,15^FS");
            }

            // The reference lines always print, even when both caption and value are empty.
            zpl.AppendFormat("^FO040,1140^ADN,18,10^FD{0} {1}^FS", Ref1lbl, Ref1);
            zpl.AppendFormat("^FO040,1160^ADN,18,10^FD{0} {1}^FS", Ref2lbl, Ref2);
            zpl.AppendFormat("^FO040,1180^ADN,18,10^FD{0} {1}^FS", Ref3lbl, Ref3);
            zpl.Append("^FO600,1200^ABN,11,07^FDDSE V4.0 Z200dpi 11/12^FS^XZ");

            return zpl.ToString();
        }

        public string Epl()
        {
            // Same seven-slot address list as Zpl, so the EPL layout can index it directly.
            var addy = AddressLines(ShipToContact, ShipToName, ShipToAddress1, ShipToAddress2, ShipToAddress3, ShipToCityStateZip, ShipToCountry, !MailService.IsInternational);

            var epl = new StringBuilder();
            // EPL commands are newline-terminated; the header clears the image buffer and sets
            // length, density and speed before any field is drawn.
            epl.Append("M132,5,5\n");
            epl.Append("N\n");        // Clear buffer
            epl.Append("Q1230,24\n"); // Label length
            epl.Append("D10\n");      // Print density
            epl.Append("S6\n");       // Label Speed
            epl.Append("ZB\n");

            if (USPSServiceSymbol.Equals("Black Square", StringComparison.InvariantCultureIgnoreCase))
            {
                // The third X parameter is the box line thickness: 90 fills the symbol box for the
                // fallback symbol, while 4 draws an outline around the letter. The text command
                // that follows prints an empty string.
                epl.Append("X005,003,90,230,175\n");
                epl.Append("A070,023,0,5,3,3,N,\"\"\n");
            }
            else
            {
                epl.Append("X005,003,4,230,175\n");
                epl.AppendFormat("A070,018,0,5,3,3,N,\"{0}\"\n", USPSServiceSymbol);
            }


            epl.Append("X452,003,2,787,143\n");
            epl.AppendFormat("A480,020,0,2,1,2,N,\"{0}\"\n", IndiciaLine1);
            epl.AppendFormat("A480,060,0,2,1,2,N,\"{0}\"\n", IndiciaLine2);
            epl.AppendFormat("A480,100,0,2,1,2,N,\"{0}\"\n", IndiciaLine3);
            epl.Append("LE231,172,554,4\n");

            if (USPSServiceSymbol == "P")
            {
                // Priority appends the ® character directly to the service name; the ZPL output
                // places the same mark as a separate hex-escaped field.
                epl.AppendFormat("A023,190,0,2,2,3,N,\"{0}{1}\"\n", USPSService, "®");
            }
            else
            {
                epl.AppendFormat("A023,190,0,2,2,3,N,\"{0}\"\n", USPSService);
            }

            epl.Append("LE005,247,780,4\n");
            epl.AppendFormat("A005,260,0,2,1,1,N,\"{0}\"\n", ShipFromName);
            epl.AppendFormat("A005,280,0,2,1,1,N,\"{0}\"\n", ShipFromAddress2);
            epl.AppendFormat("A005,300,0,2,1,1,N,\"{0}\"\n", ShipFromCityStateZip);
            epl.AppendFormat("A515,260,0,2,1,1,N,\"{0} {1}\"\n", "PKD ID", PackageId);
            epl.AppendFormat("A515,280,0,2,1,1,N,\"{0}\"\n", WeightDisplay);
            epl.AppendFormat("A515,300,0,2,1,1,N,\"{0} of {1}\"\n", PackageIndex, TotalPackageIndex);
            epl.AppendFormat("A515,320,0,2,1,1,N,\"{0}\"\n", USPSServiceExplanation);
            epl.AppendFormat("A005,355,0,2,1,2,N,\"{0}\"\n", Endorsement);
            epl.Append("A040,400,0,3,1,2,N,\"SHIP\"\n");
            epl.Append("A040,435,0,3,1,2,N,\"TO:\"\n");
            epl.AppendFormat("A110,400,0,2,1,2,N,\"{0}\"\n", addy.ElementAt(0));
            epl.AppendFormat("A110,435,0,2,1,2,N,\"{0}\"\n", addy.ElementAt(1));
            epl.AppendFormat("A110,470,0,2,1,2,N,\"{0}\"\n", addy.ElementAt(2));
            epl.AppendFormat("A110,505,0,2,1,2,N,\"{0}\"\n", addy.ElementAt(3));
            epl.AppendFormat("A110,540,0,2,1,2,N,\"{0}\"\n", addy.ElementAt(4));
            epl.AppendFormat("A110,575,0,2,1,2,N,\"{0}\"\n", addy.ElementAt(5));
            epl.AppendFormat("A110,615,0,2,1,3,N,\"{0}\"\n", addy.ElementAt(6));

            // Same branch order and conditions as Zpl. A First-Class label without tracking gets
            // only the ZIP barcode, a non-34-character barcode gets the delivery confirmation
            // block, and a 34-character one gets the split tracking barcode.
            if ((MailService.IsFirstClass && IsDeliveryConfirmation == false) || (MailService.IsFirstClass && IsPermitImprint == false && !MailService.IsInternational))
            {
                epl.AppendFormat("B100,775,0,P,,7,210,N,\"{0}\"\n", ShipToZip);
            }
            else if (IsDeliveryConfirmation && !IsUSPS)
            {
                epl.Append("LE0005,675,780,10\n");
                epl.Append("A120,710,0,4,1,2,N,\"e/ USPS DELIVERY CONFIRMATION\"\n");
                epl.AppendFormat("B100,775,0,1C,3,7,210,N,\"{0}\"\n", Barcode);
                epl.AppendFormat("A170,1010,0,2,1,2,N,,\"{0}\"\n", BarcodeDisplay);
                epl.Append("LE005,1060,780,10\n");
                // Like the ZPL branch, this needs a barcode of at least 13 characters for
                // Substring(4, 9).
                epl.AppendFormat("A170,1080,0,2,1,2,N,\"Electonic Rate Approved # {0}\"\n", Barcode.Substring(4, 9));
            }
            else if (IsDeliveryConfirmation)
            {
                epl.Append("LE020,763,780,10\n");
                epl.AppendFormat("A250,810,0,4,1,2,N,\"{0}\"\n", BarcodeTitle);
                // The 34-character barcode is sent as two quoted parts, the first 8 characters and
                // the rest, matching the split used in Zpl.
                epl.AppendFormat("B35,870,0,1C,3,7,155,N,F1\"{0}\"F1\"{1}\"\n", Barcode.Substring(0, 8), Barcode.Substring(8));
                epl.AppendFormat("A170,1060,0,2,1,2,N,\"{0}\"\n", BarcodeDisplay);
                epl.Append("LE020,1110,780,10\n");
            }

            epl.AppendFormat("A0005,1145,0,2,1,1,N,\"{0} {1}\"\n", Ref1lbl, Ref1);
            epl.AppendFormat("A0005,1165,0,2,1,1,N,\"{0} {1}\"\n", Ref2lbl, Ref2);
            epl.AppendFormat("A0005,1185,0,2,1,1,N,\"{0} {1}\"\n", Ref3lbl, Ref3);
            epl.Append("A0550,1190,0,1,1,1,N,\"PELRETO V5.0 E200DPI 11/12\"\n");
            // P1 prints one copy of the buffered label; nothing is printed without it.
            epl.Append("P1\n");

            return epl.ToString();
        }

        public string Datamax()
        {
            // Same seven-slot address list as the other renderers.
            var addy = AddressLines(ShipToContact, ShipToName, ShipToAddress1, ShipToAddress2, ShipToAddress3, ShipToCityStateZip, ShipToCountry, !MailService.IsInternational);

            var datamax = new StringBuilder();
            // The label opens with the STX control character, and every record below ends with a
            // carriage return rather than a newline. The long digit prefixes on each record carry
            // its placement and font parameters, followed by the field text.
            datamax.Append("\u0002L\r");
            datamax.Append("W\r");
            datamax.Append("D11\r");
            datamax.Append("H20\r");

            // Mirrors the other renderers: the fallback symbol prints no letter and uses a
            // different box record, while a real symbol is appended to the text record.
            if (USPSServiceSymbol.Equals("Black Square", StringComparison.InvariantCultureIgnoreCase))
            {
                datamax.Append("144300005150050\r");
                datamax.Append("1X1100005000010B110085045045\r");
            }
            else
            {
                datamax.Append($"144300005150050{USPSServiceSymbol}\r");
                datamax.Append("1X1100005000010B110085002002\r");
            }

            datamax.Append("3X1100005100230B170075002002\r");

            datamax.Append($"121200005610240{IndiciaLine1}\r");

            datamax.Append($"121200005380240{IndiciaLine2}\r");

            datamax.Append($"121200005150240PERMIT NO. {IndiciaLine3}\r");

            datamax.Append("1X1100005000120L280002\r");

            datamax.Append($"122200004770070{USPSService}\r");

            if (USPSServiceSymbol == "P")
            {
                datamax.Append("121100004810280R\r");
                datamax.Append("1X2200004860282C00100010010\r");
            }

            datamax.Append("1X1100004700010L390002\r");

            datamax.Append($"121100004550010{ShipFromName}\r");

            datamax.Append($"121100004430010{ShipFromAddress2}\r");

            datamax.Append($"121100004310010{ShipFromCityStateZip}\r");

            datamax.Append($"121100004550280PKD ID {PackageId}\r");

            datamax.Append($"121100004430280{WeightDisplay}\r");

            datamax.Append($"121100004310280{PackageIndex} OF {TotalPackageIndex}\r");

            datamax.Append($"121100004190280{USPSServiceExplanation}\r");

            datamax.Append($"131100003900010{Endorsement}\r");

            datamax.Append("131100003600020SHIP\r");

            datamax.Append("131100003440020TO:\r");

            datamax.Append($"131100003600060{addy.ElementAt(0)}\r");

            datamax.Append($"131100003430060{addy.ElementAt(1)}\r");

            datamax.Append($"131100003270060{addy.ElementAt(2)}\r");

            datamax.Append($"131100003110060{addy.ElementAt(3)}\r");

            datamax.Append($"131100002950060{addy.ElementAt(4)}\r");

            datamax.Append($"131100002790060{addy.ElementAt(5)}\r");

            datamax.Append($"141100002570060{addy.ElementAt(6)}\r");

            // This branch order differs from Zpl and Epl: the 34-character IsUSPS case is tested
            // before the generic delivery confirmation case. The combined conditions still select
            // the same block for each barcode.
            if ((MailService.IsFirstClass && IsDeliveryConfirmation == false) || (MailService.IsFirstClass && IsPermitImprint == false && !MailService.IsInternational))
            {
                datamax.Append($"^FO168,0710^BY4,2.0^BZN,30^FD{ShipToZip}^FS");
            }
            else if (IsDeliveryConfirmation && IsUSPS)
            {
                datamax.Append("1X1100002200004L380005\r");

                datamax.Append($"121200001850134{BarcodeTitle}\r");

                // Splits the 34-character barcode into its first 8 characters and the remaining
                // 26, each introduced by the same &G marker, as the other renderers do.
                datamax.Append($"1e7307600880028C&G{Barcode.Substring(0, 8)}&G{Barcode.Substring(8)}\r");

                datamax.Append($"1911A1000600069{BarcodeDisplay}\r");

                datamax.Append("1X1100000450004L380005\r");
            }
            else if (IsDeliveryConfirmation)
            {
                datamax.Append("1X1100002400010L390004\r");

                datamax.Append("121200002110112e/ USPS DELIVERY CONFIRMATION\r");

                datamax.Append($"1e7310001010075C&G{Barcode}\r");

                datamax.Append($"121200000750118{BarcodeDisplay}\r");

                datamax.Append("1X1100000650010L390004\r");

                // Requires a barcode of at least 13 characters, as in the other renderers.
                datamax.Append($"131100000440070Electronic Rate Approved # {Barcode.Substring(4, 9)}\r");
            }

            datamax.Append($"102200000240015{Ref1lbl} {Ref1}\r");

            datamax.Append($"102200000120015{Ref2lbl} {Ref2}\r");

            datamax.Append($"102200000000015{Ref3lbl} {Ref3}\r");

            datamax.Append("101200000000340RSE v2.0 DPM 11/12\r");
            // Ends the label format; the record stream is not closed until this record is sent.
            datamax.Append("E\r");

            return datamax.ToString();
        }

        /// <summary>
        /// Positions beyond the current length are ignored rather than throwing, which lets
        /// BarcodeDisplay list more separator positions than a short barcode needs. An index equal
        /// to the length appends at the end.
        /// </summary>
        private static void InsertAtIndex(StringBuilder buffer, int index, string value)
        {
            if (buffer == null)
                return;

            if (buffer.Length < index)
                return;

            buffer.Insert(index, value);
        }

        /// <summary>
        /// Null and empty both map to an empty string, and an all-space value trims to empty as
        /// well. AddressLines then drops these values as blank lines. Uppercasing uses the current
        /// culture.
        /// </summary>
        private string Normalize(string value)
        {
            if (string.IsNullOrEmpty(value))
                return string.Empty;

            return value.Trim().ToUpper();
        }

        /// <summary>
        /// Drops null and empty entries and pushes the survivors to the bottom of a seven-slot
        /// array by inserting one empty string at the front for each dropped entry. For example
        /// contact and lines two and three empty, with the country suppressed, gives four blanks
        /// followed by name, address line one and city/state/zip. The output length always equals
        /// the seven inputs.
        /// </summary>
        private string[] AddressLines(string contact, string name, string one, string two, string three, string cityStateZip, string countryName, bool suppressCountry)
        {
            var items = new List<string>(new[] { contact, name, one, two, three, cityStateZip, suppressCountry ? string.Empty : countryName });
            var result = items.Where(x => !string.IsNullOrEmpty(x)).ToList();
            var count = items.Count - result.Count;

            if (count > 0)
            {
                for (var i = 0; i < count; i++)
                {
                    result.Insert(0, string.Empty);
                }
            }

            return result.ToArray();
        }

        private static decimal OuncesFromPounds(decimal pounds)
        {
            // Multiplies by 16 and rounds to one decimal using Math.Round's default to-even
            // midpoint rule. 0.5 lb gives 8.0, and 0.003125 lb gives 0.05, which rounds to 0.0.
            return Math.Round(pounds * 16M, 1);
        }

        private static string Center(string s, int width, char c)
        {
            // Null comes back as null, and text at least as wide as the field is returned
            // unchanged rather than truncated.
            if (s == null || width <= s.Length)
                return s;

            var padding = width - s.Length;
            // Half the padding, rounded down, goes on the right and the remainder on the left. A
            // 5-character value in 18 columns gets 6 fill characters on the right and 7 on the
            // left.
            return s.PadRight(s.Length + padding / 2, c).PadLeft(width, c);
        }
        #endregion
    }
}
