using System;
using System.Configuration;
using WeltaZo.Carriers.Dalsalor.Services.RatingWorkers;
using WeltaZo.Integration.DataObjects.Rating;
using WeltaZo.Integration.Exceptions;
using WeltaZo.Integration.Resources;

namespace WeltaZo.Integration.Common
{
    /// <summary>
    /// Special services that may not go out free of charge when no rate is set up for them. The
    /// RestrictedSpecialServices setting names them, separated by commas; without the setting no
    /// special service is restricted.
    /// </summary>
    internal static class RestrictedServicesHelper
    {
        public static void ThrowIfSpecialServiceIsRestricted(ServiceInfo serviceInfo, SpecialServiceInfo specialServiceInfo)
        {
            string restricted = ConfigurationManager.AppSettings["RestrictedSpecialServices"];
            if (string.IsNullOrEmpty(restricted))
            {
                return;
            }
            foreach (string name in restricted.Split(','))
            {
                if (string.Equals(name.Trim(), specialServiceInfo.SpecialServiceName, StringComparison.OrdinalIgnoreCase))
                {
                    throw new NotFoundException(MessageKeys.Exceptions.NotFound, specialServiceInfo.SpecialServiceName + " rate for " + serviceInfo.RequestedService);
                }
            }
        }
    }
}
