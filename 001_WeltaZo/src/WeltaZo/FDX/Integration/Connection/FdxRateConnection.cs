using System;
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.DataObjects.Rating;
using WeltaZo.FDX.Integration.Common;
using WeltaZo.FDX.Integration.Services;

namespace WeltaZo.FDX.Integration.Connection
{
    /// <summary>
    /// Rate service connection
    /// </summary>
    internal class FdxRateConnection : IFdxRateConnection, IDisposable
    {
        private bool _disposed;

        /// <summary>
        /// Created once per connection and released through Dispose, so one service instance serves
        /// every Rate call on this connection.
        /// </summary>
        protected readonly FdxService _fdxService;

        /// <summary>
        /// Initializes a new instance of the <see cref="FdxRateConnection" /> class.
        /// </summary>
        /// <param name="accountProperties">Account properties</param>
        public FdxRateConnection(FdxAccountProperties accountProperties)
        {
            _fdxService = new FdxService(accountProperties);
        }

        /// <summary>
        /// Gets package rates
        /// </summary>
        /// <param name="siteName">Site name</param>
        /// <param name="siteService">Site service information</param>
        /// <param name="shipFrom">Ship from address information</param>
        /// <param name="shipTo">Ship to address information</param>
        /// <param name="packageInfo">Package information</param>
        /// <param name="packageRate">Rate information</param>
        /// <param name="shipDate">Ship date</param>
        public void Rate(string siteName, SiteService siteService, AddressInfo shipFrom, AddressInfo shipTo, PackageInfo packageInfo, ref PackageRate packageRate, DateTime shipDate)
        {
            // The service fills packageRate in place through the ref parameter; this method adds
            // nothing on top of the service result.
            _fdxService.GetRates(siteName, siteService, shipFrom, shipTo, packageInfo, ref packageRate, shipDate);
        }

        public void Dispose()
        {
            Dispose(true);
            // The finalizer is no longer needed once the service has been released explicitly.
            GC.SuppressFinalize(this);
        }

        public void Dispose(bool disposing)
        {
            // The guard makes repeated Dispose calls harmless, so an explicit Dispose followed by
            // the finalizer never disposes the service twice.
            if (!_disposed)
            {
                // Only the explicit path touches the service; during finalization the service may
                // already have been collected, so it is left alone.
                if (disposing)
                {
                    if (_fdxService != null)
                    {
                        _fdxService.Dispose();
                    }
                }
            }

            _disposed = true;
        }

        ~FdxRateConnection()
        {
            Dispose(false);
        }
    }
}
