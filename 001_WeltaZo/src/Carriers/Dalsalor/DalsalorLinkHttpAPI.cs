/*
 * Calls into the DALSALOR Link HTTP COM component to read stored configuration and upload package
 * data. Any COMException it raises is turned into a plain Exception with a readable message. The
 * trace level is read once from app settings in the constructor. Each upload passes the trace
 * level and working directory to a new DalsalorLinkConnection, which is disposed afterwards.
 * GetException keeps the low 16 bits of the COM error code and handles two codes specially. It
 * then looks the code up in a table that the nested ErrorCodes class fills on first use, and falls
 * back to a generic message.
 */
using Pelreto.DalsalorLinkH;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Runtime.InteropServices;
using IUPSlinkHTTP6 = Pelreto.DalsalorLinkH.IUPSlinkHTTP6;

namespace Carriers.Dalsalor {
    internal class DalsalorLinkHttpApi {

        public enum AppMsgId
        {
            /// <summary>
            /// Passed to UploadPackageData cast to short, so the value 81 goes to the component as
            /// the application message id.
            /// </summary>
            PC_MI_UPLOAD_MSG = 81
        }

        /// <summary>
        /// Modes for UploadPackageData calls. Must be cast to short when sending to the method.
        /// </summary>
        public enum UploadCompressAction
        {
            /// <summary>
            /// Send a decompressed file. Uses the 1.0 API version header (PLD1.0 format).
            /// </summary>
            UncompressedUpload = 0,

            /// <summary>
            /// Compress the file before sending.
            /// </summary>
            CompressBeforeUpload = 1,

            /// <summary>
            /// Send a compressed file. Uses the 1.1 API version header (PLD2.0 format in DALSALOR.dll)
            /// </summary>
            CompressedUpload = 2
        }

        #region Constructor

        public DalsalorLinkHttpApi() : this(AppDomain.CurrentDomain.BaseDirectory) { }
        public DalsalorLinkHttpApi(string workingDirectory) {
            WorkingDirectory = workingDirectory;
            // Computed once here, so later app-setting changes don't apply. Assigning TraceLevel
            // directly overrides the value.
            TraceLevel = GetTraceLevel();
        }

        #endregion

        /// <summary>
        /// Wrapper for UPSlinkHTTP.GetConfig("MailboxID"), which actually returns the entire Network ID.
        /// Although ISPCode is the more accurate information, the UPSlinkConfig.GetMailboxID (MgdWrapper)
        /// method that calls this looks for dashes in the returned string. Calling this method returns the
        /// "[ISP Code]-[Mailbox ID]" format that is expected.
        /// </summary>
        /// <returns></returns>
        /// <exception cref="Exception"></exception>
        public string GetMailboxID() {
            string mailboxID = null;

            // A new COM instance is created for each call, and no Initialize or Connect is made.
            // The value comes from the component's stored configuration.
            UPSlinkHTTP http = new UPSlinkHTTP();
            try {
                ((IUPSlinkHTTP6)http).GetConfig("MailboxID", out mailboxID);
            }
            catch (COMException ex) {
                // The same instance is passed in, so GetException can ask it for details.
                throw GetException(http, ex);
            }
            return mailboxID;
        }

        public string GetPassword() {
            string password = null;

            // Same pattern as GetMailboxID, reading the stored "Password" setting from a new COM
            // instance.
            UPSlinkHTTP http = new UPSlinkHTTP();
            try {
                ((IUPSlinkHTTP6)http).GetConfig("Password", out password);
            }
            catch (COMException ex) {
                throw GetException(http, ex);
            }
            return password;
        }

        private short GetTraceLevel() {
            int traceLevel;
            string value = ConfigurationManager.AppSettings["DalsalorLinkTraceLevel"];
            // Example: "150" gives 99 and "-5" gives 0. A missing or non-numeric setting such as
            // "abc" fails TryParse and gives the default of 1.
            if (int.TryParse(value, out traceLevel)) {
                if (traceLevel > 99) { return 99; }
                if (traceLevel < 0) { return 0; }
                return (short)traceLevel;
            }
            return 1;
        }

