namespace WeltaZoServices.Rating
{
    using WeltaZo.Integration.DataObjects.Shipping;
    using WeltaZo.Integration.Resources;
    using WeltaZoServices.Common;
    using WeltaZo.Data;
    using App.Shipping.Support;
    using System;

    /// <summary>
    /// Confirms that a freight carrier publishes a rate from the named site's ZIP to the
    /// destination ZIP, for the freight class, on the ship date. The caller gets no value back: the
    /// check either passes quietly or throws.
    /// </summary>
    internal sealed class FreightServiceValidator
    {
        private FreightServiceValidator()
        {
        }

        /// <summary>
        /// Throws a CarrierServiceNotAvailableToDestination exception, with serviceCode as its
        /// argument, when no published rate row matches. serviceCode is used only in that message
        /// and not in the lookup itself.
        /// </summary>
        public static void EnsureServiceAvailable(string siteName, string serviceCode, string freightCompany, Address destination, DateTime shipDate, string freightClass)
        {

            // The placeholders are positional '?' markers, so the parameter names below are not
            // used for matching. Only the order in which parameters are added binds them: site,
            // company, class twice, ZIP twice, date twice. Reordering either the SQL or the
            // Add calls silently binds the wrong values.
            string query =
            @"if exists(select 
	                           1
                            from 
	                            rstFreightPubRates 
	                            inner join 
	                            (
		                            select 
			                            SiteZip 
		                            from 
			                            rstSites 
		                            where 
			                            SiteName = ?
                            ) origin on OriginZipStart <= origin.SiteZip and OriginZipEnd >= origin.SiteZip
                            where 
	                            FreightCompany = ? and 
                                FreightClass = case when len(?) = 0 then FreightClass else ? end and
	                            replace(ShipToZipStart,space(1),space(0)) <= ? and replace(ShipToZipEnd ,space(1),space(0))>= ? and
                                (ExpirationDate is null or (EffectiveDate <= ? and ExpirationDate >= ?))
                            ) begin 
                                select 1 as result
                        end else begin 
                                select 0 as result
                        end
                        ";
            // Range bounds are compared as strings, so both sides must have the same width. Spaces
            // are stripped from the stored bounds in SQL, and the destination is normalised to
            // five characters here.
            string destinationZip = DetermineDestinationZipCode(destination);
            StatementParameters parameters = new StatementParameters();
            parameters.Add("@SiteName", siteName);
            parameters.Add("@FreightCompany", freightCompany);
            // The class is passed twice because the CASE reads it once for the length test and
            // once as the value. An empty or null class makes len(?) = 0, so every freight class
            // matches.
            parameters.Add("@FreightClassA", freightClass ?? string.Empty);
            parameters.Add("@FreightClassB", freightClass ?? string.Empty);

            parameters.Add("@ShipToZipA", destinationZip);
            parameters.Add("@ShipToZipB", destinationZip);
            // A rate row with no expiration date matches on any ship date, even one before its
            // effective date. A row with an expiration date matches only when the ship date falls
            // between the effective and expiration dates, inclusive.
            parameters.Add("@ShipDateA", shipDate);
            parameters.Add("@ShipDateB", shipDate);
            // The batch always selects exactly one row holding 1 or 0, so the cast to int sees an
            // integer from the script, not a null.
            if ((int)Database.ExecuteScalar(DataSources.WeltaZo, query, parameters) == 0)
            {
                throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.Rating.CarrierServiceNotAvailableToDestination, new object[] { serviceCode });
            }
        }

        /// <summary>
        /// Left-pads to five and keeps the first five characters. For example, "123" becomes
        /// "00123", and "12345-6789" becomes "12345". Anything failing the ShipmentHelpers.IsNotNull check
        /// is returned unchanged.
        /// </summary>
        private static string DetermineDestinationZipCode(Address address)
        {
            string postalCode = ShipmentHelpers.TrimmedString(address.PostalCode);
            if (ShipmentHelpers.IsNotNull(postalCode))
            {
                return postalCode.PadLeft(5, '0').Substring(0, 5);
            }
            return postalCode;
        }
    }
}
