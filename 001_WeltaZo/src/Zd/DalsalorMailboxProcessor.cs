/*
 * Processes messages from a carrier mailbox and loads the reference data they carry into the
 * database. ProcessMessage looks at the message type. A configuration message updates the account.
 * A distribution request is downloaded next to a companion ".001" data file, and its request code
 * selects one Load method that reads the extracted files, bulk-replaces tables and records a data
 * version. Each load returns a version object, and ProcessDistributionRequest reports that version
 * back through the shared mail client. After either path the message is deleted unless
 * configuration keeps it.
 */
using ajy;
using aAN;
using Bx;
using WeltaZo.Integration.Exceptions;
using WeltaZo.Integration.Resources;
using WeltaZo.Integration.Resources.Logging;
using Ex;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;

namespace Zd
{
    /// <summary>
    /// Holds the mailbox credentials and one mail client, and routes each incoming message through
    /// download, parsing, database load, version reporting and deletion. Most members are virtual
    /// and protected, so a subclass can replace any single step.
    /// </summary>
    internal class DalsalorMailboxProcessor
    {
        /// <summary>
        /// Mailbox identifier, sent with the password on every mail client call this class makes:
        /// download, delete and each outgoing report.
        /// </summary>
        protected readonly string mailboxId;

        protected readonly string mailboxPassword;

        /// <summary>
        /// One client per processor, built over MessagesDirectory, so every downloaded file lands
        /// in that folder where DownloadMessage looks for it.
        /// </summary>
        protected readonly aqV mailClient;

        public DalsalorMailboxProcessor(string mailboxId, string mailboxPassword)
        {
            this.mailboxId = mailboxId;
            this.mailboxPassword = mailboxPassword;
            // The client must be built on the same folder that DownloadMessage later combines with
            // the returned file name. If the two folders differed, FileInfo.Exists would be false
            // and the message would be skipped silently.
            this.mailClient = new aqV(MessagesDirectory);
        }

        /// <summary>
        /// Re-evaluated on each access, relative to the application base directory. The backslash
        /// separators and the trailing separator are part of the literal, so Path.Combine appends
        /// file names directly under Messages.
        /// </summary>
        public static string MessagesDirectory => Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"Carrier\Messages\");

        /// <summary>
        /// Read from app settings on every access. A missing key or one that is not "true" or
        /// "false" (case-insensitive, as bool.TryParse accepts) gives false, which means messages
        /// are deleted from the server.
        /// </summary>
        public virtual bool LeaveMailOnServer
        {
            get
            {
                if (bool.TryParse(ConfigurationManager.AppSettings["LeaveMailOnDalsalorServer"], out var result))
                {
                    return result;
                }
                return false;
            }
        }

        /// <summary>
        /// When true, downloaded message files and their data files stay on disk after processing.
        /// Like LeaveMailOnServer, a missing or unparseable setting gives false, so files are
        /// deleted by default.
        /// </summary>
        public virtual bool LeaveMailFiles
        {
            get
            {
                if (bool.TryParse(ConfigurationManager.AppSettings["LeaveMailFiles"], out var result))
                {
                    return result;
                }
                return false;
            }
        }

        /// <summary>
        /// Both type checks run independently, so a message of any other type skips straight to the
        /// shared tail. The tail updates the rate version, sends shipper versions and deletes the
        /// message. An exception from either handler skips the tail entirely, so the message is
        /// neither reported nor deleted here.
        /// </summary>
        public virtual void ProcessMessage(aqx message)
        {
            if (message.aqH == "HOST_CONFIG_MSG")
            {
                this.ProcessConfigMessage(message);
            }

            if (message.aqH == "HOST_DIST_REQ")
            {
                this.ProcessDistributionRequest(message);
            }

            // The tail runs after the handler on purpose. ProcessConfigMessage may set message.aqN
            // to the account's shipper value, and SendShipperVersions below must see that value
            // rather than the one the message arrived with.
            this.UpdateRateVersion();
            this.SendShipperVersions(message.aqN);
            this.DeleteMessage(message);
        }

        /// <summary>
        /// Takes the value returned by YS.aAW and stores it under the "RateVersion" key through
        /// YS.aBd. No result is checked, so any exception from either call escapes to
        /// ProcessMessage's caller.
        /// </summary>
        protected virtual void UpdateRateVersion()
        {
            var rateVersion = YS.aAW();
            YS.aBd("RateVersion", rateVersion);
        }

        /// <summary>
        /// Builds the version set for the given shipper with YS.aAX and sends it with the mailbox
        /// credentials through mailClient.arp. The shipper value may have been replaced by
        /// ProcessConfigMessage earlier in the same call.
        /// </summary>
        protected virtual void SendShipperVersions(string shipperNumber)
        {
            var versions = YS.aAX(shipperNumber);
            this.mailClient.arp(this.mailboxId, this.mailboxPassword, versions);
        }

        /// <summary>
        /// Sends the same shipper versions as SendShipperVersions together with a printer name,
        /// through a different mail client call.
        /// </summary>
        public virtual void SendThermalPrinterInfo(string shipperNumber, string thermalPrinter)
        {
            var versions = YS.aAX(shipperNumber);
            // A null or empty printer falls back to the fixed model string, so the call always
            // carries a non-empty printer value: null or "" becomes "105SL", while "ZX" is sent as
            // "ZX".
            var printer = string.IsNullOrEmpty(thermalPrinter) ? "105SL" : thermalPrinter;
            this.mailClient.arq(this.mailboxId, this.mailboxPassword, versions, printer);
        }

        /// <summary>
        /// Honors LeaveMailOnServer before touching the server. ProcessConfigMessage also calls
        /// this before throwing, so the same setting governs the error path.
        /// </summary>
        protected virtual void DeleteMessage(aqx message)
        {
            if (this.LeaveMailOnServer)
            {
                return;
            }

            this.DeleteMail(message.aqE);
        }

        /// <summary>
        /// Asks the client to download the referenced message and returns the expected local file.
        /// The returned name gets ".000" appended, so a returned name "R42" maps to
        /// MessagesDirectory + "R42.000". Callers must check Exists, because no exception is raised
        /// when the file is absent.
        /// </summary>
        protected virtual FileInfo DownloadMessage(string referenceNumber)
        {
            var fileName = this.mailClient.ari(this.mailboxId, this.mailboxPassword, referenceNumber);
            return new FileInfo(Path.Combine(MessagesDirectory, fileName) + ".000");
        }

        /// <summary>
        /// Deletion failures never propagate. Any exception is wrapped with the mailbox and
        /// reference in the message text and logged, so a failed delete leaves the mail on the
        /// server for a later pass while processing continues.
        /// </summary>
        protected virtual void DeleteMail(string referenceNumber)
        {
            try
            {
                this.mailClient.arj(this.mailboxId, this.mailboxPassword, referenceNumber);
            }
            catch (Exception ex)
            {
                SimpleLogging logging = new SimpleLogging();
                logging.Log(new Exception(string.Format("Delete mail failed. Mailbox: {0} Reference: {1}", this.mailboxId, referenceNumber), ex));
            }
        }

        /// <summary>
        /// Handles a configuration message. It parses the downloaded file, applies the account it
        /// describes and sends the account back through the mail client. If the file does not exist
        /// nothing happens and no exception is raised.
        /// </summary>
        protected virtual void ProcessConfigMessage(aqx message)
        {
            var messageFile = this.DownloadMessage(message.aqE);
            if (messageFile.Exists)
            {
                ane configMessage = aqm.ael(messageFile.FullName);
                // Only the operations Set, Create and Error, compared case-insensitively in the
                // current culture, lead to account handling. For any other operation value the
                // account is left alone and only the file clean-up below runs.
                if (configMessage.ano.Equals("Set", StringComparison.CurrentCultureIgnoreCase) || configMessage.ano.Equals("Create", StringComparison.CurrentCultureIgnoreCase) || configMessage.ano.Equals("Error", StringComparison.CurrentCultureIgnoreCase))
                {
                    alB account = aqV.ard(configMessage);
                    // An account flagged by alJ stops processing. The message is deleted first,
                    // subject to LeaveMailOnServer, and then Zc is thrown with alM and alP joined
                    // by a space. Because the throw happens here, the downloaded file is not
                    // deleted even when LeaveMailFiles is false.
                    if (account.alJ)
                    {
                        // Deleting before the throw keeps the failing message from being fetched
                        // again. ProcessMessage's own DeleteMessage call is never reached on this
                        // path.
                        this.DeleteMessage(message);
                        throw new Zc($"{account.alM} {account.alP}");
                    }

                    // Only a Set operation triggers the two aBD calls, each gated by its own
                    // account flag and given the account's uK. Create and Error skip both.
                    if (configMessage.ano.Equals("Set", StringComparison.CurrentCultureIgnoreCase))
                    {
                        if (account.alV)
                        {
                            aBD.aBJ(account.uK);
                        }

                        if (account.alX)
                        {
                            aBD.aBN(account.uK);
                        }
                    }

                    // Rewrites the message's shipper value to the account's uK. ProcessMessage
                    // relies on this when it calls SendShipperVersions after this method returns.
                    message.aqN = account.uK;
                    YS.aBn(account);
                    this.mailClient.arr(this.mailboxId, this.mailboxPassword, account);
                }

                // Reached for every parsed file that did not throw, including operations outside
                // the three handled ones.
                if (!this.LeaveMailFiles)
                {
                    messageFile.Delete();
                }
            }
        }

