/*
 * Supplies protocol processors and creates a connection for an endpoint.
 */
using System.Net;

namespace StackExchange.NetGain
{
    internal interface IProtocolFactory
    {
        IProtocolProcessor GetProcessor();

        Connection CreateConnection(EndPoint endpoint);
    }
}
