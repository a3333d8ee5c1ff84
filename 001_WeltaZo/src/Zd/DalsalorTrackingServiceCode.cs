using System.Collections.Generic;

namespace Zd
{
    /// <summary>
    /// The two characters of a DALSALOR 1Z tracking number that name the service (between the
    /// shipper number and the package identifier): the service type code of the package's service,
    /// two characters wide. The SurePost final mile numbers name theirs from the final mile carrier
    /// instead (SurePostFinalMileDeliveryLabelRequestGenerator).
    /// </summary>
    internal static class DalsalorTrackingServiceCode
    {
        /// <summary>
        /// "3" gives "03"; the package's special services leave the code as it is.
        /// </summary>
        public static string GetServiceCode(string serviceTypeCode, ICollection<string> specialServiceNames)
        {
            return (serviceTypeCode ?? string.Empty).Trim().PadLeft(2, '0');
        }
    }
}
