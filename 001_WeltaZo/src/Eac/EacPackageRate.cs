using System;
using System.Collections.Generic;
using WeltaZo.Core.Rating.Rates;
using WeltaZo.Generic.Rating;
using WeltaZo.Generic.Shipping;
using WeltaZo.Integration.DataObjects.Rating;
using WeltaZo.Integration.DataObjects.Shipping;

namespace Eac
{
    internal class EacPackageRate : PackageSurchargeRate
    {
        public EacPackageRate(ServiceInfo serviceInfo, PackageInfo packageInfo, AddressInfo shipFrom, AddressInfo shipTo,
            List<SpecialServiceInfo> specialServiceInfoList, PackageSurchargeScope scope)
            : base(serviceInfo, packageInfo, shipFrom, shipTo, specialServiceInfoList, scope)
        {
        }

        /// <summary>
        /// Returns at most one surcharge: large package under transportation scope, otherwise
        /// additional handling under non-transportation scope, or null.
        /// </summary>
        public override List<SpecialServiceInfo> GetPackageSurcharges(DateTime shipDate)
        {
            if (EacSurchargeAvailability.PackageLimits.ExceedsLargePackageLimits(PackageInfo))
            {
                if (Scope == PackageSurchargeScope.TransportationCharge || Scope == PackageSurchargeScope.All)
                {
                    SpecialServiceInfo largePackage = GetSurcharge(EacSurchargeAvailability.SpecialServices.LargePackageSurcharge);
                    if (largePackage != null)
                    {
                        return new List<SpecialServiceInfo> { largePackage };
                    }
                }
            }

            if (PackageInfo != null)
            {
                // An empty site name is used and the current time stands in for the ship date.
                PackageWeight packageWeight = new EacRouteAccessor(SiteServiceKey.Create(string.Empty, ServiceInfo.RequestedService)).CalculateWeight(
                    DateTime.Now, PackageInfo.ActualWeight, PackageInfo.DimLength, PackageInfo.DimWidth, PackageInfo.DimHeight, 0, PackageInfo.IsUnboxed);

                // The large-package check is repeated because a large package whose surcharge is
                // out of scope or missing still must not get additional handling.
                if (!EacSurchargeAvailability.PackageLimits.ExceedsLargePackageLimits(PackageInfo)
                    && EacSurchargeAvailability.PackageLimits.NeedsAdditionalHandling(PackageInfo.ActualWeight, PackageInfo.DimLength, PackageInfo.DimWidth, PackageInfo.DimHeight, packageWeight.ShipWeight))
                {
                    if (Scope == PackageSurchargeScope.NonTransportationCharge || Scope == PackageSurchargeScope.All)
                    {
                        SpecialServiceInfo additionalHandling = GetSurcharge(EacSurchargeAvailability.SpecialServices.AdditionalHandling);
                        if (additionalHandling != null)
                        {
                            return new List<SpecialServiceInfo> { additionalHandling };
                        }
                    }
                }
            }

            return null;
        }

        protected SpecialServiceInfo GetSurcharge(string specialServiceName)
        {
            SpecialService specialService = SpecialServiceCatalog.GetSpecialService(ServiceInfo.SiteName, ServiceInfo.CarrierAbbreviation, ServiceInfo.RequestedService, specialServiceName);
            if (specialService != null)
            {
                return ToSpecialServiceInfo(specialService);
            }

            return null;
        }
    }
}
