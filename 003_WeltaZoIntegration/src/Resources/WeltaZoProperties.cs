/*
 * Static entry point that returns a new DatabasePropertyManager over the DataSources.WeltaZo
 * connection string on each call; its private constructor prevents instances.
 */
namespace WeltaZo.Integration.Resources
{
    public sealed class WeltaZoProperties
    {
        #region Construction
        private WeltaZoProperties()
        {
        }

        #endregion Construction

        #region Methods
        public static PropertyManager GetPropertyManager(PropertyType propType)
        {
            return new DatabasePropertyManager(DataSources.WeltaZo);
        }

        #endregion Methods
    }
}
