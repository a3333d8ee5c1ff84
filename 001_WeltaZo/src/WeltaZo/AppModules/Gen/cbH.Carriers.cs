using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Nx = WeltaZo.Integration.DataObjects.Rating;
using Px = WeltaZo.Integration.DataObjects.Shipping;
using Mg = WeltaZo.Integration.DataObjects.Management;
using Ps = WeltaZo.Core.Shipment;
namespace WeltaZo.AppModules.Gen
{
    #region GenCarrierClose

    internal class GenCarrierClose : DS.DU
    {
        public GenCarrierClose(string carrierAbbreviation) :
            base("GEN\\" + GetSafeDirectoryName(carrierAbbreviation)) { }

        /// <summary>
        /// Throws when the account has no GEN properties. The file is written into the carrier's
        /// working directory by the formatter that matches the account's close data option.
        /// </summary>
        protected FileInfo CreateCloseFile(Mg.Account account, string closeNumber) {
            var acctProps = cbG.Vf(account);
            if (acctProps == null)
                throw new Integration.Exceptions.ManagementException(Integration.Resources.MessageManager.GetMessage(Integration.Resources.MessageKeys.Exceptions.Parameters.Required, "Account.AccountProperties.GenAccountProperties"), Integration.Resources.MessageManager.GetMessageNumber(Integration.Resources.MessageKeys.Exceptions.Parameters.Required));
            var formatter = cel.cen.aU(acctProps.CloseDataOption);
            return formatter.boB(account, closeNumber, du.FullName);
        }
        
        public override void dd(Mg.Account account, string closeNumber)
        {
            var acctProps = cbG.Vf(account);
            if (acctProps == null)
                throw new Integration.Exceptions.ManagementException(Integration.Resources.MessageManager.GetMessage(Integration.Resources.MessageKeys.Exceptions.Parameters.Required, "Account.AccountProperties.GenAccountProperties"), Integration.Resources.MessageManager.GetMessageNumber(Integration.Resources.MessageKeys.Exceptions.Parameters.Required));

            // With no close data option, no file is built and the close is recorded as successful
            // at once.
            if (acctProps.CloseDataOption == Mg.CloseDataOption.Undefined) {
                Eb(account, closeNumber, DateTime.Now, true);
                return;
            }

            // When the account has no transmission type, the file step is skipped and the close is
            // recorded as successful.
            if (acctProps.TransmissionType == Integration.DataObjects.Management.TransmissionType.None) {
                Eb(account, closeNumber, DateTime.Now, true);
                return;
            }

            var fileInfo = CreateCloseFile(account, closeNumber);

            // In create-file-only mode the method returns right after the file is written, so no
            // transfer happens, the close is not recorded through Eb, and the file is kept.
            if (IsCreateFileOnly())
                return;

            var success = true;

            try
            {
                if (acctProps.TransmissionType == Integration.DataObjects.Management.TransmissionType.Ftp
                    && !string.IsNullOrEmpty(acctProps.FtpUrl))
                {
                    using (var ftpHelper = new Integration.Resources.Ftp.FtpHelper())
                    {
                        var uri = new Uri(acctProps.FtpUrl);
                        ftpHelper.TransferFile(fileInfo.FullName, fileInfo.Name, uri, acctProps.FtpUserName, acctProps.FtpPassword);
                    }
                }

                // FTP and SFTP are checked separately, and either branch runs only with a
                // non-empty URL. With an empty FtpUrl nothing is sent, yet the close is still
                // recorded as successful and the file is deleted.
                if (acctProps.TransmissionType == Integration.DataObjects.Management.TransmissionType.Sftp
                    && !string.IsNullOrEmpty(acctProps.FtpUrl))
                {
                    using (var sftpHelper = new Integration.Resources.Ftp.SecureFtpHelper())
                    {
                        // SFTP always uses port 22, whatever port the configured URL carries. For
                        // example, an SFTP URL that names port 2222 is still sent to port 22.
                        var uriBuilder = new UriBuilder(acctProps.FtpUrl) { Port = 22 };
                        sftpHelper.TransferFile(fileInfo.FullName, fileInfo.Name, uriBuilder.Uri, acctProps.FtpUserName, acctProps.FtpPassword);
                    }
                }
            } catch (Exception e)
            {
                success = false;
                throw new Integration.Exceptions.CarrierModuleException("Unable to transmit file", e);
            } finally
            {
                // The close is recorded whether or not the transfer succeeded; success is false
                // only when the catch block ran, and the record is written before the wrapped
                // exception leaves the method.
                Eb(account, closeNumber, DateTime.Now, success);
            }

            try
            {
                if (!Ed())
                    fileInfo.Delete();
            } catch (Exception) { }
        }