        /// <summary>
        /// Handles a distribution request. The request code picks a loader for the companion data
        /// file. The loader's version, or a default derived from the file name, is reported to the
        /// mailbox together with the code, and then the downloaded files are removed.
        /// </summary>
        protected virtual void ProcessDistributionRequest(aqx message)
        {
            var messageFile = this.DownloadMessage(message.aqE);
            if (messageFile.Exists)
            {
                anv request = anM.ael(messageFile.FullName);
                // The data payload sits next to the message with extension ".001". For a message
                // file "R42.000" the loaders receive "R42.001". The FileInfo is created without
                // checking that the file exists.
                FileInfo dataFile = new FileInfo(Path.ChangeExtension(messageFile.FullName, ".001"));
                aed result = null;
                // Codes are compared as exact strings, so "17" matches but "017" or " 17" do not.
                // Any code outside the listed ones leaves result null and falls through to
                // CreateDefaultVersion.
                switch (request.anC)
                {
                    case "11":
                        result = this.LoadPhoneList(dataFile);
                        break;
                    case "12":
                        result = this.LoadUrcData(dataFile);
                        break;
                    case "14":
                        result = this.LoadPoeSerial(dataFile);
                        break;
                    case "15":
                        result = this.LoadIscBevSerial(dataFile);
                        break;
                    case "17":
                        result = this.LoadDataPackage(dataFile);
                        break;
                    case "19":
                        result = this.LoadAcfVersion(dataFile);
                        break;
                    case "21":
                        result = this.LoadPaperlessData(dataFile);
                        break;
                    case "24":
                        result = this.LoadCode24Data(dataFile);
                        break;
                    case "25":
                        result = this.LoadDimWeightDivisor(dataFile);
                        break;
                    case "26":
                        result = this.LoadLetterWeightLimits(dataFile);
                        break;
                    case "27":
                        result = this.LoadThirdPartyBillTo(dataFile);
                        break;
                    case "28":
                        result = this.LoadCommercialInvoiceRemoval(dataFile);
                        break;
                    case "29":
                        result = this.LoadFacilityData(dataFile);
                        break;
                    case "30":
                        result = this.LoadCountryExemptData(dataFile);
                        break;
                    case "31":
                        result = this.LoadShippingTerms(dataFile);
                        break;
                    case "40":
                        result = this.LoadVciData(dataFile);
                        break;
                }

                // Loaders return null when their expected file is missing, and an unknown code
                // also leaves null. In both cases a version is built from the data file name, so a
                // report is always sent unless the version is "NA".
                if (result == null)
                {
                    result = this.CreateDefaultVersion(dataFile);
                }

                // A version equal to "NA", ignoring case, ends the method before reporting and
                // before the files are removed. string.Compare treats a null version as different
                // from "NA", so a null version is still reported.
                if (string.Compare(result.UL, "NA", ignoreCase: true) == 0)
                {
                    return;
                }

                // Stamps the request code onto the result, overriding any code a loader set, such
                // as the "17" from LoadDataPackage. The mail client then receives the request's
                // anF, the code and the version.
                result.yC = request.anC;
                this.mailClient.ars(this.mailboxId, this.mailboxPassword, request.anF, result.yC, result.UL);
                // The message and data files are deleted only after a successful report. An
                // exception from a loader or from the send leaves both files on disk.
                if (!this.LeaveMailFiles)
                {
                    messageFile.Delete();
                    dataFile.Delete();
                }
            }
        }

        /// <summary>
        /// Passes the data file path to mailClient.art, then reads the version from the static
        /// aqV.aru and stores it under "iccPhonelistVersion". The returned version therefore comes
        /// from the client, not from the file contents.
        /// </summary>
        protected virtual aed LoadPhoneList(FileInfo target)
        {
            this.mailClient.art(target.FullName);
            var version = aqV.aru();
            YS.aBd("iccPhonelistVersion", version);
            return new aed
            {
                UL = version
            };
        }

        /// <summary>
        /// Reads the version from the first "urc*.txt" file in the directory EG.EI returns for the
        /// archive. The directory is deleted in the finally block even when a result is returned.
        /// No matching file gives null.
        /// </summary>
        protected virtual aed LoadUrcData(FileInfo target)
        {
            var extractDirectory = EG.EI(target);
            FileInfo[] files = extractDirectory.GetFiles("urc*.txt");
            try
            {
                // Only files[0] is used when several files match. Their order is whatever GetFiles
                // returns, not sorted by name or date.
                if (files.Length != 0)
                {
                    aei reader = new aei(files[0].FullName);
                    return reader.sa();
                }
            }
            finally
            {
                extractDirectory.Delete(recursive: true);
            }

            return null;
        }

        /// <summary>
        /// Reads the data file itself, without any directory step. The version is the last field of
        /// the first non-empty row from the parser. Later rows are still consumed but ignored, and
        /// an all-empty file records and returns a null version.
        /// </summary>
        protected virtual aed LoadPoeSerial(FileInfo target)
        {
            using StreamReader streamReader = new StreamReader(target.FullName);
            string text = null;
            BF parser = new BF(streamReader);
            while (!parser.BM)
            {
                string[] array = parser.BN();
                // The text == null test keeps the first match. For rows ["H","P1"] then ["X","P2"]
                // the version is "P1".
                if (array.Length != 0 && text == null)
                {
                    text = array.LastOrDefault();
                }
            }

            // The value is stored under "serialNumPOE" even when it is null.
            YS.aBd("serialNumPOE", text);
            return new aed
            {
                UL = text
            };
        }

        /// <summary>
        /// Derives the serial from the newest "abt*.csv" file name in the directory EG.EI returns.
        /// When that call throws InvalidDataException the target is read as plain text instead. Any
        /// other exception is swallowed and gives null.
        /// </summary>
        protected virtual aed LoadIscBevSerial(FileInfo target)
        {
            DirectoryInfo directoryInfo = null;
            try
            {
                directoryInfo = EG.EI(target);
                FileInfo[] array = directoryInfo.GetFiles("abt*.csv");
                if (array.Length != 0)
                {
                    // Sorting by LastWriteTime descending picks the most recently written match.
                    // The serial is that file name without extension, so "abt12345.csv" yields
                    // "abt12345".
                    FileInfo fileInfo = array.OrderByDescending(delegate (FileInfo x)
                    {
                        return x.LastWriteTime;
                    }).First();
                    aed serial = new aed();
                    serial.UL = Path.GetFileNameWithoutExtension(fileInfo.Name);
                    YS.aBd("serialNumISCBev", serial.UL);
                    return serial;
                }
            }
            catch (InvalidDataException)
            {
                using StreamReader streamReader = new StreamReader(target.FullName);
                // Fallback when EG.EI rejected the target: the serial comes from the first line of
                // the raw file.
                string text = streamReader.ReadLine();
                int index = text.LastIndexOf(",");
                if (index > -1)
                {
                    // Takes up to 20 characters after the last comma. For the line "H,XY,SER0001"
                    // the last comma is at index 4, so the serial is "SER0001". A line with no
                    // comma skips this block and the method returns null.
                    string serialNumber = new string(text.Skip(index + 1).Take(20).ToArray());
                    YS.aBd("serialNumISCBev", serialNumber);
                    return new aed
                    {
                        UL = serialNumber
                    };
                }
            }
            catch
            {
            }
            finally
            {
                // The null check is required because directoryInfo stays null when EG.EI threw,
                // which is exactly the fallback case.
                directoryInfo?.Delete(recursive: true);
            }

            return null;
        }

