/*
 * Delegate matching UPSlinkNotify's signature, letting managed code receive its text, code and
 * byte counts.
 */
using System.Runtime.InteropServices;

namespace Pelreto.DalsalorLinkH;

[ComVisible(false)]
public delegate void _DUPSlinkHTTPEventSink_UPSlinkNotifyEventHandler([MarshalAs(UnmanagedType.BStr)] string strNotificationText, short nCode, int lBytes, int lTotal);
