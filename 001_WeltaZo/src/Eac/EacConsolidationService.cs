/*
 * Decides whether a shipment's packages should be rated together as one EAC multi-package
 * shipment. EvaluateConsolidation turns consolidation off when there are no packages and otherwise
 * calls RateConsolidatedShipment. That method rates all packages together and consolidates only
 * when the combined negotiated rate is strictly cheaper than the current total. When it is, the
 * method copies the rates and site service into the result. The helpers map shipment addresses and
 * packages into rating data objects.
 */
using System;
using System.Collections.Generic;
using WeltaZo.Generic.Rating;
using WeltaZo.Generic.Shipping;
using WeltaZo.Integration.DataObjects.Rating;
using WeltaZo.Integration.DataObjects.Shipping;
using WeltaZo.Integration.Exceptions;

namespace Eac
{
    internal class EacConsolidationService
    {
        /// <summary>
        /// Set once by the constructor, which rejects null, so the members use it without checks.
        /// </summary>
        protected WeltaZo.Core.Shipment shipment;

        public EacConsolidationService(WeltaZo.Core.Shipment shipment)
        {
            if (shipment == null)
            {
                throw new ArgumentNullException("Shipment");
            }

            this.shipment = shipment;
        }

        public virtual void EvaluateConsolidation(ShipmentResults results, ConsolidationResult consolidationResult)
        {
            if (shipment.ShipmentInfo.Packages == null || shipment.ShipmentInfo.Packages.Length == 0)
            {
                consolidationResult.ShouldConsolidate = false;
                return;
            }

            RateConsolidatedShipment(results, consolidationResult);
        }

        protected void RateConsolidatedShipment(ShipmentResults results, ConsolidationResult consolidationResult)
        {
            // A RatingException leaves consolidationResult exactly as it was before this call.
            try
            {
                // The combined rate is always requested as non-residential, whatever the
                // destination.
                bool isResidential = false;
                SiteService siteService = shipment.ShipmentInfo.RequestedService.Item as SiteService;
                // The ship date comes only from the first package, and the carrier abbreviation is
                // fixed to EAC.
                PackageRate rate = new MultiPackageRate(
                    shipment.ShipmentInfo.ShipmentIdentifier.SiteName,
                    siteService.SiteServiceCode,
                    "EAC",
                    shipment.ShipmentInfo.SiteAccount.SiteAccountName,
                    shipment.ShipmentInfo.SiteAccount.SiteAccountNumber,
                    shipment.ShipmentInfo.Packages[0].ShipDateTime.Date,
                    ToAddressInfo(shipment.ShipmentInfo.ShipToAddress),
                    ToPackageInfoList(shipment.ShipmentInfo.Packages),
                    null,
                    isResidential).Calculate();

                // Equal cost does not consolidate. For example, a combined 42.00 against a current
                // 42.00 keeps the packages separate.
                if (rate.NegRate >= results.Totals.TotalShipNegRate)
                {
                    consolidationResult.ShouldConsolidate = false;
                    return;
                }

                consolidationResult.ShouldConsolidate = true;
                consolidationResult.IsRated = true;
                consolidationResult.PubRate = rate.PubRate;
                consolidationResult.NegRate = rate.NegRate;
                consolidationResult.SiteService = siteService;
            }
            catch (RatingException)
            {
            }
        }

        protected bool IsUnderConsolidationWeightLimit(decimal totalWeight)
        {
            // The limit is strictly below 500, so a total of exactly 500 is not under it.
            return totalWeight < 500m;
        }

        protected AddressInfo ToAddressInfo(Address address)
        {
            // The country is carried by name, so CountryIsoType is set to Name to match.
            return new AddressInfo
            {
                City = address.City,
                State = address.State,
                Zip = address.PostalCode,
                Country = address.CountryName,
                CountryIsoType = CountryIsoType.Name
            };
        }

        protected IEnumerable<PackageInfo> ToPackageInfoList(Package[] packages)
        {
            List<Package> packageList = new List<Package>(packages);
            // Only weight, dimensions and freight class are copied, and the order of the packages
            // is kept.
            return packageList.ConvertAll<PackageInfo>(item => new PackageInfo
            {
                ActualWeight = item.ActualWeight,
                DimHeight = item.Height,
                DimLength = item.Length,
                DimWidth = item.Width,
                FreightClass = item.FreightClass
            });
        }
    }
}