        /// <summary>
        /// Handles a bundle archive. Without an index.txt the directory is treated as worldwide
        /// validation content. Otherwise each recognised inner archive is handed to its own loader,
        /// and the non-null results are collected as children of a package result. The package
        /// version is the archive name without extension.
        /// </summary>
        protected virtual aed LoadDataPackage(FileInfo target)
        {
            aed package = null;
            DirectoryInfo directoryInfo = EG.EI(target);
            FileInfo[] files = directoryInfo.GetFiles();
            try
            {
                // The index.txt check is case-insensitive. When it is absent, the method returns
                // whatever LoadWorldwideValidation gives, which may be null, and the finally block
                // still removes the directory.
                if (!files.Any(delegate (FileInfo x)
                {
                    return x.Name.Equals("index.txt", StringComparison.InvariantCultureIgnoreCase);
                }))
                {
                    return this.LoadWorldwideValidation(directoryInfo);
                }

                // The package's GP is DateTime.Now at load time. Its code "17" is later
                // overwritten by ProcessDistributionRequest with the request code.
                List<aed> list = new List<aed>();
                package = new aed
                {
                    yC = "17",
                    UL = Path.GetFileNameWithoutExtension(target.Name),
                    GP = DateTime.Now
                };
                // Each inner archive is found by a case-insensitive name prefix, but the ".zip"
                // extension must match exactly. "urc_data.zip" matches, while "URC_DATA.ZIP" does
                // not. The first match in GetFiles order is used for every prefix except TAC.
                FileInfo fileInfo = files.FirstOrDefault((FileInfo x) =>
                    x.Name.StartsWith("URC", StringComparison.InvariantCultureIgnoreCase) && x.Extension == ".zip");
                if (fileInfo != null)
                {
                    // The nested loader handles its own directory from EG.EI and deletes it. The
                    // outer finally deletes only this bundle's directory, which also removes the
                    // inner archive files.
                    aed item = this.LoadUrcData(fileInfo);
                    list.Add(item);
                }

                FileInfo fileInfo2 = files.FirstOrDefault((FileInfo x) =>
                    x.Name.StartsWith("PIN", StringComparison.InvariantCultureIgnoreCase) && x.Extension == ".zip");
                if (fileInfo2 != null)
                {
                    aed item = this.LoadPaperlessData(fileInfo2);
                    list.Add(item);
                }

                FileInfo fileInfo3 = files.FirstOrDefault((FileInfo x) =>
                    x.Name.StartsWith("CIR", StringComparison.InvariantCultureIgnoreCase) && x.Extension == ".zip");
                if (fileInfo3 != null)
                {
                    aed item = this.LoadCommercialInvoiceRemoval(fileInfo3);
                    list.Add(item);
                }

                FileInfo fileInfo4 = files.FirstOrDefault((FileInfo x) =>
                    x.Name.StartsWith("VAT", StringComparison.InvariantCultureIgnoreCase) && x.Extension == ".zip");
                if (fileInfo4 != null)
                {
                    aed item = this.LoadVciData(fileInfo4);
                    list.Add(item);
                }

                FileInfo fileInfo5 = files.FirstOrDefault((FileInfo x) =>
                    x.Name.StartsWith("WWV", StringComparison.InvariantCultureIgnoreCase) && x.Extension == ".zip");
                if (fileInfo5 != null)
                {
                    // Goes through LoadWorldwideValidationArchive, which resolves its own
                    // directory before delegating, unlike the no-index path above that passes the
                    // bundle directory straight in.
                    aed item = this.LoadWorldwideValidationArchive(fileInfo5);
                    list.Add(item);
                }

                FileInfo fileInfo6 = files.FirstOrDefault((FileInfo x) =>
                    x.Name.StartsWith("TPB", StringComparison.InvariantCultureIgnoreCase) && x.Extension == ".zip");
                if (fileInfo6 != null)
                {
                    aed item = this.LoadThirdPartyBillTo(fileInfo6);
                    list.Add(item);
                }

                FileInfo fileInfo7 = files.FirstOrDefault((FileInfo x) =>
                    x.Name.StartsWith("LWL", StringComparison.InvariantCultureIgnoreCase) && x.Extension == ".zip");
                if (fileInfo7 != null)
                {
                    aed item = this.LoadLetterWeightLimits(fileInfo7);
                    list.Add(item);
                }

                FileInfo fileInfo8 = files.FirstOrDefault((FileInfo x) =>
                    x.Name.StartsWith("DWD", StringComparison.InvariantCultureIgnoreCase) && x.Extension == ".zip");
                if (fileInfo8 != null)
                {
                    aed item = this.LoadDimWeightDivisor(fileInfo8);
                    list.Add(item);
                }

                FileInfo fileInfo9 = files.FirstOrDefault((FileInfo x) =>
                    x.Name.StartsWith("BWE", StringComparison.InvariantCultureIgnoreCase) && x.Extension == ".zip");
                if (fileInfo9 != null)
                {
                    aed item = this.LoadCountryExemptData(fileInfo9);
                    list.Add(item);
                }

                FileInfo fileInfo10 = files.FirstOrDefault((FileInfo x) =>
                    x.Name.StartsWith("ABT", StringComparison.InvariantCultureIgnoreCase) && x.Extension == ".zip");
                if (fileInfo10 != null)
                {
                    aed item = this.LoadIscBevSerial(fileInfo10);
                    list.Add(item);
                }

                // Only the TAC lookup uses LastOrDefault. When several TAC archives match, the
                // last one in GetFiles order is loaded and the others are ignored.
                FileInfo fileInfo11 = files.LastOrDefault((FileInfo x) =>
                    x.Name.StartsWith("TAC", StringComparison.InvariantCultureIgnoreCase) && x.Extension == ".zip");
                if (fileInfo11 != null)
                {
                    aed item = this.LoadShippingTerms(fileInfo11);
                    list.Add(item);
                }

                package.aeh = list.Where((aed x) => x != null).ToArray();
            }
            finally
            {
                // Deleting in finally means an exception from any nested loader skips the
                // remaining loaders and propagates to ProcessDistributionRequest, but still
                // removes the bundle directory.
                directoryInfo.Delete(recursive: true);
            }

            // Null results from nested loaders have already been filtered out of aeh, so the
            // children array can be shorter than the number of archives found.
            return package;
        }

        /// <summary>
        /// Resolves the directory for a worldwide validation archive, loads it and always deletes
        /// the directory. The catch only rethrows, so exceptions reach the caller unchanged.
        /// </summary>
        protected virtual aed LoadWorldwideValidationArchive(FileInfo target)
        {
            DirectoryInfo directoryInfo = EG.EI(target);

            try
            {
                return this.LoadWorldwideValidation(directoryInfo);
            }
            catch
            {
                throw;
            }
            finally
            {
                directoryInfo.Delete(recursive: true);
            }
        }

