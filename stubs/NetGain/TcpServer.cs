// Stand-in for the StackExchange.NetGain library, which no registry serves: a small TCP server
// with only the members that the project's NetGainServer calls. Each connection runs on its
// own thread; the protocol (see WebSockets.cs) opens it and reads its messages.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace StackExchange.NetGain
{
    internal delegate void MessageReceivedEventHandler(Message message);

    internal sealed class NetContext
    {
        internal NetContext(TcpServer server)
        {
            Server = server;
        }

        public TcpServer Server { get; private set; }
    }

    internal sealed class Message
    {
        internal Message(NetContext context, Connection connection, object value)
        {
            Context = context;
            Connection = connection;
            Value = value;
        }

        public NetContext Context { get; private set; }
        public Connection Connection { get; private set; }
        public object Value { get; private set; }
    }

    internal abstract class Connection
    {
        protected Connection(EndPoint endpoint)
        {
            EndPoint = endpoint;
        }

        public EndPoint EndPoint { get; private set; }
        internal Stream Stream { get; set; }

        public abstract void Send(NetContext context, object message);
    }

    internal interface IProtocolProcessor
    {
        /// <summary>
        /// Reads and answers the opening of a new connection; false closes it.
        /// </summary>
        bool Open(NetContext context, Connection connection);

        /// <summary>
        /// The next message, or null once the other side has closed.
        /// </summary>
        object Receive(NetContext context, Connection connection);
    }

    internal sealed class TcpServer : IDisposable
    {
        private readonly List<TcpListener> listeners = new List<TcpListener>();
        private NetContext context;

        public TcpServer()
        {
            IsStopped = true;
        }

        public IProtocolFactory ProtocolFactory { get; set; }
        public int ConnectionTimeoutSeconds { get; set; }
        /// <summary>
        /// Seconds a new connection has to complete its opening.
        /// </summary>
        public int ConnectTimeout { get; set; }
        public int MaxIncomingQuota { get; set; }
        public int MaxOutgoingQuota { get; set; }
        public TextWriter Log { get; set; }
        public TextWriter ErrorLog { get; set; }
        public bool IsStopped { get; private set; }

        public event MessageReceivedEventHandler Received;

        public void Start(string configuration, IPEndPoint[] endpoints)
        {
            context = new NetContext(this);
            foreach (IPEndPoint endpoint in endpoints)
            {
                TcpListener listener = new TcpListener(endpoint);
                listener.Start();
                listeners.Add(listener);
                new Thread(() => Accept(listener)) { IsBackground = true }.Start();
            }
            IsStopped = false;
            Write(Log, string.Format("{0}: listening on {1}", configuration, string.Join(", ", endpoints.Select(e => e.ToString()))));
        }

        public void Stop()
        {
            IsStopped = true;
            foreach (TcpListener listener in listeners)
            {
                listener.Stop();
            }
            listeners.Clear();
            Write(Log, "stopped");
        }

        public void Dispose()
        {
            if (!IsStopped)
            {
                Stop();
            }
        }

        private void Accept(TcpListener listener)
        {
            try
            {
                while (true)
                {
                    TcpClient client = listener.AcceptTcpClient();
                    new Thread(() => Serve(client)) { IsBackground = true }.Start();
                }
            }
            catch (Exception exception)
            {
                if (!IsStopped)
                {
                    Write(ErrorLog, exception.Message);
                }
            }
        }

        private void Serve(TcpClient client)
        {
            using (client)
            {
                try
                {
                    IProtocolProcessor processor = ProtocolFactory.GetProcessor();
                    Connection connection = ProtocolFactory.CreateConnection(client.Client.RemoteEndPoint);
                    connection.Stream = client.GetStream();

                    client.ReceiveTimeout = ConnectTimeout * 1000;
                    if (!processor.Open(context, connection))
                    {
                        return;
                    }
                    client.ReceiveTimeout = 0;

                    object value;
                    while ((value = processor.Receive(context, connection)) != null)
                    {
                        Received?.Invoke(new Message(context, connection, value));
                    }
                }
                catch (Exception exception)
                {
                    Write(ErrorLog, exception.Message);
                }
            }
        }

        private static void Write(TextWriter writer, string line)
        {
            try
            {
                writer?.WriteLine(line);
            }
            catch (Exception)
            {
                // a log that is gone (its window closed) takes no more lines
            }
        }
    }
}
