using System;
using System.Collections.Generic;
using System.Data;
#if UNBUILT_NAMESPACES // no built file declares the namespaces of these using lines
using At.Field.Utility;
#endif
using WeltaZo.Integration.Resources;
#if UNBUILT_NAMESPACES // no built file declares the namespaces of these using lines
using WeltaZo.Shipping.Models;
#endif
using App.Shipping.Support;
using Bx;
using WeltaZo.Data;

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
            using (DatabaseClient repo = new DatabaseClient(DataSources.WeltaZo))
            {
                const string USP_SEASONAL_SURCHARGE_CHECK = "pelreto_SeasonalSurchargeInEffect";

                StatementParameters cmdParms = new StatementParameters();
                cmdParms.Add("@carrierAbbreviation", "DALSALOR");
                cmdParms.Add("@serviceTypeCode", serviceTypeCode);
                cmdParms.Add("@shipDate", shipDate);
                object value = repo.ExecuteScalarProcedure(USP_SEASONAL_SURCHARGE_CHECK, cmdParms);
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
        public static IEnumerable<Zd.PeakSeasonSurcharge> RetrievePeakSeasonSurcharges(string originCode, string destinationCode, string serviceTypeCode, DateTime shipDate, bool isResidential, bool hasAdditionalHandling, bool hasLargePackageSurcharge)
        {
            return PerformRetrieval(originCode, destinationCode, serviceTypeCode, shipDate, isResidential, hasAdditionalHandling, hasLargePackageSurcharge);
        }
        /// <summary>
        /// Does the same as RetrievePeakSeasonSurcharges. Both delegate to PerformRetrieval.
        /// </summary>
        public static IEnumerable<Zd.PeakSeasonSurcharge> SelectPeakSeasonSurcharges(string originCode, string destinationCode, string serviceTypeCode, DateTime shipDate, bool isResidential, bool hasAdditionalHandling, bool hasLargePackageSurcharge)
        {
            return PerformRetrieval(originCode, destinationCode, serviceTypeCode, shipDate, isResidential, hasAdditionalHandling, hasLargePackageSurcharge);
        }
        private static IEnumerable<Zd.PeakSeasonSurcharge> PerformRetrieval(string originCode, string destinationCode, string serviceTypeCode, DateTime shipDate, bool isResidential, bool hasAdditionalHandling, bool hasLargePackageSurcharge)
        {
            using (DatabaseClient repo = new DatabaseClient(DataSources.WeltaZo))
            {
                const string USP_SEASONAL_SURCHARGE_CHECK = "pelreto_SelectDalsalorPeakSeasonSurcharge";

                StatementParameters cmdParms = new StatementParameters();
                cmdParms.Add("@originCode", originCode);
                cmdParms.Add("@destinationCode", destinationCode);
                cmdParms.Add("@serviceTypeCode", serviceTypeCode);
                cmdParms.Add("@shipDate", shipDate);
                cmdParms.Add("@isResidential", isResidential);
                cmdParms.Add("@hasAdditionalHandling", hasAdditionalHandling);
                cmdParms.Add("@hasLargePackageSurcharge", hasLargePackageSurcharge);
                using (IDataReader reader = repo.ExecuteReaderProcedure(USP_SEASONAL_SURCHARGE_CHECK, cmdParms))
                {
                    List<Zd.PeakSeasonSurcharge> peakSeasonSurcharge = new List<Zd.PeakSeasonSurcharge>();
                    while (reader.Read())
                    {
                        var model = new Zd.PeakSeasonSurcharge
                        {
                            SpecialServiceName = reader["SpecialServiceName"].ToString(),
                            AccessoryCode = reader["AccessoryCode"].ToString(),
                            CalculationMethod = reader["CalculationMethod"].ToString(),
                            DestinationCode = reader["DestinationCode"].ToString(),
                            EndDate = ShipmentHelpers.fq(reader["EndDate"], DateTime.MaxValue),
                            EndWeight = ShipmentHelpers.fs(reader["EndWeightRange"].ToString(), 999.99M),
                            FlatRate = ValueOrDefault(reader["FlatRate"].ToString(), 0.0M),
                            MaximumRate = ValueOrDefault(reader["MaximumRate"].ToString(), -1.0M),
                            MinimumRate = ValueOrDefault(reader["MinimumRate"].ToString(), -1.0M),
                            MultiplierRate = ValueOrDefault(reader["MultiplierRate"].ToString(), -1.0M),
                            OriginCode = reader["OriginCode"].ToString(),
                            ServiceTypeCode = reader["ServiceTypeCode"].ToString(),
                            StartDate = ShipmentHelpers.fq(reader["StartDate"], DateTime.MinValue),
                            StartWeight = ShipmentHelpers.fs(reader["StartWeightRange"].ToString(), 0.0M),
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
            return ShipmentHelpers.fs(result, defaultAmount);
        }
    }
}
