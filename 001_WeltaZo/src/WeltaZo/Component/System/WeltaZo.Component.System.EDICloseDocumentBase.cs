/*
 * Base for carrier EDI close transmitters. The constructor makes sure a per-carrier folder exists
 * under the application's Carrier\EDI directory. Subclasses use the helpers here to name close
 * files, build and check their paths, validate extensions and record the transmit result. The base
 * Transmit only records a successful transmit through the pelreto_UpdateTransmitStatus procedure.
 * Allowed extensions come from the EDIFileExtensions app setting or, failing that, a built-in
 * list.
 */
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.Resources;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Web;
using Bx;
using WeltaZo.Data;
using App.Shipping.Support;

namespace WeltaZo.Component.System
{
    internal class EdiCloseDocumentBase : ShippingServices.CloseTransmitter
    {
        #region Constructors and Destructors

        public EdiCloseDocumentBase(string directoryName)
        {
            this.ediDirectory = CreateEdiDirectory(directoryName);
        }

        #endregion

        #region Public Methods
        /// <summary>
        /// Records success without writing any file, stamped with the current local time.
        /// </summary>
        public override void Transmit(Account account, string closeNumber)
        {
            this.WriteCloseLog(account, closeNumber, DateTime.Now, true);
        }
        #endregion

        #region Methods

        protected virtual string GetCloseFileName(Account account, string closeNumber)
        {
            return this.GetCloseFileName(account, closeNumber, "xml");
        }

        /// <summary>
        /// The extension is checked before anything else. Example: close number "00042" with
        /// extension "xml" gives a name of the form 42-yyyyMMddHHmmss.xml in local time.
        /// Convert.ToInt32 drops leading zeros and throws FormatException for a non-numeric close
        /// number.
        /// </summary>
        protected virtual string GetCloseFileName(Account account, string closeNumber, string extension)
        {
            if (!IsValidFileExtension(extension))
            {
                throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.IsNotValid, "Close File Extenstion");
            }
            return string.Format("{0}-{1}.{2}", Convert.ToInt32(closeNumber), DateTime.Now.ToString("yyyyMMddHHmmss"), extension);
        }

        /// <summary>
        /// Both inputs are URL-decoded before they are checked, and every failed check throws the
        /// same IsNotValid exception. Path.GetFullPath resolves relative segments in the directory.
        /// A file name that decodes to contain a slash or backslash fails the invalid-character
        /// check. The combined result must still begin with the resolved directory.
        /// </summary>
        protected string CloseFilePath(string path, string fileName)
        {
            if (string.IsNullOrEmpty(path)) { throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.IsNotValid, "Close File Path"); }
            if (string.IsNullOrEmpty(fileName)) { throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.IsNotValid, "Close File Path"); }

            // Workflow: to prevent directory transversal, first limit the URL-encoded input for any dangerous characters
            string validatedPath = Path.GetFullPath(HttpUtility.UrlDecode(path));
            if (validatedPath.IndexOfAny(Path.GetInvalidPathChars()) > -1) { throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.IsNotValid, "Close File Path"); }

            string validatedFilename = HttpUtility.UrlDecode(fileName);
            if (validatedFilename.IndexOfAny(Path.GetInvalidFileNameChars()) > -1) { throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.IsNotValid, "Close File Path"); }

            string decodedCloseFilePath = Path.Combine(validatedPath, validatedFilename);
            if (!decodedCloseFilePath.StartsWith(validatedPath, StringComparison.OrdinalIgnoreCase)) { throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.IsNotValid, "Close File Path"); }

            return decodedCloseFilePath;
        }

        protected virtual void WriteCloseLog(Account account, string closeNumber, DateTime closeDateTime, bool success)
        {
            StatementParameters parameters = new StatementParameters();
            parameters.Add("@SiteName", account.SiteName);
            parameters.Add("@CarrierAbbreviation", account.CarrierAbbreviation);
            parameters.Add("@AccountNumber", account.AccountNumber);
            parameters.Add("@CloseNumber", closeNumber);
            // Sent as an int, which CreateSqlDbType maps to SqlDbType.Int.
            parameters.Add("@success", success ? 1 : 0);
            // A fresh client is used per call, and disposing it closes the connection. Failures
            // surface as ConnectionFailedDataAccessException or
            // TransactionFailedDataAccessException.
            using (var connection = new DatabaseClient(DataSources.WeltaZo))
            {
                connection.ExecuteNonQueryProcedure("pelreto_UpdateTransmitStatus", parameters);
            }
        }

        protected DirectoryInfo CreateEdiDirectory(string carrierAbbreviation)
        {
            // The trailing backslash makes the path end in a directory separator. Create does
            // nothing when the folder already exists.
            DirectoryInfo di = new DirectoryInfo(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Carrier", "EDI", carrierAbbreviation + "\\"));
            di.Create();
            return di;
        }

        protected virtual bool IsDoNotDeleteCarrierEnabled()
        {
            bool keepOriginalCarrierEdiFiles;
            // A missing or unparseable value such as "yes" gives false; "True" parses in any
            // letter case.
            if (bool.TryParse(ConfigurationManager.AppSettings["LeaveCarrierEdiFiles"], out keepOriginalCarrierEdiFiles))
            {
                return keepOriginalCarrierEdiFiles;
            }
            return false;
        }

        /// <summary>
        /// Empty input, or an empty result from ShipmentHelpers.fd, is rejected. Otherwise that
        /// result is compared, ignoring case, with each allowed extension.
        /// </summary>
        protected bool IsValidFileExtension(string extension)
        {
            if (!string.IsNullOrEmpty(extension))
            {
                var alphaNumeric = ShipmentHelpers.fd(extension);
                if (!string.IsNullOrEmpty(alphaNumeric))
                {
                    return EDIFileExtension.Any(x => string.Compare(x, alphaNumeric, true) == 0);
                }
            }
            return false;
        }

        protected DirectoryInfo GetDirectoryInfo
        {
            get
            {
                return this.ediDirectory;
            }
        }
        #endregion

        #region Fields
        protected DirectoryInfo ediDirectory;
        /// <summary>
        /// Built-in list, used only when the EDIFileExtensions setting is missing or empty.
        /// </summary>
        readonly IEnumerable<string> fileExtensions = new[] { "csv", "dat", "esm", "pld", "rsf", "tmp", "txt", "umi", "dalsalor", "xml" };
        #endregion

        #region Properties

        private IEnumerable<string> EDIFileExtension
        {
            get
            {
                // A configured comma list replaces the built-in one entirely. Empty entries are
                // dropped but spaces are not trimmed, so "csv, txt" yields " txt", which does not
                // match "txt".
                var listDelim = ConfigurationManager.AppSettings.Get("EDIFileExtensions");
                if (!string.IsNullOrEmpty(listDelim))
                {
                    return listDelim.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                }
                return this.fileExtensions;
            }
        }
        #endregion
    }
}
