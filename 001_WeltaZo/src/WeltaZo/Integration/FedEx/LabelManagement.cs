/*
 * Stores and looks up carrier shipping labels for packages, and chooses label formats and print
 * modes for a shipment. Saving runs from SaveLabels to SavePackageLabel, which reads a label file
 * named after the package's tracking-number digits from a buffer directory and appends files for
 * any extra tracking numbers. It hands the text to SaveLabel, which may append further directory
 * files before passing ASCII bytes, the label type and a ship date to zq.Be.Bl. GetLabelPrintMode
 * and GetLabelTypeCode look at special services, service flags and the workstation's label printer
 * and return string codes. The class keeps no fields, so calls share only configuration and the
 * files on disk.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Configuration;
using System.Web;

using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.DataObjects.Shipping;
using WeltaZo.Integration.Resources.Logging;
using WeltaZo.Integration.Resources;


namespace WeltaZo.Integration.FedEx
{

    /// <summary>
    /// Holds only static members; the private constructor keeps other code from creating instances.
    /// </summary>
    internal sealed class LabelManagement
    {
        static LabelManagement()
        {
        }

        private LabelManagement()
        {
        }


        /// <summary>
        /// Passes the four-part package key to db.Bh and returns its result; the result is
        /// nullable, so callers must handle a missing date. The zq.Be instance is disposed when the
        /// using block exits, after the value is computed.
        /// </summary>
        public static DateTime? GetLabelDate(PackageIdentifier packageIndentifier)
        {
            using (var db = new zq.Be())
            {
                return db.Bh(packageIndentifier.SiteName, packageIndentifier.OrderNumber, packageIndentifier.ShipmentNumber, packageIndentifier.PackageNumber);
            }
        }

        /// <summary>
        /// Builds a PackageLabel tagged LabelEncoding.Text from db.Bf's result for the full package
        /// key.
        /// </summary>
        public static PackageLabel GetPackageLabel(PackageIdentifier packageIndentifier, LabelType labelType)
        {
            using (var db = new zq.Be())
            {
                return new PackageLabel()
                {
                    Encoding = LabelEncoding.Text,
                    Label = db.Bf(packageIndentifier.SiteName, packageIndentifier.OrderNumber, packageIndentifier.ShipmentNumber, packageIndentifier.PackageNumber)
                };
            }
        }


        /// <summary>
        /// Shipment-level counterpart: the key stops at ShipmentNumber, so no package number is
        /// passed to db.Bj.
        /// </summary>
        public static PackageLabel GetShipmentLabel(PackageIdentifier packageIndentifier, LabelType labelType)
        {
            using (var db = new zq.Be())
            {
                return new PackageLabel()
                {
                    Encoding = LabelEncoding.Text,
                    Label = db.Bj(packageIndentifier.SiteName, packageIndentifier.OrderNumber, packageIndentifier.ShipmentNumber)
                };
            }
        }


        /// <summary>
        /// The string-code overloads convert the code with ToLabelType first, so a null, empty or
        /// unknown code falls back to Zebra200dpi and only "299" selects Zebra200dpiEpl.
        /// </summary>
        public static void SaveLabel(Package p, string labelTypeCode, string label)
        {
            LabelManagement.SaveLabel(p, LabelManagement.ToLabelType(labelTypeCode), label);
        }


        public static void SaveLabel(Package p, string labelTypeCode, string label, DirectoryInfo directory)
        {
            LabelManagement.SaveLabel(p, LabelManagement.ToLabelType(labelTypeCode), label, directory);
        }


        /// <summary>
        /// Passes a null directory, so SaveLabel appends no files and stores only the given text.
        /// </summary>
        public static void SaveLabel(Package p, LabelType labelType, string label)
        {
            LabelManagement.SaveLabel(p, labelType, label, null);
        }


        public static void SaveLabel(Package p, LabelType labelType, string label, DirectoryInfo directory)
        {
            // Null or empty text returns before anything is passed to Bl.
            if (string.IsNullOrEmpty(label))
                return;

            // Wraps the string so the StringBuilder overload can append directory files to it.
            var labelText = new StringBuilder(label);
            SaveLabel(p, labelType, labelText, directory);
        }


        /// <summary>
        /// Appends the carrier's own label files from the directory when it exists, then stores the
        /// whole buffer. The buffer is changed in place, so a caller that reuses it sees the
        /// appended text. p.ShipResult must be set when a directory is given.
        /// </summary>
        public static void SaveLabel(Package p, LabelType labelType, StringBuilder buffer, DirectoryInfo directory)
        {
            if (buffer == null || buffer.Length == 0)
                return;

            // if configured, add fedex standard labels to buffer

            if (directory != null && directory.Exists)
            {
                // The main file name is "CR" plus the tracking digits: tracking 1234 looks for
                // CR1234. A missing file is skipped without logging.
                var fi = new FileInfo(Path.Combine(directory.FullName, String.Format("CR{0}", GetLabelFileName(p.ShipResult.TrackingNumber))));
                if (fi.Exists)
                    AppendFileContents(fi, buffer);

                // A return label file, named by the return tracking digits with no prefix, is
                // appended after the CR file when a return tracking number exists.
                if (!string.IsNullOrEmpty(p.ShipResult.ReturnTrackingNumber))
                {
                    fi = new FileInfo(Path.Combine(directory.FullName, GetLabelFileName(p.ShipResult.ReturnTrackingNumber)));
                    if (fi.Exists)
                        AppendFileContents(fi, buffer);
                }
            }


            // The ship date comes from the ship result when present, else from the package, else
            // today; see GetShipDate.
            var shDate = GetShipDate(p);
            using (var db = new zq.Be())
            {
                // Encoding.ASCII turns every non-ASCII character into '?', so only ASCII label
                // text reaches Bl unchanged.
                var bytes = Encoding.ASCII.GetBytes(buffer.ToString());
                db.Bl(p.PackageIdentifier.SiteName, p.PackageIdentifier.OrderNumber, p.PackageIdentifier.ShipmentNumber, p.PackageIdentifier.PackageNumber, bytes, labelType, shDate);
            }
        }

        /// <summary>
        /// Stores a binary document through zq.AG.AL, passing the index type as its int value (1 to
        /// 6). Null or empty data returns without a call.
        /// </summary>
        public static void SaveShippingDocument(Package p, FwsShippingDocumentIndexType indexType, LabelType labelType, Byte[] documentData)
        {
            if (documentData == null || documentData.Length == 0)
                return;
            
            using (zq.AG db = new zq.AG())
            {
                var shDate = GetShipDate(p);
                db.AL(p.PackageIdentifier.SiteName, p.PackageIdentifier.OrderNumber,
                    p.PackageIdentifier.ShipmentNumber, p.PackageIdentifier.PackageNumber,
                    (int)indexType, documentData, labelType, shDate);
            }
        }


        /// <summary>
        /// The file name here is the raw tracking number, while SavePackageLabel uses
        /// GetLabelFileName's digits. A package without a ship result or tracking number gives
        /// false; labelDirectory must be non-null.
        /// </summary>
        public static bool LabelFileExists(Package p, DirectoryInfo labelDirectory)
        {
            if (p.ShipResult == null || string.IsNullOrEmpty(p.ShipResult.TrackingNumber))
                return false;

            var fi = new FileInfo(Path.Combine(labelDirectory.FullName, p.ShipResult.TrackingNumber));
            return fi.Exists;
        }
        


        /// <summary>
        /// Passes null extras, so no extra tracking files are appended to any label.
        /// </summary>
        public static void SaveLabels(IEnumerable<Package> packages, LabelType labelType, DirectoryInfo labelDirectory)
        {
            SaveLabels(packages, labelType, labelDirectory, null);
        }


        /// <summary>
        /// Only the package at index 0 gets the extra tracking numbers' files. Because the test is
        /// on the index, if that package is skipped for lacking a tracking number or being
        /// CanceledWithIssues, no package gets them.
        /// </summary>
        public static void SaveLabels(IEnumerable<Package> packages, LabelType labelType, DirectoryInfo labelDirectory, IEnumerable<string> extraTrackingNumbers)
        {
            for (var ix = 0; ix < packages.Count(); ix++)
            {
                var p = packages.ElementAt(ix);
                if (p.ShipResult == null || string.IsNullOrEmpty(p.ShipResult.TrackingNumber))
                    continue;

                // Packages canceled with issues are left out; every other status, including
                // ShippedWithIssues, is saved.
                if (p.Status == PackageStatus.CanceledWithIssues)
                    continue;

                if (ix == 0)
                {
                    SavePackageLabel(p, labelType, labelDirectory, extraTrackingNumbers);
                }
                else
                {
                    SavePackageLabel(p, labelType, labelDirectory);
                }
            }
        }


        /// <summary>
        /// Passes an empty list, which SavePackageLabel handles the same way as null.
        /// </summary>
        public static void SavePackageLabel(Package p, LabelType labelType, DirectoryInfo labelDirectory)
        {
            SavePackageLabel(p, labelType, labelDirectory, new string[] { });
        }

        /// <summary>
        /// True only when the first certification entry whose Abbreviation matches "FDX", ignoring
        /// case, is Enabled.
        /// </summary>
        private static bool IsFedExCertificationEnabled()
        {
            var fedEx = WeltaZoConfig.GetCertificationInfo().FirstOrDefault(c => c.Abbreviation.Equals("FDX", StringComparison.CurrentCultureIgnoreCase));
            if (fedEx != null && fedEx.Enabled) return true;
            return false;
        }

        /// <summary>
        /// Reads the package's label file, appends files for the extra tracking numbers, and stores
        /// the text via SaveLabel. A missing main file is logged as a warning and nothing is
        /// stored. Any exception is logged and also recorded through SaveLabelError.
        /// </summary>
        public static void SavePackageLabel(Package p, LabelType labelType, DirectoryInfo labelDirectory, IEnumerable<string> extraTrackingNumbers)
        {
            // A null package, ship result or tracking number returns quietly, without a log entry.
            if (p == null || p.ShipResult == null || string.IsNullOrEmpty(p.ShipResult.TrackingNumber))
                return;

            var logger = new SimpleLogging();
            try
            {
                // Example: tracking "7946 1234" contains a space, so GetTrackingDigits yields
                // nothing and the file looked up is "InvalidTracking".
                var fi = new FileInfo(Path.Combine(labelDirectory.FullName, GetLabelFileName(p.ShipResult.TrackingNumber)));
                if (!fi.Exists)
                {
                    var logText = new StringBuilder();
                    logText.AppendLine("FDX label file expected but not found.");
                    logText.AppendLine(String.Format("Tracking Number: {0}", p.ShipResult.TrackingNumber));
                    logText.AppendLine(String.Format("Site: {0} Order: {1} Shipment: {2} Package: {3}", p.PackageIdentifier.SiteName, p.PackageIdentifier.OrderNumber, p.PackageIdentifier.ShipmentNumber, p.PackageIdentifier.PackageNumber));
                    logger.Log(logText.ToString(), System.Diagnostics.EventLogEntryType.Warning);
                    return;
                }

                var labelText = new StringBuilder();
                AppendFileContents(fi, labelText);

                // Null or empty extra numbers are skipped one by one. AppendFileContents skips any
                // extra file that does not exist, and found files are appended in the order given.
                if (extraTrackingNumbers != null && extraTrackingNumbers.Count() > 0)
                {
                    foreach (var trackingNumber in extraTrackingNumbers)
                    {
                        if (!string.IsNullOrEmpty(trackingNumber))
                        {
                            var fix = new FileInfo(Path.Combine(labelDirectory.FullName, GetLabelFileName(trackingNumber)));
                            if (fi.Exists)
                                AppendFileContents(fix, labelText);
                        }
                    }
                }

                // labelDirectory is passed on, so SaveLabel also appends the CR-prefixed and
                // return label files, when present, after the extras.
                SaveLabel(p, labelType, labelText, labelDirectory);

            }
            catch (Exception ex)
            {
                // The recorded message embeds ex.ToString() through String.Format, so the stack
                // trace is stored along with the message.
                logger.Log(ex);
                SaveLabelError(p.PackageIdentifier.SiteName, p.PackageIdentifier.OrderNumber, p.PackageIdentifier.ShipmentNumber, p.PackageIdentifier.PackageNumber, String.Format("FSMS source label file could not be accessed: {0}", ex));
            }
        }

        
        /// <summary>
        /// The first matching rule wins, so the order of the checks decides the result. Example: a
        /// non-Canadian origin, no set flags, no matching special services and
        /// PackageCountForLabels 3 reaches the end and returns "3"; with one package it returns
        /// "4".
        /// </summary>
        public static string GetLabelPrintMode(cto service, Shipment shipment)
        {
            // An origin country of "Canada", ignoring case, returns an empty string before any
            // other rule.
            if (string.Compare(shipment.ShipFromAddress.CountryName, "Canada", true) == 0)
            {
                return string.Empty;
            }
            // This site also gets an empty string, but only while FDX certification is enabled.
            if (IsFedExCertificationEnabled() && string.Compare(shipment.SiteAccount.SiteName, "MISSISSAUGA DC", true) == 0)
            {
                return string.Empty;
            }

            if (service.ky)
                return "2";

            // A tire loss label service yields "2" for several packages and "1" for one, ahead of
            // the collect-on-delivery and dangerous-goods checks.
            if (HasTireLossLabel(shipment))
            {
                if (shipment.PackageCountForLabels > 1)
                    return "2";
                return "1";
            }
            
            // isAHA is true when the shipment, or any package not ShippedWithIssues or
            // CanceledWithIssues, has a service ending in "Collect On Delivery".
            var isAHA = HasCollectOnDelivery(shipment);

            if (shipment.PackageCountForLabels == 1 && isAHA)
                return "1";

            if ((service.ctC || service.ctE) && isAHA)
                return "1";

            if (HasAccessibleDangerousGoods(shipment))
                return "2";
            
            // For bTA or ctI with more than one package, a non-empty "Ground Label Print Mode"
            // option wins, else "2". With a single package these flags fall through to the later
            // checks.
            if (service.bTA || service.ctI)
            {
                if (shipment.PackageCountForLabels > 1)
                {
                    var workstation = GetGroundLabelPrintMode(shipment);
                    if (!string.IsNullOrEmpty(workstation))
                        return workstation;
                    return "2";
                }
            }
                        
            if (service.ctM)
                return "1";

            if (HasPrintReturnLabel(shipment))
                return "2";

            if (shipment.PackageCountForLabels > 1)
                return "3";

            return "4";
        }


        // returns the digits of the tracking number, or "InvalidTracking" if there are none
        private static string GetLabelFileName(string trackingNumber)
        {
            // Example: "12AB" has a letter, so the digits are empty and the name is
            // "InvalidTracking"; "0123" gives "0123", because each digit is joined as text and the
            // leading zero is kept. An empty tracking number also gives "InvalidTracking".
            var sa = GetTrackingDigits(trackingNumber);
            
            if (sa == null || sa.Count() == 0)
                return "InvalidTracking";
            return string.Join("", sa.Select(x => x.ToString()));
        }


        // returns an empty sequence if it contains any non-numeric character
        private static IEnumerable<int> GetTrackingDigits(string tn)
        {
            // Returns an empty sequence at the first non-digit and discards the digits gathered so
            // far; a null tn throws at tn.Length.
            var ia = new List<int>(tn.Length);
            for (int ix = 0; ix < tn.Length; ix++)
            {
                if (char.IsDigit(tn[ix]))
                    ia.Add(tn[ix] - '0');
                else
                    return new int[] { };
            }
            return ia;
        }


        /// <summary>
        /// The two date branches drop the time of day, while the DateTime.Now fallback keeps it.
        /// </summary>
        private static DateTime GetShipDate(Package p)
        {
            if (p != null)
            {
                if (p.ShipResult != null && p.ShipResult.ShipDateTime != null)
                    return p.ShipResult.ShipDateTime.Date;
                else if (p.ShipDateTime != null)
                    return p.ShipDateTime.Date;
            }
            return DateTime.Now;
        }


        /// <summary>
        /// Shipment-level services are checked first, then services on packages that are neither
        /// ShippedWithIssues nor CanceledWithIssues. A name matches if it ends in "Accessible
        /// Dangerous Goods", ignoring case. shipment.Packages must not be null, since Where throws
        /// on null.
        /// </summary>
        public static bool HasAccessibleDangerousGoods(Shipment shipment)
        {
            if (shipment == null)
                return false;

            if (shipment.SpecialServices != null)
            {
                foreach (var specialService in shipment.SpecialServices)
                {
                    if (specialService.SpecialServiceName.EndsWith("Accessible Dangerous Goods", StringComparison.InvariantCultureIgnoreCase))
                    {
                        return true;
                    }
                }
            }

            foreach (var p in shipment.Packages.Where(x => x.Status != PackageStatus.ShippedWithIssues && x.Status != PackageStatus.CanceledWithIssues))
            {
                if (p.SpecialServices != null && p.SpecialServices.Count() != 0)
                {
                    if (p.SpecialServices.FirstOrDefault(x => x.SpecialServiceName.EndsWith("Accessible Dangerous Goods", StringComparison.InvariantCultureIgnoreCase)) != null)
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Only package-level services are searched for a name ending in "Print Return Label";
        /// shipment-level services are not checked.
        /// </summary>
        private static bool HasPrintReturnLabel(Shipment shipment)
        {
            if (shipment == null)
                return false;

            foreach (var p in shipment.Packages.Where(x => x.Status != PackageStatus.ShippedWithIssues && x.Status != PackageStatus.CanceledWithIssues))
            {
                if (p.SpecialServices != null && p.SpecialServices.Count() != 0)
                {
                    if (p.SpecialServices.FirstOrDefault(x => x.SpecialServiceName.EndsWith("Print Return Label", StringComparison.InvariantCultureIgnoreCase)) != null)
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Calls at.aR.aU for the "Ground Label Print Mode" option and returns its aM; a null
        /// shipment or a missing option gives an empty string.
        /// </summary>
        private static string GetGroundLabelPrintMode(Shipment shipment)
        {
            if (shipment != null)
            {
                var options = new at.aR(shipment);
                var option = options.aU("Ground Label Print Mode");
                if (option != null)
                    return option.aM;
            }
            return string.Empty;
        }


        /// <summary>
        /// Only exact names, ignoring case, of the two tire loss services match, rather than a
        /// suffix; package-level services are not checked.
        /// </summary>
        private static bool HasTireLossLabel(Shipment shipment)
        {
            if (shipment == null)
                return false;

            if (shipment.SpecialServices != null)
            {
                // includes Tire loss label (4x8.5) and Tire loss label (4x10.5)

                
                if (shipment.SpecialServices.Any(x => x.SpecialServiceName.Equals("Tire Loss Label Zebra 4 x 8.5", StringComparison.OrdinalIgnoreCase)))
                    return true;

                if (shipment.SpecialServices.Any(x => x.SpecialServiceName.Equals("Tire Loss Label Zebra 4 x 10.5", StringComparison.OrdinalIgnoreCase)))
                    return true;
            }

            return false;
        }


        private static bool HasCollectOnDelivery(Shipment shipment)
        {
            if (shipment == null)
                return false;

            if (shipment.SpecialServices != null && ContainsCollectOnDelivery(shipment.SpecialServices))
                return true;

            foreach (var p in shipment.Packages.Where(x => x.Status != PackageStatus.ShippedWithIssues && x.Status != PackageStatus.CanceledWithIssues))
            {
                if (ContainsCollectOnDelivery(p.SpecialServices))
                    return true;
            }

            return false;
        }


        /// <summary>
        /// A null list gives false; otherwise true if any name ends in "Collect On Delivery",
        /// ignoring case.
        /// </summary>
        private static bool ContainsCollectOnDelivery(IEnumerable<SpecialService> items)
        {
            if (items == null)
                return false;

            return items.FirstOrDefault(x => x.SpecialServiceName.EndsWith("Collect On Delivery", StringComparison.InvariantCultureIgnoreCase)) != null;
        }


        /// <summary>
        /// Reads the whole file with StreamReader's default encoding detection and appends it. Read
        /// errors are logged and swallowed, so the caller continues with whatever the buffer
        /// already holds.
        /// </summary>
        private static void AppendFileContents(FileInfo f, StringBuilder buffer)
        {
            if (f == null || !f.Exists)
                return;

            try
            {
                using (var sr = new StreamReader(f.OpenRead()))
                {
                    buffer.Append(sr.ReadToEnd());
                }
            }
            catch (Exception ex)
            {
                var logger = new SimpleLogging();
                logger.Log(ex);
            }
        }


        /// <summary>
        /// Records only ex.Message, unlike SavePackageLabel's catch, which stores the full
        /// exception text.
        /// </summary>
        public static void SaveLabelError(string siteName, string orderNumber, string shipmentNumber, int packageNumber, Exception ex)
        {
            SaveLabelError(siteName, orderNumber, shipmentNumber, packageNumber, ex.Message);
        }


        public static void SaveLabelError(string siteName, string orderNumber, string shipmentNumber, int packageNumber, string errorMessage)
        {
            using (var db = new zq.Be())
            {
                db.Bm(siteName, orderNumber, shipmentNumber, packageNumber, errorMessage);
            }
        }

        /// <summary>
        /// The 4 x 8.5 tire loss service gives "588" and is checked before the 4 x 10.5 one, which
        /// gives "688". Otherwise the workstation printer type gives "299" for Zebra200dpiEpl or
        /// "288" for Zebra200dpi. A null shipment throws.
        /// </summary>
        public static string GetLabelTypeCode(Shipment shipment)
        {
            if (shipment.SpecialServices != null)
            {
                if (shipment.SpecialServices.Any(x => x.SpecialServiceName.Equals("Tire Loss Label Zebra 4 x 8.5", StringComparison.OrdinalIgnoreCase)))
                    return "588";

            }

            if (shipment.SpecialServices != null)
            {
                if (shipment.SpecialServices.Any(x => x.SpecialServiceName.Equals("Tire Loss Label Zebra 4 x 10.5", StringComparison.OrdinalIgnoreCase)))
                    return "688";

            }

            var pType = GetWorkstationLabelType(shipment);
            if (pType == LabelType.Zebra200dpiEpl)
                return "299";
            else if (pType == LabelType.Zebra200dpi)
                return "288";
            return null;
        }


        /// <summary>
        /// Only "299" gives Zebra200dpiEpl; "288", "588", "688", null and every other code give
        /// Zebra200dpi.
        /// </summary>
        public static LabelType ToLabelType(string labelTypeCode)
        {
            if (string.IsNullOrEmpty(labelTypeCode))
                return LabelType.Zebra200dpi;
            else if (labelTypeCode == "299")
                return LabelType.Zebra200dpiEpl;
            else
                return LabelType.Zebra200dpi;
        }

        /// <summary>
        /// Looks up the shipment's workstation through at.dD.dK.ea.dwI and takes the first
        /// peripheral whose type is "Label Printer", ignoring case. No workstation, no peripherals
        /// or no label printer all default to Zebra200dpi.
        /// </summary>
        public static LabelType GetWorkstationLabelType(Shipment shipment)
        {
            var workstation = at.dD.dK.ea.dwI(shipment.ShippedAtWorkstation);
            if (workstation == null || workstation.Peripherals == null)
            {
                return LabelType.Zebra200dpi;
            }
            var p = workstation.Peripherals.FirstOrDefault(x => string.Compare(x.PeripheralType, "Label Printer", true) == 0);
            if (p == null)
                return LabelType.Zebra200dpi;
            return GetPeripheralLabelType(p.WorkstationPeripheralName);
        }


        /// <summary>
        /// "Zebra200dpi Epl" and "Eltron200dpi" both map to Zebra200dpiEpl; every other name,
        /// including an empty one, maps to Zebra200dpi.
        /// </summary>
        private static LabelType GetPeripheralLabelType(string workstationPeripheralName)
        {
            if (string.IsNullOrEmpty(workstationPeripheralName))
                return LabelType.Zebra200dpi;

            if (workstationPeripheralName.Equals("Zebra200dpi", StringComparison.InvariantCultureIgnoreCase))
                return LabelType.Zebra200dpi;

            if (workstationPeripheralName.Equals("Zebra200dpi Epl", StringComparison.InvariantCultureIgnoreCase))
                return LabelType.Zebra200dpiEpl;

            if (workstationPeripheralName.Equals("Eltron200dpi", StringComparison.InvariantCultureIgnoreCase))
                return LabelType.Zebra200dpiEpl;

            return LabelType.Zebra200dpi;
        }


        /// <summary>
        /// A non-empty FedExLabelBufferPath app setting wins. Otherwise a UNC path is built from
        /// the URL-decoded fsms.cRJ: "srv01" gives \\srv01\FedEx\FedEx_LabelBuffer. The directory
        /// is not checked for existence here.
        /// </summary>
        public static DirectoryInfo GetLabelBufferDirectory(cyZ.cRE fsms)
        {
            var path = System.Configuration.ConfigurationManager.AppSettings["FedExLabelBufferPath"];
            if (!string.IsNullOrEmpty(path))
                return new DirectoryInfo(path);

            return new DirectoryInfo(Path.GetFullPath(String.Format(@"\\{0}\FedEx\FedEx_LabelBuffer", HttpUtility.UrlDecode(fsms.cRJ))));
        }

        /// <summary>
        /// Uses the workstation's printer type, so the template matches the printer at the
        /// workstation where the shipment was shipped.
        /// </summary>
        public static string CreateTemporaryLabel(Shipment shipment, Package package)
        {
            return CreateTemporaryLabel(shipment, package, LabelManagement.GetWorkstationLabelType(shipment));
        }


        public static string CreateTemporaryLabel(Shipment shipment, Package package, string labelTypeCode)
        {
            return CreateTemporaryLabel(shipment, package, LabelManagement.ToLabelType(labelTypeCode));
        }


        /// <summary>
        /// Fills the template as follows: {0} package number, {1} PackageCountForLabels, {2}
        /// tracking number, {3} to {11} ship-to company, contact, three address lines, city, state,
        /// country and postal code. package.ShipResult must be set. Any brace in a template that is
        /// not a placeholder makes String.Format throw.
        /// </summary>
        public static string CreateTemporaryLabel(Shipment shipment, Package package, LabelType labelType)
        {
            var text = labelType == LabelType.Zebra200dpiEpl ? TemporaryLabelTemplates.Epl200dpi : TemporaryLabelTemplates.Zpl200dpi;
            return String.Format(text, package.PackageIdentifier.PackageNumber, shipment.PackageCountForLabels, package.ShipResult.TrackingNumber, shipment.ShipToAddress.CompanyName, shipment.ShipToAddress.ContactName, shipment.ShipToAddress.AddressLine1, shipment.ShipToAddress.AddressLine2, shipment.ShipToAddress.AddressLine3, shipment.ShipToAddress.City, shipment.ShipToAddress.State, shipment.ShipToAddress.CountryName, shipment.ShipToAddress.PostalCode);
        }


        /// <summary>
        /// Raises the print quantity from 1 to 2 right after the pouch text, for ZPL or EPL. Only
        /// an exact match of that tail is replaced, and other label types are left as they are.
        /// </summary>
        private static void SetPouchLabelCopies(StringBuilder buffer, LabelType labelType, int totalPackages)
        {
            if (buffer == null || buffer.Length == 0)
                return;

            if (labelType == LabelType.Zebra200dpi)
            {
                var templateText = "PLEASE PLACE IN POUCH^FS\n^PQ{0}\n^XZ";
                buffer.Replace(string.Format(templateText, 1), string.Format(templateText, 2));
            }
            else if (labelType == LabelType.Zebra200dpiEpl)
            {
                var templateText = "PLEASE PLACE IN POUCH\"\r\n\r\nP{0}\r\nN";
                buffer.Replace(string.Format(templateText, 1), string.Format(templateText, 2));
            }
        }


        /// <summary>
        /// SaveShippingDocument passes these values to AL as an int document index.
        /// </summary>
        public enum FwsShippingDocumentIndexType
        {
            ShippersDeclarationForDangerousGoods = 0x01,
            CommercialInvoice = 0x02,
            CertificateOfOrigin = 0x03,
            NAFTACertificationofOrigin = 0x04,
            OP900 = 0x05,
            ProForma = 0x06,
        }
    }

    /// <summary>
    /// Holds the two format strings that CreateTemporaryLabel fills. The public static fields are
    /// writable, so a change at runtime affects every later temporary label.
    /// </summary>
    internal class TemporaryLabelTemplates
    {
        public TemporaryLabelTemplates()
        {
        }

        /// <summary>
        /// ZPL template; placeholders {0} to {11} must stay in the argument order used by
        /// CreateTemporaryLabel.
        /// </summary>
        public static string Zpl200dpi = "\r\n^XA^LH000,000\r\n^FO030,0070^ADN,90,25^FD* TEMPORARY LABEL *^FS\r\n^FO030,0170^ADN,90,25^FD*******************^FS\r\n^FO030,0320^ADN,36,20^FDPACKAGE # {0} OF {1}^FS\r\n^FO030,0380^ADN,36,20^FDTRACKING # {2}^FS\r\n^FO020,0585^AON,23,10^FDTO:^FS\r\n^FO060,0585^AON,23,10^FD{3}^FS\r\n^FO060,0610^AON,23,10^FD{4}^FS\r\n^FO060,0635^AON,23,10^FD{5}^FS\r\n^FO060,0660^AON,23,10^FD{6}^FS\r\n^FO060,0685^AON,23,10^FD{7}^FS\r\n^FO060,0710^AON,23,10^FD{8}  {9}^FS\r\n^FO060,0735^AON,23,10^FD{10}  {11}^FS\r\n^FO130,0820^ADN,90,25^FDPLACE ACTUAL^FS\r\n^FO130,0940^ADN,90,25^FDCARRIER LABEL^FS\r\n^FO130,1060^ADN,90,25^FDOVER THIS LABEL^FS\r\n^FO575,1200^ABN,11,07^FDDSE 0400 Z200dpi 08/10^FS\r\n^XZ\r\n";
        /// <summary>
        /// EPL template used for Zebra200dpiEpl, with the same placeholder order as the ZPL one.
        /// </summary>
        public static string Epl200dpi = "M132,5,5\r\nN\r\nQ1230,24\r\nR20,0\r\nD10\r\nS5\r\nZB\r\nA010,050,0,4,2,3,N,\"*  TEMPORARY LABEL *\" \r\nA010,150,0,4,2,3,N,\"********************\" \r\nA010,300,0,4,1,2,N,\"{0} OF {1}\"\" \r\nA010,360,0,4,1,2,N,\"{2}\"\" \r\nA010,530,0,2,1,2,N,\"To\" \r\nA070,530,0,2,1,2,N,\"{3}\"\" \r\nA070,570,0,2,1,2,N,\"{4}\"\" \r\nA070,610,0,2,1,2,N,\"{5}\"\" \r\nA070,650,0,2,1,2,N,\"{6}\"\" \r\nA070,690,0,2,1,2,N,\"{7}\"\" \r\nA070,730,0,2,1,2,N,\"{8}  {9}\"\" \r\nA070,770,0,2,1,2,N,\"{10}  {11}\"\" \r\nA100,840,0,4,2,3,N,\"PLACE ACTUAL\" \r\nA100,940,0,4,2,3,N,\"CARRIER LABEL\" \r\nA100,1040,0,4,2,3,N,\"OVER THIS LABEL\" \r\nA0550,1202,0,1,1,1,N,\"PELRETO EPL200DPI 08/10\" \r\nP1\r\n";
    }
}
