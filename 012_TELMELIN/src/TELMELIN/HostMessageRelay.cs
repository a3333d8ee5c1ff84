/*
 * Sends a text message to a remote host over a WebSocket and returns the reply as a string. The
 * overload without a host reads the host and port from SettingsManager and falls back to the
 * default port. It also turns any failure into a serialized BaseResponse error. The overload with
 * an explicit host connects, sends the message as one UTF-8 text frame, collects received
 * fragments until the end of the message, and then closes its output side. Buffer size and timeout
 * are read from app settings on every call.
 */
using System;
using System.IO;
using System.Net.WebSockets;
using System.Text;
using System.Threading.Tasks;
using System.Configuration;
using Newtonsoft.Json;
using TELMELIN.Responses;

namespace TELMELIN
{
    internal class HostMessageRelay
    {
        private static readonly int RELAY_MESSAGE_TIMEOUT = 90;
        private static readonly int MIN_RELAY_MESSAGE_RECEIVE_BUFFER_SIZE = 4096;
        /// <summary>
        /// 4096 * 25 gives a default receive buffer of 102400 bytes.
        /// </summary>
        private static readonly int DEFAULT_RELAY_MESSAGE_RECEIVE_BUFFER_SIZE = MIN_RELAY_MESSAGE_RECEIVE_BUFFER_SIZE * 25;
        public static readonly int DEFAULT_REMOTE_PORT = 31489;

        private HostMessageRelay()
        {

        }

        public async static Task<string> RelayMessageAsync(string message)
        {
            try
            {
                // A missing host becomes an empty string, so the URI or the connection fails and
                // the catch below handles it.
                string host = SettingsManager.Instance.GetPropertyValue("DsHostConnector", "RelayRemoteHost") ?? "";
                // TryParse fails on a null or non-numeric setting, so the port falls back to
                // 31489.
                if (!Int32.TryParse(SettingsManager.Instance.GetPropertyValue("DsHostConnector", "RelayRemotePort"), out int port))
                {
                    port = DEFAULT_REMOTE_PORT;
                }

                return await RelayMessageAsync(message, host, port);
            }
            catch (Exception)
            {
                // Any exception, including the timeout from the other overload, is returned as
                // this JSON error instead of being rethrown.
                return JsonConvert.SerializeObject(new BaseResponse
                {
                    Error = true,
                    ErrorMessage = "Failed to connect to remote host",
                    ResponseType = "error"
                });
            }
        }


        /// <summary>
        /// This overload does not catch anything, so connection, timeout and state errors reach the
        /// caller.
        /// </summary>
        public async static Task<string> RelayMessageAsync(string message, string host, int port)
        {
            string succeededMessage;

            Uri uri = new Uri(String.Format("ws://{0}:{1}", host, port));
            using (ClientWebSocket wsClient = new ClientWebSocket())
            {
                await wsClient.ConnectAsync(uri, System.Threading.CancellationToken.None);

                if (wsClient.State == WebSocketState.Open)
                {
                    byte[] encodedMessage = Encoding.UTF8.GetBytes(message);
                    await wsClient.SendAsync(new ArraySegment<byte>(encodedMessage), WebSocketMessageType.Text, true, System.Threading.CancellationToken.None);

                    int timeout = RelayMessageTimeoutInSeconds;
                    int relay_message_receive_buffer_size = RelayMessageReceiveBufferSize;
                    byte[] recvMessageBuffer = new byte[relay_message_receive_buffer_size];

                    using (MemoryStream socketMemStream = new MemoryStream())
                    {
                        DateTime startTime = DateTime.Now;
                        WebSocketReceiveResult recvStatus;
                        do
                        {
                            recvStatus = await wsClient.ReceiveAsync(new ArraySegment<byte>(recvMessageBuffer), System.Threading.CancellationToken.None);
                            // The buffer is reused for each fragment, so only the Count bytes just
                            // received are appended.
                            socketMemStream.Write(recvMessageBuffer, 0, recvStatus.Count);
                            // Elapsed time is checked only after each ReceiveAsync returns and
                            // while more fragments are still pending. The receive itself runs
                            // without a cancellation token.
                            if (!recvStatus.EndOfMessage && (DateTime.Now - startTime).TotalSeconds > timeout)
                            {
                                throw new TimeoutException("WebSocket receive timeout");
                            }
                        } while (!recvStatus.EndOfMessage);

                        // Decoding happens only after all fragments are joined, so a multi-byte
                        // character split across fragments still decodes correctly.
                        succeededMessage = Encoding.UTF8.GetString(socketMemStream.ToArray());
                    }

                    // This sends the close frame without waiting for the server's own close.
                    await wsClient.CloseOutputAsync(WebSocketCloseStatus.NormalClosure, "Closing connection", System.Threading.CancellationToken.None);
                }
                else
                {
                    throw new Exception("WebSocket connection error");
                }
            }

            return succeededMessage;
        }

        private static int RelayMessageReceiveBufferSize
        {
            get
            {
                string strRecvBufferSize = ConfigurationManager.AppSettings["RelayMessageReceiveBufferSize"];
                // The setting must be strictly greater than 4096, so a value of 4096 or less falls
                // back to 102400.
                if(Int32.TryParse(strRecvBufferSize, out int newRecvBufferSize) && (newRecvBufferSize > MIN_RELAY_MESSAGE_RECEIVE_BUFFER_SIZE))
                {
                    return newRecvBufferSize;
                }

                return DEFAULT_RELAY_MESSAGE_RECEIVE_BUFFER_SIZE;
            }
        }

        private static int RelayMessageTimeoutInSeconds
        {
            get
            {
                string strTimeoutInSeconds = ConfigurationManager.AppSettings["RelayMessageTimeoutInSeconds"];
                // A zero, negative or unparsable value falls back to 90 seconds.
                if (Int32.TryParse(strTimeoutInSeconds, out int timeout) && (timeout > 0))
                {
                    return timeout;
                }

                return RELAY_MESSAGE_TIMEOUT;
            }
        }
    }
}
