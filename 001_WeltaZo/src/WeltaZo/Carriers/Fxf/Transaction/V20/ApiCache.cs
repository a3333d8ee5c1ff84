using System.IO;
using System.Web.Caching;
using System.Web;

namespace WeltaZo.Carriers.Fxf.Transaction.V20
{
    /// <summary>
    /// caches data that should be cleared per shipment request
    /// where other caches store data for the entire host application
    /// </summary>
    internal class ApiCache : CacheBase
    {
        /// <summary>
        /// Backing field for FwsImageUploadAccounts.
        /// </summary>
        private string m_FwsImageUploadAccounts;

        /// <summary>
        /// create new instance
        /// </summary>
        public ApiCache()
            : base(new string[] { "FwsImageUploadAccounts" })
        {
            
        }

        /// <summary>
        /// filesystem dependency for the upload accounts file
        /// </summary>
        public override CacheDependency CreateDependency()
        {
            // A dependency can only watch an existing file. Before the first write, the base
            // dependency is used, so a later file creation does not by itself clear a cached empty
            // list.
            if (File.Exists(ProviderShipmentApis.UploadImageAccountsFile))
                return new CacheDependency(ProviderShipmentApis.UploadImageAccountsFile);

            return base.CreateDependency();
        }

        /// <summary>
        /// list of FedEx account numbers that
        /// requests have been made for in the current folder
        /// </summary>
        public string FwsImageUploadAccounts { get => m_FwsImageUploadAccounts; set => m_FwsImageUploadAccounts = value; }
    }
}
