/*
 * Rates a package for one carrier service as a subclass of Qd, adding two adjustments before the
 * base rating. If the site account has SDD properties flagged for an induction address, the zone
 * is recomputed from that address's city, state and ZIP. Services whose ServiceTypeCode is "06"
 * skip base.GetRate and return a zero rate. Every other service falls through to base.GetRate
 * after the optional induction step.
 */
using System;
using WeltaZo.Core;
using WeltaZo.Core.Rating.Rates;
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.DataObjects.Rating;
using WeltaZo.Integration.DataObjects.Shipping;
using WeltaZo.Integration.Exceptions;
using WeltaZo.Integration.Resources;
using LN;
using NE;

namespace aOv
{
    class SddPackageRate : Qd
    {
        public SddPackageRate(string siteName, string siteServiceCode, string carrierAbbreviation, string siteAccountName, string siteAccountNumber, string shipToStreetAddress, string shipToCity, string shipToState, string shipToZip, string shipToCountry, string originCountry, CountryIsoType countryIsoType, decimal actualWeight, int length, int width, int height, DateTime shipDate, WeltaZo.Carriers.Rating.Weights.IShipWeightCalculator shipWeightCalculator, decimal declaredValue, bool isResidential, bool isSaturdayDelivery) 
            : base(siteName, siteServiceCode, carrierAbbreviation, siteAccountName, siteAccountNumber, shipToStreetAddress, shipToCity, shipToState, shipToZip, shipToCountry, originCountry, countryIsoType, actualWeight, length, width, height, shipDate, shipWeightCalculator, declaredValue, isResidential, isSaturdayDelivery)
        {
        }

        public override PackageRate GetRate()
        {
            // The account is found with a probe Account that carries only the site name, account
            // name and account number. A null result, or one without properties, skips the
            // induction step.
            Account account = at.dD.dK.eA(this.MM).GetAccount(new Account
            {
                SiteName = this.MM,
                AccountName = this.MO,
                AccountNumber = this.MP
            });
            Fz.CarrierServiceInfo siteService;
            if (account != null && account.AccountProperties != null && account.AccountProperties.Item != null)
            {
                SddAccountProperties sddAccountProperties = account.AccountProperties.Item as SddAccountProperties;
                // IsInductionAddress is read with .Value, so SDD properties must have it set, or
                // an InvalidOperationException is thrown.
                if (sddAccountProperties != null && sddAccountProperties.IsInductionAddress.Value)
                {
                    // The induction origin country is always the United States. City, state and
                    // ZIP come from the account.
                    Fz.OriginAddress inductionAddress = new Fz.OriginAddress
                    {
                        cq = "United States",
                        IA = sddAccountProperties.InductionZip,
                        Iu = sddAccountProperties.InductionCity,
                        Ix = sddAccountProperties.InductionState
                    };
                    // The zone from this lookup is stored on the instance before the service type
                    // check, so it is already in place when base.GetRate runs.
                    this.OA = Jd.KJ.KK(Fz.CarrierServiceInfo.GetCarrierService(this.MM, this.MN), inductionAddress, this.Jz, this.JA, this.KX, this.KW, RatingLookups.CountryLookup.CodeToIsoType(this.MS), this.Qe).GetZone(this.MQ);
                }
            }
            // The service is fetched here whether or not induction ran, so both the zero-rate
            // branch and the fall-through use the same lookup.
            siteService = Fz.CarrierServiceInfo.GetCarrierService(this.MM, this.MN);
            // Site services whose ServiceTypeCode is "06" are rated at zero for both amounts, keeping only
            // the ship weight. The base rate calculation is skipped for them.
            if (siteService.ServiceTypeCode == "06")
            {
                return OI(0m, 0m, this.OC.ShipWeight, siteService.CarrierAbbreviation, this.MN, siteService.ServiceName, siteService.ServiceCode, siteService.ServiceName, this.MP, siteService.ServiceLevel);
            }
            return base.GetRate();
        }
    }
}
