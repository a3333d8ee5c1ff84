/*
 * Carries one WebSocket message for the server's Message event: its text, whether it was received
 * or sent, and a timestamp supplied by the caller.
 */
using System;

namespace TELMELIN
{
    internal class NetGainMessageEventArgs : EventArgs
    {
        public NetGainMessageEventArgs(NetGainMessageDirection direction, string message, DateTime dateTime)
        {
            this.Message = message;
            this.MessageDirection = direction;
            this.DateTime = dateTime;
        }

        public string Message { get; private set; }

        public NetGainMessageDirection MessageDirection { get; private set; }

        public DateTime DateTime { get; private set; }
    }
}