        /// <summary>
        /// Loads each known worldwide validation file that is present into its own table. Each
        /// table is replaced as a whole, and a failure in one table is logged without stopping the
        /// others. The returned version comes only from version.txt. Without that file the result
        /// is null even when tables were loaded.
        /// </summary>
        protected virtual aed LoadWorldwideValidation(DirectoryInfo extractDirectory)
        {
            FileInfo[] files = extractDirectory.GetFiles();
            // An empty directory returns null without touching any table.
            if (files.Length != 0)
            {
                // Services.csv maps export country, import country and service type into the three
                // columns, in field order.
                FileInfo fileInfo = files.FirstOrDefault((FileInfo x) =>
                    x.Name.Equals("Services.csv", StringComparison.InvariantCultureIgnoreCase));
                if (fileInfo != null)
                {
                    using (StreamReader streamReader = new StreamReader(fileInfo.FullName))
                    {
                        DataTable dataTable = new DataTable();
                        dataTable.Columns.Add(new DataColumn("GPN_XPT_CNY_CD", typeof(string)));
                        dataTable.Columns.Add(new DataColumn("GPN_IPT_CNY_CD", typeof(string)));
                        dataTable.Columns.Add(new DataColumn("SVC_TYPE_CD", typeof(string)));
                        // The parser gets a second argument of 1 for this file, unlike the
                        // single-argument form used by the version-first files later on.
                        BF parser = new BF(streamReader, 1);
                        while (!parser.BM)
                        {
                            string[] array = parser.BN();
                            // Empty rows are skipped. A non-empty row with fewer than three fields
                            // makes the indexer throw IndexOutOfRangeException, which is outside
                            // the loader's try and leaves the method.
                            if (array.Length != 0)
                            {
                                dataTable.LoadDataRow(new object[3]
                                {
                                    array[0],
                                    array[1],
                                    array[2]
                                }, fAcceptChanges: true);
                            }
                        }

                        // With zero rows the existing table is left untouched. An empty file never
                        // clears previously loaded data.
                        if (dataTable.Rows.Count > 0)
                        {
                            using BulkDataLoader loader = new BulkDataLoader(DataSources.WeltaZo);

                            // Clearing and inserting happen after BeginTransaction, so Commit is
                            // reached only when both succeed. On an exception Rollback is called
                            // and the error is only logged, so the remaining files are still
                            // processed.
                            try
                            {
                                loader.BeginTransaction();
                                // The setting chooses between TRUNCATE and DELETE for clearing. It
                                // defaults to TRUNCATE when the key is missing or unparseable.
                                if (this.UseTruncateForWwvLoad)
                                {
                                    loader.ExecuteNonQuery(@"truncate table rstRouteDalsalorWWVSrv");
                                }
                                else
                                {
                                    loader.ExecuteNonQuery(@"delete from rstRouteDalsalorWWVSrv");
                                }

                                loader.WriteToServer("", dataTable);
                                loader.Commit();
                            }
                            catch (Exception ex)
                            {
                                loader.Rollback();
                                SimpleLogging simpleLogging = new SimpleLogging();
                                simpleLogging.Log(ex);
                            }
                        }
                    }
                }

                // The base service file has 17 columns. Fields 0 to 10 are copied as text, fields
                // 11 to 15 are normalised by FlagConverter.ToInt and field 16 by ToFlag.
                fileInfo = files.FirstOrDefault((FileInfo x) =>
                    x.Name.Equals("Base_Service_Verification_620.txt",
                        StringComparison.InvariantCultureIgnoreCase));
                if (fileInfo != null)
                {
                    using (StreamReader streamReader = new StreamReader(fileInfo.FullName))
                    {
                        DataTable dataTable = new DataTable();
                        dataTable.Columns.Add(new DataColumn("OriginCountry", typeof(string)));
                        dataTable.Columns.Add(new DataColumn("OriginPostalLow", typeof(string)));
                        dataTable.Columns.Add(new DataColumn("OriginPostalHigh", typeof(string)));
                        dataTable.Columns.Add(new DataColumn("OriginOpdName", typeof(string)));
                        dataTable.Columns.Add(new DataColumn("OriginCityName", typeof(string)));
                        dataTable.Columns.Add(new DataColumn("DestinationCountry", typeof(string)));
                        dataTable.Columns.Add(new DataColumn("DestinationPostalLow", typeof(string)));
                        dataTable.Columns.Add(new DataColumn("DestinationPostalHigh", typeof(string)));
                        dataTable.Columns.Add(new DataColumn("DestinationOpdName", typeof(string)));
                        dataTable.Columns.Add(new DataColumn("DestinationCityName", typeof(string)));
                        dataTable.Columns.Add(new DataColumn("ServiceCode", typeof(string)));
                        dataTable.Columns.Add(new DataColumn("IsDomestic", typeof(int)));
                        dataTable.Columns.Add(new DataColumn("IsNotDomestic", typeof(int)));
                        dataTable.Columns.Add(new DataColumn("IsDutyAssessable", typeof(string)));
                        dataTable.Columns.Add(new DataColumn("IsNotSaturdayDelivery", typeof(int)));
                        dataTable.Columns.Add(new DataColumn("IsSaturdayDelivery", typeof(int)));
                        dataTable.Columns.Add(new DataColumn("IsResidential", typeof(string)));
                        BF parser = new BF(streamReader, 1);
                        while (!parser.BM)
                        {
                            var array = parser.BN();
                            if (array.Length != 0)
                            {
                                // A row needs at least 17 fields, or the indexer throws.
                                // FlagConverter turns "Y", "yes", "true", "t" or "1" into 1 and
                                // anything else into 0. The last field becomes "1", "0" or empty.
                                dataTable.LoadDataRow(new object[17]
                                {
                                    array[0],
                                    array[1],
                                    array[2],
                                    array[3],
                                    array[4],
                                    array[5],
                                    array[6],
                                    array[7],
                                    array[8],
                                    array[9],
                                    array[10],
                                    FlagConverter.ToInt(array[11]),
                                    FlagConverter.ToInt(array[12]),
                                    FlagConverter.ToInt(array[13]),
                                    FlagConverter.ToInt(array[14]),
                                    FlagConverter.ToInt(array[15]),
                                    FlagConverter.ToFlag(array[16])
                                }, fAcceptChanges: true);
                            }
                        }

                        if (dataTable.Rows.Count > 0)
                        {
                            using BulkDataLoader loader = new BulkDataLoader(DataSources.WeltaZo);

                            try
                            {
                                loader.BeginTransaction();
                                if (this.UseTruncateForWwvLoad)
                                {
                                    loader.ExecuteNonQuery(@"truncate table rstRouteDalsalorWWVBaseService");
                                }
                                else
                                {
                                    loader.ExecuteNonQuery(@"delete from rstRouteDalsalorWWVBaseService");
                                }

                                loader.WriteToServer("rstRouteDalsalorWWVBaseService", dataTable);
                                loader.Commit();
                            }
                            catch (Exception ex)
                            {
                                loader.Rollback();
                                SimpleLogging simpleLogging = new SimpleLogging();
                                simpleLogging.Log(ex);
                            }
                        }
                    }
                }

                // The commit file is found by a case-insensitive "Commit_All_Fixed_" prefix and an
                // exact ".txt" extension. Unlike the CSV files it is fixed-width text, read line
                // by line without the parser.
                fileInfo = files.FirstOrDefault((FileInfo x) =>
                    x.Name.StartsWith("Commit_All_Fixed_", StringComparison.InvariantCultureIgnoreCase) &&
                    x.Extension == ".txt");
                if (fileInfo != null)
                {
                    using (StreamReader streamReader = new StreamReader(fileInfo.FullName))
                    {
                        DataTable dataTable = new DataTable();
                        dataTable.Columns.Add(new DataColumn("ServiceCode", typeof(string)));
                        dataTable.Columns.Add(new DataColumn("OriginDestinationPair", typeof(string)));
                        dataTable.Columns.Add(new DataColumn("DestinationPostalCodeLow", typeof(string)));
                        dataTable.Columns.Add(new DataColumn("DestinationPostalCodeHigh", typeof(string)));
                        dataTable.Columns.Add(new DataColumn("DestinationArea", typeof(string)));
                        dataTable.Columns.Add(new DataColumn("CommitTime", typeof(string)));
                        dataTable.Columns.Add(new DataColumn("Residential", typeof(string)));
                        dataTable.Columns.Add(new DataColumn("DutyAssessable", typeof(string)));
                        dataTable.Columns.Add(new DataColumn("SaturdayDelivery", typeof(string)));
                        string text;
                        while ((text = streamReader.ReadLine()) != null)
                        {
                            // Only zero-length lines are skipped. A line of spaces is still parsed
                            // as a record.
                            if (text.Length <= 0)
                            {
                                continue;
                            }

                            // Field offsets are 0-6, 6-10, 10-20, 20-30, 30-95 and 95-105, each
                            // trimmed, followed by single-character flags at 105, 106 and 107.
                            // Every line must have at least 108 characters, or Substring throws
                            // and the exception leaves the method.
                            dataTable.LoadDataRow(new object[9]
                            {
                                text.Substring(0, 6).Trim(),
                                text.Substring(6, 4).Trim(),
                                text.Substring(10, 10).Trim(),
                                text.Substring(20, 10).Trim(),
                                text.Substring(30, 65).Trim(),
                                text.Substring(95, 10).Trim(),
                                FlagConverter.ToFlag(text.Substring(105, 1)),
                                FlagConverter.ToFlag(text.Substring(106, 1)),
                                FlagConverter.ToFlag(text.Substring(107, 1))
                            }, fAcceptChanges: true);
                        }

                        if (dataTable.Rows.Count > 0)
                        {
                            using BulkDataLoader loader = new BulkDataLoader(DataSources.WeltaZo);

                            try
                            {
                                loader.BeginTransaction();
                                if (this.UseTruncateForWwvLoad)
                                {
                                    loader.ExecuteNonQuery(@"truncate table rstRouteDalsalorWWVCommit");
                                }
                                else
                                {
                                    loader.ExecuteNonQuery(@"delete from rstRouteDalsalorWWVCommit");
                                }

                                loader.WriteToServer("rstRouteDalsalorWWVCommit", dataTable);
                                loader.Commit();
                            }
                            catch (Exception ex)
                            {
                                loader.Rollback();
                                SimpleLogging simpleLogging = new SimpleLogging();
                                simpleLogging.Log(ex);
                            }
                        }
                    }
                }

                // Accessorial.csv follows the same three-column pattern as Services.csv, with the
                // third field as the accessorial line code.
                fileInfo = files.FirstOrDefault((FileInfo x) =>
                    x.Name.Equals("Accessorial.csv", StringComparison.InvariantCultureIgnoreCase));
                if (fileInfo != null)
                {
                    using (StreamReader streamReader = new StreamReader(fileInfo.FullName))
                    {
                        DataTable dataTable = new DataTable();
                        dataTable.Columns.Add(new DataColumn("GPN_XPT_CNY_CD", typeof(string)));
                        dataTable.Columns.Add(new DataColumn("GPN_IPT_CNY_CD", typeof(string)));
                        dataTable.Columns.Add(new DataColumn("SPM_LIN_CD", typeof(string)));
                        BF parser = new BF(streamReader, 1);
                        while (!parser.BM)
                        {
                            string[] array = parser.BN();
                            if (array.Length != 0)
                            {
                                dataTable.LoadDataRow(new object[3]
                                {
                                    array[0],
                                    array[1],
                                    array[2]
                                }, fAcceptChanges: true);
                            }
                        }

                        if (dataTable.Rows.Count > 0)
                        {
                            using BulkDataLoader loader = new BulkDataLoader(DataSources.WeltaZo);

                            try
                            {
                                loader.BeginTransaction();
                                if (this.UseTruncateForWwvLoad)
                                {
                                    loader.ExecuteNonQuery(@"truncate table rstRouteDalsalorWWVAcc");
                                }
                                else
                                {
                                    loader.ExecuteNonQuery(@"delete from rstRouteDalsalorWWVAcc");
                                }

                                loader.WriteToServer("rstRouteDalsalorWWVAcc", dataTable);
                                loader.Commit();
                            }
                            catch (Exception ex)
                            {
                                loader.Rollback();
                                SimpleLogging simpleLogging = new SimpleLogging();
                                simpleLogging.Log(ex);
                            }
                        }
                    }
                }

                // Billing.csv is matched with OrdinalIgnoreCase rather than the invariant-culture
                // comparison used for the other names. The result is the same for this ASCII name.
                fileInfo = files.FirstOrDefault((FileInfo x) =>
                    x.Name.Equals("Billing.csv", StringComparison.OrdinalIgnoreCase));
                if (fileInfo != null)
                {
                    using (StreamReader streamReader = new StreamReader(fileInfo.FullName))
                    {
                        DataTable dataTable = new DataTable();
                        dataTable.Columns.Add(new DataColumn("GPN_XPT_CNY_CD", typeof(string)));
                        dataTable.Columns.Add(new DataColumn("GPN_IPT_CNY_CD", typeof(string)));
                        dataTable.Columns.Add(new DataColumn("BIL_TER_TYPE_CD", typeof(string)));
                        BF parser = new BF(streamReader, 1);
                        while (!parser.BM)
                        {
                            var array = parser.BN();
                            if (array.Length != 0)
                            {
                                dataTable.LoadDataRow(new object[3]
                                {
                                    array[0],
                                    array[1],
                                    array[2]
                                }, fAcceptChanges: true);
                            }
                        }

                        if (dataTable.Rows.Count > 0)
                        {
                            using BulkDataLoader loader = new BulkDataLoader(DataSources.WeltaZo);

                            try
                            {
                                loader.BeginTransaction();
                                if (this.UseTruncateForWwvLoad)
                                {
                                    loader.ExecuteNonQuery(@"truncate table rstRouteDalsalorWWVBill");
                                }
                                else
                                {
                                    loader.ExecuteNonQuery(@"delete from rstRouteDalsalorWWVBill");
                                }

                                loader.WriteToServer("rstRouteDalsalorWWVBill", dataTable);
                                loader.Commit();
                            }
                            catch (Exception ex)
                            {
                                loader.Rollback();
                                SimpleLogging simpleLogging = new SimpleLogging();
                                simpleLogging.Log(ex);
                            }
                        }
                    }
                }

                // The bill-term validation file needs at least six fields per non-empty row,
                // loaded in order into the six columns.
                fileInfo = files.FirstOrDefault((FileInfo x) =>
                    x.Name.Equals("CFG_Bill_Term_Validation.txt", StringComparison.OrdinalIgnoreCase));
                if (fileInfo != null)
                {
                    using (StreamReader streamReader = new StreamReader(fileInfo.FullName))
                    {
                        DataTable dataTable = new DataTable();
                        dataTable.Columns.Add(new DataColumn("DestIATACountry", typeof(string)));
                        dataTable.Columns.Add(new DataColumn("PayerOfFreight", typeof(string)));
                        dataTable.Columns.Add(new DataColumn("PayerOfDutiesAndTax", typeof(string)));
                        dataTable.Columns.Add(new DataColumn("BillingOption", typeof(string)));
                        dataTable.Columns.Add(new DataColumn("ShipmentType ", typeof(string)));
                        dataTable.Columns.Add(new DataColumn("MovementType", typeof(string)));
                        BF parser = new BF(streamReader, 1);
                        while (!parser.BM)
                        {
                            string[] array = parser.BN();
                            if (array.Length != 0)
                            {
                                dataTable.LoadDataRow(new object[6]
                                {
                                    array[0],
                                    array[1],
                                    array[2],
                                    array[3],
                                    array[4],
                                    array[5]
                                }, fAcceptChanges: true);
                            }
                        }

                        if (dataTable.Rows.Count > 0)
                        {
                            using BulkDataLoader loader = new BulkDataLoader(DataSources.WeltaZo);

                            try
                            {
                                loader.BeginTransaction();
                                if (this.UseTruncateForWwvLoad)
                                {
                                    loader.ExecuteNonQuery(@"truncate table rstRouteDalsalorWWVBillTerm");
                                }
                                else
                                {
                                    loader.ExecuteNonQuery(@"delete from rstRouteDalsalorWWVBillTerm");
                                }

                                loader.WriteToServer("rstRouteDalsalorWWVBillTerm", dataTable);
                                loader.Commit();
                            }
                            catch (Exception ex)
                            {
                                loader.Rollback();
                                SimpleLogging simpleLogging = new SimpleLogging();
                                simpleLogging.Log(ex);
                            }
                        }
                    }
                }

                // Package.csv uses the same three-column pattern, with the third field as the
                // package type code.
                fileInfo = files.FirstOrDefault((FileInfo x) =>
                    x.Name.Equals("Package.csv", StringComparison.InvariantCultureIgnoreCase));
                if (fileInfo != null)
                {
                    using (StreamReader streamReader = new StreamReader(fileInfo.FullName))
                    {
                        DataTable dataTable = new DataTable();
                        dataTable.Columns.Add(new DataColumn("GPN_XPT_CNY_CD", typeof(string)));
                        dataTable.Columns.Add(new DataColumn("GPN_IPT_CNY_CD", typeof(string)));
                        dataTable.Columns.Add(new DataColumn("PKG_CHA_TYPE_CD", typeof(string)));
                        BF parser = new BF(streamReader, 1);
                        while (!parser.BM)
                        {
                            string[] array = parser.BN();
                            if (array.Length != 0)
                            {
                                dataTable.LoadDataRow(new object[3]
                                {
                                    array[0],
                                    array[1],
                                    array[2]
                                }, fAcceptChanges: true);
                            }
                        }

                        if (dataTable.Rows.Count > 0)
                        {
                            using BulkDataLoader loader = new BulkDataLoader(DataSources.WeltaZo);

                            try
                            {
                                loader.BeginTransaction();
                                if (this.UseTruncateForWwvLoad)
                                {
                                    loader.ExecuteNonQuery(@"truncate table rstRouteDalsalorWWVPkg");
                                }
                                else
                                {
                                    loader.ExecuteNonQuery(@"delete from rstRouteDalsalorWWVPkg");
                                }

                                loader.WriteToServer("", dataTable);
                                loader.Commit();
                            }
                            catch (Exception ex)
                            {
                                loader.Rollback();
                                SimpleLogging simpleLogging = new SimpleLogging();
                                simpleLogging.Log(ex);
                            }
                        }
                    }
                }

                // Only the presence of version.txt produces a non-null result. Its whole text is
                // passed through ShipmentHelpers.fd, and the load time is stamped into GP.
                fileInfo = files.FirstOrDefault((FileInfo x) =>
                    x.Name.Equals("version.txt", StringComparison.InvariantCultureIgnoreCase));
                if (fileInfo != null)
                {
                    using StreamReader streamReader = new StreamReader(fileInfo.FullName);
                    aed version = new aed
                    {
                        UL = App.Shipping.Support.ShipmentHelpers.fd(streamReader.ReadToEnd()),
                        GP = DateTime.Now
                    };
                    YS.aBd("versionNumSV", version.UL);
                    // Beyond storing the version under "versionNumSV", this path also passes it to
                    // YS.aBe, a call the otherwise similar LoadServiceVersion does not make.
                    YS.aBe(version.UL);
                    return version;
                }
            }

            return null;
        }

