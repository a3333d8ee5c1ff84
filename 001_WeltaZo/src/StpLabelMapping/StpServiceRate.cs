/*
 * Holds the inputs for pricing one special service. It reports a charge named after that service,
 * with both amounts set to 0.
 */
using System.Collections.Generic;
using CwtRating;
using WeltaZo.Integration.DataObjects.Rating;
using WeltaZo.Carriers.Dalsalor.Services.RatingWorkers;
using WeltaZo.Carriers.Rating.Calculators;

namespace StpLabelMapping
{
    internal class StpServiceRate : ISpecialServiceRateCalculator
    {
        /// <summary>
        /// These four fields are set once in the constructor. They are protected, so subclasses can
        /// read them.
        /// </summary>
        protected readonly ServiceInfo ServiceInfo;
        protected readonly SpecialServiceInfo SpecialService;
        protected readonly PackageRate Rate;
        protected readonly List<SpecialServiceInfo> SpecialServiceList; 

        public StpServiceRate(ServiceInfo serviceInfo, SpecialServiceInfo specialServiceInfo, 
            PackageRate rate, List<SpecialServiceInfo> specialServiceInfoList)
        {
            this.ServiceInfo = serviceInfo;
            this.SpecialService = specialServiceInfo;
            this.Rate = rate;
            this.SpecialServiceList = specialServiceInfoList;
        }

        public SpecialServiceCharge GetRate()
        {
            // The constructor does not check for null, so a null SpecialService throws
            // NullReferenceException here.
            return new SpecialServiceCharge(this.SpecialService.SpecialServiceName, 0, 0);
        }
    }
}