        protected virtual bool IsCreateFileOnly()
        {
            // A missing or unparsable GenCreateFileOnly setting counts as false, so files are
            // transmitted by default.
            if (bool.TryParse(System.Configuration.ConfigurationManager.AppSettings["GenCreateFileOnly"], out var createFileOnly))
                return createFileOnly;

            return false;
        }

        /// <summary>
        /// Windows reserves device names such as CON, PRN, AUX, NUL, COM1-9 and LPT1-9, and no
        /// folder can carry them. A leading underscore is added, so "con" becomes "_con". The check
        /// ignores case, and other names, null and empty are returned unchanged.
        /// </summary>
        private static string GetSafeDirectoryName(string carrierAbbreviation) {
            if (!string.IsNullOrEmpty(carrierAbbreviation)) {
                if (carrierAbbreviation.Equals("CON", StringComparison.InvariantCultureIgnoreCase))
                    return $"_{carrierAbbreviation}";
                if (carrierAbbreviation.Equals("PRN", StringComparison.InvariantCultureIgnoreCase))
                    return $"_{carrierAbbreviation}";
                if (carrierAbbreviation.Equals("AUX", StringComparison.InvariantCultureIgnoreCase))
                    return $"_{carrierAbbreviation}";
                if (carrierAbbreviation.Equals("NUL", StringComparison.InvariantCultureIgnoreCase))
                    return $"_{carrierAbbreviation}";
                if (carrierAbbreviation.Equals("COM1", StringComparison.InvariantCultureIgnoreCase))
                    return $"_{carrierAbbreviation}";
                if (carrierAbbreviation.Equals("COM2", StringComparison.InvariantCultureIgnoreCase))
                    return $"_{carrierAbbreviation}";
                if (carrierAbbreviation.Equals("COM3", StringComparison.InvariantCultureIgnoreCase))
                    return $"_{carrierAbbreviation}";
                if (carrierAbbreviation.Equals("COM4", StringComparison.InvariantCultureIgnoreCase))
                    return $"_{carrierAbbreviation}";
                if (carrierAbbreviation.Equals("COM5", StringComparison.InvariantCultureIgnoreCase))
                    return $"_{carrierAbbreviation}";
                if (carrierAbbreviation.Equals("COM6", StringComparison.InvariantCultureIgnoreCase))
                    return $"_{carrierAbbreviation}";
                if (carrierAbbreviation.Equals("COM7", StringComparison.InvariantCultureIgnoreCase))
                    return $"_{carrierAbbreviation}";
                if (carrierAbbreviation.Equals("COM8", StringComparison.InvariantCultureIgnoreCase))
                    return $"_{carrierAbbreviation}";
                if (carrierAbbreviation.Equals("COM9", StringComparison.InvariantCultureIgnoreCase))
                    return $"_{carrierAbbreviation}";
                if (carrierAbbreviation.Equals("LPT1", StringComparison.InvariantCultureIgnoreCase))
                    return $"_{carrierAbbreviation}";
                if (carrierAbbreviation.Equals("LPT2", StringComparison.InvariantCultureIgnoreCase))
                    return $"_{carrierAbbreviation}";
                if (carrierAbbreviation.Equals("LPT3", StringComparison.InvariantCultureIgnoreCase))
                    return $"_{carrierAbbreviation}";
                if (carrierAbbreviation.Equals("LPT4", StringComparison.InvariantCultureIgnoreCase))
                    return $"_{carrierAbbreviation}";
                if (carrierAbbreviation.Equals("LPT5", StringComparison.InvariantCultureIgnoreCase))
                    return $"_{carrierAbbreviation}";
                if (carrierAbbreviation.Equals("LPT6", StringComparison.InvariantCultureIgnoreCase))
                    return $"_{carrierAbbreviation}";
                if (carrierAbbreviation.Equals("LPT7", StringComparison.InvariantCultureIgnoreCase))
                    return $"_{carrierAbbreviation}";
                if (carrierAbbreviation.Equals("LPT8", StringComparison.InvariantCultureIgnoreCase))
                    return $"_{carrierAbbreviation}";
                if (carrierAbbreviation.Equals("LPT9", StringComparison.InvariantCultureIgnoreCase))
                    return $"_{carrierAbbreviation}";
            }

            return carrierAbbreviation;
        }

       
    }

