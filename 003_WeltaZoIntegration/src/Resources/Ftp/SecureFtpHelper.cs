/*
 * SecureFtpHelper uploads, downloads and renames single files over SFTP, using one
 * SecureFTPConnection that each instance creates and reuses. The public overloads fill in defaults
 * (passive mode, binary type), split a Uri into host, port and path, or open a local FileStream.
 * Each chain ends in one of three protected workers. Every worker sets up the shared connection
 * from scratch, connects, does one operation and closes the connection in finally. So calls on one
 * instance must not overlap. The constructor you pick chooses how the server is checked or how the
 * client signs in. Logging is set once in Init.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using EnterpriseDT.Net.Ftp;
using EnterpriseDT.Net.Ssh;
using EnterpriseDT.Util.Debug;

namespace WeltaZo.Integration.Resources.Ftp
{
    /// <summary>
    /// Dispose releases the connection. Without it, the finalizer runs Dispose(false), which leaves
    /// the connection untouched.
    /// </summary>
    public class SecureFtpHelper : IDisposable
    {
        /// <summary>
        /// This port is used whenever the caller's port is zero or negative. That includes the -1
        /// that Uri.Port gives for a scheme with no known default port.
        /// </summary>
        public const int DEFAULT_PORT = 22;
        private const string LOG_LEVEL_KEY = "ftp.log.level";
        private bool disposed = false;
        /// <summary>
        /// Each constructor sets at most one of the known-hosts file, the dictionary of host keys,
        /// and the private key with its passphrase. The workers test them in that order, so only
        /// one server-check or sign-in branch runs.
        /// </summary>
        private readonly FileInfo knowHostFileField;
        /// <summary>
        /// The dictionary maps a server address to the file that holds its public key. Every entry
        /// is added to KnownHosts before each connect.
        /// </summary>
        private readonly Dictionary<string, FileInfo> serverAddressPublicKeyFileField;
        private readonly FileInfo privateKeyFileField;
        /// <summary>
        /// The public-key branch in the workers is chosen only when this passphrase is non-null. A
        /// private key given with a null passphrase therefore falls through to the final branch,
        /// which sets no key and no server validation.
        /// </summary>
        private readonly string privateKeyPassPhraseField;
        private string logFileField = null;
        /// <summary>
        /// One connection object is built in Init and kept for the life of the helper. Each
        /// operation overwrites its address, credentials and mode before connecting.
        /// </summary>
        private SecureFTPConnection ftpConnection;

        /// <summary>
        /// These values map to the library's PASV and ACTIVE modes in the workers. Every overload
        /// without this argument uses Passive.
        /// </summary>
        public enum ConnectMode
        {
            Passive,
            Active
        };

        public enum TransferType
        {
            Binary,
            Ascii
        };

        /// <summary>
        /// DefaultConfigValue reads the level from the app settings. None and any name that has no
        /// match in the library's LogLevel give Off.
        /// </summary>
        public enum LogLevel
        {
            DefaultConfigValue,
            All,
            Warning,
            Error,
            None,
        };
        /// <summary>
        /// This constructor has no server validation and no key login. The log path comes from
        /// MakeLogFilePath and the level from configuration.
        /// </summary>
        public SecureFtpHelper() : this(null, LogLevel.DefaultConfigValue) { }

        public SecureFtpHelper(string logFilePath, LogLevel logging)
        {
            Init(logFilePath, logging);
        }

        public SecureFtpHelper(FileInfo knowHostFile, string logFilePath, LogLevel logging)
        {
            this.knowHostFileField = knowHostFile;
            Init(logFilePath, logging);
        }

        /// <summary>
        /// A null key file is rejected here rather than later in the worker, where FullName would
        /// be read from it.
        /// </summary>
        public SecureFtpHelper(FileInfo privateKeyFile, string passphrase, string logFilePath, LogLevel logging)
        {
            if(privateKeyFile == null)
            {
                throw new ArgumentNullException("privateKeyFile");
            }
            this.privateKeyFileField = privateKeyFile;
            this.privateKeyPassPhraseField = passphrase;
            Init(logFilePath, logging);
        }

        public SecureFtpHelper(Dictionary<string, FileInfo> ServerAddressPublicKeys, string logFilePath, LogLevel logging)
        {
            this.serverAddressPublicKeyFileField = ServerAddressPublicKeys;
            Init(logFilePath, logging);
        }

        /// <summary>
        /// Init is virtual and is called from every constructor, so a subclass override runs before
        /// that subclass's own constructor body.
        /// </summary>
        protected virtual void Init(string logfilePath, LogLevel logging)
        {
            ftpConnection = new SecureFTPConnection();
            ftpConnection.LicenseOwner = "YOUR_LICENSE_OWNER";
            ftpConnection.LicenseKey = "YOUR_LICENSE_KEY";
            ftpConnection.Protocol = FileTransferProtocol.SFTP;
            LogFile = MakeLogFilePath(logfilePath);
            // LogLevel and LogFile are set through the FTPConnection type name, so they are
            // static. They are shared by the whole process, and the last helper created sets them
            // for every helper.
            FTPConnection.LogLevel = GetLoggingLevel(logging);
            // The log file is given to the library only when logging is on. With level Off, the
            // computed path is kept in LogFile but not used.
            if(FTPConnection.LogLevel != EnterpriseDT.Util.Debug.LogLevel.Off)
            {
                FTPConnection.LogFile = LogFile;
            }
        }

        public virtual void TransferFile(string sourceFilePath, Uri hostUri, string user, string password)
        {
            TransferFile(sourceFilePath, hostUri, user, password, ConnectMode.Passive, TransferType.Binary);
        }

        public virtual void TransferFile(string sourceFilePath, Uri hostUri, 
            string user, string password, ConnectMode mode, TransferType transferType)
        {
            if (hostUri == null)
            {
                throw new ArgumentNullException("Host URI");
            }
            TransferFile(sourceFilePath, hostUri.DnsSafeHost, hostUri.Port, hostUri.LocalPath,
                          user, password, mode, transferType);
        }

        public virtual void TransferFile(string sourceFilePath, string host, int port, string directory,
                                         string user, string password)
        {
            TransferFile(sourceFilePath, host, port, directory, user, password, ConnectMode.Passive, TransferType.Binary);
        }

        public virtual void TransferFile(string sourceFilePath, string host, int port, string directory, 
                                         string user, string password, ConnectMode mode, TransferType transferType)
        {
            // The remote name is the local file name without its folder. FullName resolves a
            // relative path against the current directory, so ./out/a.csv is uploaded as a.csv.
            FileInfo remoteFilename = new FileInfo(sourceFilePath);
            TransferFile(remoteFilename.FullName, remoteFilename.Name, 
                host, port, directory, user, password, mode, transferType);
        }

        public virtual void TransferFile(string sourceFilePath, string remoteFileName, 
            Uri hostUri, string user, string password)
        {
            TransferFile(sourceFilePath, remoteFileName, hostUri, user, password, ConnectMode.Passive, TransferType.Binary);
        }

        public virtual void TransferFile(string sourceFilePath, string remoteFileName, 
            Uri hostUri, string user, string password, ConnectMode mode, TransferType transferType)
        {
            if(hostUri == null)
            {
                throw new ArgumentNullException("Host URI");
            }
            TransferFile(sourceFilePath, remoteFileName,
                         hostUri.DnsSafeHost, hostUri.Port, hostUri.LocalPath,
                          user, password, mode, transferType);
        }

        public virtual void TransferFile(string sourceFilePath, string remoteFileName, string host, int port, string directory,
                                         string user, string password)
        {
            TransferFile(sourceFilePath, remoteFileName, host, port, directory, user, password,
                         ConnectMode.Passive, TransferType.Binary);
        }

        public virtual void TransferFile(string sourceFilePath, string remoteFileName, string host, int port, string directory,
                                         string user, string password, ConnectMode mode, TransferType transferType)
        {
            // A missing file fails here, before any connection is opened.
            if (!File.Exists(sourceFilePath))
            {
                throw new FileNotFoundException(sourceFilePath);
            }

            // The helper opens this stream, so it also closes it. The worker turns off
            // CloseStreamsAfterTransfer so the library never closes a stream it does not own.
            using(FileStream stream = new FileStream(sourceFilePath, FileMode.Open))
            {
                TransferFile(stream, remoteFileName, host, port, directory, user, password, mode, transferType);
            }
        }

        public virtual void TransferFile(Stream stream, string remoteFileName, string host, int port, string directory,
                                         string user, string password)
        {
            TransferFile(stream, remoteFileName, host, port, directory, user, password,
                         ConnectMode.Passive, TransferType.Binary);
        }

        /// <summary>
        /// This is the upload worker. It is protected, so outside callers reach it only through the
        /// public overloads that supply defaults. The server-check branches and the connection
        /// setup are the same in GetFile and RenameFile, so a change here must be made in all
        /// three.
        /// </summary>
        protected virtual void TransferFile(Stream stream, string remoteFileName, string host, int port, string directory,
                                         string user, string password, ConnectMode mode, TransferType transferType)
        {
            try
            {
                ftpConnection.CloseStreamsAfterTransfer = false;
                ftpConnection.ServerAddress = host;
                // A port of zero or less means "use the default". Any positive value is used as
                // given.
                ftpConnection.ServerPort = port <= 0 ? DEFAULT_PORT : port;
                if (knowHostFileField != null)
                {
                    // With a known-hosts file, the server is checked automatically against the
                    // keys stored in that file.
                    ftpConnection.KnownHosts.KnownHostsFile = knowHostFileField.FullName;
                    ftpConnection.ServerValidation = SecureFTPServerValidationType.Automatic;
                }
                else if(serverAddressPublicKeyFileField != null)
                {
                    foreach(var file in serverAddressPublicKeyFileField)
                    {
                        ftpConnection.KnownHosts.AddKnownHost(file.Key, file.Value.FullName);
                    }
                    ftpConnection.ServerValidation = SecureFTPServerValidationType.Automatic;
                }
                else if(privateKeyPassPhraseField != null)
                {
                    // The client signs in with the private key and passphrase, but the server's
                    // own key is not checked (ServerValidation is None).
                    ftpConnection.AuthenticationMethod = AuthenticationType.PublicKey;
                    ftpConnection.ClientPrivateKeyFile = privateKeyFileField.FullName;
                    ftpConnection.ClientPrivateKeyPassphrase = privateKeyPassPhraseField;
                    ftpConnection.ServerValidation = SecureFTPServerValidationType.None;
                }
                else
                {
                    ftpConnection.ServerValidation = SecureFTPServerValidationType.None;
                }
                ftpConnection.UserName = user;
                ftpConnection.Password = password;
                ftpConnection.ServerDirectory = directory;
                // Connect mode, user, password and directory must all be set before Connect,
                // because the connection reads them when it opens.
                ftpConnection.ConnectMode = mode == ConnectMode.Passive
                                               ? FTPConnectMode.PASV
                                               : FTPConnectMode.ACTIVE;
                ftpConnection.Connect();
                // The transfer type is set only after Connect has succeeded, and before the
                // upload.
                ftpConnection.TransferType = transferType == TransferType.Binary
                                                 ? FTPTransferType.BINARY
                                                 : FTPTransferType.ASCII;
                // The stream is read from its current position. A caller-supplied stream is not
                // rewound here.
                ftpConnection.UploadStream(stream, remoteFileName);
            }
            finally
            {
                // Close runs only if Connect succeeded. After a failed connect the exception
                // passes on unchanged, and the connection object stays ready for the next call.
                if(ftpConnection != null && ftpConnection.IsConnected)
                {
                    ftpConnection.Close();
                }   
            }
        }

        public virtual void GetFile(string localFilePath, string remoteFileName, Uri hostUri,
                                     string user, string password)
        {
            GetFile(localFilePath, remoteFileName, hostUri, user, password, ConnectMode.Passive, TransferType.Binary);
        }

        /// <summary>
        /// This is the download form taking a Uri. A null Uri is rejected by name here, before
        /// anything is opened.
        /// </summary>
        public virtual void GetFile(string localFilePath, string remoteFileName, Uri hostUri,
                                     string user, string password, ConnectMode mode, TransferType transferType)
        {
            if (hostUri == null)
            {
                throw new ArgumentNullException("Host URI");
            }
            GetFile(localFilePath, remoteFileName, hostUri.DnsSafeHost, hostUri.Port,
                hostUri.LocalPath, user, password, mode, transferType);
        }

        public virtual void GetFile(string localFilePath, string remoteFileName, string host, int port, string directory,
                                         string user, string password)
        {
            GetFile(localFilePath, remoteFileName, host, port, directory, user, password,
                         ConnectMode.Passive, TransferType.Binary);
        }

        public virtual void GetFile(string localFilePath, string remoteFileName, string host, int port, string directory,
                                         string user, string password, ConnectMode mode, TransferType transferType)
        {
            // FileMode.Create creates the local file, or truncates it if it already exists, before
            // the download starts. If the download then fails, the file is left behind, shorter or
            // empty.
            using(FileStream stream = new FileStream(localFilePath, FileMode.Create))
            {
                GetFile(stream, remoteFileName, host, port, directory, user, password, mode, transferType);
            }
        }

        public virtual void GetFile(Stream stream, string remoteFileName, string host, int port, string directory,
                                         string user, string password)
        {
            GetFile(stream, remoteFileName, host, port, directory, user, password,
                         ConnectMode.Passive, TransferType.Binary);
        }

        /// <summary>
        /// This is the download worker. It does the same setup, connect and close as the upload
        /// worker, and ends with DownloadStream into the caller's stream.
        /// </summary>
        protected virtual void GetFile(Stream stream, string remoteFileName, string host, int port, string directory,
                                        string user, string password, ConnectMode mode, TransferType transferType)
        {
            try
            {
                ftpConnection.CloseStreamsAfterTransfer = false;
                ftpConnection.ServerAddress = host;
                ftpConnection.ServerPort = port <= 0 ? DEFAULT_PORT : port;
                if (knowHostFileField != null)
                {
                    ftpConnection.KnownHosts.KnownHostsFile = knowHostFileField.FullName;
                    ftpConnection.ServerValidation = SecureFTPServerValidationType.Automatic;
                }
                else if (serverAddressPublicKeyFileField != null)
                {
                    foreach (var file in serverAddressPublicKeyFileField)
                    {
                        ftpConnection.KnownHosts.AddKnownHost(file.Key, file.Value.FullName);
                    }
                    ftpConnection.ServerValidation = SecureFTPServerValidationType.Automatic;
                }
                else if (privateKeyPassPhraseField != null)
                {
                    ftpConnection.AuthenticationMethod = AuthenticationType.PublicKey;
                    ftpConnection.ClientPrivateKeyFile = privateKeyFileField.FullName;
                    ftpConnection.ClientPrivateKeyPassphrase = privateKeyPassPhraseField;
                    ftpConnection.ServerValidation = SecureFTPServerValidationType.None;
                }
                else
                {
                    ftpConnection.ServerValidation = SecureFTPServerValidationType.None;
                }
                ftpConnection.UserName = user;
                ftpConnection.Password = password;
                ftpConnection.ServerDirectory = directory;
                ftpConnection.ConnectMode = mode == ConnectMode.Passive
                                               ? FTPConnectMode.PASV
                                               : FTPConnectMode.ACTIVE;
                ftpConnection.Connect();
                ftpConnection.TransferType = transferType == TransferType.Binary
                                                 ? FTPTransferType.BINARY
                                                 : FTPTransferType.ASCII;
                // DownloadStream writes into the caller's stream, which stays open because
                // CloseStreamsAfterTransfer is false. The caller must flush or rewind it before
                // reading.
                ftpConnection.DownloadStream(stream, remoteFileName);
            }
            finally
            {
                if (ftpConnection != null && ftpConnection.IsConnected)
                {
                    ftpConnection.Close();
                }
            }
        }

        /// <summary>
        /// Unlike the other Uri overloads, this one dereferences hostUri without a check. It sends
        /// the Uri's own port, which the worker maps to 22 when it is -1.
        /// </summary>
        public virtual void RenameFile(string remoteFileFrom, string remoteFileTo, Uri hostUri, string user, string password)
        {
            RenameFile(remoteFileFrom, remoteFileTo, hostUri.DnsSafeHost, hostUri.Port, hostUri.LocalPath, user, password);
        }

        public virtual void RenameFile(string remoteFileFrom, string remoteFileTo, string host, int port, string directory,
                                         string user, string password)
        {
            RenameFile(remoteFileFrom, remoteFileTo, host, port, directory, user, password,
                         ConnectMode.Passive, TransferType.Binary);
        }

        /// <summary>
        /// This overload takes the port as a separate argument and ignores hostUri.Port. Only the
        /// host and path come from the Uri.
        /// </summary>
        public virtual void RenameFile(string remoteFileFrom, string remoteFileTo, Uri hostUri, int port, string user, string password,
                                         ConnectMode mode, TransferType transferType)
        {
            RenameFile(remoteFileFrom, remoteFileTo, hostUri.DnsSafeHost, port, hostUri.LocalPath, user, password, mode, transferType);
        }
        
        /// <summary>
        /// The rename runs on the server inside the connected directory. The transfer type is
        /// passed in but never applied, because no data is moved.
        /// </summary>
        protected virtual void RenameFile(string remoteFileFrom, string remoteFileTo, string host, int port, string directory,
                                        string user, string password, ConnectMode mode, TransferType transferType)
        {
            try
            {
                ftpConnection.CloseStreamsAfterTransfer = false;
                ftpConnection.ServerAddress = host;
                ftpConnection.ServerPort = port <= 0 ? DEFAULT_PORT : port;
                if (knowHostFileField != null)
                {
                    ftpConnection.KnownHosts.KnownHostsFile = knowHostFileField.FullName;
                    ftpConnection.ServerValidation = SecureFTPServerValidationType.Automatic;
                }
                else if (serverAddressPublicKeyFileField != null)
                {
                    foreach (var file in serverAddressPublicKeyFileField)
                    {
                        ftpConnection.KnownHosts.AddKnownHost(file.Key, file.Value.FullName);
                    }
                    ftpConnection.ServerValidation = SecureFTPServerValidationType.Automatic;
                }
                else if (privateKeyPassPhraseField != null)
                {
                    ftpConnection.AuthenticationMethod = AuthenticationType.PublicKey;
                    ftpConnection.ClientPrivateKeyFile = privateKeyFileField.FullName;
                    ftpConnection.ClientPrivateKeyPassphrase = privateKeyPassPhraseField;
                    ftpConnection.ServerValidation = SecureFTPServerValidationType.None;
                }
                else
                {
                    ftpConnection.ServerValidation = SecureFTPServerValidationType.None;
                }
                ftpConnection.UserName = user;
                ftpConnection.Password = password;
                ftpConnection.ServerDirectory = directory;
                ftpConnection.ConnectMode = mode == ConnectMode.Passive
                                               ? FTPConnectMode.PASV
                                               : FTPConnectMode.ACTIVE;
                ftpConnection.Connect();
                // Both names are taken relative to the ServerDirectory set above.
                ftpConnection.RenameFile(remoteFileFrom, remoteFileTo);
            }
            finally
            {
                if (ftpConnection != null && ftpConnection.IsConnected)
                {
                    ftpConnection.Close();
                }
            }
        }
        
        /// <summary>
        /// This virtual holder keeps the resolved log path. Init fills it from MakeLogFilePath, and
        /// a subclass may override how it is stored.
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
        /// A non-empty path is returned unchanged. An empty or null path gives ftp.log inside the
        /// Log folder under the application base directory.
        /// </summary>
        protected string MakeLogFilePath(string path)
        {
            if (string.IsNullOrEmpty(path))
            {
                string logpath = Path.Combine(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Log"), "ftp.log");
                FileInfo info = new FileInfo(logpath);
                if (!info.Directory.Exists)
                {
                    // If the Log folder does not exist, the file moves up one level. So
                    // <base>\Log\ftp.log becomes <base>\ftp.log, and no folder is created.
                    return Path.Combine(info.Directory.Parent.FullName, info.Name);
                }
                else
                {
                    return info.FullName;
                }
            }
            return path;
        }

        /// <summary>
        /// This converts the helper's LogLevel into the library's LogLevel by matching enum names,
        /// ignoring case. Only names found in the library enum are parsed, so Enum.Parse never sees
        /// an unknown value.
        /// </summary>
        protected EnterpriseDT.Util.Debug.LogLevel GetLoggingLevel(LogLevel current)
        {
            if (current == LogLevel.DefaultConfigValue)
            {
                // The setting may be missing, empty or misspelled. All three give Off, not an
                // exception.
                string loglevel = ConfigurationManager.AppSettings[LOG_LEVEL_KEY];
                if (!string.IsNullOrEmpty(loglevel))
                {
                    // The match ignores case. For example, the setting value "warning" is accepted
                    // if the library enum has a member named Warning.
                    if(Enum.GetNames(typeof(EnterpriseDT.Util.Debug.LogLevel)).Contains(loglevel, StringComparer.InvariantCultureIgnoreCase))
                    {
                        return (EnterpriseDT.Util.Debug.LogLevel)Enum.Parse(typeof(EnterpriseDT.Util.Debug.LogLevel), loglevel, true);
                    }
                }
            }
            else if(current != LogLevel.None &&
                Enum.GetNames(typeof(EnterpriseDT.Util.Debug.LogLevel)).Contains(current.ToString(), StringComparer.InvariantCultureIgnoreCase))
            {
                // Here the helper's own enum name, such as All or Error, is parsed into the
                // library enum of the same name.
                return (EnterpriseDT.Util.Debug.LogLevel)Enum.Parse(typeof(EnterpriseDT.Util.Debug.LogLevel), current.ToString(), true);
            }
            // Off is the fallback for None, for an unmatched name, and for a configuration value
            // that is empty or missing.
            return EnterpriseDT.Util.Debug.LogLevel.Off;
        }

        /// <summary>
        /// The finalizer passes false, so it never touches the managed connection. Only an explicit
        /// Dispose closes it.
        /// </summary>
        ~SecureFtpHelper()
        {
            Dispose(false);
        }

        /// <summary>
        /// After disposing, the finalizer is suppressed, so the cleanup is not repeated later by
        /// the garbage collector.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// The disposed flag makes repeated calls harmless. It is set even on the finalizer path,
        /// where nothing is released.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if(!disposed)
            {
                if(disposing)
                {
                    // using disposes the connection after the optional Close(true), even if Close
                    // throws. It also allows a null connection.
                    using(ftpConnection)
                    {
                        if(ftpConnection != null && ftpConnection.IsConnected)
                        {
                            ftpConnection.Close(true);
                        }
                    }
                }
            }
            // The flag is set outside the if block, so it is true after any call, whichever path
            // ran.
            disposed = true;
        }

    }
}
