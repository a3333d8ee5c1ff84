// Stand-in for part of the edtFTPnet library (EnterpriseDT.Net.Ftp and EnterpriseDT.Net.Ssh), which
// no package registry serves: the SFTP connection with only the members that 003's SecureFtpHelper
// uses. The work is handed on to SSH.NET.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using EnterpriseDT.Net.Ssh;
using EnterpriseDT.Util.Debug;
using Renci.SshNet;

namespace EnterpriseDT.Net.Ssh
{
    public enum AuthenticationType
    {
        Password,
        PublicKey,
    }

    /// <summary>
    /// The server host keys that are trusted: from an OpenSSH known_hosts file, or one public key
    /// file (OpenSSH .pub form) per server address.
    /// </summary>
    public class KnownHosts
    {
        private readonly List<KeyValuePair<string, string>> hostKeys = new List<KeyValuePair<string, string>>();
        private string knownHostsFile;

        public string KnownHostsFile
        {
            get { return knownHostsFile; }
            set
            {
                knownHostsFile = value;
                foreach (string line in File.ReadAllLines(value))
                {
                    string[] parts = line.Trim().Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                    if (parts.Length < 3 || parts[0].StartsWith("#"))
                        continue;
                    foreach (string host in parts[0].Split(','))
                        hostKeys.Add(new KeyValuePair<string, string>(host, parts[2]));
                }
            }
        }

        public void AddKnownHost(string serverAddress, string publicKeyFile)
        {
            string[] parts = File.ReadAllText(publicKeyFile).Trim().Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length < 2)
                throw new FormatException("No public key in " + publicKeyFile);
            hostKeys.Add(new KeyValuePair<string, string>(serverAddress, parts[1]));
        }

        /// <summary>
        /// True when the key (its SSH wire form) is trusted for the host.
        /// </summary>
        internal bool IsTrusted(string host, int port, byte[] hostKey)
        {
            string key = Convert.ToBase64String(hostKey);
            string bracketed = "[" + host + "]:" + port;
            return hostKeys.Any(hk => (string.Equals(hk.Key, host, StringComparison.OrdinalIgnoreCase) || hk.Key == bracketed) && hk.Value == key);
        }
    }
}

namespace EnterpriseDT.Net.Ftp
{
    public enum FileTransferProtocol
    {
        FTP,
        SFTP,
    }

    public enum SecureFTPServerValidationType
    {
        None,
        Automatic,
    }

    /// <summary>
    /// An SFTP connection: set the server, credentials and directory, connect, then upload, download
    /// or rename files.
    /// </summary>
    public class SecureFTPConnection : IDisposable
    {
        private SftpClient client;

        public SecureFTPConnection()
        {
            ServerPort = 22;
            CloseStreamsAfterTransfer = true;
            KnownHosts = new KnownHosts();
            AuthenticationMethod = AuthenticationType.Password;
        }

        /// <summary>
        /// Held for the caller; nothing is checked against them.
        /// </summary>
        public string LicenseOwner { get; set; }

        public string LicenseKey { get; set; }

        public FileTransferProtocol Protocol { get; set; }

        public bool CloseStreamsAfterTransfer { get; set; }

        public string ServerAddress { get; set; }

        public int ServerPort { get; set; }

        public KnownHosts KnownHosts { get; private set; }

        public SecureFTPServerValidationType ServerValidation { get; set; }

        public AuthenticationType AuthenticationMethod { get; set; }

        public string ClientPrivateKeyFile { get; set; }

        public string ClientPrivateKeyPassphrase { get; set; }

        public string UserName { get; set; }

        public string Password { get; set; }

        public string ServerDirectory { get; set; }

        /// <summary>
        /// SFTP has no active or passive data connection; the value is held only.
        /// </summary>
        public FTPConnectMode ConnectMode { get; set; }

        /// <summary>
        /// SFTP moves files as they are; the value is held only.
        /// </summary>
        public FTPTransferType TransferType { get; set; }

        public bool IsConnected
        {
            get { return client != null && client.IsConnected; }
        }

        public void Connect()
        {
            if (Protocol != FileTransferProtocol.SFTP)
                throw new NotSupportedException("Only SFTP is supported by this connection");
            AuthenticationMethod auth = AuthenticationMethod == AuthenticationType.PublicKey
                ? (AuthenticationMethod)new PrivateKeyAuthenticationMethod(UserName, new PrivateKeyFile(ClientPrivateKeyFile, ClientPrivateKeyPassphrase))
                : new PasswordAuthenticationMethod(UserName, Password);
            client = new SftpClient(new ConnectionInfo(ServerAddress, ServerPort, UserName, auth));
            client.HostKeyReceived += (sender, e) =>
            {
                e.CanTrust = ServerValidation == SecureFTPServerValidationType.None
                    || KnownHosts.IsTrusted(ServerAddress, ServerPort, e.HostKey);
            };
            client.Connect();
            FtpLog.Write(LogLevel.Information, "Connected to {0}:{1}", ServerAddress, ServerPort);
            if (!string.IsNullOrEmpty(ServerDirectory))
                client.ChangeDirectory(ServerDirectory);
        }

        public void UploadStream(Stream srcStream, string remoteFile)
        {
            try
            {
                client.UploadFile(srcStream, remoteFile, true);
                FtpLog.Write(LogLevel.Information, "Uploaded {0}", remoteFile);
            }
            finally
            {
                if (CloseStreamsAfterTransfer)
                    srcStream.Close();
            }
        }

        public void DownloadStream(Stream destStream, string remoteFile)
        {
            try
            {
                client.DownloadFile(remoteFile, destStream);
                FtpLog.Write(LogLevel.Information, "Downloaded {0}", remoteFile);
            }
            finally
            {
                if (CloseStreamsAfterTransfer)
                    destStream.Close();
            }
        }

        public void RenameFile(string from, string to)
        {
            client.RenameFile(from, to);
            FtpLog.Write(LogLevel.Information, "Renamed {0} to {1}", from, to);
        }

        public void Close()
        {
            Close(false);
        }

        /// <summary>
        /// Closes the connection; SSH.NET closes at once whether or not abruptly is asked for.
        /// </summary>
        public void Close(bool abruptClose)
        {
            if (client != null)
            {
                client.Disconnect();
                client.Dispose();
                client = null;
            }
        }

        public void Dispose()
        {
            Close(true);
        }
    }
}
