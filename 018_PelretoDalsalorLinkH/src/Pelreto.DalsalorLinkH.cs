/*
 * Declares the managed side of a COM connection component: a sink class, two enums of values
 * passed across COM, and two imported dual interfaces. The component raises events on the sink,
 * and the sink forwards each event to the matching delegate field, or drops it when that field is
 * null. Calls on an IConnectInfo or IConnection reference go through the runtime to the COM
 * object, and some report values typed by the two enums. The interface members carry no managed
 * bodies, so behaviour beyond marshaling lives in the component.
 */
namespace Pelreto.DalsalorLinkH
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Security.Permissions;

    /// <summary>
    /// ClassInterfaceType.None exposes only the event interface to COM, with no generated class
    /// interface, and FHidden keeps the type out of type library browsers.
    /// </summary>
    [TypeLibType(TypeLibTypeFlags.FHidden), ClassInterface(ClassInterfaceType.None)]
    public sealed class _DUPSlinkHTTPEventSink_SinkHelper : _DUPSlinkHTTPEventSink
    {
        /// <summary>
        /// Either delegate may be left null; the matching event is then ignored.
        /// </summary>
        public _DUPSlinkHTTPEventSink_UPSlinkNotifyEventHandler m_UPSlinkNotifyDelegate;
        public _DUPSlinkHTTPEventSink_ICCNotifyEventHandler m_ICCNotifyDelegate;
        /// <summary>
        /// Set to 0 by the constructor; nothing in this class reads or changes it afterwards.
        /// </summary>
        public int m_dwCookie;

        /// <summary>
        /// Passes the four arguments to the delegate unchanged, in the same order.
        /// </summary>
        public void UPSlinkNotify(string text, short eventCode, int firstValue, int secondValue)
        {
            if (this.m_UPSlinkNotifyDelegate != null)
            {
                this.m_UPSlinkNotifyDelegate(text, eventCode, firstValue, secondValue);
                return;
            }
        }

        /// <summary>
        /// Result is passed by reference so the handler can set the value the component gets back;
        /// with no delegate, result keeps whatever the caller passed in.
        /// </summary>
        public void ICCNotify(short eventCode, string text, ref bool result)
        {
            if (this.m_ICCNotifyDelegate != null)
            {
                this.m_ICCNotifyDelegate(eventCode, text, ref result);
                return;
            }
        }

        /// <summary>
        /// Internal, so only code in this assembly can create a sink, and each one starts with no
        /// handlers attached.
        /// </summary>
        internal _DUPSlinkHTTPEventSink_SinkHelper()
        {
            this.m_dwCookie = 0;
            this.m_UPSlinkNotifyDelegate = null;
            this.m_ICCNotifyDelegate = null;
        }
    }
}
namespace Pelreto.DalsalorLinkH
{
    using System;

    /// <summary>
    /// Parsing any of ethernet, ACCESS_METHOD_DIRECT_FILE or DirectAccess gives 1, but formatting
    /// the value 1 may print any of those three names. Only NoAccessMethod is negative.
    /// </summary>
    public enum AccessMethod
    {
        AnyMethod = 0,
        DirectAccess = 1,
        ISP = 2,
        NextMethod = 4,
        NoAccessMethod = -1,
        UPSNET = 3,
        /// <summary>
        /// Both name the direct access method: their callers enable direct access (DAEnabled and
        /// DAVerified) before they connect with them.
        /// </summary>
        ethernet = DirectAccess,
        ACCESS_METHOD_DIRECT_FILE = DirectAccess
    }
}
namespace Pelreto.DalsalorLinkH
{
    using System;

