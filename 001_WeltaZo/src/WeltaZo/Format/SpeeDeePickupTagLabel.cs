/*
 * Builds printable label text for a pickup tag and its matching receipt in three printer command
 * formats (ZPL, EPL and the one used by the Datamax methods) by filling placeholder tokens in
 * fixed template strings. Callers set the ship-to block, the site block, the package fields and
 * Code through properties, then call one of the six Get methods. Each Get method first runs
 * CompactShipToLines and CompactSiteLines to rebuild the line arrays from the current property
 * values. It then runs a chain of String.Replace calls on its own template field, stores the
 * result back in that field and returns it. The templates, the line arrays and the quote character
 * are instance state shared by all six methods.
 */
namespace WeltaZo.Format {
    using System;

    /// <summary>
    /// Each template field starts as a raw template, and each Get call overwrites it with the
    /// filled text. So after a call, the field holds the text of its last fill rather than the
    /// original tokens.
    /// </summary>
    internal class SpeeDeePickupTagLabel
    {
        /// <summary>
        /// Ship-to backing fields start null. CompactShipToLines reads them through their
        /// properties and trims all of them except the company.
        /// </summary>
        private string   shipToCompany;
        private string   shipToContact;
        private string   shipToAdd1;
        private string   shipToAdd2;

        /// <summary>
        /// The last three ship-to address lines and the issue date. DateIssued is inserted as
        /// given, with no formatting.
        /// </summary>
        private string   shipToAdd3;
        private string   shipToAdd4;
        private string   shipToAdd5;
        private string   dateIssued;

        /// <summary>
        /// Package data inserted verbatim. The ZPL and Datamax methods insert it bare, while the
        /// EPL methods wrap it in quotes and add "PKG: " and "WT: " prefixes to the sequence and
        /// weight.
        /// </summary>
        private string   packageSequence;
        private string   humanBarcode;
        private string   shipWeight;
        private string   machineBarcode;

        /// <summary>
        /// Site block backing fields start null. None of them is trimmed before use.
        /// </summary>
        private string   siteName;
        private string   siteContact;
        private string   siteAdd1;
        private string   siteAdd2;

        private string   siteCity;
        private string   siteStateZip;
        /// <summary>
        /// Starts empty and is kept non-null by the Code setter, so the {Code} replacement always
        /// has a string to insert.
        /// </summary>
        private string   code = string.Empty;

        /// <summary>
        /// Seven slots in a fixed order: company, contact and then Add1 to Add5, refilled on every
        /// CompactShipToLines call.
        /// </summary>
        private string[] shipToLines        = new string[7];
        /// <summary>
        /// Holds the non-empty ship-to lines moved down to the lowest indices. Every Get method
        /// reads its ship-to tokens from here rather than from the properties, so blank lines do
        /// not leave gaps on the label.
        /// </summary>
        private string[] compactShipToLines = new string[7];
        /// <summary>
        /// Site name, contact, Add1 and Add2 in that order, copied unchanged from the properties.
        /// The EPL methods read their site tokens from this array.
        /// </summary>
        private string[] siteLines          = new string[4];
        /// <summary>
        /// Written by CompactSiteLines from index 3 downward with the non-empty site lines.
        /// </summary>
        private string[] reversedSiteLines  = new string[4];
        /// <summary>
        /// The double-quote character (char code 34). The EPL methods wrap every inserted value,
        /// data or caption, in it because the EPL text and barcode commands in those templates take
        /// their data quoted.
        /// </summary>
        private string   quote              = Convert.ToChar(34).ToString();

