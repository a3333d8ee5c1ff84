using WeltaZo.Core;
using WeltaZo.Integration.DataObjects.Shipping;
using WeltaZo.Integration.Resources;
using System;
using System.Collections.Generic;
using System.Data.OleDb;

namespace WeltaZo.Integration
{
    /// <summary>
    /// Provides methods to interact with Rate Based Special Services.
    /// </summary>
	internal sealed class RateBasedSpecialService
	{
		/// <summary>
		/// A private constructor keeps this class from being created; every member is static.
		/// </summary>
		private RateBasedSpecialService()
		{
		}

		/// <summary>
		/// Gets a <see cref="SpecialService"/> that matches the given service name.
		/// </summary>
		/// <param name="siteName">Name of the Site for which to retrieve services.</param>
		/// <param name="carrierAbbreviation">CarrierAbbreviation used for filtering services.</param>
		/// <param name="siteServiceCode">SiteServiceCode used for filtering services.</param>
		/// <param name="specialServiceName">Specical service name to retrieve.</param>
		/// <returns>If a <see cref="SpecialService"/> is found with the given criteria, the <see cref="SpecialService"/>
		/// is returned.  Otherwise, <see langword="null"/>.</returns>
		public static SpecialService GetSpecialService(string siteName, string carrierAbbreviation, string siteServiceCode, string specialServiceName)
		{
			// The transaction filters on all four values together. Its result is null when nothing
			// matches.
			SelectSpecialServiceTransaction dxTransaction = new SelectSpecialServiceTransaction(siteName, carrierAbbreviation, siteServiceCode, specialServiceName);
			return dxTransaction.Execute();
		}

		/// <summary>
		/// Returns a collection of filtered special services.
		/// </summary>
		/// <param name="filter">an array of <see cref="SpecialServiceFilterParameter"/> used to filter the special services returned from the datasource.</param>
		/// <param name="requiredOnly">Indicates whether only required special services should be returned.</param>
		/// <param name="includeInactive">Indicates whether inactive special services should be returned.</param>
		/// <param name="specialServiceType">an optional special service type to filter the returned records.</param>
		/// <returns>
		/// A list of filtered <see cref="SpecialService"/>s.
		/// </returns>
		public static List<SpecialService> GetSpecialServices(SpecialServiceFilterParameter[] filter, bool requiredOnly, bool includeInactive, SpecialServiceType? specialServiceType)
		{
            // This passes straight to the shared manager. Unlike GetSiteServiceSpecialServices,
            // these results are not cached.
            return SpecialServiceManager.Instance.GetSpecialServices(filter, requiredOnly, includeInactive, specialServiceType);
		}

	    /// <summary>
	    /// Returns a collection of special services available for the given site service.
	    /// </summary>
        /// <param name="siteName"> The name of the site;  This determinse the database the Rate-Based Special Service will beQueried from.</param>
	    /// <param name="service">The service for which to retrieve special services.</param>
	    /// <returns></returns>
	    /// <exception cref="NullReferenceException">If <paramref name="service"/> is null.</exception>
	    public static List<SpecialService> GetSiteServiceSpecialServices(string siteName, SiteService service)
		{
			// The cache key is the site name plus the SiteServiceCode. An entry expires one hour
			// after it is loaded, so changes in the data source can take up to an hour to show. A
			// null service throws before the cache is touched.
			return Caching.Get<List<SpecialService>>(new SpecialServiceKey(siteName, service.SiteServiceCode), LoadSpecialServices, DateTime.Now.AddHours(1));
		}

		/// <summary>
		/// This serves as a Caching Facade to get the cached special services based on a specialservicekey.
		/// </summary>
		/// <param name="key">The BaseKey instance that should be of type SpecialServiceKey</param>
		/// <returns>A list of special services.</returns>
		private static List<SpecialService> LoadSpecialServices(BaseKey key)
		{
			// The cache hands back the key as a BaseKey. Any other key type gives an empty list
			// instead of a query.
			if (key is SpecialServiceKey specialServiceKey)
			{
				return SpecialServiceManager.Instance.GetSiteServiceSpecialServices(specialServiceKey.SiteName, specialServiceKey.SiteServiceCode);
			}

			// An empty list, not null, lets callers iterate without a null check.
			return new List<SpecialService>();
		}

        /// <summary>
        /// Returns the Service Code list for special service based on Carrier, Service code, residential flag and signature options
        /// </summary>
        /// <param name="carrierAbbreviation"></param>
        /// <param name="serviceCode"></param>
        /// <param name="isResidential"></param>
        /// <param name="signatureOption"></param>
        /// <returns></returns>
		/// <exception cref="OleDbException"></exception>
        /// <exception cref="InvalidOperationException"/>
        /// <exception cref="CoreException"/>
        /// <exception cref="DataException"/>
        public static string GetSignatureOptionServiceCode(string carrierAbbreviation, string serviceCode, bool isResidential, SignatureOption signatureOption)
        {
            var spName = "pelreto_SelectSignatureOptionSpecialService";

            // A new connection is opened and disposed for each call. It is not kept open between
            // lookups.
            using (var connection = new OleDbConnection(DataSources.WeltaZo))
            {
                connection.Open();

                using (var command = new OleDbCommand(spName, connection))
                {
                    command.CommandType = System.Data.CommandType.StoredProcedure;
                    // OLE DB binds stored procedure parameters by position, not by name. These
                    // four must stay in the order the procedure declares them.
                    command.Parameters.AddWithValue("@carrierAbbreviation", carrierAbbreviation);
                    command.Parameters.AddWithValue("@serviceCode", serviceCode);
                    command.Parameters.AddWithValue("@isResidential", isResidential);
                    // The enum is sent by its name, so renaming a SignatureOption member changes
                    // which row matches.
                    command.Parameters.AddWithValue("@signatureOption", signatureOption.ToString());
                    using (var rowCollection = command.ExecuteReader())
                    {
                        // When no row matches, the result is an empty string, not null.
                        if (!rowCollection.Read())
                        {
                            return string.Empty;
                        }
                        // Only the first column of the first row is read; any further rows are
                        // ignored. A DBNull value also comes back as an empty string.
                        return rowCollection[0].ToString();
                    }
                }
            }
        }
	}
}
