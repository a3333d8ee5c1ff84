using System;
using System.Collections.Generic;
using WeltaZo.Carriers.Dalsalor.Services.RatingWorkers;
using WeltaZo.Carriers.Rating.Calculators;
using WeltaZo.Core.Rating.Rates;
using WeltaZo.Integration.DataObjects.Rating;

namespace NE
{
    /// <summary>
    /// The transportation special services of one rated service: the surcharges that the
    /// carrier's module finds for a package, and the fuel surcharge charged on the whole rate.
    /// </summary>
    internal class Rq
    {
        protected readonly AddressInfo NG;
        protected readonly ServiceInfo MT;
        protected readonly DateTime MQ;

        public Rq(AddressInfo shipFrom, ServiceInfo serviceInfo, DateTime shipDate)
        {
            NG = shipFrom;
            MT = serviceInfo;
            MQ = shipDate;
        }

        /// <summary>
        /// The charges of this kind that the carrier's module finds for the package. At shipment
        /// scope there is no package, so none are found there.
        /// </summary>
        public virtual IEnumerable<SpecialServiceInfo> aU(AddressInfo shipTo, PackageInfo item, SpecialServiceScope scope)
        {
            List<SpecialServiceInfo> found = new List<SpecialServiceInfo>();
            if (item == null || scope == SpecialServiceScope.Shipment)
            {
                return found;
            }
            ISpecialServiceCalculator calculator = Fz.CarrierRatingServiceFactory.Create(MT.SiteName, MT.CarrierAbbreviation)
                .CreateFlatChargeSurchargeService(MT, item, NG, shipTo, new List<SpecialServiceInfo>(), Scope);
            List<SpecialServiceInfo> surcharges = calculator.GetSpecialServices(MQ);
            if (surcharges != null)
            {
                found.AddRange(surcharges);
            }
            List<SpecialServiceInfo> applicable = calculator.GetApplicableSpecialServices(MQ, shipTo.IsResidential ?? false, found);
            if (applicable != null)
            {
                found.AddRange(applicable);
            }
            return found;
        }

        /// <summary>
        /// The fuel surcharge, charged on the rate with its transportation charges, or null when
        /// the service has no rate for it.
        /// </summary>
        public virtual SpecialServiceInfo Ru()
        {
            return QV("Fuel Surcharge");
        }

        /// <summary>
        /// The named special service, or null when the service has no rate for it on the ship date.
        /// </summary>
        public virtual SpecialServiceInfo QV(string specialServiceName)
        {
            string accountNumber = MT.AccountIdentifier == null ? null : MT.AccountIdentifier.SiteAccountNumber;
            if (Fz.IP.Ja(MT.SiteName, MT.RequestedService, specialServiceName, accountNumber, MQ) == null)
            {
                return null;
            }
            return new SpecialServiceInfo(specialServiceName, null, null, null, null);
        }

        protected virtual PackageSurchargeScope Scope
        {
            get { return PackageSurchargeScope.TransportationCharge; }
        }
    }

    /// <summary>
    /// The non-transportation special services of one rated service, added after the
    /// transportation charges.
    /// </summary>
    internal class Rw : Rq
    {
        public Rw(AddressInfo shipFrom, ServiceInfo serviceInfo, DateTime shipDate)
            : base(shipFrom, serviceInfo, shipDate)
        {
        }

        protected override PackageSurchargeScope Scope
        {
            get { return PackageSurchargeScope.NonTransportationCharge; }
        }
    }
}
