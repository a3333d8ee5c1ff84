/*
 * Wraps one instance of the DALSALOR Link COM component and opens and closes its connection. The
 * constructor first makes sure the working directory exists, then turns on the direct-access flags
 * in the local-machine registry. Connect, UpdatePhoneList and GetPhoneListVersion each cast the
 * shared link to IConnection4, store it in the connection field and call Initialize. Connect and
 * Commission both apply the trace level and working directory on the HTTP interface. Dispose
 * disconnects the stored connection, if one was set, and then releases the link COM object.
 */
using Pelreto.DalsalorLinkH;
using System;
using System.IO;
using System.Runtime.InteropServices;
using IUPSlinkHTTP6 = Pelreto.DalsalorLinkH.IUPSlinkHTTP6;

namespace Carriers.Dalsalor
{
    internal class DalsalorLinkConnection : IDisposable
    {
        private bool disposed;
        protected readonly string workingDirectory;
        protected readonly short traceLevel;
        /// <summary>
        /// Null until Connect, UpdatePhoneList or GetPhoneListVersion assigns it, and Dispose only
        /// disconnects it when it has been set.
        /// </summary>
        private IConnection4 connection;
        /// <summary>
        /// One COM instance is shared by every method here and is exposed through Link, so callers
        /// can use interfaces this class doesn't wrap, such as UploadPackageData.
        /// </summary>
        private UPSlinkHTTP link = new UPSlinkHTTP();

        public DalsalorLinkConnection(string workingDirectory, short traceLevel)
        {
            // A null directory falls back to the application base directory, so the directory
            // handed to SetWorkingDirectory is never null.
            this.workingDirectory = workingDirectory ?? AppDomain.CurrentDomain.BaseDirectory;
            this.traceLevel = traceLevel;
            // The directory must exist before Connect or Commission passes it to
            // SetWorkingDirectory.
            InitWorkingDirectory();
            InitDirectAccess();
        }

        public UPSlinkHTTP Link
        {
            get { return link; }
        }

        public virtual void Connect(string mailbox, string password)
        {
            IUPSlinkHTTP6 http = link as IUPSlinkHTTP6;

            // These two values don't need to be set if direct access is being used,
            //  but need to be "initialized" or a bug in dalsalor link occurs. The values
            //  are ignored in favor of direct access if direct access is in effect.
            http.SetConfig("MailboxID", mailbox);
            http.SetConfig("Password", password);
            http.SetConfig("CommissionStatus", "0");

            // Initialize runs before Connect. The access method goes by ref as ethernet, and user
            // info is then set for index 1 with the same mailbox and password.
            connection = link as IConnection4;
            connection.Initialize();
            AccessMethod method = AccessMethod.ethernet;
            connection.Connect(ref method);
            connection.SetUPSNETUserInfo(1, mailbox, password);

            // Trace level and working directory are applied after the connection is made.
            // Commission applies them again on its own.
            http.SetTrace(TraceLevel);
            http.SetWorkingDirectory(workingDirectory);
        }

        public virtual string Commission(string requestPath)
        {
            string message = null;

            // Commission doesn't call Connect. It returns whatever message the component writes to
            // the out parameter.
            IUPSlinkHTTP6 http = link as IUPSlinkHTTP6;
            http.SetTrace(TraceLevel);
            http.SetWorkingDirectory(workingDirectory);

            http.Commission(requestPath, out message);
            return message;
        }

        public virtual void UpdatePhoneList(string path)
        {
            // Reassigning the field means Dispose will later disconnect this connection too.
            connection = link as IConnection4;
            connection.Initialize();

            connection.UpdatePhoneList(path);
        }

        public virtual string GetPhoneListVersion()
        {
            string version;

            connection = link as IConnection4;
            connection.Initialize();
            // Reads the "PhoneVersion" network setting for index 1 into the out parameter.
            connection.GetNetworkConfig(1, "PhoneVersion", out version);

            return version;
        }

        protected virtual void InitWorkingDirectory()
        {
            if (!Directory.Exists(workingDirectory))
            {
                Directory.CreateDirectory(workingDirectory);
            }
        }

        protected virtual void InitDirectAccess()
        {
            string key = @"Software\DALSALOR\ICC\DA";

            // The check is case-sensitive and exact, so a stored "Y" or "yes" is overwritten with
            // "y".
            if (!SettingIsEnabled(GetRegistryKeyValue(key, "DAEnabled")))
            {
                SetRegistryKeyValue(key, "DAEnabled", "y");
            }

            if (!SettingIsEnabled(GetRegistryKeyValue(key, "DAVerified")))
            {
                SetRegistryKeyValue(key, "DAVerified", "y");
            }
        }

        protected virtual short TraceLevel
        {
            get
            {
                // Clamps to 0..99, the same range that GetTraceLevel in DalsalorLinkHttpApi enforces;
                // for example 150 becomes 99 and -5 becomes 0.
                if (traceLevel > 99) { return 99; }
                if (traceLevel < 0) { return 0; }
                return traceLevel;
            }
        }

        protected virtual bool SettingIsEnabled(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return false;
            }
            return value.Equals("y");
        }

        /// <summary>
        /// Returns an empty string when the key or the value is missing. A non-string value such as
        /// a DWORD 1 becomes "1", which SettingIsEnabled treats as off.
        /// </summary>
        private static string GetRegistryKeyValue(string key, string property)
        {
            Microsoft.Win32.RegistryKey regKey = null;

            try
            {
                regKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(key);

                if (regKey == null)
                {
                    return string.Empty;
                }

                object value = regKey.GetValue(property);

                if (value == null)
                {
                    return string.Empty;
                }

                return value.ToString();
            }
            finally
            {
                if (regKey != null) { regKey.Close(); }
            }
        }

        private static void SetRegistryKeyValue(string key, string property, string value)
        {
            Microsoft.Win32.RegistryKey regKey = null;

            try
            {
                // CreateSubKey opens the key if it exists and creates it otherwise, so the write
                // below works on a first run.
                regKey = Microsoft.Win32.Registry.LocalMachine.CreateSubKey(key);

                if (regKey != null)
                {
                    regKey.SetValue(property, value);
                }
            }
            finally
            {
                if (regKey != null) { regKey.Close(); }
            }
        }

        public void Dispose()
        {
            // Cleanup managed and unmanaged resources
            Dispose(true);

            GC.SuppressFinalize(this);
        }

        private void Dispose(bool disposing)
        {
            // InvalidComObjectException can occur in the COM component if this gets called
            //  twice, so control it.
            if (!disposed)
            {
                if (disposing)
                {
                    // - Clean up managed objects
                    if (connection != null)
                    {
                        try
                        {
                            // Errors from Disconnect or from releasing the connection are
                            // swallowed, so the release of link below still runs.
                            connection.Disconnect();
                            Marshal.ReleaseComObject(connection);
                        }
                        catch { }
                    }

                    if (link != null && Marshal.IsComObject(link))
                    {
                        Marshal.ReleaseComObject(link);
                    }
                }
            }

            disposed = true;
        }

        ~DalsalorLinkConnection()
        {
            // Just in case the dispose method is not called...
            Dispose(false);
        }
    }
}