    /// <summary>
    /// Declared out of numeric order; 0xb is 11 and 0xe is 14, so the fifteen members cover every
    /// value from 0 to 14 with none missing.
    /// </summary>
    public enum DialStatus
    {
        Authenticated = 3,
        Connected = 4,
        Connecting = 1,
        ConnectingByDirectAccess = 8,
        ConnectingByISP = 9,
        ConnectingByDALSALORNet = 10,
        Disconnected = 6,
        Disconnecting = 5,
        Initializing = 0,
        UpdateError = 0xe,
        UpdateReady = 0xb,
        Updated = 13,
        Updating = 12,
        UserAborted = 7,
        Verifying = 2
    }
}
namespace Pelreto.DalsalorLinkH
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Dual, so it can be called through the vtable or through IDispatch by DispId. Reordering the
    /// members would shift vtable slots and misroute calls. Every property here is get-only.
    /// </summary>
    [ComImport, TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable), Guid("9F3EC530-7866-11D4-ADDA-4000641C8329")]
    public interface IConnectInfo
    {
        [DispId(1)]
        DateTime DateTime { [DispId(1), MethodImpl(MethodImplOptions.InternalCall)] get; }

        [DispId(2)]
        int ReturnCode { [DispId(2), MethodImpl(MethodImplOptions.InternalCall)] get; }

        [DispId(3)]
        Pelreto.DalsalorLinkH.AccessMethod Method { [DispId(3), MethodImpl(MethodImplOptions.InternalCall)] get; }

        [DispId(4)]
        int NetworkNumber { [DispId(4), MethodImpl(MethodImplOptions.InternalCall)] get; }

        [DispId(5)]
        Pelreto.DalsalorLinkH.PhoneNumberType Type { [DispId(5), MethodImpl(MethodImplOptions.InternalCall)] get; }

        /// <summary>
        /// The component returns a BSTR, which the marshaler turns into a managed string.
        /// </summary>
        [DispId(6)]
        string PhoneNumber { [DispId(6), MethodImpl(MethodImplOptions.InternalCall)][return: MarshalAs(UnmanagedType.BStr)] get; }

        [DispId(7)]
        string NetworkID { [DispId(7), MethodImpl(MethodImplOptions.InternalCall)][return: MarshalAs(UnmanagedType.BStr)] get; }
    }
}
namespace Pelreto.DalsalorLinkH
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// DispIds on the members run from 1 to 24 with no gaps; hex and decimal are mixed, so 0x10 is
    /// 16 and 20 is 0x14.
    /// </summary>
    [ComImport, TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable), Guid("B9B0B280-B62D-11D1-81BB-4000641C258A")]
    public interface IConnection
    {
        [DispId(1)]
        string PhoneNumber { [DispId(1), MethodImpl(MethodImplOptions.InternalCall)][return: MarshalAs(UnmanagedType.BStr)] get; }

        [DispId(2)]
        string EntryName { [DispId(2), MethodImpl(MethodImplOptions.InternalCall)][return: MarshalAs(UnmanagedType.BStr)] get; }

        /// <summary>
        /// SelectedNetwork has only a setter and CurrentNetwork only a getter.
        /// </summary>
        [DispId(3)]
        short SelectedNetwork { [DispId(3), MethodImpl(MethodImplOptions.InternalCall)][param: In] set; }

        [DispId(4)]
        short CurrentNetwork { [DispId(4), MethodImpl(MethodImplOptions.InternalCall)] get; }

        [DispId(5)]
        Pelreto.DalsalorLinkH.AccessMethod AccessMethod { [MethodImpl(MethodImplOptions.InternalCall), DispId(5)] get; }

        /// <summary>
        /// Retries and LogLevel are the only properties with both a getter and a setter.
        /// </summary>
        [DispId(6)]
        short Retries { [DispId(6), MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(6)][param: In] set; }

        [DispId(7)]
        bool LineActive { [MethodImpl(MethodImplOptions.InternalCall), DispId(7)] get; }

        [DispId(8)]
        Pelreto.DalsalorLinkH.DialStatus Status { [DispId(8), MethodImpl(MethodImplOptions.InternalCall)] get; }

        [DispId(9)]
        short LogLevel { [MethodImpl(MethodImplOptions.InternalCall), DispId(9)] get; [DispId(9), MethodImpl(MethodImplOptions.InternalCall)][param: In] set; }

        [MethodImpl(MethodImplOptions.InternalCall), DispId(10)]
        void Initialize();
        /// <summary>
        /// The method is passed in and out, so the component can overwrite the value the caller
        /// sent; read it again after the call.
        /// </summary>
        [DispId(11), MethodImpl(MethodImplOptions.InternalCall)]
        void Connect([In, Out] ref Pelreto.DalsalorLinkH.AccessMethod pnMethod);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(12)]
        void Disconnect();
        /// <summary>
        /// Returns four NetworkStatus values and two user IDs through out parameters.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(13)]
        void GetNetworkStatus(out Pelreto.DalsalorLinkH.NetworkStatus pnDAStatus, out Pelreto.DalsalorLinkH.NetworkStatus pnISPStatus, out Pelreto.DalsalorLinkH.NetworkStatus pnDALSALORNetStatus, out Pelreto.DalsalorLinkH.NetworkStatus pnPhoneListStatus, [MarshalAs(UnmanagedType.BStr)] out string pstrProxyUserID, [MarshalAs(UnmanagedType.BStr)] out string pstrISPUserID);
        [DispId(14), MethodImpl(MethodImplOptions.InternalCall)]
        void SetISPUserInfo([MarshalAs(UnmanagedType.BStr), In] string strUserID, [MarshalAs(UnmanagedType.BStr), In] string strPassword, [In] bool bSavePassword);
        /// <summary>
        /// Reports all proxy settings, including the stored password, through out parameters.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(15)]
        void GetProxyInfo(out bool pbUseProxy, [MarshalAs(UnmanagedType.BStr)] out string pstrProxyName, out short pnProxyPort, out bool pbAuthReqd, [MarshalAs(UnmanagedType.BStr)] out string pstrProxyUserID, [MarshalAs(UnmanagedType.BStr)] out string pstrProxyPassword);
        [DispId(0x10), MethodImpl(MethodImplOptions.InternalCall)]
        void GetConfig([MarshalAs(UnmanagedType.BStr), In] string strEntry, [MarshalAs(UnmanagedType.BStr)] out string pstrValue);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x11)]
        void SetConfig([MarshalAs(UnmanagedType.BStr), In] string strEntry, [MarshalAs(UnmanagedType.BStr), In] string strValue);
        /// <summary>
        /// Takes a network number in addition to the entry name used by GetConfig and SetConfig.
        /// </summary>
        [DispId(0x12), MethodImpl(MethodImplOptions.InternalCall)]
        void GetNetworkConfig([In] short nNetworkNumber, [In, MarshalAs(UnmanagedType.BStr)] string strEntry, [MarshalAs(UnmanagedType.BStr)] out string pstrValue);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x13)]
        void SetNetworkConfig([In] short nNetworkNumber, [MarshalAs(UnmanagedType.BStr), In] string strEntry, [In, MarshalAs(UnmanagedType.BStr)] string strValue);
        [DispId(20), MethodImpl(MethodImplOptions.InternalCall)]
        void SetProxyUserInfo([MarshalAs(UnmanagedType.BStr), In] string strProxyUserID, [MarshalAs(UnmanagedType.BStr), In] string strProxyPassword, [In] bool bSavePassword);
        /// <summary>
        /// Returns an error code and a message through out parameters.
        /// </summary>
        [DispId(0x15), MethodImpl(MethodImplOptions.InternalCall)]
        void GetLastError(out int plErrorCode, [MarshalAs(UnmanagedType.BStr)] out string pstrErrorMessage);
        [DispId(0x16), MethodImpl(MethodImplOptions.InternalCall)]
        void UpdatePhoneList([MarshalAs(UnmanagedType.BStr), In] string strPhoneListFileName);
        /// <summary>
        /// Returns twelve counters in success and failure pairs: direct access, ISP, two numbered
        /// networks and two toll-free entries.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x17)]
        void GetNetworkStatistics([In] bool bReset, out int plDASuccess, out int plDAFailure, out int plISPSuccess, out int plISPFailure, out int plDALSALORNet1Success, out int plDALSALORNet1Failure, out int plDALSALORNet2Success, out int plDALSALORNet2Failure, out int plTollFree1Success, out int plTollFree1Failure, out int plTollFree2Success, out int plTollFree2Failure);
        [DispId(0x18), MethodImpl(MethodImplOptions.InternalCall)]
        void GetVersionInfo(out short pnVersionMajor, out short pnVersionMinor);
    }
}
