using System;

namespace bbW
{
    #region RrdRatingProvider

    /// ---
    /// <summary>
    /// Provides the rating used to query RR Donnelley services.
    /// </summary>
    /// ---
    internal class RrdRatingProvider : Fz.DefaultRatingModule
    {
        #region Methods (1) 

        // Public Methods (1) 

        /// ---
        /// <summary>
        /// Get a rating instance using the passed values.
        /// </summary>
        /// ---
        /// <returns>
        /// A rating instance using the passed values.
        /// </returns>
        /// ---
        /// <param name="siteName">
        /// <para>
        /// A <see cref="string"/> containing the 
        /// </para>
        /// <para>
        /// name of the site.
        /// </para>
        /// </param>
        /// ---
        /// <param name="carrierAbbreviation">
        /// <para>A <see cref="string"/> containing the </para>
        /// <para>abbreviation of the carrier "RRD".</para>
        /// </param>
        /// ---
        /// <param name="siteServiceCode">
        /// <para>
        /// A <see cref="string"/> containing the
        /// </para>
        /// <para>
        /// code of the service. 
        /// </para>
        /// <para>For example "RRDMI" or "RRDEMI".</para>
        /// </param>
        /// ---
        /// <param name="siteAccountName">
        /// <para>A <see cref="string"/> containing the</para>
        /// <para>
        ///  unique name of the account.
        /// </para>
        /// </param>
        /// ---
        /// <param name="siteAccountNumber">
        /// <para>A <see cref="string"/> containing the </para>
        /// <para>alpha numeric account number.</para>
        /// </param>
        /// ---
        /// <param name="shipToStreetAddress">
        /// <para>
        ///  A <see cref="string"/> containing the
        /// </para>
        /// <para> first line of the ship to address.</para>
        /// </param>
        /// ---
        /// <param name="shipToCity">
        /// <para>A <see cref="string"/> containing the </para>
        /// <para>name of city the package is being shipped to.</para>
        /// </param>
        /// ---
        /// <param name="shipToState">
        /// <para>
        ///  A <see cref="string"/> containing the 
        /// </para>
        /// <para>
        /// two letter abbreviation of the state 
        /// </para>
        /// <para>the package is being shipped to.
        /// </para>
        /// </param>
        /// ---
        /// <param name="shipToZip">
        /// <para>A <see cref="string"/> containing the </para>
        /// <para>zip code or postal code of the parcel destination.</para>
        /// </param>
        /// ---
        /// <param name="shipToCountry">
        /// <para>A <see cref="string"/> containing the </para>
        /// <para>name of the country the package is being shipped to.</para>
        /// </param>
        /// ---
        /// <param name="countryIsoType">
        /// <para>A country ISO type containing </para>
        /// <para>the ISO code of the country.</para>
        /// </param>
        /// ---
        /// <param name="actualWeight">
        /// <para>
        ///  A <see cref="decimal"/> containing the Weight
        /// </para>
        /// <para> of the package.</para>
        /// </param>
        /// ---
        /// <param name="length">
        /// <para>An <see cref="int"/> containing the</para>
        /// <para> longest side of the package.</para>
        /// </param>
        /// ---
        /// <param name="width">
        /// <para>An <see cref="int"/> containing the</para>
        /// <para> second longest side of the package.</para>
        /// </param>
        /// ---
        /// <param name="height">
        /// <para>An <see cref="int"/> containing the </para>
        /// <para>smallest side of the package.</para>
        /// </param>
        /// ---
        /// <param name="shipDate">
        /// <para>
        ///  A <see cref="DateTime"/> containing the
        /// </para>
        /// <para>date the package is booked for.</para>
        /// </param>
        /// ---
        /// <param name="freightClass">
        /// <para>Not Used.</para>
        /// </param>
        /// ---
        /// <param name="freightCompany">
        /// <para>Not Used.</para>
        /// </param>
        /// ---
        /// <param name="freightDiscount">
        /// <para>Not Used.</para>
        /// </param>
        /// ---
        /// <param name="freightTotalWeight">
        /// <para>Not Used.</para>
        /// </param>
        /// ---
        /// <param name="declaredValue">
        /// <para>
        ///  A <see cref="decimal"/> containing the
        /// </para>
        /// <para>
        /// declared value for shipping
        /// </para>
        /// <para>insurance.</para>
        /// </param>
        /// ---
        /// <param name="isResidential">
        /// <para>
        /// A <see cref="bool"/> flag indicating
        /// </para>
        /// <para>whether or not the package is being </para>
        /// <para>delivered to a residence or business.</para>
        /// </param>
        /// ---
        /// <param name="isSaturdayDelivery">
        /// <para>
        /// A <see cref="bool"/> flag indicating
        /// </para>
        /// <para>
        /// whether or not the package needs </para>
        /// <para>a saturday delivery quote.</para>
        /// </param>
        public override WeltaZo.Carriers.Rating.Calculators.IPackageRateCalculator CreateFreightPackageRateCalculator(
            string siteName, string carrierAbbreviation, string siteServiceCode, string siteAccountName,
            string siteAccountNumber, string shipToStreetAddress, string shipToCity, string shipToState,
            string shipToZip, string shipToCountry, WeltaZo.Integration.DataObjects.Rating.CountryIsoType countryIsoType,
            decimal actualWeight, int length, int width, int height, DateTime shipDate, string freightClass,
            string freightCompany, decimal freightDiscount, decimal freightTotalWeight, decimal declaredValue,
            bool isResidential, bool isSaturdayDelivery)
        {
            // The service is resolved from the site and service code. It supplies both the origin
            // country and the default account.
            var service = new NE.PS(siteName, siteServiceCode);
            var originCountry = service.Qc(countryIsoType);

            // When no account number is passed, the service's configured account number is used.
            // This covers both null and empty values.
            if (string.IsNullOrEmpty(siteAccountNumber))
            {
                siteAccountNumber = service.PW.SiteAccountNumber;
            }

            // The ship-weight calculator is looked up with the account number resolved above, so
            // the default account applies when none was passed.
            var shipWeight = CreateShipWeightCalculator(
                siteName, siteServiceCode, siteAccountNumber);
            
            // The freight parameters are accepted but never passed on. This carrier rates only by
            // parcel weight, dimensions and declared value.
            return new RrdPackageRating(
                siteName, siteServiceCode, carrierAbbreviation, siteAccountName, siteAccountNumber,
                shipToStreetAddress, shipToCity, shipToState, shipToZip, shipToCountry, originCountry, countryIsoType,
                actualWeight, length, width, height, shipDate, shipWeight, declaredValue,
                isResidential, isSaturdayDelivery);
        }
        #endregion Methods 
    }

    #endregion RrdRatingProvider
}
