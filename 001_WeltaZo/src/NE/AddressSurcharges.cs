using System;
using System.Collections.Generic;
using WeltaZo.Carriers.Dalsalor.Services.RatingWorkers;
using WeltaZo.Data;
using WeltaZo.Integration.DataObjects.Rating;
using WeltaZo.Integration.Resources;

namespace NE
{
    /// <summary>
    /// The surcharges that a carrier service charges for a ship-to address (delivery area surcharges
    /// and the like), from the area surcharge zip codes: those of the address's zip in effect on the
    /// ship date.
    /// </summary>
    internal static class AddressSurcharges
    {
        public static List<SpecialServiceInfo> GetSurcharges(string siteName, string carrierAbbreviation, string serviceCode, AddressInfo address, DateTime? shipDate)
        {
            var surcharges = new List<SpecialServiceInfo>();
            if (address == null || string.IsNullOrEmpty(address.Zip))
            {
                return surcharges;
            }

            const string query = @"select distinct t.SpecialServiceName
                from rstAreaSurcharge t
                    inner join rstCarrierServices cs on cs.CarrierServiceID = t.CarrierService_Id and cs.ServiceCode = ?
                    inner join rstCarriers c on c.CarrierID = cs.Carrier_ID and c.CarrierAbbreviation = ?
                where t.ShipToZip = ? and t.SpecialServiceName is not null
                    and (t.EffectiveDateEnd is null or t.EffectiveDateEnd >= ?)";
            var parameters = new StatementParameters();
            parameters.Add("@serviceCode", serviceCode);
            parameters.Add("@carrierAbbreviation", carrierAbbreviation);
            parameters.Add("@zip", new at.ZipCodeInfo(address.Zip).Base);
            parameters.Add("@shipDate", (shipDate ?? DateTime.Today).Date);
            using (var reader = Database.ExecuteReader(DataSources.WeltaZo, query, parameters))
            {
                while (reader.Read())
                {
                    surcharges.Add(new SpecialServiceInfo(reader.GetString(0), null, null, null, null));
                }
            }
            return surcharges;
        }
    }
}