        /// <summary>
        /// Defaults to true, meaning TRUNCATE, when the key is missing, empty or not a valid
        /// boolean. Only an explicit "false" switches the worldwide validation loads to DELETE.
        /// </summary>
        bool UseTruncateForWwvLoad
        {
            get
            {
                string text = ConfigurationManager.AppSettings["DalsalorWWVLoadUseTruncate"];
                bool result;
                if (!string.IsNullOrEmpty(text) && bool.TryParse(text, out result))
                {
                    return result;
                }

                return true;
            }
        }

        /// <summary>
        /// Reads only version.txt from the directory EG.EI returns for the target. The version
        /// comes from ShipmentHelpers.fd over the file text and is stored under "versionNumSV". The
        /// directory is always deleted. No file gives null.
        /// </summary>
        protected virtual aed LoadServiceVersion(FileInfo target)
        {
            DirectoryInfo directoryInfo = EG.EI(target);
            FileInfo[] files = directoryInfo.GetFiles();
            try
            {
                if (files.Length != 0)
                {
                    FileInfo fileInfo = files.FirstOrDefault((FileInfo x) =>
                        x.Name.Equals("version.txt", StringComparison.InvariantCultureIgnoreCase));
                    if (fileInfo != null)
                    {
                        using StreamReader streamReader = new StreamReader(fileInfo.FullName);
                        aed version = new aed
                        {
                            UL = App.Shipping.Support.ShipmentHelpers.fd(streamReader.ReadToEnd()),
                            GP = DateTime.Now
                        };
                        YS.aBd("versionNumSV", version.UL);
                        return version;
                    }
                }
            }
            finally
            {
                directoryInfo.Delete(recursive: true);
            }

            return null;
        }

        /// <summary>
        /// The version is the name, without extension, of the most recently written "ac*.txt" file.
        /// For example "ac0712.txt" gives "ac0712". No match returns null after the directory is
        /// deleted.
        /// </summary>
        protected virtual aed LoadAcfVersion(FileInfo target)
        {
            DirectoryInfo directoryInfo = EG.EI(target);
            FileInfo[] array = directoryInfo.GetFiles("ac*.txt");
            try
            {
                if (array.Length != 0)
                {
                    FileInfo fileInfo = array.OrderByDescending(delegate (FileInfo x)
                    {
                        return x.LastWriteTime;
                    }).First();
                    aed version = new aed();
                    version.UL = Path.GetFileNameWithoutExtension(fileInfo.Name);
                    YS.aBd("versionNumACF", version.UL);
                    return version;
                }
            }
            finally
            {
                directoryInfo.Delete(recursive: true);
            }

            return null;
        }

