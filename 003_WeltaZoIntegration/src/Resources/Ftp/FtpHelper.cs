/*
 * Wraps FTP upload, download, delete and rename in single-use sessions built on the EnterpriseDT
 * FTP client. The public overloads fill in defaults (passive mode, binary type) or split a Uri
 * into host, port and path, then hand off to a protected worker. The worker opens a new FTPClient,
 * connects, logs in, optionally changes directory, applies mode and transfer type, runs one
 * command and quits in a finally block. No connection outlives a call; the instance keeps only its
 * log file path. The constructor sets the library's static FTPConnection log level and file, so
 * the most recently constructed helper decides logging for every instance in the AppDomain.
 */
using System;
using System.Configuration;
using System.IO;
using System.Linq;

using EnterpriseDT.Net.Ftp;
using EnterpriseDT.Util.Debug;

namespace WeltaZo.Integration.Resources.Ftp
{
    public class FtpHelper : IDisposable
    {
        /// <summary>
        /// Translated to FTPConnectMode.PASV or ACTIVE in each worker; the short overloads pass
        /// Passive.
        /// </summary>
        public enum ConnectMode { Passive, Active };
        public enum TransferType { Binary, Ascii };

        /// <summary>
        /// Resolved by GetLoggingLevel. DefaultConfigValue reads the app setting, None gives Off,
        /// and any other member takes effect only if the library's LogLevel enum has a member of
        /// the same name, ignoring case.
        /// </summary>
        public enum LogLevel { DefaultConfigValue, All, Warning, Error, None };

        // Track whether Dispose has been called.
        private bool disposed;

        /// <summary>
        /// Backing field for LogFile, assigned once in the constructor.
        /// </summary>
        private string logFileField;

        /// <summary>
        /// AppSettings key read only when the constructor receives LogLevel.DefaultConfigValue.
        /// </summary>
        private const string LOG_LEVEL_KEY = "ftp.log.level";

        #region Constructor/Destructor
        #region Constructor/Destructor

        /// <summary>
        /// A null path selects the default log location, and the level comes from configuration.
        /// </summary>
        public FtpHelper() : this(null, LogLevel.DefaultConfigValue)
        {
        }

        /// <summary>
        /// The path is resolved before the level. The library's log file is assigned only when the
        /// level is not Off, so with logging off any earlier file setting on FTPConnection stays as
        /// it was.
        /// </summary>
        public FtpHelper(string logfilePath, LogLevel logging)
        {
            this.LogFile = MakeLogFilePath(logfilePath);
            FTPConnection.LogLevel = GetLoggingLevel(logging);

            if (FTPConnection.LogLevel != EnterpriseDT.Util.Debug.LogLevel.Off)
                FTPConnection.LogFile = this.LogFile;
        }

        /// <summary>
        /// Runs only if Dispose() was not called, because Dispose() suppresses finalization; it
        /// passes false so managed objects are not touched.
        /// </summary>
        ~FtpHelper()
        {
            Dispose(false);
        }

        #endregion
        #endregion


        #region Transfer File (FTP)
        #region Transfer File (FTP)

        /// <summary>
        /// Uploads under the local file's own name, with passive mode and binary type.
        /// </summary>
        public virtual void TransferFile(string sourceFilePath, Uri hostUri, string user, string password)
        {
            this.TransferFile(sourceFilePath, hostUri, user, password, ConnectMode.Passive, TransferType.Binary);
        }

        public virtual void TransferFile(string sourceFilePath, Uri hostUri, string user, string password, ConnectMode mode, TransferType transferType)
        {
            // Checked before DnsSafeHost is read; the string passed is the exception's parameter
            // name.
            if (hostUri == null)
                throw new ArgumentNullException("Host URI");

            TransferFile(sourceFilePath, hostUri.DnsSafeHost, hostUri.Port, hostUri.LocalPath, user, password, mode, transferType);
        }

        public virtual void TransferFile(string sourceFilePath, string host, int port, string directory, string user, string password)
        {            
            TransferFile(sourceFilePath, host, port, directory, user, password, ConnectMode.Passive, TransferType.Binary);
        }

        public virtual void TransferFile(string sourceFilePath, string host, int port, string directory, string user, string password, ConnectMode mode, TransferType transferType)
        {
            // FileInfo makes a relative path absolute and supplies the bare file name; for
            // "out\a.csv" the remote name becomes "a.csv".
            FileInfo fi = new FileInfo(sourceFilePath);
            TransferFile(fi.FullName, fi.Name, host, port, directory, user, password, mode, transferType);
        }

