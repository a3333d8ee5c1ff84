namespace WeltaZo.Web.Core
{
    using System;
    using WeltaZo.Integration.Resources;

    /// <summary>
    /// Product Helper
    /// </summary>
    public sealed class ProductHelper
    {
        /// <summary>
        /// Initializes the <see cref="ProductHelper"/> class.
        /// </summary>
        static ProductHelper()
        {
        }

        #region Singleton pattern

        /// <summary>
        /// Prevents a default instance of the <see cref="ProductHelper"/> class from being created.
        /// </summary>
        private ProductHelper()
        {
            // No public ctor, all members are static.
        }

        #endregion

        #region Functions

        public static bool IsExpress()
        {
            string name = GetProductName();
            // Matching is a case-insensitive suffix check, so a null or empty product name counts
            // as not Express.
            return !string.IsNullOrEmpty(name) && name.EndsWith("Express", StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Get the product name
        /// </summary>
        /// <returns>product name</returns>
        public static string GetProductName()
        {
            return WeltaZoConfig.GetProductName();
        }

        /// <summary>
        /// Gets the product version
        /// </summary>
        /// <returns>product version</returns>
        public static string GetProductVersion()
        {
            return WeltaZoConfig.GetProductCode(GetProductName());
        }

        /// <summary>
        /// Gets the product name and version
        /// </summary>
        /// <returns>product code</returns>
        public static string GetProductNameAndVersion()
        {
            // Any failure in building the name, such as a null product name, is swallowed and an
            // empty string is returned.
            try
            {
                // ".Web." is replaced with a space to give a display name.
                string product = GetProductName().Replace(".Web.", " ");
                string version = GetProductVersion();
                return string.Format("{0} {1}", product, version);
            }
            catch
            {
            }

            return string.Empty;
        }
        #endregion
    }
}