        /// <summary>
        /// ZPL pickup tag template. Each {Name} token sits between ^FD and ^FS and is swapped for
        /// data by GetZplPickupTag; the other fields are fixed text, lines and boxes that need no
        /// data.
        /// </summary>
        private string   zplPickupTag =
"\r\n^XA^LH000,000\r\n^FO180,0030^A0N,35,35^FDPICKUP FROM^FS\r\n^FO180,0070^A0N,30,30^FD{ShipToCompany}^FS\r\n^FO180,0105^A0N,30,30^FD{ShipToContact}^FS\r\n^FO180,0140^A0N,30,30^FD{ShipToAdd1}^FS\r\n^FO180,0175^A0N,30,30^FD{ShipToAdd2}^FS\r\n^FO180,0210^A0N,30,30^FD{ShipToAdd3}^FS\r\n^FO180,0245^A0N,30,30^FD{ShipToAdd4}^FS\r\n^FO180,0280^A0N,30,30^FD{ShipToAdd5}^FS\r\n^FO030,0320^A0N,30,30^FDDATE ISSUED^FS\r\n^FO050,0355^A0N,30,30^FD{DateIssued}^FS\r\n^FO020,0405^A0N,35,35^FDSPEE-DEE BARCODE NO:^FS\r\n^FO520,0405^A0N,35,35^FDPKG:^FS\r\n^FO610,0405^ADN,36,10^FD{PackageSequence}^FS\r\n^FO020,0440^A0N,35,35^FD{HumanBarcode}^FS\r\n^FO520,0440^A0N,35,35^FDWT:^FS\r\n^FO610,0440^ADN,36,10^FD{ShipWeight}^FS\r\n^FO020,0490^BY3,2.0^BCN,180,N,N^FD{MachineBarcode1}^FS\r\n^FO300,0675^ABN,11,07^FDDSE 5.3.00 Z200DPI 01/17^FS\r\n^FO060,0615^A0N,30,30^FD^FS\r\n^FO060,0645^A0N,30,30^FD^FS\r\n^FO180,0725^A0N,50,50^FDRETURN TO SHIPPER:^FS\r\n^FO030,0745^GB60,0,3^FS\r\n^FO690,0745^GB60,0,3^FS\r\n^FO030,0745^GB0,395,3^FS\r\n^FO030,1140^GB60,0,3^FS\r\n^FO693,1140^GB60,0,3^FS\r\n^FO750,0745^GB0,395,3^FS\r\n^FO060,0725^A0N,35,30^FD^FS\r\n^FO060,0765^A0N,35,30^FD^FS\r\n^FO060,0805^A0N,35,30^FD{SiteName}^FS\r\n^FO060,0845^A0N,35,30^FD{SiteContact}^FS\r\n^FO060,0885^A0N,35,30^FD{SiteAdd1}^FS\r\n^FO060,0925^A0N,35,30^FD{SiteAdd2}^FS\r\n^FO060,1045^A0N,55,55^FD{SiteCity}^FS\r\n^FO060,1110^A0N,35,30^FD^FS\r\n^FO500,1090^A0N,55,55^FD{SiteStateZip}^FS\r\n^FO750,1055^A0N,120,100^FD{Code}^FS\r\n^FO050,1165^A0N,40,40^FDDO NOT DETACH FROM RECEIPT BELOW!^FS\r\n^XZ";

        /// <summary>
        /// ZPL receipt template filled by GetZplReceipt. It carries the same ship-to, package and
        /// site tokens as the pickup tag.
        /// </summary>
        private string   zplReceipt =
"\r\n^XA^LH000,000\r\n^FO030,0030^A0N,40,40^FDDO NOT DETACH FROM PICKUP TAG ABOVE!^FS\r\n^FO180,0080^A0N,35,35^FDPICKUP TAG RECEIPT^FS\r\n^FO180,0120^A0N,30,30^FD{ShipToCompany}^FS\r\n^FO180,0155^A0N,30,30^FD{ShipToContact}^FS\r\n^FO180,0190^A0N,30,30^FD{ShipToAdd1}^FS\r\n^FO180,0225^A0N,30,30^FD{ShipToAdd2}^FS\r\n^FO180,0260^A0N,30,30^FD{ShipToAdd3}^FS\r\n^FO180,0295^A0N,30,30^FD{ShipToAdd4}^FS\r\n^FO180,0330^A0N,30,30^FD{ShipToAdd5}^FS\r\n^FO020,0385^A0N,35,35^FDSPEE-DEE BARCODE NO:^FS\r\n^FO520,0385^A0N,35,35^FDPKG:^FS\r\n^FO610,0385^ADN,36,10^FD{PackageSequence}^FS\r\n^FO020,0420^A0N,35,35^FD{HumanBarcode}^FS\r\n^FO520,0420^A0N,35,35^FDWT:^FS\r\n^FO610,0420^ADN,36,10^FD{ShipWeight}^FS\r\n^FO040,0485^A0N,35,30^FDSpee Dee Driver Use^FS\r\n^FO060,0560^A0N,30,25^FDPackage Condition:^FS\r\n^FO250,0580^GB450,0,3^FS\r\n^FO060,0625^A0N,30,25^FDPickup Date:^FS\r\n^FO190,0645^GB270,0,3^FS\r\n^FO060,0690^A0N,30,25^FDDriver's Signature:^FS\r\n^FO250,0710^GB450,0,3^FS\r\n^FO160,0750^A0N,50,50^FDPACKAGE RETURNED TO:^FS\r\n^FO030,0770^GB60,0,3^FS\r\n^FO690,0770^GB60,0,3^FS\r\n^FO030,0770^GB0,395,3^FS\r\n^FO030,1165^GB60,0,3^FS\r\n^FO693,1165^GB60,0,3^FS\r\n^FO750,0770^GB0,395,3^FS\r\n^FO060,0750^A0N,35,30^FD^FS\r\n^FO060,0790^A0N,35,30^FD^FS\r\n^FO060,0830^A0N,35,30^FD{SiteName}^FS\r\n^FO060,0870^A0N,35,30^FD{SiteContact}^FS\r\n^FO060,0910^A0N,35,30^FD{SiteAdd1}^FS\r\n^FO060,0950^A0N,35,30^FD{SiteAdd2}^FS\r\n^FO060,1070^A0N,55,55^FD{SiteCity}^FS\r\n^FO060,1135^A0N,35,30^FD^FS\r\n^FO500,1115^A0N,55,55^FD{SiteStateZip}^FS\r\n^FO750,1080^A0N,120,100^FD{Code}^FS\r\n^XZ\r\n                                    ";


