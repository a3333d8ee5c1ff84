using System.Linq;
using WeltaZo.Integration.DataObjects.Management;

namespace at
{
    /// <summary>
    /// The shared store of sites: dK is the one instance, eA a site by name with its accounts, ea
    /// the workstations.
    /// </summary>
    internal class dD
    {
        public static readonly dD dK = new dD();

        private readonly WorkstationAccess workstations = new WorkstationAccess();

        public WeltaZo.Integration.Managers.Site eA(string siteName)
        {
            return new WeltaZo.Integration.Managers.Site(siteName);
        }

        public WorkstationAccess ea
        {
            get { return this.workstations; }
        }

        /// <summary>
        /// Drops what the store read from the licence, so the next read takes the new licence file.
        /// </summary>
        public void eb()
        {
            System.Configuration.ConfigurationManager.RefreshSection(WeltaZo.Integration.Resources.LicenseConfigSection.SectionName);
            // A web application under Mono keeps the configuration it has read (its RefreshSection does nothing):
            // its caches are dropped, so that the next read takes web.config and the licence file afresh.
            foreach (string cache in new[] { "configurations", "sectionCache" })
            {
                object value = typeof(System.Web.Configuration.WebConfigurationManager).GetField(cache, System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic)?.GetValue(null);
                value?.GetType().GetMethod("Clear", System.Type.EmptyTypes)?.Invoke(value, null);
            }
        }

        internal class WorkstationAccess
        {
            /// <summary>
            /// The workstation of that name, or null when none is registered.
            /// </summary>
            public Workstation dwI(string workstationName)
            {
                var filter = new WorkstationFilterParameter { WorkstationFilterAttribute = WorkstationFilterAttribute.WorkstationName, WorkstationFilterValue = workstationName };
                return DataAccess.ManagementDataManager.GetWorkstations(new[] { filter }).FirstOrDefault();
            }
        }
    }
}