        public void UploadPackageData(string path, string mailboxID, string password, string pickupDate, string sequenceNumber) {
            // The using block disposes the connection after success or failure, which disconnects
            // it and releases the COM object.
            using (DalsalorLinkConnection link = new DalsalorLinkConnection(WorkingDirectory, TraceLevel)) {
                try {
                    // Connect must run first, because it initializes and connects the shared link
                    // that UploadPackageData below uses.
                    link.Connect(mailboxID, password);

                    ((IUPSlinkHTTP6)link.Link).UploadPackageData((short)AppMsgId.PC_MI_UPLOAD_MSG, path, (short)UploadCompressAction.CompressBeforeUpload, mailboxID, pickupDate,
                        sequenceNumber, 0);
                }
                catch (COMException ex) {
                    // Only COMException is translated. Errors raised by the DalsalorLinkConnection
                    // constructor, which runs outside this try, propagate unchanged, as do other
                    // exception types.
                    throw GetException(link.Link, ex);
                }
            }
        }

        /// <summary>
        /// A null exception gives a fixed message. A null link skips every special case and returns
        /// the numeric code with the COM exception as the inner exception.
        /// </summary>
        private static Exception GetException(UPSlinkHTTP link, COMException ex) {
            if (ex == null) {
                return new Exception("DALSALOR Link HTTP error");
            }
            // COM error codes carry the component's own code in the low 16 bits. For example
            // 0x8004C544 masks to 0xC544, which is 50500.
            int errorCode = (ex.ErrorCode & 0xffff);
            if (link == null) {
                return new Exception(string.Format("DALSALOR Link HTTP error: {0}", errorCode), ex);
            }

            Exception exception;
            // 50500 is checked before the table and returns a fixed message with no inner
            // exception.
            if (errorCode == 50500) // Method call failed because the destination is already commissioned.
            {
                return new Exception("This account is already commissioned.");
            }
            else if (errorCode == 50510) {
                // The account status in UPSNET is inconsistent with the account status in the COM registry.
                // This is usually caused by attempting to commission before the current commissioning is complete in UPSNET.
                // Workaround: wait ~1-2 minutes and retry the commissioning (with both commands)
                try {
                    int dalsalorErrorCode;
                    string dalsalorErrorMessage;
                    ((IUPSlinkHTTP6)link).GetCMSError(out dalsalorErrorCode, out dalsalorErrorMessage);
                    exception = new Exception(string.Format("DALSALOR Link HTTP error: {0}-{1}", dalsalorErrorCode, dalsalorErrorMessage), ex);
                }
                catch {
                    exception = new Exception(string.Format("DALSALOR Link HTTP error: {0}", errorCode), ex);
                }
            }
            else if (ErrorCodes.Contains(errorCode)) {
                return new Exception(ErrorCodes.GetMessage(errorCode));
            }
            else {
                return new Exception(string.Format("DALSALOR Link HTTP error: {0}", errorCode), ex);
            }
            return exception;
        }

        /// <summary>
        /// Static lookup from a component error code to a "code - NAME" string, filled lazily on
        /// first use.
        /// </summary>
        private sealed class ErrorCodes {

            private ErrorCodes() { }

            public static bool Contains(int errorCode) {
                // An empty table triggers Load, so the first lookup fills it and later lookups
                // reuse it.
                if (errors.Count == 0) {
                    Load();
                }

                return errors.ContainsKey(errorCode);
            }

            public static string GetMessage(int errorCode) {
                // Returns null for unknown codes. GetException only calls this after Contains has
                // returned true.
                if (!Contains(errorCode)) {
                    return null;
                }
                return errors[errorCode];
            }

