// Stand-in for the StackExchange.NetGain library, which no registry serves: the WebSocket
// protocol (RFC 6455) as far as the project uses it: the opening handshake, text messages
// (one frame or several), ping and close.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Security.Cryptography;
using System.Text;

namespace StackExchange.NetGain.WebSockets
{
    internal sealed class WebSocketsSelectorProcessor : IProtocolFactory, IProtocolProcessor
    {
        public static readonly WebSocketsSelectorProcessor Default = new WebSocketsSelectorProcessor();

        private const string ACCEPT_GUID = "258EAFA5-E914-47DA-95CA-C5AB0DC85B11";

        public IProtocolProcessor GetProcessor()
        {
            return this;
        }

        public Connection CreateConnection(EndPoint endpoint)
        {
            return new WebSocketConnection(endpoint);
        }

        public bool Open(NetContext context, Connection connection)
        {
            Dictionary<string, string> headers = ReadHeaders(connection.Stream);
            string key;
            if (!headers.TryGetValue("sec-websocket-key", out key))
            {
                WriteText(connection.Stream, "HTTP/1.1 400 Bad Request\r\nConnection: close\r\n\r\n");
                return false;
            }

            string accept;
            using (SHA1 sha1 = SHA1.Create())
            {
                accept = Convert.ToBase64String(sha1.ComputeHash(Encoding.ASCII.GetBytes(key + ACCEPT_GUID)));
            }
            WriteText(connection.Stream, "HTTP/1.1 101 Switching Protocols\r\nUpgrade: websocket\r\nConnection: Upgrade\r\n" +
                "Sec-WebSocket-Accept: " + accept + "\r\n\r\n");
            return true;
        }

        public object Receive(NetContext context, Connection connection)
        {
            MemoryStream text = new MemoryStream();
            while (true)
            {
                WebSocketsFrame frame = WebSocketsFrame.Read(connection.Stream);
                if (frame == null)
                {
                    return null;
                }

                switch (frame.OpCode)
                {
                    case WebSocketsFrame.OpCodes.Close:
                        new WebSocketsFrame(WebSocketsFrame.OpCodes.Close, frame.Payload).Write(context, connection, connection.Stream);
                        return null;
                    case WebSocketsFrame.OpCodes.Ping:
                        new WebSocketsFrame(WebSocketsFrame.OpCodes.Pong, frame.Payload).Write(context, connection, connection.Stream);
                        break;
                    case WebSocketsFrame.OpCodes.Text:
                    case WebSocketsFrame.OpCodes.Continuation:
                        text.Write(frame.Payload, 0, frame.Payload.Length);
                        if (frame.IsFinal)
                        {
                            return Encoding.UTF8.GetString(text.ToArray());
                        }
                        break;
                }
            }
        }

        private static Dictionary<string, string> ReadHeaders(Stream stream)
        {
            StringBuilder request = new StringBuilder();
            while (!request.ToString().EndsWith("\r\n\r\n"))
            {
                int b = stream.ReadByte();
                if (b < 0)
                {
                    break;
                }
                request.Append((char)b);
            }

            Dictionary<string, string> headers = new Dictionary<string, string>();
            foreach (string line in request.ToString().Split(new[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries))
            {
                int colon = line.IndexOf(':');
                if (colon > 0)
                {
                    headers[line.Substring(0, colon).Trim().ToLowerInvariant()] = line.Substring(colon + 1).Trim();
                }
            }
            return headers;
        }

        private static void WriteText(Stream stream, string text)
        {
            byte[] bytes = Encoding.ASCII.GetBytes(text);
            stream.Write(bytes, 0, bytes.Length);
        }
    }

    internal sealed class WebSocketConnection : Connection
    {
        public WebSocketConnection(EndPoint endpoint) : base(endpoint)
        {
        }

        public override void Send(NetContext context, object message)
        {
            new WebSocketsFrame(WebSocketsFrame.OpCodes.Text, Encoding.UTF8.GetBytes((string)message)).Write(context, this, Stream);
        }
    }

    internal sealed class WebSocketsFrame : IFrame
    {
        public enum OpCodes
        {
            Continuation = 0,
            Text = 1,
            Binary = 2,
            Close = 8,
            Ping = 9,
            Pong = 10
        }

        public WebSocketsFrame(OpCodes opCode, byte[] payload, bool isFinal = true)
        {
            OpCode = opCode;
            Payload = payload;
            IsFinal = isFinal;
        }

        public OpCodes OpCode { get; private set; }
        public byte[] Payload { get; private set; }
        public bool IsFinal { get; private set; }
        public bool Flush
        {
            get { return true; }
        }

        /// <summary>
        /// Writes the frame unmasked, as a server does.
        /// </summary>
        public void Write(NetContext context, Connection connection, Stream stream)
        {
            MemoryStream frame = new MemoryStream();
            frame.WriteByte((byte)((IsFinal ? 0x80 : 0) | (int)OpCode));
            if (Payload.Length < 126)
            {
                frame.WriteByte((byte)Payload.Length);
            }
            else if (Payload.Length <= ushort.MaxValue)
            {
                frame.WriteByte(126);
                frame.WriteByte((byte)(Payload.Length >> 8));
                frame.WriteByte((byte)Payload.Length);
            }
            else
            {
                frame.WriteByte(127);
                for (int shift = 56; shift >= 0; shift -= 8)
                {
                    frame.WriteByte((byte)((long)Payload.Length >> shift));
                }
            }
            frame.Write(Payload, 0, Payload.Length);

            lock (stream)
            {
                frame.WriteTo(stream);
                if (Flush)
                {
                    stream.Flush();
                }
            }
        }

        /// <summary>
        /// Reads one frame, unmasking what a client sent; null at the end of the stream.
        /// </summary>
        internal static WebSocketsFrame Read(Stream stream)
        {
            byte[] header = ReadExactly(stream, 2);
            if (header == null)
            {
                return null;
            }

            long length = header[1] & 0x7F;
            if (length == 126 || length == 127)
            {
                byte[] extended = ReadExactly(stream, length == 126 ? 2 : 8);
                length = 0;
                foreach (byte b in extended)
                {
                    length = (length << 8) | b;
                }
            }
            byte[] mask = (header[1] & 0x80) != 0 ? ReadExactly(stream, 4) : null;
            byte[] payload = ReadExactly(stream, (int)length);
            if (payload == null)
            {
                return null;
            }
            for (int i = 0; mask != null && i < payload.Length; i++)
            {
                payload[i] ^= mask[i % 4];
            }
            return new WebSocketsFrame((OpCodes)(header[0] & 0x0F), payload, (header[0] & 0x80) != 0);
        }

        private static byte[] ReadExactly(Stream stream, int count)
        {
            byte[] buffer = new byte[count];
            int read = 0;
            while (read < count)
            {
                int n = stream.Read(buffer, read, count - read);
                if (n <= 0)
                {
                    return null;
                }
                read += n;
            }
            return buffer;
        }
    }
}
