using System;
#if UNBUILT_NAMESPACES // no built file declares the namespaces of these using lines
using WeltaZo.Common.Cache;
#endif
using App.Shipping.Support;
using WeltaZo.Data;
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.Resources;

namespace WeltaZo.Carriers.Dalsalor
{
    /// <summary>
    /// Provides the latest version and description of rate files for the supported carrier
    /// </summary>
    /// <remarks>
    /// Currently supports DALSALOR carrier api 2018 rate files only.
    /// </remarks>
    internal class DalsalorRateFileVersion
    {
        #region Properties
        /// <summary>
        /// Gets the current version of the DALSALOR rate file
        /// </summary>
        public static string CurrentVersion
        {
            get
            {
                // Cached after the first load, so a version change in the table shows up only when
                // this cache entry is refreshed.
                return CacheAccessor.GetOrLoad<string>(new CacheKey("DALSALOR2018", "URCVersion"), LoadCurrentVersion);
            }
        }

        /// <summary>
        /// Gets the description of the current version of the DALSALOR rate file
        /// </summary>
        public static string CurrentVersionDescription
        {
            get
            {
                return CacheAccessor.GetOrLoad<string>(new CacheKey("DALSALOR2018", "URCVersionDescription"), LoadCurrentVersionDescription);
            }
        }

        /// <summary>
        /// Gets the current version of the DALSALOR rate file
        /// </summary>
        /// <param name="key">Cache key</param>
        /// <returns>Current version of the DALSALOR rate file</returns>
        private static string LoadCurrentVersion(CacheKey key)
        {
            // Takes the row whose effective range covers now; a null expiration date is replaced
            // by the same date, so an open-ended row always matches. Top 1 without an order means
            // overlapping rows give an arbitrary pick.
            string versionQuery = @"
                            select top 1  
	                            'URC' + VersionControl
                            from 
	                            rstRouteDALSALOR
                            where 
	                            ? between EffectiveDate and coalesce(ExpirationDate,?)";
            StatementParameters urcVersionDbParams = new StatementParameters();
            // The query uses positional placeholders, so the two parameters must be added in the
            // same order as the question marks.
            urcVersionDbParams.Add("@DateA", DateTime.Now);
            urcVersionDbParams.Add("@DateB", DateTime.Now);
            // No matching row gives a null scalar, and ToString on it throws.
            return Database.ExecuteScalar(DataSources.WeltaZo, versionQuery, urcVersionDbParams).ToString();
        }

        /// <summary>
        /// Gets the description of the current version of the DALSALOR rate file
        /// </summary>
        /// <param name="key">Cache key</param>
        /// <returns>Description of the current version of the DALSALOR rate file</returns>
        private static string LoadCurrentVersionDescription(CacheKey key)
        {
            string versionQuery = @"
                            select top 1  
                                VersionControl + ' ' + RIGHT('0' + RTRIM(MONTH(EffectiveDate)), 2) + '/' + cast(YEAR(EffectiveDate) as varchar)
                            from 
                                rstRouteDALSALOR
                            where 
                                ? between EffectiveDate and coalesce(ExpirationDate,?)";
            StatementParameters urcVersionDbParams = new StatementParameters();
            urcVersionDbParams.Add("@DateA", DateTime.Now);
            urcVersionDbParams.Add("@DateB", DateTime.Now);
            return Database.ExecuteScalar(DataSources.WeltaZo, versionQuery, urcVersionDbParams).ToString();
        }
        #endregion
    }
}
