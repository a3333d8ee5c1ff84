/*
 * Provider whose credentials come from the certification settings rather than from the caller. It
 * uses the first entry whose abbreviation matches, ignoring case. A missing or disabled entry
 * leaves UserName and Password null, and the test endpoint is set either way.
 */
using System;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using WeltaZo.Integration.Resources;
using WeltaZo.Integration.DataObjects.Management;

namespace WeltaZo.Carrier.Dhl
{
    internal class DhlCertificationProvider : DhlProvider
    {
        public DhlCertificationProvider()
        {
            CertificationInfo info = WeltaZoConfig.GetCertificationInfo().ToList().FirstOrDefault(c => c.Abbreviation.Equals("DHL", StringComparison.CurrentCultureIgnoreCase));
            if (info != null && info.Enabled)
            {
                UserName = info.Uid;
                Password = info.Pwd;
            }
            ServiceUri = "https://xmlpitest-ea.dhl.com/XMLShippingServlet";
        }
    }
}
