/*
 * Declares IConnection3, a COM-imported dual interface that extends IConnection2 with a
 * per-network mode getter and setter. It repeats all 26 IConnection2 members with the same names,
 * types, marshaling and DispIds 1 to 26, in the same order, and then appends DispIds 27 and 28. A
 * COM-imported interface's vtable is built only from its own declarations, so these repeats keep
 * the early slots aligned and place the two new methods after them. Code holding an IConnection3
 * reference reaches every member through this interface's slots.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Pelreto.DalsalorLinkH
{
	/// <summary>
	/// This Guid differs from IConnection2's, so a cast to IConnection3 succeeds only when the COM
	/// object accepts this IID in QueryInterface. An object that supports only IConnection2 makes
	/// the cast throw InvalidCastException.
	/// </summary>
	[ComImport]
	[Guid("A15AF583-190A-483A-B580-E8BA865AFDE3")]
	[TypeLibType((short)4160)]
	public interface IConnection3 : IConnection2
	{
		/// <summary>
		/// These redeclared members hide IConnection2's members of the same name. A call through an
		/// IConnection3-typed reference binds to these slots, while a call through an IConnection2
		/// reference uses that interface's slots.
		/// </summary>
		[DispId(1)]
		string PhoneNumber
		{
			[DispId(1)]
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
		}

		[DispId(2)]
		string EntryName
		{
			[DispId(2)]
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
		}

		/// <summary>
		/// As in the base interface, SelectedNetwork has no getter and CurrentNetwork has no
		/// setter, so neither property supports both reading and writing.
		/// </summary>
		[DispId(3)]
		short SelectedNetwork
		{
			[DispId(3)]
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
			[param: In]
			set;
		}

		[DispId(4)]
		short CurrentNetwork
		{
			[DispId(4)]
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
			get;
		}

		[DispId(5)]
		AccessMethod AccessMethod
		{
			[DispId(5)]
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
			get;
		}

		[DispId(6)]
		short Retries
		{
			[DispId(6)]
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
			get;
			[DispId(6)]
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
			[param: In]
			set;
		}

		[DispId(7)]
		bool LineActive
		{
			[DispId(7)]
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
			get;
		}

		[DispId(8)]
		DialStatus Status
		{
			[DispId(8)]
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
			get;
		}

		/// <summary>
		/// LogLevel keeps DispId 9 on both accessors, just as Retries keeps DispId 6, so late-bound
		/// callers see one property with a get and a put.
		/// </summary>
		[DispId(9)]
		short LogLevel
		{
			[DispId(9)]
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
			get;
			[DispId(9)]
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
			[param: In]
			set;
		}

		[DispId(10)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void Initialize();

		[DispId(11)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void Connect([In] [Out] ref AccessMethod pnMethod);

		/// <summary>
		/// Initialize and Disconnect take and return nothing, so any failure reaches the caller
		/// only as an exception raised from the HRESULT.
		/// </summary>
		[DispId(12)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void Disconnect();

		/// <summary>
		/// The out string parameters need no initial value. On return, the marshaler converts each
		/// BSTR into a managed string, and a null BSTR becomes null.
		/// </summary>
		[DispId(13)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void GetNetworkStatus(out NetworkStatus pnDAStatus, out NetworkStatus pnISPStatus, out NetworkStatus pnDALSALORNetStatus, out NetworkStatus pnPhoneListStatus, [MarshalAs(UnmanagedType.BStr)] out string pstrProxyUserID, [MarshalAs(UnmanagedType.BStr)] out string pstrISPUserID);

		[DispId(14)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void SetISPUserInfo([In] [MarshalAs(UnmanagedType.BStr)] string strUserID, [In] [MarshalAs(UnmanagedType.BStr)] string strPassword, [In] bool bSavePassword);

		[DispId(15)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void GetProxyInfo(out bool pbUseProxy, [MarshalAs(UnmanagedType.BStr)] out string pstrProxyName, out short pnProxyPort, out bool pbAuthReqd, [MarshalAs(UnmanagedType.BStr)] out string pstrProxyUserID, [MarshalAs(UnmanagedType.BStr)] out string pstrProxyPassword);

		[DispId(16)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void GetConfig([In] [MarshalAs(UnmanagedType.BStr)] string strEntry, [MarshalAs(UnmanagedType.BStr)] out string pstrValue);

		/// <summary>
		/// The entry name and value are passed in as BSTRs built from the managed strings for the
		/// duration of the call, and the marshaler releases them afterward.
		/// </summary>
		[DispId(17)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void SetConfig([In] [MarshalAs(UnmanagedType.BStr)] string strEntry, [In] [MarshalAs(UnmanagedType.BStr)] string strValue);

		[DispId(18)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void GetNetworkConfig([In] short nNetworkNumber, [In] [MarshalAs(UnmanagedType.BStr)] string strEntry, [MarshalAs(UnmanagedType.BStr)] out string pstrValue);

		/// <summary>
		/// SetNetworkConfig has the same shape as SetConfig, except that a short network number
		/// comes first to choose which network's entry is written.
		/// </summary>
		[DispId(19)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void SetNetworkConfig([In] short nNetworkNumber, [In] [MarshalAs(UnmanagedType.BStr)] string strEntry, [In] [MarshalAs(UnmanagedType.BStr)] string strValue);

		[DispId(20)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void SetProxyUserInfo([In] [MarshalAs(UnmanagedType.BStr)] string strProxyUserID, [In] [MarshalAs(UnmanagedType.BStr)] string strProxyPassword, [In] bool bSavePassword);

		[DispId(21)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void GetLastError(out int plErrorCode, [MarshalAs(UnmanagedType.BStr)] out string pstrErrorMessage);

		[DispId(22)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void UpdatePhoneList([In] [MarshalAs(UnmanagedType.BStr)] string strPhoneListFileName);

		/// <summary>
		/// All twelve counters must be given out variables even when only one is wanted; C#
		/// discards such as out _ can fill the rest.
		/// </summary>
		[DispId(23)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void GetNetworkStatistics([In] bool bReset, out int plDASuccess, out int plDAFailure, out int plISPSuccess, out int plISPFailure, out int plDALSALORNet1Success, out int plDALSALORNet1Failure, out int plDALSALORNet2Success, out int plDALSALORNet2Failure, out int plTollFree1Success, out int plTollFree1Failure, out int plTollFree2Success, out int plTollFree2Failure);

		[DispId(24)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void GetVersionInfo(out short pnVersionMajor, out short pnVersionMinor);

		[DispId(25)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void ConnectEx([In] [Out] ref AccessMethod pnMethod, out object[] ppsaConnectInfo);

		[DispId(26)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void SetUPSNETUserInfo([In] short nNetworkNumber, [In] [MarshalAs(UnmanagedType.BStr)] string strUserID, [In] [MarshalAs(UnmanagedType.BStr)] string strPassword);

		/// <summary>
		/// GetNetworkMode is the first member new to this interface, at DispId 27. It writes a
		/// short mode for the given short network number.
		/// </summary>
		[DispId(27)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void GetNetworkMode([In] short nNetworkNumber, out short pnMode);

		/// <summary>
		/// SetNetworkMode occupies the last slot, at DispId 28. Appending new members after it is
		/// the only change that leaves every existing slot and DispId where it is.
		/// </summary>
		[DispId(28)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void SetNetworkMode([In] short nNetworkNumber, [In] short nMode);
	}
}
