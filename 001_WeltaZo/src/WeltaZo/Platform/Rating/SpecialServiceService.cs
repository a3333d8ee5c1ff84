using System.Collections.Generic;
using System.Data;
using Bx;
using WeltaZo.Data;
using WeltaZo.Integration.DataObjects.Shipping;
using WeltaZo.Integration.Resources;

namespace WeltaZo.Platform.Rating
{
    /// <summary>
    /// The special services that a site service always carries (active and required at the site).
    /// </summary>
    internal static class SpecialServiceService
    {
        public static List<SpecialService> RetrieveRequiredSpecialServices(string siteName, SiteService siteService)
        {
            const string sql = @"
                select 
                    rstSpecialServices.SpecialServiceName
                from
                    rstSites 
                    inner join rstSiteServices on SiteId = rstSiteServices.Site_Id 
                    inner join rstSiteSpecialServices on SiteServiceId = rstSiteSpecialServices.SiteService_Id and rstSiteSpecialServices.Active = 1 and rstSiteSpecialServices.Required = 1
                    inner join rstCarrierServicesSpecialServices on CarrierServiceSpecialServiceId = rstSiteSpecialServices.CarrierServiceSpecialService_Id
                    inner join rstSpecialServices on SpecialServiceId = rstCarrierServicesSpecialServices.SpecialService_Id
                where 
                    SiteName = @siteName and 
                    SiteServiceCode = @siteServiceCode
                ";
            StatementParameters parameters = new StatementParameters()
                .Add("@siteName", siteName)
                .Add("@siteServiceCode", siteService.SiteServiceCode);
            List<SpecialService> result = new List<SpecialService>();
            using (DatabaseClient client = new DatabaseClient(DataSources.WeltaZo))
            using (IDataReader reader = client.ExecuteReader(sql, parameters))
            {
                while (reader.Read())
                {
                    result.Add(new SpecialService
                    {
                        SiteName = siteName,
                        SiteService = siteService,
                        SpecialServiceName = reader["SpecialServiceName"].ToString(),
                        IsActive = true,
                        IsRequired = true
                    });
                }
            }
            return result;
        }
    }
}
