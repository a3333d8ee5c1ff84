using System;
using WeltaZo.Core;
#if UNBUILT_NAMESPACES // no built file declares the namespaces of these using lines
using WeltaZo.Core.Main;
using WeltaZo.Configuration.Sites;
#endif

namespace CourierModule
{
    internal class ZebraLabel
    {
        private const string ZebraReInit = "M132,5,5\n" +
                                            "N\n" +
                                            "Q1230,24\n" +
                                            "R20,0\n" +
                                            "D10\n" +
                                            "S6\n" +
                                            "ZB\n";

        private const string ZebraFooter = "A0550,1190,0,1,1,1,N,\"PELRETO V4.0 E200DPI 10/09\"\n" +
                                            "P1\n\r";

        private string accountNumber;
        private string siteCode;
        private string shipFromContact;
        private string shipFromAdd1;
        private string shipFromCity;
        private string shipFromState;
        private string shipFromZip;
        private string shipFromPhone;
        private string zone;
        private string orderNumber;
        private string trackingNumber;
        private string weight;
        private string shipToContact;
        private string shipCustNo;
        private string shipToCompany;
        private string shipToAdd1;
        private string shipToAdd2;
        private string shipToAdd3;
        private string shipToCity;
        private string shipToState;
        private string shipToZip;
        private string shipToPhone;
        private string refNum;
        private string shipToCountryName;
        private string pkgCt;
        private string pkgID;
        private string shipToCountryISO;
        private string route;
        private string hubCode;
        private string id;

        public string AccountNumber
        {
            get { return accountNumber; }
            set { accountNumber = value; }
        }

        public string SiteCode
        {
            get { return siteCode; }
            set { siteCode = value; }
        }

        public string ShipFromContact
        {
            get { return shipFromContact; }
            set { shipFromContact = value; }
        }

        public string ShipFromAdd1
        {
            get { return shipFromAdd1; }
            set { shipFromAdd1 = value; }
        }

        public string ShipFromCity
        {
            get { return shipFromCity; }
            set { shipFromCity = value; }
        }

        public string ShipFromState
        {
            get { return shipFromState; }
            set { shipFromState = value; }
        }

        public string ShipFromZip
        {
            get { return shipFromZip; }
            set { shipFromZip = value; }
        }

        public string ShipFromPhone
        {
            get { return shipFromPhone; }
            set { shipFromPhone = value; }
        }

        public string Zone
        {
            get { return zone; }
            set { zone = value; }
        }

        public string OrderNumber
        {
            get { return orderNumber; }
            set { orderNumber = value; }
        }

        public string TrackingNumber
        {
            get { return trackingNumber; }
            set { trackingNumber = value; }
        }

        public string Weight
        {
            get { return weight; }
            set { weight = value; }
        }

        public string ShipToContact
        {
            get { return shipToContact; }
            set { shipToContact = value; }
        }

        public string ShipCustNo
        {
            get { return shipCustNo; }
            set { shipCustNo = value; }
        }

        public string ShipToCompany
        {
            get { return shipToCompany; }
            set { shipToCompany = value; }
        }

        public string ShipToAdd1
        {
            get { return shipToAdd1; }
            set { shipToAdd1 = value; }
        }

        public string ShipToAdd2
        {
            get { return shipToAdd2; }
            set { shipToAdd2 = value; }
        }

        public string ShipToAdd3
        {
            get { return shipToAdd3; }
            set { shipToAdd3 = value; }
        }

        public string ShipToCity
        {
            get { return shipToCity; }
            set { shipToCity = value; }
        }

        public string ShipToState
        {
            get { return shipToState; }
            set { shipToState = value; }
        }

        public string ShipToZip
        {
            get { return shipToZip; }
            set { shipToZip = value; }
        }

        public string ShipToPhone
        {
            get { return shipToPhone; }
            set { shipToPhone = value; }
        }