        /// <summary>
        /// Loads the newest "pi*.txt" file. Its first non-empty row carries the version in its last
        /// field, and every later non-empty row becomes a six-field record in the PID table. The
        /// version is recorded and returned even if the table load fails.
        /// </summary>
        protected virtual aed LoadPaperlessData(FileInfo target)
        {
            DirectoryInfo directoryInfo = EG.EI(target);
            FileInfo[] array = directoryInfo.GetFiles("pi*.txt");
            try
            {
                if (array.Length != 0)
                {
                    FileInfo fileInfo = array.OrderByDescending(delegate (FileInfo x)
                    {
                        return x.LastWriteTime;
                    }).First();
                    using (StreamReader streamReader = new StreamReader(fileInfo.FullName))
                    {
                        DataTable dataTable = new DataTable();
                        dataTable.Columns.Add(new DataColumn("OriginCode", typeof(string)));
                        dataTable.Columns.Add(new DataColumn("OriginCountryCountry", typeof(string)));
                        dataTable.Columns.Add(new DataColumn("DestinationCode", typeof(string)));
                        dataTable.Columns.Add(new DataColumn("DestinationCountry", typeof(string)));
                        dataTable.Columns.Add(new DataColumn("CommercialInvoice", typeof(int)));
                        dataTable.Columns.Add(new DataColumn("NaftaCO", typeof(int)));

                        string text = null;
                        BF parser = new BF(streamReader);
                        while (!parser.BM)
                        {
                            var array2 = parser.BN();
                            if (array2.Length != 0)
                            {
                                // The first non-empty row is consumed as the version row and never
                                // stored as data. For rows ["V","P9"], then six data fields, the
                                // version is "P9" and one record is loaded.
                                if (text == null)
                                {
                                    text = array2.LastOrDefault();
                                    continue;
                                }

                                // Data rows need at least six fields. A shorter row throws
                                // IndexOutOfRangeException outside the loader try, and only the
                                // finally block runs.
                                dataTable.LoadDataRow(new object[6]
                                {
                                    array2[0],
                                    array2[1],
                                    array2[2],
                                    array2[3],
                                    array2[4],
                                    array2[5]
                                }, fAcceptChanges: true);
                            }
                        }

                        if (dataTable.Rows.Count > 0)
                        {
                            using BulkDataLoader loader = new BulkDataLoader(DataSources.WeltaZo);
                            // Here BeginTransaction sits before the try, so a failure to start the
                            // transaction propagates instead of being logged.
                            loader.BeginTransaction();

                            try
                            {
                                // This table is always cleared with DELETE. UseTruncateForWwvLoad
                                // applies only to the worldwide validation tables.
                                loader.ExecuteNonQuery(@"delete from rstRouteDalsalorPID");
                                loader.WriteToServer("rstRouteDalsalorPID", dataTable);
                                loader.Commit();
                            }
                            catch (Exception ex)
                            {
                                loader.Rollback();
                                SimpleLogging simpleLogging = new SimpleLogging();
                                simpleLogging.Log(ex);
                            }
                        }

                        // Reached whether the table load committed or was rolled back and logged.
                        // A rolled-back load still reports the file's version.
                        YS.aBd("paperlessDataVer", text);
                        return new aed
                        {
                            UL = text
                        };
                    }
                }
            }
            finally
            {
                directoryInfo.Delete(recursive: true);
            }

            return null;
        }

        /// <summary>
        /// Delegates the whole code 24 load, including any version, to abE.sa on the raw data file.
        /// </summary>
        protected virtual aed LoadCode24Data(FileInfo target)
        {
            return new abE().sa(target);
        }

        /// <summary>
        /// Looks for the exact file "pkgbillwtexempt.txt". Only its first non-empty row matters,
        /// giving the version from the last field, stored under "countryExemptDataVer". No rows are
        /// loaded into the database.
        /// </summary>
        protected virtual aed LoadCountryExemptData(FileInfo target)
        {
            DirectoryInfo directoryInfo = EG.EI(target);
            FileInfo[] array = directoryInfo.GetFiles("pkgbillwtexempt.txt");
            try
            {
                if (array.Length != 0)
                {
                    using (StreamReader streamReader = new StreamReader(array[0].FullName))
                    {
                        string text = null;
                        BF parser = new BF(streamReader);
                        while (!parser.BM)
                        {
                            string[] array2 = parser.BN();
                            if (array2.Length != 0 && text == null)
                            {
                                text = array2.LastOrDefault();
                            }
                        }

                        YS.aBd("countryExemptDataVer", text);
                        return new aed
                        {
                            UL = text
                        };
                    }
                }
            }
            finally
            {
                directoryInfo.Delete(recursive: true);
            }

            return null;
        }

        /// <summary>
        /// Same first-row version pattern as LoadCountryExemptData, applied to
        /// "LetterWeightLimit.txt" and stored under "ltrWgtThresholdVer".
        /// </summary>
        protected virtual aed LoadLetterWeightLimits(FileInfo target)
        {
            DirectoryInfo directoryInfo = EG.EI(target);
            FileInfo[] array = directoryInfo.GetFiles("LetterWeightLimit.txt");
            try
            {
                if (array.Length != 0)
                {
                    using (StreamReader streamReader = new StreamReader(array[0].FullName))
                    {
                        string text = null;
                        BF parser = new BF(streamReader);
                        while (!parser.BM)
                        {
                            string[] array2 = parser.BN();
                            if (array2.Length != 0 && text == null)
                            {
                                text = array2.LastOrDefault();
                            }
                        }

                        YS.aBd("ltrWgtThresholdVer", text);
                        return new aed
                        {
                            UL = text
                        };
                    }
                }
            }
            finally
            {
                directoryInfo.Delete(recursive: true);
            }

            return null;
        }

        /// <summary>
        /// Same first-row version pattern, applied to "ThirdPartyBillTo.txt" and stored under
        /// "3rdPartyDataVer".
        /// </summary>
        protected virtual aed LoadThirdPartyBillTo(FileInfo target)
        {
            DirectoryInfo directoryInfo = EG.EI(target);
            FileInfo[] array = directoryInfo.GetFiles("ThirdPartyBillTo.txt");
            try
            {
                if (array.Length != 0)
                {
                    using (StreamReader streamReader = new StreamReader(array[0].FullName))
                    {
                        string text = null;
                        BF parser = new BF(streamReader);
                        while (!parser.BM)
                        {
                            string[] array2 = parser.BN();
                            if (array2.Length != 0 && text == null)
                            {
                                text = array2.LastOrDefault();
                            }
                        }

                        YS.aBd("3rdPartyDataVer", text);
                        return new aed
                        {
                            UL = text
                        };
                    }
                }
            }
            finally
            {
                directoryInfo.Delete(recursive: true);
            }

            return null;
        }

        /// <summary>
        /// Like LoadPaperlessData but with one column. The first non-empty row gives the version,
        /// and each later row contributes its first field as a destination country to the CIR
        /// table. The version is recorded under "cirDataVer" regardless of the table outcome.
        /// </summary>
        protected virtual aed LoadCommercialInvoiceRemoval(FileInfo target)
        {
            DirectoryInfo directoryInfo = EG.EI(target);
            FileInfo[] array = directoryInfo.GetFiles("CIRemovalCountries.txt");
            try
            {
                if (array.Length != 0)
                {
                    using (StreamReader streamReader = new StreamReader(array[0].FullName))
                    {
                        DataTable dataTable = new DataTable();
                        dataTable.Columns.Add(new DataColumn("DestinationCountry", typeof(string)));
                        string text = null;
                        BF parser = new BF(streamReader);
                        while (!parser.BM)
                        {
                            string[] array2 = parser.BN();
                            if (array2.Length != 0)
                            {
                                if (text == null)
                                {
                                    text = array2.LastOrDefault();
                                    continue;
                                }

                                dataTable.LoadDataRow(new object[1]
                                {
                                    array2[0]
                                }, fAcceptChanges: true);
                            }
                        }

                        if (dataTable.Rows.Count > 0)
                        {
                            using BulkDataLoader loader = new BulkDataLoader(DataSources.WeltaZo);
                            loader.BeginTransaction();

                            try
                            {
                                loader.ExecuteNonQuery(@"delete from rstRouteDalsalorCIR");
                                loader.WriteToServer("rstRouteDalsalorCIR", dataTable);
                                loader.Commit();
                            }
                            catch (Exception ex)
                            {
                                loader.Rollback();
                                SimpleLogging simpleLogging = new SimpleLogging();
                                simpleLogging.Log(ex);
                            }
                        }

                        YS.aBd("cirDataVer", text);
                        return new aed
                        {
                            UL = text
                        };
                    }
                }
            }
            finally
            {
                directoryInfo.Delete(recursive: true);
            }

            return null;
        }

