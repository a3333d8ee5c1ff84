/*
 * Builds USPS shipping label printer commands from values a caller pushes in through write-only
 * properties, in two printer command languages and two orientations. Callers set the properties
 * first, then call aUe for the carriage-return-delimited commands or aUf for ZPL; each dispatches
 * on orientation to a layout method. Every layout method begins with PrepareLabel, which turns the
 * stored inputs into derived fields: the packed ship-to rows, spaced tracking text, service symbol
 * and description, machinable text and postage text. The layout methods then concatenate fixed
 * command text with those fields in a set order. All state lives in instance fields, and the
 * derived fields are recomputed on each render call.
 */
using System;

namespace byk
{

    [Obsolete("Use PosLabel")]
    internal class bFu
    {
        /// <summary>
        /// Every sender and recipient text field below is filled only through a setter that
        /// upper-cases its input. The to* fields are trimmed in PrepareLabel, so an unset one
        /// throws there; the from* fields are only concatenated, so an unset one prints as nothing.
        /// </summary>
        private string fromCompany;
        private string fromContact;
        private string fromAddress;
        private string fromCity;
        private string fromState;
        private string fromPostalCode;
        private string fromPhone;
        private string toCompany;
        private string toContact;
        private string toAddress1;
        private string toAddress2;
        private string toAddress3;
        private string toCity;
        private string toState;
        private string toPostalCode;
        private string toCountry;
        private string toPhone;
        private string referenceNumber;
        private string packageCount;
        private string packageNumber;
        private float weightValue;
        /// <summary>
        /// Printed as given, followed by " OZ" when the service code is "601" and " LBS" for any
        /// other code. For example, "12" with code 601 prints "12 OZ".
        /// </summary>
        private string weight;
        private string shipDate;
        private string trackingNumber;
        /// <summary>
        /// Compared as exact text in PrepareLabel and in the layout methods, so " 601" or "0601"
        /// match none of the listed codes. bGm also parses it as a number.
        /// </summary>
        private string serviceCode;
        private bool deliveryConfirmation;
        private bool signatureConfirmation;
        private string permitNumber;
        private string permitCompany;
        private string permitCityStateZip;
        private string entryCityStateZip;
        private string packageId;
        private string labelHeader;
        private string labelFooter;
        /// <summary>
        /// Scratch rows rebuilt on each PrepareLabel call. Index 0 holds the bottom line of the
        /// address, and higher indexes move up the label.
        /// </summary>
        private string[] addressLines = new string[7];
        /// <summary>
        /// Rows as printed, with index 0 at the top and 6 at the bottom. PrepareLabel fills them
        /// from the bottom up and never clears them, so a slot it skips keeps an earlier call's
        /// value, or null on the first call, which prints as empty text.
        /// </summary>
        private string[] shipToLines = new string[7];
        /// <summary>
        /// Only the exact, case-sensitive text "Landscape" selects the landscape layouts; any other
        /// value, including null, selects portrait.
        /// </summary>
        private string orientation;
        private bool printPostage;
        private bool postagePaid;
        /// <summary>
        /// Printed only on labels without paid postage, formatted "##,##0.00" with the current
        /// culture's separators. For example, 1234.5 prints "$ 1,234.50" and 0 prints "$ 0.00".
        /// </summary>
        private decimal amountDue;
        /// <summary>
        /// PrepareLabel fills this with the tracking number split into groups, or with empty text
        /// when there is no tracking number.
        /// </summary>
        private string trackingText;
        /// <summary>
        /// PrepareLabel sets this only for the machinable and non-machinable parcel codes. For any
        /// other code it keeps its previous value, null at first, which prints as an empty field.
        /// </summary>
        private string machinableText;
        private bool electronicConfirmation;
        private string labelMessage;
        private string serviceName;
        /// <summary>
        /// Read only by bGo; bGl and bGm print fixed postage text instead.
        /// </summary>
        private string postageText;
        /// <summary>
        /// Holds " P ", " F ", " E ", "BLACK SQUARE" or empty text. The renderers trim it before
        /// comparing, and both portrait layouts draw "BLACK SQUARE" as a box rather than printing
        /// the words.
        /// </summary>
        private string serviceSymbol;
        private string serviceDescription;
        /// <summary>
        /// These counters are kept as fields and are reset by PrepareLabel before use. lineCount
        /// counts the non-empty rows already copied into shipToLines.
        /// </summary>
        private short lineCount;
        private short lineIndex;
        /// <summary>
        /// Upper-cases through ToUpper, so assigning null throws NullReferenceException. The same
        /// holds for every upper-casing setter from here through bEb.
        /// </summary>
        public string azK
        {
            set
            {
                this.fromCompany = this.UCase(value);
            }
        }
        public string aXQ
        {
            set
            {
                this.fromContact = this.UCase(value);
            }
        }
        public string VQ
        {
            set
            {
                this.fromAddress = this.UCase(value);
            }
        }
        public string aSC
        {
            set
            {
                this.fromCity = this.UCase(value);
            }
        }
        public string aSE
        {
            set
            {
                this.fromState = this.UCase(value);
            }
        }
        public string aSG
        {
            set
            {
                this.fromPostalCode = this.UCase(value);
            }
        }
        public string aSI
        {
            set
            {
                this.fromPhone = this.UCase(value);
            }
        }
        public string aSK
        {
            set
            {
                this.toCompany = this.UCase(value);
            }
        }
        public string aSM
        {
            set
            {
                this.toContact = this.UCase(value);
            }
        }
        public string aSO
        {
            set
            {
                this.toAddress1 = this.UCase(value);
            }
        }
        public string aSQ
        {
            set
            {
                this.toAddress2 = this.UCase(value);
            }
        }
        public string aSS
        {
            set
            {
                this.toAddress3 = this.UCase(value);
            }
        }
        public string aSU
        {
            set
            {
                this.toCity = this.UCase(value);
            }
        }
        public string aSW
        {
            set
            {
                this.toState = this.UCase(value);
            }
        }
        public string aSY
        {
            set
            {
                this.toPostalCode = this.UCase(value);
            }
        }
        public string aFZ
        {
            set
            {
                this.toCountry = this.UCase(value);
            }
        }
        public string aTa
        {
            set
            {
                this.toPhone = this.UCase(value);
            }
        }
        public string bEb
        {
            set
            {
                this.referenceNumber = this.UCase(value);
            }
        }
        public string aED
        {
            set
            {
                this.weight = value;
            }
        }
        public float mR
        {
            set
            {
                this.weightValue = value;
            }
        }
        /// <summary>
        /// The package number and package count print together as "&lt;number&gt; OF
        /// &lt;count&gt;", for example "2 OF 3".
        /// </summary>
        public string aTc
        {
            set
            {
                this.packageNumber = value;
            }
        }
        public string ayA
        {
            set
            {
                this.packageCount = value;
            }
        }
        public string Hj
        {
            set
            {
                this.shipDate = value;
            }
        }
        /// <summary>
        /// When the tracking number is non-empty, PrepareLabel slices it into fixed positions. It
        /// must therefore be at least 22 characters long, or Mid throws.
        /// </summary>
        public string VZ
        {
            set
            {
                this.trackingNumber = value;
            }
        }
        public string GI
        {
            set
            {
                this.serviceCode = value;
            }
        }
        /// <summary>
        /// Delivery confirmation affects which postage text PrepareLabel picks. In bGo it also
        /// decides whether a ZIP barcode or the confirmation barcode block is printed.
        /// </summary>
        public bool bFU
        {
            set
            {
                this.deliveryConfirmation = value;
            }
        }
        public bool bFW
        {
            set
            {
                this.signatureConfirmation = value;
            }
        }
        public string bEk
        {
            set
            {
                this.permitNumber = value;
            }
        }
        public string bEn
        {
            set
            {
                this.permitCompany = value;
            }
        }
        public string bEq
        {
            set
            {
                this.permitCityStateZip = value;
            }
        }
        /// <summary>
        /// Printed under the postage-paid line in every layout that shows paid postage.
        /// </summary>
        public string bEt
        {
            set
            {
                this.entryCityStateZip = value;
            }
        }
        /// <summary>
        /// Printed after "PKD ID" on paid portrait labels, and always on the landscape label.
        /// </summary>
        public string bEw
        {
            set
            {
                this.packageId = value;
            }
        }
        /// <summary>
        /// The header and footer are inserted verbatim, the header after the setup commands and the
        /// footer before the closing command. They must therefore be written in the same command
        /// language as the layout that renders them.
        /// </summary>
        public string aTU
        {
            set
            {
                this.labelHeader = value;
            }
        }
        public string aTW
        {
            set
            {
                this.labelFooter = value;
            }
        }
        public string bFY
        {
            set
            {
                this.orientation = value;
            }
        }
        public bool bEz
        {
            set
            {
                this.printPostage = value;
            }
        }
        /// <summary>
        /// In both portrait layouts this switches between the service symbol with the permit
        /// postage block, and an "AFFIX POSTAGE HERE" block showing the amount due.
        /// </summary>
        public bool bGa
        {
            set
            {
                this.postagePaid = value;
            }
        }
        public decimal bET
        {
            set
            {
                this.amountDue = value;
            }
        }
        /// <summary>
        /// In bGo the confirmation barcode block prints only when this flag and postagePaid are
        /// both set, together with either delivery or signature confirmation.
        /// </summary>
        public bool bGc
        {
            set
            {
                this.electronicConfirmation = value;
            }
        }
        /// <summary>
        /// Only bGo prints this message, below the sender address.
        /// </summary>
        public string bGe
        {
            set
            {
                this.labelMessage = value;
            }
        }
        /// <summary>
        /// Used as the printed service description only when the service code matches none of the
        /// codes listed in PrepareLabel.
        /// </summary>
        public string ks
        {
            set
            {
                this.serviceName = value;
            }
        }
        public bFu()
        {
        }
        /// <summary>
        /// Takes a 1-based start like the VB Mid function. Mid(s, 5, 4) returns characters 5 to 8,
        /// which is Substring(4, 4), and it throws ArgumentOutOfRangeException when s is shorter
        /// than index - 1 + length.
        /// </summary>
        private string Mid(string str, int index, int length)
        {
            return str.Substring(index - 1, length);
        }
        /// <summary>
        /// Uses the current culture's upper-casing rules.
        /// </summary>
        private string UCase(string str)
        {
            return str.ToUpper();
        }
        private string Trim(string str)
        {
            return str.Trim();
        }
        private int Len(string str)
        {
            return str.Length;
        }
        /// <summary>
        /// The layouts use Chr(2) as the start-of-text control character and Chr(13) as the
        /// carriage return that ends each command line.
        /// </summary>
        private char Chr(int num)
        {
            return (char)num;
        }
        private string Replace(string str, string oldStr, string newStr)
        {
            return str.Replace(oldStr, newStr);
        }
        /// <summary>
        /// Computes every derived field the layout methods read, so each layout calls it before it
        /// writes any commands. Calling a layout again recomputes these fields from the current
        /// property values.
        /// </summary>
        private void PrepareLabel()
        {
            // Compares the upper-cased country exactly. "United States" and "united states" count
            // as domestic, but "USA" does not, and a null country throws here.
            if (this.UCase(this.toCountry) == "UNITED STATES")
            {
                this.addressLines[0] = this.Trim(this.toCity) + " " + this.Trim(this.toState) + " " + this.Trim(this.toPostalCode);
                this.addressLines[1] = this.Trim(this.toAddress3);
                this.addressLines[2] = this.Trim(this.toAddress2);
                this.addressLines[3] = this.Trim(this.toAddress1);
                this.addressLines[4] = this.Trim(this.toCompany);
                this.addressLines[5] = "";
                this.addressLines[6] = this.Trim(this.toContact);
            }
            else
            {
                // Foreign addresses put the country on the bottom row and move every other row up
                // by one.
                this.addressLines[0] = this.Trim(this.toCountry);
                this.addressLines[1] = this.Trim(this.toCity) + " " + this.Trim(this.toState) + " " + this.Trim(this.toPostalCode);
                this.addressLines[2] = this.Trim(this.toAddress3);
                this.addressLines[3] = this.Trim(this.toAddress2);
                this.addressLines[4] = this.Trim(this.toAddress1);
                this.addressLines[5] = this.Trim(this.toCompany);
                this.addressLines[6] = this.Trim(this.toContact);
            }
            this.lineIndex = 0;
            this.lineCount = 0;
            // Copies the non-empty rows into shipToLines from slot 6 upward, which packs the
            // address against the bottom. For example, a domestic row set of ["DENVER CO 80202",
            // "", "", "1 MAIN ST", "ACME", "", "RECEIVING"] fills slot 6 with the city line, slot
            // 5 with "1 MAIN ST", slot 4 with "ACME" and slot 3 with "RECEIVING", and leaves slots
            // 0 to 2 untouched.
            while (this.lineIndex < (short)7)
            {
                if (!(string.IsNullOrEmpty(this.addressLines[(int)this.lineIndex])))
                {
                    this.shipToLines[(int)(6 - this.lineCount)] = this.addressLines[(int)this.lineIndex];
                    this.lineCount += (short)1;
                }
                this.lineIndex += (short)1;
            }
            // Reset first, so that a label without a tracking number prints an empty tracking line
            // instead of an earlier value.
            this.trackingText = string.Empty;
            if (!string.IsNullOrEmpty(this.trackingNumber))
            {
                // Splits the first 22 characters into five groups of four and one group of two.
                // For example, "ABCDEFGHIJKLMNOPQRSTUV" becomes "ABCD EFGH IJKL MNOP QRST UV", and
                // any characters past the 22nd are dropped.
                this.trackingText = this.Mid(this.trackingNumber, 1, 4) + " " +
                    this.Mid(this.trackingNumber, 5, 4) + " " +
                    this.Mid(this.trackingNumber, 9, 4) + " " +
                    this.Mid(this.trackingNumber, 13, 4) + " " +
                    this.Mid(this.trackingNumber, 17, 4) + " " +
                    this.Mid(this.trackingNumber, 21, 2);
            }
            // Each branch sets the symbol and the description together. The non-short-circuit |
            // has no side effects in these comparisons, so the result is the same as with ||.
            if (this.serviceCode == "601" | this.serviceCode == "636" | this.serviceCode == "637")
            {
                this.serviceSymbol = " F ";
                this.serviceDescription = "USPS FIRST-CLASS PKG";
            }
            else if (this.serviceCode == "603")
            {
                this.serviceSymbol = " F ";
                this.serviceDescription = "PRESORTED FIRST-CLASS";
            }
            else if (this.serviceCode == "602" | this.serviceCode == "604" | this.serviceCode == "633" | this.serviceCode == "646" | this.serviceCode == "653" | this.serviceCode == "661")
            {
                this.serviceSymbol = " P ";
                this.serviceDescription = "USPS PRIORITY MAIL";
            }
            else if (this.serviceCode == "605")
            {
                // "BLACK SQUARE" is a marker that the portrait layouts test for and draw as a box;
                // it is not meant to be printed as text there.
                this.serviceSymbol = "BLACK SQUARE";
                this.serviceDescription = "PRESORTED STANDARD MAIL";
            }
            else if (this.serviceCode == "606" | this.serviceCode == "607")
            {
                this.serviceSymbol = "BLACK SQUARE";
                this.serviceDescription = "EXPRESS MAIL PO TO PO";
            }
            else if (this.serviceCode == "608" | this.serviceCode == "609")
            {
                this.serviceSymbol = " E ";
                this.serviceDescription = "USPS EXPRESS MAIL";
            }
            else if (this.serviceCode == "610" | this.serviceCode == "611" | this.serviceCode == "612" | this.serviceCode == "613")
            {
                this.serviceSymbol = "BLACK SQUARE";
                this.serviceDescription = "USPS PARCEL POST";
            }
            else if (this.serviceCode == "614" | this.serviceCode == "615" | this.serviceCode == "616" | this.serviceCode == "635")
            {
                this.serviceSymbol = "BLACK SQUARE";
                this.serviceDescription = "USPS PARCEL SELECT";
            }
            else if (this.serviceCode == "617")
            {
                this.serviceSymbol = "BLACK SQUARE";
                this.serviceDescription = "USPS BOUND PRINTED MATTER";
            }
            else if (this.serviceCode == "618")
            {
                this.serviceSymbol = "BLACK SQUARE";
                this.serviceDescription = "USPS MEDIA MAIL";
            }
            else if (this.serviceCode == "619")
            {
                this.serviceSymbol = "BLACK SQUARE";
                this.serviceDescription = "USPS LIBRARY MAIL";
            }
            else if (this.serviceCode == "620")
            {
                // International services get an empty symbol. The paid portrait layouts send this
                // to their last symbol branch, which prints the blank text.
                this.serviceSymbol = "";
                this.serviceDescription = "USPS Letter-Post-Airmail";
            }
            else if (this.serviceCode == "621")
            {
                this.serviceSymbol = "";
                this.serviceDescription = "USPS Letter-Post-Economy";
            }
            else if (this.serviceCode == "622")
            {
                this.serviceSymbol = "";
                this.serviceDescription = "USPS Parcel-Post-Airmail";
            }
            else if (this.serviceCode == "623")
            {
                this.serviceSymbol = "";
                this.serviceDescription = "USPS Parcel-Post-Economy";
            }
            else if (this.serviceCode == "624")
            {
                this.serviceSymbol = "";
                this.serviceDescription = "USPS Books & Sheet Music-Economy";
            }
            else if (this.serviceCode == "625")
            {
                this.serviceSymbol = "";
                this.serviceDescription = "USPS Publishers Periodicals-Economy";
            }
            else if (this.serviceCode == "626")
            {
                this.serviceSymbol = "";
                this.serviceDescription = "USPS M-Bag Regular-Economy";
            }
            else if (this.serviceCode == "627")
            {
                this.serviceSymbol = "";
                this.serviceDescription = "USPS M-Bag-Airmail";
            }
            else if (this.serviceCode == "628")
            {
                this.serviceSymbol = "";
                this.serviceDescription = "USPS M-Bag Books & Sheet Music-Economy";
            }
            else if (this.serviceCode == "629" | this.serviceCode == "630" | this.serviceCode == "631")
            {
                this.serviceSymbol = "";
                this.serviceDescription = "Global Priority Mail";
            }
            else if (this.serviceCode == "632" | this.serviceCode == "638")
            {
                this.serviceSymbol = "";
                this.serviceDescription = "USPS EXPRESS MAIL INTERNATIONAL";
            }
            else if (this.serviceCode == "634")
            {
                this.serviceSymbol = "";
                this.serviceDescription = "USPS M-Bag Publishers Periodicals-Economy";
            }
            else if (this.serviceCode == "639" | this.serviceCode == "644" | this.serviceCode == "645")
            {
                this.serviceSymbol = "";
                this.serviceDescription = "USPS FIRST-CLASS MAIL INTERNATIONAL";
            }
            else if (this.serviceCode == "640" | this.serviceCode == "641" | this.serviceCode == "642" | this.serviceCode == "652")
            {
                this.serviceSymbol = "";
                this.serviceDescription = "USPS PRIORITY MAIL INTERNATIONAL";
            }
            else if (this.serviceCode == "643")
            {
                this.serviceSymbol = "";
                this.serviceDescription = "USPS FIRST-CLASS MAIL M-BAGS INTL";
            }
            else
            {
                // An unmapped code falls back to the caller's service name, marked with the box
                // symbol.
                this.serviceSymbol = "BLACK SQUARE";
                this.serviceDescription = this.serviceName;
            }
            // Machinable text is set only for codes 610 to 613, 616 and 635; other codes leave it
            // unchanged.
            if (this.serviceCode == "610" | this.serviceCode == "612" | this.serviceCode == "616")
            {
                this.machinableText = "MACHINABLE";
            }
            else if (this.serviceCode == "611" | this.serviceCode == "613" | this.serviceCode == "635")
            {
                this.machinableText = "NON-MACHINABLE";
            }
            // With delivery confirmation and both postage paid and electronic confirmation, codes
            // 602, 604 and 633 get "US POSTAGE PAID" and every other code gets "US POSTAGE AND
            // FEES PAID". Without delivery confirmation the text is always "US POSTAGE PAID".
            // Delivery confirmation without both of those flags leaves postageText unchanged.
            if (this.deliveryConfirmation)
            {
                if (this.postagePaid & this.electronicConfirmation)
                {
                    if (this.serviceCode == "602" | this.serviceCode == "604" | this.serviceCode == "633")
                    {
                        this.postageText = "US POSTAGE PAID";
                    }
                    else
                    {
                        this.postageText = "US POSTAGE AND FEES PAID";
                    }
                }
            }
            else
            {
                this.postageText = "US POSTAGE PAID";
            }
        }
        public string aUe()
        {
            if (this.orientation == "Landscape")
            {
                return this.bGm();
            }
            return this.bGl();
        }
        /// <summary>
        /// Builds the portrait layout as command lines that each end in a carriage return. The
        /// label opens with a start-of-text "L" line followed by setup lines and closes with an "E"
        /// line, and the caller's header and footer sit inside that frame.
        /// </summary>
        public string bGl()
        {
            string result = null;
            this.PrepareLabel();
            result = "";
            result = result + this.Chr(2) + "L" + this.Chr(13);
            result = result + "W" + this.Chr(13);
            result = result + "D11" + this.Chr(13);
            result = result + "H20" + this.Chr(13);
            result = result + this.labelHeader;
            // The service symbol area is printed only on paid labels. "P", "E" and "F" print as
            // large text, "BLACK SQUARE" becomes a drawn box, and any other symbol, including
            // empty text, prints as text.
            if (this.postagePaid)
            {
                if (this.Trim(this.serviceSymbol) == "P" | this.Trim(this.serviceSymbol) == "E" | this.Trim(this.serviceSymbol) == "F")
                {
                    result += "153200005250004";
                    result = result + this.serviceSymbol + this.Chr(13);
                }
                else if (this.Trim(this.serviceSymbol) == "BLACK SQUARE")
                {
                    result += "1X1100005130000B116146000070";
                    result = result + this.Chr(13);
                }
                else
                {
                    result += "153200005250004";
                    result = result + this.serviceSymbol + this.Chr(13);
                }
                result += "1X1100005020100L002100";
                result = result + this.Chr(13);
            }
            result += "3X1100005130230B180086002002";
            result = result + this.Chr(13);
            // Paid labels show the permit postage block. Unpaid labels show the amount due
            // instead, which is formatted as in the amountDue example.
            if (this.postagePaid)
            {
                result += "131100005700250US POSTAGE PAID";
                result = result + this.Chr(13);
                result += "131100005500250";
                result = result + this.entryCityStateZip + this.Chr(13);
                result += "131100005300250PERMIT NO. ";
                result = result + this.permitNumber + this.Chr(13);
            }
            else
            {
                result += "131100005700250AFFIX POSTAGE HERE^FS";
                result += "131100005500250*** AMOUNT DUE ***^FS";
                result = result + "131100005300250$ " + this.amountDue.ToString("##,##0.00") + "^FS";
            }
            result += "1X1100005000000L398002";
            result = result + this.Chr(13);
            result += "122300004670020";
            result = result + this.serviceDescription + this.Chr(13);
            // Only Priority ("P") and Express ("E") symbols add these two extra fields after the
            // description.
            if (this.Trim(this.serviceSymbol) == "P" | this.Trim(this.serviceSymbol) == "E")
            {
                result += "121100004760240R";
                result += "1X2200004810242C00100010010";
            }
            result += "1X1100004600000L398002";
            result = result + this.Chr(13);
            result += "121100004400004";
            result = result + this.fromCompany + this.Chr(13);
            result += "121100004280004";
            result = result + this.fromAddress + this.Chr(13);
            result = result + "121100004160004" + this.fromCity + ", " + this.fromState + " " + this.fromPostalCode + this.Chr(13);
            // The package ID is printed only on paid labels.
            if (this.postagePaid)
            {
                result += "121100004400280PKD ID ";
                result = result + this.packageId + this.Chr(13);
            }
            if (this.serviceCode == "601")
            {
                result += "121100004280280";
                result = result + this.weight + " OZ" + this.Chr(13);
            }
            else
            {
                result += "121100004280280";
                result = result + this.weight + " LBS" + this.Chr(13);
            }
            result += "121100004160280";
            result = result + this.packageNumber + " OF " + this.packageCount + this.Chr(13);
            result += "131100003430004SHIP";
            result = result + this.Chr(13);
            result += "131100003270004TO:";
            result = result + this.Chr(13);
            // Writes all seven ship-to rows in order, including slots left empty. The bottom row,
            // which holds the city line or the country, uses a different field prefix from the
            // rows above it.
            result += "121100003600060";
            result = result + this.shipToLines[0] + this.Chr(13);
            result += "131100003430060";
            result = result + this.shipToLines[1] + this.Chr(13);
            result += "131100003270060";
            result = result + this.shipToLines[2] + this.Chr(13);
            result += "131100003110060";
            result = result + this.shipToLines[3] + this.Chr(13);
            result += "131100002950060";
            result = result + this.shipToLines[4] + this.Chr(13);
            result += "131100002790060";
            result = result + this.shipToLines[5] + this.Chr(13);
            result += "141100002570060";
            result = result + this.shipToLines[6] + this.Chr(13);
            // The confirmation caption, the barcode and the spaced tracking text appear only when
            // a tracking number is set. Their content comes from trackingNumber and the
            // trackingText that PrepareLabel computed.
            if (!(string.IsNullOrEmpty(this.trackingNumber)))
            {
                result += "121200002060112e/ USPS DELIVERY CONFIRMATION";
                result = result + this.Chr(13);
                result += "1e7310000910075C&G";
                result = result + this.trackingNumber + this.Chr(13);
                result += "121100000660118";
                result = result + this.trackingText + this.Chr(13);
            }
            result += "1X1100000450000L398005";
            result = result + this.Chr(13);
            if (!(string.IsNullOrEmpty(this.referenceNumber)))
            {
                result += "121100000640004REFERENCE #: ";
                result = result + this.referenceNumber + this.Chr(13);
            }
            result += "101200000000340RSE v2.0 DPM 01/04";
            result = result + this.Chr(13);
            result += this.labelFooter;
            result = result + "E" + this.Chr(13);
            return result;
        }
        /// <summary>
        /// Builds the landscape layout in the same carriage-return command language as bGl. Unlike
        /// bGl, it always prints the "US POSTAGE PAID", entry and permit block and the package ID,
        /// whatever postagePaid holds.
        /// </summary>
        public string bGm()
        {
            string result = null;
            this.PrepareLabel();
            result = "";
            result = result + this.Chr(2) + "L" + this.Chr(13);
            result = result + "W" + this.Chr(13);
            result = result + "D11" + this.Chr(13);
            result = result + "H20" + this.Chr(13);
            result = result + this.labelHeader;
            // The symbol is printed as text here, with no box handling.
            result += "253200005900335";
            result = result + this.serviceSymbol + this.Chr(13);
            result += "2X1100004900312L100002";
            result = result + this.Chr(13);
            result += "4X1100000100323B086159002002";
            result = result + this.Chr(13);
            result += "231100001500375US POSTAGE PAID";
            result = result + this.Chr(13);
            result += "231100001500355";
            result = result + this.entryCityStateZip + this.Chr(13);
            result += "231100001500335PERMIT NO. ";
            result = result + this.permitNumber + this.Chr(13);
            result += "2X1100000100310L002580";
            result = result + this.Chr(13);
            result += "222300005800277";
            result = result + this.serviceDescription + this.Chr(13);
            result += "2X1100000100270L002580";
            result = result + this.Chr(13);
            result += "221100005800249";
            result = result + this.fromCompany + this.Chr(13);
            result += "221100005800237";
            result = result + this.fromAddress + this.Chr(13);
            result = result + "221100005800225" + this.fromCity + ", " + this.fromState + " " + this.fromPostalCode + this.Chr(13);
            result += "221100001400249PKD ID ";
            result = result + this.packageId + this.Chr(13);
            if (this.serviceCode == "601")
            {
                result += "221100001400237";
                result = result + this.weight + " OZ" + this.Chr(13);
            }
            else
            {
                result += "221100001400237";
                result = result + this.weight + " LBS" + this.Chr(13);
            }
            result += "221100001400225";
            result = result + this.packageNumber + " OF " + this.packageCount + this.Chr(13);
            result += "231100005800190SHIP";
            result = result + this.Chr(13);
            result += "231100005800173TO:";
            result = result + this.Chr(13);
            result += "221100005240189";
            result = result + this.shipToLines[0] + this.Chr(13);
            result += "231100005240173";
            result = result + this.shipToLines[1] + this.Chr(13);
            result += "231100005240157";
            result = result + this.shipToLines[2] + this.Chr(13);
            result += "231100005240141";
            result = result + this.shipToLines[3] + this.Chr(13);
            result += "231100005240125";
            result = result + this.shipToLines[4] + this.Chr(13);
            result += "231100005240109";
            result = result + this.shipToLines[5] + this.Chr(13);
            result += "241100005240087";
            result = result + this.shipToLines[6] + this.Chr(13);
            if (!(string.IsNullOrEmpty(this.referenceNumber)))
            {
                result += "221100005800045REFERENCE #: ";
                result = result + this.referenceNumber + this.Chr(13);
            }
            if (this.postagePaid && System.Convert.ToDouble(this.serviceCode) == 601d | System.Convert.ToDouble(this.serviceCode) == 603d | System.Convert.ToDouble(this.serviceCode) == 602d | System.Convert.ToDouble(this.serviceCode) == 604d | System.Convert.ToDouble(this.serviceCode) == 633d | System.Convert.ToDouble(this.serviceCode) == 610d | System.Convert.ToDouble(this.serviceCode) == 611d | System.Convert.ToDouble(this.serviceCode) == 612d | System.Convert.ToDouble(this.serviceCode) == 613d | System.Convert.ToDouble(this.serviceCode) == 614d | System.Convert.ToDouble(this.serviceCode) == 615d | System.Convert.ToDouble(this.serviceCode) == 616d | System.Convert.ToDouble(this.serviceCode) == 635d | System.Convert.ToDouble(this.serviceCode) == 636d | System.Convert.ToDouble(this.serviceCode) == 637d | System.Convert.ToDouble(this.serviceCode) == 646d | System.Convert.ToDouble(this.serviceCode) == 653d)
            {
                result += "221100004100030";
                // Drops "USPS " from the description before adding the trademark notice. For
                // example, "USPS PRIORITY MAIL" prints "PRIORITY MAIL IS A REGISTERED TRADEMARK".
                result = result + this.Trim(this.Replace(this.serviceDescription, "USPS ", "")) + " IS A REGISTERED TRADEMARK";
                result = result + this.Chr(13);
                result += "221100004100018   OF THE UNITED STATES POSTAL SERVICE";
                result = result + this.Chr(13);
            }
            result += "201200001000004RSE v2.0 DPM 01/04";
            result = result + this.Chr(13);
            result += this.labelFooter;
            result = result + "E" + this.Chr(13);
            return result;
        }
        /// <summary>
        /// Uses the same orientation test as aUe, but dispatches to the ZPL layouts.
        /// </summary>
        public string aUf()
        {
            if (this.orientation == "Landscape")
            {
                return this.bGn();
            }
            return this.bGo();
        }
        public string bGn()
        {
            return string.Empty;
        }
        /// <summary>
        /// Builds the portrait ZPL label. ^XA opens the format and ^XZ closes it, and each field is
        /// placed with ^FO and ended with ^FS. The caller's header and footer are inserted verbatim
        /// inside the format.
        /// </summary>
        public string bGo()
        {
            // A case-insensitive invariant comparison, taken before PrepareLabel runs. A null
            // country throws here.
            bool isDomestic = this.toCountry.Equals("United States", StringComparison.InvariantCultureIgnoreCase);
            string result = null;
            this.PrepareLabel();
            result = "";
            result += "^XA^LH000,000^PRD";
            result += this.labelHeader;
            if (this.postagePaid)
            {
                if (this.Trim(this.serviceSymbol) == "P" | this.Trim(this.serviceSymbol) == "F" | this.Trim(this.serviceSymbol) == "E")
                {
                    result += "^FO010,0040^A0N,180,200^FD";
                    result = result + this.serviceSymbol + "^FS";
                }
                else if (this.Trim(this.serviceSymbol) == "BLACK SQUARE")
                {
                    // "BLACK SQUARE" becomes a filled graphic box. The outline box that follows is
                    // drawn around the symbol area for every paid label.
                    result += "^FO005,0020^GB220,173,150^FS";
                }
                else
                {
                    result += "^FO030,0070^A0N,100,90^FD";
                    result = result + this.serviceSymbol + "^FS";
                }
                result += "^FO005,0020^GB220,173,3^FS";
            }
            result += "^FO450,0020^GB340,150,3^FS";
            // Only this layout prints the postageText chosen in PrepareLabel; the unpaid branch
            // prints the amount due.
            if (this.postagePaid)
            {
                result += "^FO480,0040^ADN,36,10^FD";
                result = result + this.postageText + "^FS";
                result += "^FO480,0080^ADN,36,10^FD";
                result = result + this.entryCityStateZip + "^FS";
                result += "^FO480,0120^ADN,36,10^FDPERMIT NO. ";
                result = result + this.permitNumber + "^FS";
            }
            else
            {
                result += "^FO480,0040^ADN,36,10^FDAFFIX POSTAGE HERE^FS";
                result += "^FO480,0080^ADN,36,10^FD*** AMOUNT DUE ***^FS";
                result = result + "^FO480,0120^ADN,36,10^FD$ " + this.amountDue.ToString("##,##0.00") + "^FS";
            }
            result += "^FO005,0190^GB785,0,3^FS";
            result += "^FO100,0205^A0N,60,38^FD";
            result = result + this.serviceDescription + "^FS";
            if (this.Trim(this.serviceSymbol) == "P" | this.Trim(this.serviceSymbol) == "E")
            {
                result += "^FO440,205^A0N,80,64^CI13^FH^FD_a9^FS";
            }
            result += "^FO005,0260^GB785,0,3^FS";
            result = result + "^FO020,0280^ADN,18,10^FD" + this.fromCompany + "^FS";
            result = result + "^FO020,0300^ADN,18,10^FD" + this.fromAddress + "^FS";
            result = result + "^FO020,0320^ADN,18,10^FD" + this.fromCity + ", " + this.fromState + " " + this.fromPostalCode + "^FS";
            result = result + "^FO020,0360^ADN,36,10^FD" + this.labelMessage + "^FS";
            if (this.postagePaid)
            {
                result = result + "^FO520,0280^ADN,18,10^FDPKD ID " + this.packageId + "^FS";
            }
            if (this.serviceCode == "601")
            {
                result = result + "^FO520,0300^ADN,18,10^FD" + this.weight + " OZ^FS";
            }
            else
            {
                result = result + "^FO520,0300^ADN,18,10^FD" + this.weight + " LBS^FS";
            }
            result = result + "^FO520,0320^ADN,18,10^FD" + this.packageNumber + " OF " + this.packageCount + "^FS";
            result = result + "^FO520,0340^ADN,18,10^FD" + this.machinableText + "^FS";
            result += "^FO060,0442^A0N,45,38^FDSHIP^FS";
            result += "^FO060,0482^A0N,45,38^FDTO:^FS";
            result = result + "^FO170,0431^ADN,18,10^FD" + this.shipToLines[0] + "^FS";
            result = result + "^FO170,0451^ADN,36,10^FD" + this.shipToLines[1] + "^FS";
            result = result + "^FO170,0486^ADN,36,10^FD" + this.shipToLines[2] + "^FS";
            result = result + "^FO170,0521^ADN,36,10^FD" + this.shipToLines[3] + "^FS";
            result = result + "^FO170,0556^ADN,36,10^FD" + this.shipToLines[4] + "^FS";
            result = result + "^FO170,0591^ADN,36,10^FD" + this.shipToLines[5] + "^FS";
            result = result + "^FO168,0628^A0N,60,38^FD" + this.shipToLines[6] + "^FS";
            // Paid domestic labels print the ZIP barcode only when neither delivery nor signature
            // confirmation is set. Unpaid domestic labels always get it, and foreign labels never
            // do.
            if (this.postagePaid)
            {
                if (isDomestic & !this.deliveryConfirmation & !this.signatureConfirmation)
                {
                    result = result + "^FO168,0710^BY4,2.0^BZN,30^FD" + this.toPostalCode + "^FS";
                }
            }
            else if (isDomestic)
            {
                result = result + "^FO168,0710^BY4,2.0^BZN,30^FD" + this.toPostalCode + "^FS";
            }
            // The confirmation block needs paid postage, electronic confirmation and either kind
            // of confirmation. Its approval number is characters 5 to 13 of the tracking number;
            // for "ABCDEFGHIJKLMNOPQRSTUV" that is "EFGHIJKLM".
            if (this.postagePaid & this.electronicConfirmation)
            {
                if (this.deliveryConfirmation | this.signatureConfirmation)
                {
                    result += "^FO005,0690^GB785,0,10^FS";
                    result += "^FO165,0725^A0N,60,33^FDe/ USPS DELIVERY CONFIRMATION^FS";
                    result = result + "^FO150,0795^BY3,2.0^BCN,205,N,N,N^FD>;>8" + this.trackingNumber + "^FS";
                    result = result + "^FO190,1025^AFN,18,10^FD" + this.trackingText + "^FS";
                    result += "^FO005,1070^GB785,0,10^FS";
                    result = result + "^FO115,1095^AFN,26,13^FDElectronic Rate Approved # " + this.Mid(this.trackingNumber, 5, 9) + "^FS";
                }
                else if (isDomestic & !this.postagePaid)
                {
                    result = result + "^FO198,0750^BY3,2.0^BCN,150,N,N,N^FD>;>8420" + this.toPostalCode + "^FS";
                    result = result + "^FO255,0920^ADN,36,10^FDZIP " + this.toPostalCode + "^FS";
                }
            }
            // The reference line is printed only when the reference number is non-empty.
            if (!(string.IsNullOrEmpty(this.referenceNumber)))
            {
                result = result + "^FO020,1200^ADN,18,10^FDREFERENCE #: " + this.referenceNumber + "^FS";
            }
            result += "^FO600,1200^ABN,11,07^FDDSE v4.0 Z200dpi 04/11^FS";
            result += this.labelFooter;
            result += "^XZ";
            return result;
        }
    }
}