    #endregion

    #region GenCloseAllocation

    internal class GenCloseAllocation : DS.Eh
    {
        /// <summary>
        /// Close number and time are not used here; the close only runs the allocation step.
        /// </summary>
        protected override void En(Mg.Account account, int closeNumber, DateTime closeDateTime)
        {
            AllocateSddClose();
        }

        /// <summary>
        /// Any failure of the database step is logged and swallowed, so an allocation error never
        /// fails the close.
        /// </summary>
        protected virtual void AllocateSddClose()
        {
            try
            {
                using (Bx.DI resultsManager = new Bx.DI(WeltaZo.Integration.Resources.DataSources.WeltaZo))
                {
                    resultsManager.DJ("pelreto_Allocate_Sdd_Close", null);
                }
            }
            catch (Exception x)
            {
                Integration.Resources.Logging.SimpleLogging logging = new Integration.Resources.Logging.SimpleLogging();
                logging.Log(x);
            }
        }
    }
        

    #endregion

    #region GenFreightRate
    internal class GenFreightRate : Nr.Px
    {
        protected readonly string defaultFreightCompany;
        protected readonly decimal defaultFreightDiscount;

        public GenFreightRate(
           string siteName,
           string siteServiceCode,
           string carrierAbbreviation,
           string siteAccountName,
           string siteAccountNumber,
           DateTime shipDate,
           Nx.AddressInfo shipTo,
           IEnumerable<Nx.PackageInfo> items,
           string freightCompany,
           decimal freightDiscount,
           decimal freightShipmentMinimumRate)
           : base(siteName, siteServiceCode, carrierAbbreviation, siteAccountName, siteAccountNumber, shipDate, shipTo, items, freightCompany, freightDiscount, 0, freightShipmentMinimumRate)
        {
            defaultFreightCompany = freightCompany;
            defaultFreightDiscount = freightDiscount;
        }

        protected override Nr.PJ Hl(
            string shipToCity,
            string shipToState,
            string shipToZip,
            string shipToCountry,
            Nx.CountryIsoType countryIsoType,
            decimal actualWeight,
            int length,
            int width,
            int height,
            string freightClass,
            string freightCompany,
            decimal freightDiscount,
            decimal totalWeight,
            decimal declaredValue,
            bool isResidential, bool isSaturdayDelivery)
        {
            // An empty freight company or a zero discount falls back to the values given to the
            // constructor. This means an explicit 0% discount can never override a non-zero
            // default.
            var fc = string.IsNullOrEmpty(freightCompany) ? defaultFreightCompany : freightCompany;
            var fd = freightDiscount == 0 ? defaultFreightDiscount : freightDiscount;
            return new Nr.Pq(
                       Mz, MA, xH, MB, MC,
                       shipToZip,
                       MD,
                       fc,
                       freightClass,
                       fd,
                       actualWeight,
                       totalWeight);
        }

        /// <summary>
        /// Charges are added in a fixed order: the first amounts go in, then NY runs on the
        /// aggregate, then the second amounts go in. Changing this order changes what NY receives.
        /// </summary>
        protected override Nx.PackageRate NX(Nx.PackageRate aggregate)
        {
            aggregate.PubRate += NJ;
            aggregate.NegRate += NM;
           
            NY(MG, aggregate);
            
            aggregate.PubRate += NP;
            aggregate.NegRate += NS;
                      
            return aggregate;
        }
    }
    #endregion

