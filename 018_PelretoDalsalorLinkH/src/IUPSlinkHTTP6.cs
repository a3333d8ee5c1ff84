using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Pelreto.DalsalorLinkH
{
	/// <summary>
	/// The link component's HTTP interface, with the members the program calls. The component's
	/// type library is not at hand: this GUID and these DispIds are not taken from it and must be
	/// replaced by the library's before the interface is used against the component itself.
	/// </summary>
	[ComImport]
	[Guid("CBA96470-D9CF-4FAA-8263-7EB1B1DDAE6F")]
	[TypeLibType((short)4160)]
	public interface IUPSlinkHTTP6
	{
		[DispId(1)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void GetConfig([In] [MarshalAs(UnmanagedType.BStr)] string strEntry, [MarshalAs(UnmanagedType.BStr)] out string pstrValue);

		[DispId(2)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void SetConfig([In] [MarshalAs(UnmanagedType.BStr)] string strEntry, [In] [MarshalAs(UnmanagedType.BStr)] string strValue);

		[DispId(3)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void SetTrace([In] short nTraceLevel);

		[DispId(4)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void SetWorkingDirectory([In] [MarshalAs(UnmanagedType.BStr)] string strWorkingDirectory);

		[DispId(5)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void Commission([In] [MarshalAs(UnmanagedType.BStr)] string strRequestFileName, [MarshalAs(UnmanagedType.BStr)] out string pstrResponse);

		/// <summary>
		/// The error of the last call that failed, as the carrier's system reported it.
		/// </summary>
		[DispId(6)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void GetCMSError(out int plErrorCode, [MarshalAs(UnmanagedType.BStr)] out string pstrErrorMessage);

		[DispId(7)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void UploadPackageData([In] short nAppMsgId, [In] [MarshalAs(UnmanagedType.BStr)] string strFileName, [In] short nCompressAction, [In] [MarshalAs(UnmanagedType.BStr)] string strMailboxID, [In] [MarshalAs(UnmanagedType.BStr)] string strPickupDate, [In] [MarshalAs(UnmanagedType.BStr)] string strSequenceNumber, [In] int lOptions);
	}
}
