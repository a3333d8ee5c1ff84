/*
 * Implements the Gen carrier module's close, close allocation, freight rating, label and
 * per-package shipping steps as subclasses of shared framework bases. The account's Gen properties
 * drive most choices: the close exporter and transmission type, the label template and reference
 * fields, whether freight rating applies, and whether rates already stored on a ship result
 * replace the base rate. Closing writes a file through an exporter chosen by CloseDataOption,
 * optionally uploads it by FTP or SFTP, then logs and deletes it. Labels are filled from shipment,
 * package, service and accessorial data, with package-level accessorials checked before
 * shipment-level ones.
 */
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

    /// <summary>
    /// Builds and sends the close file for one account. The string handed to the base class is GEN\
    /// followed by the carrier abbreviation after GetSafeDirectoryName, so carrier COM1 gives
    /// GEN\_COM1.
    /// </summary>
    internal class GenCarrierClose : WeltaZo.Component.System.EdiCloseDocumentBase
    {
        public GenCarrierClose(string carrierAbbreviation) :
            base("GEN\\" + GetSafeDirectoryName(carrierAbbreviation)) { }

        /// <summary>
        /// Reads the Gen properties again instead of taking them from Transmit, and throws
        /// ManagementException when the account has none. The exporter chosen by CloseDataOption
        /// writes the file into ediDirectory, and the returned FileInfo is what Transmit uploads
        /// and later deletes.
        /// </summary>
        protected FileInfo CreateCloseFile(Mg.Account account, string closeNumber) {
            var acctProps = WeltaZo.Management.GenAccountDataAccess.GetProperties(account);
            if (acctProps == null)
                throw new Integration.Exceptions.ManagementException(Integration.Resources.MessageManager.GetMessage(Integration.Resources.MessageKeys.Exceptions.Parameters.Required, "Account.AccountProperties.GenAccountProperties"), Integration.Resources.MessageManager.GetMessageNumber(Integration.Resources.MessageKeys.Exceptions.Parameters.Required));
            var formatter = WeltaZoServices.Closing.CloseDataExporterFactory.Create(acctProps.CloseDataOption);
            return formatter.Export(account, closeNumber, ediDirectory.FullName);
        }
        
        /// <summary>
        /// Order matters. The two early returns log the close as successful without creating a
        /// file. The file is created before the create-only check, so that setting still leaves a
        /// file on disk. The close log is written in finally, so both successful and failed uploads
        /// are recorded before the exception leaves.
        /// </summary>
        public override void Transmit(Mg.Account account, string closeNumber)
        {
            var acctProps = WeltaZo.Management.GenAccountDataAccess.GetProperties(account);
            if (acctProps == null)
                throw new Integration.Exceptions.ManagementException(Integration.Resources.MessageManager.GetMessage(Integration.Resources.MessageKeys.Exceptions.Parameters.Required, "Account.AccountProperties.GenAccountProperties"), Integration.Resources.MessageManager.GetMessageNumber(Integration.Resources.MessageKeys.Exceptions.Parameters.Required));

            // An undefined export option means there is nothing to export, so the close is logged
            // as successful and no file is made.
            if (acctProps.CloseDataOption == Mg.CloseDataOption.Undefined) {
                WriteCloseLog(account, closeNumber, DateTime.Now, true);
                return;
            }

            // Accounts whose transmission type is None get the same outcome: a successful log
            // entry and no file.
            if (acctProps.TransmissionType == Integration.DataObjects.Management.TransmissionType.None) {
                WriteCloseLog(account, closeNumber, DateTime.Now, true);
                return;
            }

            var fileInfo = CreateCloseFile(account, closeNumber);

            // In create-only mode the method returns before any upload and before WriteCloseLog,
            // so no close log entry is written and the file stays on disk.
            if (IsCreateFileOnly())
                return;

            var success = true;

            try
            {
                // FTP and SFTP are separate if blocks keyed on TransmissionType. With an empty
                // FtpUrl, or any other transmission type, neither block runs, success stays true,
                // and the file is still logged and deleted.
                if (acctProps.TransmissionType == Integration.DataObjects.Management.TransmissionType.Ftp
                    && !string.IsNullOrEmpty(acctProps.FtpUrl))
                {
                    using (var ftpHelper = new Integration.Resources.Ftp.FtpHelper())
                    {
                        // new Uri throws UriFormatException for a relative or malformed URL; the
                        // catch below wraps that like any other upload failure.
                        var uri = new Uri(acctProps.FtpUrl);
                        ftpHelper.TransferFile(fileInfo.FullName, fileInfo.Name, uri, acctProps.FtpUserName, acctProps.FtpPassword);
                    }
                }

                if (acctProps.TransmissionType == Integration.DataObjects.Management.TransmissionType.Sftp
                    && !string.IsNullOrEmpty(acctProps.FtpUrl))
                {
                    using (var sftpHelper = new Integration.Resources.Ftp.SecureFtpHelper())
                    {
                        var uriBuilder = new UriBuilder(acctProps.FtpUrl) { Port = 22 };
                        sftpHelper.TransferFile(fileInfo.FullName, fileInfo.Name, uriBuilder.Uri, acctProps.FtpUserName, acctProps.FtpPassword);
                    }
                }
            } catch (Exception e)
            {
                // Clearing the flag before rethrowing makes the finally block log the close as
                // failed. The delete below is never reached on this path, so the file is kept.
                success = false;
                throw new Integration.Exceptions.CarrierModuleException("Unable to transmit file", e);
            } finally
            {
                WriteCloseLog(account, closeNumber, DateTime.Now, success);
            }

            try
            {
                // Deletion runs only after an upload step that did not throw, and is skipped when
                // IsDoNotDeleteCarrierEnabled returns true. Any error while deleting is swallowed,
                // so it cannot fail a close that has already been logged.
                if (!IsDoNotDeleteCarrierEnabled())
                    fileInfo.Delete();
            } catch (Exception) { }
        }

        /// <summary>
        /// Reads the GenCreateFileOnly app setting. bool.TryParse accepts true or false in any
        /// letter case, and a missing or unparsable value yields false. Being virtual, a subclass
        /// can override the decision.
        /// </summary>
        protected virtual bool IsCreateFileOnly()
        {
            if (bool.TryParse(System.Configuration.ConfigurationManager.AppSettings["GenCreateFileOnly"], out var createFileOnly))
                return createFileOnly;

            return false;
        }

        /// <summary>
        /// Windows reserves the device names CON, PRN, AUX, NUL, COM1 to COM9 and LPT1 to LPT9, and
        /// a directory cannot carry such a name. A case-insensitive match therefore gets an
        /// underscore prefix, so prn becomes _prn. Null, empty and all other names pass through
        /// unchanged.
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

    /// <summary>
    /// Close ignores its account, close number and time arguments and only runs the allocation
    /// procedure, so every call does the same thing whichever account is closed.
    /// </summary>
    internal class GenCloseAllocation : WeltaZo.CarrierCoreServices.ShipmentClose
    {
        protected override void Close(Mg.Account account, int closeNumber, DateTime closeDateTime)
        {
            AllocateSddClose();
        }

        /// <summary>
        /// Runs the pelreto_Allocate_Sdd_Close stored procedure with null parameters and discards
        /// the scalar result. Any exception is logged through SimpleLogging and swallowed, so a
        /// failed allocation never fails the close.
        /// </summary>
        protected virtual void AllocateSddClose()
        {
            try
            {
                using (Bx.DatabaseClient resultsManager = new Bx.DatabaseClient(WeltaZo.Integration.Resources.DataSources.WeltaZo))
                {
                    resultsManager.ExecuteScalarProcedure("pelreto_Allocate_Sdd_Close", null);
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
    /// <summary>
    /// Freight rating in which each package rate comes from a FreightPackageRater. The constructor
    /// keeps the freight company and discount so that per-call values can fall back to them.
    /// </summary>
    internal class GenFreightRate : NE.WrappedRateManager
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

        protected override WeltaZo.Carriers.Rating.Calculators.IPackageRateCalculator CreateCarrierCall(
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
            // An empty company or a zero discount falls back to the constructor defaults. For
            // example, with a default of 0.35 a call passing 0 rates at 0.35, so zero cannot be
            // requested once a non-zero default is set.
            var fc = string.IsNullOrEmpty(freightCompany) ? defaultFreightCompany : freightCompany;
            var fd = freightDiscount == 0 ? defaultFreightDiscount : freightDiscount;
            // Of the location and package inputs, only shipToZip, freightClass, actualWeight and
            // totalWeight reach the rater. City, state, country, dimensions, declared value and
            // the residential and Saturday flags are not used here.
            return new NE.FreightPackageRater(
                       siteName, siteServiceCode, carrierAbbreviation, siteAccountName, siteAccountNumber,
                       shipToZip,
                       shipDate,
                       fc,
                       freightClass,
                       fd,
                       actualWeight,
                       totalWeight);
        }

        /// <summary>
        /// Charges are added in a fixed order: the first amounts go in, then ApplyShipmentCharge runs on the
        /// aggregate, then the second amounts go in. Changing this order changes what ApplyShipmentCharge receives.
        /// </summary>
        protected override Nx.PackageRate ApplyAdditionalCharges(Nx.PackageRate aggregate)
        {
            aggregate.PubRate += InclusionPubRate;
            aggregate.NegRate += InclusionNegRate;
           
            ApplyShipmentCharge(serviceInfo, aggregate);
            
            aggregate.PubRate += SurchargePubRate;
            aggregate.NegRate += SurchargeNegRate;
                      
            return aggregate;
        }
    }
    #endregion

    #region GenLabel

    /// <summary>
    /// Renders one package's label as XML, JSON or CSV text from a template chosen by the account's
    /// LabelTemplateOption. FillLabel copies shipment, package, service and accessorial data into
    /// the template before CreateLabel picks the output format.
    /// </summary>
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
        /// A label type other than Xml, Json or Csv throws CarrierModuleException, but only after
        /// the template has been created and filled.
        /// </summary>
        public string CreateLabel()
        {
            var template = ThermalLabels.LabelTemplateFactory.Create(AccountProperties.LabelTemplateOption);

            FillLabel(template);

            if (labelType == Px.LabelType.Xml)
            {
                return template.BuildXmlLabel();
            }
            if (labelType == Px.LabelType.Json)
            {
                return template.BuildJsonLabel();
            }
            if (labelType == Px.LabelType.Csv)
            {
                return template.BuildCsvLabel();
            }

            throw new Integration.Exceptions.CarrierModuleException("Label Type not supported.");
        }

        /// <summary>
        /// Lazily loads the Gen properties for the shipment's site account. When the account
        /// carries no properties item, the GenAccountDataAccess result is returned without being
        /// stored, so every later access repeats both lookups. When the item is not a
        /// GenAccountProperties, the as cast stores null and the next access does the same.
        /// </summary>
        public Mg.GenAccountProperties AccountProperties
        {
            get
            {
                if (this.accountProperties == null)
                {
                    var acct = at.dD.dK.eA(shipment.ShipmentInfo.ShipmentIdentifier.SiteName).GetAccount(shipment.ShipmentInfo.SiteAccount);
                    if (acct.AccountProperties == null || acct.AccountProperties.Item == null)
                        return WeltaZo.Management.GenAccountDataAccess.GetProperties(acct);

                    this.accountProperties = acct.AccountProperties.Item as Mg.GenAccountProperties;
                }

                return this.accountProperties;
            }
        }

        /// <summary>
        /// In every Get helper below, package accessorials are checked before shipment
        /// accessorials, so a package-level option overrides the shipment-level one.
        /// </summary>
        private void FillLabel(ThermalLabels.LabelTemplateFactory.ThermalLabelTemplate label)
        {
            var pkgAccessorials = new App.Shipping.Support.ShipmentReferenceLookup(package);
            var shipmentAccessorials = new App.Shipping.Support.ShipmentReferenceLookup(shipment.ShipmentInfo);

            var shipFrom = ResolveShipFrom(shipmentAccessorials, pkgAccessorials);
            var shipTo = ResolveShipTo(shipmentAccessorials, pkgAccessorials);

            label.OrderNumber = shipment.ShipmentInfo.ShipmentIdentifier.OrderNumber;
            label.AccountNumber = shipment.ShipmentInfo.SiteAccount.SiteAccountNumber;

            // Shipper fields take the ResolveShipTo address and consignee fields the
            // ResolveShipFrom address. Without a Return Service accessorial, the shipper is
            // therefore the ship-from address and the consignee the ship-to address; with one, the
            // roles swap.
            label.ShipperName = shipTo.CompanyName;
            label.ShipperContact = shipTo.ContactName;
            label.ShipperAddress = shipTo.AddressLine1;
            label.ShipperCity = shipTo.City;
            label.ShipperState = shipTo.State;
            label.ShipperZip = shipTo.PostalCode;
            label.ShipperPhone = shipTo.PhoneNumber;

            label.ConsigneeCompany = shipFrom.CompanyName;
            label.ConsigneeName = shipFrom.ContactName;
            label.ConsigneeAddress1 = shipFrom.AddressLine1;
            label.ConsigneeAddress2 = shipFrom.AddressLine2;
            label.ConsigneeAddress3 = shipFrom.AddressLine3;
            label.ConsigneeCity = shipFrom.City;
            label.ConsigneeState = shipFrom.State;
            label.ConsigneeZip = shipFrom.PostalCode;
            // The country name goes through Country, so the label shows that object's Name rather
            // than the raw text stored on the address.
            label.ConsigneeCountry = new WeltaZo.Core.Countries.Country(shipFrom.CountryName).Name;
            label.ConsigneePhone = shipFrom.PhoneNumber;

            // The purchase order is the ReferenceNumber of the address used for the consignee.
            label.PurchaseOrder = shipFrom.ReferenceNumber;

            label.PieceNumber = this.package.PackageIdentifier.PackageNumber.ToString();

            // Piece count uses PackageCountForLabels, the same count that
            // GenPackageRate.GetActualWeight divides freight weight by.
            label.PieceCount = this.shipment.ShipmentInfo.PackageCountForLabels.ToString();

            label.ShipWeight = package.ShipResult.ShipWeight;
            label.ActualWeight = package.ActualWeight;

            label.RouteCode = shipment.ShipmentInfo.ShipResult.RouteCode;
            label.ShippingService = shipment.ShipmentInfo.ShipResult.ShippingService;
            label.ProNumber = package.ShipResult.TrackingNumber;

            // Only the date part is printed. In a custom format string, the slash is replaced by
            // the current culture's date separator.
            label.ShipDate = package.ShipDateTime.Date.ToString("MM/dd/yyyy");

            // The carrier and service names shown come from CarrierName and Name of an
            // at.ShippingService built from the site, carrier abbreviation and site service code.
            // The description is copied straight from the ship result.
            var sds = new at.ShippingService(shipment.SiteName, shipment.ShipmentInfo.ShipResult.ShippingService.CarrierAbbreviation, shipment.ShipmentInfo.ShipResult.ShippingService.SiteServiceCode);
            label.CarrierAbbreviation = sds.CarrierName;
            label.ServiceSite = sds.Name;
            label.ServiceDescription = shipment.ShipmentInfo.ShipResult.ShippingService.CarrierServiceDescription;

            // Each reference label's text comes from account settings. Its value is the shipment
            // or package field named by the matching LabelRef field, resolved by
            // ShipmentHelpers.GetFieldValue.
            label.Reference1Label = AccountProperties.LabelRef1Text;
            label.Reference1Value = App.Shipping.Support.ShipmentHelpers.GetFieldValue(shipment.ShipmentInfo, package, AccountProperties.LabelRef1Field);
            label.Reference2Label = AccountProperties.LabelRef2Text;
            label.Reference2Value = App.Shipping.Support.ShipmentHelpers.GetFieldValue(shipment.ShipmentInfo, package, AccountProperties.LabelRef2Field);
            label.Reference3Label = AccountProperties.LabelRef3Text;
            label.Reference3Value = App.Shipping.Support.ShipmentHelpers.GetFieldValue(shipment.ShipmentInfo, package, AccountProperties.LabelRef3Field);

            var qrReference = GetQrCode(shipmentAccessorials, pkgAccessorials);
            // A QR Code accessorial takes precedence; only when its value is null or empty does
            // the account's QRReferenceField supply the data.
            label.QrCodeData = !string.IsNullOrEmpty(qrReference) ? qrReference : App.Shipping.Support.ShipmentHelpers.GetFieldValue(shipment.ShipmentInfo, package, AccountProperties.QRReferenceField);

            label.CodText = this.GetCodText(shipmentAccessorials, pkgAccessorials);
            // Saturday delivery text goes to SpecialServices2 and signature text to
            // SpecialServices1.
            label.SpecialServices2 = this.GetSaturdayDeliveryText(shipmentAccessorials, pkgAccessorials);
            label.SpecialServices1 = this.GetSignatureText(shipmentAccessorials, pkgAccessorials);
            label.ShippingInstructions = this.GetShippingInstructions(shipmentAccessorials, pkgAccessorials);
            label.RoutingInstructions = this.GetRoutingInstructions(shipmentAccessorials, pkgAccessorials);
        }

        /// <summary>
        /// A Return Service accessorial at either level swaps the two addresses. ResolveShipTo is
        /// the mirror image, so the two methods always return opposite address properties.
        /// </summary>
        protected Px.Address ResolveShipFrom(App.Shipping.Support.ShipmentReferenceLookup shipmentAccessorials, App.Shipping.Support.ShipmentReferenceLookup packageAccessorials)
        {
            if (shipmentAccessorials.ContainsName("Return Service") || packageAccessorials.ContainsName("Return Service"))
            {
                return shipment.ShipmentInfo.ShipFromAddress;
            }

            return shipment.ShipmentInfo.ShipToAddress;
        }

        protected Px.Address ResolveShipTo(App.Shipping.Support.ShipmentReferenceLookup shipmentAccessorials, App.Shipping.Support.ShipmentReferenceLookup packageAccessorials)
        {
            if (shipmentAccessorials.ContainsName("Return Service") || packageAccessorials.ContainsName("Return Service"))
            {
                return shipment.ShipmentInfo.ShipToAddress;
            }

            return shipment.ShipmentInfo.ShipFromAddress;
        }


        /// <summary>
        /// Adult signature at either level is checked before plain signature. A package Signature
        /// Required option with OptionValue A also yields the adult text. As a result, a
        /// shipment-level Adult Signature Required beats a package-level plain Signature Required,
        /// and no match gives an empty string.
        /// </summary>
        private string GetSignatureText(App.Shipping.Support.ShipmentReferenceLookup shipmentAccessorials, App.Shipping.Support.ShipmentReferenceLookup packageAccessorials)
        {
            if (packageAccessorials.ContainsName("Adult Signature Required"))
                return "Adult Signature Required";
            if (shipmentAccessorials.ContainsName("Adult Signature Required"))
                return "Adult Signature Required";

            var ss = packageAccessorials.FindByName("Signature Required");
            if (ss != null)
            {
                if (!string.IsNullOrEmpty(ss.OptionValue) && ss.OptionValue == "A")
                    return "Adult Signature Required";
                return "Signature Required";
            }

            ss = shipmentAccessorials.FindByName("Signature Required");
            if (ss != null)
            {
                if (!string.IsNullOrEmpty(ss.OptionValue) && ss.OptionValue == "A")
                    return "Adult Signature Required";
                return "Signature Required";
            }

            return string.Empty;
        }

        private string GetSaturdayDeliveryText(App.Shipping.Support.ShipmentReferenceLookup shipmentAccessorials, App.Shipping.Support.ShipmentReferenceLookup packageAccessorials)
        {
            if (packageAccessorials.ContainsName("Saturday Delivery"))
                return "Saturday Delivery";
            if (shipmentAccessorials.ContainsName("Saturday Delivery"))
                return "Saturday Delivery";

            return string.Empty;
        }

        /// <summary>
        /// OptionValue M selects the secured wording. The amount passes through ShipmentHelpers.ft
        /// and is formatted with the c specifier, which is currency in the current culture. With no
        /// Collect On Delivery accessorial at either level, the result is empty.
        /// </summary>
        private string GetCodText(App.Shipping.Support.ShipmentReferenceLookup shipmentAccessorials, App.Shipping.Support.ShipmentReferenceLookup packageAccessorials)
        {
            var cc = packageAccessorials.FindByName("Collect On Delivery");
            if (cc != null)
            {
                if (cc.OptionValue == "M")
                    return $"COD Secured {App.Shipping.Support.ShipmentHelpers.ft(cc.Amount):c}";
                return $"COD {App.Shipping.Support.ShipmentHelpers.ft(cc.Amount):c}";
            }

            cc = shipmentAccessorials.FindByName("Collect On Delivery");
            if (cc != null)
            {
                if (cc.OptionValue == "M")
                    return $"COD Secured {App.Shipping.Support.ShipmentHelpers.ft(cc.Amount):c}";
                return $"COD {App.Shipping.Support.ShipmentHelpers.ft(cc.Amount):c}";
            }

            return string.Empty;
        }

        /// <summary>
        /// Returns ThirdValue from the first Shipping Instructions accessorial found; only when
        /// neither level has one does it return an empty string.
        /// </summary>
        private string GetShippingInstructions(App.Shipping.Support.ShipmentReferenceLookup shipmentAccessorials, App.Shipping.Support.ShipmentReferenceLookup packageAccessorials)
        {
            var pkgInstr = packageAccessorials.FindByName("Shipping Instructions");
            if (pkgInstr != null)
                return pkgInstr.ThirdValue;

            pkgInstr = shipmentAccessorials.FindByName("Shipping Instructions");
            if (pkgInstr != null)
                return pkgInstr.ThirdValue;

            return string.Empty;
        }

        /// <summary>
        /// An empty result here lets FillLabel fall back to the account's QRReferenceField.
        /// </summary>
        private string GetQrCode(App.Shipping.Support.ShipmentReferenceLookup shipmentAccessorials, App.Shipping.Support.ShipmentReferenceLookup packageAccessorials)
        {
            var accr = packageAccessorials.FindByName("QR Code");
            if (accr != null)
                return accr.ThirdValue;

            accr = shipmentAccessorials.FindByName("QR Code");
            if (accr != null)
                return accr.ThirdValue;

            return string.Empty;
        }

        /// <summary>
        /// Uses the same package-then-shipment lookup as GetShippingInstructions, for the Routing
        /// Instructions accessorial.
        /// </summary>
        private string GetRoutingInstructions(App.Shipping.Support.ShipmentReferenceLookup shipmentAccessorials, App.Shipping.Support.ShipmentReferenceLookup packageAccessorials)
        {
            var rtInstr = packageAccessorials.FindByName("Routing Instructions");
            if (rtInstr != null)
                return rtInstr.ThirdValue;

            rtInstr = shipmentAccessorials.FindByName("Routing Instructions");
            if (rtInstr != null)
                return rtInstr.ThirdValue;

            return string.Empty;
        }
    }

    #endregion

    #region GenPackageRate

    /// <summary>
    /// Per-package shipping steps for the Gen carrier. Tracking numbers come from a PRO number
    /// generator and route codes from a route lookup's zone. Rates come either from freight rating
    /// or from the base rate.
    /// </summary>
    internal class GenPackageRate : WeltaZo.Core.Processing.PackageShipper
    {
        public GenPackageRate(Ps shipment, Px.Package package) : base(shipment, package) { }

        protected override string AssignTrackingNumber()
        {
            // The tracking number is the PRO number built from this shipment and package.
            return new ProNumbers.ProNumberGenerator(this.Shipment, this.Package).BuildProNumber();
        }

        protected override string GetRouteCode()
        {
            // RequestedService.Item must be a Px.SiteService; otherwise the as cast yields null
            // and the first member access throws NullReferenceException.
            var ss = (this.Shipment.ShipmentInfo.RequestedService.Item as Px.SiteService);

            var gm = new MK.RouteLookup(
                    this.Shipment.SiteName,
                    ss.SiteServiceCode,
                    ss.CarrierAbbreviation,
                    this.Shipment.ShipmentInfo.SiteAccount.SiteAccountName,
                    this.Shipment.ShipmentInfo.SiteAccount.SiteAccountNumber,
                    this.Shipment.ShipmentInfo.ShipToAddress.City,
                    this.Shipment.ShipmentInfo.ShipToAddress.State,
                    this.Shipment.ShipmentInfo.ShipToAddress.PostalCode,
                    this.Shipment.ShipmentInfo.ShipToAddress.CountryName,
                    this.Shipment.ShipmentInfo.ShipFromAddress.CountryName,
                    Nx.CountryIsoType.Undefind,
                    this.Package.ShipDateTime.Date);

            // The zone found for the destination city, state, postal code and country, the origin
            // country and the ship date becomes the route code.
            return gm.GetZone();
        }

        protected override Nx.PackageRate GetRate()
        {
            var freightdMinimum = this.GetAccountProperties();

            // Comparing with true means only an explicit true takes the freight branch; anything
            // else uses the base rate.
            if (freightdMinimum.FreightRateActive == true)
            {
                var ss = (this.Shipment.ShipmentInfo.RequestedService.Item as Px.SiteService);
                var fc = GetFreightClass(this.Shipment.ShipmentInfo, this.Package);
                // Service availability for the freight company, destination, date and class is
                // checked before any rate is produced.
                WeltaZoServices.Rating.FreightServiceValidator.EnsureServiceAvailable(this.Shipment.SiteName, ss.SiteServiceCode, freightdMinimum.FreightCompany, this.Shipment.ShipmentInfo.ShipToAddress, this.Package.ShipDateTime.Date, fc);
                // When freight items exist, freight-detail weight replaces the package weight; see
                // GetActualWeight.
                var actualWeight = this.GetActualWeight(this.Package);

                return new NE.So(this.Shipment.SiteName,
                                ss.SiteServiceCode,
                                ss.CarrierAbbreviation,
                                this.Shipment.ShipmentInfo.SiteAccount.SiteAccountName,
                                this.Shipment.ShipmentInfo.SiteAccount.SiteAccountNumber,
                                this.Shipment.ShipmentInfo.ShipToAddress.AddressLine1,
                                this.Shipment.ShipmentInfo.ShipToAddress.City,
                                this.Shipment.ShipmentInfo.ShipToAddress.State,
                                this.Shipment.ShipmentInfo.ShipToAddress.PostalCode,
                                this.Shipment.ShipmentInfo.ShipToAddress.CountryName,
                                this.Shipment.ShipmentInfo.ShipFromAddress.CountryName,
                                Nx.CountryIsoType.Undefind,
                                actualWeight,
                                this.Package.Length,
                                this.Package.Width,
                                this.Package.Height,
                                this.Package.ShipDateTime.Date, null).GetRate();
            }
            else
            {
                var pkgRate = base.GetRate();

                // When the account is not marked Rated and the package already has a ship result,
                // the stored amounts replace the base rate's amounts. For example, ShipPubRate 0
                // and ShipNegRate 40 make both PubRate and NegRate 40. Ship weight is copied only
                // when it is positive.
                if (freightdMinimum.Rated != true && this.Package.ShipResult != null)
                {
                    pkgRate.PubRate = this.GetFirstPositive(this.Package.ShipResult.ShipPubRate, this.Package.ShipResult.ShipNegRate);
                    pkgRate.NegRate = this.GetFirstPositive(this.Package.ShipResult.ShipNegRate, this.Package.ShipResult.ShipPubRate);
                    if (this.Package.ShipResult.ShipWeight > 0)
                        pkgRate.PackageWeight.ShipWeight = this.Package.ShipResult.ShipWeight;
                }

                return pkgRate;
            }
        }

        /// <summary>
        /// Picks the lowest FreightClass among the shipment's freight items by default string
        /// ordering, not numerically. For classes 85 and 100, 100 sorts first and is returned. With
        /// no freight items, it falls back to the package's own class.
        /// </summary>
        protected string GetFreightClass(Px.Shipment shipment, Px.Package p)
        {
            if (shipment.FreightDetail != null && shipment.FreightDetail.FreightItems != null && shipment.FreightDetail.FreightItems.Length > 0)
            {
                var freightItem = shipment.FreightDetail.FreightItems.OrderBy(x => x.FreightClass).FirstOrDefault();
                if (freightItem != null)
                    return freightItem.FreightClass;
            }

            return p.FreightClass;
        }

        /// <summary>
        /// Spreads total freight weight evenly over the label count and rounds up to a whole
        /// number. For example, items of 100 and 55.5 plus 10 additional over 3 packages give 165.5
        /// / 3 = 55.17, returned as 56. A label count of zero gives infinity or NaN, and
        /// Convert.ToInt32 then throws OverflowException.
        /// </summary>
        protected decimal GetActualWeight(Px.Package p)
        {
            if (this.Shipment.ShipmentInfo.FreightDetail != null && this.Shipment.ShipmentInfo.FreightDetail.FreightItems != null && this.Shipment.ShipmentInfo.FreightDetail.FreightItems.Length > 0)
            {
                return Convert.ToInt32(Math.Ceiling(Convert.ToDouble((from x in this.Shipment.ShipmentInfo.FreightDetail.FreightItems select x.Weight).Sum() + this.Shipment.ShipmentInfo.FreightDetail.AdditionalWeight) / this.Shipment.ShipmentInfo.PackageCountForLabels));
            }
            return p.ActualWeight;
        }

        /// <summary>
        /// Returns the first strictly positive argument, else 0: (0, 12.5) gives 12.5 and (-3, -1)
        /// gives 0.
        /// </summary>
        protected decimal GetFirstPositive(decimal a1, decimal a2)
        {
            if (a1 > 0)
                return a1;
            if (a2 > 0)
                return a2;
            return 0;
        }

        /// <summary>
        /// Uses the same fallback as GenLabel.AccountProperties but without caching, so each call
        /// fetches the account again. A properties item of another type yields null.
        /// </summary>
        protected Mg.GenAccountProperties GetAccountProperties()
        {
            var acct = at.dD.dK.eA(this.Shipment.SiteName).GetAccount(this.Shipment.ShipmentInfo.SiteAccount);
            if (acct.AccountProperties == null || acct.AccountProperties.Item == null)
                return WeltaZo.Management.GenAccountDataAccess.GetProperties(acct);

            return acct.AccountProperties.Item as Mg.GenAccountProperties;
        }
    }
    #endregion
}