    #region GenLabel

    internal class GenLabel
    {
        private readonly Ps shipment;
        private readonly Px.Package package;
        private readonly Px.LabelType labelType;
        private Mg.GenAccountProperties accountProperties;
        public GenLabel(Ps shipment, Px.Package package, Px.LabelType labelType)
        {
            this.shipment = shipment;
            this.package = package;
            this.labelType = labelType;
        }     

        /// <summary>
        /// The label type is checked after the template is filled, so a type that is not XML, JSON
        /// or CSV throws only after all the fill work has run.
        /// </summary>
        public string CreateLabel()
        {
            var template = ccF.cdo.aU(AccountProperties.LabelTemplateOption);

            FillLabel(template);

            if (labelType == Px.LabelType.Xml)
            {
                return template.cdk();
            }
            if (labelType == Px.LabelType.Json)
            {
                return template.cdl();
            }
            if (labelType == Px.LabelType.Csv)
            {
                return template.cdm();
            }

            throw new Integration.Exceptions.CarrierModuleException("Label Type not supported.");
        }

        /// <summary>
        /// Account properties are loaded lazily and cached. When the account has none, the fallback
        /// is returned on every call and is never cached, so the lookup runs again each time.
        /// </summary>
        public Mg.GenAccountProperties AccountProperties
        {
            get
            {
                if (this.accountProperties == null)
                {
                    var acct = at.dD.dK.eA(shipment.ShipmentInfo.ShipmentIdentifier.SiteName).mh(shipment.ShipmentInfo.SiteAccount);
                    if (acct.AccountProperties == null || acct.AccountProperties.Item == null)
                        return ceb.YS.ced(acct);

                    this.accountProperties = acct.AccountProperties.Item as Mg.GenAccountProperties;
                }

                return this.accountProperties;
            }
        }

        private void FillLabel(ccF.ccD label)
        {
            var pkgAccessorials = new at.aR(package);
            var shipmentAccessorials = new at.aR(shipment.ShipmentInfo);

            // The two resolvers mirror each other. Without a return service, the label's "ship
            // from" is the shipment's ship-to address and its "ship to" is the shipment's
            // ship-from address; a return service on the shipment or the package keeps them as
            // given.
            var shipFrom = ResolveShipFrom(shipmentAccessorials, pkgAccessorials);
            var shipTo = ResolveShipTo(shipmentAccessorials, pkgAccessorials);

            label.cx = shipment.ShipmentInfo.ShipmentIdentifier.OrderNumber;
            label.uK = shipment.ShipmentInfo.SiteAccount.SiteAccountNumber;

            label.azL = shipTo.CompanyName;
            label.aXR = shipTo.ContactName;
            label.VQ = shipTo.AddressLine1;
            label.aSD = shipTo.City;
            label.aSF = shipTo.State;
            label.aSH = shipTo.PostalCode;
            label.aSJ = shipTo.PhoneNumber;

            label.aSL = shipFrom.CompanyName;
            label.aSN = shipFrom.ContactName;
            label.aSP = shipFrom.AddressLine1;
            label.aSR = shipFrom.AddressLine2;
            label.aST = shipFrom.AddressLine3;
            label.aSV = shipFrom.City;
            label.aSX = shipFrom.State;
            label.aSZ = shipFrom.PostalCode;
            label.aGa = new at.jU(shipFrom.CountryName).cq;
            label.aTb = shipFrom.PhoneNumber;

            label.bEb = shipFrom.ReferenceNumber;

            label.aTd = this.package.PackageIdentifier.PackageNumber.ToString();

            label.ayB = this.shipment.ShipmentInfo.PackageCountForLabels.ToString();

            label.aEE = package.ShipResult.ShipWeight;
            label.mR = package.ActualWeight;

            label.aTf = shipment.ShipmentInfo.ShipResult.RouteCode;
            label.ig = shipment.ShipmentInfo.ShipResult.ShippingService;
            label.VZ = package.ShipResult.TrackingNumber;

            // The date is formatted with an explicit pattern, so it always reads as month/day/year
            // with the current culture's date separator.
            label.Hj = package.ShipDateTime.Date.ToString("MM/dd/yyyy");

            var sds = new at.kh(shipment.SiteName, shipment.ShipmentInfo.ShipResult.ShippingService.CarrierAbbreviation, shipment.ShipmentInfo.ShipResult.ShippingService.SiteServiceCode);
            label.bK = sds.bK;
            label.kk = sds.kk;
            label.Hf = shipment.ShipmentInfo.ShipResult.ShippingService.CarrierServiceDescription;

            label.aYp = AccountProperties.LabelRef1Text;
            label.aYy = at.eW.gg(shipment.ShipmentInfo, package, AccountProperties.LabelRef1Field);
            label.aYs = AccountProperties.LabelRef2Text;
            label.aYB = at.eW.gg(shipment.ShipmentInfo, package, AccountProperties.LabelRef2Field);
            label.aYv = AccountProperties.LabelRef3Text;
            label.aYE = at.eW.gg(shipment.ShipmentInfo, package, AccountProperties.LabelRef3Field);

            var qrReference = GetQrCode(shipmentAccessorials, pkgAccessorials);
            // A QR Code accessorial takes precedence; the configured reference field is used only
            // when that accessorial is missing or its value is empty.
            label.cdj = !string.IsNullOrEmpty(qrReference) ? qrReference : at.eW.gg(shipment.ShipmentInfo, package, AccountProperties.QRReferenceField);

            label.ayT = this.GetCodText(shipmentAccessorials, pkgAccessorials);
            label.ccZ = this.GetSaturdayDeliveryText(shipmentAccessorials, pkgAccessorials);
            label.bmI = this.GetSignatureText(shipmentAccessorials, pkgAccessorials);
            label.cdd = this.GetShippingInstructions(shipmentAccessorials, pkgAccessorials);
            label.cdg = this.GetRoutingInstructions(shipmentAccessorials, pkgAccessorials);
        }

