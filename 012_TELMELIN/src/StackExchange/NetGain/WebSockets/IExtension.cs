/*
 * A disposable websocket extension that supplies a response header and maps each incoming or
 * outgoing frame to a sequence of frames.
 */
using System;
using System.Collections.Generic;

namespace StackExchange.NetGain.WebSockets
{
    internal interface IExtension : IDisposable
    {
        string GetResponseHeader();
        IEnumerable<WebSocketsFrame> ApplyIncoming(NetContext context, WebSocketConnection connection, WebSocketsFrame frame);
        IEnumerable<WebSocketsFrame> ApplyOutgoing(NetContext context, WebSocketConnection connection, WebSocketsFrame frame);
    }
}
