using System;
using System.Collections.Generic;
using WeltaZo.Integration.DataObjects.Rating;

namespace WeltaZo.Platform.Rating
{
    /// <summary>
    /// Two services are the same when site, carrier, requested service and account match; names
    /// and codes compare without regard to case.
    /// </summary>
    internal class ServiceInfoEqualityComparer : IEqualityComparer<ServiceInfo>
    {
        public bool Equals(ServiceInfo x, ServiceInfo y)
        {
            if (ReferenceEquals(x, y))
            {
                return true;
            }
            if (x == null || y == null)
            {
                return false;
            }
            return Same(x.SiteName, y.SiteName)
                && Same(x.CarrierAbbreviation, y.CarrierAbbreviation)
                && Same(x.RequestedService, y.RequestedService)
                && ((x.AccountIdentifier == null && y.AccountIdentifier == null) || AreAccountIdentifiersEqual(x.AccountIdentifier, y.AccountIdentifier));
        }

        public int GetHashCode(ServiceInfo obj)
        {
            return StringComparer.OrdinalIgnoreCase.GetHashCode(obj.SiteName ?? string.Empty)
                ^ StringComparer.OrdinalIgnoreCase.GetHashCode(obj.CarrierAbbreviation ?? string.Empty)
                ^ StringComparer.OrdinalIgnoreCase.GetHashCode(obj.RequestedService ?? string.Empty);
        }

        public static bool AreAccountIdentifiersEqual(AccountIdentifier x, AccountIdentifier y)
        {
            if (x == null || y == null)
            {
                return false;
            }
            return Same(x.SiteName, y.SiteName)
                && Same(x.CarrierAbbreviation, y.CarrierAbbreviation)
                && Same(x.SiteAccountName, y.SiteAccountName)
                && Same(x.SiteAccountNumber, y.SiteAccountNumber);
        }

        private static bool Same(string x, string y)
        {
            return string.Equals(x ?? string.Empty, y ?? string.Empty, StringComparison.OrdinalIgnoreCase);
        }
    }
}
