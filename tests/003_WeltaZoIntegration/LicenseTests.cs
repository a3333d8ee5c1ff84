using WeltaZo.Integration.Resources;
using Xunit;

namespace WeltaZo.Tests.Integration
{
    public class LicenseTests
    {
        [Fact]
        public void NoLicenceSectionMeansNoLicence()
        {
            // Management (CompanyController.HasLicense) treats a null licence as none installed.
            Assert.Null(WeltaZoConfig.GetLicenseInfo());
        }
    }
}
