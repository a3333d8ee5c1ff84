/*
 * Builds a comma-separated, fully quoted text file of closed, non-voided PDS packages for one
 * site, account and close number, then optionally sends it by FTP or SFTP.
 * PdsCarrierModule.Transmit checks the account properties and calls CreateManualFile, which places
 * the file in the EDI directory through PdsManualFileCreator. CreateFile fills a DataTable from
 * the database and hands it to WriteFile. Unless the create-only setting is on, the file is
 * transferred when an FTP URL is set, a close log entry is written either way, and the local copy
 * is then deleted unless the base class says to keep it.
 */
namespace PdsCarrier
{
    using System;
    using System.Data;
    using System.IO;
    using System.Text.RegularExpressions;

    /// <summary>
    /// Holds three filter values fixed at construction; each CreateFile call queries the database
    /// again with them.
    /// </summary>
    internal class PdsManualFileCreator
    {
        private readonly string siteName;

        private readonly string accountNumber;

        private readonly string closeNumber;

        public PdsManualFileCreator(string siteName, string accountNumber, string closeNumber)
        {
            this.siteName = siteName;
            this.accountNumber = accountNumber;
            this.closeNumber = closeNumber;
        }

        public void CreateFile(FileInfo path)
        {
            // Only packages with status Close and no void number, on carriers abbreviated PDS, are
            // selected. Style 112 renders the ship date as yyyymmdd with no separators.
            var query = @"
                            select 
	                            rstSiteAccounts.AccountNumber, 
	                            rstPackages.TrackingNumber, 
	                            rstShipments.ShipToCustomer, 
	                            rstShipments.ShipToCompany, 
	                            rstShipments.ShipToContact, 
	                            rstShipments.ShipToAddress1, 
	                            rstShipments.ShipToAddress2, 
	                            rstShipments.ShipToAddress3, 
	                            rstShipments.ShipToCity, 
	                            rstShipments.ShipToState, 
	                            rstShipments.ShipToZip, 
	                            rstShipments.ShipToPhone, 
	                            rstShipments.ShipToReference, 
	                            rstCarrierServices.ServiceCode, 
	                            Convert(Varchar,rstPackages.ShipDateTime,112) as ShipDateTime, 
	                            rstOrders.OrderNumber, 
	                            rstPackages.ShipWeight, 
	                            rstShipments.TotalPackages, 
	                            rstShipments.TotalShipPubRate 
                            from 
	                            rstSites
	                            inner join rstOrders on SiteId = rstOrders.Site_id 
	                            inner join rstShipments on OrderId = Order_Id 
	                            inner join rstPackages on ShipmentId = rstPackages.Shipment_Id and Status = 'Close' and VoidNumber is null
	                            inner join rstSiteAccounts on SiteId = rstSiteAccounts.Site_Id and SiteAccountId = rstShipments.SiteAccount_Id 
	                            inner join rstCarrierServices on CarrierServiceId = rstShipments.CarrierService_Id 
	                            inner join rstCarriers on CarrierID = rstCarrierServices.Carrier_Id and CarrierAbbreviation = 'PDS'
                            where 
	                            SiteName = ? and 
	                            AccountNumber = ? and 
	                            CloseNumber = ? 
                            ";

            // Parameters are added in the same order as the three ? placeholders in the where
            // clause.
            WeltaZo.Data.StatementParameters parameters = new WeltaZo.Data.StatementParameters();
            parameters.Add("@SiteName", siteName);
            parameters.Add("@AccountNumber", accountNumber);
            parameters.Add("@CloseNumber", closeNumber);

            var dt = new DataTable();
            // Every matching row is loaded before anything is written, so a close with no matching
            // packages still produces an empty file.
            WeltaZo.Data.Database.Fill(WeltaZo.Integration.Resources.DataSources.WeltaZo, dt, query, parameters);
            WriteFile(dt, path.FullName);
        }

        private void WriteFile(DataTable t, string path)
        {
            // File.CreateText overwrites any existing file at this path; if a row throws, the
            // lines already written stay in the file.
            using (var file = File.CreateText(path))
            {
                foreach (DataRow row in t.Rows)
                {
                    // Each row becomes one line of 19 fields, each wrapped in double quotes
                    // (character 34) and joined by commas; a database null concatenates as an
                    // empty string, giving an empty quoted field. The phone loses hyphens, spaces
                    // and parentheses, so (12) 345-6789 becomes 123456789. The rate uses the
                    // current culture's N format, e.g. 1234.5 as 1,234.50, with its group
                    // separator kept inside the quotes. Unlike the other fields, a null rate makes
                    // Convert.ToDecimal throw.
                    file.WriteLine(string.Join(",", new string[]
                    {
                        Convert.ToChar(34).ToString() + row["AccountNumber"] + Convert.ToChar(34),
                        Convert.ToChar(34).ToString() + row["TrackingNumber"] + Convert.ToChar(34),
                        Convert.ToChar(34).ToString() + row["ShipToCustomer"] + Convert.ToChar(34),
                        Convert.ToChar(34).ToString() + row["ShipToCompany"] + Convert.ToChar(34),
                        Convert.ToChar(34).ToString() + row["ShipToContact"] + Convert.ToChar(34),
                        Convert.ToChar(34).ToString() + row["ShipToAddress1"] + Convert.ToChar(34),
                        Convert.ToChar(34).ToString() + row["ShipToAddress2"] + Convert.ToChar(34),
                        Convert.ToChar(34).ToString() + row["ShipToAddress3"] + Convert.ToChar(34),
                        Convert.ToChar(34).ToString() + row["ShipToCity"] + Convert.ToChar(34),
                        Convert.ToChar(34).ToString() + row["ShipToState"] + Convert.ToChar(34),
                        Convert.ToChar(34).ToString() + row["ShipToZip"] + Convert.ToChar(34),
                        Convert.ToChar(34) + Regex.Replace(row["ShipToPhone"].ToString(), @"[- ()]", string.Empty) + Convert.ToChar(34),
                        Convert.ToChar(34).ToString() + row["ShipToReference"] + Convert.ToChar(34),
                        Convert.ToChar(34).ToString() + row["ServiceCode"] + Convert.ToChar(34),
                        Convert.ToChar(34).ToString() + row["ShipDateTime"] + Convert.ToChar(34),
                        Convert.ToChar(34).ToString() + row["OrderNumber"] + Convert.ToChar(34),
                        Convert.ToChar(34).ToString() + row["ShipWeight"] + Convert.ToChar(34),
                        Convert.ToChar(34).ToString() + row["TotalPackages"] + Convert.ToChar(34),
                        Convert.ToChar(34) + Convert.ToDecimal(row["TotalShipPubRate"]).ToString("N") + Convert.ToChar(34)
                    }));
                }
            }
        }
    }
    internal class PdsCarrierModule : WeltaZo.Component.System.EdiCloseDocumentBase
    {
        public PdsCarrierModule(string carrierAbbreviation)
            : base(carrierAbbreviation)
        {
        }