        public virtual void TransferFile(string sourceFilePath, string remoteFileName, Uri hostUri, string user, string password)
        {
            this.TransferFile(sourceFilePath, remoteFileName, hostUri, user, password, ConnectMode.Passive, TransferType.Binary);
        }

        public virtual void TransferFile(string sourceFilePath, string remoteFileName, Uri hostUri, string user, string password, ConnectMode mode, TransferType transferType)
        {
            if (hostUri == null)
                throw new ArgumentNullException("Host URI");

            TransferFile(sourceFilePath, remoteFileName, hostUri.DnsSafeHost, hostUri.Port, hostUri.LocalPath, user, password, mode, transferType);
        }

        public virtual void TransferFile(string sourceFilePath, string remoteFileName, string host, int port, string directory, string user, string password)
        {
            TransferFile(sourceFilePath, remoteFileName, host, port, directory, user, password, ConnectMode.Passive, TransferType.Binary);
        }

        public virtual void TransferFile(string sourceFilePath, string remoteFileName, string host, int port, string directory, string user, string password, ConnectMode mode, TransferType transferType)
        {
            // The explicit check raises FileNotFoundException carrying the path before any network
            // work starts.
            if (!File.Exists(sourceFilePath))
            {
                throw new FileNotFoundException(sourceFilePath);
            }
            // The using block owns and closes the file stream, because the worker tells the client
            // not to close streams.
            using (FileStream fs = new FileStream(sourceFilePath, FileMode.Open))
            {
                TransferFile(fs, remoteFileName, host, port, directory, user, password, mode, transferType);
            }
        }

        public virtual void TransferFile(Stream stream, string remoteFileName, string host, int port, string directory, string user, string password)
        {
            TransferFile(stream, remoteFileName, host, port, directory, user, password, ConnectMode.Passive, TransferType.Binary);
        }

        /// <summary>
        /// Every upload overload ends here. The caller's stream is read from its current position
        /// and is left open.
        /// </summary>
        protected virtual void TransferFile(Stream stream, string remoteFileName, string host, int port, string directory, string user, string password, ConnectMode mode, TransferType transferType)
        {
            FTPClient ftp = new FTPClient();
            try
            {
                // Leaves closing the stream to whoever opened it, which lets the file overloads'
                // using blocks and stream callers manage their own streams.
                ftp.CloseStreamsAfterTransfer = false;
                ftp.RemoteHost = host;
                ftp.ControlPort = port;
                // Connect must come before Login, and both must come before ChDir and Put, which
                // need an authenticated control connection.
                ftp.Connect();

                ftp.Login(user, password);
                // With a null or empty directory the file is stored in the login directory.
                if (!string.IsNullOrEmpty(directory))
                {
                    ftp.ChDir(directory);
                }

                // Mode and type are applied just before Put, which is the command that uses them.
                ftp.ConnectMode = (mode == ConnectMode.Passive ? FTPConnectMode.PASV : FTPConnectMode.ACTIVE);
                ftp.TransferType = (transferType == TransferType.Binary ? FTPTransferType.BINARY : FTPTransferType.ASCII);
                ftp.Put(stream, remoteFileName);
            }
            finally
            {
                // Quit is sent only on an open connection. An exception from the try block still
                // propagates after this runs.
                if (ftp != null && ftp.Connected)
                    ftp.Quit();

                ftp = null;
            }
        }

        #endregion
        #endregion


        #region Get File (FTP)
        #region Get File (FTP)

        public virtual void GetFile(string localFilePath, string remoteFileName, Uri hostUri, string user, string password)
        {
            this.GetFile(localFilePath, remoteFileName, hostUri, user, password, ConnectMode.Passive, TransferType.Binary);
        }

        public virtual void GetFile(string localFilePath, string remoteFileName, Uri hostUri, string user, string password, ConnectMode mode, TransferType transferType)
        {
            if (hostUri == null)
                throw new ArgumentNullException("Host URI");

            // The Uri is split into DnsSafeHost and LocalPath as the directory, then passed with
            // the caller's mode and type.
            GetFile(localFilePath, remoteFileName, hostUri.DnsSafeHost, hostUri.LocalPath, user, password, mode, transferType);
        }

        public virtual void GetFile(string localFilePath, string remoteFileName, string host, string directory, string user, string password)
        {
            GetFile(localFilePath, remoteFileName, host, directory, user, password, ConnectMode.Passive, TransferType.Binary);
        }

