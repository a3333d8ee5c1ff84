/*
 * Chooses the size-based surcharge for one EAC package during rating and returns at most one
 * entry. A Large Package Surcharge is checked first and is offered only for the
 * TransportationCharge or Any scope. Otherwise Additional Handling is tested against the package
 * size and computed ship weight, and is offered only for the NonTransportationCharge or Any scope.
 * A surcharge is returned only if the site's service setup defines it. Null means no surcharge
 * applies.
 */
using System;
using System.Collections.Generic;
using WeltaZo.Core.Rating.Rates;
using WeltaZo.Carriers.Dalsalor.Services.RatingWorkers;
using WeltaZo.Integration.DataObjects.Rating;
using WeltaZo.Integration.DataObjects.Shipping;

namespace Eac
{
    internal class EacPackageRate : NE.Qn
    {
        public EacPackageRate(ServiceInfo serviceInfo, PackageInfo packageInfo, AddressInfo shipFrom, AddressInfo shipTo,
            List<SpecialServiceInfo> specialServiceInfoList, PackageSurchargeScope scope)
            : base(serviceInfo, packageInfo, shipFrom, shipTo, specialServiceInfoList, scope)
        {
        }

        public override List<SpecialServiceInfo> GetSpecialServices(DateTime shipDate)
        {
            // If the package exceeds the large limits but the scope is NonTransportationCharge,
            // control falls through to the check below. That check also fails for a large package,
            // so null is returned.
            if (EacSurchargeAvailability.PackageLimits.ExceedsLargePackageLimits(Qj))
            {
                if (Qp == PackageSurchargeScope.TransportationCharge || Qp == PackageSurchargeScope.Any)
                {
                    SpecialServiceInfo largePackage = GetSurcharge(EacSurchargeAvailability.SpecialServices.LargePackageSurcharge);
                    if (largePackage != null)
                    {
                        return new List<SpecialServiceInfo> { largePackage };
                    }
                }
            }

            if (Qj != null)
            {
                // The ship weight is computed for the current date, not the shipment's ship date.
                // It feeds the optional ship-weight test in PackageLimits.NeedsAdditionalHandling.
                PackageWeight packageWeight = new Carriers.Rates.MinimumWeightCalculator(Fz.CarrierServiceInfo.GetCarrierService(string.Empty, MT.RequestedService)).CalculateShipWeight(
                    DateTime.Now, Qj.ActualWeight, Qj.DimLength, Qj.DimWidth, Qj.DimHeight, 0, Qj.IsUnboxed);

                if (!EacSurchargeAvailability.PackageLimits.ExceedsLargePackageLimits(Qj)
                    && EacSurchargeAvailability.PackageLimits.NeedsAdditionalHandling(Qj.ActualWeight, Qj.DimLength, Qj.DimWidth, Qj.DimHeight, packageWeight.ShipWeight))
                {
                    if (Qp == PackageSurchargeScope.NonTransportationCharge || Qp == PackageSurchargeScope.Any)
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
            // Looks the name up in the site's service setup. A missing service gives null, so the
            // caller offers nothing.
            SpecialService specialService = new at.ShippingService(MT.SiteName, MT.CarrierAbbreviation, MT.RequestedService).GetSpecialServiceByName(specialServiceName);
            if (specialService != null)
            {
                return Qq(specialService);
            }

            return null;
        }
    }
}
