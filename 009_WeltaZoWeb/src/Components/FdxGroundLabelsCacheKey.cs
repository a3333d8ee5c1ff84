/*
 * Cache key for one site's label mode per service; site "S" with FDXG gives
 * "FdxGroundLabelsCacheKey.S.FDXG.FdxGroundLabels", and Fetch reads SiteName and Service back.
 */
namespace WeltaZo.Web.Components
{
    internal class FdxGroundLabelsCacheKey : CacheKey
    {
        public FdxGroundLabelsCacheKey(string siteName,FdxGroundLabels.Services carrierService) :
            base(new string[] { siteName, carrierService.ToString(), "FdxGroundLabels" })
        {
            this.SiteName = siteName;
            this.Service = carrierService;
        }

        public string SiteName { get; private set; }
        public FdxGroundLabels.Services Service { get; private set; }
    }
}
