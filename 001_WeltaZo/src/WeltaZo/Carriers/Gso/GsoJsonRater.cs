#if UNBUILT_NAMESPACES // no built file declares the namespaces of these using lines
using WeltaZo.Carriers.Utility;
#endif
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.DataObjects.Rating;
using WeltaZo.Integration.Exceptions;
using WeltaZo.Integration.Resources;
using System;

namespace WeltaZo.Carriers.Gso
{
    /// <summary>
    /// Rater that uses the base table rating when a zone is known and falls back to the carrier's
    /// live rate call otherwise.
    /// </summary>
    internal class GsoJsonRater : NE.Qd
    {
        protected WeltaZo.Integration.Managers.Site site;
        protected Account carrierAccount;

        public GsoJsonRater(
            string siteName, string siteServiceCode, string carrierAbbreviation, string siteAccountName, string siteAccountNumber,
            string shipToStreetAddress, string shipToCity, string shipToState, string shipToZip, string shipToCountry,
            string originCountry, WeltaZo.Integration.DataObjects.Rating.CountryIsoType countryIsoType,
            decimal actualWeight, int length, int width, int height, DateTime shipDate,
            WeltaZo.Carriers.Rating.Weights.IShipWeightCalculator shipWeightCalculator, decimal declaredValue, bool isResidential, bool isSaturdayDelivery)
            : base(siteName, siteServiceCode, carrierAbbreviation, siteAccountName, siteAccountNumber,
                    shipToStreetAddress, shipToCity, shipToState, shipToZip, shipToCountry,
                    originCountry, countryIsoType, actualWeight, length, width, height, shipDate, shipWeightCalculator, declaredValue,
                    isResidential, isSaturdayDelivery)
        {
            this.site = at.dD.dK.eA(siteName);
            this.carrierAccount = site.GetAccountByIdentifier(carrierAbbreviation, siteAccountName, siteAccountNumber);
        }

        protected override PackageRate OE()
        {
            // A zone of zero or less means no table rate applies, so the call goes straight to the
            // API.
            if (OA != null && OA.ZoneNumber > 0)
            {
                try
                {
                    return base.OE();
                }
                catch (global::WeltaZo.Integration.Exceptions.RatingException) {  // Let this one slide intentionally and drop to the default case -- cheap manual fallback
                }
            }

            var service = new cau(MM, MN);
            var resp = GsoAccounts.AccountHandlerFactory.CreateHandler(carrierAccount).PackageRate(service.bIY(Qi), site.SiteAddress.PostalCode, KX, OC.ActualWeight, OC.DimLength, OC.DimWidth, OC.DimHeight, MQ, Qg);
            // The same amount is passed as both of the first two arguments, so both rate figures
            // match the carrier's single charge.
            return OI(resp.TransportationAmount, resp.TransportationAmount, (decimal)resp.Units, xH, MN, service.Description, service.Abbreviation, service.Description, MP, resp.Zone);

        }
    }
}