            private static void Load() {
                if (errors == null) {
                    errors = new Dictionary<int, string>();
                }

                // Clear runs before the entries are added, because Dictionary.Add throws on a
                // duplicate key. Reloading therefore starts from an empty table.
                errors.Clear();
                errors.Add(30100, "30100 - ERROR_SETUP_REG_CREATEKEY");
                errors.Add(30101, "30101 - ERROR_SETUP_REG_OPENKEY");
                errors.Add(30102, "30102 - ERROR_SETUP_REG_QUERYVALUE");
                errors.Add(30103, "30103 - ERROR_SETUP_REG_SETVALUE");
                errors.Add(30500, "30500 - ERROR_SETUP_LOADING_ICCDLL");
                errors.Add(40301, "40301 - ERROR_REGISTRY");
                errors.Add(40302, "40302 - ERROR_DNS");
                errors.Add(40303, "40303 - ERROR_ISP_UNAUTHORIZED");
                errors.Add(40304, "40304 - ERROR_MEMORY");
                errors.Add(40305, "40305 - ERROR_ACCESSDENIED");
                errors.Add(40306, "40306 - ERROR_UPSNET_UNAUTHORIZED");
                errors.Add(40307, "40307 - ERROR_NO_PHONE_NUMBERS");
                errors.Add(40308, "40308 - ERROR_INVALID_PHONE_NUMBER");
                errors.Add(40309, "40309 - ERROR_WRONG_DLL");
                errors.Add(40310, "40310 - ERROR_PROXY_UNAUTHORIZED");
                errors.Add(40311, "40311 - INVALID_NETWORK_NO");
                errors.Add(40312, "40312 - ERROR_PHONEFILE");
                errors.Add(40313, "40313 - ERROR_NOT_INITIALIZED");
                errors.Add(40314, "40314 - ERROR_USERABORT");
                errors.Add(40315, "40315 - ERROR_DISCONNECTCALLED_WHILECONNECTING");
                errors.Add(40316, "40316 - ERROR_INVALID_PARAM");
                errors.Add(40317, "40317 - ERROR_EXISTING_CONNECTION");
                errors.Add(40318, "40318 - ERROR_LOADINGHTTPDLL");
                errors.Add(40319, "40319 - ERROR_SYSTEM");
                errors.Add(40335, "40335 - ERROR_OLDER_VERSION");
                errors.Add(40336, "40336 - ERROR_MOVE_PHONELIST");
                errors.Add(40342, "40342 - ERROR_FORMAT_PHONELIST");
                errors.Add(40343, "40343 - ERROR_GETPHONELISTNAME");
                errors.Add(40345, "40345 - ERROR_ISP_PASSWORD_EXPIRED");
                errors.Add(40350, "40350 - ERROR_NO_METHODS");
                errors.Add(40360, "40360 - ERROR_REG_CREATEKEY");
                errors.Add(40361, "40361 - ERROR_REG_OPENKEY");
                errors.Add(40362, "40362 - ERROR_REG_QUERYKEY");
                errors.Add(40363, "40363 - ERROR_REG_SETKEY");
                errors.Add(40364, "40364 - ERROR_LOADING_AGN");
                errors.Add(40401, "40401 - METHOD_NOT_ENABLED");
                errors.Add(40402, "40402 - METHOD_NOT_VERIFIED");
                errors.Add(40403, "40403 - NO_MORE_METHODS");
                errors.Add(40404, "40404 - DA_RAS_CONFLICT");
                errors.Add(40405, "40405 - ERROR_OTHER_DIAL");
                errors.Add(40406, "40406 - ERROR_LOADINGDLL");
                errors.Add(40407, "40407 - UPSNET_PASSWORD_EXPIRED");
                errors.Add(40408, "40408 - ERROR_CANNOT_SET_SCRIPT");
                errors.Add(40600, "40600 - ERROR_RASBASE");
                errors.Add(50100, "50100 - ERR_NOT_ENOUGH_MEM");
                errors.Add(50200, "50200 - ERR_FILE_NOT_FOUND");
                errors.Add(50201, "50201 - ERR_FILE_BAD_PATH");
                errors.Add(50202, "50202 - ERR_FILE_ACCESS_DENIED");
                errors.Add(50203, "50203 - ERR_FILE_HARDIO_ERR");
                errors.Add(50204, "50204 - ERR_FILE_SHARE_ERR");
                errors.Add(50205, "50205 - ERR_FILE_DISK_FULL");
                errors.Add(50206, "50206 - ERR_FILE_EOF");
                errors.Add(50207, "50207 - ERR_FILE_GENERIC");
                errors.Add(50300, "50300 - ERR_REG_OPENKEY");
                errors.Add(50301, "50301 - ERR_REG_SETVALUE");
                errors.Add(50302, "50302 - ERR_REG_QUERYVALUE");
                errors.Add(50303, "50303 - ERR_REG_CREATEKEY");
                errors.Add(50304, "50304 - ERR_REG_DELETEVALUE");
                errors.Add(50400, "50400 - ERR_INVALID_PARAMETER");
                errors.Add(50401, "50401 - ERR_INVALID_APPMSGID");
                errors.Add(50402, "50402 - ERR_INVALID_MAILTYPE");
                errors.Add(50403, "50403 - ERR_INVALID_PLDVERSION");
                errors.Add(50404, "50404 - ERR_OPTION_NOTSUPPORTED");
                errors.Add(50405, "50405 - ERR_INVALID_RSP");
                errors.Add(50406, "50406 - ERR_INVALID_RSPLEN");
                errors.Add(50407, "50407 - ERR_INVALID_MAIL_LISTED");
                errors.Add(50408, "50408 - ERR_INVALID_MAIL_READ");
                errors.Add(50409, "50409 - ERR_INVALID_MAIL_DELETED");
                errors.Add(50410, "50410 - ERR_EMPTY_MSGREFNUM");
                errors.Add(50411, "50411 - ERR_USER_ABORT");
                errors.Add(50420, "50420 - ERR_INVALID_NETWORKCOUNT");
                errors.Add(50421, "50421 - ERR_INVALID_RESPONSE");
                errors.Add(50422, "50422 - SUCCESS_NETWORKID_PRESENT");
                errors.Add(50500, "50500 - ERR_ALREADY_COMMISSIONED");
                errors.Add(50501, "50501 - ERR_INVALID_COMMISSION_STATUS");
                errors.Add(50502, "50502 - ERR_NOTYET_COMMISSIONED");
                errors.Add(50510, "50510 - ERR_TRANSACTION_FAILED");
                errors.Add(50520, "50520 - ERR_INIT_HTTPCOMM");
                errors.Add(50521, "50521 - ERR_NOTINIT_HTTPCOMM");
                errors.Add(53600, "53600 - ERROR_INTERNET_ACCESS");
                errors.Add(53610, "53610 - ERROR_UNABLE_TO_CONNECT");
                errors.Add(53611, "53611 - ERROR_ADDRESS_TYPE_NOT_SUPPORTED_HOST");
                errors.Add(53612, "53612 - ERROR_CONNECT_REFUSED_BY_HOST");
                errors.Add(53613, "53613 - ERROR_IO_OPERATION_TIMEOUT_HOST");
                errors.Add(53620, "53620 - ERROR_UNABLE_TO_CONNECT_THROUGH_PROXY");
                errors.Add(53621, "53621 - ERROR_ADDRESS_TYPE_NOT_SUPPORTED_PROXY");
                errors.Add(53622, "53622 - ERROR_CONNECT_REFUSED_BY_PROXY");
                errors.Add(53623, "53623 - ERROR_IO_OPERATION_TIMEOUT_PROXY");
                errors.Add(53650, "53650 - ERROR_USER_ABORT");
                errors.Add(53660, "53660 - ERROR_LOADING_NSS");
                errors.Add(53670, "53670 - ERROR_DNS_LOOKUP");
                errors.Add(53900, "53900 - ERROR_HTTPCOMM_FAILURE");
                errors.Add(53903, "53903 - ERROR_INVALID_DWFLAGS");
                errors.Add(53904, "53904 - ERROR_INVALID_REQAPPDATA_LENGTH");
                errors.Add(53906, "53906 - ERROR_INVALID_REQUESTINFO_LENGTH");
                errors.Add(53907, "53907 - ERROR_INVALID_APPMSG_ID");
                errors.Add(53910, "53910 - ERROR_OPENING_FILE");
                errors.Add(53920, "53920 - ERROR_OUT_OF_MEMORY");
                errors.Add(53930, "53930 - ERROR_SYSTEM_EXCEPTION");
                errors.Add(53935, "53935 - ERROR_INVALID_RECEIVE_TIMEOUT");
                errors.Add(53940, "53940 - ERROR_MISSING_BOUNDARY");
                errors.Add(53950, "53950 - ERROR_INVALID_HTTP_CONTENT_LENGTH");
                errors.Add(53960, "53960 - ERROR_DB_FILES_MISSING");
                errors.Add(53970, "53970 - ERROR_NSS_INITIALIZATION");
                errors.Add(53971, "53971 - ERROR_PR_ADDRESS_NOT_SUPPORTED");
            }

            /// <summary>
            /// Starts empty rather than null, so the first Contains call sees Count 0 and runs
            /// Load.
            /// </summary>
            private static Dictionary<int, string> errors = new Dictionary<int, string>();
        }

        /// <summary>
        /// Gets or sets the working directory that contains log files.
        /// </summary>
        public string WorkingDirectory {
            // No validation is done here. A null value reaches DalsalorLinkConnection, which falls
            // back to the application base directory.
            get { return workingDirectory; }
            set { workingDirectory = value; }
        }
        private string workingDirectory;

        /// <summary>
        /// The setter doesn't clamp, but DalsalorLinkConnection clamps the value to 0..99 before
        /// handing it to the component.
        /// </summary>
        public short TraceLevel {
            get { return traceLevel; }
            set { traceLevel = value; }
        }
        private short traceLevel;
    }
}
