/*
 * Chooses at most one special-service surcharge for a package, based on the surcharge scope and
 * two tests from dsW.dyl. GetSpecialServices returns a one-item list holding the first surcharge
 * that applies, or null when none applies. GetSurcharge resolves a special service by name for the
 * requested service and converts it through base.Qq.
 */
using System;
using System.Collections.Generic;
using WeltaZo.Core.Rating.Rates;
using WeltaZo.Integration.DataObjects.Rating;
using NE;

namespace drE
{
	internal class OnTracSurchargeCalculator : NE.Qn
	{
		public OnTracSurchargeCalculator(ServiceInfo serviceInfo, PackageInfo packageInfo, AddressInfo shipFrom, AddressInfo shipTo, List<WeltaZo.Carriers.Dalsalor.Services.RatingWorkers.SpecialServiceInfo> specialServiceInfoList, PackageSurchargeScope scope) : base(serviceInfo, packageInfo, shipFrom, shipTo, specialServiceInfoList, scope)
		{
		}

		public override List<WeltaZo.Carriers.Dalsalor.Services.RatingWorkers.SpecialServiceInfo> GetSpecialServices(DateTime shipDate)
		{
			// Checked first. When afj is true and the scope covers transportation charges, the dxP
			// surcharge is returned. If that service is not found, the !afj condition below keeps
			// the second surcharge out as well.
			if (dsW.dyl.afj(this.Qj))
			{
				if (this.Qp == PackageSurchargeScope.TransportationCharge || this.Qp == PackageSurchargeScope.Any)
				{
					WeltaZo.Carriers.Dalsalor.Services.RatingWorkers.SpecialServiceInfo se = this.GetSurcharge(dsW.dxO.dxP);
					if (se != null)
					{
						return new List<WeltaZo.Carriers.Dalsalor.Services.RatingWorkers.SpecialServiceInfo>
						{
							se
						};
					}
				}
			}
			if (this.Qj != null)
			{
				// Ship weight is computed from actual weight, dimensions and the unboxed flag,
				// using DateTime.Now as the date, and is passed to afi.
				PackageWeight packageWeight = new App.Shipping.PackageWeightRating(Fz.CarrierServiceInfo.GetCarrierService(string.Empty, this.MT.RequestedService)).CalculateShipWeight(DateTime.Now, this.Qj.ActualWeight, this.Qj.DimLength, this.Qj.DimWidth, this.Qj.DimHeight, 0, this.Qj.IsUnboxed);
				if (!dsW.dyl.afj(this.Qj) && dsW.dyl.afi(this.Qj.ActualWeight, this.Qj.DimLength, this.Qj.DimWidth, this.Qj.DimHeight, packageWeight.ShipWeight, this.Qj.IsUnboxed) && (this.Qp == PackageSurchargeScope.NonTransportationCharge || this.Qp == PackageSurchargeScope.Any))
				{
					WeltaZo.Carriers.Dalsalor.Services.RatingWorkers.SpecialServiceInfo se2 = this.GetSurcharge(dsW.dxO.dxR);
					if (se2 != null)
					{
						return new List<WeltaZo.Carriers.Dalsalor.Services.RatingWorkers.SpecialServiceInfo>
						{
							se2
						};
					}
				}
			}
			// Null, not an empty list, means no surcharge, so callers must test for null.
			return null;
		}

		protected WeltaZo.Carriers.Dalsalor.Services.RatingWorkers.SpecialServiceInfo GetSurcharge(string specialServiceName)
		{
			// Looks up the named service for the site, carrier and requested service. An unknown
			// name yields null rather than an exception.
			WeltaZo.Integration.DataObjects.Shipping.SpecialService specialService = new at.ShippingService(this.MT.SiteName, this.MT.CarrierAbbreviation, this.MT.RequestedService).GetSpecialServiceByName(specialServiceName);
			if (specialService != null)
			{
				return base.Qq(specialService);
			}
			return null;
		}
	}
}