        /// <summary>
        /// EPL pickup tag template. Even the fixed captions are tokens here, such as {PICKUPFROM}
        /// and {FooterNote}, so GetEplPickupTag must fill them with quoted literal text alongside
        /// the data.
        /// </summary>
        private string eplPickupTag =
"M132,5,5\r\n\r\nN\r\n\r\nQ1230,24\r\n\r\nR20,0\r\n\r\nD10\r\n\r\nS6\r\n\r\nZB\r\n\r\n\r\nA180,005,0,4,2,2,N,{PICKUPFROM}\r\n\r\nA200,055,0,4,1,1,N,{ShipToCompany}\r\n\r\nA200,090,0,4,1,1,N,{ShipToContact}\r\n\r\nA200,125,0,4,1,1,N,{ShipToAdd1}\r\n\r\nA200,160,0,4,1,1,N,{ShipToAdd5}\r\n\r\nA020,195,0,4,1,1,N,{DATEISSUEDLabel}\r\n\r\nA040,230,0,4,1,1,N,{DateIssued}\r\n\r\nA010,280,0,3,1,2,N,{SpeedBarcodeLabel}\r\n\r\nA485,280,0,3,1,2,N,{PackageSequence}\r\n\r\nA010,330,0,3,1,2,N,{HumanTrackingNumber}\r\n\r\nA485,330,0,3,1,2,N,{ShipWeight}\r\n\r\nB010,400,0,1,4,4,230,N,{MachineBarcode1}\r\n\r\nB760,400,1,1,4,4,100,N,{MachineBarcode2}\r\n\r\nA0250,640,0,1,1,1,N,{SoftwareVersion}\r\n\r\nA140,670,0,4,1,2,N,{ReturnToShip}\r\n\r\nLO005,700,100,5\r\n\r\nLO520,700,100,5\r\n\r\nLO005,1140,100,5\r\n\r\nLO520,1140,105,5\r\n\r\nLO005,700,5,440\r\n\r\nLO620,700,5,440\r\n\r\nA030,855,0,4,1,1,N,{SiteName}\r\n\r\nA030,890,0,4,1,1,N,{SiteContact}\r\n\r\nA030,925,0,4,1,1,N,{SiteAdd1}\r\n\r\nA030,960,0,4,1,1,N,{SiteAdd2}\r\n\r\nA030,1020,0,4,1,2,N,{SiteCity}\r\n\r\nA470,1080,0,4,1,2,N,{SiteStateZip}\r\n\r\nA640,1080,0,5,2,2,N,{Code}\r\n\r\nA015,1155,0,4,1,2,N,{FooterNote}\r\n\r\nP1\r\n\r\n\r\n";

        /// <summary>
        /// EPL receipt template filled by GetEplReceipt. Its header, driver-use and signature
        /// captions are tokens as well.
        /// </summary>
        private string eplReceipt =
"M132,5,5\r\n\r\nN\r\n\r\nQ1230,24\r\n\r\nR20,0\r\n\r\nD10\r\n\r\nS6\r\n\r\nZB\r\n\r\n\r\nA100,005,0,3,1,2,N,{HeaderLabel1}\r\n\r\nA200,045,0,3,1,2,N,{HeaderLabel2}\r\n\r\nA200,110,0,4,1,1,N,{ShipToCompany}\r\n\r\nA200,145,0,4,1,1,N,{ShipToContact}\r\n\r\nA200,180,0,4,1,1,N,{ShipToAdd1}\r\n\r\nA200,215,0,4,1,1,N,{ShipToAdd5}\r\n\r\nA010,290,0,3,1,2,N,{SpeedBarcodeLabel}\r\n\r\nA485,290,0,3,1,2,N,{PackageSequence}\r\n\r\nA010,340,0,3,1,2,N,{HumanTrackingNumber}\r\n\r\nA485,340,0,3,1,2,N,{ShipWeight}\r\n\r\nA010,450,0,3,1,2,N,{SpeeDeeDriverUseLabel}\r\n\r\nA030,510,0,4,1,1,N,{PackageCondition}\r\n\r\nLO320,530,390,5\r\n\r\nA030,570,0,4,1,1,N,{PickupDate}\r\n\r\nLO230,590,250,5\r\n\r\nA030,630,0,4,1,1,N,{DriversSignature}\r\n\r\nLO330,650,390,5\r\n\r\nA140,700,0,4,1,2,N,{PackageReturnedTo}\r\n\r\nLO005,730,100,5\r\n\r\nLO520,730,100,5\r\n\r\nLO005,1140,100,5\r\n\r\nLO520,1140,105,5\r\n\r\nLO005,730,5,410\r\n\r\nLO620,730,5,410\r\n\r\nA030,855,0,4,1,1,N,{SiteName}\r\n\r\nA030,890,0,4,1,1,N,{SiteContact}\r\n\r\nA030,925,0,4,1,1,N,{SiteAdd1}\r\n\r\nA030,960,0,4,1,1,N,{SiteAdd2}\r\n\r\nA030,1020,0,4,1,2,N,{SiteCity}\r\n\r\nA470,1080,0,4,1,2,N,{SiteStateZip}\r\n\r\nA640,1080,0,5,2,2,N,{Code}\r\n\r\nP1\r\n\r\n\r\n";

