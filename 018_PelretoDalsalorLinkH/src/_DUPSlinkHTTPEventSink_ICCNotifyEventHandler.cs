/*
 * Delegate matching ICCNotify's signature, so managed handlers can subscribe to that event.
 */
using System.Runtime.InteropServices;

namespace Pelreto.DalsalorLinkH;

[ComVisible(false)]
public delegate void _DUPSlinkHTTPEventSink_ICCNotifyEventHandler(short nCode, [MarshalAs(UnmanagedType.BStr)] string strNotificationText, ref bool pbAbort);
