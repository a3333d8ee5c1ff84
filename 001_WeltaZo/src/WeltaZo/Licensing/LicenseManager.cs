using System;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using App.Shipping.Support;
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.Resources;

namespace WeltaZo.Licensing
{
    internal sealed class LicenseManager
    {
        private const int MaximumLicenseSize = 1048576; // 1 MB

        static LicenseManager()
        {
        }

        /// <summary>
        /// Only file licenses are supported; any other type throws before the upload is unpacked.
        /// </summary>
        public static void InstallLicense(byte[] license, LicenseType type)
        {
            if (type != LicenseType.File)
            {
                throw new NotSupportedException(string.Format("License Type {0}", type));
            }
            var directory = Ex.EG.EI(license);

            var file = new FileInfo(Path.Combine(directory.FullName, "license.config"));

            // The extracted file is copied over the application's license only when it is present,
            // non-empty, under the size limit and structurally valid; otherwise the upload is
            // refused.
            if (file.Exists && file.Length > 0 && file.Length < MaximumLicenseSize && IsValidLicense(File.ReadAllBytes(file.FullName)))
            {
                File.Copy(file.FullName, Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "license.config"), true);
                // Runs only after the copy, so it sees the newly installed license.
                at.dD.dK.eb();
            }
            else
            {
                directory.Delete(true);
                throw App.Shipping.Support.ShipmentHelpers.CreateException(WeltaZo.Integration.Resources.MessageKeys.Exceptions.LicenseNotValid);
            }

            // The extraction directory is removed whether or not a license was installed.
            directory.Delete(true);
        }

        /// <summary>
        /// The installed licence must name the product (appSettings ProductName) with an expiration
        /// that has not passed: no licence or no such product is not valid, a passed date expired.
        /// </summary>
        public static void ValidateLicense()
        {
            var license = ConfigurationManager.GetSection(LicenseConfigSection.SectionName) as LicenseConfigSection;
            var product = license == null || license.Products == null ? null : license.Products.Get(WeltaZoConfig.GetProductName());
            if (product == null)
            {
                throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.LicenseNotValid);
            }
            if (!Ex.Ev.jl(product.Name))
            {
                throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.LicenseExpired);
            }
        }

        /// <summary>
        /// The licence's entry for the site (else its company entry) must list the carrier; without
        /// a licence it is not valid. GEN and the generic carriers (ID 9000 and up) are never
        /// listed: the licence sync leaves them out. The expiration is ValidateLicense's.
        /// </summary>
        public static void ValidateCarrier(string siteName, string carrierAbbreviation)
        {
            if (string.Equals(carrierAbbreviation, "GEN", StringComparison.OrdinalIgnoreCase) || global::DataAccess.ManagementDataManager.IsGenericCarrier(siteName, carrierAbbreviation))
            {
                return;
            }
            var license = WeltaZoConfig.GetLicenseInfo();
            if (license == null)
            {
                throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.LicenseNotValid);
            }
            var site = license.Sites.FirstOrDefault(x => string.Equals(x.Address.CompanyName, siteName, StringComparison.OrdinalIgnoreCase));
            if (!(site ?? license.Company).CarrierAbbreviations.Contains(carrierAbbreviation ?? string.Empty, StringComparer.OrdinalIgnoreCase))
            {
                throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.CarrierNotLicensed, carrierAbbreviation, siteName);
            }
        }

        private static bool IsValidLicense(byte[] content)
        {
            if (content == null)
            {
                return false;
            }
            if (content.Length == 0)
            {
                return false;
            }
            if (content.Length > MaximumLicenseSize)
            {
                return false;
            }
            // Any parse error, or a product element without an add child or its expiration or
            // serialnumber attribute, lands in the catch and counts as invalid.
            try
            {
                using (var stream = new MemoryStream(content))
                {
                    var root = XDocument.Load(stream).Element("license.config");
                    if (root == null)
                    {
                        return false;
                    }
                    if (root.Element("company") == null)
                    {
                        return false;
                    }
                    var product = root.Element("product");
                    if (product == null)
                    {
                        return false;
                    }
                    // Only the first add element under product is checked.
                    if (string.IsNullOrEmpty(product.Element("add").Attribute("expiration").Value))
                    {
                        return false;
                    }
                    if (string.IsNullOrEmpty(product.Element("add").Attribute("serialnumber").Value))
                    {
                        return false;
                    }
                }
                return true;
            }
            catch
            {
                return false;
            }
        }
    }
}