        /// <summary>
        /// Template used by GetDatamaxPickupTag. It begins with the STX control character and holds
        /// one record per line, each with a fixed numeric prefix followed by literal text or a
        /// token.
        /// </summary>
        private string datamaxPickupTag =
"\u0002L\r\nW\r\nD11\r\nH20\r\n141100005700095PICKUP FROM\r\n131100005500095{ShipToCompany}\r\n131100005300095{ShipToContact}\r\n131100005100095{ShipToAdd1}\r\n131100004800015DATE ISSUED\r\n131100004600025{DateIssued}\r\n131100004300015Spee-Dee Barcode No:\r\n131100004300240PKG:\r\n131100004300280{PackageSequence}\r\n131100004100015{HumanBarcode}\r\n131100004100240WT:\r\n131100004100280{ShipWeight}\r\n1e0310003050015{MachineBarcode1}\r\n2e0304004050350{MachineBarcode2}\r\n101200002950160PELRETO 4.0.00 DPM200DPI 06/10\r\n141100002500070RETURN TO SHIPPER:\r\n1X1100002600010L030002\r\n1X1100000400010L030002\r\n1X1100000420010L002218\r\n1X1100002600300L030002\r\n1X1100000400300L030002\r\n1X1100000420328L002218\r\n131100002040025\r\n131100001840025\r\n131100001640025\r\n131100001790025{SiteName}\r\n131100001590025{SiteContact}\r\n131100001390025{SiteAdd1}\r\n131100001190025{SiteAdd2}\r\n141100000720025{SiteCity}\r\n141100000490235{SiteStateZip}\r\n131100000100035DO NOT DETACH FROM RECEIPT BELOW!\r\n14320000025033005\r\nE\r\n";

        /// <summary>
        /// Template used by GetDatamaxReceipt. Its ship-to block has only the company, contact and
        /// first address tokens.
        /// </summary>
        private string datamaxReceipt =
"\u0002L\r\nW\r\nD11\r\nH20\r\n141100005650020DO NOT DETACH FROM PICKUP TAG ABOVE\r\n141100005400095PICKUP TAG RECEIPT\r\n131100005200095{ShipToCompany}\r\n131100005000095{ShipToContact}\r\n131100004800095{ShipToAdd1}\r\n131100004300015Spee-Dee Barcode No:\r\n131100004300240PKG:\r\n131100004300280{PackageSequence}\r\n131100004100015{HumanBarcode}\r\n131100004100240WT:\r\n131100004100280{ShipWeight}\r\n131100003750015Spee Dee Driver Use\r\n121100003450020Package Condition:\r\n1X1100003450125L200001\r\n121100003150020Pickup Date:\r\n1X1100003150095L130001\r\n121100002850020Driver Signature's:\r\n1X1100002850130L200001\r\n141100002300070PACKAGE RETURNED TO:\r\n1X1100002400010L030002\r\n1X1100000200010L030002\r\n1X1100000220010L002218\r\n1X1100002400300L030002\r\n1X1100000200300L030002\r\n1X1100000220328L002218\r\n131100001590025{SiteName}\r\n131100001390025{SiteContact}\r\n131100001190025{SiteAdd1}\r\n131100000990025{SiteAdd2}\r\n141100000520025{SiteCity}\r\n141100000290235{SiteStateZip}\r\n14320000025033005\r\nE\r\n";

        /// <summary>
        /// Leaves every data field null except code. So ShipToContact and ShipToAdd1 to ShipToAdd5
        /// must be set before any Get call, because CompactShipToLines calls Trim on each of them.
        /// </summary>
        public SpeeDeePickupTagLabel()
        {
        }

        /// <summary>
        /// This and the following properties are plain get/set pairs with no checks; a null value
        /// is stored as given.
        /// </summary>
        public string ShipToCompany
        {
            get { return this.shipToCompany; }
            set { this.shipToCompany = value; }
        }

        public string ShipToContact
        {
            get { return this.shipToContact; }
            set { this.shipToContact = value; }
        }

        public string ShipToAdd1
        {
            get { return this.shipToAdd1; }
            set { this.shipToAdd1 = value; }
        }

        public string ShipToAdd2
        {
            get { return this.shipToAdd2; }
            set { this.shipToAdd2 = value; }
        }

        public string ShipToAdd3
        {
            get { return this.shipToAdd3; }
            set { this.shipToAdd3 = value; }
        }

        public string ShipToAdd4
        {
            get { return this.shipToAdd4; }
            set { this.shipToAdd4 = value; }
        }

        public string ShipToAdd5
        {
            get { return this.shipToAdd5; }
            set { this.shipToAdd5 = value; }
        }

        public string DateIssued
        {
            get { return this.dateIssued; }
            set { this.dateIssued = value; }
        }

        public string PackageSequence
        {
            get { return this.packageSequence; }
            set { this.packageSequence = value; }
        }

        public string HumanBarcode
        {
            get { return this.humanBarcode; }
            set { this.humanBarcode = value; }
        }

        public string ShipWeight
        {
            get { return this.shipWeight; }
            set { this.shipWeight = value; }
        }

        public string MachineBarcode
        {
            get { return this.machineBarcode; }
            set { this.machineBarcode = value; }
        }

        public string SiteName
        {
            get { return this.siteName; }
            set { this.siteName = value; }
        }

