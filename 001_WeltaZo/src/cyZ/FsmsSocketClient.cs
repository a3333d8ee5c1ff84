/*
 * Implements cOT by passing every request to the shared FsmsConnection, so all clients use one
 * serialized connection.
 */
using System.Net;

namespace cyZ
{
    using System.Net.Sockets;

    internal class FsmsSocketClient : cOT
    {
        public FsmsSocketClient()
        {
        }

        public string cOU(IPEndPoint endPoint, string fsmsRequest)
        {
            return FsmsConnection.Instance.Send(endPoint, fsmsRequest);
        }
    }
}