        /// <summary>
        /// Names the file through GetCloseFileName with a txt extension, builds the path under
        /// ediDirectory, and writes the file before returning it.
        /// </summary>
        protected FileInfo CreateManualFile(WeltaZo.Integration.DataObjects.Management.Account account, string closeNumber)
        {
            PdsManualFileCreator pdsManualFileCreator = new PdsManualFileCreator(account.SiteName, account.AccountNumber, closeNumber);
            FileInfo file = new FileInfo(this.CloseFilePath(this.ediDirectory.FullName, this.GetCloseFileName(account, closeNumber, "txt")));
            pdsManualFileCreator.CreateFile(file);
            return file;
        }

        public override void Transmit(WeltaZo.Integration.DataObjects.Management.Account account, string closeNumber)
        {
            var accountProperties = WeltaZo.Management.GenAccountDataAccess.GetProperties(account);
            // The properties supply the FTP URL and credentials; without them the method throws
            // before any file is created.
            if (accountProperties == null)
            {
                throw new WeltaZo.Integration.Exceptions.ManagementException(
                    WeltaZo.Integration.Resources.MessageManager.GetMessage(
                        WeltaZo.Integration.Resources.MessageKeys.Exceptions
                            .Parameters.Required, "Account.AccountProperties.GenAccountProperties"),
                    WeltaZo.Integration.Resources.MessageManager.GetMessageNumber(
                        WeltaZo.Integration.Resources.MessageKeys.Exceptions.Parameters
                            .Required));
            }

            // The file is written before the create-only check, so create-only callers get the
            // file without any transfer, close log entry or deletion.
            var file = this.CreateManualFile(account, closeNumber);
            if (this.IsCreateFileOnly())
            {
                // No need to send.  This is used by the UI process to create the file and download it
                return;
            }

            // Stays true unless the transfer throws; the finally block logs this value.
            var result = true;

            try
            {
                // An empty FtpUrl skips the transfer while result stays true, so the close is
                // still logged as successful.
                if (!string.IsNullOrEmpty(accountProperties.FtpUrl))
                {
                    var uri = new UriBuilder(accountProperties.FtpUrl);
                    // An ordinal match on sftp selects the secure helper; any other scheme goes to
                    // the plain FtpHelper.
                    if (string.CompareOrdinal(uri.Scheme, "sftp") == 0)
                    {
                        // A URL without a port leaves a non-positive value here, so port 22 is
                        // filled in before the Uri is built.
                        if (uri.Port <= 0)
                            uri.Port = 22;

                        using (var ftp = new WeltaZo.Integration.Resources.Ftp.SecureFtpHelper())
                        {
                            // The local full path is sent under its bare file name to the target
                            // URI with the account credentials.
                            ftp.TransferFile(
                                file.FullName,
                                file.Name,
                                uri.Uri,
                                accountProperties.FtpUserName,
                                accountProperties.FtpPassword);
                        }
                    }
                    else
                    {
                        using (var ftp = new WeltaZo.Integration.Resources.Ftp.FtpHelper())
                        {
                            ftp.TransferFile(
                                file.FullName,
                                file.Name,
                                uri.Uri,
                                accountProperties.FtpUserName,
                                accountProperties.FtpPassword);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                result = false;
                // The original exception becomes the inner exception; because control leaves here,
                // the delete step below is skipped and the local file remains.
                throw new WeltaZo.Integration.Exceptions.CarrierModuleException("Unable to transmit file", ex);
            }
            finally
            {
                // Runs on success, on failure and on the empty-URL path, stamping the log with the
                // current local time.
                this.WriteCloseLog(account, closeNumber, DateTime.Now, result);
            }

            try
            {
                // The local file is kept only when IsDoNotDeleteCarrierEnabled() is true. A failed delete is swallowed so
                // cleanup never hides the completed transmission.
                if (!this.IsDoNotDeleteCarrierEnabled())
                {
                    file.Delete();
                }
            }
            catch
            {
                // Intentionally left empty.
            }
        }

        /// <summary>
        /// A missing or unparsable PdsCreateFileOnly setting counts as false; bool.TryParse accepts
        /// True or False in any letter case.
        /// </summary>
        protected virtual bool IsCreateFileOnly()
        {
            bool value;

            return bool.TryParse(
                System.Configuration.ConfigurationManager.AppSettings["PdsCreateFileOnly"],
                out value)
                   && value;
        }
    }
}