        public string SiteContact
        {
            get { return this.siteContact; }
            set { this.siteContact = value; }
        }

        public string SiteAdd1
        {
            get { return this.siteAdd1; }
            set { this.siteAdd1 = value; }
        }

        public string SiteAdd2
        {
            get { return this.siteAdd2; }
            set { this.siteAdd2 = value; }
        }

        public string SiteCity
        {
            get { return this.siteCity; }
            set { this.siteCity = value; }
        }

        public string SiteStateZip
        {
            get { return this.siteStateZip; }
            set { this.siteStateZip = value; }
        }

        public string Code
        {
            get { return this.code; }
            // The only property that normalises its input: null becomes an empty string.
            set { this.code = value ?? string.Empty; }
        }

        /// <summary>
        /// Fills shipToLines from the properties, then copies each non-empty entry, keeping order,
        /// into the next free slot of compactShipToLines. Example: company "A", contact "", Add1
        /// "B", Add2 to Add4 "" and Add5 "C" give compact slots 0, 1 and 2 as A, B and C. Slots
        /// after the last one copied are not written by this method, so on a first call they stay
        /// null.
        /// </summary>
        private void CompactShipToLines()
        {
            // Trim throws NullReferenceException if ShipToContact or any of ShipToAdd1 to
            // ShipToAdd5 is null, so all six must be set first.
            this.shipToLines[6] = this.ShipToAdd5.Trim();
            this.shipToLines[5] = this.ShipToAdd4.Trim();
            this.shipToLines[4] = this.ShipToAdd3.Trim();
            this.shipToLines[3] = this.ShipToAdd2.Trim();
            this.shipToLines[2] = this.ShipToAdd1.Trim();
            this.shipToLines[1] = this.ShipToContact.Trim();
            // The company is stored untrimmed. A company made only of spaces therefore counts as
            // non-empty in the loop below and keeps slot 0.
            this.shipToLines[0] = ShipToCompany;
            // num walks shipToLines; num2 counts the lines kept so far and is the next write index
            // into compactShipToLines, so num2 never exceeds num.
            int num = 0;
            int num2 = 0;
            for (; num < 7; num++)
            {
                // Only the exact empty string is skipped. A null company passes this test and is
                // copied like any other line.
                if (shipToLines[num] != "")
                {
                    // Writing at num2 rather than num is what closes the gaps: the third non-empty
                    // line lands in slot 2 wherever it came from.
                    this.compactShipToLines[num2] = this.shipToLines[num];
                    num2++;
                }
            }
        }

        /// <summary>
        /// Copies the four site properties unchanged into siteLines, then writes each non-empty one
        /// into reversedSiteLines starting at index 3 and moving down. Example: name "N", contact
        /// "", Add1 "X" and Add2 "Y" give reversedSiteLines[3] = N, [2] = X and [1] = Y, with [0]
        /// left as it was.
        /// </summary>
        private void CompactSiteLines()
        {
            // There is no Trim here, so null site values do not throw; a null also passes the !=
            // "" test below.
            this.siteLines[0] = SiteName;
            this.siteLines[1] = SiteContact;
            this.siteLines[2] = SiteAdd1;
            this.siteLines[3] = SiteAdd2;
            int num = 0;
            int num2 = 0;
            for (; num < 4; num++)
            {
                // Same rule as the ship-to loop: only the exact empty string is dropped.
                if (siteLines[num] != "")
                {
                    // 3 - num2 stays within 0 to 3 because at most four lines can pass the test.
                    this.reversedSiteLines[3 - num2] = this.siteLines[num];
                    num2++;
                }
            }
        }

        /// <summary>
        /// Runs both compaction steps, then replaces each token in zplPickupTag and returns the
        /// filled text. Ship-to tokens come from compactShipToLines, while site tokens come
        /// straight from the properties. The replacements run one after another over the whole
        /// string, so a value that itself contains a later token, such as the text {SiteName},
        /// would be rewritten by the later step.
        /// </summary>
        public string GetZplPickupTag()
        {
            // Must run before the replacements, since they read compactShipToLines, which is
            // rebuilt here from the current properties.
            CompactShipToLines();
            CompactSiteLines();
            // String.Replace returns a new string, and assigning it back to the field keeps each
            // substitution. A null new value removes the token instead of inserting text.
            zplPickupTag = zplPickupTag.Replace("{ShipToCompany}", compactShipToLines[0]);
            zplPickupTag = zplPickupTag.Replace("{ShipToContact}", compactShipToLines[1]);
            zplPickupTag = zplPickupTag.Replace("{ShipToAdd1}", compactShipToLines[2]);
            zplPickupTag = zplPickupTag.Replace("{ShipToAdd2}", compactShipToLines[3]);
            zplPickupTag = zplPickupTag.Replace("{ShipToAdd3}", compactShipToLines[4]);
            zplPickupTag = zplPickupTag.Replace("{ShipToAdd4}", compactShipToLines[5]);
            zplPickupTag = zplPickupTag.Replace("{ShipToAdd5}", compactShipToLines[6]);
            zplPickupTag = zplPickupTag.Replace("{DateIssued}", DateIssued);
            zplPickupTag = zplPickupTag.Replace("{PackageSequence}", PackageSequence);
            zplPickupTag = zplPickupTag.Replace("{HumanBarcode}", HumanBarcode);
            zplPickupTag = zplPickupTag.Replace("{ShipWeight}", ShipWeight);
            // Both barcode tokens receive the same MachineBarcode value.
            zplPickupTag = zplPickupTag.Replace("{MachineBarcode1}", MachineBarcode);
            zplPickupTag = zplPickupTag.Replace("{MachineBarcode2}", MachineBarcode);
            zplPickupTag = zplPickupTag.Replace("{SiteName}", SiteName);
            zplPickupTag = zplPickupTag.Replace("{SiteContact}", SiteContact);
            zplPickupTag = zplPickupTag.Replace("{SiteAdd1}", SiteAdd1);
            zplPickupTag = zplPickupTag.Replace("{SiteAdd2}", SiteAdd2);
            zplPickupTag = zplPickupTag.Replace("{SiteCity}", SiteCity);
            zplPickupTag = zplPickupTag.Replace("{SiteStateZip}", SiteStateZip);
            // Code is never null because of its setter, so {Code} is always replaced by a string,
            // possibly an empty one.
            zplPickupTag = zplPickupTag.Replace("{Code}", Code);
            // The returned string is the same one now stored in zplPickupTag.
            return this.zplPickupTag;
        }

