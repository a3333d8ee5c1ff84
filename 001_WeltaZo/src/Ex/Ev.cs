using System;
using System.Configuration;
using System.Globalization;
using WeltaZo.Integration.Resources;

namespace Ex
{
    /// <summary>
    /// The products that the installed licence (weltaZo/license.config) grants.
    /// </summary>
    internal static class Ev
    {
        /// <summary>
        /// True when the licence names the product and its expiration date has not passed; no
        /// licence, an unknown product or an unreadable date give false.
        /// </summary>
        public static bool jl(string productName)
        {
            LicenseConfigSection license = ConfigurationManager.GetSection(LicenseConfigSection.SectionName) as LicenseConfigSection;
            if (license == null || license.Products == null)
            {
                return false;
            }
            ProductElement product = license.Products.Get(productName);
            DateTime expiration;
            return product != null
                && DateTime.TryParse(product.Expiration, CultureInfo.InvariantCulture, DateTimeStyles.None, out expiration)
                && expiration.Date >= DateTime.Today;
        }
    }
}
