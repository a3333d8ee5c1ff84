/*
 * Keeps one process-wide TCP connection to the FSMS server and uses it for request and reply
 * exchanges. Callers get the single instance through Instance and call Send, which holds the same
 * lock as the Instance getter. Sends therefore run one at a time, and a caller reaching for
 * Instance waits while a send is running. Send reuses the cached TcpClient while it is connected
 * and younger than the configured lifetime; otherwise it tears the client down and opens a new
 * one. Any failure during the exchange tears the connection down again before the exception is
 * rethrown, so the next call starts fresh.
 */
using System.Net;

namespace cyZ
{
    using System;
    using System.Net.Sockets;
    using System.Text;

    internal sealed class FsmsConnection
    {
        /// <summary>
        /// Singleton instance variable
        /// </summary>
        private static FsmsConnection instance = null;
        /// <summary>
        /// Guards both the lazy creation of the instance and the whole of Send, including
        /// reconnecting and the write and read exchange.
        /// </summary>
        private readonly static object SyncRoot = new object();
        private TcpClient tcpClient;
        /// <summary>
        /// Stamped only when a new connection has been opened; it is the starting point for the
        /// lifetime check in IsExpired.
        /// </summary>
        private DateTime createdTime;

        /// <summary>
        /// Used when the FsmsTcpClientTtlMinutes app setting is missing, empty or not an integer.
        /// </summary>
        private readonly static int DefaultTtlMinutes = 180;

        /// <summary>
        /// Singleton instance.
        /// </summary>
        public static FsmsConnection Instance
        {
            get
            {
                lock (FsmsConnection.SyncRoot)
                {
                    if (FsmsConnection.instance == null)
                        FsmsConnection.instance = new FsmsConnection();
                    return FsmsConnection.instance;
                }
            }
        }

        private FsmsConnection() { }

        public string Send(IPEndPoint endPoint, string fsmsRequest)
        {
            lock (SyncRoot)
            {
                ASCIIEncoding ae = new ASCIIEncoding();
                byte[] readBuffer = new byte[8192];

                // Cached TcpClient must exist, be connected... and be within its TTL
                if (this.tcpClient == null || !this.tcpClient.Connected || IsExpired(CreatedTime))
                {
                    // Cleanup errors are swallowed here so that the finally block below always
                    // gets to open the replacement connection.
                    try
                    {

                        if (this.tcpClient != null && this.tcpClient.Client != null)
                        {
                            // TcpClient.Close() is facade for Client.Shutdown/Close but swallows SocketException
                            // So call into the Client properties directly instead.
                            // REF: http://stackoverflow.com/questions/9623889/is-tcpclient-close-the-same-as-calling-both-socket-shutdown-and-socket-close
                            try { this.tcpClient.Client.Shutdown(SocketShutdown.Both); } catch { }
                            try { this.tcpClient.Client.Close(); } catch { }
                            try { this.tcpClient.Client.Dispose(); } catch { }

                            this.tcpClient.Client = null;
                        }

                        if (this.tcpClient != null)
                        {
                            try { this.tcpClient.Close(); } catch { }
                            try { ((IDisposable)this.tcpClient).Dispose(); } catch { }

                            this.tcpClient = null;
                        }
                    }
                    catch { }
                    finally
                    {
                        // Runs whether or not the cleanup above threw. If Connect throws, the
                        // exception leaves Send with an unconnected client cached, and the next
                        // call's Connected check rebuilds it. CreatedTime is only stamped after a
                        // successful connect.
                        this.tcpClient = new TcpClient();
                        this.tcpClient.Connect(endPoint.Address, endPoint.Port);
                        this.CreatedTime = DateTime.Now;
                    }
                }

                // A write or read failure lands in the catch below, which discards the connection
                // rather than leaving a possibly broken one cached for the next caller.
                try
                {
                    using (NetworkStream clientStream = this.tcpClient.GetStream())
                    {
                        // Encode & Write FSMS request to server...
                        byte[] requestHeaderBuffer = ae.GetBytes(fsmsRequest);
                        clientStream.Write(requestHeaderBuffer, 0, requestHeaderBuffer.Length);

                        // Read output from the Server...
                        clientStream.Read(readBuffer, 0, readBuffer.Length);

                        return ae.GetString(readBuffer);
                    }
                }
                catch
                {
                    // Hard dispose per https://stackoverflow.com/questions/9623889/is-tcpclient-close-the-same-as-calling-both-socket-shutdown-and-socket-close
                    try
                    {

                        if (this.tcpClient != null && this.tcpClient.Client != null)
                        {
                            // TcpClient.Close() is facade for Client.Shutdown/Close but swallows SocketException
                            // So call into the Client properties directly instead.
                            // REF: http://stackoverflow.com/questions/9623889/is-tcpclient-close-the-same-as-calling-both-socket-shutdown-and-socket-close
                            try { this.tcpClient.Client.Shutdown(SocketShutdown.Both); } catch { }
                            try { this.tcpClient.Client.Close(); } catch { }
                            try { this.tcpClient.Client.Dispose(); } catch { }

                            this.tcpClient.Client = null;
                        }

                        if (this.tcpClient != null)
                        {
                            try { this.tcpClient.Close(); } catch { }
                            try { ((IDisposable)this.tcpClient).Dispose(); } catch { }

                            this.tcpClient = null;
                        }
                    }
                    catch { }

                    // Rethrows the original exception with its stack trace after teardown;
                    // teardown errors are swallowed so they cannot replace it.
                    throw;
                }
            }
        }

        /// <summary>
        /// Example: with the default 180 minutes, a connection stamped at 10:00 counts as expired
        /// from just after 13:00. The TTL is read fresh from configuration on each check.
        /// </summary>
        private static bool IsExpired(DateTime createdTime)
        {
            return DateTime.Now > createdTime.AddMinutes(TtlMinutes);
        }

        /// <summary>
        /// Reads the setting on every access, so a changed value applies at the next Send. A value
        /// of "30" gives 30, while null, "" or "abc" give 180.
        /// </summary>
        private static int TtlMinutes
        {
            get
            {
                string ttlSetting = System.Configuration.ConfigurationManager.AppSettings["FsmsTcpClientTtlMinutes"];
                int value;

                return string.IsNullOrEmpty(ttlSetting)
                    ? DefaultTtlMinutes
                    : int.TryParse(ttlSetting, out value) ? value : DefaultTtlMinutes;
            }
        }

        public DateTime CreatedTime
        {
            get { return this.createdTime; }
            set { this.createdTime = value; }
        }
    }
}
