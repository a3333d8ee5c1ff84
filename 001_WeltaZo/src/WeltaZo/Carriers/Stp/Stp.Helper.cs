using WeltaZo.Carriers.Stp.Proxy;
#if UNBUILT_NAMESPACES // no built file declares the namespaces of these using lines
using WeltaZo.Integration.Cache;
#endif
using WeltaZo.Integration.Common.Reflection;

namespace WeltaZo.Carriers.Stp
{
    internal class StampsKey
    {
        private string id;
        private string serviceType;
        private string packageType;

        public StampsKey()
        {
        }

        public string Id
        {
            get { return id; }
            set { id = value; }
        }
        public string ServiceType
        {
            get { return serviceType; }
            set { serviceType = value; }
        }
        public PackageTypeV11 StampsPackageType
        {
            // An unrecognised or missing package type maps to Package rather than failing.
            get { return PackageType.ToEnum<PackageTypeV11>(PackageTypeV11.Package); }
        }
        public string PackageType
        {
            get { return packageType; }
            set { packageType = value; }
        }
        public Proxy.ServiceType StampsServiceType
        {
            // An unrecognised service type maps to Unknown instead of throwing.
            get { return ServiceType.ToEnum<Proxy.ServiceType>(Proxy.ServiceType.Unknown); }
        }
    }
}
