/*
 * Runs MaxiCode compression through one process-wide instance that holds a lock for the whole of
 * each call, so only one native compression runs at a time. Compress builds a fresh
 * MaxiCodeCompressor for each attempt. It passes the test flag when the DALSALOR certification
 * entry is enabled. On an invalid-mode error it retries once with the other ANSI mode. The retry
 * does not pass the certification flag, and any error it raises reaches the caller.
 */
using System;
using System.Linq;
using WeltaZo.Integration.Resources;

namespace WeltaZo.Carriers.Dalsalor.Label
{
    /// <summary>
    /// Serializes MaxiCode compression and retries with the other mode when the library rejects the mode.
    /// </summary>
    internal sealed class MaxiCodeCompressionService
    {
        private MaxiCodeCompressionService()
        {
        }

        /// <summary>
        /// Created lazily under SyncRoot, the same lock Compress uses, so a first access from
        /// several threads at once still yields a single instance.
        /// </summary>
        public static MaxiCodeCompressionService Instance
        {
            get
            {
                lock (SyncRoot)
                {
                    if (_instance == null)
                    {
                        _instance = new MaxiCodeCompressionService();
                    }
                    return _instance;
                }
            }
        }

        /// <summary>
        /// Example: a mode 2 request that the library rejects with InvalidMode is compressed again
        /// in mode 3. Any other failure propagates unchanged, and the lock is released when the
        /// exception leaves the block.
        /// </summary>
        public string Compress(string target, MaxiCodeCompressor.CompressMode mode)
        {
            lock (SyncRoot)
            {
                try
                {
                    using (MaxiCodeCompressor compressor = new MaxiCodeCompressor())
                    {
                        if (IsDalsalorCertificationEnabled())
                        {
                            return compressor.Compress(target, mode, true);
                        }
                        return compressor.Compress(target, mode);
                    }
                }
                catch (DalsalorMaxicodeInvalidModeException)
                {
                    using (MaxiCodeCompressor compressor = new MaxiCodeCompressor())
                    {
                        return compressor.Compress(target, GetAlternateMode(mode));
                    }
                }
            }
        }

        /// <summary>
        /// Maps mode 2 to mode 3, and every other value, including mode 3, to mode 2.
        /// </summary>
        private static MaxiCodeCompressor.CompressMode GetAlternateMode(MaxiCodeCompressor.CompressMode current)
        {
            if (current == MaxiCodeCompressor.CompressMode.ANSI_MODE_2)
            {
                return MaxiCodeCompressor.CompressMode.ANSI_MODE_3;
            }
            return MaxiCodeCompressor.CompressMode.ANSI_MODE_2;
        }

        /// <summary>
        /// SingleOrDefault throws if more than one entry has the DALSALOR abbreviation. No entry means
        /// certification is off.
        /// </summary>
        private static bool IsDalsalorCertificationEnabled()
        {
            CertificationInfo certification = WeltaZoConfig.GetCertificationInfo()
                .SingleOrDefault(c => c.Abbreviation.Equals("DALSALOR", StringComparison.CurrentCultureIgnoreCase));
            return certification != null && certification.Enabled;
        }

        private static MaxiCodeCompressionService _instance = null;
        private static readonly object SyncRoot = new object();
    }
}
