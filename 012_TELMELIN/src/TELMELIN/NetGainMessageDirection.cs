/*
 * Marks whether a message is received or sent.
 */
namespace TELMELIN
{
    internal enum NetGainMessageDirection
    {
        Receive,
        Send
    }
}
