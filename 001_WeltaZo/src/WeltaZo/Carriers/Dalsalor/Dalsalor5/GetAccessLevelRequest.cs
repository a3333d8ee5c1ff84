/*
 * Builds an access-level request that describes the installation, one workstation and the shipper
 * in a single text body behind a short header. Callers set ShipperNumber, RateVersion and the site
 * fields, call SetDefaults to fill the version, URC and workstation values, and then call
 * BuildMessage. SetDefaults must run, or Workstation must be assigned, before BuildMessage, which
 * reads Workstation without a null check. The shipper section has no fields of its own and reuses
 * the site values.
 */
namespace WeltaZo.Carriers.Dalsalor.Dalsalor5
{
    using System.Text;

    internal sealed class GetAccessLevelRequest : anP
    {
        private string shipperNumber;
        private string commSoftwareVersion;
        private string iccPhonelistVersion;
        private string networkControlPointName;
        private string rateVersion;
        private string shippingSoftwareVersion;
        private string siteAddress1;
        private string siteCity;
        private string siteContact;
        private string siteCountry;
        private string siteName;
        private string sitePhone;
        private string sitePostalCode;
        private string siteStateProv;
        private string systemModel;
        private string systemVendor;
        private string urc;
        private apB workstation;

        /// <summary>
        /// Written as the first four header characters, ahead of requestType.
        /// </summary>
        private readonly string requestVersion = "0002";

        private readonly string requestType = "S";

        /// <summary>
        /// Initializes a new instance of the <see cref="GetAccessLevelRequest"/> class.
        /// </summary>
        public GetAccessLevelRequest()
        {
        }

        public string ShipperNumber
        {
            get { return shipperNumber; }
            set { shipperNumber = value; }
        }

        public string CommSoftwareVersion
        {
            get { return commSoftwareVersion; }
            set { commSoftwareVersion = value; }
        }

        public string IccPhonelistVersion
        {
            get { return iccPhonelistVersion; }
            set { iccPhonelistVersion = value; }
        }

        public string NetworkControlPointName
        {
            get { return networkControlPointName; }
            set { networkControlPointName = value; }
        }

        public string RateVersion
        {
            get { return rateVersion; }
            set { rateVersion = value; }
        }

        public string ShippingSoftwareVersion
        {
            get { return shippingSoftwareVersion; }
            set { shippingSoftwareVersion = value; }
        }

        public string SiteAddress1
        {
            get { return siteAddress1; }
            set { siteAddress1 = value; }
        }

        public string SiteCity
        {
            get { return siteCity; }
            set { siteCity = value; }
        }

        public string SiteContact
        {
            get { return siteContact; }
            set { siteContact = value; }
        }

        public string SiteCountry
        {
            get { return siteCountry; }
            set { siteCountry = value; }
        }

        public string SiteName
        {
            get { return siteName; }
            set { siteName = value; }
        }

        public string SitePhone
        {
            get { return sitePhone; }
            set { sitePhone = value; }
        }

        public string SitePostalCode
        {
            get { return sitePostalCode; }
            set { sitePostalCode = value; }
        }

        public string SiteStateProv
        {
            get { return siteStateProv; }
            set { siteStateProv = value; }
        }

        public string SystemModel
        {
            get { return systemModel; }
            set { systemModel = value; }
        }

        public string SystemVendor
        {
            get { return systemVendor; }
            set { systemVendor = value; }
        }

        public string Urc
        {
            get { return urc; }
            set { urc = value; }
        }

        public apB Workstation
        {
            get { return workstation; }
            set { workstation = value; }
        }

        /// <summary>
        /// Overwrites every version, URC and workstation property it touches, including values set
        /// earlier, and leaves ShipperNumber, RateVersion and the site fields as they are. The
        /// three version strings come from DalsalorVersionInfo as configured at the moment of the
        /// call.
        /// </summary>
        public void SetDefaults()
        {
            CommSoftwareVersion = aqV.arv();
            IccPhonelistVersion = aqV.aru();
            NetworkControlPointName = "12345678";
            ShippingSoftwareVersion = DalsalorVersionInfo.ShippingSoftwareVersion;
            SystemModel = DalsalorVersionInfo.SystemModel;
            SystemVendor = DalsalorVersionInfo.SystemVendor;
            Urc = "URC81.5V";
            // Replaces any workstation assigned earlier with a new instance; BuildMessage writes
            // it as workstation 1 under the keys CPU, CPUUPS, diskSz, floppy, memorySz, OS, addPrt
            // and thermalPrt.
            Workstation = new apB();
            Workstation.apN = 1;
            Workstation.apQ = "X";
            Workstation.apT = "N";
            Workstation.apW = "999";
            Workstation.apZ = "999";
            Workstation.aqc = "999";
            Workstation.aqf = "Windows XP";
            Workstation.aqi = "HP Laserjet 4";
            Workstation.aql = "Zebra ZM400";
        }

