/*
 * Drives the native compression library through a fixed call order. It initializes against the
 * Carrier folder under the application base directory with an 8192-byte unmanaged workspace,
 * optionally enables test mode, sets the ANSI mode, then builds the compressed string. Every
 * status other than NoError becomes an exception; InvalidMode becomes
 * DalsalorMaxicodeInvalidModeException, which lets a caller retry in another mode. Dispose shuts
 * the library down on the same workspace and then frees it, so each instance belongs in a using
 * block.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using FENRONO.TALVERIA.MaxiCode;

namespace WeltaZo.Carriers.Dalsalor.Label
{
    /// <summary>
    /// Wraps the native MaxiCode compression library.
    /// </summary>
    internal sealed class MaxiCodeCompressor : IDisposable
    {
        private bool _disposed;
        private string _libraryPath;
        /// <summary>
        /// Allocated when the instance is created and released in Dispose; WorkspaceSize is also
        /// passed to the library as the workspace length.
        /// </summary>
        private IntPtr _workspace = Marshal.AllocHGlobal(WorkspaceSize);

        public MaxiCodeCompressor()
        {
            // The path goes to the library with a trailing separator, and its character count is
            // passed as a UInt16, so Convert.ToUInt16 throws OverflowException for a path longer
            // than 65535 characters.
            _libraryPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Carrier") + "\\";
        }

        public string Compress(string target, CompressMode mode)
        {
            return Compress(target, mode, false);
        }

        /// <summary>
        /// Each call reinitializes the workspace before setting the mode, so the steps run as
        /// Initialize, SetMode, BuildAll; a failing step throws before any later step runs.
        /// </summary>
        public string Compress(string target, CompressMode mode, bool testEnable)
        {
            Initialize(testEnable);
            SetMode(mode);
            return BuildAll(target);
        }

        private void Initialize(bool testEnable)
        {
            compress_ErrCode result = CCompress.compress_Initialize(_libraryPath, Convert.ToUInt16(_libraryPath.Length), _workspace, Convert.ToUInt16(WorkspaceSize));
            if (result == compress_ErrCode.NoError)
            {
                if (testEnable)
                {
                    result = CCompress.compress_TestEnable(_workspace);
                    if (result != compress_ErrCode.NoError)
                    {
                        ThrowError(result, "compress_TestEnable");
                    }
                }
                return;
            }
            ThrowError(result, "compress_Initialize");
        }

        /// <summary>
        /// Only InvalidMode gets its own exception type; all other codes raise a plain Exception
        /// whose message names the step that failed.
        /// </summary>
        private void ThrowError(compress_ErrCode resultCode, string lastStep)
        {
            string message = string.Format("DALSALOR Compress library returned error code: {0}-{1}. Last Step: {2}", resultCode, resultCode, lastStep);
            if (resultCode == compress_ErrCode.InvalidMode)
            {
                throw new DalsalorMaxicodeInvalidModeException(message);
            }
            throw new Exception(message);
        }

        private void ShutDown()
        {
            compress_ErrCode result = CCompress.compress_ShutDown(_workspace);
            if (result == compress_ErrCode.NoError)
            {
                return;
            }
            ThrowError(result, "compress_ShutDown");
        }

        private void SetMode(CompressMode mode)
        {
            compress_ErrCode result = CCompress.compress_SetMode(Convert.ToUInt16(mode), _workspace);
            if (result == compress_ErrCode.NoError)
            {
                return;
            }
            ThrowError(result, "compress_SetMode");
        }

        /// <summary>
        /// The output buffer holds 4096 characters. The library writes the length it actually used
        /// back through outputLength, and only that prefix of the output is returned.
        /// </summary>
        private string BuildAll(string target)
        {
            StringBuilder input = new StringBuilder(target);
            ushort inputLength = Convert.ToUInt16(input.Capacity);
            StringBuilder output = new StringBuilder(4096);
            ushort outputLength = Convert.ToUInt16(output.Capacity);
            compress_ErrCode result = CCompress.compress_ANSI_StringBuildAll(input, inputLength, output, ref outputLength, true, _workspace);
            if (result == compress_ErrCode.NoError)
            {
                return output.ToString().Substring(0, outputLength);
            }
            ThrowError(result, "compress_ANSI_StringBuildAll");
            // Not reached, because ThrowError always throws; the return only keeps every path
            // returning a value.
            return string.Empty;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// _disposed makes ShutDown and the free run once. On the finalizer path (disposing false)
        /// nothing is released, and a ShutDown error thrown here leaves the workspace unfreed.
        /// </summary>
        public void Dispose(bool disposing)
        {
            if (!_disposed)
            {
                if (disposing)
                {
                    ShutDown();
                    if (_workspace != IntPtr.Zero)
                    {
                        Marshal.FreeHGlobal(_workspace);
                        _workspace = IntPtr.Zero;
                    }
                }
            }
            _disposed = true;
        }

        ~MaxiCodeCompressor()
        {
            Dispose(false);
        }

        private static int WorkspaceSize = 8192;

        /// <summary>
        /// The numeric values are what compress_SetMode receives as the mode number.
        /// </summary>
        public enum CompressMode
        {
            ANSI_MODE_2 = 2,
            ANSI_MODE_3 = 3,
        }
    }
}