        /// <summary>
        /// Same steps as GetZplPickupTag, applied to zplReceipt. A token that does not occur in
        /// this template leaves the text unchanged.
        /// </summary>
        public string GetZplReceipt()
        {
            CompactShipToLines();
            CompactSiteLines();
            zplReceipt = zplReceipt.Replace("{ShipToCompany}", compactShipToLines[0]);
            zplReceipt = zplReceipt.Replace("{ShipToContact}", compactShipToLines[1]);
            zplReceipt = zplReceipt.Replace("{ShipToAdd1}", compactShipToLines[2]);
            zplReceipt = zplReceipt.Replace("{ShipToAdd2}", compactShipToLines[3]);
            zplReceipt = zplReceipt.Replace("{ShipToAdd3}", compactShipToLines[4]);
            zplReceipt = zplReceipt.Replace("{ShipToAdd4}", compactShipToLines[5]);
            zplReceipt = zplReceipt.Replace("{ShipToAdd5}", compactShipToLines[6]);
            zplReceipt = zplReceipt.Replace("{DateIssued}", DateIssued);
            zplReceipt = zplReceipt.Replace("{PackageSequence}", PackageSequence);
            zplReceipt = zplReceipt.Replace("{HumanBarcode}", HumanBarcode);
            zplReceipt = zplReceipt.Replace("{ShipWeight}", ShipWeight);
            zplReceipt = zplReceipt.Replace("{MachineBarcode1}", MachineBarcode);
            zplReceipt = zplReceipt.Replace("{MachineBarcode2}", MachineBarcode);
            zplReceipt = zplReceipt.Replace("{SiteName}", SiteName);
            zplReceipt = zplReceipt.Replace("{SiteContact}", SiteContact);
            zplReceipt = zplReceipt.Replace("{SiteAdd1}", SiteAdd1);
            zplReceipt = zplReceipt.Replace("{SiteAdd2}", SiteAdd2);
            zplReceipt = zplReceipt.Replace("{SiteCity}", SiteCity);
            zplReceipt = zplReceipt.Replace("{SiteStateZip}", SiteStateZip);
            zplReceipt = zplReceipt.Replace("{Code}", Code);
            return this.zplReceipt;
        }

