// Stand-in for part of the edtFTPnet library (EnterpriseDT.Net.Ftp), which no package registry
// serves: the plain FTP client with only the members that 003's FtpHelper uses. The work is
// handed on to FluentFTP.
using System;
using System.IO;
using System.Net;
using EnterpriseDT.Util.Debug;
using FluentFTP;

namespace EnterpriseDT.Net.Ftp
{
    public enum FTPConnectMode
    {
        ACTIVE,
        PASV,
    }

    public enum FTPTransferType
    {
        ASCII,
        BINARY,
    }

    /// <summary>
    /// Holds the log settings shared by every connection in the process.
    /// </summary>
    public class FTPConnection
    {
        private static LogLevel logLevel = LogLevel.Off;

        public static LogLevel LogLevel
        {
            get { return logLevel; }
            set { logLevel = value; }
        }

        public static string LogFile { get; set; }
    }

    /// <summary>
    /// An FTP client: connect, log in, change directory, then put, get, delete or rename files.
    /// </summary>
    public class FTPClient
    {
        private FtpClient client;
        private string directory;

        public FTPClient()
        {
            ControlPort = 21;
            CloseStreamsAfterTransfer = true;
            TransferType = FTPTransferType.ASCII;
            ConnectMode = FTPConnectMode.PASV;
        }

        public string RemoteHost { get; set; }

        public int ControlPort { get; set; }

        public bool CloseStreamsAfterTransfer { get; set; }

        public FTPConnectMode ConnectMode { get; set; }

        public FTPTransferType TransferType { get; set; }

        public bool Connected
        {
            get { return client != null && client.IsConnected; }
        }

        /// <summary>
        /// Opens the control connection; the log-in follows with Login.
        /// </summary>
        public void Connect()
        {
            client = new FtpClient(RemoteHost, ControlPort);
            FtpLog.Write(LogLevel.Information, "Connecting to {0}:{1}", RemoteHost, ControlPort);
        }

        public void Login(string user, string password)
        {
            RequireConnection();
            client.Credentials = new NetworkCredential(user, password);
            client.Connect();
        }

        public void ChDir(string dir)
        {
            RequireConnection();
            client.SetWorkingDirectory(dir);
            directory = dir;
        }

        public void Put(Stream srcStream, string remoteFile)
        {
            Prepare();
            try
            {
                client.UploadStream(srcStream, remoteFile, FtpRemoteExists.Overwrite);
                FtpLog.Write(LogLevel.Information, "Put {0}", remoteFile);
            }
            finally
            {
                if (CloseStreamsAfterTransfer)
                    srcStream.Close();
            }
        }

        public void Get(Stream destStream, string remoteFile)
        {
            Prepare();
            try
            {
                if (!client.DownloadStream(destStream, remoteFile))
                    throw new IOException("Could not download " + remoteFile);
                FtpLog.Write(LogLevel.Information, "Got {0}", remoteFile);
            }
            finally
            {
                if (CloseStreamsAfterTransfer)
                    destStream.Close();
            }
        }

        public void Delete(string remoteFile)
        {
            Prepare();
            client.DeleteFile(remoteFile);
            FtpLog.Write(LogLevel.Information, "Deleted {0}", remoteFile);
        }

        public void Rename(string from, string to)
        {
            Prepare();
            client.Rename(from, to);
            FtpLog.Write(LogLevel.Information, "Renamed {0} to {1}", from, to);
        }

        public void Quit()
        {
            if (client != null)
            {
                client.Disconnect();
                client.Dispose();
                client = null;
            }
        }

        private void Prepare()
        {
            RequireConnection();
            client.Config.DataConnectionType = ConnectMode == FTPConnectMode.PASV ? FtpDataConnectionType.PASV : FtpDataConnectionType.PORT;
            FtpDataType type = TransferType == FTPTransferType.BINARY ? FtpDataType.Binary : FtpDataType.ASCII;
            client.Config.UploadDataType = type;
            client.Config.DownloadDataType = type;
        }

        private void RequireConnection()
        {
            if (client == null)
                throw new InvalidOperationException("Not connected to " + RemoteHost);
        }
    }
}