        protected Px.Address ResolveShipFrom(at.aR shipmentAccessorials, at.aR packageAccessorials)
        {
            if (shipmentAccessorials.aS("Return Service") || packageAccessorials.aS("Return Service"))
            {
                return shipment.ShipmentInfo.ShipFromAddress;
            }

            return shipment.ShipmentInfo.ShipToAddress;
        }

        protected Px.Address ResolveShipTo(at.aR shipmentAccessorials, at.aR packageAccessorials)
        {
            if (shipmentAccessorials.aS("Return Service") || packageAccessorials.aS("Return Service"))
            {
                return shipment.ShipmentInfo.ShipToAddress;
            }

            return shipment.ShipmentInfo.ShipFromAddress;
        }


        /// <summary>
        /// Package accessorials are checked before shipment accessorials. An adult signature from
        /// either level, or a Signature Required option of "A", wins over a plain signature. The
        /// result is empty when none is set.
        /// </summary>
        private string GetSignatureText(at.aR shipmentAccessorials, at.aR packageAccessorials)
        {
            if (packageAccessorials.aS("Adult Signature Required"))
                return "Adult Signature Required";
            if (shipmentAccessorials.aS("Adult Signature Required"))
                return "Adult Signature Required";

            var ss = packageAccessorials.aU("Signature Required");
            if (ss != null)
            {
                if (!string.IsNullOrEmpty(ss.aM) && ss.aM == "A")
                    return "Adult Signature Required";
                return "Signature Required";
            }

            ss = shipmentAccessorials.aU("Signature Required");
            if (ss != null)
            {
                if (!string.IsNullOrEmpty(ss.aM) && ss.aM == "A")
                    return "Adult Signature Required";
                return "Signature Required";
            }

            return string.Empty;
        }

        private string GetSaturdayDeliveryText(at.aR shipmentAccessorials, at.aR packageAccessorials)
        {
            if (packageAccessorials.aS("Saturday Delivery"))
                return "Saturday Delivery";
            if (shipmentAccessorials.aS("Saturday Delivery"))
                return "Saturday Delivery";

            return string.Empty;
        }

