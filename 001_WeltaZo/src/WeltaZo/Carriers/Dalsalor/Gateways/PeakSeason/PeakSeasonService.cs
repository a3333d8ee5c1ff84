using System;
using System.Collections.Generic;
using System.Data;
using At.Field.Utility;
using WeltaZo.Integration.Resources;
using WeltaZo.Shipping.Models;

namespace WeltaZo.Carriers.Dalsalor.Gateways.PeakSeason
{
    internal sealed class PeakSeasonService
    {
        /// <summary>
        /// The stored procedure's scalar is treated as an int flag. Null, DBNull or an empty result
        /// means no surcharge applies.
        /// </summary>
        public static bool IsSeasonalSurchargeInEffect(string serviceTypeCode, DateTime shipDate)
        {
            using (DataRepository repo = new DataRepository(DataSources.WeltaZo))
            {
                const string USP_SEASONAL_SURCHARGE_CHECK = "pelreto_SeasonalSurchargeInEffect";

                CommandParameters cmdParms = new CommandParameters();
                cmdParms.AddInputParameter("@carrierAbbreviation", "DALSALOR");
                cmdParms.AddInputParameter("@serviceTypeCode", serviceTypeCode);
                cmdParms.AddInputParameter("@shipDate", shipDate);
                object value = repo.ExecuteScalar(USP_SEASONAL_SURCHARGE_CHECK, cmdParms);
                if (null == value || value == DBNull.Value || value.ToString().Length == 0)
                {
                    return false;
                }
                return (int)value > 0;
            }

        }


        /// <summary>
        /// Maps the state to a surcharge region code. Any state other than AK, HI or PR, including
        /// null, falls into "US48".
        /// </summary>
        public static string DetermineStateOrProvinceForSurcharge(WeltaZo.Integration.DataObjects.Rating.AddressInfo location)
        {
            if (location.State == "AK")
            {
                return "USAK";
            }
            if (location.State == "HI")
            {
                return "USHI";
            }
            if (location.State == "PR")
            {
                return "PR";
            }
            return "US48";
        }


        /// <summary>
        /// Retrieves a collection of peak season surcharges on the DALSALOR system
        /// </summary>
        public static IEnumerable<DalsalorPeakSeasonSurcharge> RetrievePeakSeasonSurcharges(string originCode, string destinationCode, string serviceTypeCode, DateTime shipDate, bool isResidential, bool hasAdditionalHandling, bool hasLargePackageSurcharge)
        {
            return PerformRetrieval(originCode, destinationCode, serviceTypeCode, shipDate, isResidential, hasAdditionalHandling, hasLargePackageSurcharge);
        }
        /// <summary>
        /// Does the same as RetrievePeakSeasonSurcharges. Both delegate to PerformRetrieval.
        /// </summary>
        public static IEnumerable<DalsalorPeakSeasonSurcharge> SelectPeakSeasonSurcharges(string originCode, string destinationCode, string serviceTypeCode, DateTime shipDate, bool isResidential, bool hasAdditionalHandling, bool hasLargePackageSurcharge)
        {
            return PerformRetrieval(originCode, destinationCode, serviceTypeCode, shipDate, isResidential, hasAdditionalHandling, hasLargePackageSurcharge);
        }
        private static IEnumerable<DalsalorPeakSeasonSurcharge> PerformRetrieval(string originCode, string destinationCode, string serviceTypeCode, DateTime shipDate, bool isResidential, bool hasAdditionalHandling, bool hasLargePackageSurcharge)
        {
            using (DataRepository repo = new DataRepository(DataSources.WeltaZo))
            {
                const string USP_SEASONAL_SURCHARGE_CHECK = "pelreto_SelectDalsalorPeakSeasonSurcharge";

                CommandParameters cmdParms = new CommandParameters();
                cmdParms.AddInputParameter("@originCode", originCode);
                cmdParms.AddInputParameter("@destinationCode", destinationCode);
                cmdParms.AddInputParameter("@serviceTypeCode", serviceTypeCode);
                cmdParms.AddInputParameter("@shipDate", shipDate);
                cmdParms.AddInputParameter("@isResidential", isResidential);
                cmdParms.AddInputParameter("@hasAdditionalHandling", hasAdditionalHandling);
                cmdParms.AddInputParameter("@hasLargePackageSurcharge", hasLargePackageSurcharge);
                using (IDataReader reader = repo.ExecuteReader(USP_SEASONAL_SURCHARGE_CHECK, cmdParms))
                {
                    List<DalsalorPeakSeasonSurcharge> peakSeasonSurcharge = new List<DalsalorPeakSeasonSurcharge>();
                    while (reader.Read())
                    {
                        var model = new DalsalorPeakSeasonSurcharge
                        {
                            Name = reader["SpecialServiceName"].ToString(),
                            Code = reader["AccessoryCode"].ToString(),
                            Method = reader["CalculationMethod"].ToString(),
                            Destination = reader["DestinationCode"].ToString(),
                            EndDate = DataTypeConverter.ToDateTime(reader["EndDate"]),
                            EndWeight = DataTypeConverter.ToDecimal(reader["EndWeightRange"].ToString(), 999.99M),
                            FlatRate = ValueOrDefault(reader["FlatRate"].ToString(), 0.0M),
                            MaximumRate = ValueOrDefault(reader["MaximumRate"].ToString(), -1.0M),
                            MinimumRate = ValueOrDefault(reader["MinimumRate"].ToString(), -1.0M),
                            MultiplierRate = ValueOrDefault(reader["MultiplierRate"].ToString(), -1.0M),
                            Origin = reader["OriginCode"].ToString(),
                            ServiceType = reader["ServiceTypeCode"].ToString(),
                            StartDate = DataTypeConverter.ToDateTime(reader["StartDate"]),
                            StartWeight = DataTypeConverter.ToDecimal(reader["StartWeightRange"].ToString(), 0.0M),
                        };
                        peakSeasonSurcharge.Add(model);
                    }
                    // The list is fully read before the reader and connection are disposed. When
                    // no rows match, an empty list comes back rather than null.
                    return peakSeasonSurcharge;
                }
            }
        }

        private static decimal ValueOrDefault(string result, decimal defaultAmount)
        {
            return DataTypeConverter.ToDecimal(result, defaultAmount);
        }
    }
}
