/*
 * A frame that writes itself onto a stream, exposing a Flush flag.
 */
using System.IO;

namespace StackExchange.NetGain
{
    internal interface IFrame
    {
        void Write(NetContext context, Connection connection, Stream stream);
        bool Flush { get; }
    }
}