        /// <summary>
        /// The package-level COD wins over the shipment-level COD. Option "M" marks it secured, and
        /// the amount uses the current culture's currency format.
        /// </summary>
        private string GetCodText(at.aR shipmentAccessorials, at.aR packageAccessorials)
        {
            var cc = packageAccessorials.aU("Collect On Delivery");
            if (cc != null)
            {
                if (cc.aM == "M")
                    return $"COD Secured {at.eW.ft(cc.aC):c}";
                return $"COD {at.eW.ft(cc.aC):c}";
            }

            cc = shipmentAccessorials.aU("Collect On Delivery");
            if (cc != null)
            {
                if (cc.aM == "M")
                    return $"COD Secured {at.eW.ft(cc.aC):c}";
                return $"COD {at.eW.ft(cc.aC):c}";
            }

            return string.Empty;
        }

        /// <summary>
        /// Each of these lookups returns the package value first, then the shipment value, and
        /// empty when neither is present. A value found on the package is returned even when it is
        /// null or empty.
        /// </summary>
        private string GetShippingInstructions(at.aR shipmentAccessorials, at.aR packageAccessorials)
        {
            var pkgInstr = packageAccessorials.aU("Shipping Instructions");
            if (pkgInstr != null)
                return pkgInstr.aI;

            pkgInstr = shipmentAccessorials.aU("Shipping Instructions");
            if (pkgInstr != null)
                return pkgInstr.aI;

            return string.Empty;
        }

        private string GetQrCode(at.aR shipmentAccessorials, at.aR packageAccessorials)
        {
            var accr = packageAccessorials.aU("QR Code");
            if (accr != null)
                return accr.aI;

            accr = shipmentAccessorials.aU("QR Code");
            if (accr != null)
                return accr.aI;

            return string.Empty;
        }

        private string GetRoutingInstructions(at.aR shipmentAccessorials, at.aR packageAccessorials)
        {
            var rtInstr = packageAccessorials.aU("Routing Instructions");
            if (rtInstr != null)
                return rtInstr.aI;

            rtInstr = shipmentAccessorials.aU("Routing Instructions");
            if (rtInstr != null)
                return rtInstr.aI;

            return string.Empty;
        }
    }

    #endregion

    #region GenPackageRate

    internal class GenPackageRate : at.gx
    {
        public GenPackageRate(Ps shipment, Px.Package package) : base(shipment, package) { }

        protected override string gT()
        {
            return new ccr(this.gC, this.gE).gT();
        }

        protected override string gZ()
        {
            var ss = (this.gC.ShipmentInfo.RequestedService.Item as Px.SiteService);

            var gm = new Mx.My(
                    this.gC.SiteName,
                    ss.SiteServiceCode,
                    ss.CarrierAbbreviation,
                    this.gC.ShipmentInfo.SiteAccount.SiteAccountName,
                    this.gC.ShipmentInfo.SiteAccount.SiteAccountNumber,
                    this.gC.ShipmentInfo.ShipToAddress.City,
                    this.gC.ShipmentInfo.ShipToAddress.State,
                    this.gC.ShipmentInfo.ShipToAddress.PostalCode,
                    this.gC.ShipmentInfo.ShipToAddress.CountryName,
                    this.gC.ShipmentInfo.ShipFromAddress.CountryName,
                    Nx.CountryIsoType.Undefind,
                    this.gE.ShipDateTime.Date);

            return gm.gZ();
        }

