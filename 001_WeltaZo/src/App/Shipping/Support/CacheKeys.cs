using System.IO;
using WeltaZo.Integration.DataObjects.Shipping;

namespace App.Shipping.Support
{
    internal class FileCacheKey : CacheKey
    {
        private readonly FileInfo file;

        /// <summary>
        /// A relative path resolves against the current directory, so the same text can yield
        /// different keys.
        /// </summary>
        public FileCacheKey(string path) : this(new FileInfo(path)) { }

        public FileCacheKey(FileInfo item) : base(new string[]{item.FullName})
        {
            file = item;
        }

        /// <summary>
        /// Returns the full path alone, without the "FileCacheKey." prefix that the base class
        /// adds.
        /// </summary>
        public override string ToString()
        {
            return file.FullName;
        }
    }

    internal class PackageLabelCacheKey : CacheKey
    {
        /// <summary>
        /// A null id throws before the base constructor runs.
        /// </summary>
        public PackageLabelCacheKey(PackageIdentifier id) : this(id.SiteName, id.OrderNumber, id.ShipmentNumber, id.PackageNumber)
        {
        }

        /// <summary>
        /// ("S1","O9","2",3) gives "PackageLabelCacheKey.PackageLabel.S1.O9.2.3".
        /// </summary>
        public PackageLabelCacheKey(string siteName, string orderNumber, string shipmentNumber, int packageNumber)
                    : base(new string[]
            {
                "PackageLabel",
                siteName,
                orderNumber,
                shipmentNumber,
                packageNumber.ToString()
            })
        {
            this.siteName = siteName;
            this.orderNumber = orderNumber;
            this.shipmentNumber = shipmentNumber;
            // Stored as text, in the same form it takes in the key.
            this.packageNumber = packageNumber.ToString();
        }

        private readonly string siteName;

        private readonly string orderNumber;

        private readonly string shipmentNumber;

        private readonly string packageNumber;

        public string SiteName { get { return this.siteName; } }

        public string OrderNumber { get { return this.orderNumber; } }

        public string ShipmentNumber { get { return this.shipmentNumber; } }

        public string PackageNumber { get { return this.packageNumber; } }
    }
}
