/*
 * Specialises a wrapped rate manager for CAL. Each package call is built as an NE.So carrier call
 * that shares one weight calculator, and the aggregate is then replaced by a single dts rate for
 * its total weight and dimensions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WeltaZo.Integration.DataObjects.Rating;
using WeltaZo.Integration.DataObjects.Shipping;
using WeltaZo.Integration.Exceptions;
using WeltaZo.Integration.Resources;

namespace dtr
{
    internal class dtq : NE.WrappedRateManager
    {
        private readonly LN.WeightCalculator Pc;

        public dtq(string siteName, string siteServiceCode, string carrierAbbreviation, string siteAccountName, string siteAccountNumber, DateTime shipDate, AddressInfo shipTo, IEnumerable<PackageInfo> items, string freightCompany, decimal freightDiscount, decimal freightTotalWeight, decimal freightShipmentMinimumRate)
            : base(siteName, siteServiceCode, carrierAbbreviation, siteAccountName, siteAccountNumber, shipDate, shipTo, items, freightCompany, freightDiscount, freightTotalWeight, freightShipmentMinimumRate)
        {
            // Pc is built once and shared by every carrier call this instance creates.
            Pc = new LN.WeightCalculator(siteName, siteServiceCode, siteAccountNumber);
        }
        protected override WeltaZo.Carriers.Rating.Calculators.IPackageRateCalculator CreateCarrierCall(string shipToCity, string shipToState, string shipToZip, string shipToCountry, CountryIsoType countryIsoType, decimal actualWeight, int length, int width, int height, string freightClass, string freightCompany, decimal freightDiscount, decimal totalWeight, decimal declaredValue, bool isResidential, bool isSaturdayDelivery)
        {

            // freightClass, the freight values, declaredValue, isResidential and
            // isSaturdayDelivery are not passed on, and shipToCountry is given twice.
            return new NE.So(siteName, siteServiceCode, carrierAbbreviation, siteAccountName, siteAccountNumber, shipTo.StreetAddress, shipToCity, shipToState, shipToZip, shipToCountry, shipToCountry,
                                              countryIsoType, actualWeight, length, width, height, shipDate, Pc);
        }
        protected override PackageRate ApplyAdditionalCharges(PackageRate aggregate)
        {

            // The returned rate comes fresh from dts, with declared value 0 and residential and
            // Saturday off. None of the aggregate's own charges are copied into it.
            return new dts(siteName, carrierAbbreviation, siteServiceCode, siteAccountName, siteAccountNumber, shipTo.StreetAddress, shipTo.City, shipTo.State, shipTo.Zip, shipTo.Country, aggregate.PackageWeight.ActualWeight, aggregate.PackageWeight.DimLength, aggregate.PackageWeight.DimWidth, aggregate.PackageWeight.DimHeight, shipDate, 0M, false, false).GetRate();

        }
    }
}
