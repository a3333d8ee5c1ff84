/*
 * Cache key for account properties looked up by origin postal code. The base key gets three parts:
 * the rating application name, a fixed label and the postal code. The postal code is also kept in
 * FromZip so the loader can read it back from the key.
 */
using Fz;
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.Resources;

namespace WeltaZo.Carrier.Dhl
{
    internal class DhlAccountPropertiesCacheKey : App.Shipping.Support.CacheKey
    {
		private string fromZipValue;
        public DhlAccountPropertiesCacheKey(string fromZip): base(new string[]
                                             {
                                                 WeltaZo.Business.Rating.RatingDefaults.ApplicationName,
                                                 "DhlAccountProperties",
                                                 fromZip
                                             })
        {
            FromZip = fromZip;
        }
		public string FromZip
		{
			get
			{
				return fromZipValue;
			}
			set
			{
				fromZipValue = value;
			}
		}
    }
}