        /// <summary>
        /// Same first-row version pattern, applied to "DimWeightDivisorCubic.txt" and stored under
        /// "dimWeightDivVer".
        /// </summary>
        protected virtual aed LoadDimWeightDivisor(FileInfo target)
        {
            DirectoryInfo directoryInfo = EG.EI(target);
            FileInfo[] array = directoryInfo.GetFiles("DimWeightDivisorCubic.txt");
            try
            {
                if (array.Length != 0)
                {
                    using (StreamReader streamReader = new StreamReader(array[0].FullName))
                    {
                        string text = null;
                        BF parser = new BF(streamReader);
                        while (!parser.BM)
                        {
                            string[] array2 = parser.BN();
                            if (array2.Length != 0 && text == null)
                            {
                                text = array2.LastOrDefault();
                            }
                        }

                        YS.aBd("dimWeightDivVer", text);
                        return new aed
                        {
                            UL = text
                        };
                    }
                }
            }
            finally
            {
                directoryInfo.Delete(recursive: true);
            }

            return null;
        }

        /// <summary>
        /// Loads every "SPD" file into one facility table and sends it to the database either
        /// through a stored procedure or by bulk replacement, chosen by FmdLoadMode. Unlike the
        /// other loaders, database errors are rethrown. The result is always non-null, but its
        /// version stays null when version.txt is missing.
        /// </summary>
        protected virtual aed LoadFacilityData(FileInfo target)
        {
            DirectoryInfo directoryInfo = EG.EI(target);
            FileInfo[] files = directoryInfo.GetFiles();
            // GP is set before anything else, so the result carries the load time even when no
            // version file exists.
            aed result = new aed
            {
                GP = DateTime.Now
            };

            try
            {
                FileInfo versionFile = files.FirstOrDefault((FileInfo x) =>
                    x.Name.Equals("version.txt", StringComparison.InvariantCultureIgnoreCase));
                if (versionFile != null)
                {
                    using StreamReader streamReader = new StreamReader(versionFile.FullName);
                    result.UL = App.Shipping.Support.ShipmentHelpers.fd(streamReader.ReadToEnd());
                }

                using DataTable dataTable = new DataTable();
                dataTable.Columns.Add(new DataColumn("SourceKey", typeof(string)));
                dataTable.Columns.Add(new DataColumn("ConsigneeZIPCode", typeof(string)));
                dataTable.Columns.Add(new DataColumn("PostOfficeFacilityType", typeof(string)));
                dataTable.Columns.Add(new DataColumn("PostOfficeAddress", typeof(string)));
                dataTable.Columns.Add(new DataColumn("PostOfficeCity", typeof(string)));
                dataTable.Columns.Add(new DataColumn("PostOfficeState", typeof(string)));
                dataTable.Columns.Add(new DataColumn("PostOfficeZIPCode", typeof(string)));
                // Every file whose name starts with "SPD", ignoring case and with any extension,
                // is read into the same table. Its name without extension becomes the SourceKey of
                // each row it contributes.
                foreach (FileInfo item in files.Where((FileInfo x) =>
                    x.Name.StartsWith("SPD", StringComparison.InvariantCultureIgnoreCase)))
                {
                    string text = Path.GetFileNameWithoutExtension(item.FullName);
                    using StreamReader streamReader = new StreamReader(item.FullName);
                    BF parser = new BF(streamReader, 1);
                    while (!parser.BM)
                    {
                        string[] array = parser.BN();
                        // Rows with any field count other than six, including null or empty rows,
                        // are skipped rather than failing the load.
                        if (array == null || array.Length == 0 || array.Length != 6)
                        {
                            continue;
                        }

                        // Each field is trimmed and then cut to its column width (5, 4, 35, 28, 2
                        // and 9 characters). For example, a ZIP field " 123456789 " becomes
                        // "12345" for ConsigneeZIPCode.
                        dataTable.LoadDataRow(new object[7]
                        {
                            text,
                            new string
                            (
                                array[0]
                                    .Trim()
                                    .Take(5)
                                    .ToArray()
                            ),
                            new string
                            (
                                array[1]
                                    .Trim()
                                    .Take(4)
                                    .ToArray()
                            ),
                            new string
                            (
                                array[2]
                                    .Trim()
                                    .Take(35)
                                    .ToArray()
                            ),
                            new string
                            (
                                array[3]
                                    .Trim()
                                    .Take(28)
                                    .ToArray()
                            ),
                            new string
                            (
                                array[4]
                                    .Trim()
                                    .Take(2)
                                    .ToArray()
                            ),
                            new string
                            (
                                array[5]
                                    .Trim()
                                    .Take(9)
                                    .ToArray()
                            )
                        }, fAcceptChanges: true);
                    }
                }

                if (dataTable.Rows.Count > 0)
                {
                    // FmdLoadMode returns "TVP" unless the setting is "BULK". This branch passes
                    // the whole table to a stored procedure as one structured parameter.
                    if (FmdLoadMode == "TVP")
                    {
                        using SqlConnection sqlConnection = new SqlConnection(Bw.By(DataSources.WeltaZo));

                        try
                        {
                            sqlConnection.Open();
                            using SqlCommand sqlCommand = new SqlCommand("pelreto_ImportRouteDalsalorFmd", sqlConnection);

                            sqlCommand.CommandType = CommandType.StoredProcedure;
                            sqlCommand.Parameters.Add(new SqlParameter("@Version", SqlDbType.VarChar)
                            {
                                Value = result.UL ?? "N/A"
                            });
                            sqlCommand.Parameters.Add(new SqlParameter("@dt", SqlDbType.Structured)
                            {
                                Value = dataTable
                            });
                            // The command timeout comes from BY.Cg.
                            sqlCommand.CommandTimeout = BY.Cg;
                            sqlCommand.ExecuteNonQuery();
                        }
                        catch (Exception ex)
                        {
                            SimpleLogging simpleLogging = new SimpleLogging();
                            simpleLogging.Log(ex);
                            // The exception is logged and then rethrown, so the distribution
                            // request fails and its files stay on disk. The finally block still
                            // deletes the extracted directory.
                            throw;
                        }
                    }
                    else
                    {
                        using BulkDataLoader loader = new BulkDataLoader(DataSources.WeltaZo);
                        loader.BeginTransaction();

                        try
                        {
                            loader.ExecuteNonQuery(@"delete from rstRouteDalsalorFMD");
                            loader.WriteToServer("rstRouteDalsalorFMD", dataTable);
                            loader.Commit();
                        }
                        catch (Exception ex)
                        {
                            loader.Rollback();
                            SimpleLogging simpleLogging = new SimpleLogging();
                            simpleLogging.Log(ex);
                            // The bulk path also rethrows after rollback and logging, unlike the
                            // worldwide validation loads that only log.
                            throw;
                        }
                    }
                }

                // Skipped when either load path throws. A file set with no SPD rows still records
                // the version and returns normally.
                YS.aBd("lwsFacilityDataVer", result.UL);
                return result;
            }
            finally
            {
                directoryInfo.Delete(recursive: true);
            }
        }

        /// <summary>
        /// Stores a terms document if one is present, then returns the version read from
        /// version.txt. Any failure while storing the document is ignored. No version file gives
        /// null, and the directory is always deleted.
        /// </summary>
        protected virtual aed LoadShippingTerms(FileInfo target)
        {
            DirectoryInfo directoryInfo = EG.EI(target);
            FileInfo[] files = directoryInfo.GetFiles();
            try
            {
                try
                {
                    // The suffix test uses the one-argument EndsWith, which is case-sensitive and
                    // culture-based. "X_en_us_ENU.doc" matches, "X_EN_US_ENU.DOC" does not. Only
                    // the first match is passed to rN.st.su, with its name, bytes and extension.
                    FileInfo fileInfo = files.FirstOrDefault((FileInfo x) => x.Name.EndsWith("_en_us_ENU.doc"));
                    if (fileInfo != null)
                    {
                        byte[] value = File.ReadAllBytes(fileInfo.FullName);
                        rN.st.su("DALSALOR", "Terms And Conditions", fileInfo.Name, value, fileInfo.Extension);
                    }
                }
                catch
                {
                    // Ignore and process rest of data.
                }

                // The version is taken from the whole text of version.txt through
                // ShipmentHelpers.fd. Unlike the other loaders, File.ReadAllText is used instead
                // of a StreamReader.
                var versionFile = files.FirstOrDefault((FileInfo x) => x.Name.Equals("version.txt", StringComparison.InvariantCultureIgnoreCase));
                if (versionFile != null)
                {
                    var result = new aed
                    {
                        UL = App.Shipping.Support.ShipmentHelpers.fd(File.ReadAllText(versionFile.FullName)),
                        GP = DateTime.Now
                    };
                    YS.aBd("shippingTermsDataVer", result.UL);
                    return result;
                }
            }
            finally
            {
                directoryInfo.Delete(recursive: true);
            }

            return null;
        }