        public string RefNum
        {
            get { return refNum; }
            set { refNum = value; }
        }

        public string ShipToCountryName
        {
            get { return shipToCountryName; }
            set { shipToCountryName = value; }
        }

        public string PkgCt
        {
            get { return pkgCt; }
            set { pkgCt = value; }
        }

        public string PkgID
        {
            get { return pkgID; }
            set { pkgID = value; }
        }

        public string ShipToCountryISO
        {
            get { return shipToCountryISO; }
            set { shipToCountryISO = value; }
        }

        public string Route
        {
            get { return route; }
            set { route = value; }
        }

        public string HubCode
        {
            get { return hubCode; }
            set { hubCode = value; }
        }

        public string ID
        {
            get { return id; }
            set { id = value; }
        }

        /// <summary>
        /// Builds the label in the EPL printer language: the fixed setup block, the sender block,
        /// then the recipient lines, which are laid out from the bottom up.
        /// </summary>
        public string ZebraE2003()
        {
            string zebraString = string.Empty;
            int nextPos = 0;
            zebraString = ZebraReInit +
                           "A010,020,0,2,1,1,N,\"" + SiteCode + "\"\n" +
                           "A010,040,0,2,1,1,N,\"" + ShipFromAdd1 + "\"\n" +
                           "A010,060,0,2,1,1,N,\"" + ShipFromCity + ", " + ShipFromState + " " + ShipFromZip + "\"\n" +
                           "A010,080,0,2,1,1,N,\"" + ShipFromPhone + "\"\n" +
                           "A0400,040,0,2,1,1,N,\"" + Weight + " LBS\"\n" +
                           "A0550,040,0,2,1,1,N,\"" + PkgID + " of " + PkgCt + "\"\n" +
                           "A010,143,0,3,1,2,N,\"SHIP\"\n" +
                           "A010,190,0,3,1,2,N,\"TO:\"\n";

            // Recipient lines are placed upward from y=283, 35 dots apart, so the last field that
            // is present sits highest. With all six present they land at 283, 248, 213, 178, 143
            // and 108.
            nextPos = 283;
            // Trim() throws if the value is null, so every recipient field read here must be at
            // least an empty string.
            if (ShipToAdd2.Trim().Length > 0)
            {
                zebraString = zebraString + "A140," + nextPos + ",0,2,1,2,N,\"" + ShipToAdd2 + "\"\n";
                nextPos = nextPos - 35;
            }

            if (ShipToAdd1.Trim().Length > 0)
            {
                zebraString = zebraString + "A140," + nextPos + ",0,2,1,2,N,\"" + ShipToAdd1 + "\"\n";
                nextPos = nextPos - 35;
            }

            if (ShipToCompany.Trim().Length > 0)
            {
                zebraString = zebraString + "A140," + nextPos + ",0,2,1,2,N,\"" + ShipToCompany + "\"\n";
                nextPos = nextPos - 35;
            }

            if (ShipToPhone.Trim().Length > 0)
            {
                zebraString = zebraString + "A140," + nextPos + ",0,2,1,2,N,\"" + ShipToPhone + "\"\n";
                nextPos = nextPos - 35;
            }

            if (ShipToContact.Trim().Length > 0)
            {
                zebraString = zebraString + "A140," + nextPos + ",0,2,1,2,N,\"" + ShipToContact + "\"\n";
                nextPos = nextPos - 35;
            }

            if (ShipCustNo.Trim().Length > 0)
            {
                zebraString = zebraString + "A140," + nextPos + ",0,2,1,2,N,\"" + ShipCustNo + "\"\n";
                nextPos = nextPos - 35;
            }

            // The city/state/ZIP line is fixed at y=318, just below the first stacked line at 283,
            // whatever number of lines above it were printed.
            zebraString = zebraString + "A140,318,0,4,1,2,N,\"" + ShipToCity + ", " + ShipToState + " " + ShipToZip + "\"\n" +
                           "LE010,380,790,3\n\r" +
                           "A040,405,0,2,1,2,N,\"SHIP TO CODE (420) \"\n" +
                           "A428,405,0,3,3,3,N,\"" + ShipToZip + "\"\n" +
                           "B075,460,0,1,4,4,102,N,\"420" + ShipToZip + "\"\n" +
                           "LE010,580,790,12\n\r" +
                           "A0010,600,0,2,2,3,N,\"PRESTIGE DELIVERY SYSTEMS\"\n" +
                           "A0010,720,0,2,1,2,N,\"TRACKING #: " + TrackingNumber + "\"\n" +
                           "LE010,775,790,3\n\r" +
                           "B0114,810,0,1,4,4,170,N,\"" + TrackingNumber + "\"\n" +
                           "LE010,1005,790,12\n\r" +
                           "A010,1040,0,2,1,1,N,\"REF: " + RefNum + "\"\n" +
                           ZebraFooter;

            return zebraString;
        }

