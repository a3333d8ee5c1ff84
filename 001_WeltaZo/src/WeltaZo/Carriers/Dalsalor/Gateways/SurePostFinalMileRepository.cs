using System.Data;
using WeltaZo.Data;
using WeltaZo.Carriers.Dalsalor.Gateways.Models;
#if UNBUILT_NAMESPACES // no built file declares the namespaces of these using lines
using WeltaZo.Integration.DataObjects.Quoting;
#endif
using WeltaZo.Integration.DataObjects.Rating;
using WeltaZo.Integration.DataObjects.Shipping;
using WeltaZo.Integration.Exceptions;
using WeltaZo.Integration.Resources;

namespace WeltaZo.Carriers.Dalsalor.Gateways
{
    /// <summary>
    /// Holds only static lookups against the rstRouteDalsalorFMD table; the private constructor keeps it
    /// from being instantiated.
    /// </summary>
    internal sealed class SurePostFinalMileRepository
    {
        private SurePostFinalMileRepository()
        {
        }

        /// <summary>
        /// Retrieves the SurePost final mile post office box options for the consignee postal code.
        /// </summary>
        /// <param name="consigneeZip">the consignee postal code</param>
        /// <returns>a <see cref="SurePostFinalMileOptions"/> instance, or null when no match is found</returns>
        public static SurePostFinalMileOptions GetOptionsByPostalCodeOnly(string consigneeZip)
        {
            SurePostFinalMileOptions script;
            const string sql = @"
                        select 
                            ConsigneeZIPCode,
	                        PostOfficeFacilityType,
	                        PostOfficeAddress,
	                        PostOfficeCity,
	                        PostOfficeState,
	                        PostOfficeZIPCode 
                        from 
                            rstRouteDalsalorFMD 
                        where 
                            SourceKey = 'SPDPOBox' and ConsigneeZIPCode = left(?,5)";

            StatementParameters cmdParms = new StatementParameters();
            // The ZIP must be at least five characters, or Substring throws. For "30301-1234" only
            // "30301" is sent, and the SQL left(?,5) trims it again.
            cmdParms.Add("@consigneeZip", consigneeZip.Substring(0, 5));
            using (IDataReader dr = Database.ExecuteReader(DataSources.WeltaZo, sql, cmdParms))
            {
                // Returns null when nothing matches, so callers must check for null before using
                // the result.
                if (!dr.Read())
                {
                    return null;
                }
                script = new SurePostFinalMileOptions
                {
                    Carrier = Gateways.SurePostFinalMileDeliveryCarrier.USPS,
                    PostalCode = consigneeZip,
                    FacilityType = dr["PostOfficeFacilityType"].ToString(),
                    Address = dr["PostOfficeAddress"].ToString(),
                    City = dr["PostOfficeCity"].ToString(),
                    State = dr["PostOfficeState"].ToString(),
                    PostalCode2 = dr["PostOfficeZipCode"].ToString(),
                };
            }
            return script;
        }

        /// <summary>
        /// Accepts a row from any SourceKey for the ZIP. It picks the first by facility type, then
        /// SourceKey, so the result stays stable across calls. Returns null on no match.
        /// </summary>
        public static SurePostFinalMileOptions GetOptionsByOtherOptions(string consigneeZip)
        {
            SurePostFinalMileOptions options;
            const string sql = @"
                        select top 1
                            ConsigneeZIPCode,
	                        PostOfficeFacilityType,
	                        PostOfficeAddress,
	                        PostOfficeCity,
	                        PostOfficeState,
	                        PostOfficeZIPCode 
                        from 
                            rstRouteDalsalorFMD 
                        where 
                            ConsigneeZIPCode = left(?,5)
                        order by 
	                        PostOfficeFacilityType, SourceKey
                        ";
            StatementParameters cmdParms = new StatementParameters();
            cmdParms.Add("@consigneeZip", consigneeZip.Substring(0, 5));
            using (IDataReader dr = Database.ExecuteReader(DataSources.WeltaZo, sql, cmdParms))
            {
                if (!dr.Read())
                {
                    return null;
                }
                options = new SurePostFinalMileOptions
                {
                    Carrier = SurePostFinalMileDeliveryCarrier.USPS,
                    PostalCode = dr["ConsigneeZIPCode"].ToString(),
                    FacilityType = dr["PostOfficeFacilityType"].ToString(),
                    Address = dr["PostOfficeAddress"].ToString(),
                    City = dr["PostOfficeCity"].ToString(),
                    State = dr["PostOfficeState"].ToString(),
                    PostalCode2 = dr["PostOfficeZipCode"].ToString()
                };
            }
            return options;
        }

        /// <summary>
        /// Looks only at SourceKey 'SPD100' rows and never returns null.
        /// </summary>
        public static SurePostFinalMileOptions GetOptionsByLocationSource(string consigneeZip)
        {
            const string sql = @"
                    select 
	                    ConsigneeZIPCode,
	                    PostOfficeFacilityType,
	                    PostOfficeAddress,
	                    PostOfficeCity,
	                    PostOfficeState,
	                    PostOfficeZIPCode
                    from 
	                    rstRouteDalsalorFMD 
                    where 
	                    ConsigneeZIPCode = ? and 
	                    SourceKey = 'SPD100' 
                    ";

            StatementParameters cmdParms = new StatementParameters();
            cmdParms.Add("@ConsigneeZIPCode", consigneeZip.Substring(0, 5));
            using (IDataReader record = Database.ExecuteReader(DataSources.WeltaZo, sql, cmdParms))
            {
                // With no matching row, the result falls back to DALSALOR delivery and leaves every
                // address field null.
                if (!record.Read())
                {
                    return new SurePostFinalMileOptions { Carrier = Gateways.SurePostFinalMileDeliveryCarrier.DALSALOR };
                }
                return new SurePostFinalMileOptions
                {
                    Carrier = SurePostFinalMileDeliveryCarrier.USPS,
                    PostalCode = consigneeZip,
                    FacilityType = record["PostOfficeFacilityType"].ToString(),
                    Address = record["PostOfficeAddress"].ToString(),
                    City = record["PostOfficeCity"].ToString(),
                    State = record["PostOfficeState"].ToString(),
                    PostalCode2 = record["PostOfficeZipCode"].ToString()
                };
            }
        }
    }
}
