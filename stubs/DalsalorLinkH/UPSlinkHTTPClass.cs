// Stand-in for the carrier's link component (the UPSlinkHTTP COM coclass), which cannot be had here,
// and Mono has no COM. Compiled into 018 (Pelreto.DalsalorLinkH), so that `new UPSlinkHTTP()` and
// `new UPSlinkHTTPClass()` create this managed class. It answers as the component does with no
// network: configuration kept in memory for the process, the working directory and trace level
// kept, a direct connection made locally, package data uploads written as files into the working
// directory, and commissioning, which needs the carrier's system, refused as unable to connect.
// Failures are COMExceptions whose low 16 bits carry the link error code; GetCMSError and
// GetLastError return the last one. Of the members the program does not call, the properties read
// this state and the other methods throw NotSupportedException.
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;

namespace Pelreto.DalsalorLinkH
{
    public class UPSlinkHTTPClass : UPSlinkHTTP, IConnection4
    {
        private const int ErrorNotInitialized = 40313;
        private const int ErrorFileNotFound = 50200;
        private const int ErrorNotInitHttpComm = 50521;
        private const int ErrorUnableToConnect = 53610;

        private static readonly Dictionary<string, string> config = new Dictionary<string, string>();
        private static readonly Dictionary<string, string> networkConfig = new Dictionary<string, string>();

        private bool initialized;
        private short traceLevel;
        private string workingDirectory;
        private int lastErrorCode;
        private string lastErrorMessage = string.Empty;

        public string PhoneNumber { get { return string.Empty; } }
        public string EntryName { get { return string.Empty; } }
        public short SelectedNetwork { set { CurrentNetwork = value; } }
        public short CurrentNetwork { get; private set; } = 1;
        public AccessMethod AccessMethod { get; private set; } = AccessMethod.NoAccessMethod;
        public short Retries { get; set; }
        public bool LineActive { get { return Status == DialStatus.Connected; } }
        public DialStatus Status { get; private set; } = DialStatus.Disconnected;
        public short LogLevel { get; set; }

        public void Initialize()
        {
            initialized = true;
            Status = DialStatus.Initializing;
        }

        /// <summary>
        /// Direct access needs no network here: the connection is made at once with the method asked
        /// for, or direct access when any method will do.
        /// </summary>
        public void Connect(ref AccessMethod pnMethod)
        {
            if (!initialized)
            {
                throw Fail(ErrorNotInitialized, "Connect called before Initialize.");
            }
            if (pnMethod == AccessMethod.AnyMethod || pnMethod == AccessMethod.NextMethod)
            {
                pnMethod = AccessMethod.DirectAccess;
            }
            AccessMethod = pnMethod;
            Status = DialStatus.Connected;
        }

        public void Disconnect()
        {
            Status = DialStatus.Disconnected;
            AccessMethod = AccessMethod.NoAccessMethod;
        }

        public void GetConfig(string strEntry, out string pstrValue)
        {
            lock (config)
            {
                config.TryGetValue(strEntry, out pstrValue);
            }
            pstrValue = pstrValue ?? string.Empty;
        }

        public void SetConfig(string strEntry, string strValue)
        {
            lock (config)
            {
                config[strEntry] = strValue;
            }
        }

        public void GetNetworkConfig(short nNetworkNumber, string strEntry, out string pstrValue)
        {
            lock (networkConfig)
            {
                networkConfig.TryGetValue(nNetworkNumber + "/" + strEntry, out pstrValue);
            }
            pstrValue = pstrValue ?? string.Empty;
        }

        public void SetNetworkConfig(short nNetworkNumber, string strEntry, string strValue)
        {
            lock (networkConfig)
            {
                networkConfig[nNetworkNumber + "/" + strEntry] = strValue;
            }
        }

        public void SetUPSNETUserInfo(short nNetworkNumber, string strUserID, string strPassword)
        {
            SetNetworkConfig(nNetworkNumber, "UserID", strUserID);
        }

