/*
 * Declares a dispatch-only COM event interface, identified by its GUID, whose two callbacks the
 * COM source invokes by dispatch ID rather than by vtable slot.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Pelreto.DalsalorLinkH;

[Guid("6A35BB40-D912-11D1-81BB-4000641C258A")]
[TypeLibType(TypeLibTypeFlags.FDispatchable)]
[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
[ComImport]
public interface _DUPSlinkHTTPEventSink
{
    [DispId(1)]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
    void UPSlinkNotify([MarshalAs(UnmanagedType.BStr)] string strNotificationText, short nCode, int lBytes, int lTotal);

    /// <summary>
    /// pbAbort is passed by reference, so a value the handler assigns to it returns to the COM
    /// caller.
    /// </summary>
    [DispId(2)]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
    void ICCNotify(short nCode, [MarshalAs(UnmanagedType.BStr)] string strNotificationText, ref bool pbAbort);
}
