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
    /// The name, address and licensed carriers of the company or of one site, as the licence gives
    /// them. For a site, Address.CompanyName is the site name.
    /// </summary>
    public class LicenseInfo
    {
        public WeltaZo.Integration.DataObjects.Shipping.Address Address { get; set; }
        public List<string> CarrierAbbreviations { get; set; }
    }

    /// <summary>
    /// The installed licence: the company and its sites.
    /// </summary>
    public class License
    {
        public LicenseInfo Company { get; set; }
        public List<LicenseInfo> Sites { get; set; }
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

        /// <summary>
        /// The installed licence (the weltaZo/license.config section); null when there is none.
        /// </summary>
        public static License GetLicenseInfo()
        {
            var section = ConfigurationManager.GetSection(LicenseConfigSection.SectionName) as LicenseConfigSection;
            if (section == null || !section.ElementInformation.IsPresent)
                return null;
            return new License
            {
                Company = ToLicenseInfo(section.Company),
                Sites = section.Sites.Cast<LicenseAddressElement>().Select(ToLicenseInfo).ToList()
            };
        }

        private static LicenseInfo ToLicenseInfo(LicenseAddressElement element)
        {
            return new LicenseInfo
            {
                Address = new WeltaZo.Integration.DataObjects.Shipping.Address
                {
                    CompanyName = element.CompanyName,
                    ContactName = element.ContactName,
                    AddressLine1 = element.AddressLine1,
                    AddressLine2 = element.AddressLine2,
                    AddressLine3 = element.AddressLine3,
                    City = element.City,
                    State = element.State,
                    PostalCode = element.PostalCode,
                    CountryName = element.CountryName,
                    PhoneNumber = element.PhoneNumber,
                    FaxNumber = element.FaxNumber,
                    EmailAddress = element.EmailAddress
                },
                CarrierAbbreviations = element.Carriers.Split(new[] { ',' }, System.StringSplitOptions.RemoveEmptyEntries).Select(x => x.Trim()).ToList()
            };
        }
    }
}
