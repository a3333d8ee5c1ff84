/*
 * Looks up PMD routing data for a service type and ZIP code and returns it as a PmdRoute, a plain
 * holder of the six columns read from rstRoutePmd. GetRoute returns null when no route matches, so
 * callers check the result before using it.
 */
using System;
using System.Data;


using WeltaZo.Integration.DataObjects;
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.DataObjects.Shipping;
using WeltaZo.Integration.Resources;
using WeltaZo.Management.PMD;
using WeltaZo.Data;

namespace WeltaZo.Management.PMD
{
    /// <summary>
    /// Static lookup only; the class keeps no state between calls.
    /// </summary>
    internal sealed class PmdRouteManager
    {
        #region Methods

        /// <summary>
        /// Only the first five characters of zipCode are compared, so "12345-6789" matches the
        /// stored ZIP "12345". A code shorter than five characters is compared as given.
        /// </summary>
        public static PmdRoute GetRoute(string serviceTypeCode, string zipCode)
        {
            string sqlQuery = @"
                        SELECT 
	                        ServiceTypeCode,
	                        ZipCode,
	                        CityName,
	                        SortCode,
	                        SaturdayDelivery,
	                        ExtendedArea
                        FROM 
	                        rstRoutePmd
                        WHERE 
	                        ServiceTypeCode = ? and
	                        ZipCode = LEFT(?,5)
                        ";

            StatementParameters sqlParameters = new StatementParameters();

            // Added in placeholder order: service type code, then ZIP code.
            sqlParameters.Add("@ServiceTypeCode", serviceTypeCode);
            sqlParameters.Add("@ZipCode", zipCode);

            using (IDataReader reader = Database.ExecuteReader(DataSources.WeltaZo, sqlQuery, sqlParameters))
            {
                // When no route matches, the result is null rather than an empty PmdRoute.
                if (!reader.Read())
                    return null;

                // The flag columns are read as integers, where 1 sets the property true and any
                // other number sets it false. Only the first matching row is used.
                return new PmdRoute
                {
                    ServiceTypeCode = reader["ServiceTypeCode"].ToString(),
                    CityName = reader["CityName"].ToString(),
                    ExtendedArea = Convert.ToInt32(reader["ExtendedArea"]) == 1,
                    SaturdayDelivery = Convert.ToInt32(reader["SaturdayDelivery"]) == 1,
                    SortCode = reader["SortCode"].ToString(),
                    ZipCode = reader["ZipCode"].ToString(),
                };
            }
        }
		#endregion
		
		#region Nested types

        /// <summary>
        /// Mutable data holder filled by GetRoute; each property just stores and returns its
        /// backing field, with no validation.
        /// </summary>
        internal class PmdRoute
        {
            private string serviceTypeCode;
            private string zipCode;
            private string cityName;
            private string sortCode;
            private bool saturdayDelivery;
            private bool extendedArea;

            public string ServiceTypeCode
            {
                get
                {
                    return serviceTypeCode;
                }
                set
                {
                    serviceTypeCode = value;
                }
            }

            public string ZipCode
            {
                get
                {
                    return zipCode;
                }
                set
                {
                    zipCode = value;
                }
            }

            public string CityName
            {
                get
                {
                    return cityName;
                }
                set
                {
                    cityName = value;
                }
            }

            public string SortCode
            {
                get
                {
                    return sortCode;
                }
                set
                {
                    sortCode = value;
                }
            }

            public bool SaturdayDelivery
            {
                get
                {
                    return saturdayDelivery;
                }
                set
                {
                    saturdayDelivery = value;
                }
            }

            public bool ExtendedArea
            {
                get
                {
                    return extendedArea;
                }
                set
                {
                    extendedArea = value;
                }
            }

            public PmdRoute() { }
        }
        #endregion
    }
}