        /// <summary>
        /// Builds the 4x6 label in the ZPL printer language. Empty fields are packed out first so
        /// that the fixed print positions hold no gaps.
        /// </summary>
        public string ZebraS4X6()
        {
            string zebraString;
            string[] senderBlock = new string[5];
            string[] sender = new string[5];
            string[] recipientBlock = new string[7];
            string[] toBlock = new string[7];
            int i;
            int j;

            senderBlock[0] = SiteCode;
            // SiteCode fills both slot 0 and slot 1, and only sender[0], [2], [3] and [4] are
            // printed. If any sender field is empty, the packing shifts which values reach those
            // printed slots.
            senderBlock[1] = SiteCode;
            senderBlock[2] = ShipFromAdd1;
            senderBlock[3] = ShipFromCity + ", " + ShipFromState + " " + ShipFromZip;
            senderBlock[4] = ShipFromPhone;

            i = 0;
            j = 0;
            for (i = 0; i < 5; i++)
            {
                // Only "" counts as empty here, so null and whitespace-only values are kept and
                // take up a slot.
                if (senderBlock[i] != "")
                {
                    sender[j] = senderBlock[i];
                    j = j + 1;
                }
            }

            recipientBlock[0] = ShipToCity + " " + ShipToState + " " + ShipToZip;
            recipientBlock[1] = ShipToAdd3;
            recipientBlock[2] = ShipToAdd2;
            recipientBlock[3] = ShipToAdd1;
            recipientBlock[4] = ShipToCompany;
            recipientBlock[5] = ShipToPhone;
            recipientBlock[6] = ShipToContact;

            i = 0;
            j = 0;
            for (i = 0; i < 7; i++)
            {
                if (recipientBlock[i] != "")
                {
                    // Filling from index 6 downward reverses the order, so the city line lands in
                    // toBlock[6], which is printed largest at y=328. Slots that are not filled
                    // stay null and print as blank fields.
                    toBlock[6 - j] = recipientBlock[i];
                    j = j + 1;
                }
            }

            zebraString = "";
            zebraString = zebraString + "^XA" + "^LH000,000" + "^PRD";
            zebraString = zebraString + "^FO020,0010" + "^ADN,18,10" + "^FD" + sender[0] + "^FS";
            zebraString = zebraString + "^FO020,0030" + "^ADN,18,10" + "^FD" + sender[2] + "^FS";
            zebraString = zebraString + "^FO020,0050" + "^ADN,18,10" + "^FD" + sender[3] + "^FS";
            zebraString = zebraString + "^FO020,0070" + "^ADN,18,10" + "^FD" + sender[4] + "^FS";
            zebraString = zebraString + "^FO020,0142" + "^A0N,45,38" + "^FD" + "SHIP" + "^FS";
            zebraString = zebraString + "^FO020,0182" + "^A0N,45,38" + "^FD" + "TO:" + "^FS";
            zebraString = zebraString + "^FO170,0131" + "^ADN,18,10" + "^FD" + toBlock[0] + "^FS";
            zebraString = zebraString + "^FO170,0151" + "^ADN,36,10" + "^FD" + toBlock[1] + "^FS";
            zebraString = zebraString + "^FO170,0186" + "^ADN,36,10" + "^FD" + toBlock[2] + "^FS";
            zebraString = zebraString + "^FO170,0221" + "^ADN,36,10" + "^FD" + toBlock[3] + "^FS";
            zebraString = zebraString + "^FO170,0256" + "^ADN,36,10" + "^FD" + toBlock[4] + "^FS";
            zebraString = zebraString + "^FO170,0291" + "^ADN,36,10" + "^FD" + toBlock[5] + "^FS";
            zebraString = zebraString + "^FO168,0328" + "^A0N,60,38" + "^FD" + toBlock[6] + "^FS";

            // An exact, case-sensitive match decides which path runs. Any other country name
            // prints the country and skips the routing barcode.
            if (ShipToCountryName != "UNITED STATES")
            {
                zebraString = zebraString + "^FO168,0380" + "^A0N,60,38" + "^FD" + ShipToCountryName + "^FS";
            }
            else
            {
                zebraString = zebraString + "^FO000,0380" + "^GB820,0,3^FS";
                zebraString = zebraString + "^FO070,0410" + "^ADN,36,10" + "^FDSHIP TO CODE (420)^FS";
                // Substring(0, 5) throws when the ZIP is shorter than five characters, so a US
                // label needs at least a five-digit postal code.
                zebraString = zebraString + "^FO370,0410" + "^A0N,100,90" + "^FD" + ShipToZip.Substring(0, 5) + "^FS";
                // ">;" switches the Code 128 barcode into its numeric subset before the "420"+ZIP
                // data.
                zebraString = zebraString + "^FO060,0470" + "^BY3,2.0" + "^BCN,120,N,N" + "^FD" + ">;420" + ShipToZip + "^FS";
            }

            zebraString = zebraString + "^FO475,0020" + "^ADN,36,10" + "^FD" + Weight + " LBS" + "^FS";
            zebraString = zebraString + "^FO640,0020" + "^ADN,36,10" + "^FD" + PkgID + " OF " + PkgCt + "^FS";

            zebraString = zebraString + "^FO020,0610" + "^GB790,0,14" + "^FS";
            zebraString = zebraString + "^FO020,0640" + "^ADN,72,20" + "^FD" + HubCode + "^FS";

            // When the tracking number is empty, the tracking text and barcode are left out, but
            // the separator bars are still drawn.
            if (TrackingNumber != "")
            {
                zebraString = zebraString + "^FO020,0730" + "^ADN,36,10" + "^FDTRACKING #: " + TrackingNumber + "^FS";
                zebraString = zebraString + "^FO020,0770" + "^GB820,0,3" + "^FS";
                zebraString = zebraString + "^FO060,0795" + "^BY3,2.0" + "^BCN,220,N,N" + "^FD" + TrackingNumber + "^FS";
            }

            zebraString = zebraString + "^FO020,01043" + "^GB790,0,14" + "^FS";

            if (RefNum != "")
            {
                zebraString = zebraString + "^FO020,1100" + "^ADN,18,10" + "^FDREFERENCE #: " + RefNum + "^FS";
            }

            zebraString = zebraString + "^FO575,1125" + "^ABN,11,07" + "^FDRSE v4.0 Z200dpi 10/09" + "^FS";
            zebraString = zebraString + "^XZ";
            return zebraString;
        }

        /// <summary>
        /// LabelType.ZPL maps to the 4x6 layout.
        /// </summary>
        public string ZebraZPL()
        {
            return ZebraS4X6();
        }

        /// <summary>
        /// LabelType.EPL2 maps to the fixed EPL layout.
        /// </summary>
        public string ZebraEPL()
        {
            return ZebraE2003();
        }
    }
}
