/*
 * Carries a site's name, service code and account number, or a CarrierServiceInfo, straight
 * through to CarrierSiteBase.
 */
namespace FedExServiceAdapters
{
  internal class SiteAccountInfo : App.ServiceCaching.CarrierSiteBase
  {
    public SiteAccountInfo( string siteName, string siteServiceCode, string siteAccountNumber ) : base( siteName, siteServiceCode, siteAccountNumber )
    {
    }

    public SiteAccountInfo( RatingLookups.CarrierServiceInfo info ) : base( info )
    {
    }
  }
}
