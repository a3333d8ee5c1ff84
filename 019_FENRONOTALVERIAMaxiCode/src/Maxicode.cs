/*
 * Holds two mode numbers and a decompression wrapper that follows the same pattern as CCompress
 * but binds to decomp.dll. CDecompress owns its own 8192-byte unmanaged workspace and passes it to
 * each native call. The expected order is Initialize, then SetMode and the Test calls as needed,
 * then BuildAll with a source builder and a destination builder, then ShutDown. Native results
 * come back as the shared compress_ErrCode enum, and Dispose or the finalizer frees the workspace.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Runtime.InteropServices;

namespace FENRONO.TALVERIA.MaxiCode
{
    /// <summary>
    /// Both numbers are UInt16, the same type as the mode parameter of SetMode on both wrappers.
    /// </summary>
    public static class Values
    {
        public static UInt16 compress_ANSI_MODE2 = 2;
        public static UInt16 compress_ANSI_MODE3 = 3;
    }
    public class CDecompress
    {
        /// <summary>
        /// Same rule as in CCompress: the static size is already set before this instance
        /// initializer runs, so each instance gets 8192 bytes.
        /// </summary>
        private IntPtr m_pWorkSpace = Marshal.AllocHGlobal(m_intWorkSpaceSize);
        private static int m_intWorkSpaceSize = 8192;

        public CDecompress()
        {
        }

        #region Methods
        /// <summary>
        /// Takes the same directory, length, workspace and size arguments as compress_Initialize on
        /// the compress side.
        /// </summary>
        [DllImport("decomp.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern compress_ErrCode decompress_Initialize(	[MarshalAs(UnmanagedType.LPStr)] string directoryPtr	,
		                                                                                      [MarshalAs(UnmanagedType.U2)]    UInt16 dirLen			,
		                                                    IntPtr	                                             workSpace		,
		                                                                                      [MarshalAs(UnmanagedType.U2)]    UInt16 length			);

        [DllImport("decomp.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern compress_ErrCode decompress_ShutDown( IntPtr   workSpace );

        [DllImport("decomp.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern compress_ErrCode decompress_SetMode(	[MarshalAs(UnmanagedType.U2)] UInt16	mode, 
		                                                 IntPtr	workSpace	);

		[DllImport("decomp.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern compress_ErrCode decompress_TestEnable( IntPtr	workSpace	);

        [DllImport("decomp.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern compress_ErrCode decompress_TestSuspend( IntPtr	workSpace	);

        [DllImport("decomp.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern compress_ErrCode decompress_TestResume( IntPtr	workSpace	);

        /// <summary>
        /// Unlike the compress imports, dstLength here is out, so no value flows in and the native
        /// side only reports a length back. The destination builder is still sent as a buffer of
        /// its Capacity.
        /// </summary>
        [DllImport("decomp.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern compress_ErrCode decompress_BuildAll(	[MarshalAs(UnmanagedType.LPStr)]	StringBuilder		        srcPtr			,
        															[MarshalAs(UnmanagedType.U2)]		UInt16		                srcLength		,
                                                                    [MarshalAs(UnmanagedType.LPStr)]	StringBuilder		        dstPtr			,
                                                                                                                out UInt16		        dstLength		,
                                                                                                    IntPtr		                        workSpace		);

        #endregion
        #region INTERFACE_VARIABLES

        //Needs to be called at start of a Batch/Session(Job).

        public compress_ErrCode Initialize(string strDirectory)
        {
            compress_ErrCode       err_code         = compress_ErrCode.compress_SUCCESS;
            // The directory length and the workspace size are narrowed to UInt16. A directory
            // longer than 65535 characters throws OverflowException, and a null one throws
            // NullReferenceException.
            err_code = decompress_Initialize( strDirectory,
                                              Convert.ToUInt16(strDirectory.Length),
                                              m_pWorkSpace,
                                              Convert.ToUInt16(m_intWorkSpaceSize));

            return err_code;
        }

        //Needs to be called at end of a Batch/Session(Job).

        public compress_ErrCode ShutDown()
        {
            compress_ErrCode       err_code       = compress_ErrCode.compress_SUCCESS; 
            // Ends the native session; the workspace stays allocated until Dispose or the
            // finalizer runs.
            err_code = decompress_ShutDown(m_pWorkSpace);

            return err_code;
        }


        public compress_ErrCode SetMode(ushort usMode)
        {
            // SetMode and the three Test methods forward straight to the native call and return
            // its code.
            return decompress_SetMode(usMode, m_pWorkSpace);
        }


        public compress_ErrCode TestEnable()
        {
            return decompress_TestEnable(m_pWorkSpace);
        }


        public compress_ErrCode TestSuspend()
        {
            return decompress_TestSuspend(m_pWorkSpace);
        }


        public compress_ErrCode TestResume()
        {
            return decompress_TestResume(m_pWorkSpace);
        }

        public compress_ErrCode BuildAll(StringBuilder sbSource,StringBuilder sbDestination)
        {
            // Because out replaces this value without ever sending it, it has no effect on the
            // call. Convert still throws if Capacity exceeds 65535.
            UInt16 usLength = Convert.ToUInt16(sbDestination.Capacity);
            // The source goes out as ANSI with its Length, which must fit in UInt16.
            UInt16 usSrcLength = Convert.ToUInt16(sbSource.Length);
            compress_ErrCode err_code = compress_ErrCode.compress_SUCCESS;
            err_code = decompress_BuildAll(  sbSource,
                                             usSrcLength,
                                             sbDestination,
                                             out usLength,
                                             this.m_pWorkSpace);
            // Trimming works as in the compress builds. Equal lengths return the native code, and
            // longer text is cut to usLength, so 80 characters with usLength 64 becomes Remove(64,
            // 16). Shorter text returns compress_INTERNAL_SIZING_PROBLEM in place of the native
            // code.
            if (usLength == sbDestination.Length)
            {
                return err_code;
            }
            else if (sbDestination.Length > usLength)
            {
                sbDestination.Remove(usLength, sbDestination.Length - usLength);
                return err_code;
            }
            else
                return compress_ErrCode.compress_INTERNAL_SIZING_PROBLEM;
        }

        /// <summary>
        /// Frees the workspace and removes the instance from finalization.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            // There are two sets of code that need executing here
            if (disposing)
            {
                // Code to clean up any managed objects like strings or collections go here.
            }

            // Code to clean up any unmanaged objects we have like files or any pointers go here
            // regardless of managed or unmanaged calling.
            if (m_pWorkSpace != IntPtr.Zero)
            {
                System.Runtime.InteropServices.Marshal.FreeHGlobal(m_pWorkSpace);
                // Cleared so that a repeat Dispose or the finalizer does not free the block a
                // second time.
                m_pWorkSpace = IntPtr.Zero;
            }
        }

        // This is the Destructor
        ~CDecompress()
        {
            // Simply call Dispose(false).
            Dispose(false);
        }

        #endregion INTERFACE_VARIABLES
    }

}
