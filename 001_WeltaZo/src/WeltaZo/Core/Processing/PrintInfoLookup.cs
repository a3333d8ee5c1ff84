using WeltaZo.Integration.DataObjects.Shipping;
using WeltaZo.Integration.Resources;

namespace WeltaZo.Core.Processing
{
    /// <summary>
    /// Static lookup only; the private constructor prevents creating instances.
    /// </summary>
    internal sealed class PrintInfoLookup
    {
        private PrintInfoLookup()

        {
        }

        /// <summary>
        /// Gets the information for the package for printing
        /// </summary>
        /// <param name="identifier">The identifier.</param>

        public static PackagePrintInfo GetPackagePrintInfo(PackageIdentifier identifier)

        {
            return WeltaZo.Integration.Data.PackageDataProvider.GetPackageIdAndReservedFields(identifier);
        }
    }
}