        /// <summary>
        /// Follows the ZPL pattern, but every value, including fixed captions, is wrapped in quote
        /// before it replaces its token. Site tokens come from siteLines, which holds the raw
        /// property values, so the site block is printed uncompacted. Ship-to tokens still come
        /// from compactShipToLines.
        /// </summary>
        public string GetEplPickupTag()
        {
            CompactShipToLines();
            CompactSiteLines();
            // Captions are tokens in the EPL template, so their text is supplied here rather than
            // in the template.
            eplPickupTag = eplPickupTag.Replace("{PICKUPFROM}", quote + "PICKUP FROM" + quote);
            eplPickupTag = eplPickupTag.Replace("{ShipToCompany}", quote + compactShipToLines[0] + quote);
            eplPickupTag = eplPickupTag.Replace("{ShipToContact}", quote + compactShipToLines[1] + quote);
            eplPickupTag = eplPickupTag.Replace("{ShipToAdd1}", quote + compactShipToLines[2] + quote);
            eplPickupTag = eplPickupTag.Replace("{ShipToAdd2}", quote + compactShipToLines[3] + quote);
            eplPickupTag = eplPickupTag.Replace("{DATEISSUEDLabel}", quote + "DATE ISSUED" + quote);
            eplPickupTag = eplPickupTag.Replace("{DateIssued}", quote + DateIssued + quote);
            eplPickupTag = eplPickupTag.Replace("{SpeedBarcodeLabel}", quote + "Spee-Dee Barcode No:" + quote);
            // The prefix goes inside the quotes. For example, PackageSequence "1 of 2" becomes the
            // token text "PKG: 1 of 2" with a double quote on each side.
            eplPickupTag = eplPickupTag.Replace("{PackageSequence}", quote + "PKG: " + PackageSequence + quote);
            eplPickupTag = eplPickupTag.Replace("{HumanTrackingNumber}", quote + HumanBarcode + quote);
            // Built the same way as the package line: ShipWeight "5" yields the quoted text WT: 5.
            eplPickupTag = eplPickupTag.Replace("{ShipWeight}", quote + "WT: " + ShipWeight + quote);
            eplPickupTag = eplPickupTag.Replace("{MachineBarcode1}", quote + MachineBarcode + quote);
            eplPickupTag = eplPickupTag.Replace("{MachineBarcode2}", quote + MachineBarcode + quote);
            eplPickupTag = eplPickupTag.Replace("{SoftwareVersion}", quote + "PELRETO 4.0.00 Z200DPI 06/10" + quote);
            eplPickupTag = eplPickupTag.Replace("{ReturnToShip}", quote + "RETURN TO SHIPPER:" + quote);
            // siteLines holds the site properties in name, contact, Add1 and Add2 order, filled by
            // CompactSiteLines just above.
            eplPickupTag = eplPickupTag.Replace("{SiteName}", quote + siteLines[0] + quote);
            eplPickupTag = eplPickupTag.Replace("{SiteContact}", quote + siteLines[1] + quote);
            eplPickupTag = eplPickupTag.Replace("{SiteAdd1}", quote + siteLines[2] + quote);
            eplPickupTag = eplPickupTag.Replace("{SiteAdd2}", quote + siteLines[3] + quote);
            // SiteCity and SiteStateZip are not in siteLines and are read from the properties
            // directly.
            eplPickupTag = eplPickupTag.Replace("{SiteCity}", quote + SiteCity + quote);
            eplPickupTag = eplPickupTag.Replace("{SiteStateZip}", quote + SiteStateZip + quote);
            eplPickupTag = eplPickupTag.Replace("{Code}", quote + Code + quote);
            eplPickupTag = eplPickupTag.Replace("{FooterNote}", quote + "DO NOT DETACH FROM RECEIPT BELOW!" + quote);
            return this.eplPickupTag;
        }

        /// <summary>
        /// Same quoting pattern over eplReceipt, with its own captions for the header, the return
        /// box and the driver-use section.
        /// </summary>
        public string GetEplReceipt()
        {
            CompactShipToLines();
            CompactSiteLines();
            // The two header captions fill the first two text commands of the receipt template.
            eplReceipt = eplReceipt.Replace("{HeaderLabel1}", quote + "DO NOT DETACH FROM PICKUP TAG ABOVE!" + quote);
            eplReceipt = eplReceipt.Replace("{HeaderLabel2}", quote + "PICKUP TAG RECEIPT" + quote);
            eplReceipt = eplReceipt.Replace("{ShipToCompany}", quote + compactShipToLines[0] + quote);
            eplReceipt = eplReceipt.Replace("{ShipToContact}", quote + compactShipToLines[1] + quote);
            eplReceipt = eplReceipt.Replace("{ShipToAdd1}", quote + compactShipToLines[2] + quote);
            eplReceipt = eplReceipt.Replace("{ShipToAdd2}", quote + compactShipToLines[3] + quote);
            eplReceipt = eplReceipt.Replace("{DATEISSUEDLabel}", quote + "DATE ISSUED" + quote);
            eplReceipt = eplReceipt.Replace("{DateIssued}", quote + DateIssued + quote);
            eplReceipt = eplReceipt.Replace("{SpeedBarcodeLabel}", quote + "Spee-Dee Barcode No:" + quote);
            eplReceipt = eplReceipt.Replace("{PackageSequence}", quote + "PKG: " + PackageSequence + quote);
            eplReceipt = eplReceipt.Replace("{HumanTrackingNumber}", quote + HumanBarcode + quote);
            eplReceipt = eplReceipt.Replace("{ShipWeight}", quote + "WT: " + ShipWeight + quote);
            eplReceipt = eplReceipt.Replace("{MachineBarcode1}", quote + MachineBarcode + quote);
            eplReceipt = eplReceipt.Replace("{MachineBarcode2}", quote + MachineBarcode + quote);
            eplReceipt = eplReceipt.Replace("{SoftwareVersion}", quote + "PELRETO 4.0.00 Z200DPI 06/10" + quote);
            eplReceipt = eplReceipt.Replace("{PackageReturnedTo}", quote + "PACKAGE RETURNED TO:" + quote);
            eplReceipt = eplReceipt.Replace("{SiteName}", quote + siteLines[0] + quote);
            eplReceipt = eplReceipt.Replace("{SiteContact}", quote + siteLines[1] + quote);
            eplReceipt = eplReceipt.Replace("{SiteAdd1}", quote + siteLines[2] + quote);
            eplReceipt = eplReceipt.Replace("{SiteAdd2}", quote + siteLines[3] + quote);
            eplReceipt = eplReceipt.Replace("{SiteCity}", quote + SiteCity + quote);
            eplReceipt = eplReceipt.Replace("{SiteStateZip}", quote + SiteStateZip + quote);
            eplReceipt = eplReceipt.Replace("{Code}", quote + Code + quote);
            // Each token name occurs once in this chain, so these caption replacements can run
            // last without affecting the data lines.
            eplReceipt = eplReceipt.Replace("{SpeeDeeDriverUseLabel}", quote + "Spee Dee Driver Use" + quote);
            eplReceipt = eplReceipt.Replace("{PackageCondition}", quote + "Package Condition:" + quote);
            eplReceipt = eplReceipt.Replace("{PickupDate}", quote + "Pickup Date:" + quote);
            eplReceipt = eplReceipt.Replace("{DriversSignature}", quote + "Driver's Signature:" + quote);
            return this.eplReceipt;
        }