        /// <summary>
        /// Reads the version from version.txt and loads the VCI type and threshold tables, each
        /// replaced as a whole and logged on failure. An outer catch logs any other exception. The
        /// version is stored under "vciDataVer" but not returned.
        /// </summary>
        protected virtual aed LoadVciData(FileInfo target)
        {
            DirectoryInfo directoryInfo = EG.EI(target);
            FileInfo[] files = directoryInfo.GetFiles();
            aed result = new aed
            {
                GP = DateTime.Now
            };
            try
            {
                // A missing version.txt leaves result.UL null, which is still stored under
                // "vciDataVer" below.
                var versionFile = files.FirstOrDefault((FileInfo x) => x.Name.Equals("version.txt", StringComparison.InvariantCultureIgnoreCase));
                if (versionFile != null)
                {
                    using StreamReader streamReader = new StreamReader(versionFile.FullName);
                    result.UL = App.Shipping.Support.ShipmentHelpers.fd(streamReader.ReadToEnd());
                }

                // The type file needs both a "VCI" prefix and a "Type.csv" suffix, compared
                // ordinally and ignoring case. "vci_rates_type.CSV" matches.
                var typeFile = files.FirstOrDefault((FileInfo x) => x.Name.StartsWith("VCI", StringComparison.OrdinalIgnoreCase) && x.Name.EndsWith("Type.csv", StringComparison.OrdinalIgnoreCase));
                if (typeFile != null)
                {
                    using StreamReader streamReader = new StreamReader(typeFile.FullName);
                    using DataTable dataTable = new DataTable();
                    dataTable.Columns.Add(new DataColumn("GPN_XPT_CNY_CD", typeof(string)));
                    dataTable.Columns.Add(new DataColumn("GPN_IPT_CNY_CD", typeof(string)));
                    dataTable.Columns.Add(new DataColumn("VCIType_CD", typeof(string)));
                    BF parser = new BF(streamReader, 1);
                    while (!parser.BM)
                    {
                        string[] array = parser.BN();
                        // Rows need at least three fields, and the first must be exactly two
                        // characters. ["US","CA","A"] is loaded, while ["USA","CA","A"] and
                        // ["US","CA"] are skipped. This check is why short rows cannot throw here.
                        if ((array.Length >= 3) && (array[0]?.Length == 2))
                        {
                            dataTable.LoadDataRow(new object[3]
                            {
                                array[0],
                                array[1],
                                array[2]
                            }, fAcceptChanges: true);
                        }
                    }

                    if (dataTable.Rows.Count > 0)
                    {
                        using BulkDataLoader loader = new BulkDataLoader(DataSources.WeltaZo);

                        try
                        {
                            loader.BeginTransaction();
                            loader.ExecuteNonQuery(@"delete from rstRouteDalsalorVciType");
                            loader.WriteToServer("rstRouteDalsalorVciType", dataTable);
                            loader.Commit();
                        }
                        catch (Exception ex)
                        {
                            loader.Rollback();
                            WeltaZoException exception = new WeltaZoException("Unable to load DALSALOR VCI Type", ex);
                            SimpleLogging simpleLogging = new SimpleLogging();
                            simpleLogging.Log(exception);
                        }
                    }
                }

                // The thresholds file is matched by exact name, ignoring case. Rows with fewer
                // than six fields are skipped rather than raising an error.
                var thresholdFile = files.FirstOrDefault((FileInfo x) => x.Name.Equals("VCIThresholds.csv", StringComparison.InvariantCultureIgnoreCase));
                if (thresholdFile != null)
                {
                    using StreamReader streamReader = new StreamReader(thresholdFile.FullName);
                    using DataTable dataTable2 = new DataTable();
                    dataTable2.Columns.Add(new DataColumn("VCIType_CD", typeof(string)));
                    dataTable2.Columns.Add(new DataColumn("VCIType_Name", typeof(string)));
                    dataTable2.Columns.Add(new DataColumn("VCI_Max_Threshold", typeof(string)));
                    dataTable2.Columns.Add(new DataColumn("Currency_Code", typeof(string)));
                    dataTable2.Columns.Add(new DataColumn("B2C", typeof(string)));
                    dataTable2.Columns.Add(new DataColumn("B2B", typeof(string)));
                    BF parser = new BF(streamReader, 1);
                    while (!parser.BM)
                    {
                        string[] array = parser.BN();
                        if (array.Length >= 6)
                        {
                            dataTable2.LoadDataRow(new object[6]
                            {
                                array[0],
                                array[1],
                                array[2],
                                array[3],
                                array[4],
                                array[5]
                            }, fAcceptChanges: true);
                        }
                    }

                    if (dataTable2.Rows.Count > 0)
                    {
                        using BulkDataLoader loader = new BulkDataLoader(DataSources.WeltaZo);

                        try
                        {
                            loader.BeginTransaction();
                            loader.ExecuteNonQuery(@"delete from rstRouteDalsalorVciThreshold");
                            loader.WriteToServer("rstRouteDalsalorVciThreshold", dataTable2);
                            loader.Commit();
                        }
                        catch (Exception ex)
                        {
                            loader.Rollback();
                            WeltaZoException exception2 = new WeltaZoException("Unable to load DALSALOR VCI Threshold", ex);
                            SimpleLogging simpleLogging2 = new SimpleLogging();
                            simpleLogging2.Log(exception2);
                        }
                    }
                }

                // Reached only when no exception escaped the two table sections.
                YS.aBd("vciDataVer", result.UL);
            }
            catch (Exception ex)
            {
                // Any exception not handled inside the table sections ends here, including an
                // EG.EI failure or a read error. It is wrapped, logged and not rethrown.
                WeltaZoException exception3 = new WeltaZoException("Unable to load DALSALOR VCI Data", ex);
                SimpleLogging simpleLogging3 = new SimpleLogging();
                simpleLogging3.Log(exception3);
            }
            finally
            {
                directoryInfo.Delete(recursive: true);
            }

            // Every path ends with null. For code 40 ProcessDistributionRequest therefore reports
            // the CreateDefaultVersion result, and inside a bundle the VAT entry is dropped from
            // the children.
            return null;
        }

        /// <summary>
        /// Returns "BULK" only when the setting equals "BULK", ignoring case. Any other value, such
        /// as "bulk " with a trailing space or "TVP2", and a missing key, give "TVP".
        /// </summary>
        public static string FmdLoadMode
        {
            get
            {
                string text = ConfigurationManager.AppSettings["DalsalorFmdLoadMode"];
                if (!string.IsNullOrEmpty(text))
                {
                    if (string.Compare(text, "BULK", ignoreCase: true) == 0)
                    {
                        return "BULK";
                    }
                }

                return "TVP";
            }
        }

        /// <summary>
        /// Reads the key as it is spelled in the code. Any value bool.TryParse rejects gives false.
        /// </summary>
        protected virtual bool DeferDataLoadForPss
        {
            get
            {
                if (bool.TryParse(ConfigurationManager.AppSettings["DifferDataLoadForDalsalorPss"], out var result))
                {
                    return result;
                }

                return false;
            }
        }

        /// <summary>
        /// Keeps the last ten characters of the file name without extension as the version, with
        /// today's date and no time in GP. For "ABCDEFGHIJKL.001" the version is "CDEFGHIJKL". For
        /// "XYZ.001" it is "XYZ".
        /// </summary>
        protected virtual aed CreateDefaultVersion(FileInfo target)
        {
            var version = new string(Path.GetFileNameWithoutExtension(target.FullName).ToCharArray().Reverse().Take(10)
                .Reverse().ToArray());
            return new aed
            {
                UL = version,
                GP = DateTime.Today
            };
        }

        /// <summary>
        /// Normalises flag text from the data files into the values the table columns expect. It is
        /// used by the worldwide validation loads.
        /// </summary>
        private class FlagConverter
        {
            /// <summary>
            /// Trims the input and returns 1 for "1", or for "true", "t", "yes" and "y" compared
            /// case-insensitively. Everything else, including null, DBNull, "0", "2" and "N",
            /// returns 0. For example " Yes " becomes 1.
            /// </summary>
            public static int ToInt(object value)
            {
                if (value == null || value == DBNull.Value)
                {
                    return 0;
                }

                var text = value.ToString().Trim();
                if (text == "1")
                {
                    return 1;
                }

                if (string.Compare(text, "true", ignoreCase: true) == 0)
                {
                    return 1;
                }

                if (string.Compare(text, "t", ignoreCase: true) == 0)
                {
                    return 1;
                }

                if (string.Compare(text, "yes", ignoreCase: true) == 0)
                {
                    return 1;
                }

                if (string.Compare(text, "y", ignoreCase: true) == 0)
                {
                    return 1;
                }

                return 0;
            }

            /// <summary>
            /// A three-way mapping. Trimmed "1" and "0" are returned as they are, and anything else
            /// becomes an empty string: " 1 " gives "1", while "Y", null or DBNull give "". Unlike
            /// ToInt, no word forms are accepted.
            /// </summary>
            public static string ToFlag(object value)
            {
                if (value == null || value == DBNull.Value)
                {
                    return string.Empty;
                }
                var text = value.ToString().Trim();
                if (text == "1")
                {
                    return "1";
                }
                if (text == "0")
                {
                    return "0";
                }
                return string.Empty;
            }
        }
    }
}