        public virtual void GetFile(string localFilePath, string remoteFileName, string host, string directory, string user, string password, ConnectMode mode, TransferType transferType)
        {
            // FileMode.Create creates or truncates the local file before connecting, so a failed
            // download leaves an empty or partial file in place.
            using (FileStream fs = new FileStream(localFilePath, FileMode.Create))
            {
                GetFile(fs, remoteFileName, host, directory, user, password, mode, transferType);
            }
        }

        public virtual void GetFile(Stream stream, string remoteFileName, string host, string directory, string user, string password)
        {
            GetFile(stream, remoteFileName, host, directory, user, password, ConnectMode.Passive, TransferType.Binary);
        }

        /// <summary>
        /// The same session sequence as the upload worker, except that Get writes the remote file
        /// into the caller's stream, which stays open.
        /// </summary>
        protected virtual void GetFile(Stream stream, string remoteFileName, string host, string directory, string user, string password, ConnectMode mode, TransferType transferType)
        {
            FTPClient ftp = new FTPClient();
            try
            {
                ftp.CloseStreamsAfterTransfer = false;
                ftp.RemoteHost = host;
                ftp.Connect();

                ftp.Login(user, password);
                if (!string.IsNullOrEmpty(directory))
                {
                    ftp.ChDir(directory);
                }

                ftp.ConnectMode = (mode == ConnectMode.Passive ? FTPConnectMode.PASV : FTPConnectMode.ACTIVE);
                ftp.TransferType = (transferType == TransferType.Binary ? FTPTransferType.BINARY : FTPTransferType.ASCII);
                ftp.Get(stream, remoteFileName);
            }
            finally
            {
                if (ftp != null && ftp.Connected)
                    ftp.Quit();

                ftp = null;
            }
        }

        #endregion
        #endregion


        #region Delete File (FTP)
        #region Delete File (FTP)

        public virtual void DeleteFile(string remoteFileName, Uri hostUri, string user, string password)
        {
            // Splits the Uri into host and directory and goes through the passive/binary overload.
            this.DeleteFile(remoteFileName, hostUri.DnsSafeHost, hostUri.LocalPath, user, password);
        }

        public virtual void DeleteFile(string remoteFileName, string host, string directory, string user, string password)
        {
            this.DeleteFile(remoteFileName, host, directory, user, password, ConnectMode.Passive, TransferType.Binary);
        }

        public virtual void DeleteFile(string remoteFileName, Uri hostUri, string user, string password, ConnectMode mode, TransferType transferType)
        {
            this.DeleteFile(remoteFileName, hostUri.DnsSafeHost, hostUri.LocalPath, user, password, mode, transferType);
        }

        /// <summary>
        /// Follows the same connect, login, ChDir order as the transfer workers. The file name is
        /// resolved relative to the directory entered.
        /// </summary>
        protected virtual void DeleteFile(string remoteFileName, string host, string directory, string user, string password, ConnectMode mode, TransferType transferType)
        {
            FTPClient ftp = new FTPClient();
            try
            {
                ftp.CloseStreamsAfterTransfer = false;
                ftp.RemoteHost = host;
                ftp.Connect();

                ftp.Login(user, password);
                if (!string.IsNullOrEmpty(directory))
                {
                    ftp.ChDir(directory);
                }

                ftp.ConnectMode = (mode == ConnectMode.Passive ? FTPConnectMode.PASV : FTPConnectMode.ACTIVE);
                ftp.TransferType = (transferType == TransferType.Binary ? FTPTransferType.BINARY : FTPTransferType.ASCII);
                ftp.Delete(remoteFileName);
            }
            finally
            {
                if (ftp != null && ftp.Connected)
                    ftp.Quit();

                ftp = null;
            }
        }

        #endregion
        #endregion


        #region Rename File (FTP)
        #region Rename File (FTP)

        /// <summary>
        /// Splits the Uri into host and directory; both names are relative to that directory.
        /// </summary>
        public virtual void RenameFile(string remoteFileFrom, string remoteFileTo, Uri hostUri, string user, string password)
        {
            this.RenameFile(remoteFileFrom, remoteFileTo, hostUri.DnsSafeHost, hostUri.LocalPath, user, password);
        }

        public virtual void RenameFile(string remoteFileFrom, string remoteFileTo, string host, string directory, string user, string password)
        {
            this.RenameFile(remoteFileFrom, remoteFileTo, host, directory, user, password, ConnectMode.Passive, TransferType.Binary);
        }

