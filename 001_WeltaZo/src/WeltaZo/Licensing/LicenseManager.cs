using System;
using System.IO;
using System.Xml.Linq;
using WeltaZo.Integration.DataObjects.Management;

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
