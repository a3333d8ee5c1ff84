using System.Collections.Generic;
using System.Configuration;
using System.Linq;

namespace WeltaZo.Integration.Resources
{
    /// <summary>
    /// A carrier certification read from the weltaZo/certification.config section.
    /// </summary>
    public class CertificationInfo
    {
        public string Abbreviation { get; set; }
        public bool Enabled { get; set; }
        public string Uid { get; set; }
        public string Pwd { get; set; }
        public string Data { get; set; }
    }

    /// <summary>
    /// Product and certification settings from the application's configuration file.
    /// </summary>
    public static class WeltaZoConfig
    {
        /// <summary>
        /// The installed product (appSettings ProductName), such as WeltaZo.Web.Express or
        /// WeltaZo.Web.Enterprise; Express when none is set.
        /// </summary>
        public static string GetProductName()
        {
            return ConfigurationManager.AppSettings["ProductName"] ?? "WeltaZo.Web.Express";
        }

        /// <summary>
        /// The code of a product (appSettings ProductCode.NAME); else the last part of its name.
        /// </summary>
        public static string GetProductCode(string productName)
        {
            string code = ConfigurationManager.AppSettings["ProductCode." + productName];
            if (code != null || productName == null)
                return code;
            return productName.Substring(productName.LastIndexOf('.') + 1);
        }

        /// <summary>
        /// The carrier certifications; none when the section is missing.
        /// </summary>
        public static IEnumerable<CertificationInfo> GetCertificationInfo()
        {
            var section = ConfigurationManager.GetSection(CertificationConfigSection.SectionName) as CertificationConfigSection;
            if (section == null)
                return new CertificationInfo[0];
            return section.Certifications.Cast<CertificationElement>()
                .Select(c => new CertificationInfo { Abbreviation = c.Name, Enabled = c.Enabled, Uid = c.Uid, Pwd = c.Pwd, Data = c.Data })
                .ToList();
        }
    }
}