        /// <summary>
        /// The phone list is kept as the network's "PhoneList" entry; it must be a file that exists.
        /// </summary>
        public void UpdatePhoneList(string strPhoneListFileName)
        {
            if (!File.Exists(strPhoneListFileName))
            {
                throw Fail(ErrorFileNotFound, "Phone list not found: " + strPhoneListFileName);
            }
            SetNetworkConfig(CurrentNetwork, "PhoneList", strPhoneListFileName);
        }

        public void GetLastError(out int plErrorCode, out string pstrErrorMessage)
        {
            plErrorCode = lastErrorCode;
            pstrErrorMessage = lastErrorMessage;
        }

        public void GetCMSError(out int plErrorCode, out string pstrErrorMessage)
        {
            GetLastError(out plErrorCode, out pstrErrorMessage);
        }

        public void SetTrace(short nTraceLevel)
        {
            traceLevel = nTraceLevel;
        }

        public void SetWorkingDirectory(string strWorkingDirectory)
        {
            workingDirectory = strWorkingDirectory;
        }

        /// <summary>
        /// Commissioning is a transaction with the carrier's system, which cannot be reached here.
        /// </summary>
        public void Commission(string strRequestFileName, out string pstrResponse)
        {
            pstrResponse = null;
            if (!File.Exists(strRequestFileName))
            {
                throw Fail(ErrorFileNotFound, "Commission request not found: " + strRequestFileName);
            }
            throw Fail(ErrorUnableToConnect, "Unable to connect: the carrier's system cannot be reached.");
        }

        /// <summary>
        /// Writes the package data file, as given, into the working directory as
        /// UPLOAD_{sequence number}_{file name}; a connection must be made first.
        /// </summary>
        public void UploadPackageData(short nAppMsgId, string strFileName, short nCompressAction, string strMailboxID, string strPickupDate, string strSequenceNumber, int lOptions)
        {
            if (Status != DialStatus.Connected)
            {
                throw Fail(ErrorNotInitHttpComm, "UploadPackageData called without a connection.");
            }
            if (!File.Exists(strFileName))
            {
                throw Fail(ErrorFileNotFound, "Package data not found: " + strFileName);
            }
            string directory = workingDirectory ?? Environment.CurrentDirectory;
            File.Copy(strFileName, Path.Combine(directory, "UPLOAD_" + strSequenceNumber + "_" + Path.GetFileName(strFileName)), true);
        }

        private COMException Fail(int errorCode, string message)
        {
            lastErrorCode = errorCode;
            lastErrorMessage = message;
            return new COMException(message, unchecked((int)0x80040000) | errorCode);
        }

        public void GetNetworkStatus(out NetworkStatus pnDAStatus, out NetworkStatus pnISPStatus, out NetworkStatus pnDALSALORNetStatus, out NetworkStatus pnPhoneListStatus, out string pstrProxyUserID, out string pstrISPUserID) { throw new NotSupportedException(); }
        public void SetISPUserInfo(string strUserID, string strPassword, bool bSavePassword) { throw new NotSupportedException(); }
        public void GetProxyInfo(out bool pbUseProxy, out string pstrProxyName, out short pnProxyPort, out bool pbAuthReqd, out string pstrProxyUserID, out string pstrProxyPassword) { throw new NotSupportedException(); }
        public void SetProxyUserInfo(string strProxyUserID, string strProxyPassword, bool bSavePassword) { throw new NotSupportedException(); }
        public void GetNetworkStatistics(bool bReset, out int plDASuccess, out int plDAFailure, out int plISPSuccess, out int plISPFailure, out int plDALSALORNet1Success, out int plDALSALORNet1Failure, out int plDALSALORNet2Success, out int plDALSALORNet2Failure, out int plTollFree1Success, out int plTollFree1Failure, out int plTollFree2Success, out int plTollFree2Failure) { throw new NotSupportedException(); }
        public void GetVersionInfo(out short pnVersionMajor, out short pnVersionMinor) { throw new NotSupportedException(); }
        public void ConnectEx(ref AccessMethod pnMethod, out object[] ppsaConnectInfo) { throw new NotSupportedException(); }
        public void GetNetworkMode(short nNetworkNumber, out short pnMode) { throw new NotSupportedException(); }
        public void SetNetworkMode(short nNetworkNumber, short nMode) { throw new NotSupportedException(); }
    }
}
