/*
 * Wraps the native compress.dll in a class that owns one 8192-byte unmanaged workspace and hands
 * it to every native call, so the native side's working data for a session sits in that block. A
 * caller runs Initialize or InitializeLimitFileHandles with a directory, then may call SetMode and
 * the Test methods, adds fields one at a time with AddValue, and reads the result with one of the
 * Build methods, calling ShutDown at the end. Each Build method passes the destination builder's
 * Capacity in and trims the builder to the length the native side reports. ShutDown leaves the
 * workspace allocated; only Dispose or the finalizer frees it.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Runtime.InteropServices;

namespace FENRONO.TALVERIA.MaxiCode
{
    /// <summary>
    /// Each instance allocates its own workspace block when it is constructed, so two instances
    /// never share one.
    /// </summary>
    public class CCompress
    {
        /// <summary>
        /// Runs on every construction and allocates 8192 bytes: the static size below is already
        /// set by then, because static initializers run before any instance initializer, whatever
        /// the declaration order.
        /// </summary>
        private IntPtr m_pWorkSpace = Marshal.AllocHGlobal(m_intWorkSpaceSize);
        /// <summary>
        /// Size in bytes of each workspace block, also passed to the native initialize calls as a
        /// UInt16, so a value above 65535 would make Convert.ToUInt16 throw OverflowException
        /// there.
        /// </summary>
        private static int m_intWorkSpaceSize = 8192;

        /// <summary>
        /// Nothing to do here, since the field initializer has already allocated the workspace.
        /// </summary>
        public CCompress()
        {

        }

        #region INTERFACE_VARIABLES

        //Needs to be called at start of a Batch/Session(Job).

        public compress_ErrCode Initialize(string strDirectory)
        {
            compress_ErrCode err_code = compress_ErrCode.compress_SUCCESS;
            // Lengths travel as UInt16: a directory longer than 65535 characters throws
            // OverflowException here, and a null directory throws NullReferenceException, both
            // before any native call.
            ushort dirlen = Convert.ToUInt16(strDirectory.Length);
            ushort workSpaceSize = Convert.ToUInt16(m_intWorkSpaceSize);
            // The directory goes out as an ANSI char* together with its length, and the native
            // side receives the workspace pointer along with its size.
            err_code = compress_Initialize(strDirectory,dirlen,m_pWorkSpace,workSpaceSize);
                 
            return err_code;
        }

        //Needs to be called at start of a Job, if more than 255 jobs exist before current batch ends
                
        public compress_ErrCode InitializeLimitFileHandles(string strDirectory)
        {
            compress_ErrCode err_code = compress_ErrCode.compress_SUCCESS;
            // Takes the same arguments as Initialize but calls the native file-handle-limited
            // entry, and returns the native code unchanged.
            err_code = compress_InitializeLimitFileHandles(strDirectory, Convert.ToUInt16(strDirectory.Length), m_pWorkSpace, Convert.ToUInt16(m_intWorkSpaceSize));
            return err_code;
        }

        //Needs to be called at end of a Batch/Session(Job).

        public compress_ErrCode ShutDown()
        {
            compress_ErrCode err_code = compress_ErrCode.compress_SUCCESS;
            // Only the native side is told to stop here; the workspace memory stays allocated
            // until Dispose or the finalizer runs.
            err_code = compress_ShutDown(m_pWorkSpace);     
        
            return err_code;
        }


        public compress_ErrCode SetMode(ushort usMode)
        {
            compress_ErrCode err_code = compress_ErrCode.compress_SUCCESS;
            // The mode goes out as a 16-bit value, the same type as the numbers held in
            // Values.compress_ANSI_MODE2 and compress_ANSI_MODE3.
            err_code = compress_SetMode(usMode,m_pWorkSpace);

            return err_code;
        }


        /// <summary>
        /// TestEnable, TestSuspend and TestResume each pass only the workspace and return the
        /// native code as it comes back.
        /// </summary>
        public compress_ErrCode TestEnable()
        {
            compress_ErrCode err_code = compress_ErrCode.compress_SUCCESS;
            err_code = compress_TestEnable(m_pWorkSpace);

            return err_code;
        }


        public compress_ErrCode TestSuspend()
        {
            compress_ErrCode err_code = compress_ErrCode.compress_SUCCESS;
            err_code = compress_TestSuspend(m_pWorkSpace);

            return err_code;
        }


        public compress_ErrCode TestResume()
        {
            compress_ErrCode err_code = compress_ErrCode.compress_SUCCESS;
            err_code = compress_TestResume(m_pWorkSpace);

            return err_code;
        }

        /// <summary>
        /// Hands one field, tagged by InterfaceType, to the native side through the workspace. The
        /// Build methods receive no field data of their own, only the workspace, so they depend on
        /// the values added here.
        /// </summary>
        public compress_ErrCode AddValue(compress_ANSI_INTERFACE_TYPES InterfaceType, StringBuilder sbData)
        {
            compress_ErrCode err_code = compress_ErrCode.compress_SUCCESS;
            ushort usLength = 0;

            // Length counts here, not Capacity: the native side gets the text as ANSI plus its
            // character count, which must fit in UInt16, otherwise Convert throws.
            usLength = Convert.ToUInt16(sbData.Length);
            err_code = compress_AddValue(InterfaceType, usLength, sbData, m_pWorkSpace);

            return err_code;
          
        }

        /// <summary>
        /// Follows exactly the same steps as BuildAll and calls the same native compress_BuildAll
        /// entry.
        /// </summary>
        public compress_ErrCode Build(StringBuilder sbDestination,
                                      bool bCityStateZipCompressionFlag)
        {
            // The builder's Capacity, not its Length, goes in as the buffer size, and the ref
            // parameter lets the native side replace it with the length it reports. A Capacity
            // above 65535 throws before the call is made.
            UInt16 usLength = Convert.ToUInt16(sbDestination.Capacity);
            compress_ErrCode err_code = compress_ErrCode.compress_SUCCESS;
            err_code = compress_BuildAll(sbDestination, ref usLength, bCityStateZipCompressionFlag, this.m_pWorkSpace);
            // After the call the builder holds the returned ANSI text. If the text is shorter than
            // reported, for example Length 90 against usLength 100, the method returns
            // compress_INTERNAL_SIZING_PROBLEM and drops whatever code the native call gave, even
            // success.
            if (usLength == sbDestination.Length)
            {
                return err_code;
            }
            else if( sbDestination.Length > usLength)
            {
                // Cuts off characters past the reported length: with Length 120 and usLength 100
                // this is Remove(100, 20), which leaves 100 characters, and the native code is
                // then returned.
                sbDestination.Remove(usLength, sbDestination.Length - usLength);
                return err_code;
            }
            else
                return compress_ErrCode.compress_INTERNAL_SIZING_PROBLEM;
        }

        public compress_ErrCode BuildAll(StringBuilder sbDestination,
                                         bool bCityStateZipCompressionFlag)
        {
            UInt16 usLength = Convert.ToUInt16(sbDestination.Capacity);
            compress_ErrCode err_code = compress_ErrCode.compress_SUCCESS;
            err_code = compress_BuildAll(sbDestination, ref usLength, bCityStateZipCompressionFlag, this.m_pWorkSpace);
            // Same three-way check as in Build: equal lengths keep the native code, longer text is
            // trimmed, and shorter text yields compress_INTERNAL_SIZING_PROBLEM.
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
        /// Takes the input as one ANSI string in sbSource together with its Length, alongside the
        /// workspace. The destination is sized and trimmed the same way as in Build.
        /// </summary>
        public compress_ErrCode StringBuildAll(StringBuilder sbSource,StringBuilder sbDestination,
                                                                  bool bCityStateZipCompressionFlag)
        {
            UInt16 usLength = Convert.ToUInt16(sbDestination.Capacity);
            // The source Length and the destination Capacity must each fit in UInt16, or Convert
            // throws before the native call.
            UInt16 usSrcLength = Convert.ToUInt16(sbSource.Length);
            compress_ErrCode err_code = compress_ErrCode.compress_SUCCESS;
            err_code = compress_ANSI_StringBuildAll(sbSource,usSrcLength,
                                                    sbDestination, ref usLength, bCityStateZipCompressionFlag, this.m_pWorkSpace);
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
        /// Frees the workspace now and removes the instance from finalization, since the finalizer
        /// would have nothing left to free.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }


        /// <summary>
        /// The disposing flag only says whether managed objects may be touched; there are none, so
        /// both paths just free the workspace.
        /// </summary>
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
                // Clearing the pointer makes any later Dispose or finalizer run skip FreeHGlobal,
                // so the block is freed once at most. Native calls made from this instance
                // afterwards receive IntPtr.Zero as the workspace.
                m_pWorkSpace = IntPtr.Zero;
            }
        }

        // This is the Destructor
        ~CCompress()
        {
            // Simply call Dispose(false).
            Dispose(false);
        }

        #endregion INTERFACE_VARIABLES

        #region INTERFACE_APIS

        /// <summary>
        /// Every import uses StdCall and takes the workspace pointer last. Parameters marked LPStr
        /// go out as single-byte ANSI char*, and U2 lengths go out as 2-byte values.
        /// </summary>
        [DllImport("compress.dll", CallingConvention = CallingConvention.StdCall )]
        public static extern compress_ErrCode compress_Initialize(  [MarshalAs(UnmanagedType.LPStr)]  string    directoryPtr,
                                                                                       [MarshalAs(UnmanagedType.U2)]     UInt16    dirLen, 
                                                                    IntPtr                                                 workSpace, 
                                                                                       [MarshalAs(UnmanagedType.U2)]     UInt16    length);

        [DllImport("compress.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern compress_ErrCode compress_InitializeLimitFileHandles(  [MarshalAs(UnmanagedType.LPStr)]  string directoryPtr,
                                                                                                    [MarshalAs(UnmanagedType.U2)]     UInt16 dirLen,
                                                                                                    IntPtr                                   workSpace,
                                                                                                    [MarshalAs(UnmanagedType.U2)]     UInt16 length);

        [DllImport("compress.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern compress_ErrCode compress_ShutDown(  IntPtr   workSpace );

        [DllImport("compress.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern compress_ErrCode compress_SetMode(  [MarshalAs(UnmanagedType.U2)] UInt16  mode,
                                                                 IntPtr	workSpace	);

        [DllImport("compress.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern compress_ErrCode compress_TestEnable(  IntPtr  workSpace  );

        [DllImport("compress.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern compress_ErrCode compress_TestSuspend(IntPtr   workSpace  );

        [DllImport("compress.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern compress_ErrCode compress_TestResume(  IntPtr   workSpace   );

        /// <summary>
        /// A StringBuilder marked LPStr is copied into an ANSI buffer sized by its capacity and
        /// copied back after the call, so the native side can change sbData in place.
        /// </summary>
        [DllImport("compress.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern compress_ErrCode compress_AddValue(compress_ANSI_INTERFACE_TYPES type,
                                                                    [MarshalAs(UnmanagedType.U2)]     UInt16                      length,
                                                                    [MarshalAs(UnmanagedType.LPStr)]  StringBuilder               dataPtr,
                                                                    IntPtr                                                        workSpace );

        /// <summary>
        /// The ref datalen lets the native side read the caller's buffer size and write a new
        /// length back. The Bool flag is sent as a 4-byte Win32 BOOL.
        /// </summary>
        [DllImport("compress.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern compress_ErrCode compress_Build(  [MarshalAs(UnmanagedType.LPStr)]  StringBuilder            dataPtr,
                                                                                 ref  UInt16                                datalen,
                                                                               [MarshalAs(UnmanagedType.Bool)]   bool            cityStateZipCompressionFlag,
                                                                                    IntPtr                            workSpace );

        [DllImport("compress.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern compress_ErrCode compress_BuildAll([MarshalAs(UnmanagedType.LPStr)]  StringBuilder            dataPtr,
                                                                                 ref  UInt16                                datalen,
                                                                               [MarshalAs(UnmanagedType.Bool)]   bool            cityStateZipCompressionFlag,
                                                                                    IntPtr                            workSpace );

        /// <summary>
        /// Both source and destination are ANSI buffers. dstLength is ref, so it carries the
        /// destination capacity in and a length back out.
        /// </summary>
        [DllImport("compress.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern compress_ErrCode compress_ANSI_StringBuildAll(   [MarshalAs(UnmanagedType.LPStr)]  StringBuilder                       srcPtr,
                                                                              [MarshalAs(UnmanagedType.U2)]     UInt16                    srcLength,
                                                                              [MarshalAs(UnmanagedType.LPStr)]  StringBuilder                       dstPtr,
                                                                            [MarshalAs(UnmanagedType.U2)] ref    UInt16                             dstLength,
                                                                            [MarshalAs(UnmanagedType.Bool)]   bool                   cityStateZipCompressionFlag,
                                                                                                              IntPtr                                       workSpace );
        #endregion INTERFACE_APIS


    }
}