        public virtual void RenameFile(string remoteFileFrom, string remoteFileTo, Uri hostUri, string user, string password, ConnectMode mode, TransferType transferType)
        {
            this.RenameFile(remoteFileFrom, remoteFileTo, hostUri.DnsSafeHost, hostUri.LocalPath, user, password, mode, transferType);
        }

        /// <summary>
        /// A single Rename call inside the usual session. Both names resolve against the directory
        /// after ChDir.
        /// </summary>
        protected virtual void RenameFile(string remoteFileFrom, string remoteFileTo, string host, string directory, string user, string password, ConnectMode mode, TransferType transferType)
        {
            FTPClient ftp = new FTPClient();
            try
            {
                ftp.CloseStreamsAfterTransfer = false;
                ftp.RemoteHost = host;
                ftp.Connect();

                ftp.Login(user, password);
                if (!string.IsNullOrEmpty(directory))
                {
                    ftp.ChDir(directory);
                }

                ftp.ConnectMode = (mode == ConnectMode.Passive ? FTPConnectMode.PASV : FTPConnectMode.ACTIVE);
                ftp.TransferType = (transferType == TransferType.Binary ? FTPTransferType.BINARY : FTPTransferType.ASCII);
                ftp.Rename(remoteFileFrom, remoteFileTo);
            }
            finally
            {
                if (ftp != null && ftp.Connected)
                    ftp.Quit();

                ftp = null;
            }
        }

        #endregion
        #endregion


        #region Helper Methods
        #region Helper Methods

        /// <summary>
        /// Virtual and assigned from the constructor, so a derived override runs before the derived
        /// constructor body has run.
        /// </summary>
        protected virtual string LogFile
        {
            get
            {
                return this.logFileField;
            }
            set
            {
                this.logFileField = value;
            }
        }

        /// <summary>
        /// With base directory C:\App\bin\, the result is C:\App\bin\Log\ftp.log if the Log folder
        /// exists, otherwise C:\App\bin\ftp.log. No folder is created, and a non-empty path is
        /// returned unchanged.
        /// </summary>
        protected string MakeLogFilePath(string path)
        {
            if (string.IsNullOrEmpty(path))
            {
                var fi = new FileInfo(Path.Combine(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Log"), "ftp.log"));

                if (!fi.Directory.Exists)
                    return Path.Combine(fi.Directory.Parent.FullName, fi.Name);
                else
                    return fi.FullName;
            }
            else
            {
                return path;
            }
        }

        /// <summary>
        /// Examples: All looks up "All" in the library enum; None returns Off. DefaultConfigValue
        /// with a setting that names a library level in any letter case returns that level. An
        /// empty or unknown setting falls through to Off.
        /// </summary>
        protected EnterpriseDT.Util.Debug.LogLevel GetLoggingLevel(LogLevel current)
        {
            if (current == LogLevel.DefaultConfigValue)
            {
                string value = ConfigurationManager.AppSettings[LOG_LEVEL_KEY];
                // The name check runs before Enum.Parse, so unknown text falls back to Off instead
                // of throwing. It also rejects numeric strings such as "3", which Enum.Parse alone
                // would accept.
                if (!string.IsNullOrEmpty(value) && Enum.GetNames(typeof(EnterpriseDT.Util.Debug.LogLevel)).Contains(value, StringComparer.InvariantCultureIgnoreCase))
                    return (EnterpriseDT.Util.Debug.LogLevel)Enum.Parse(typeof(EnterpriseDT.Util.Debug.LogLevel), value, true);
            }
            else if (current != LogLevel.None && Enum.GetNames(typeof(EnterpriseDT.Util.Debug.LogLevel)).Contains(current.ToString(), StringComparer.InvariantCultureIgnoreCase))
            {
                return (EnterpriseDT.Util.Debug.LogLevel)Enum.Parse(typeof(EnterpriseDT.Util.Debug.LogLevel), current.ToString(), true);
            }

            // Reached for None, for unmatched names and for a missing or invalid config value.
            return EnterpriseDT.Util.Debug.LogLevel.Off;
        }

        #endregion
        #endregion


        #region IDisposable Members
        #region IDisposable Members

        /// <summary>
        /// After Dispose(true) there is nothing left for the finalizer to do, so finalization is
        /// suppressed.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Only sets the flag, so calling it more than once has no further effect.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (!this.disposed)
            {
                if (disposing)
                {
                    // If disposing is true, Dispose 
                    // was called explictly.
                }
            }
            disposed = true;
        }

        #endregion
        #endregion
    }
}
