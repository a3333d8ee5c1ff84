/*
 * Runs a WebSocket server that listens only on the loopback address. Each received text message is
 * raised as a Receive event and handed to CommandMessageProcessor.ProcessMessage. The returned
 * string is sent back on the same connection and raised as a Send event. The constructor wires the
 * receive handler and logging, Start binds the listener, and Stop shuts it down and by default
 * disposes it. The port comes from the stored ClientManagerPort setting, with a built-in fallback.
 */
using StackExchange.NetGain;
using StackExchange.NetGain.WebSockets;
using System;
using System.IO;
using System.Net;

namespace TELMELIN
{
    internal class NetGainServer
    {
        /// <summary>
        /// Used only when the stored ClientManagerPort value is missing or cannot be parsed as an
        /// integer.
        /// </summary>
        private static readonly int DEFAULT_LISTEN_PORT = 60901;

        private readonly StackExchange.NetGain.TcpServer tcpServer;

        internal delegate void MessageEventHandler(object sender, NetGainMessageEventArgs args);

        internal event MessageEventHandler Message;

        protected virtual void OnNewMessage(NetGainMessageEventArgs e)
        {
            this.Message?.Invoke(this, e);
        }

        public NetGainServer(TextWriter logger)
        {
            this.tcpServer = new StackExchange.NetGain.TcpServer()
            {
                ProtocolFactory = WebSocketsSelectorProcessor.Default,
                ConnectionTimeoutSeconds = 2
            };

            // Every incoming message runs ProcessMessage, and the same TextWriter receives both
            // the normal and the error logs.
            tcpServer.Received += this.ProcessMessage;
            tcpServer.ErrorLog = logger;
            tcpServer.Log = logger;
            tcpServer.ConnectTimeout = 2;
            tcpServer.MaxIncomingQuota = 0;
            tcpServer.MaxOutgoingQuota = 0;
        }

        public void Start()
        {
            this.tcpServer.Start("solmeren",
                new IPEndPoint[]{
                    new IPEndPoint(IPAddress.Loopback, ListenPort)
                });
        }

        public void Stop(bool dispose = true)
        {
            try
            {
                // Errors from stopping are swallowed, and the finally block still disposes the
                // server whenever dispose is true, even if Stop threw.
                if (this.tcpServer != null && !this.tcpServer.IsStopped)
                {
                    // stop listening
                    this.tcpServer.Stop();
                }
            }
            catch
            {
                // do nothing
            }
            finally
            {
                if (this.tcpServer != null && dispose)
                {
                    this.tcpServer.Dispose();
                }
            }
        }

        private void ProcessMessage(Message msg)
        {
            // The payload is taken as a string, and the reply is sent with the incoming message's
            // context before the Send event is raised.
            var incomingMsg = (string)msg.Value;

            this.OnNewMessage(new NetGainMessageEventArgs(NetGainMessageDirection.Receive, incomingMsg, DateTime.Now));

            var result = CommandMessageProcessor.ProcessMessage(incomingMsg);
            msg.Connection.Send(msg.Context, result);

            this.OnNewMessage(new NetGainMessageEventArgs(NetGainMessageDirection.Send, result, DateTime.Now));
        }

        private int ListenPort
        {
            get
            {
                // Subject and name are both ClientManagerPort. SettingsManager seeds this record
                // with its own default, so 60901 applies only when the stored value is missing or
                // is not an integer.
                if (int.TryParse(SettingsManager.Instance.GetPropertyValue("ClientManagerPort", "ClientManagerPort"), out int value))
                {
                    return value;
                }
                return DEFAULT_LISTEN_PORT;
            }
        }
    }
}