        /// <summary>
        /// Fills datamaxPickupTag with bare values, as the ZPL methods do. Only the first four
        /// compacted ship-to slots are inserted here.
        /// </summary>
        public string GetDatamaxPickupTag()
        {
            CompactShipToLines();
            CompactSiteLines();
            datamaxPickupTag = datamaxPickupTag.Replace("{ShipToCompany}", compactShipToLines[0]);
            datamaxPickupTag = datamaxPickupTag.Replace("{ShipToContact}", compactShipToLines[1]);
            datamaxPickupTag = datamaxPickupTag.Replace("{ShipToAdd1}", compactShipToLines[2]);
            datamaxPickupTag = datamaxPickupTag.Replace("{ShipToAdd2}", compactShipToLines[3]);
            // The date is inserted without quotes or formatting, exactly as DateIssued holds it.
            datamaxPickupTag = datamaxPickupTag.Replace("{DateIssued}", DateIssued);
            datamaxPickupTag = datamaxPickupTag.Replace("{PackageSequence}", PackageSequence);
            datamaxPickupTag = datamaxPickupTag.Replace("{HumanBarcode}", HumanBarcode);
            datamaxPickupTag = datamaxPickupTag.Replace("{ShipWeight}", ShipWeight);
            datamaxPickupTag = datamaxPickupTag.Replace("{MachineBarcode1}", MachineBarcode);
            datamaxPickupTag = datamaxPickupTag.Replace("2e0304004050350{MachineBarcode2}", MachineBarcode);
            // Site tokens are filled from the properties, so blank site lines stay blank in place.
            datamaxPickupTag = datamaxPickupTag.Replace("{SiteName}", SiteName);
            datamaxPickupTag = datamaxPickupTag.Replace("{SiteContact}", SiteContact);
            datamaxPickupTag = datamaxPickupTag.Replace("{SiteAdd1}", SiteAdd1);
            datamaxPickupTag = datamaxPickupTag.Replace("{SiteAdd2}", SiteAdd2);
            datamaxPickupTag = datamaxPickupTag.Replace("{SiteCity}", SiteCity);
            datamaxPickupTag = datamaxPickupTag.Replace("{SiteStateZip}", SiteStateZip);
            datamaxPickupTag = datamaxPickupTag.Replace("{Code}", Code);
            return this.datamaxPickupTag;
        }

        /// <summary>
        /// Same pattern over datamaxReceipt. Its ship-to block takes compactShipToLines slots 0 to
        /// 3, and its site block is filled from the properties.
        /// </summary>
        public string GetDatamaxReceipt()
        {
            CompactShipToLines();
            CompactSiteLines();
            datamaxReceipt = datamaxReceipt.Replace("{ShipToCompany}", compactShipToLines[0]);
            datamaxReceipt = datamaxReceipt.Replace("{ShipToContact}", compactShipToLines[1]);
            datamaxReceipt = datamaxReceipt.Replace("{ShipToAdd1}", compactShipToLines[2]);
            datamaxReceipt = datamaxReceipt.Replace("{ShipToAdd2}", compactShipToLines[3]);
            datamaxReceipt = datamaxReceipt.Replace("{DateIssued}", DateIssued);
            datamaxReceipt = datamaxReceipt.Replace("{PackageSequence}", PackageSequence);
            datamaxReceipt = datamaxReceipt.Replace("{HumanBarcode}", HumanBarcode);
            datamaxReceipt = datamaxReceipt.Replace("{ShipWeight}", ShipWeight);
            datamaxReceipt = datamaxReceipt.Replace("{MachineBarcode1}", MachineBarcode);
            datamaxReceipt = datamaxReceipt.Replace("2e0304004050350{MachineBarcode2}", "");
            // Null site properties remove their tokens, because Replace treats a null new value as
            // removal.
            datamaxReceipt = datamaxReceipt.Replace("{SiteName}", SiteName);
            datamaxReceipt = datamaxReceipt.Replace("{SiteContact}", SiteContact);
            datamaxReceipt = datamaxReceipt.Replace("{SiteAdd1}", SiteAdd1);
            datamaxReceipt = datamaxReceipt.Replace("{SiteAdd2}", SiteAdd2);
            datamaxReceipt = datamaxReceipt.Replace("{SiteCity}", SiteCity);
            datamaxReceipt = datamaxReceipt.Replace("{SiteStateZip}", SiteStateZip);
            datamaxReceipt = datamaxReceipt.Replace("{Code}", Code);
            // Returns the field itself, which now holds the filled receipt text.
            return this.datamaxReceipt;
        }
    }
}