        /// <summary>
        /// The body has three sections in this order, {installation}, {workstation=n} and
        /// {shipper=n}, and each line ends in Environment.NewLine. A null string property gives an
        /// empty value after the equals sign, but a null Workstation or ShipperNumber throws.
        /// </summary>
        public string BuildMessage()
        {
            StringBuilder s = new StringBuilder();
            s.AppendLine("{installation}");
            s.AppendLine("commSoftwareVersion=" + this.CommSoftwareVersion);
            s.AppendLine("iccPhonelistVersion=" + this.IccPhonelistVersion);
            s.AppendLine("networkControlPointName=" + this.NetworkControlPointName);
            // SetDefaults does not set RateVersion, so this value stays empty unless the caller
            // assigns it.
            s.AppendLine("rateVersion=" + this.RateVersion);
            s.AppendLine("shippingSoftwareVersion=" + this.ShippingSoftwareVersion);
            s.AppendLine("siteAddress1=" + this.SiteAddress1);
            s.AppendLine("siteCity=" + this.SiteCity);
            s.AppendLine("siteContact=" + this.SiteContact);
            s.AppendLine("siteCountry=" + this.SiteCountry);
            s.AppendLine("siteName=" + this.SiteName);
            s.AppendLine("sitePhone=" + this.SitePhone);
            s.AppendLine("sitePostalCode=" + this.SitePostalCode);
            s.AppendLine("siteStateProv=" + this.SiteStateProv);
            s.AppendLine("systemModel=" + this.SystemModel);
            s.AppendLine("systemVendor=" + this.SystemVendor);
            s.AppendLine("URC=" + this.Urc);
            s.AppendLine(String.Format("{{workstation={0}}}", this.Workstation.apN));
            s.AppendLine("CPU=" + this.Workstation.apQ);
            s.AppendLine("CPUUPS=" + this.Workstation.apT);
            s.AppendLine("diskSz=" + this.Workstation.apW);
            s.AppendLine("floppy=" + this.Workstation.apZ);
            s.AppendLine("memorySz=" + this.Workstation.aqc);
            s.AppendLine("OS=" + this.Workstation.aqf);
            s.AppendLine("addPrt=" + this.Workstation.aqi);
            s.AppendLine("thermalPrt=" + this.Workstation.aql);
            s.AppendLine(String.Format("{{shipper={0}}}", this.ShipperNumber));
            // The shipper section repeats site values: contactPhone takes SitePhone and
            // shipperName takes SiteContact.
            s.AppendLine("address1=" + this.SiteAddress1);
            s.AppendLine("city=" + this.SiteCity);
            s.AppendLine("contact=" + this.SiteContact);
            s.AppendLine("contactPhone=" + this.SitePhone);
            s.AppendLine("country=" + this.SiteCountry);
            s.AppendLine("postalCode=" + this.SitePostalCode);
            s.AppendLine("shipperName=" + this.SiteContact);
            s.AppendLine("shipperNumber=" + this.ShipperNumber);
            s.AppendLine("stateProv=" + this.SiteStateProv);

            string body = s.ToString();

            StringBuilder h = new StringBuilder();
            // The header is 23 characters when the shipper number fits in 10: "0002", "S", the
            // padded shipper number and the 8-digit body length. For example, shipper 12345 with a
            // 900-character body gives 0002S12345     00000900; a longer number is not truncated.
            h.Append(this.requestVersion + this.requestType + this.ShipperNumber.PadRight(10));
            h.Append(String.Format("{0:00000000}", body.Length));
            h.Append(body);
            return h.ToString();
        }
    }
}