        /// <summary>
        /// When freight rating is active, the package is rated as freight from the ship-to address
        /// and the per-package weight. Otherwise the base rate is used, and for accounts not marked
        /// Rated it is replaced by the amounts from the ship result.
        /// </summary>
        protected override Nx.PackageRate ha()
        {
            var freightdMinimum = this.GetAccountProperties();

            if (freightdMinimum.FreightRateActive == true)
            {
                var ss = (this.gC.ShipmentInfo.RequestedService.Item as Px.SiteService);
                var fc = GetFreightClass(this.gC.ShipmentInfo, this.gE);
                // This step runs before freight rating and uses the account's freight company and
                // the package's freight class.
                ceb.aCS.cei(this.gC.SiteName, ss.SiteServiceCode, freightdMinimum.FreightCompany, this.gC.ShipmentInfo.ShipToAddress, this.gE.ShipDateTime.Date, fc);
                var actualWeight = this.GetActualWeight(this.gE);

                return new Nr.So(this.gC.SiteName,
                                ss.SiteServiceCode,
                                ss.CarrierAbbreviation,
                                this.gC.ShipmentInfo.SiteAccount.SiteAccountName,
                                this.gC.ShipmentInfo.SiteAccount.SiteAccountNumber,
                                this.gC.ShipmentInfo.ShipToAddress.AddressLine1,
                                this.gC.ShipmentInfo.ShipToAddress.City,
                                this.gC.ShipmentInfo.ShipToAddress.State,
                                this.gC.ShipmentInfo.ShipToAddress.PostalCode,
                                this.gC.ShipmentInfo.ShipToAddress.CountryName,
                                this.gC.ShipmentInfo.ShipFromAddress.CountryName,
                                Nx.CountryIsoType.Undefind,
                                actualWeight,
                                this.gE.Length,
                                this.gE.Width,
                                this.gE.Height,
                                this.gE.ShipDateTime.Date).NT();
            }
            else
            {
                var pkgRate = base.ha();

                if (freightdMinimum.Rated != true && this.gE.ShipResult != null)
                {
                    // Each rate falls back to the other when it is not positive. For example, pub
                    // 0 and neg 12.50 give both as 12.50, and 0 is returned when neither is
                    // positive.
                    pkgRate.PubRate = this.GetFirstPositive(this.gE.ShipResult.ShipPubRate, this.gE.ShipResult.ShipNegRate);
                    pkgRate.NegRate = this.GetFirstPositive(this.gE.ShipResult.ShipNegRate, this.gE.ShipResult.ShipPubRate);
                    if (this.gE.ShipResult.ShipWeight > 0)
                        pkgRate.PackageWeight.ShipWeight = this.gE.ShipResult.ShipWeight;
                }

                return pkgRate;
            }
        }

        protected string GetFreightClass(Px.Shipment shipment, Px.Package p)
        {
            if (shipment.FreightDetail != null && shipment.FreightDetail.FreightItems != null && shipment.FreightDetail.FreightItems.Length > 0)
            {
                // With several freight items, the class that sorts first as a string is used:
                // "100" comes before "55", because strings are compared character by character.
                var freightItem = shipment.FreightDetail.FreightItems.OrderBy(x => x.FreightClass).FirstOrDefault();
                if (freightItem != null)
                    return freightItem.FreightClass;
            }

            return p.FreightClass;
        }

        protected decimal GetActualWeight(Px.Package p)
        {
            if (this.gC.ShipmentInfo.FreightDetail != null && this.gC.ShipmentInfo.FreightDetail.FreightItems != null && this.gC.ShipmentInfo.FreightDetail.FreightItems.Length > 0)
            {
                // The total freight weight, plus the additional weight, is split over the label
                // package count and rounded up to a whole number. For example, (250 + 10) / 3 =
                // 86.67 becomes 87. A package count of zero gives an infinite value, and the
                // conversion then throws.
                return Convert.ToInt32(Math.Ceiling(Convert.ToDouble((from x in this.gC.ShipmentInfo.FreightDetail.FreightItems select x.Weight).Sum() + this.gC.ShipmentInfo.FreightDetail.AdditionalWeight) / this.gC.ShipmentInfo.PackageCountForLabels));
            }
            return p.ActualWeight;
        }

        protected decimal GetFirstPositive(decimal a1, decimal a2)
        {
            if (a1 > 0)
                return a1;
            if (a2 > 0)
                return a2;
            return 0;
        }

        /// <summary>
        /// Accounts without properties get the fallback properties. The result is re-read on every
        /// call and is not cached.
        /// </summary>
        protected Mg.GenAccountProperties GetAccountProperties()
        {
            var acct = at.dD.dK.eA(this.gC.SiteName).mh(this.gC.ShipmentInfo.SiteAccount);
            if (acct.AccountProperties == null || acct.AccountProperties.Item == null)
                return ceb.YS.ced(acct);

            return acct.AccountProperties.Item as Mg.GenAccountProperties;
        }
    }
    #endregion
}
